/*
 * Shows the selected tank model under the UI, with the player's other tanks as small models in the
 * SubParent slots, and keeps coatings in step with the selection. Load requests go through
 * LoadTankSync, which registers the tank prefab from an asset bundle if needed and, if still the
 * newest request, calls OnLoadTankModalEx to swap or restyle the model. mIsBlueprint is shared
 * state: while set, coatings are not applied and sub tanks are not rebuilt. The last selection is
 * kept so a new model can be restyled with it.
 */
using System.Collections;
using UnityEngine;
using game_common.net_msg;

public class TankUnderUI : MonoBehaviour
{
    /// <summary>
    /// Model shown at TankParent; mType holds its tank type, with 0 meaning none.
    /// </summary>
    GameObject mCurrentTank = null;
    Transform TankParent;
    int mType = 0;

    [SerializeField] private GameObject StrengthEffect;
    [SerializeField] Transform[] SubParent;

    /// <summary>
    /// True while the main model shows the blueprint look, as reported by its material controller.
    /// </summary>
    bool mIsBlueprint = false;
    /// <summary>
    /// Small models of the player's other tanks; rebuilt by OnRefreshPlayerSummury and emptied when
    /// blueprint mode starts.
    /// </summary>
    BetterList<GameObject> mTankList;
    /// <summary>
    /// Raised by each load request so an older, slower load can tell it has been superseded.
    /// </summary>
    int mLoadSeq = 0;

    void Awake()
    {
        // Listeners registered here are released in OnDestroy.
        Initialize();
        TankParent = transform;
        mTankList = new BetterList<GameObject>();
    }

    private void Initialize()
    {
        Notice.OnLoadTankModalByType.Listen(OnLoadTankModal);
        Notice.OnSelectTankChange.Listen(OnSelectTankChanged);
        Notice.OnRefreshPlayerSummury.Listen(OnRefreshPlayerSummury);
        Notice.OnResponseUpBlueprintQuality.Listen(OnResponseUpBlueprintQuality);
    }

    void OnDestroy()
    {
        Notice.OnLoadTankModalByType.Release(OnLoadTankModal);
        Notice.OnSelectTankChange.Release(OnSelectTankChanged);
        Notice.OnRefreshPlayerSummury.Release(OnRefreshPlayerSummury);
        Notice.OnResponseUpBlueprintQuality.Release(OnResponseUpBlueprintQuality);

        StopAllCoroutines();
    }

    void OnResponseUpBlueprintQuality()
    {
        // Turning the effect off and on again restarts it, so each quality upgrade replays it even
        // when it is already showing.
        if (StrengthEffect != null)
        {
            StrengthEffect.SetActive(false);
            NGUITools.SetActive(StrengthEffect, true);
        }
    }

    /// <summary>
    /// Last selection, kept so OnLoadTankModalEx can restyle a newly created model with it.
    /// </summary>
    int iLocalTankType = 0;
    PartType mLocalPartType = PartType.None;
    int iLocalTypeId = 0;
    void OnSelectTankChanged(int iTankType, PartType iPartType, int iTypeId)
    {
        iLocalTankType = iTankType;
        mLocalPartType = iPartType;
        iLocalTypeId = iTypeId;

        GameUtil.Log(string.Format("OnSelectTankChanged:tanktype={0}, partype={1}, typeid={2}", iTankType, iPartType, iTypeId));

        TankData tankdata = TankManager.instance.BattlingTankData;
        // Type 0 uses the battling tank's data; any other type looks up that tank's data.
        if (iTankType != 0)
        {
            tankdata = TankManager.instance.GetTankDataByType(iTankType);

            // No data means the player lacks that tank: its configured default coat and sign are
            // shown, or none if the type is unknown, and the switch below is skipped.
            if (tankdata == null)
            {
                Tank tank = TankManager.instance.GetTankByType(iTankType);
                if (tank == null)
                {
                    SetCoatingAndDecal(0, 0, mCurrentTank);
                }
                else
                {
                    SetCoatingAndDecal(tank.DefaultCoat, tank.DefaultSign, mCurrentTank);
                }

                return;
            }
            GameUtil.Log(string.Format("Tank:{0},Coat:{1}", tankdata.type, tankdata.type_curcoating));
        }



        if (tankdata == null || mCurrentTank == null)
            return;
        // Coat and Sign preview the chosen part over the tank's current other part; any other part
        // type shows the current coat and sign, each only if owned and equipped, otherwise 0.
        switch(iPartType)
        {
            case PartType.Coat:
                SetCoatingAndDecal(iTypeId, tankdata.type_cursign, mCurrentTank);
                break;
            case PartType.Sign:
                SetCoatingAndDecal(tankdata.type_curcoating, iTypeId, mCurrentTank);
                break;
            default:
                int coating = 0, decal = 0;
                Coat coat = CoatManager.instance.GetCoatByType(tankdata.type_curcoating);
                Sign sign = SignManager.instance.GetSignByType(tankdata.type_cursign);

                if (coat != null && coat.IsOwned(tankdata) && coat.IsEquipInTank(tankdata))
                {
                    coating = tankdata.type_curcoating;
                }

                if (sign != null && sign.IsOwned(tankdata) && sign.IsEquipInTank(tankdata))
                {
                    decal = tankdata.type_cursign;
                }
                SetCoatingAndDecal(coating, decal, mCurrentTank);
                break;
        }
    }

    void OnRefreshPlayerSummury()
    {
        PlayerData pd = PlayerData.instance;
        // Sub tanks are left alone in blueprint mode; OnLoadTankModalEx rebuilds them on leaving
        // it.
        if (pd != null && pd.playerSummury != null && !mIsBlueprint)
        {
            TankSummary[] tanks = pd.playerSummury.tanks.ToArray();
            int length = tanks.Length;

            if (mTankList == null)
            {
                mTankList = new BetterList<GameObject>();
            }
            
            // Earlier sub models are destroyed first so repeated refreshes don't stack models.
            foreach (GameObject go in mTankList)
            {
                Destroy(go);
            }
            mTankList.Clear();

            if (length > 0)
            {
                TankSummary tank = null;
                GameObject go = null;
                int coating = 0;
                for (int i = 0; i < length; i++)
                {
                    // Index i maps to slot SubParent[i]: with four tanks, three slots and the
                    // current tank at index 1, slots 0 and 2 are filled, slot 1 stays empty and
                    // the fourth tank is dropped.
                    if (i >= SubParent.Length)
                        continue;
                    tank = tanks[i];
                    if (tank.type == pd.playerSummury.cur_tank.type)
                        continue;
                    coating = tank.type_curcoating;
                    go = PoolManager.Instance.CreateTank(tank.type, false);
                    if (go != null)
                    {
                        NGUITools.SetActive(go, true);

                        go.transform.parent = SubParent[i];
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localRotation = Quaternion.identity;
                        go.transform.localScale = Vector3.one;

                        // Clears any blueprint look left on the created model; mIsBlueprint is
                        // already false here, so the shared flag keeps its value.
                        ResetTankBlueprint(go);
                        //舍弃贴花
                        SetCoatingAndDecal(coating, 0, go);

                        mTankList.Add(go);
                    }
                }
            }
        }
    }

    private void OnLoadTankModal(int type, bool blueprint)
    {
        StartCoroutine(LoadTankSync(type, blueprint));
    }

    private IEnumerator LoadTankSync(int type, bool blueprint)
    {
        // Raised before the early exit below, so even a request with no prefab name cancels older
        // pending loads.
        int seq = ++mLoadSeq;
        string tankName = PoolManager.Instance.GetPrefabByType(type);
        if (string.IsNullOrEmpty(tankName)) yield break;
        // The bundle is loaded only when no object is registered for this prefab name; otherwise
        // the model is shown at once.
        if (TankFactory.hasTankGameObject(tankName) == false)
        {
            //use the WWW to load asset bundle //load the tank
            string strUrl = "Tank/" + tankName;
            string strRemoteVer = GameConfig.GetConfig(strUrl);

            string strCacheVer = GameConfig.GetCachedConfig(strUrl);

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(strUrl);
            sb.Append("_");
            sb.Append(strRemoteVer);
            sb.Append(GameUtil.AssetBundleExt2);

            // The versioned name is path, underscore, remote version and bundle extension, looked
            // up under the persistent data folder.
            string localPath = sb.ToString();

            string localFilePath = Application.persistentDataPath + "/" + localPath;
            AssetBundle tankBundle;
            // When remote and cached versions differ and that versioned file exists, the bundle is
            // read from it; otherwise it comes from the local bundle path, which has no version
            // suffix.
            if (strRemoteVer != strCacheVer && FileTools.IsExistFile(localFilePath))
            {
                AssetBundleCreateRequest bundleReq = AssetBundle.CreateFromMemory(FileTools.FileToBytes(localFilePath));
                yield return bundleReq;
                tankBundle = bundleReq.assetBundle;

                bundleReq = null;
            }
            else
            {
                WWW www = new WWW(GameUtil.LocalAssetBundlePath2 + "/" + strUrl + GameUtil.AssetBundleExt2);
                yield return www;
                tankBundle = www.assetBundle;
                if (www != null)
                {
                    www.Dispose();
                }
                www = null;
            }

            //assetbundle 存在
            if (tankBundle != null)
            {
                TankFactory.initTankGameObject(tankName, tankBundle.mainAsset as GameObject);

                // Unload(false) frees the bundle but keeps the prefab object just handed to the
                // factory.
                tankBundle.Unload(false);
            }

        }
        // Only the most recent request is shown.
        if (seq != mLoadSeq) yield break;
        OnLoadTankModalEx(type, blueprint);
    }

    private void OnLoadTankModalEx(int type, bool blueprint)
    {
        GameUtil.Log(string.Format("OnLoadTankModal type={0}", type));
        // Blueprint mode shows only the main model, so the sub tanks are handed to
        // PoolManager.DestroyTank.
        if(blueprint)
        {
            foreach(GameObject go in mTankList)
            {
                if (go != null)
                {
                    PoolManager.DestroyTank(go);
                }     
            }
            mTankList.Clear();
        }
        //same type don't reset
        if (type == mType)
        {
            if (mCurrentTank != null)
            {
                if (blueprint)
                {
                    if (!mIsBlueprint)
                    {
                        SetTankBlueprint(mCurrentTank);
                    }
                }
                else
                {
                    if (mIsBlueprint)
                    {
                        ResetTankBlueprint(mCurrentTank);

                        //reload player's tank submodal(coating sign)
                        OnRefreshPlayerSummury();
                    }
                }
            }
            return;
        }
        mType = type;

        //读取其余坦克作为地盘中的小坦克
        if (!blueprint)
        {
            mIsBlueprint = false;
            OnRefreshPlayerSummury();
        }

        // The shadow hangs under the old model's body, so it is destroyed on its own before the
        // model goes to PoolManager.DestroyTank.
        if (mCurrentTank != null)
        {
            mIsBlueprint = false;
            if (mTankShadow != null)
            {
                Destroy(mTankShadow);
                mTankShadow = null;
            }
            PoolManager.DestroyTank(mCurrentTank);
            mCurrentTank = null;
        }

        // Type 0 only clears the display.
        if (type == 0)
            return;

        mCurrentTank = PoolManager.Instance.CreateTank(type, false);
        if (mCurrentTank != null)
        {
            NGUITools.SetActive(mCurrentTank, true);

            mCurrentTank.transform.parent = TankParent;
            mCurrentTank.transform.localPosition = Vector3.zero;
            mCurrentTank.transform.localRotation = Quaternion.identity;
            mCurrentTank.transform.localScale = Vector3.one;
            if (blueprint)
            {
                SetTankBlueprint(mCurrentTank);
            }
            else
            {
                ResetTankBlueprint(mCurrentTank);
            }

            // InitTankShadow sizes and places the shadow from this BoxCollider, so one is added
            // when the body lacks it.
            if (TankDecorativeUtil.tankBody(mCurrentTank).GetComponent<BoxCollider>() == null)
            {
                TankDecorativeUtil.tankBody(mCurrentTank).gameObject.AddComponent<BoxCollider>();
            }

            InitTankShadow();

            // Reapplies the stored selection so the new model shows the chosen coating.
            OnSelectTankChanged(iLocalTankType, mLocalPartType, iLocalTypeId);
        }
    }

    private void SetTankBlueprint(GameObject tankObj)
    {
        TankMaterialController tankMatCtrler = tankObj.GetComponent<TankMaterialController>();
        if (tankMatCtrler != null)
            mIsBlueprint = tankMatCtrler.SetBluePrint();
        else
            mIsBlueprint = false;
    }

    private void ResetTankBlueprint(GameObject tankObj)
    {
        TankMaterialController tankMatCtrler = tankObj.GetComponent<TankMaterialController>();
        if (tankMatCtrler != null)
        {
            tankMatCtrler.ResetBlueprint();
            // The flag is cleared only when a controller exists.
            mIsBlueprint = false;
        }
    }

    /// <summary>
    /// Shadow of the current model, and a material loaded once and shared by every later shadow.
    /// </summary>
    GameObject mTankShadow = null;
    Material msTankShadowMat = null;
    void InitTankShadow()
    {
        mTankShadow = new GameObject();
        mTankShadow.name = "TankShadow";
        mTankShadow.transform.parent = TankDecorativeUtil.tankBody(mCurrentTank);
        mTankShadow.transform.localScale = new Vector3(1.44f, 2.28f, 1.0f);
        BoxCollider boxCollider = TankDecorativeUtil.tankBody(mCurrentTank).GetComponent<BoxCollider>();
        // Bottom centre of the body's collider: centre (0,1,0) and size (2,2,4) give (0,0,0),
        // which the body's matrix then turns into world space.
        Vector3 vPose = new Vector3(boxCollider.center.x, boxCollider.center.y - boxCollider.size.y / 2, boxCollider.center.z);
        mTankShadow.transform.position = TankDecorativeUtil.tankBody(mCurrentTank).localToWorldMatrix.MultiplyPoint(vPose);
        mTankShadow.transform.localEulerAngles = new Vector3(-90, -90, 0);
        
        // Mesh built from half the collider's z size and half its x size.
        mTankShadow.AddComponent<MeshFilter>().sharedMesh = GameUtil.CreateMesh(boxCollider.size.z / 2, boxCollider.size.x / 2);
        
        if (msTankShadowMat == null)
        {
            msTankShadowMat = Resources.Load<Material>("Tank/shadow");
            msTankShadowMat.name = "shadow";
        }
        MeshRenderer meshr = mTankShadow.AddComponent<MeshRenderer>();
        meshr.name = "shadow";
        meshr.sharedMaterial = msTankShadowMat;
    }

    void SetCoatingAndDecal(int coating, int decal, GameObject tank)
    {
        GameUtil.Log(string.Format("SetCoatingAndDecal:coating{0},decal{1}", coating, decal));
        // Nothing is applied to a missing model or while in blueprint mode.
        if (tank == null || mIsBlueprint)
        {
            GameUtil.Log("Tank Is Null");
            return;
        }

        Coat coat = CoatManager.instance.GetCoatByType(coating);

        bool isSpecial = false;

        if (coat != null)
        {
            isSpecial = coat.IsSpecial();
        }
        GameUtil.Log("isSpecial:" + isSpecial.ToString());

        //先处理涂装
        int coatingEx = coating;

        // An unknown or special coating picks the shader for coating 0, since special coatings are
        // drawn through SetSpecialTexture: an ordinary coating 5 selects the shader for (5,0) and
        // sets _CoatingTex, a special one the shader for (0,0) plus the special texture.
        if (coat == null || isSpecial)
        {
            coatingEx = 0;
        }

        //先按要求隐藏贴花
        decal = 0;

        GameUtil.Log("coatingEx:" + coatingEx);
        Shader shader = Shader.Find(GameUtil.GetTankShaderName(coatingEx, decal, false));

        TankDecorativeUtil.tankBodyMaterial(tank).shader = shader;
        TankDecorativeUtil.tankHeadMaterial(tank).shader = shader;

        //塞贴图的时候由于shader更换可能会失效，所以重新张贴一次
        TankMaterialController tankMatCtrler = tank.GetComponent<TankMaterialController>();

        if (coatingEx > 0)
        {
            // The special texture is reset before the ordinary coating texture is set, and again
            // in the else branch below.
            tankMatCtrler.ResetSpecialTexture();

            TankDecorativeUtil.tankBodyMaterial(tank).SetTexture("_CoatingTex", PoolManager.Instance.GetCoating(coating));
            TankDecorativeUtil.tankHeadMaterial(tank).SetTexture("_CoatingTex", PoolManager.Instance.GetCoating(coating));
        }

        //处理特别涂装的情况
        if (isSpecial)
        {
            //初始化特殊贴图
            tankMatCtrler.SetSpecialTexture(coating);
        }
        else
        {
            //reset special texture
            tankMatCtrler.ResetSpecialTexture();
            GameUtil.Log("ResetSpecialTexture");
        }

        //然后再补充贴花
        if (decal > 0)
        {
            TankDecorativeUtil.tankBodyMaterial(tank).SetTexture("_DecalTex", PoolManager.Instance.GetDecal(decal));
            TankDecorativeUtil.tankHeadMaterial(tank).SetTexture("_DecalTex", PoolManager.Instance.GetDecal(decal));
        }
    }
}
