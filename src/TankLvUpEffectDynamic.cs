using UnityEngine;

/// <summary>
/// The logic of the part level-up pop-up CommonUI/TankLevelEffect, added by name by
/// EffectManager.ShowTankLevelUp after a part upgrade: Set shows the level before and after (as the
/// part list writes them, D to R), and the pop-up closes itself after ShowTime seconds.
/// </summary>
public class TankLvUpEffectDynamic : MonoBehaviour
{
    public const float ShowTime = 1.5f;

    public void Set(int before, int after)
    {
        SetLabel("Before", TankPartItme.PartLevelToString(before));
        SetLabel("After", TankPartItme.PartLevelToString(after));
        CancelInvoke("Close");
        Invoke("Close", ShowTime);
    }

    void SetLabel(string path, string text)
    {
        Transform part = transform.Find(path);
        UILabel label = part != null ? part.GetComponent<UILabel>() : null;
        if (label != null)
        {
            label.text = text;
        }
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
