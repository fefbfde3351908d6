using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

/// <summary>
/// manipulate a gameObject
/// 	1) MOVE
/// 	1) pinch - scale
/// </summary>
public class TouchGesture : OzTouchInput
{
    public bool EnableTouchMove = true;
    public bool EnableScaleZ = false;
    public bool EnablePinchScale = true;
    public float PinchScaleSensitivity = 1;
    public float MaxScale = 10f;
    public float MinScale = 0.1f;
    public int MinX = int.MinValue;
    public int MaxX = int.MaxValue;
    public int MinY = int.MinValue;
    public int MaxY = int.MaxValue;
    public GameObject Target;

    protected bool mHadTouchDownTarget = false;
    protected Vector2 mTouchScreenPosWhenTouchDown;
    protected Vector2 mTargetScreenPosWhenTouchDown;


   
    protected override void Awake()
    {
        base.Awake();

        if (Target == null) Target = gameObject;
    }
    protected virtual bool HadTouchDownTarget(Vector2 pos)
    {
        if (gameObject.collider == null) return false;

        Ray ray = UICamera.currentCamera.ScreenPointToRay(new Vector3(pos.x, pos.y,0));
        RaycastHit RayHit;
        Physics.Raycast(ray ,out RayHit);

        if (RayHit.collider == null) return false;

        return RayHit.collider == gameObject.collider;
    }

    protected override void OnDestroy()
    {
        if (EnableTouchMove)
        {
            touchInputMoveEventHandler -= OnTouchMove;
            touchInputMoveDeltaEventHandler -= OnTouchMoveDelta;
            touchInputDownEventHandler -= OnTouchDown;
            touchInputCancelEventHandler -= OnTouchCancel;
        }

        if (EnablePinchScale)
        {
            touchInputPinchEventHandler -= OnPinch;
        }

        base.OnDestroy();
    }

     protected static float dpi
    {
        get
        {
            return Screen.dpi != 0 ? Screen.dpi : 96;
        }
    }

     void Start()
     {
        if (EnableTouchMove)
        {
            touchInputMoveEventHandler += OnTouchMove;
            touchInputMoveDeltaEventHandler += OnTouchMoveDelta;
            touchInputDownEventHandler += OnTouchDown;
            touchInputCancelEventHandler += OnTouchCancel;
        }

        if (EnablePinchScale)
        {
            touchInputPinchEventHandler += OnPinch;
        }
     }

     void OnDisable()
     {
         mHadTouchDownTarget = false;
     }

     void OnTouchDown(Vector2 pos)
     {
         mHadTouchDownTarget = HadTouchDownTarget(pos);
         if (mHadTouchDownTarget)
         {
             mTouchScreenPosWhenTouchDown = pos;
             mTargetScreenPosWhenTouchDown = UICamera.currentCamera.WorldToScreenPoint(Target.transform.position);
         }
     }

     void OnTouchCancel(Vector2 pos)
     {
         mHadTouchDownTarget = false;
     }

     void OnTouchMove(Vector2 pos)
     {
         if(!mHadTouchDownTarget) return;

        Vector2 delta = pos - mTouchScreenPosWhenTouchDown;
        Vector3 destScreenPos = new Vector3(mTargetScreenPosWhenTouchDown.x + delta.x,
            mTargetScreenPosWhenTouchDown.y + delta.y,0);
        Vector3 destWorldPos = UICamera.currentCamera.ScreenToWorldPoint(destScreenPos);
        
        destWorldPos.z = Target.transform.position.z;
        Target.transform.position = destWorldPos;

        LimitXY();
     }

     void OnTouchMoveDelta(Vector2 delta)
     {

     }

     void OnPinch(float delta)
     {
         Vector3 t = Target.transform.localScale;
        float change = 0.3f * delta * PinchScaleSensitivity / dpi;
        
        t.x += change;
        t.y += change;
        t.x = Mathf.Max(t.x, MinScale);
        t.y = Mathf.Max(t.y, MinScale);
        t.z = Mathf.Max(t.z, MinScale);
        t.x = Mathf.Min(t.x, MaxScale);
        t.y = Mathf.Min(t.y, MaxScale);

        if (EnableScaleZ)
        {
            t.z += change;
            t.z = Mathf.Min(t.z, MaxScale);
        }

        TransformEM.ExSetLocalScale(Target.transform, ref t);
     }

     void LimitXY()
     {
         Vector3 p = Target.transform.localPosition;
        p.x = Mathf.Max(MinX, p.x);
        p.x = Mathf.Min(MaxX, p.x);
        p.y = Mathf.Max(MinY, p.y);
        p.y = Mathf.Min(MaxY, p.y);
        Target.transform.localPosition = p;
     }
}
