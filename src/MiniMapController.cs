/*
 * Draws a minimap as one dynamic mesh of textured quads, one quad per MiniMapItemData: a
 * background, four compass markers, an optional centre flag and one icon per tank. The initial
 * tank scan in Start and GameController's add and remove events feed AddMapItem and RemoveMapItem.
 * These resize the shared vertex, uv, triangle and colour buffers and give each item its four-slot
 * window. Every Update re-centres the map on the watched tank, clamps positions into a circle and
 * refreshes icons and angles, then ReBuild copies the buffers into the mesh. Clicking toggles a
 * short zoom between normal and double size.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameProto;
using game_common.net_msg;
using game_common;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(UIAtlas))]
public class MiniMapController : MonoBehaviour
{
    private Mesh mMesh;
    private MeshRenderer mRenderer;
    private UIAtlas mAtlas;

    private static readonly string MINIMAP_PAPER = "Paper";
    private static readonly string MINIMAP_ICON_ARROR = "Icon-Arrow";     // 我自己的坦克图表
    private static readonly string MINIMAP_ICON_DEFAULT = "Icon-Default";   // 我军盟友的坦克图标
    private static readonly string MINIMAP_ICON_ENEMY = "Icon-Enemy";     // 敌人的图表
    private static readonly string MINIMAP_ICON_DEAD = "Icon-Death";    // 倒坦
    private static readonly string MINIMAP_ICON_FLAG = "Icon_Flag";     // 中心点
    private static readonly string MINIMAP_EAST = "Icon_East";
    private static readonly string MINIMAP_SOUTH = "Icon_South";
    private static readonly string MINIMAP_WEST = "Icon_West";
    private static readonly string MINIMAP_NORTH = "Icon_North";
    
    /// <summary>
    /// Buffer layout follows this list order: item i owns vertices and uvs 4i to 4i+3.
    /// </summary>
    private BetterList<MiniMapItemData> mMapItemList = new BetterList<MiniMapItemData>();
    private Vector3[] mVertices;
    private int[] mTriangles;
    private Color32[] mColors;
    private Vector2[] mUvs;

    /// <summary>
    /// Set when the buffers were reallocated, so triangle indices and colours must be refilled;
    /// mNeedRebuild alone only rewrites positions and uvs.
    /// </summary>
    private bool mNeedRebuildTriangles;
    private bool mNeedRebuild;

    private Transform mCachedTransform;
    /// <summary>
    /// Duration in seconds of the zoom animation run in Update.
    /// </summary>
    private readonly float mScaleTime = 0.1f;
    private float mScaleTimer = 0;
    private Vector3 mToScale;
    private Vector3 mFromScale;
    private bool mIsScaleAnim = false;
    private bool mIsScale = false;

    /// <summary>
    /// Side length of the map square in local units; it also sets the collider size, the initial
    /// transform offset and the compass radius.
    /// </summary>
    private readonly int mSize = 190;
    private Vector2 mCenterPos;
    /// <summary>
    /// Maximum distance from mCenterPos for any icon; farther positions are pulled onto this circle
    /// by CalculatePosition.
    /// </summary>
    private float mRange = 85;
    /// <summary>
    /// Added to every world position so the watched tank lands at mCenterPos; CalculateOffset
    /// recomputes it each frame.
    /// </summary>
    private Vector2 mOffset = Vector2.zero;
    private BoxCollider mContainer;

    private MiniMapItemData mBackground;
    private MiniMapItemData[] mDirection;
    private MiniMapItemData mFlag;

    private PlayerData _mPlayerData;
    /// <summary>
    /// Resolved from PlayerData.instance on first use, then cached.
    /// </summary>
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

    /// <summary>
    /// Clicks during a running animation are ignored; otherwise the target flips between scale 1
    /// and 2, and Update lerps from the current scale.
    /// </summary>
    void OnClick()
    {
        if (mIsScaleAnim)
        {
            return;
        }

        if (mIsScale)
        {
            mFromScale = mCachedTransform.localScale;
            mToScale = Vector3.one;
        }
        else
        {
            mFromScale = mCachedTransform.localScale;
            mToScale = Vector3.one * 2;
        }
        mIsScale = !mIsScale;
        mScaleTimer = 0;
        mIsScaleAnim = true;
    }

    protected virtual void Awake()
    {
        mCenterPos = new Vector2(0, 0);
        mCachedTransform = transform;
        // With mSize 190 this places the transform at (-95, -95, 0).
        mCachedTransform.localPosition = new Vector3(-mSize * 0.5f, -mSize * 0.5f, 0);
        mContainer = GetComponent<BoxCollider>();
        if (mContainer != null)
        {
            mContainer.size = new Vector3(mSize, mSize, 0);
            mContainer.center = new Vector3(0, 0, 0);
        }

        if (mRenderer == null)
        {
            mRenderer = this.GetComponent<MeshRenderer>();
        }

        // The mesh is rewritten whenever items move, so it is marked dynamic and kept out of the
        // saved scene.
        if (mMesh == null)
        {
            mMesh = new Mesh();
            mMesh.hideFlags = HideFlags.HideAndDontSave;
            mMesh.name = "Mesh";
            mMesh.MarkDynamic();

            MeshFilter tFilter = gameObject.GetComponent<MeshFilter>();
            tFilter.mesh = mMesh;
        }

        if (mAtlas == null)
        {
            mAtlas = gameObject.GetComponent<UIAtlas>();
            mRenderer.material = mAtlas.spriteMaterial;
            mRenderer.material.renderQueue = 4005; // whick uiroot render queue +5 | Transparent
        }

        // Added first, so the background occupies buffer slots 0 to 3.
        mBackground = AddMapItem(MiniMapItemType.Backgroud, mCenterPos);
        
        mDirection = new MiniMapItemData[4];
        // 190 * 0.5 - 14 = 81, so the compass markers sit 81 units from the centre, inside the
        // 85-unit icon range.
        float mRadius = mSize * 0.5f - 14;
        Vector2 NorthPos = new Vector2(0, mRadius);
        Vector2 SouthPos = new Vector2(0, -mRadius);
        Vector2 WestPos = new Vector2(-mRadius, 0);
        Vector2 EastPos = new Vector2(mRadius, 0);
        // ItemID 0 to 3 selects the East, South, West and North sprites in GetItemSpriteName, so
        // each id must match its position.
        mDirection[0] = AddMapItem(MiniMapItemType.Direction, 0, 0, EastPos);
        mDirection[1] = AddMapItem(MiniMapItemType.Direction, 1, 0, SouthPos);
        mDirection[2] = AddMapItem(MiniMapItemType.Direction, 2, 0, WestPos);
        mDirection[3] = AddMapItem(MiniMapItemType.Direction, 3, 0, NorthPos);
    }

    void Start()
    {
        UpdateFlag();

        // Tanks that exist before this component starts are registered here; later ones arrive
        // through OnAddListener.
        foreach(KeyValuePair<uint, GameObject> kvp in GameController.instance.mMapTank)
        {
            GameObject go = kvp.Value;
            TankController tCtl = go.GetComponent<TankController>();
            if (tCtl == null)
            {
                continue;
            }

            OnTankAdd(tCtl.SyncPlayerInfo.player_id == mPlayerData.watchPlayerID, 
                tCtl.SyncPlayerInfo, go);
        }

        GameController.instance.OnAddListener += OnTankAdd;
        GameController.instance.OnRemoveListener += OnTankRemove;
    }

    void OnDestroy()
    {
        // Unsubscribes only while GameController still exists, so its events no longer call into
        // this destroyed map.
        if (GameController.instance != null)
        {
            GameController.instance.OnAddListener -= OnTankAdd;
            GameController.instance.OnRemoveListener -= OnTankRemove;
        }
    }

    /// <summary>
    /// No flag is shown without a CenterFlag, during a tutorial, or in melee battles.
    /// </summary>
    bool ShouldShowFlag()
    {
        if (CenterFlag.Instance == null)
        {
            return false;
        }

        if (TutorialManager.Instance.IsPlayTutorial)
        {
            return false;
        }

        return DungeonManager.instance.BattleType != BattleType.MELEE;
    }

    /// <summary>
    /// Runs every frame: it creates the flag item when the flag should appear, moves it while it
    /// stays, and removes it when the conditions stop holding.
    /// </summary>
    void UpdateFlag()
    {
        if (ShouldShowFlag())
        {
            Vector3 vPos = CenterFlag.Instance.CacheTransform.position;
            Vector2 vPos2 = new Vector2(vPos.x, vPos.z);

            if (mFlag == null)
            {
                mFlag = AddMapItem(MiniMapItemType.Flag, CalculatePosition(vPos2));
            }
            else
            {
                mFlag.Pos = CalculatePosition(vPos2);
            }
        }
        else
        {
            if (mFlag != null)
            {
                RemoveMapItem(mFlag);
                mFlag = null;
            }
        }
    }

    private void OnTankAdd(bool isMyTank, DungeonPlayerInfo info, GameObject obj)
    {
        Vector3 vpos = obj.transform.position;
        Vector2 pos = new Vector2(vpos.x, vpos.z);
        // When the watched tank itself joins, the offset is set first so its own icon is placed at
        // the centre.
        if (info.player_id == PlayerData.instance.watchPlayerID)
        {
            mOffset = mCenterPos - pos;
        }

        AddMapItem(MiniMapItemType.Tank, info.player_id, info.camp, CalculatePosition(pos), obj);
    }

    private void OnTankRemove(uint iPlayerId, GameObject obj)
    {
        // An unknown player id yields null, which RemoveMapItem ignores.
        MiniMapItemData itemData = FindMapItemData(MiniMapItemType.Tank, iPlayerId);
        RemoveMapItem(itemData);
    }

    private MiniMapItemData FindMapItemData(MiniMapItemType type, uint itemID)
    {
        int iItemNum = mMapItemList.size;
        for (int i = 0; i < iItemNum; ++i)
        {
            MiniMapItemData oData = mMapItemList[i];
            if (oData.Type == type && oData.ItemID == itemID)
            {
                return oData;
            }
        }

        return null;
    }

    /// <summary>
    /// Items without a RelativeObj (background, compass, flag) are skipped, so only tank icons
    /// follow their objects here.
    /// </summary>
    void UpdatePlayerPos()
    {
        CalculateOffset();

        int iItemNum = mMapItemList.size;
        for (int i = 0; i < iItemNum; ++i)
        {
            MiniMapItemData itemData = mMapItemList[i];
            if (itemData.RelativeObj == null)
            {
                continue;
            }

            Vector3 vPos = itemData.RelativeObj.transform.position;
            Vector2 vPos2 = new Vector2(vPos.x, vPos.z);
            itemData.Pos = CalculatePosition(vPos2);

            // UpdateUV;
            if (itemData.PlayerController != null)
            {
                if (!itemData.PlayerController.Visible)
                {
                    itemData.InitUvs(mAtlas, string.Empty);
                }
                else if (itemData.PlayerController.isDead)
                {
                    itemData.InitUvs(mAtlas, MINIMAP_ICON_DEAD);
                }
                else
                {
                    itemData.InitUvs(mAtlas, GetItemSpriteName(itemData.Type, itemData.ItemID, itemData.Camp));
                }
            }
            else
            {
                itemData.InitUvs(mAtlas, GetItemSpriteName(itemData.Type, itemData.ItemID, itemData.Camp));
            }
            
            // UpdateAngle
            if (itemData.Type == MiniMapItemType.Tank && itemData.ItemID == mPlayerData.watchPlayerID)
            {
                float angle = itemData.RelativeObj.transform.localEulerAngles.y;

                if (!Mathf.Approximately(-angle, itemData.angle))
                {
                    itemData.angle = -angle;

                    mBackground.angle = -angle;

                    if (mFlag != null)
                    {
                        mFlag.angle = -angle;
                    }

                    for (int j = 0; j < mDirection.Length; j++)
                    {
                        mDirection[j].angle = -angle;
                    }

                    mCachedTransform.localRotation = Quaternion.Euler(0, 0, angle);
                }
            }

            // Every followed item stores the negative of its own yaw; with the transform rotation
            // added, other tanks' icons show their heading relative to the watched tank.
            itemData.angle = -itemData.RelativeObj.transform.localEulerAngles.y;
        }

        // Positions change every frame, so the mesh is rewritten every frame.
        mNeedRebuild = true;
    }

    /// <summary>
    /// Uses the first tank item whose ItemID is the watched player; if there is none, the previous
    /// offset is kept.
    /// </summary>
    void CalculateOffset()
    {
        int iItemNum = mMapItemList.size;
        for (int i = 0; i < iItemNum; ++i)
        {
            MiniMapItemData itemData = mMapItemList[i];
            if (itemData.RelativeObj != null)
            {
                if (itemData.Type == MiniMapItemType.Tank && itemData.ItemID == mPlayerData.watchPlayerID)
                {
                    Vector3 vPos = itemData.RelativeObj.transform.position;
                    Vector2 vPos2 = new Vector2(vPos.x, vPos.z);
                    mOffset = mCenterPos - vPos2;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Example: with mOffset (0, 0), pos (60, 80) is 100 units out, beyond 85, so it becomes (0.6,
    /// 0.8) * 85 = (51, 68). Positions within range pass through unchanged.
    /// </summary>
    private Vector2 CalculatePosition(Vector2 pos)
    {
        pos += mOffset;

        if (Vector2.Distance(mCenterPos, pos) > mRange)
        {
            Vector2 vTemp = pos - mCenterPos;
            vTemp.Normalize();
            return mCenterPos + vTemp * mRange;
        }

        return pos;
    }

    /// <summary>
    /// For tanks, the watched player gets the arrow, camp 0 or any camp other than the viewer's
    /// gets the enemy icon, and the rest get the ally icon. Unknown direction ids and other types
    /// fall back to the default icon.
    /// </summary>
    private string GetItemSpriteName(MiniMapItemType type, uint itemID, uint camp)
    {
        string sSpriteName;
        if (type == MiniMapItemType.Tank)
        {
            if (itemID == mPlayerData.watchPlayerID)
            {
                sSpriteName = MINIMAP_ICON_ARROR;
            }
            else if (camp != mPlayerData.myCamp || camp == 0)
            {
                sSpriteName = MINIMAP_ICON_ENEMY;
            }
            else
            {
                sSpriteName = MINIMAP_ICON_DEFAULT;
            }
        }
        else if (type == MiniMapItemType.Direction)
        {
            if (itemID == 0)
            {
                sSpriteName = MINIMAP_EAST;
            }
            else if (itemID == 1)
            {
                sSpriteName = MINIMAP_SOUTH;
            }
            else if (itemID == 2)
            {
                sSpriteName = MINIMAP_WEST;
            }
            else if (itemID == 3)
            {
                sSpriteName = MINIMAP_NORTH;
            }
            else
            {
                sSpriteName = MINIMAP_ICON_DEFAULT;
            }
        }
        else if (type == MiniMapItemType.Backgroud)
        {
            sSpriteName = MINIMAP_PAPER;
        }
        else if (type == MiniMapItemType.Flag)
        {
            sSpriteName = MINIMAP_ICON_FLAG;
        }
        else
        {
            sSpriteName = MINIMAP_ICON_DEFAULT;
        }
        return sSpriteName;
    }

    private MiniMapItemData AddMapItem(MiniMapItemType type, Vector2 pos)
    {
        return AddMapItem(type, 0, 0, pos, null);
    }

    /// <summary>
    /// Buffers are reallocated to the new count and the new item takes the last four slots; the
    /// sixth item, for example, gets VertIndex 20. Both rebuild flags are raised because the fresh
    /// arrays hold no triangles or colours yet.
    /// </summary>
    private MiniMapItemData AddMapItem(MiniMapItemType type, uint itemID, uint camp, Vector2 pos, GameObject obj = null)
    {
        MiniMapItemData itemData = new MiniMapItemData();
        itemData.Type = type;
        itemData.ItemID = itemID;
        itemData.Camp = camp;
        itemData.InitUvs(mAtlas, GetItemSpriteName(type, itemID, camp));

        itemData.Pos = pos;
        itemData.RelativeObj = obj;
        mMapItemList.Add(itemData);
        int iItemNum = mMapItemList.size;
        RefreshMeshUvVector(iItemNum);
        itemData.VertIndex = iItemNum * 4 - 4;
        itemData.UvIndex = iItemNum * 4 - 4;
        mNeedRebuildTriangles = true;
        mNeedRebuild = true;
        return itemData;
    }

    private void UpdateMapItem(MiniMapItemData item, Vector2 pos)
    {
        item.Pos = pos;
        mNeedRebuild = true;
    }

    /// <summary>
    /// After removal the buffers shrink and every remaining item is renumbered to 4i, keeping list
    /// order and buffer order aligned.
    /// </summary>
    private void RemoveMapItem(MiniMapItemData item)
    {
        if (item == null)
        {
            return;
        }

        mMapItemList.Remove(item);

        int iItemNum = mMapItemList.size;
        RefreshMeshUvVector(iItemNum);
        for (int i = 0; i < iItemNum; ++i)
        {
            MiniMapItemData oData = mMapItemList[i];
            oData.VertIndex = i * 4;
            oData.UvIndex = i * 4;
        }

        mNeedRebuild = true;
        mNeedRebuildTriangles = true;
    }

    private void ClearAllItem()
    {
        mMapItemList.Clear();
        mVertices = null;
        mUvs = null;
        mTriangles = null;
        mNeedRebuild = true;
    }

    /// <summary>
    /// Each quad needs four vertices, uvs and colours and six triangle indices. The arrays are new,
    /// so earlier contents are not carried over.
    /// </summary>
    private void RefreshMeshUvVector(int iSize)
    {
        mVertices = new Vector3[iSize * 4];
        mUvs = new Vector2[iSize * 4];
        mTriangles = new int[iSize * 6];
        mColors = new Color32[iSize * 4];
    }

    /// <summary>
    /// Triangle indices and colours are refilled only after a reallocation; positions and uvs are
    /// rewritten from every item on each call.
    /// </summary>
    private void ReBuild()
    {
        mNeedRebuild = false;

        if (mNeedRebuildTriangles)
        {
            mNeedRebuildTriangles = false;
            int TriIndex = 0;

            int len = 0;
            if (mVertices != null)
            {
                len = mVertices.Length;
            }

            int[] mTriBuf = mTriangles;
            // Quad corners i to i+3 become triangles (i, i+1, i+2) and (i+2, i+3, i), matching the
            // corner order written by MiniMapItemData.WriteBuf.
            for (int i = 0; i < len; i = i + 4)
            {
                mTriBuf[TriIndex++] = i;
                mTriBuf[TriIndex++] = i + 1;
                mTriBuf[TriIndex++] = i + 2;

                mTriBuf[TriIndex++] = i + 2;
                mTriBuf[TriIndex++] = i + 3;
                mTriBuf[TriIndex++] = i;
            }

            // All vertex colours are opaque white, so the atlas texture shows untinted.
            const byte a = 0xff;
            Color32 col32;
            col32.a = a;
            col32.r = col32.g = col32.b = a;
            int iLen = mColors.Length;
            for (int j = 0; j < iLen; j++)
            {
                mColors[j] = col32;
            }
        }

        int iItemNum = mMapItemList.size;
        for (int i = 0; i < iItemNum; ++i)
        {
            MiniMapItemData oData = mMapItemList[i];
            oData.WriteBuf(mVertices, mUvs);
        }

        // Clearing first lets arrays of a different length be assigned; a null vertex buffer
        // leaves the mesh empty.
        mMesh.Clear();
        if (mVertices != null)
        {
            mMesh.vertices = mVertices;
            mMesh.triangles = mTriangles;
            mMesh.uv = mUvs;
            mMesh.colors32 = mColors;
        }
    }

    void Update()
    {
        // Example: 0.05 s into the 0.1 s zoom from scale 1 to 2 gives 1.5; once the timer reaches
        // the duration, the exact target scale is set.
        if (mIsScaleAnim)
        {
            mScaleTimer += Time.deltaTime;
            if (mScaleTimer < mScaleTime)
            {
                Vector3 vScale = Vector3.Lerp(mFromScale, mToScale, mScaleTimer / mScaleTime);
                mCachedTransform.localScale = vScale;
            }
            else
            {
                mIsScaleAnim = false;
                mCachedTransform.localScale = mToScale;
            }
        }

        // Positions and the flag are updated before ReBuild, so the mesh reflects this frame.
        UpdatePlayerPos();
        UpdateFlag();

        if (mNeedRebuild)
        {
            ReBuild(); 
        }
    }
}
