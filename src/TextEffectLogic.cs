using UnityEngine;

/// <summary>
/// The logic of the floating text pop-up CommonUI/CommonEffect, added by name by
/// EffectManager.ShowTextEffect (a part's gain after an upgrade): Set shows the image and the text,
/// SetEffectType and SetEffectColor style the text, and the pop-up closes itself after ShowTime
/// seconds.
/// </summary>
public class TextEffectLogic : MonoBehaviour
{
    public const float ShowTime = 1.5f;

    public void Set(string image, string text)
    {
        UISprite icon = Part<UISprite>("Icon");
        if (icon != null)
        {
            icon.spriteName = image;
        }
        UILabel label = Part<UILabel>("Text");
        if (label != null)
        {
            label.text = text;
        }
        CancelInvoke("Close");
        Invoke("Close", ShowTime);
    }

    public void SetEffectType(UILabel.Effect effect)
    {
        UILabel label = Part<UILabel>("Text");
        if (label != null)
        {
            label.effectStyle = effect;
        }
    }

    public void SetEffectColor(Color color)
    {
        UILabel label = Part<UILabel>("Text");
        if (label != null)
        {
            label.color = color;
        }
    }

    T Part<T>(string path) where T : Component
    {
        Transform part = transform.Find(path);
        return part != null ? part.GetComponent<T>() : null;
    }

    void Close()
    {
        CustomWindow window = GetComponent<CustomWindow>();
        if (window != null)
        {
            window.CloseWindow(DialogState.Ok);
        }
    }
}
