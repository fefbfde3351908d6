/*
 * Holds one minimap icon: its type, id, camp, map position, angle and the tank object it follows,
 * plus the atlas rectangle and size of its current sprite. InitUvs looks each sprite name up once
 * in static caches shared by all items. WriteBuf writes the rotated quad and its uvs into the
 * controller's buffers at VertIndex and UvIndex. InitUvs must run before WriteBuf, which reads
 * Dimensions and Uvs.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using GameProto;
using game_common.net_msg;
using game_common;

public class MiniMapItemData
{
    /// <summary>
    /// Keyed by sprite name and shared by every item, so each atlas lookup happens once per name; a
    /// name missing from the atlas is cached with zeroed entries.
    /// </summary>
    private static Dictionary<string, Vector4[]> mAniUvs = new Dictionary<string, Vector4[]>();
    private static Dictionary<string, Vector2[]> mAniDims = new Dictionary<string, Vector2[]>();

    public MiniMapItemType Type;
    public uint ItemID;
    public uint Camp;

    private TankController _PlayerCtl;
    public TankController PlayerController
    {
        get
        {
            return _PlayerCtl;
        }
    }

    private PlayerData _mPlayerData;
    private PlayerData mPlayerData
    {
        get
        {
            if (_mPlayerData == null)
            {
                _mPlayerData = PlayerData.instance;
            }
            return _mPlayerData;
        }
    }


    private GameObject _relativeObj;
    /// <summary>
    /// Only a non-null object refreshes the cached TankController in PlayerController; assigning
    /// null leaves PlayerController as it was.
    /// </summary>
    public GameObject RelativeObj
    {
        get
        {
            return _relativeObj;
        }
        set
        {
            _relativeObj = value;
            if(value != null)
            {
                _PlayerCtl = value.GetComponent<TankController>();
            }
        }
    }

    public Vector2 Pos;
    public Vector2[] Dimensions;
    public Vector4[] Uvs;
    public int VertIndex;
    public int UvIndex;
    public float angle;

    private int mAniIndex = 0;
    private string mSpriteName;

    public void InitUvs(UIAtlas atlas, string NamePrefix)
    {
        // The same name as last time means nothing to do, which keeps per-frame calls cheap.
        if (mSpriteName == NamePrefix)
        {
            return;
        }

        mSpriteName = NamePrefix;

        mAniUvs.TryGetValue(NamePrefix, out Uvs);

        mAniDims.TryGetValue(NamePrefix, out Dimensions);

        if (Uvs == null || Dimensions == null)
        {
            Vector4[] uvs = new Vector4[1];
            Vector2[] dims = new Vector2[1];
               
            UISpriteData tSprite = atlas.GetSprite(NamePrefix);
            if (tSprite != null)
            {
                Rect mCoord = new Rect();
                mCoord.Set(tSprite.x, tSprite.y, tSprite.width, tSprite.height);
                Texture mTexture = atlas.texture;
                mCoord = NGUIMath.ConvertToTexCoords(mCoord, mTexture.width, mTexture.height);

                Vector2 dim2 = new Vector2();
                // Half the width is stored because WriteBuf spans -w to +w horizontally, but the
                // full height because it spans -h/2 to +h/2 vertically.
                dim2.x = tSprite.width * 0.5f;
                dim2.y = tSprite.height;
                dims[0] = dim2;

                Vector4 uv2 = new Vector4();
                // Packed as (xMin, xMax, yMin, yMax) in texture coordinates; WriteBuf unpacks it
                // in the same corner order as the vertices.
                uv2.x = mCoord.xMin;
                uv2.y = mCoord.xMax;
                uv2.z = mCoord.yMin;
                uv2.w = mCoord.yMax;
                uvs[0] = uv2;
            }

            Uvs = uvs;
            Dimensions = dims;
            mAniUvs.Add(NamePrefix, Uvs);
            mAniDims.Add(NamePrefix, Dimensions);
        }
    }

    public void WriteBuf(Vector3[] vertices, Vector2[] uvBuf)
    {
        Vector2 dim = Dimensions[mAniIndex];
        float w = dim.x;
        float h = dim.y;
        // Z is the map y plus 1280, so icons lower on the map get a smaller z, and the watched
        // tank adds 100. Pos.y 40 gives 1320, or 1420 for the watched tank.
        float depth = 1280 + Pos.y;

        if (Type == MiniMapItemType.Tank && ItemID == mPlayerData.watchPlayerID)
        {
            depth += 100;
        }

        // Corners go bottom-left, top-left, top-right, bottom-right, each rotated by angle around
        // the item centre and then moved to Pos. A 20x30 sprite, stored as (10, 30), spans x -10
        // to 10 and y -15 to 15 before rotation.
        Quaternion rot = Quaternion.Euler(0, 0, angle);
        Vector3 v = new Vector3();
        v.x = -w;
        v.y = -h * 0.5f;
        v.z = 0;
        v = rot * v;
        v.x += Pos.x;
        v.y += Pos.y;
        v.z += depth;
        vertices[VertIndex] = v;

        v.x = -w;
        v.y = h * 0.5f;
        v.z = 0;
        v = rot * v;
        v.x += Pos.x;
        v.y += Pos.y;
        v.z += depth;
        vertices[VertIndex + 1] = v;

        v.x = w;
        v.y = h * 0.5f;
        v.z = 0;
        v = rot * v;
        v.x += Pos.x;
        v.y += Pos.y;
        v.z += depth;
        vertices[VertIndex + 2] = v;

        v.x = w;
        v.y = -h * 0.5f;
        v.z = 0;
        v = rot * v;
        v.x += Pos.x;
        v.y += Pos.y;
        v.z += depth;
        vertices[VertIndex + 3] = v;

        // The uv corners follow the vertex order, so the sprite is not mirrored.
        Vector4 uv = Uvs[mAniIndex];
        Vector2 u;
        u.x = uv.x;
        u.y = uv.z;
        uvBuf[UvIndex] = u;

        u.x = uv.x;
        u.y = uv.w;
        uvBuf[UvIndex + 1] = u;

        u.x = uv.y;
        u.y = uv.w;
        uvBuf[UvIndex + 2] = u;

        u.x = uv.y;
        u.y = uv.z;
        uvBuf[UvIndex + 3] = u;

    }
}
