using UnityEngine;
using SelvaVik.Client;
using game_common.net_msg;

/// <summary>
/// The battle selection's logic, added by name by BattleBorderLogicControl to the
/// CommonUI/BattleSelector prefab and called by it through reflection (Reset, SetButtonEnable,
/// UpdateView, UnVisiable). ButtonMelee asks the scene server to enter a melee
/// (MsgRequestEnterDungeon); the matching view stays up until GameSceneManagerImpl gets the answer.
/// FuleNum shows the player's fuel (energy), which each battle costs.
/// </summary>
public class BattleSelectorControl : MonoBehaviour
{
    GameObject mNormalView;
    GameObject mMatchingView;
    UIButton mButtonMelee;
    UILabel mFuelNum;

    void Awake()
    {
        mNormalView = Find("Normalview");
        mMatchingView = Find("Matchingview");
        mButtonMelee = Find<UIButton>("Normalview/ButtonMelee");
        mFuelNum = Find<UILabel>("Normalview/FuleNum");
        if (mButtonMelee != null)
        {
            UIEventListener.Get(mButtonMelee.gameObject).onClick = go => RequestEnter(BattleType.MELEE);
        }
        Notice.OnPlayerInfoUpdate.Listen(OnPlayerInfoUpdate);
    }

    void OnDestroy()
    {
        Notice.OnPlayerInfoUpdate.Release(OnPlayerInfoUpdate);
    }

    GameObject Find(string path)
    {
        Transform t = transform.Find(path);
        return t != null ? t.gameObject : null;
    }

    T Find<T>(string path) where T : Component
    {
        GameObject go = Find(path);
        return go != null ? go.GetComponent<T>() : null;
    }

    public void Reset()
    {
        NGUITools.SetActive(mMatchingView, false);
        NGUITools.SetActive(mNormalView, true);
        ShowFuel();
    }

    public void SetButtonEnable(bool enable)
    {
        if (mButtonMelee != null)
        {
            mButtonMelee.isEnabled = enable;
        }
    }

    public void UpdateView(ViewPhase phase)
    {
        NGUITools.SetActive(mNormalView, phase == ViewPhase.Normal);
    }

    public void UnVisiable()
    {
        NGUITools.SetActive(mMatchingView, false);
    }

    void OnPlayerInfoUpdate(PlayerInfo info)
    {
        ShowFuel();
    }

    void ShowFuel()
    {
        PlayerInfo info = PlayerData.instance.playerInfo;
        if (mFuelNum != null && info != null)
        {
            mFuelNum.text = info.energy.ToString();
        }
    }

    void RequestEnter(BattleType type)
    {
        SetButtonEnable(false);
        NGUITools.SetActive(mMatchingView, true);
        PlayerData.instance.dungeonInfo.BattleType = (uint)type;
        ZalveLor.instance.SendMsg(new MsgRequestEnterDungeon() { battletype = (uint)type });
    }

    /// <summary>The server refused the entry: the player may choose again.</summary>
    public void OnEnterFailed()
    {
        Reset();
        SetButtonEnable(true);
    }
}
