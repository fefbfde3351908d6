/*
 * Draws an atlas sprite as a four-pointed diamond whose tip distances come from SetRect,
 * stretching the whole sprite rectangle across it. OnFill emits one four-vertex quad with matching
 * UVs and colours, then passes the buffers to onPostFill.
 */
using UnityEngine;

#pragma warning disable
public class DiamondSprite : UISprite
{
    /// <summary>
    /// Tip distances from the centre: x left, y right, z bottom, w top; the default gives a 170 by
    /// 170 diamond.
    /// </summary>
    Vector4 mRect = new Vector4(85, 85, 85, 85);


    #region draw
    public Vector4 SetRect
    {
        set
        {
            // Changes under a squared length of 0.001 are ignored, so moving one value from 85 to
            // 85.01 (0.0001) triggers no rebuild.
            if ((value - mRect).sqrMagnitude >= 0.001)
            {
                mRect = value;
                MarkAsChanged();
            }
        }
    }

    /// <summary>
    /// Fill the sprite geometry.
    /// </summary>

    public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
    {
        Texture tex = mainTexture;

        if (tex == null)
            return;
        if (mSprite == null)
            mSprite = atlas.GetSprite(spriteName);
        if (mSprite == null)
            return;

        Rect outer = new Rect(mSprite.x, mSprite.y, mSprite.width, mSprite.height);
        outer = NGUIMath.ConvertToTexCoords(outer, tex.width, tex.height);
        verts.Add(new Vector3(-mRect.x, 0, 0));
        verts.Add(new Vector3(0, mRect.w, 0));
        verts.Add(new Vector3(mRect.y, 0, 0));
        verts.Add(new Vector3(0, -mRect.z, 0));

        Vector4 data = new Vector4(outer.xMin, outer.xMax, outer.yMin, outer.yMax);

        Vector2 tempUV = new Vector2();
        // Each tip takes a rectangle corner: left (xMin,yMin), top (xMin,yMax), right (xMax,yMax),
        // bottom (xMax,yMin).
        tempUV.x = data.x; tempUV.y = data.z; uvs.Add(tempUV);
        tempUV.x = data.x; tempUV.y = data.w; uvs.Add(tempUV);
        tempUV.x = data.y; tempUV.y = data.w; uvs.Add(tempUV);
        tempUV.x = data.y; tempUV.y = data.z; uvs.Add(tempUV);

        Color32 c = drawingColor;

        cols.Add(c); cols.Add(c); cols.Add(c); cols.Add(c);

        int mVerticesCount = verts.size;
        if (onPostFill != null)
            onPostFill(this, mVerticesCount, verts, uvs, cols);
    }

    Color32 drawingColor
    {
        get
        {
            // Alpha is replaced by finalAlpha, then premultiplied when the atlas uses
            // premultiplied alpha.
            Color c = color;
            c.a = finalAlpha;
            return premultipliedAlpha ? NGUITools.ApplyPMA(c) : c;
        }
    }
    #endregion
}
