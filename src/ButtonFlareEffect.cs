/*
 * Builds a flare for a button at Awake. It adds a "Flare" sprite child sized to the button's
 * bounds plus padding and depth-sorted above the others. It then generates an AnimationClip that
 * scales the child to three times its size while fading its alpha from 1 to 0. The clip is handed
 * to a UIPlayAnimation on the button, which is added if missing.
 */
using UnityEngine;

public class ButtonFlareEffect : MonoBehaviour
{
    UIPlayAnimation mAnimation;
    Transform mTrans;
    GameObject mGameObj;
    /// <summary>
    /// Length of the generated clip in seconds.
    /// </summary>
    [SerializeField]
    float dEndTime = 1.0f;
    void Awake()
    {
        mTrans = transform;
        mGameObj = gameObject;
        mAnimation = GetComponent<UIPlayAnimation>();
        if (mAnimation == null)
        {
            mAnimation = gameObject.AddComponent<UIPlayAnimation>();
        }
        CreateAnimation();
    }
    void CreateAnimation()
    {
        GameObject go = NGUITools.AddChild(mGameObj, PrefabPool.instance.GetPrefabByKeyName("CommonUI/FlareSprite"));
        GameUtil.RefreshShader(go);
        go.name = "Flare";
        UIWidget widget = go.GetComponent<UIWidget>();
        if (widget != null)
        {
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(mTrans);
            // Example: a button whose widgets span 100 × 40 gives a flare of 120 × 60.
            widget.width = Mathf.FloorToInt(b.size.x + 20);
            widget.height = Mathf.FloorToInt(b.size.y + 20);
            // Gives the flare the next free depth under this object so it draws over the button's
            // widgets.
            widget.depth = NGUITools.CalculateNextDepth(mGameObj);
        }
        UISprite cur_sprite = go.GetComponent<UISprite>();
        if (cur_sprite != null)
        {
            cur_sprite.enabled = true;
        }
        AnimationClip clip = new AnimationClip();
        clip.ClearCurves();
        if (go != null)
        {
            // With a local scale of 1 and dEndTime 1, x eases from 1 to 3 over one second; y
            // follows the same curve.
            AnimationCurve curve_x = AnimationCurve.EaseInOut(0f, go.transform.localScale.x, dEndTime, go.transform.localScale.x * 3);
            AnimationCurve curve_y = AnimationCurve.EaseInOut(0f, go.transform.localScale.y, dEndTime, go.transform.localScale.y * 3);
            clip.SetCurve(string.Empty, typeof(Transform), "localScale.x", curve_x);
            clip.SetCurve(string.Empty, typeof(Transform), "localScale.y", curve_y);
            AnimationCurve curve_alpha = AnimationCurve.EaseInOut(0f, 1f, dEndTime, 0f);
            // Animates the alpha of the UISprite's serialized colour field through the clip.
            clip.SetCurve(string.Empty, typeof(UISprite), "mColor.a", curve_alpha);
        }
        Animation ani = go.GetComponent<Animation>();
        if (ani == null)
        {
            ani = go.AddComponent<Animation>();
        }
        ani.AddClip(clip, "flareClip");
        // The clip is registered as "flareClip"; the UIPlayAnimation plays the Animation on the
        // flare child by that name.
        mAnimation.target = ani;
        mAnimation.clipName = "flareClip";
    }
}
