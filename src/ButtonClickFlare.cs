/*
 * Plays a click flare: on each click it stops this object's running iTween and reuses or creates a
 * "Flare" child sprite. It then tweens a vector from the sprite's pixel-perfect size with z = 1
 * down to zero over half a second. OnFlareUpdate maps the tweened x and y to the widget's width
 * and height and z to its alpha.
 */
using UnityEngine;

public class ButtonClickFlare : MonoBehaviour
{
    GameObject mFlare;
    UIWidget mFlareWidget;
    void OnClick()
    {
        // Stopping first keeps a quick second click from running two tweens that fight over the
        // same widget.
        ClearFlare();
        FlightBorder();
    }
    protected void FlightBorder()
    {
        // The flare child is created on the first click only and reused after that.
        if (mFlare == null)
        {
            mFlare = NGUITools.AddChild(gameObject, PrefabPool.instance.GetPrefabByKeyName("CommonUI/FlareSprite2"));
            mFlare.name = "Flare";
            GameUtil.RefreshShader(mFlare);
        }
        NGUITools.SetActive(mFlare, true);
        mFlareWidget = mFlare.GetComponent<UIWidget>();
        mFlare.GetComponent<UISprite>().MakePixelPerfect();
        Vector3 width = new Vector3(mFlareWidget.width, mFlareWidget.height, 1.0f);
        // Both components are zero, so the flare shrinks to nothing while its alpha, carried in z,
        // falls from 1 to 0.
        Vector3 to = new Vector3(mFlareWidget.width * 0, mFlareWidget.height * 0, 0.0f);
  
        iTween.ValueTo(gameObject, iTween.Hash("from", width, "to", to, "easetype", iTween.EaseType.easeInOutQuad, "time", 0.50f, "onupdate", "OnFlareUpdate", "oncomplete", "OnFlareFinish", "oncompletetarget", gameObject));
    }

    void ClearFlare()
    {
        iTween.Stop(gameObject);
    }

    /// <summary>
    /// The cast to int truncates, e.g. a tweened width of 47.9 becomes 47.
    /// </summary>
    void OnFlareUpdate(Vector3 delta)
    {
        if (mFlareWidget != null)
        {
            mFlareWidget.width = (int)delta.x;
            mFlareWidget.height = (int)delta.y;
            mFlareWidget.alpha = delta.z;
        }
    }
}
