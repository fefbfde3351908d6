/*
 * Fills the offline-reward panel with the coin and score amounts and a description built from the
 * config for the tank type now in battle, falling back to config 1 when that type has none.
 */
using UnityEngine;



public class OffLineReward : MonoBehaviour
{
    [SerializeField]
    private UILabel Description;

    [SerializeField]
    private GameObject Coin;
	
	[SerializeField] 
	private GameObject Gold;
	
	[SerializeField] 
	private UISprite mSprite1;
	
	[SerializeField] 
	private UISprite mSprite2;
	
	[SerializeField] 
	private UILabel mNum1;
	
	[SerializeField] 
	private UILabel mNum2;

    [HideInInspector]
    public GameObject cacheGameObject;

    private bool bIsShowing;

    private void Awake()
    {
        cacheGameObject = gameObject;
    }

    public void Set(game_common.net_msg.MsgOffLineReward offLineReward)
    {
        int eTankType = TankManager.instance.BattlingTankType;

        OffLine conf = OffLine.ReadConfigItem(eTankType);
        if (conf == null)
        {
            conf = OffLine.ReadConfigItem(1);
        }

        // A zero product means at least one amount is zero, so one centred icon is shown: gold
        // when coin is positive, otherwise score. Example: coin 0 and score 40 show the score icon
        // with x 40.
        if (offLineReward.coin * offLineReward.score == 0)
        {
			Coin.transform.localPosition = Vector3.zero;
			NGUITools.SetActive (Gold, false);
			
			string sprite = string.Empty;
			if(offLineReward.coin > 0)
			{
				sprite = "Icon/GoldIcon";
			}
			else
			{
				sprite = "Icon/ScoreIcon";
			}
			
			mSprite1.spriteName = sprite;
			mNum1.text = "x " + (offLineReward.coin <= 0 ? offLineReward.score : offLineReward.coin);
			
        }
        else
        {
			// Both amounts are non-zero, so both icons are shown side by side at fixed offsets.
			Coin.transform.localPosition = new Vector3(-120, -20, 0);
			Gold.transform.localPosition = new Vector3(80, -20, 0);
			NGUITools.SetActive (Gold, true);
			
			mSprite1.spriteName = "Icon/GoldIcon";
			mNum1.text = "x" + offLineReward.coin;
			
			mSprite2.spriteName = "Icon/ScoreIcon";
			mNum2.text = "x" + offLineReward.score;
        }

        Description.text = string.Format("我驾驶您的坦克[00FF00]{0}[-]打败了{1}，缴获了许多物资", conf.Name, conf.Desctption);
    }

    /// <summary>
    /// Plain flag; nothing in this class sets or reads it.
    /// </summary>
    public bool IsShow { get { return bIsShowing; } set { bIsShowing = value; } }
}
