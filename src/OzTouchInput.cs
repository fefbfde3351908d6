using UnityEngine;

/// <summary>
/// Base of the battle touch inputs (OzJoystick, TouchGesture). Each input registers with
/// OzTouchInputManager and, every Update, takes the touches that begin on the screen unless
/// another input claims that point (CheckPosition; this base claims none), then follows them:
/// Down when a touch begins, Move and MoveDelta while it moves, Up when it lifts, Cancel when
/// the system cancels it, and Pinch (change of the distance between two held touches, in
/// pixels) while two are held. With no touch screen the left mouse button plays one touch.
/// </summary>
public abstract class OzTouchInput : MonoBehaviour
{
    private const int MOUSE_ID = -1;
    private const int MAX_TOUCH = 2;

    public event OzTouchInputManager.TouchInputEvent touchInputDownEventHandler;
    public event OzTouchInputManager.TouchInputEvent touchInputMoveEventHandler;
    public event OzTouchInputManager.TouchInputEvent touchInputMoveDeltaEventHandler;
    public event OzTouchInputManager.TouchInputEvent touchInputUpEventHandler;
    public event OzTouchInputManager.TouchInputEvent touchInputCancelEventHandler;
    public event OzTouchInputManager.TouchInputPinchEvent touchInputPinchEventHandler;

    // touches this input follows: finger id and last position
    private int[] mTouchIds = new int[MAX_TOUCH];
    private Vector2[] mTouchPos = new Vector2[MAX_TOUCH];
    private int mTouchCount = 0;
    private float mPinchDistance = 0f;

    protected virtual void Awake()
    {
        OzTouchInputManager.RegisterTouchInput(this);
    }

    protected virtual void OnDestroy()
    {
        OzTouchInputManager.UnregisterTouchInput(this);
    }

    /// <summary>
    /// Whether this input claims the screen point for itself, keeping it from the other inputs.
    /// </summary>
    public virtual bool CheckPosition(Vector2 pos)
    {
        return false;
    }

    /// <summary>
    /// Forgets the followed touches; with sendCancel each gets a Cancel at its last position.
    /// </summary>
    public void ResetAllTouchInfo(bool sendCancel)
    {
        int count = mTouchCount;
        mTouchCount = 0;
        mPinchDistance = 0f;
        if (sendCancel)
        {
            for (int i = 0; i < count; i++)
            {
                Fire(touchInputCancelEventHandler, mTouchPos[i]);
            }
        }
    }

    protected virtual void Update()
    {
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        TouchBegan(touch.fingerId, touch.position);
                        break;
                    case TouchPhase.Moved:
                        TouchMoved(touch.fingerId, touch.position);
                        break;
                    case TouchPhase.Ended:
                        TouchEnded(touch.fingerId, touch.position, false);
                        break;
                    case TouchPhase.Canceled:
                        TouchEnded(touch.fingerId, touch.position, true);
                        break;
                }
            }
        }
        else
        {
            Vector2 pos = Input.mousePosition;
            if (Input.GetMouseButtonDown(0))
                TouchBegan(MOUSE_ID, pos);
            else if (Input.GetMouseButtonUp(0))
                TouchEnded(MOUSE_ID, pos, false);
            else if (Input.GetMouseButton(0))
                TouchMoved(MOUSE_ID, pos);
        }
    }

    private int IndexOf(int id)
    {
        for (int i = 0; i < mTouchCount; i++)
        {
            if (mTouchIds[i] == id)
                return i;
        }
        return -1;
    }

    private void TouchBegan(int id, Vector2 pos)
    {
        if (mTouchCount >= MAX_TOUCH || IndexOf(id) >= 0)
            return;
        if (OzTouchInputManager.CheckPosition(this, pos))
            return;
        mTouchIds[mTouchCount] = id;
        mTouchPos[mTouchCount] = pos;
        mTouchCount++;
        if (mTouchCount == 2)
        {
            mPinchDistance = Vector2.Distance(mTouchPos[0], mTouchPos[1]);
        }
        Fire(touchInputDownEventHandler, pos);
    }

    private void TouchMoved(int id, Vector2 pos)
    {
        int index = IndexOf(id);
        if (index < 0 || pos == mTouchPos[index])
            return;
        Vector2 delta = pos - mTouchPos[index];
        mTouchPos[index] = pos;
        Fire(touchInputMoveEventHandler, pos);
        Fire(touchInputMoveDeltaEventHandler, delta);
        if (mTouchCount == 2)
        {
            float distance = Vector2.Distance(mTouchPos[0], mTouchPos[1]);
            if (touchInputPinchEventHandler != null)
            {
                touchInputPinchEventHandler(distance - mPinchDistance);
            }
            mPinchDistance = distance;
        }
    }

    private void TouchEnded(int id, Vector2 pos, bool cancel)
    {
        int index = IndexOf(id);
        if (index < 0)
            return;
        for (int i = index; i < mTouchCount - 1; i++)
        {
            mTouchIds[i] = mTouchIds[i + 1];
            mTouchPos[i] = mTouchPos[i + 1];
        }
        mTouchCount--;
        Fire(cancel ? touchInputCancelEventHandler : touchInputUpEventHandler, pos);
    }

    private static void Fire(OzTouchInputManager.TouchInputEvent handler, Vector2 pos)
    {
        if (handler != null)
        {
            handler(pos);
        }
    }
}
