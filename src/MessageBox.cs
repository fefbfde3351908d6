/*
 * A clickable box whose icon sprite is chosen by its MEG_BOX_TYPE; Init must be called to hook the
 * click and to set the id, the type and whether a click destroys the box. A click reports
 * DialogState.Ok through onDialogCallbackFun and, when the box is destroyed, calls onDestroyBox
 * once.
 */
using UnityEngine;
public class MessageBox : MonoBehaviour
{
    public delegate void OnDestroyBoxCallback(MessageBox box);
    [SerializeField]
    private UISprite SpriteIcon;
    public DialogCallbackFun onDialogCallbackFun;
    public OnDestroyBoxCallback onDestroyBox;

    private GameObject go;
    protected int mBoxId;
    protected MEG_BOX_TYPE mType;
    protected bool mDestroy = true;

    public GameObject cacheGameObject
    {
        get
        {
            if (go == null)
            {
                go = gameObject;
            }
            return go;
        }
    }

    public int ID
    {
        get
        {
            return mBoxId;
        }
    }

    public void Init(int id, bool destroy, MEG_BOX_TYPE type)
    {
        // Each call adds another click handler.
        UIEventListener.Get(gameObject).onClick += OnClickBox;
        mDestroy = destroy;
        mBoxId = id;
        mType = type;
        // The sprite name uses the enum's numeric value; for example, type 2 gives Common/Box2.
        SpriteIcon.spriteName = string.Format("Common/Box{0}", ((int)type).ToString());
        SpriteIcon.MakePixelPerfect();
    }

    void OnClickBox(GameObject go)
    {
        if (onDialogCallbackFun != null)
        {
            onDialogCallbackFun.Invoke(DialogState.Ok);
        }
        // onDestroyBox is called here and then cleared, so OnDestroy does not trigger it
        // again.
        if (mDestroy)
        {
            if (onDestroyBox != null)
            {
                onDestroyBox.Invoke(this);
                onDestroyBox = null;
            }
            Destroy(gameObject);
        }
    }

    void OnDestroy()
    {
        if (onDestroyBox != null)
        {
            onDestroyBox.Invoke(this);
        }
    }
}
