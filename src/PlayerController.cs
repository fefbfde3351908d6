/*
 * Acts as a facade for a tank: its properties and methods forward to delegate fields, while the
 * working code is in a component added by name in Awake. InitCallback hands the main-role flag and
 * the serialized audio sources to a supplied delegate. Bullets read isMainRole and tankSize here.
 * Only tankSize, tankBody, tankHead and tankTrack fall back when their delegate is unset. The
 * remaining delegate-backed members call their delegate directly and throw if it is null.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Signature for passing the main-role flag and the seven serialized audio sources in one call.
    /// </summary>
    public delegate void InitPlayerControllerDelegate(bool mainRole, AudioSource trackSlow, AudioSource trackFast,
                                                      AudioSource engineIdle, AudioSource engineStart,
                                                      AudioSource engineSlow, AudioSource engineFast,
                                                      AudioSource collision);
    public delegate TankSize TankSizeDelegate();
    public TankSizeDelegate TankSizeCallback;

    public delegate Transform GetTransformDelegate();
    public GetTransformDelegate tankBodyCallback;
    public GetTransformDelegate tankHeadCallback;
    public GetTransformDelegate tankTrackCallback;
    public GetTransformDelegate tankWheelCallback;
    public GetTransformDelegate tankFirePointCallback;
    public delegate BoxCollider TankBoxColliderDelegate();
    public TankBoxColliderDelegate tankBoxColliderCallback;
    public delegate Vector3 GetVector3Delegate();
    public GetVector3Delegate tankTailPosCallback;
    public GetTransformDelegate tankCameraTagCallback;
    public GetVector3Delegate RaycastSniperPoinCallback;
    public GetVector3Delegate RaycastPointCallback;
    public GetVector3Delegate RaycastDirectionCallback;
    /// <summary>
    /// GetMaterialDelegate is declared a few lines below; C# allows a nested type to be used before
    /// its declaration.
    /// </summary>
    public GetMaterialDelegate tankBodyMaterialCallback;
    public GetMaterialDelegate tankHeadMaterialCallback;
    public GetMaterialDelegate tankTrackMaterialCallback;
    public delegate Material GetMaterialDelegate();
    public delegate System.Collections.Generic.List<Material> GetAllMaterialsDelegate();
    public GetAllMaterialsDelegate GetAllMaterialsCallback;
    public System.Action ResetCallback;
    public System.Action ResetMaterialCallback;
    public delegate System.Collections.Generic.List<Renderer> GetAllRendersDelegate();
    public GetAllRendersDelegate GetAllRendersCallback;
    public delegate void SetVisibleDelegate(bool value);
    public SetVisibleDelegate SetVisibleCallback;
    public delegate void ShowEdgeDelegate(bool value);
    public ShowEdgeDelegate ShowEdgeCallback;
    public System.Action PlayStartCallback;
    public System.Action PlayStopCallback;
    public System.Action PlayFireCallback;
    public delegate void PlayMoveSoundDelegate(float speedRate);
    public PlayMoveSoundDelegate PlayMoveSoundCallback;
    public System.Action PlayStopSoundCallback;
    public delegate void OnDamageDelegate(int damage);
    public OnDamageDelegate OnDamageCallback;
    public delegate void OnHittedDelegate(uint attackID, uint hitType);
    public OnHittedDelegate OnHittedCallback;

    public System.Action OnDeadCallback;

    public System.Action StopSmokeEffectCallback; 
    public delegate void UpdateTrackAnimDelegate(float forwardSpeed, float moveDir);
    public UpdateTrackAnimDelegate UpdateTrackAnimCallback;
    public delegate void SetTankHeadCameraTagPositionDelegate(Vector3 offset);
    public SetTankHeadCameraTagPositionDelegate SetTankHeadCameraTagPositionCallback;
    public GetVector3Delegate CalculatePlayerUIPositionCallback;

    public System.Action ResetTankControllerCallback;
    public delegate void InitTankDataDelegate(GameObject hpBar);
    public InitTankDataDelegate InitTankDataCallback;

    /// <summary>
    /// BulletController checks this flag on the target's player to decide whether to play a hit
    /// sound. It is also passed out through InitCallback.
    /// </summary>
    public bool isMainRole = false;

    [SerializeField]
    private AudioSource mTrackSlowAudioSource;
    [SerializeField]
    private AudioSource mTrackFastAudioSource;
    [SerializeField]
    private AudioSource mEngineIdleAudioSource;
    [SerializeField]
    private AudioSource mEngineStartAudioSource;
    [SerializeField]
    private AudioSource mEngineSlowAudioSource;
    [SerializeField]
    private AudioSource mEngineFastAudioSource;
    [SerializeField]
    private AudioSource mCollisionAudioSource;

    void Awake()
    {
        // Only the component's name is given here, and the delegate fields stay null until
        // something assigns them.
        AssemblyManager.AddDynamicComponent(gameObject, "PlayerControllerImpl");
    }

    public void InitCallback(InitPlayerControllerDelegate initAudioSourceCallback)
    {
        // A null callback makes this do nothing. Otherwise the callback gets the flag and the
        // audio sources in the delegate's parameter order.
        if (initAudioSourceCallback != null)
        {
            initAudioSourceCallback(isMainRole, mTrackSlowAudioSource, mTrackFastAudioSource,
                                    mEngineIdleAudioSource, mEngineStartAudioSource,
                                    mEngineSlowAudioSource, mEngineFastAudioSource,
                                    mCollisionAudioSource);
        }
    }
    //HotFix_End

    public AudioSource audioSource{
        get{
            // Returns the collision audio source.
            return mCollisionAudioSource;
        }
    }

    public FireBulletController fireBulletController
    {
        get
        {
            // Backed by FireBulletControllerCallback, which is declared at the end of the class.
            return FireBulletControllerCallback();
        }
    }

    public TankSize tankSize
    {
        get
        {
            // Falls back to TankSize.Light when no callback is set, so the bullet hit sound still
            // gets a size for an uninitialized tank.
            if (TankSizeCallback != null)
            {
                return TankSizeCallback();
            }
            return TankSize.Light;
        }
    }

    public Transform tankBody
    {
        get
        {
            // Unlike the properties below, body, head and track return null instead of throwing
            // when no callback is set, so callers must test for null.
            if (tankBodyCallback != null)
            {
                return tankBodyCallback();
            }
            return null;
        }
    }

    public Transform tankHead
    {
        get
        {
            if (tankHeadCallback != null)
            {
                return tankHeadCallback();
            }
            return null;
        }
    }

    public Transform tankTrack
    {
        get
        {
            if(tankTrackCallback != null)
                return tankTrackCallback();
            return null;
        }
    }

    public Transform tankWheel
    {
        get
        {
            // There is no null check, so reading this before tankWheelCallback is assigned throws.
            return tankWheelCallback();
        }
    }

    public Transform tankFirePoint
    {
        get
        {
            return tankFirePointCallback();
        }
    }

    public BoxCollider tankBoxCollider
    {
        get
        {
            return tankBoxColliderCallback();
        }
    }

    public Vector3 tankTailPos
    {
        get
        {
            return tankTailPosCallback();
        }
    }

    public Transform tankCameraTag
    {
        get
        {
            return tankCameraTagCallback();
        }
    }

    public Vector3 RaycastSniperPoint
    {
        get
        {
            return RaycastSniperPoinCallback();
        }
    }
    
    public Vector3 RaycastPoint
    {
        get
        {
            return RaycastPointCallback();
        }
    }
    
    public Vector3 RaycastDirection
    {
        get
        {
            return RaycastDirectionCallback();
        }
    }

    public Material tankBodyMaterial
    {
        get
        {
            return tankBodyMaterialCallback();
        }
    }

    public Material tankHeadMaterial
    {
        get
        {
            return tankHeadMaterialCallback();
        }
    }

    public Material tankTrackMaterial
    {
        get
        {
            return tankTrackMaterialCallback();
        }
    }

    public System.Collections.Generic.List<Material> GetAllMaterials()
    {
        return GetAllMaterialsCallback();
    }

    public void Reset()
    {
        ResetCallback();
    }

    public void ResetMaterial()
    {
        ResetMaterialCallback();
    }

    System.Collections.Generic.List<Renderer> GetAllRenders()
    {
        return GetAllRendersCallback();
    }

    public void SetVisible(bool value)
    {
        SetVisibleCallback(value);
    }

    public void ShowEdge(bool bShowEdge)
    {
        ShowEdgeCallback(bShowEdge);
    }

    public void PlayStart()
    {
        PlayStartCallback();
    }

    public void PlayStop()
    {
        PlayStopCallback();
    }

    public void PlayFire()
    {
        PlayFireCallback();
    }

    /// <summary>
    /// speedRate is passed through unchanged; any range it must fall in is decided by the delegate.
    /// </summary>
    public void PlayMoveSound(float speedRate)
    {
        PlayMoveSoundCallback(speedRate);
    }

    public void PlayStopSound()
    {
        PlayStopSoundCallback();
    }

    public void OnDamage(int damage)
    {
        // OnDamage, OnHitted and OnDead only forward their arguments; the handling itself is in
        // whichever delegate is assigned.
        OnDamageCallback(damage);
    }

    public void OnHitted(uint attackID, uint hitType)
    {
        OnHittedCallback(attackID, hitType);
    }

    public void OnDead()
    {
        OnDeadCallback();
    }

    public void StopSmokeEffect()
    {
        StopSmokeEffectCallback();
    }
    
    /// <summary>
    /// Takes the same arguments as PlayerAnimationController.UpdateTrackAnim but forwards them to
    /// this class's own delegate.
    /// </summary>
    public void UpdateTrackAnim(float forwardSpeed, float moveDir)
    {
        UpdateTrackAnimCallback(forwardSpeed, moveDir);
    }
    
    public void SetTankHeadCameraTagPosition(Vector3 offset)
    {
        SetTankHeadCameraTagPositionCallback(offset);
    }
    
    public Vector3 CalculatePlayerUIPosition()
    {
        return CalculatePlayerUIPositionCallback();
    }
    
    public void ResetTankController()
    {
        ResetTankControllerCallback();
    }
    
    public void InitTankData(GameObject hpBar)
    {
        // Passes the health-bar object on to the assigned delegate and throws if
        // InitTankDataCallback is unset.
        InitTankDataCallback(hpBar);
    }

    /// <summary>
    /// Declared last but used by fireBulletController above.
    /// </summary>
    public delegate FireBulletController GetFireBulletControllerDelegate();
    public GetFireBulletControllerDelegate FireBulletControllerCallback;
}
