/*
 * Holds this object at the top or bottom edge of a parent UIWidget, or vertically centred on it,
 * while the parent's height changes. Awake records the starting local position and turns it into a
 * distance from the chosen edge of a layout 640 units high. Update recomputes the position
 * whenever the parent's height ratio moves by more than 0.05, and with RunOnce it disables itself
 * after one pass.
 */
using System;
using UnityEngine;

public class OffsetAdapter : MonoBehaviour {

    public enum Anchor { Center, Left, Right, Up, Down }

    [SerializeField]
    bool RunOnce = false;
    [SerializeField]
    Anchor Side = Anchor.Center;
    float ScaleHeight = 1;

    /// <summary>
    /// 根节点
    /// </summary>
    [SerializeField]
    UIWidget mParentWidget;

    Vector3 LastPosition;
    Vector3 SideDistance;
    Transform mTrans;

    bool bNeedLerp = true;

    // Use this for initialization
    void Awake ()
    {
        mTrans = transform;
        if (null == mParentWidget)
        {
            mParentWidget = NGUITools.FindInParents<UIWidget>(mTrans.parent);
        }
        
        LastPosition = mTrans.localPosition;
        CaculateSide();
    }
	
	// Update is called once per frame
	void Update () 
    {
        if(null!=mParentWidget)
        {
            float height = mParentWidget.height / 640f;
            Vector3 pos = mTrans.localPosition;
            // ScaleHeight starts at 1, so a parent exactly 640 high is left alone at first; Left
            // and Right never change the position.
            if (Mathf.Abs(this.ScaleHeight - height) > 0.05f)
            {
               if(Side.Equals(Anchor.Up))
                {
                    pos.y = mParentWidget.height * 0.5f - SideDistance.y;
                }
               else if (Side.Equals(Anchor.Down))
               {
                   pos.y = -mParentWidget.height * 0.5f - SideDistance.y;
               }
               ScaleHeight = height;
            }
           
            mTrans.localPosition = pos;
            // Center re-snaps the world y to the parent's world y on every frame.
            if (Anchor.Center.Equals(Side) && bNeedLerp)
            {
                pos = mTrans.position;
                pos.y = mParentWidget.transform.position.y;
                mTrans.position = pos;
            }
            // With RunOnce, the component disables itself after the first frame in which a parent
            // widget exists.
            if (RunOnce)
            {
                this.enabled = false;
            }
        }
       
	}

    void CaculateSide()
    {
        if (Anchor.Center.Equals(Side))
        {
            this.SideDistance = LastPosition;
        }
        else if (Side.Equals(Anchor.Up))
        {
            // Up measures from the top edge at 320, half of 640: a y of 250 gives 70, and a parent
            // 800 high then places it at 400 - 70 = 330.
            this.SideDistance =new Vector3(LastPosition.x,320f - LastPosition.y);
        }
        else if(Side.Equals(Anchor.Down))
        {
            // Down gives -320 - y: a y of -250 gives -70, and a parent 800 high then places it at
            // -400 + 70 = -330.
            this.SideDistance = new Vector3(LastPosition.x, -320f - LastPosition.y);
        }
    }
}
