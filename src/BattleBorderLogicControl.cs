/*
 * Shows and hides a battle-selection border as the view changes, and drives a selector component
 * that it creates on first show and reaches only through reflection. UpdateView decides
 * visibility, and Visiable lazily instantiates the "CommonUI/BattleSelector" prefab, attaches the
 * class named "BattleSelectorControl" and resets it on every show. The Type in mSelectLogic and
 * the instance in mSelectControl are kept together and passed to ReflectionUtil.InvokeMember on
 * each call. Invite, answer and quit-team responses are forwarded only once both exist and the
 * border is visible.
 */
using UnityEngine;
using game_common.net_msg;
using System;

public class BattleBorderLogicControl : BaseUIControl
{
    [SerializeField]
    private OffsetFadeWindow mFadeWindow;

    /// <summary>
    /// Selector component instance; it stays null until the first successful Visiable, and its
    /// being null is what triggers creation.
    /// </summary>
    private object mSelectControl;

    /// <summary>
    /// Runtime type of mSelectControl, used to look up the selector's members by name for the
    /// reflection calls.
    /// </summary>
    private Type mSelectLogic;

    private GameObject mCacheObje;

    private AssemblyManager assemblyMrg;

    void Awake()
    {
        base.Awake();

        assemblyMrg = AssemblyManager.Instance;

        // Hidden through the base class directly, so no reflection call is made while the selector
        // does not exist yet.
        base.UnVisiable();
    }

    void OnRefreshFriendData()
    {
        if (mSelectLogic != null && IsVisiable)
        {
            ReflectionUtil.InvokeMember(mSelectLogic, "OnRefreshFriendData", mSelectControl, null);
        }
    }

    /// <summary>
    /// UI视图层次响应
    /// </summary>
    public override void UpdateView(int view)
    {
        base.UpdateView(view);

        // Both the battle-select view and the battle view keep the border shown, and an already
        // visible border is not shown again; any other view hides it.
        if (view == ViewManager.BATTLE_SEL_VIEW || view == ViewManager.BATTLE_VIEW)
        {
            if (!IsVisiable)
            {
                Visiable();
            }
        }
        else
        {
            UnVisiable();
        }
    }

    public void Visiable()
    {
        base.Visiable();

        if (mSelectControl == null)
        {
            GameObject prefab = PrefabPool.instance.GetPrefabByKeyName("CommonUI/BattleSelector");
            // Without the prefab the method returns with the border shown but no selector. The
            // next Visiable call tries again because mSelectControl is still null.
            if (prefab == null)
            {
                return;
            }
            GameObject obj = Instantiate(prefab) as GameObject;
            Transform t = obj.transform;
            // Parented under mOffset with an identity local transform, so the selector sits at the
            // border's origin at unit scale.
            t.parent = mOffset.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;

            mCacheObje = obj;
            GameUtil.RefreshShader(mCacheObje);

            const string sType = "BattleSelectorControl";
            mSelectLogic = assemblyMrg.GetClassTypeByName(sType);
            // When the assembly manager resolves the type, the component is added by Type;
            // otherwise the string overload of AddComponent is tried.
            if (mSelectLogic != null)
            {
                mSelectControl = mCacheObje.AddComponent(mSelectLogic);
            }
            else
            {
                mSelectControl = mCacheObje.AddComponent(sType);
            }

            // If either step failed, the instance is looked up by name and its runtime type is
            // taken from the instance itself, so the type and instance stay a matching pair.
            if (mSelectLogic == null || mSelectControl == null)
            {
                if (mSelectControl == null)
                {
                    mSelectControl = mCacheObje.GetComponent(sType);
                }
                mSelectLogic = mSelectControl.GetType();
            }
        }

        // Runs on every show, not just the first. The selector is reset, its buttons are enabled
        // and it is put into the Normal phase, in that order.
        if (mSelectLogic != null && mSelectControl != null)
        {
            ReflectionUtil.InvokeMember(mSelectLogic, "Reset", mSelectControl, null);
            object[] param = new object[] { true };
            ReflectionUtil.InvokeMember(mSelectLogic, "SetButtonEnable", mSelectControl, param);

            param = new object[] { ViewPhase.Normal };
            ReflectionUtil.InvokeMember(mSelectLogic, "UpdateView", mSelectControl, param);
        }
    }

    public void UnVisiable()
    {
        // The selector is told to hide before the base class hides the border.
        if (IsVisiable && mSelectLogic != null && mSelectControl != null)
        {
            ReflectionUtil.InvokeMember(mSelectLogic, "UnVisiable", mSelectControl, null);
        }
        base.UnVisiable();
    }

    /// <summary>
    /// 邀请被更新
    /// </summary>
    public void OnNotifyInviteTeamMember(MsgNotifyInviteTeamMember response)
    {

    }

    /// <summary>
    /// 返回可以邀请的玩家名单
    /// </summary>
    public void OnResponseInviteTeam(PlayerSummary[] summary)
    {
        if (mSelectLogic != null && IsVisiable && mSelectLogic != null)
        {
            object[] param = new object[] { summary };
            ReflectionUtil.InvokeMember(mSelectLogic, "OnResponseInviteTeam", mSelectControl, param);
        }
    }

    public void OnResonseAnswerInviteTeamMember(uint header=0)
    {
        if (mSelectLogic != null && IsVisiable && mSelectLogic != null)
        {
            object[] param = new object[] { header };
            ReflectionUtil.InvokeMember(mSelectLogic, "OnResonseAnswerInviteTeamMember", mSelectControl, param);
        }
    }

    /// <summary>
    /// 退出战场队伍
    /// </summary>
    public void OnResponseResponseQuitTeam()
    {
        if (mSelectLogic != null && IsVisiable && mSelectLogic != null )
        {
            ReflectionUtil.InvokeMember(mSelectLogic, "OnResponseResponseQuitTeam", mSelectControl, null);
        }
    }
}
