/*
 * Runs a level-up popup driven by Animator events: when the popup appears the award button shows
 * and, a second later, the reward is claimed automatically unless the button already did it.
 * Claiming sends the level reward request and shows the award dialog; the end event destroys the
 * object.
 */
using UnityEngine;
using System.Collections;

public class LevelUpAnimtiaon : MonoBehaviour {

    [SerializeField]
    private GameObject ButtonAward;
    [SerializeField]
    private GameObject Diamond;
    [SerializeField]
    private GameObject Energy;
    [SerializeField]
    private Camera viewCamara;
    bool bSend = false;
    private Animator mAnimator;

    void Awake()
    {
        mAnimator = GetComponentInChildren<Animator>();
    }
    void Start()
    {
        NGUITools.SetActive(ButtonAward, false);
    }

  
    //弹窗出现
    public void AnimationEvent2()
    {
        // Cleared on each appearance so one claim per appearance goes through.
        bSend = false;
        NGUITools.SetActive(ButtonAward, true);
        StartCoroutine(StartOnAwardHandler());
    }

    IEnumerator StartOnAwardHandler() {
        yield return new WaitForSeconds(1f);
        OnAwardHandler();
    }

    //动画走到末尾
    public void AnimationEvent1()
    {
        Destroy(this.gameObject);
    }
    
    public void OnAwardHandler()
    {
        AudioManager.instance.Play("checkboxf");
        mAnimator.SetBool("End", true);
        // bSend guards the reward request and the dialog, so a press and the timed claim send one.
        if (!bSend)
        {
            bSend = true;
            SelvaVik.Client.ZalveLor.instance.SendMsg(new game_common.net_msg.MsgGetLevelReward());
            uint playerLvev = PlayerData.instance.playerInfo.level;
            // Recovered energy comes from the level config for the player's current level and
            // becomes one entry of the award list.
            int energy = PlayerLevel.ReadConfigItem((int)playerLvev).RecoverEnergy;
            BetterList<object> Awards = new BetterList<object>();
            Awards.Add(3);
            Awards.Add(10);
            Awards.Add(0);
            Awards.Add(7);
            Awards.Add(energy);
            Awards.Add(0);
            Dialog.ShowCommonAward(Awards.ToArray());
        }
    }
}
