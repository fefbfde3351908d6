/*
 * Shows the mission panel only for ControllerType.DIALOG_MISSION and hides it for any other view.
 * The CommonUI/MissionDynamic prefab is instantiated under mOffset the first time the panel
 * becomes visible and is kept afterwards.
 */
using game_common;
using game_common.config_cs;
using game_common.net_msg;
using UnityEngine;
using SelvaVik.Client;

public class MissionBorderLogicControl : BaseUIControl
{

    //攻城界面中的UITable布局节点，节点下挂MissionDynamic 

    GameObject mTaskObject;

    protected override void VisiableChange(bool value)
    {
        base.VisiableChange(value);
        // Creation is lazy and happens once; hiding leaves the instance in place for the next
        // show.
        if (value && mTaskObject == null)
        {
            GameObject tPrefab = PrefabPool.instance.GetPrefabByKeyName("CommonUI/MissionDynamic");
            mTaskObject = Instantiate(tPrefab) as GameObject;
            mTaskObject.transform.parent = mOffset.transform;
            mTaskObject.transform.localPosition = Vector3.zero;
            mTaskObject.transform.localRotation = Quaternion.identity;
            mTaskObject.transform.localScale = Vector3.one;
        }
    }

    public override void UpdateView(int view)
    {
        if (view == (int)ControllerType.DIALOG_MISSION)
        {
            Visiable();
        }
        else
        {
            UnVisiable();
        }
    }
    
}
