/*
 * Swaps the look of a tank model's parts between their starting materials, a coating texture and a
 * pooled blueprint material. Part transforms are found by child lookup on first read and then
 * cached. Init snapshots each part's material array and the body's main texture once, and the
 * reset methods rely on that snapshot to restore the model. SetSpecialTexture and
 * ResetSpecialTexture change only textures on the existing materials, whereas SetBluePrint and
 * ResetBlueprint replace whole material arrays. OnResetMaterial undoes both and clears the init
 * flag, so the next Init takes a fresh snapshot.
 */
using UnityEngine;

public class TankMaterialController : MonoBehaviour
{
    public Texture blueprintTexture;

    /// <summary>
    /// True between a SetSpecialTexture that found a coating and the next ResetSpecialTexture;
    /// while it is false, ResetSpecialTexture returns early.
    /// </summary>
    bool mIsSpecial = false;

    /// <summary>
    /// These cached child transforms are filled on the first read of the matching property. The
    /// body, wheel and _lod lookups return null when the child is absent and are retried on the
    /// next read.
    /// </summary>
    Transform mBody;
    public Transform tankBody
    {
        get
        {
            if (mBody == null)
            {
                GameObject item = GameUtil.FindSubGameObject(gameObject, GameUtil.TANK_BODY);
                if (item == null)
                {
                    return null;
                }
                mBody = item.transform;
            }
            return mBody;
        }
    }

    Transform mHead;
    public Transform tankHead
    {
        get
        {
            if (mHead == null)
            {
                mHead = GameUtil.FindSubGameObject(gameObject, GameUtil.TANK_HEAD).transform;
            }
            return mHead;
        }
    }

    Transform mTrack;
    public Transform tankTrack
    {
        get
        {
            if (mTrack == null)
            {
                mTrack = GameUtil.FindSubGameObject(gameObject, GameUtil.TANK_TRACK).transform;
            }
            return mTrack;
        }
    }

    Transform mWheel;
    public Transform tankWheel
    {
        get
        {
            if (mWheel == null)
            {
	            GameObject item = GameUtil.FindSubGameObject(gameObject, GameUtil.TANK_WHEEL);
				if (item != null)
				{
					mWheel = item.transform;
            	}
			}
            return mWheel;
        }
    }



    Transform mBody_lod;
    public Transform tankBody_lod
    {
        get
        {
            if (mBody_lod == null)
            {
                GameObject item = GameUtil.FindSubGameObject(gameObject, GameUtil.TANK_BODY_LOD);
                if (item != null)
                {
                    mBody_lod = item.transform;
                }
            }
            return mBody_lod;
        }
    }

    Transform mHead_lod;
    public Transform tankHead_lod
    {
        get
        {
            if (mHead_lod == null)
            {
                GameObject item = GameUtil.FindSubGameObject(gameObject, GameUtil.TANK_HEAD_LOD);
                if (item != null)
                {
                    mHead_lod = item.transform;
                }
            }
            return mHead_lod;
        }
    }

    Transform mTrack_lod;
    public Transform tankTrack_lod
    {
        get
        {
            if (mTrack_lod == null)
            {
                GameObject item = GameUtil.FindSubGameObject(gameObject, GameUtil.TANK_TRACK_LOD);
                if (item != null)
                {
                    mTrack_lod = item.transform;
                }
            }
            return mTrack_lod;
        }
    }



    /// <summary>
    /// Set on entry to Init so the snapshot is taken only once per cycle; OnResetMaterial clears
    /// it.
    /// </summary>
    bool mIsInit = false;
    private Material[] mOriginBodyMaterials;
    private Material[] mOriginHeadMaterials;
    private Material[] mOriginTrackMaterials;
    private Material[] mOriginWheelMaterials;
    private Texture mOriginBodyTexture;
    /// <summary>
    /// Copies each renderer's material array into the mOrigin fields so ResetBlueprint can put them
    /// back. Wheels are optional: without a wheel child or renderer, mOriginWheelMaterials stays
    /// null and restoring the wheels is skipped.
    /// </summary>
    void Init()
    {
        if (mIsInit)
        {
            return;
        }
        mIsInit = true;
        MeshRenderer body = tankBody.GetComponent<MeshRenderer>();
        mOriginBodyMaterials = new Material[body.materials.Length];
        for (int index = 0; index < mOriginBodyMaterials.Length; index++)
        {
            // Reading renderer.materials in Unity yields this renderer's own instances, so the
            // stored entries are the same objects SetSpecialTexture later edits. For that reason
            // mOriginBodyTexture is saved separately, since a coating written onto these materials
            // would overwrite their texture.
            mOriginBodyMaterials[index] = body.materials[index];
        }
        mOriginBodyTexture = body.material.mainTexture;

        MeshRenderer head = tankHead.GetComponent<MeshRenderer>();
        mOriginHeadMaterials = new Material[head.materials.Length];
        for (int index = 0; index < mOriginHeadMaterials.Length; index++)
        {
            mOriginHeadMaterials[index] = head.materials[index];
        }

        MeshRenderer track = tankTrack.GetComponent<MeshRenderer>();
        mOriginTrackMaterials = new Material[track.materials.Length];
        for (int index = 0; index < mOriginTrackMaterials.Length; index++)
        {
            mOriginTrackMaterials[index] = track.materials[index];
        }

        if (tankWheel != null)
        {
            MeshRenderer wheel = tankWheel.GetComponentInChildren<MeshRenderer>();
            if (wheel != null)
            {
                mOriginWheelMaterials = new Material[wheel.materials.Length];
                for (int index = 0; index < mOriginWheelMaterials.Length; index++)
                {
                    mOriginWheelMaterials[index] = wheel.materials[index];
                }
            }
            else
            {
                Debug.Log("wheelRender is null");
            }

        }
    }

    /// <summary>
    /// The blueprint is undone first, so ResetSpecialTexture then writes the original texture onto
    /// the restored materials. Clearing mIsInit makes the next Init capture whatever materials the
    /// renderers hold at that time.
    /// </summary>
    public void OnResetMaterial()
    {
        ResetBlueprint();

        ResetSpecialTexture();

        mIsInit = false;
    }

    /// <summary>
    /// 设置外观
    /// </summary>
    public void SetSpecialTexture(int coating)
    {
        // A coating id with no texture leaves the tank untouched and does not run Init or set
        // mIsSpecial.
        Texture coatingTexture = PoolManager.Instance.GetCoating(coating);

        if (coatingTexture == null)
        {
            return;
        }

        // Init runs before the first write, so mOriginBodyTexture is read before the coating
        // replaces it.
        Init();

        MeshRenderer tankBodyRender = tankBody.GetComponent<MeshRenderer>();
        // materials are this renderer's own copies, so only this tank takes the coating.
        for (int i = 0; i < tankBodyRender.materials.Length; i++)
        {
            Material bodyMaterial = tankBodyRender.materials[i];
            bodyMaterial.mainTexture = coatingTexture;
        }

        // The LOD body and head are read through their properties and used directly, so this path
        // expects both LOD children to exist.
        tankBodyRender = tankBody_lod.GetComponent<MeshRenderer>();
        for (int i = 0; i < tankBodyRender.materials.Length; i++)
        {
            Material bodyMaterial = tankBodyRender.materials[i];
            bodyMaterial.mainTexture = coatingTexture;
        }

        MeshRenderer tankHeadRender = tankHead.GetComponent<MeshRenderer>();
        for (int i = 0; i < tankHeadRender.materials.Length; i++)
        {
            Material headMaterial = tankHeadRender.materials[i];
            headMaterial.mainTexture = coatingTexture;
        }

        tankHeadRender = tankHead_lod.GetComponent<MeshRenderer>();
        for (int i = 0; i < tankHeadRender.materials.Length; i++)
        {
            Material headMaterial = tankHeadRender.materials[i];
            headMaterial.mainTexture = coatingTexture;
        }

        mIsSpecial = true;
    }

    public void ResetSpecialTexture()
    {
        Init();

        // Returns without changes if no coating is applied or if the body had no main texture when
        // Init ran.
        if (!mIsSpecial || mOriginBodyTexture == null)
        {
            return;
        }

        // The one saved body texture is written to the body, the head and both LOD renderers.
        MeshRenderer tankBodyRender = tankBody.GetComponent<MeshRenderer>();
        for (int i = 0; i < tankBodyRender.materials.Length; i++)
        {
            Material bodyMaterial = tankBodyRender.materials[i];
            bodyMaterial.mainTexture = mOriginBodyTexture;
        }

        tankBodyRender = tankBody_lod.GetComponent<MeshRenderer>();
        for (int i = 0; i < tankBodyRender.materials.Length; i++)
        {
            Material bodyMaterial = tankBodyRender.materials[i];
            bodyMaterial.mainTexture = mOriginBodyTexture;
        }

        MeshRenderer tankHeadRender = tankHead.GetComponent<MeshRenderer>();
        for (int i = 0; i < tankHeadRender.materials.Length; i++)
        {
            Material headMaterial = tankHeadRender.materials[i];
            headMaterial.mainTexture = mOriginBodyTexture;
        }

        tankHeadRender = tankHead_lod.GetComponent<MeshRenderer>();
        for (int i = 0; i < tankHeadRender.materials.Length; i++)
        {
            Material headMaterial = tankHeadRender.materials[i];
            headMaterial.mainTexture = mOriginBodyTexture;
        }

        mIsSpecial = false;
    }

    /// <summary>
    /// 设置蓝图
    /// </summary>
    public bool SetBluePrint()
    {
        // Init runs before the texture check, so the original materials are captured even when
        // this returns false.
        Init();

        if (blueprintTexture == null)
        {
            return false;
        }

        // One pool material, with blueprintTexture set on it, is assigned to every body and head
        // slot, the LOD body and head, and each wheel renderer. The texture is changed on that
        // single object, so every renderer using it shows the blueprint.
        Material material = PoolManager.Instance.tankOriginalBodyMaterial;
        material.mainTexture = blueprintTexture;

        MeshRenderer tankBodyRender = tankBody.GetComponent<MeshRenderer>();
        // A new array of the same length keeps the slot count; for example, a body with 2 slots
        // gets the blueprint material in both.
        Material[] materials = new Material[tankBodyRender.materials.Length];
        for (int i = 0; i < materials.Length; i++)
        {
            materials[i] = material;
        }
        tankBodyRender.materials = materials;
        tankBodyRender.material = material;

        if(mBody_lod != null)
        {
            tankBodyRender = tankBody_lod.GetComponent<MeshRenderer>();
            tankBodyRender.material = material;
        }

        MeshRenderer tankHeadRender = tankHead.GetComponent<MeshRenderer>();
        Material[] headMaterials = new Material[tankHeadRender.materials.Length];
        for (int i = 0; i < headMaterials.Length; i++)
        {
            headMaterials[i] = material;
        }
        tankHeadRender.materials = headMaterials;
        tankHeadRender.material = material;

        if (tankHead_lod != null)
        {
            tankHeadRender = tankHead_lod.GetComponent<MeshRenderer>();
            tankHeadRender.material = material;
        }

        MeshRenderer tankTrackRender = tankTrack.GetComponent<MeshRenderer>();
        tankTrackRender.material = PoolManager.Instance.tankOriginalTackMaterial;

        if (tankWheel != null)
        {
            MeshRenderer[] wheels = tankWheel.GetComponentsInChildren<MeshRenderer>();
            for (int index = 0; index < wheels.Length; index++)
            {
                MeshRenderer wheelRender = wheels[index];
                wheelRender.material = material;
            }
        }

        // Returns true once the parts are switched; false means no blueprintTexture is assigned.
        return true;
    }

    /// <summary>
    /// 取消蓝图
    /// </summary>
    public void ResetBlueprint()
    {
        // Restores the arrays captured by Init on the body, head, track, their LOD variants and
        // the wheel renderers. Each part is skipped when its snapshot or renderer is missing.
        Init();

        if (tankBody == null)
        {
            return;
        }
        MeshRenderer tankBodyRender = tankBody.GetComponent<MeshRenderer>();
        if (mOriginBodyMaterials != null)
        {
            tankBodyRender.materials = mOriginBodyMaterials;
            // Assigning .material afterwards sets slot 0 again from the first snapshot entry.
            tankBodyRender.material = mOriginBodyMaterials[0];
        }
                
        
        // The LOD body receives the arrays saved from the main body, because Init captures only
        // the main body's materials.
        tankBodyRender = tankBody_lod != null ? tankBody_lod.GetComponent<MeshRenderer>() : null;
        if (tankBodyRender != null && mOriginBodyMaterials != null)
        {
            tankBodyRender.materials = mOriginBodyMaterials;
            tankBodyRender.material = mOriginBodyMaterials[0];
            
        }

        MeshRenderer tankHeadRender = tankHead.GetComponent<MeshRenderer>();
        if (mOriginHeadMaterials != null)
        {
            tankHeadRender.materials = mOriginHeadMaterials;
            tankHeadRender.material = mOriginHeadMaterials[0];
        }

        tankHeadRender = tankHead_lod != null ? tankHead_lod.GetComponent<MeshRenderer>() : null;
        if (tankHeadRender != null && mOriginHeadMaterials != null)
        {
            tankHeadRender.materials = mOriginHeadMaterials;
            tankHeadRender.material = mOriginHeadMaterials[0];
        }

        MeshRenderer tankTrackRender = tankTrack.GetComponent<MeshRenderer>();
        if (mOriginHeadMaterials != null)
        {
            tankTrackRender.materials = mOriginTrackMaterials;
            tankTrackRender.material = mOriginTrackMaterials[0];
        }


        if (tankWheel != null)
        {
            MeshRenderer[] wheels = tankWheel.GetComponentsInChildren<MeshRenderer>();
            if (mOriginWheelMaterials != null)
            {
                for (int index = 0; index < wheels.Length; index++)
                {
                    MeshRenderer wheelRender = wheels[index];
                    // Every wheel renderer gets the array captured from the first wheel renderer
                    // Init found.
                    wheelRender.materials = mOriginWheelMaterials;
                    wheelRender.material = mOriginWheelMaterials[0];
                }
            }
        }
        
    }
}
