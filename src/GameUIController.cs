/*
 * Drives the battle HUD for the local player. Start fills in the name, head, VIP frame, currency
 * and HP, and Update advances several frame timers: hurt flash, low-HP blink, reborn countdown,
 * delayed death panel and delayed game-over panel. Update also turns the hit-direction arrow and
 * eases the HP bar. Other code reaches the HUD through four static delegates and through
 * TankController, DungeonManager and CameraSmoothFollow events, all subscribed in Start and
 * removed in OnDestroy. The handlers mostly set flags and timers that Update consumes. Dialogs are
 * guarded by flags or held window references against opening twice, and leaving the dungeon is
 * done by sending MsgRequestLeaveDungeon.
 */
using UnityEngine;
using System.Collections; 
using System;

public class GameUIController : MonoBehaviour
{
	/// <summary>
	/// Signature used by ShowHittedEffect; hitType selects which floating text onHittedEffect
	/// spawns, and hitPosition and useGoldAmmo reach only normal hits.
	/// </summary>
	public delegate void HittedEffect(Vector3 pos, uint hitType, int damageValue, bool playSound, uint hitPosition, bool useGoldAmmo);
	public delegate void MainPlayerDeadNotify(string hitManName);
	public delegate void MainPlayerKill(game_common.net_msg.DungeonPlayerInfo kHitman, game_common.net_msg.DungeonPlayerInfo kTarget);
	public delegate void MainPlayerReceive(uint attackerID);

	/// <summary>
	/// Durations in seconds of one hurt flash and one low-HP blink cycle; both divide the timers in
	/// the sine formulas below.
	/// </summary>
	private float mHurtAnimTime=1f;
	private float mHpLowAnimTime=1f;
	private int mTempLeftHP = -1;

	/// <summary>
	/// Static so any code can fire them without a reference; Start adds this instance's handlers
	/// and OnDestroy removes them, so a destroyed HUD is no longer called.
	/// </summary>
	public static MainPlayerReceive OnMainPlayerReceive;
	public static MainPlayerKill ShowKillEffect;
	public static HittedEffect ShowHittedEffect;
	public static MainPlayerDeadNotify OnMainPlayerDead;

	public GameObject EnemyHpBarPfb;
	public GameObject ExitBattleDialogPfb;
	public GameObject RankDialogPfb;
	[SerializeField]
	private GameObject RankTeamDialogPfb;
	public GameObject MainPlayerDeadDialogPfb;
	[SerializeField]
	private GameObject MainPlayerDeadTeamDialogPfb;
	public GameObject GameOverDialogPfb;
	[SerializeField]
	private GameObject GameOverTeamDialogPfb;
	[SerializeField]
	private GameObject GameStartMeleeEffectPfb;
	[SerializeField]
	private GameObject GameStartTeamEffectPfb;
	[SerializeField]
	private Transform mHpContainer;
	[SerializeField]
	private GameObject[] DestroyCountPfb;

	[SerializeField]
	private GameObject mSniperObj;
	[SerializeField]
	private GameObject mSniperButton;
	[SerializeField]
	private GameObject mSniperExitButton;
	[SerializeField]
	private GameObject mHitSprite;
	[SerializeField]
	private UILabel mHitManName;
	[SerializeField]
	private UILabel mRebornTimerText;
	//设置
	[SerializeField]
	private GameObject SettingRoot;
	[SerializeField]
	private UISprite ExitIcon;

	//小地图
	[SerializeField]
	private GameObject mMiniMap;
	//摇杆
	[SerializeField]
	private GameObject mJoystick;
	//自己的头像名称
	public UILabel mPlayerName;
	[SerializeField]
	private UISprite mPlayerHead;
	public UISprite mHpBar;
	[SerializeField]
	private UISprite mHpBarLow;
	[SerializeField]
	private UILabel mHpLabel;
	//剩余时间
	[SerializeField]
	private UILabel mRemainTimeTip;
	public UILabel mRemainTime;
	public UILabel mGoldNum;
	public UILabel mDiamondNum;
	public UILabel mScoreNum;
	[SerializeField]
	private UISprite HeadBound;
	[SerializeField]
	private UISprite HeadVIP;

	//箭头提示
	public GameObject mBeHitDirectory;
	//全屏闪烁特效
	public UISprite mHurtSprite;

	//全屏闪烁 动画
	private bool mIsHurtAnim=false;
	//全屏闪烁动画 时间
	private float mHurtAnimTimer;

	//碰撞箭头
	private bool isShowDirectory = false;
	//碰撞者ID
	private uint attackerID;
	//碰撞箭头显示时间
	private float showDirectoryTimer = 0;

	/// <summary>
	/// isShowExitDialog blocks a second exit dialog until its callback clears it;
	/// isShowGameOverDialog is set once game over begins and also blocks the rank and death
	/// dialogs.
	/// </summary>
	private bool isShowExitDialog = false;
	private bool isShowGameOverDialog = false;

	/// <summary>
	/// Held windows: non-null means open, and each is reset to null by its close callback.
	/// </summary>
	private CustomWindow mRankPanel;
	private CustomWindow mMainPlayerDeadPanel;

	//是否已开始复活计时
	private bool mIsReborn=false;
	//复活时间
	private float mRebornTimer=0f;
	//血量
	private int mHpBarWidth = 0;

	//热更新的设置
	private  System.Type mTypeLogic=null;
	/// <summary>
	/// Settings logic component created by reflection; it stays null until OnSettingGame first
	/// builds the panel, and that null check decides whether to build again.
	/// </summary>
	private  System.Object mLogicControl=null;
	private GameObject mSettingBorder;
	private AssemblyManager assemblyMrg;

	//游戏结束动画剩余时间
	private bool mIsShowGameOver=false;
	//游戏结束动画
	private float mShowGameOverTimer=0f;
	//玩家死亡 动画
	private bool mIsShowMainPlayerDeadPanel=false;
	//玩家死亡剩余时间
	private float mShowMainPlayerDeadTimer=0f;

	//是否显示 设置面板
	private bool isSettingBorder = false;
	//血量低于50%时，显示闪烁；
	private bool mIsHpLowAnim=false;
	//寿命低于50% 闪烁计时器
	private float mHpLowAnimTimer=0f;
	//倒计刷新更新时间
	private float mInterval = 0;

	/// <summary>
	/// Ensures the "battle ending" notice fires only once per HUD.
	/// </summary>
	private bool mIsEndNotice=false;

	private void Awake()
	{
		assemblyMrg = AssemblyManager.Instance;
	}

	void Start()
	{
		GameUtil.SeverEventLog(LogEventStep.LoadBattleEnd);

		Notice.OnSwitchToView.Fire(ViewManager.BATTLE_VIEW);

		if (PlayerData.instance.playerInfo != null)
		{
			game_common.net_msg.PlayerInfo playerInfo = PlayerData.instance.playerInfo;

			mPlayerName.text = playerInfo.name;
			// Counts above 100000 are shown in units of ten thousand with two decimals, so 123456
			// becomes "12.35" plus MONEY_WAN; exactly 100000 stays "100000".
			if(playerInfo.coinnum>100000) mGoldNum.text=((float)playerInfo.coinnum/10000).ToString("f2") +StringUtil.MONEY_WAN;
			else mGoldNum.text = playerInfo.coinnum.ToString();

			if (playerInfo.goldnum>100000) mDiamondNum.text = ((float)playerInfo.goldnum/10000).ToString("f2") + StringUtil.MONEY_WAN;
			else mDiamondNum.text = playerInfo.goldnum.ToString();
           
			// Prefers the tank currently in battle and falls back to the profile's tank data for
			// the HP label.
			game_common.net_msg.TankData kMyTankInfo = TankManager.instance.BattlingTankData;
			if ( kMyTankInfo != null )
			{
				mHpLabel.text = kMyTankInfo.lefthp + @"/" + kMyTankInfo.maxhp;
			}
			else
			{
				mHpLabel.text = playerInfo.tankdata.lefthp + @"/" + playerInfo.tankdata.maxhp;
			}

			mPlayerHead.atlas= ProtypePool.instance.GetAtlas(ProtypePool.AtlasType.HeadAtlas);
			mPlayerHead.spriteName = NameAndHeadUpdater.GetImageByHeadType(playerInfo.headtype);

			// Frame index is ceil(viplevel/3)+1 using decimal division: level 0 gives HeadBound1,
			// levels 1 to 3 give HeadBound2, level 4 gives HeadBound3.
			HeadBound.spriteName= "VIP/HeadBound" + (Math.Ceiling(playerInfo.viplevel / 3m) + 1);
			HeadVIP.spriteName = "VIP/VIP" + playerInfo.viplevel;
		}

		// Captures the designed full width before Update starts scaling it; it is the 100%
		// reference for the HP bar.
		mHpBarWidth = mHpBar.width;
		HideDirectory();

		mHurtSprite.gameObject.SetActive(false);
		// Starts in normal camera mode: sniper overlay and exit button hidden, enter button shown.
		OnCameraModelChange(false);

		OnMainPlayerReceive += ShowBeHitDirectory;
		TankController.OnMainPlayerStateChange += ShowMainPlayerDeadDialog;
		ShowKillEffect += ShowKillEffectHandler;
		DungeonManager.GameOverHandler += GameOverHandler;

		ShowHittedEffect += onHittedEffect;
		CameraSmoothFollow.OnCameraModelChange += OnCameraModelChange;

		OnMainPlayerDead += mainPlayerDeadHandler;

	}


	void OnDestroy()
	{
		OnMainPlayerReceive -= ShowBeHitDirectory;
		TankController.OnMainPlayerStateChange -= ShowMainPlayerDeadDialog;
		ShowKillEffect -= ShowKillEffectHandler;
		DungeonManager.GameOverHandler -= GameOverHandler;
		ShowHittedEffect -= onHittedEffect;
		CameraSmoothFollow.OnCameraModelChange -= OnCameraModelChange;
		OnMainPlayerDead -= mainPlayerDeadHandler;

		this.StopAllCoroutines();
	}

	/// <summary>
	/// Shows the killer's name and starts a 5-second reborn countdown that MainPlayerRebornHandler
	/// ticks each frame until OnMainPlayerReborn clears it.
	/// </summary>
	private void mainPlayerDeadHandler(string hitManName)
	{
		mHitSprite.SetActive(true);
		mHitManName.text = string.Format("被{0}击杀", hitManName);
		//复活倒计时5秒
		mRebornTimer = 5;
		mIsReborn = true;


	}
	//玩家复活中
	private void MainPlayerRebornHandler(float deltaTime)
	{
		if(mIsReborn){
			// Counts down by frame time; once the timer reaches zero or below, the label shows "0"
			// until the player's state changes away from dead.
			mRebornTimer-= Time.deltaTime;

			if(mRebornTimer>0f)
				mRebornTimerText.text = string.Format("复活{0}秒", mRebornTimer.ToString("f2"));
			else mRebornTimerText.text="0";
		}
	}

	//当玩家复活后，关闭 正在复活 动画
	private void OnMainPlayerReborn(){
		mHitSprite.SetActive(false);
		mIsReborn = false;
		mRebornTimer = 0;
	}
		
	/// <summary>
	/// Each hit type maps to a pooled text object. Normal and block-house hits with zero damage,
	/// and unknown types, spawn nothing. The chosen object is popped up, activated and placed at
	/// the world hit position.
	/// </summary>
	private void onHittedEffect(Vector3 pos, uint hitType, int damageValue, bool playSound, uint hitPosition, bool useGoldAmmo)
	{
		GameObject obj = null;
		if (hitType == GameUtil.HIT_TYPE_CRITICAL)
		{
			obj = PoolManager.Instance.SpawnObject(PoolObjectType.CriticalText);
			CriticalTextController critical = obj.GetComponent<CriticalTextController>();
			critical.Show(damageValue);
		}
		else if (hitType == GameUtil.HIT_TYPE_DODGE)
		{
			obj = PoolManager.Instance.SpawnObject(PoolObjectType.DodgeText);
			DodgeTextController dodge = obj.GetComponent<DodgeTextController>();
			dodge.Show(playSound);
		}
		else if (hitType == GameUtil.HIT_TYPE_NORMAL && damageValue != 0)
		{
			obj = PoolManager.Instance.SpawnObject(PoolObjectType.DamageText);
			DamageTextController normal = obj.GetComponent<DamageTextController>();					
			normal.Show(damageValue, hitPosition, useGoldAmmo);
		}
		else if (hitType == GameUtil.HIT_TYPE_BLOCK_HOUSE && damageValue != 0)
		{
			obj = PoolManager.Instance.SpawnObject( PoolObjectType.DamageText);
			DamageTextController normal = obj.GetComponent<DamageTextController>();					
			normal.Show(damageValue);
		}

		if (obj != null)
		{
			Dialog.PopUp(obj);
			obj.SetActive(true);
			obj.transform.position = pos;
		}
	}

	public void PlayGameStart()
	{
		GameObject obj = null;
		// Melee is checked first; a battle that is neither melee nor team gets no cut-in and
		// returns.
		if ( DungeonManager.instance.BattleType == BattleType.MELEE)
		{
			obj = Instantiate(GameStartMeleeEffectPfb) as GameObject;
		}
		else if ( DungeonManager.instance.isTeamBattle )
		{
			obj = Instantiate(GameStartTeamEffectPfb) as GameObject;
		}

		if ( obj == null )
		{
			return;
		}

		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;

		GameCutInEffectController effectController = obj.GetComponent<GameCutInEffectController>();
		// The battle-start sound is played from the cut-in's completion callback.
		effectController.Play(delegate() {
			SoundManager.Instance.PlayBattleStart();
		});

		Dialog.PopUp(obj);
	}

	private void PlayGameOver(game_common.net_msg.MsgNotifyGameOver notifyMsg)
	{

		// Only results 1 (win), 2 (loss) and 3 (tanks used up) have a banner; zero, negative or
		// other values return without one. A win with a positive guild_point adds it to the text.
		if (notifyMsg.result <= 0)
		{
			return;
		}

		GameObject objPfb = null;
		string msgStr = string.Empty;
		if (notifyMsg.result == 1) {
			if(notifyMsg.guild_point>0){
				msgStr = string.Format("战斗胜利，个人财富+{0}", notifyMsg.guild_point);
			}else{
				msgStr = "战斗胜利";
			}
			objPfb = Resources.Load<GameObject>("Prefabs/LegionWar/LegionWarGameOver1");
		}
		else if (notifyMsg.result == 2) {
			msgStr = "战斗失败";
			objPfb = Resources.Load<GameObject>("Prefabs/LegionWar/LegionWarGameOver2");
		}
		else if (notifyMsg.result == 3) {
			msgStr = "战车损耗殆尽";
			objPfb = Resources.Load<GameObject>("Prefabs/LegionWar/LegionWarGameOver3");
		}

		if (objPfb == null)
		{
			return;
		}

		GameObject obj = Instantiate(objPfb) as GameObject;
		if (obj == null)
		{
			return;
		}

		UILabel label = obj.GetComponentInChildren<UILabel>();
		if (label != null)
		{
			label.text = msgStr;
		}

		// Layer 12 is the same layer given to the death dialog and the settings panel.
		GameUtil.SetLayer(obj, 12);
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;

		GameCutInEffectController effectController = obj.GetComponent<GameCutInEffectController>();
		effectController.Play(null);

		Dialog.PopUp(obj);
	}

	/// <summary>
	/// 游戏结束时，显示结算界面
	/// </summary>
	private void GameOverHandler(game_common.net_msg.MsgNotifyGameOver notifyMsg)
	{
		//已经显示过了，就不再显示了
		if (isShowGameOverDialog)
		{
			return;
		}

		//先播放一个文字动画
		PlayGameOver(notifyMsg);

		//标记已显示过
		isShowGameOverDialog = true;
		// Cancels any pending death panel so it cannot pop over the result screen.
		mIsShowMainPlayerDeadPanel = false;
		mShowMainPlayerDeadTimer = 0;
		//根据战斗类型判处结束效果。。一个效果是，直接显示，一种是后显示
		if(DungeonManager.instance.BattleType==BattleType.LEGION_WAR_1||DungeonManager.instance.BattleType==BattleType.LEGION_WAR_2){
			StartShowGameOverPanel(0f);
		}
		else
		{
			StartShowGameOverPanel(3f);
		}
	}
	//开据 游戏结束面 记时
	private void StartShowGameOverPanel(float time){
		mIsShowGameOver = true;
		mShowGameOverTimer = time;
	}

	//游戏结束计时器
	private void ShowGameOverPanelHandle(float deltaTime){
		if (!mIsShowGameOver)
			return;

		mShowGameOverTimer += deltaTime;

		if(mShowGameOverTimer>3f){
			mIsShowGameOver = false;
			GameObject dialog;
			if ( DungeonManager.instance.isTeamBattle)
			{
				dialog = Instantiate(GameOverTeamDialogPfb) as GameObject;
			}
			else
			{
				dialog = Instantiate(GameOverDialogPfb) as GameObject;
			}
			// Closing the result window in any way clears the flag and asks the server to leave
			// the dungeon.
			Dialog.ShowWindow(dialog, true, true, DialogFadeType.FromCenter, delegate(DialogState state){
				isShowGameOverDialog=false;
				game_common.net_msg.MsgRequestLeaveDungeon msg = new game_common.net_msg.MsgRequestLeaveDungeon();
				SelvaVik.Client.ZalveLor.instance.SendMsg(msg);
			});
		}
	}

	private void ShowKillEffectHandler(game_common.net_msg.DungeonPlayerInfo  kHitMan, game_common.net_msg.DungeonPlayerInfo kTarget)
	{
		StartCoroutine(ShowKillEffectEx(kHitMan,kTarget));
	}
	/// <summary>
	/// Waits one second before showing the kill banner; the enemy-dead sound plays only when the
	/// local player is the killer.
	/// </summary>
	IEnumerator ShowKillEffectEx(game_common.net_msg.DungeonPlayerInfo kHitMan , game_common.net_msg.DungeonPlayerInfo kTarget)
	{
		//播放完毕后第三方才显示提示
		yield return new WaitForSeconds(1f);
		if (kHitMan.player_id == PlayerData.instance.playerId)
		{
			SoundManager.Instance.PlayEnemyDead();
		}
		NotifyTankDestroyController.ShowKillEffect(kHitMan, kTarget);
	}	

	/// <summary>
	/// Scale is reset after parenting so the bar keeps its prefab size inside mHpContainer.
	/// </summary>
	public GameObject CreateHpBar(){
		GameObject hpBar = Instantiate(EnemyHpBarPfb) as GameObject;
		hpBar.transform.parent = mHpContainer;
		hpBar.transform.localScale = Vector3.one;

		return hpBar;
	}

	//当玩家死亡了
	public void ShowMainPlayerDeadDialog(int state)
	{
		//死亡了 显示提示
		if (state == TankController.StateDead)
		{
			// No death panel is shown once game over has begun, or in team battles.
			if (isShowGameOverDialog)
			{
				return;
			}
			//如果战斗类型为组队，就不显示死亡界面了
			if ( DungeonManager.instance.isTeamBattle )
			{
				return;
			}
			//播放死亡动画的时候，显示 玩家死亡界面
			mIsShowMainPlayerDeadPanel = true;
			// Only arms the timer; ShowMainPlayerDeadPanelHandle opens the window two seconds
			// later.
			mShowMainPlayerDeadTimer = 0f;
		}
		else
		{
			//如果是复活了（移动或跳跃），就关闭死亡界面（延时关闭） 
			mIsShowMainPlayerDeadPanel = false;
			//复活 时，也关闭 正在复活界面
			OnMainPlayerReborn();
			// Any non-dead state counts as revived: the pending panel is cancelled, the reborn
			// overlay is cleared and an open death window is closed.
			if (mMainPlayerDeadPanel != null)
			{
				mMainPlayerDeadPanel.CloseWindow(DialogState.Ok);
			}
		}
	}

	//主玩家死亡计时器
	private void ShowMainPlayerDeadPanelHandle(float deltaTime){
		if (!mIsShowMainPlayerDeadPanel)
			return;
		mShowMainPlayerDeadTimer += deltaTime;

		// At 60 fps the panel opens about 120 frames after death. The null check keeps a second
		// panel from stacking, and ClearMainPlayerDeadDialog resets the reference when it closes.
		if(mShowMainPlayerDeadTimer>=2f){
			mIsShowMainPlayerDeadPanel = false;
			if (mMainPlayerDeadPanel == null)
			{
				GameObject dialog = Instantiate(MainPlayerDeadDialogPfb) as GameObject;
				GameUtil.SetLayer(dialog, 12);
				Dialog.ShowWindow(dialog, true, true, DialogFadeType.FromCenter, ClearMainPlayerDeadDialog);
				mMainPlayerDeadPanel = dialog.GetComponent<CustomWindow>();
			}
		}
	}


	private void ClearMainPlayerDeadDialog(DialogState state)
	{
		mMainPlayerDeadPanel = null;
	}
		

	//点击返回主城按钮，显示战斗完成界面
	public void ShowExitBattleDialog()
	{
		// During the tutorial this button leaves the tutorial instead of the battle.
		if (TutorialManager.Instance.IsPlayTutorial)
		{
			TutorialManager.Instance.ExitTutorial();
			return;
		}

		if (isShowExitDialog)
		{
			return;
		}
		//关闭设置面板
		if (isSettingBorder) {
			
			// While settings are open the button acts as "back": it closes the panel, restores the
			// exit icon, minimap and joystick, and shows no dialog.
			isSettingBorder = false;
			NGUITools.SetActive (mSettingBorder, false);
			ExitIcon.spriteName = "zhandoutuichutubiao";
			ExitIcon.MakePixelPerfect ();
			if (mMiniMap != null) {
				mMiniMap.SetActive (true);
			}
			if (mJoystick != null) {
				mJoystick.SetActive (true);
			}
			return;
		}
		isShowExitDialog = true;
		GameObject dialog = Instantiate(ExitBattleDialogPfb) as GameObject;
		// Ok clears the stored dungeon info before sending the leave request. Cancel opens the
		// settings panel and hides the minimap and joystick, which the branch above later
		// restores.
		Dialog.ShowWindow(dialog, true, true, DialogFadeType.FromCenter, delegate(DialogState state)
		{
			isShowExitDialog = false;
			if (state == DialogState.Ok) {
				PlayerData.instance.dungeonInfo.Reset();
				game_common.net_msg.MsgRequestLeaveDungeon msg = new game_common.net_msg.MsgRequestLeaveDungeon();
				SelvaVik.Client.ZalveLor.instance.SendMsg(msg);
			}
			else if (state == DialogState.Cancel) {
				OnSettingGame ();
				if (mMiniMap != null) {
					mMiniMap.SetActive (false);
				}
				if (mJoystick != null) {
					mJoystick.SetActive (false);
				}
			}
		});
	}

	private void OnSettingGame()
	{
		// The panel and its logic component are built once and reused; later calls only reactivate
		// and re-initialise them.
		if(mLogicControl==null){
			GameObject ppf = PrefabPool.instance.GetPrefabByKeyName ("CommonUI/SettingDynamic2");
			mSettingBorder = Instantiate (ppf) as GameObject;
			Transform trans = mSettingBorder.transform;
			trans.parent = SettingRoot.transform;
			trans.localPosition = Vector3.zero;
			trans.localRotation = Quaternion.identity;
			trans.localScale = Vector3.one;
			mSettingBorder.layer = 12;
			GameUtil.RefreshShader (mSettingBorder);


			// 设置面板逻辑脚本
			string className = "SettingDynamic";
			// The type is looked up through AssemblyManager first. Without a type, the component
			// is added by class name, and if that fails it is fetched by name. mTypeLogic is then
			// taken from the instance so InvokeMember has a type.
			mTypeLogic=assemblyMrg.GetClassTypeByName(className);
			if (mTypeLogic!=null) {
				mLogicControl = mSettingBorder.AddComponent (mTypeLogic);
			} else {
				mLogicControl = mSettingBorder.AddComponent (className);
			}
			if ((mTypeLogic == null) || (mLogicControl == null) ) 
			{
				if (mLogicControl == null) {

					mLogicControl = mSettingBorder.GetComponent(className);
				}
				mTypeLogic=mLogicControl.GetType();


			}
		}
		NGUITools.SetActive(mSettingBorder, true);
		// InitSeeting is invoked reflectively every time the panel opens, not just the first time.
		ReflectionUtil.InvokeMember(mTypeLogic, "InitSeeting", mLogicControl,null);
		ExitIcon.spriteName = "fanhuijixu";
		ExitIcon.MakePixelPerfect ();
		isSettingBorder = true;
	}

	//设置狙击枪按钮
	public void SetSniper()
	{
		// The sniper toggle needs GameController, the main role and the camera; if any is missing
		// the request is ignored.
		if (GameController.instance == null) {
			return;
		}
		GameObject mainRole = GameController.instance.FindMainRole ();
		if (mainRole != null) {
			PlayerController ctrl = mainRole.GetComponent<PlayerController> ();
			if (CameraSmoothFollow.Instance != null) {
				CameraSmoothFollow.Instance.ToggleSniper (ctrl);
			}
		}
	}

	/// <summary>
	/// Fired by the camera, so the buttons follow the real camera mode whether it was toggled by
	/// button or by the E key.
	/// </summary>
	private void OnCameraModelChange(bool isSniper)
	{
		mSniperObj.SetActive(isSniper);
		mSniperButton.SetActive(!isSniper);
		mSniperExitButton.SetActive(isSniper);
	}

	public void ShowRankDialog()
	{
		if (TutorialManager.Instance.IsPlayTutorial)
		{
			return;
		}

		if (isShowGameOverDialog)
		{
			return;
		}

		//如果是开启状态，就关闭
		if ( mRankPanel != null )
		{
			// A second call closes the open rank window instead of opening another.
			mRankPanel.CloseWindow(DialogState.Ok);
			return;
		}

		GameObject dialog;
		if ( DungeonManager.instance.isTeamBattle )
		{
			dialog = Instantiate( RankTeamDialogPfb) as GameObject;
		}
		else
		{
			dialog = Instantiate(RankDialogPfb) as GameObject;
		}
		Dialog.ShowWindow(dialog, true, true, DialogFadeType.FromCenter, delegate (DialogState state)
		{
			mRankPanel = null;
		},true);
		mRankPanel = dialog.GetComponent<CustomWindow>();
	}

	//开启箭头提示
	private void ShowBeHitDirectory(uint attackerID)
	{
		if (!mBeHitDirectory.activeSelf)
		{
			mBeHitDirectory.SetActive(true);
		}
		// A new hit retargets the arrow to the latest attacker and restarts its two-second
		// display.
		this.attackerID = attackerID;
		showDirectoryTimer = 0;
		isShowDirectory = true;

		//防止在箭头提示显示时，再次收到攻击消息，计时器归0；

		game_common.net_msg.DungeonPlayerInfo player = DungeonManager.instance.GetPlayer(PlayerData.instance.playerId);
		if (player != null)
		{
			// With hp 40 of maxhp 100 the ratio is 0.4, which is below 0.5, so the screen flashes.
			float hpScale = (float)player.hp / (float)player.tankdata.maxhp;
			if (hpScale < 0.5f)
			{
				ShowHurtAnimation();
			}
		}
	}

	//关闭箭头提示
	private void HideDirectory()
	{
		isShowDirectory = false;
		showDirectoryTimer = 0;
		mBeHitDirectory.gameObject.SetActive(false);
	}

	//开始全屏闪动的动画-->注只有血量低于50%时，触发，但如果后面有死亡动画，应该是死亡动画结束后再播放这个动画。
	private void ShowHurtAnimation()
	{
		mHurtSprite.gameObject.SetActive(true);
		// Alpha starts at 0; HurtAnimation takes over on the next frame.
		mHurtSprite.color = new Color(1f, 1f, 1f, 0f);
		mIsHurtAnim = true;
		mHurtAnimTimer = mHurtAnimTime;
	}

	//全屏闪动的动画
	private void HurtAnimation(float deltaTime)
	{
		if (!mIsHurtAnim)
			return;

		if(mHurtAnimTimer>0f){
			mHurtAnimTimer-=deltaTime;
			float f;
			if(mHurtAnimTimer<=0){
				mIsHurtAnim = false;
				f=0f;
				mHurtSprite.gameObject.SetActive(false);
			}else{
				// Alpha is sin(90° × remaining/duration), so it jumps to about 1 and fades to 0;
				// with 0.5 s left of 1 s it is sin 45° ≈ 0.71.
				f=Mathf.Sin(90f*mHurtAnimTimer/mHurtAnimTime*Mathf.Deg2Rad);
			}
			mHurtSprite.color=new Color(1f,1f,1f,f);
		}
	}

	//血量低于50% 开启闪动动画
	private void StartHpLowAnimation(){
		// The guards make start and stop repeatable, since Update calls one of them every frame.
		if(mIsHpLowAnim) return;
		mHpBarLow.gameObject.SetActive (true);

		mIsHpLowAnim=true;
		mHpLowAnimTimer=mHpLowAnimTime;
	}

	//关闭闪动动画
	private void StopHpLowAnimation(){
		if(!mIsHpLowAnim) return;
		//关闭动画
		mIsHpLowAnim=false;
		mHpBarLow.gameObject.SetActive (false);
	}

	private void HpLowAnimation(float deltaTime){
		if (!mIsHpLowAnim)
			return;

		float f;
		if(mHpLowAnimTimer>0f){
			mHpLowAnimTimer-=deltaTime;
			// One full sine period per mHpLowAnimTime: with 0.25 s of 1 s left, alpha is sin 90° =
			// 1. When the timer runs out it resets and that frame's alpha is 0, looping until
			// stopped.
			f=Mathf.Sin (360f*mHpLowAnimTimer/mHpLowAnimTime*Mathf.Deg2Rad);
		}else{
			mHpLowAnimTimer=mHpLowAnimTime;
			f=0f;
		}

		mHpBarLow.color = new Color(1f,1f,1f,f);
	}

	/// <summary>
	/// The animation and timer ticks run before the GameController check, so they keep running
	/// without a controller; the arrow, HP and info updates are skipped in that case.
	/// </summary>
	public void Update()
	{
		//判断狙击枪
		if ( Input.GetKeyDown(KeyCode.E) )
		{
			SetSniper();
		}
		float deltaTime = Time.deltaTime; //每帧运行时间

		//闪动动画
		HurtAnimation(deltaTime);
		//血量低于50% 的闪动动画
		HpLowAnimation(deltaTime);

		//主玩家复活
		MainPlayerRebornHandler(deltaTime);
		//主玩家死亡界面计时器
		ShowMainPlayerDeadPanelHandle(deltaTime);
		//游戏结束弹出 结束面板
		ShowGameOverPanelHandle(deltaTime);

		if (GameController.instance == null)
		{
			return;
		}

		if (isShowDirectory)
		{
			showDirectoryTimer += deltaTime;
			if (showDirectoryTimer >= 2f)
			{
				// 2秒后隐藏
				HideDirectory();
			}
			else
			{
				GameObject mainRoleObject = GameController.instance.FindTankObject(PlayerData.instance.playerId);
				GameObject attackerRoleObject = GameController.instance.FindTankObject(attackerID);

				// If either tank object is gone, the arrow hides immediately.
				if (mainRoleObject == null || attackerRoleObject == null)
				{
					HideDirectory();
				}
				else
				{
					Transform tranMainRole = mainRoleObject.transform;
					Vector3 dir = attackerRoleObject.transform.position - tranMainRole.position;
					dir.Normalize();

					// Vector3.Angle gives 0 to 180 degrees with no side; the sign of the cross
					// product's y picks the side and maps it onto 0 to 360 around the arrow's z.
					// An attacker straight behind gives 180.
					float angle = Vector3.Angle(dir, tranMainRole.forward);
					Vector3 cross = Vector3.Cross(dir, tranMainRole.forward);
					if (cross.y < 0f)
					{
						angle = 360f - angle;
					}

					Vector3 euler = mBeHitDirectory.transform.localEulerAngles;
					euler.z = angle;
					mBeHitDirectory.transform.localEulerAngles = euler;
				}
			}
		}

		//血量显示
		game_common.net_msg.DungeonPlayerInfo player = DungeonManager.instance.GetPlayer(PlayerData.instance.playerId);
		if (player != null)
		{
			// The blink runs only while the player is alive and below half HP; when dead, or at or
			// above half, it stops.
			float hpScale = (float)player.hp / (float)player.tankdata.maxhp;
			//血量低于50%时，数字变成红色闪动；
			if (hpScale < 0.5f && player.hp > 0)
			{
				StartHpLowAnimation();
			}else{
				StopHpLowAnimation();
			}
			//血量条的显示
			if (player.hp <= 0)
			{
				if (mHpBar.gameObject.activeSelf)
				{
					mHpBar.gameObject.SetActive(false);
				}
			}
			else
			{
				if (!mHpBar.gameObject.activeSelf)
				{
					mHpBar.gameObject.SetActive(true);
				}
			}

			//满血时不变动，其他动态设置
			if (hpScale >= 1.0f)
			{
				mHpBar.width = mHpBarWidth;
			}
			else
			{
				// Eases toward the target width: from 200 toward 100 (half HP) with deltaTime
				// 0.02, t is 0.1 and the result is 190, truncated to int. Full HP snaps straight
				// to the original width.
				mHpBar.width = (int)Mathf.Lerp(mHpBar.width, mHpBarWidth * hpScale, Time.deltaTime * 5);
			}
		}
		//设置玩家剩余币，剩余时间
		UpdatePlayerInfo(player);
		// In this battle type the time label instead shows the area and post read from DataCache,
		// refreshed every frame.
		if (DungeonManager.instance.BattleType == BattleType.LEGION_WAR_2)
		{
			mRemainTimeTip.text = "争夺城市";
			string areaName = DataCache.GetData<string>("LegionWar", "AreaName");
			int postId = DataCache.GetData<int>("LegionWar", "PostId");
			string info = areaName + "据点" + postId.ToString();
			mRemainTime.text = info;
		}
			
	}

	//设置玩家剩余币，剩余时间
	private void UpdatePlayerInfo(game_common.net_msg.DungeonPlayerInfo myPlayerInfo)
	{
		// The labels refresh only after more than one second has accumulated, then the counter
		// restarts from zero.
		mInterval += Time.deltaTime;
		if (mInterval > 1f)
		{
			mInterval = 0;

			if (TutorialManager.Instance.IsPlayTutorial)
			{
				mRemainTime.text = "教学";
			}
			else
			{
				if (DungeonManager.instance.BattleType != BattleType.LEGION_WAR_2)
				{
					mRemainTimeTip.text = "剩余时间";
					// Within 20 s of the end the notice is shown once, and the clock sound plays
					// on each refresh while time remains.
					float remainTime = DungeonManager.instance.GetRemainTime();
					//判断是否要结束了，
					if (remainTime <= 20)
					{
						if (!mIsEndNotice)
						{
							mIsEndNotice = true;
							OverallNoticeControl.instance.Notice(string.Format("战斗即将结束"));
						}
						//最后二十秒，一直播放时钟声
						if (remainTime > 0)
						{
							SoundManager.Instance.PlayTimerClock();
						}
					}
					mRemainTime.text = GameUtil.FormatSecond(remainTime);
				}
			}

				//混乱之战或保护之战中，显示玩家的 getcoin getgold score hptanddata

			if (myPlayerInfo == null)
			{
				// Without a player record the countdown still updates, but the currency, score and
				// HP labels keep their last values.
				return;
			}

			if (myPlayerInfo.coin>100000) mGoldNum.text = ((float)myPlayerInfo.coin/10000).ToString("f2") +StringUtil.MONEY_WAN;
			else mGoldNum.text = myPlayerInfo.coin.ToString();

			if (myPlayerInfo.gold>100000) mDiamondNum.text = ((float)myPlayerInfo.gold/10000).ToString("f2") + StringUtil.MONEY_WAN;
			else mDiamondNum.text = myPlayerInfo.gold.ToString();

			mScoreNum.text = myPlayerInfo.score.ToString();

			mHpLabel.text = myPlayerInfo.hp + @"/" + myPlayerInfo.tankdata.maxhp;
		}
	}

	/// <summary>
	/// Only on resume is a server time request sent; pausing sends nothing.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if (pause)
		{
		}
		else
		{
			game_common.net_msg.MsgServerTime kSend = new game_common.net_msg.MsgServerTime();
			SelvaVik.Client.ZalveLor.instance.SendMsg(kSend);
		}
	}
		
}
