using UnityEngine;
using game_common.net_msg;

/// <summary>
/// Battle camera: follows the main tank from behind and above, or sits on its turret in sniper
/// mode.
/// </summary>
public class CameraSmoothFollow : MonoBehaviour
{
    public delegate void CameraModelChange(bool isSniper);
    public static event CameraModelChange OnCameraModelChange;

    /// <summary>
    /// Hits and shots farther than this from the camera show no effect.
    /// </summary>
    public const float EFFECT_RANGE = 80f;

    public float distance = 12f;
    public float height = 6f;
    public float damping = 5f;

    private static CameraSmoothFollow sInstance;

    private Camera mCamera;
    private Transform mTarget;
    private Transform mSniperPoint;
    private bool mIsSniper = false;

    public static CameraSmoothFollow Instance
    {
        get { return sInstance; }
    }

    /// <summary>
    /// The follow camera, or Camera.main when there is none.
    /// </summary>
    public static Camera GetMainCamera()
    {
        if (sInstance != null && sInstance.mCamera != null)
        {
            return sInstance.mCamera;
        }
        return Camera.main;
    }

    public static bool CheckShowEffect(Vector3 pos, GameObject target)
    {
        Camera camera = GetMainCamera();
        if (camera == null)
        {
            return false;
        }
        return Vector3.Distance(camera.transform.position, pos) <= EFFECT_RANGE;
    }

    void Awake()
    {
        sInstance = this;
        mCamera = GetComponent<Camera>();
    }

    /// <summary>
    /// Follows a main tank that already exists and any that is added later.
    /// </summary>
    void Start()
    {
        if (GameController.instance != null)
        {
            GameObject mainRole = GameController.instance.FindMainRole();
            if (mainRole != null)
            {
                mTarget = mainRole.transform;
            }
            GameController.instance.OnAddListener += OnTankAdd;
        }
    }

    void OnDestroy()
    {
        if (GameController.instance != null)
        {
            GameController.instance.OnAddListener -= OnTankAdd;
        }
        if (sInstance == this)
        {
            sInstance = null;
        }
    }

    private void OnTankAdd(bool isMyTank, DungeonPlayerInfo info, GameObject obj)
    {
        if (isMyTank)
        {
            mTarget = obj.transform;
        }
    }

    /// <summary>
    /// Switches sniper mode on the given tank's turret, or off.
    /// </summary>
    public void ToggleSniper(PlayerController ctrl)
    {
        mIsSniper = !mIsSniper && ctrl != null;
        mSniperPoint = mIsSniper ? ctrl.tankHead : null;
        if (mIsSniper && mSniperPoint == null)
        {
            mSniperPoint = ctrl.transform;
        }
        if (OnCameraModelChange != null)
        {
            OnCameraModelChange(mIsSniper);
        }
    }

    void LateUpdate()
    {
        if (mIsSniper && mSniperPoint != null)
        {
            transform.position = mSniperPoint.position + Vector3.up * 2f;
            transform.rotation = mSniperPoint.rotation;
            return;
        }
        if (mTarget == null)
        {
            return;
        }
        Vector3 wanted = mTarget.position - mTarget.forward * distance + Vector3.up * height;
        transform.position = Vector3.Lerp(transform.position, wanted, Mathf.Clamp01(damping * Time.deltaTime));
        transform.LookAt(mTarget);
    }
}
