// Stand-in for NGUI's drawable classes: UIRect, UIWidget, UISprite, UITexture, UILabel, UIPanel, UIRoot, UIAtlas. They keep their values; nothing is drawn.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public Transform cachedTransform { get { return transform; } }
    public GameObject cachedGameObject { get { return gameObject; } }

    public abstract float alpha { get; set; }

    /// <summary>Own alpha times the final alpha of the nearest UIRect above.</summary>
    public virtual float finalAlpha
    {
        get
        {
            Transform parent = transform.parent;
            UIRect above = parent != null ? NGUITools.FindInParents<UIRect>(parent) : null;
            return alpha * (above != null ? above.finalAlpha : 1f);
        }
    }
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Center = 4 }

    public delegate void OnPostFillCallback(UIWidget widget, int bufferOffset, BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols);

    public OnPostFillCallback onPostFill;

    Color mColor = Color.white;
    [SerializeField] int mWidth = 100;   // serialized as in NGUI: a copy keeps its width
    int mHeight = 100;
    int mDepth;
    Pivot mPivot = Pivot.Center;
    Texture mTexture;

    public Color color { get { return mColor; } set { mColor = value; } }
    public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
    public int width { get { return mWidth; } set { mWidth = value; } }
    public int height { get { return mHeight; } set { mHeight = value; } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
    public Pivot pivot { get { return mPivot; } set { mPivot = value; } }

    /// <summary>Where the pivot sits inside the rectangle, (0,0) bottom-left to (1,1) top-right.</summary>
    public Vector2 pivotOffset
    {
        get
        {
            int p = (int)mPivot;
            return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
        }
    }

    public virtual Texture mainTexture { get { return mTexture; } set { mTexture = value; } }

    /// <summary>No geometry is built, so there is no draw call.</summary>
    public UIDrawCall drawCall { get { return null; } }

    public virtual void MarkAsChanged() { }

    /// <summary>Geometry of the widget; drawable subclasses override it. Nothing calls it here.</summary>
    public virtual void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols) { }

    public virtual void MakePixelPerfect() { }
}

public class UIBasicSprite : UIWidget
{
    float mFillAmount = 1f;
    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite
{
    UIAtlas mAtlas;
    string mSpriteName;
    [System.NonSerialized] protected UISpriteData mSprite;

    public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; mSprite = null; } }
    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; mSprite = null; } }

    public override Texture mainTexture { get { return mAtlas != null ? mAtlas.texture : null; } set { } }
    public bool premultipliedAlpha { get { return mAtlas != null && mAtlas.premultipliedAlpha; } }

    /// <summary>Takes the sprite's size from the atlas when the atlas knows it.</summary>
    public override void MakePixelPerfect()
    {
        UISpriteData sp = mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
        if (sp == null) return;
        width = sp.width;
        height = sp.height;
    }
}

public class UITexture : UIBasicSprite { }

public class UILabel : UIWidget
{
    public enum Effect { None, Outline = 2 }

    string mText = "";

    public string text { get { return mText; } set { mText = value ?? ""; } }
    /// <summary>The game's own addition: text = value.ToString().</summary>
    public int textValue { set { text = value.ToString(); } }

    public int fontSize = 16;
    public Effect effectStyle = Effect.None;
    public Color effectColor = Color.black;
    public FontStyle fontStyle = FontStyle.Normal;
    public Font trueTypeFont;

    /// <summary>Hands this label's settings to NGUIText before measuring.</summary>
    public void UpdateNGUIText()
    {
        NGUIText.fontSize = fontSize;
    }

    static readonly Regex sUrl = new Regex(@"\[url=([^\]]*)\]");

    /// <summary>There is no layout, so a touch anywhere on the label hits its first link (null when none).</summary>
    public string GetUrlAtPosition(Vector3 worldPos)
    {
        Match m = sUrl.Match(mText);
        return m.Success ? m.Groups[1].Value : null;
    }
}

public class UIPanel : UIRect
{
    public delegate void OnClippingMoved(UIPanel panel);

    public OnClippingMoved onClipMove;
    public int depth;
    float mAlpha = 1f;
    Vector2 mClipOffset = Vector2.zero;
    /// <summary>x, y centre and z, w size of the clip area; zero size means no clipping (the screen).</summary>
    public Vector4 baseClipRegion = Vector4.zero;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set
        {
            if (mClipOffset == value) return;
            mClipOffset = value;
            if (onClipMove != null) onClipMove(this);
        }
    }

    public Vector4 finalClipRegion
    {
        get
        {
            float w = baseClipRegion.z > 0f ? baseClipRegion.z : Screen.width;
            float h = baseClipRegion.w > 0f ? baseClipRegion.w : Screen.height;
            return new Vector4(baseClipRegion.x + mClipOffset.x, baseClipRegion.y + mClipOffset.y, w, h);
        }
    }

    /// <summary>Nothing is clipped away here.</summary>
    public bool IsVisible(UIWidget w) { return true; }
}

public class UIRoot : MonoBehaviour { }

/// <summary>NGUI's draw call; only its render queue is read.</summary>
public class UIDrawCall : MonoBehaviour
{
    public int renderQueue = 3000;
}

public class UISpriteData
{
    public string name = "";
    public int x;
    public int y;
    public int width;
    public int height;
}

public class UIAtlas : MonoBehaviour
{
    public Material spriteMaterial;
    public List<UISpriteData> spriteList = new List<UISpriteData>();
    public bool premultipliedAlpha;

    public Texture texture { get { return spriteMaterial != null ? spriteMaterial.mainTexture : null; } }

    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        foreach (UISpriteData sp in spriteList)
            if (sp != null && sp.name == name) return sp;
        return null;
    }
}
