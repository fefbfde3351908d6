/*
 * Draws a fixed-size regular hexagon from the matching area at the centre of the atlas sprite.
 * OnFill adds eight vertices as two four-vertex quads, with UVs from a hexagon-sized rectangle
 * centred in the sprite and one colour per vertex, then passes the buffers to onPostFill.
 */
using UnityEngine;

/// <summary>
/// Sprite含六顶点，任意两对边互相平行（六边形）
/// </summary>
public class HexagonSprite : UISprite
{
    /// <summary>
    /// Fill the sprite geometry.
    /// </summary>
    ///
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

        // 半边长度，避免小数
        float HALF_LENGTH = 55.0f;
        // Half height is 55·sin 60° ≈ 47.63, so corners sit at x ±27.5 and ±55. The first quad
        // covers the left part; the second starts again at the top-left corner and covers the
        // right, so both quads share the top-left and bottom-right corners.
        verts.Add(new Vector3(-HALF_LENGTH / 2, -HALF_LENGTH * Mathf.Sin(Mathf.PI / 3), 0));
        verts.Add(new Vector3(-HALF_LENGTH, 0, 0));
        verts.Add(new Vector3(-HALF_LENGTH / 2, HALF_LENGTH * Mathf.Sin(Mathf.PI / 3), 0));
        verts.Add(new Vector3(HALF_LENGTH / 2, -HALF_LENGTH * Mathf.Sin(Mathf.PI / 3), 0));
        verts.Add(new Vector3(-HALF_LENGTH / 2, HALF_LENGTH * Mathf.Sin(Mathf.PI / 3), 0));
        verts.Add(new Vector3(HALF_LENGTH / 2, HALF_LENGTH * Mathf.Sin(Mathf.PI / 3), 0));
        verts.Add(new Vector3(HALF_LENGTH, 0, 0));
        verts.Add(new Vector3(HALF_LENGTH / 2, -HALF_LENGTH * Mathf.Sin(Mathf.PI / 3), 0));

        // NGUI的box[2D]坐标系和窗口坐标系（与素材坐标系一致）只有原点位置不同，宽、高的方向一致
        Rect inner = new Rect(mSprite.x + mSprite.width / 2 - HALF_LENGTH, mSprite.y + mSprite.height / 2 - HALF_LENGTH * Mathf.Sin(Mathf.PI / 3), 2 * HALF_LENGTH, 
            HALF_LENGTH * Mathf.Sin(Mathf.PI / 3) * 2);
        // The sampled rectangle is 110 by about 95.26 pixels, centred on the sprite; for a 200 by
        // 200 sprite at (0,0) it spans x 45 to 155 and y about 52.4 to 147.6.
        inner = NGUIMath.ConvertToTexCoords(inner, tex.width, tex.height);
        Vector4 data = new Vector4(inner.xMin, inner.xMax, inner.yMin, inner.yMax);

        // A quarter of the UV width equals 27.5 of the 110 pixels, so each UV lands where its
        // vertex sits in the hexagon and the image is not distorted.
        uvs.Add(new Vector2(data.x + (data.y - data.x) / 4, data.z));
        uvs.Add(new Vector2(data.x, data.z + (data.w - data.z) / 2));
        uvs.Add(new Vector2(data.x + (data.y - data.x) / 4, data.w));
        uvs.Add(new Vector2(data.x + 3 * (data.y - data.x) / 4, data.z));
        uvs.Add(new Vector2(data.x + (data.y - data.x) / 4, data.w));
        uvs.Add(new Vector2(data.x + 3 * (data.y - data.x) / 4, data.w));
        uvs.Add(new Vector2(data.y, data.z + (data.w - data.z) / 2));
        uvs.Add(new Vector2(data.x + 3 * (data.y - data.x) / 4, data.z));

        Color32 c = drawingColor;

        cols.Add(c); cols.Add(c); cols.Add(c); cols.Add(c);
        cols.Add(c); cols.Add(c); cols.Add(c); cols.Add(c);

        int mVerticesCount = verts.size;
        if (onPostFill != null)
            onPostFill(this, mVerticesCount, verts, uvs, cols);
    }

    Color32 drawingColor
    {
        get
        {
            Color c = color;
            c.a = finalAlpha;
            return premultipliedAlpha ? NGUITools.ApplyPMA(c) : c;
        }
    }
}
