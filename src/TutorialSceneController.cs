/*
 * Runs a scripted tutorial battle entirely on the client. Instead of a server, it builds game
 * notifications (player add, player info, pick items, frame sync, player leave) and queues them in
 * m_kMsgs, which Update drains into ZalveLor.instance.FireMsg. Outgoing client messages come back
 * through Connector.OnDebugMsg, where fire requests become damage, deaths, drops and delayed
 * removals of the scripted tanks. Steps advance through dialog and timer callbacks that set
 * TutorialManager's state and mirror it on the progress panel. The order is move targets, fixed
 * tanks R1 and R2, coin pickup, airplane buff drop, then AI tank R3; the scene exits once R3 is
 * removed.
 */
using UnityEngine;
using System.Collections;
using ProtoBuf.Net;
using game_common.net_msg;
using SelvaVik.Client;
using System.Collections.Generic;

public class TutorialSceneController : MonoBehaviour
{
	#region Interface

	/// <summary>
	/// The step handlers put their next-state logic in the callback passed to Dialog.ShowWindow, so
	/// each finish effect chains into the next step.
	/// </summary>
	public void ShowTutorialTargetFinish(DialogCallbackFun callback)
	{
		GameObject prefab = Resources.Load<GameObject>("Prefabs/Tutorial/TutorialFinishEffect");
		GameObject window = Instantiate(prefab) as GameObject;
		Dialog.ShowWindow(window, true, false, DialogFadeType.FromCenter, callback);
	}

	#endregion

	#region Property
	
	static private TutorialSceneController sInstance;
	static public TutorialSceneController instance
	{
		get { return sInstance; }
	}
	
	private TutorialProgressPanel _progressPanel;
	/// <summary>
	/// The first read loads the TutorialPanel prefab, pops it up and caches its component. Any
	/// later read, including a null check, recreates the panel if it is missing.
	/// </summary>
	private TutorialProgressPanel progressPanel
	{
		get
		{
			if (_progressPanel == null)
			{
				GameObject prefab = Resources.Load<GameObject>("Prefabs/Tutorial/TutorialPanel");
				GameObject window = Instantiate(prefab) as GameObject;
				Dialog.PopUp(window);
				_progressPanel = window.GetComponent<TutorialProgressPanel>();
			}
			return _progressPanel;
		}
	}

	#endregion

	#region Components
	
	public TutorialMoveTarget moveTarget;
	public TutorialMoveTarget moveTarget2;
	public GameObject dropItemArrow;

	#endregion

	#region Fields
	
	/// <summary>
	/// These are fixed player ids for R1, R2 and the AI tank R3. OnReceiveClientMsg,
	/// OnFixedTankDead and RemoveTankEx branch on them.
	/// </summary>
	readonly uint fixedTankId = 100;
	readonly uint fixedTank2Id = 101;
	readonly uint aiTankId = 200;

	/// <summary>
	/// Every notification built here is written to this queue. It reaches listeners only when
	/// ReceiveMsgs next drains it, in write order.
	/// </summary>
	private RingBuffer<Msg> m_kMsgs = new RingBuffer<Msg>(7);
	List<uint> removePlayerList = new List<uint>();

	/// <summary>
	/// mIsFixedTank2Show lets R2 spawn only once, on the first hit on R1. mIsFixedTank2Dead, set
	/// from OnFixedTankDead, stops R1 from being revived.
	/// </summary>
	private bool mIsFixedTank2Show = false;
	private bool mIsFixedTank2Dead = false;
	/// <summary>
	/// While mHasBuff is set, hits take a tank's full max HP instead of half, and Update counts
	/// mBuffTimer up to mBuffTime.
	/// </summary>
	private bool mHasBuff = false;
	private float mBuffTimer;
	private float mBuffTime;

	private TutorialDialogController mShowJoystick;
	private TutorialDialogController mJoystickFire;

	#endregion

	#region Unity

	void Awake()
	{
		sInstance = this;
	}

	void Start()
	{
		if (PlayerData.instance.playerInfo == null)
		{
			//enter game from battle scene editor
			return;
		}
		
		moveTarget.gameObject.SetActive(false);
		moveTarget2.gameObject.SetActive(false);
		dropItemArrow.SetActive(false);

		//listen server msgs
		Connector.OnDebugMsg += OnReceiveClientMsg;
		PlayerTankController.OnMainPlayerPickupDropItem += OnPickupDropItem;
		FixedTankController.OnFixedTankDead += OnFixedTankDead;

		DungeonManager.instance.StartFrameCount(0, 108000);

		//create hero tank
		TankData tankData = new TankData();
		tankData.type = (int)TankType.Tank_Yellow;
		tankData.maxhp = 3000;
		tankData.lefthp = 3000;
		tankData.damage = 750;
		tankData.speed_move = 5400;
		tankData.reload_cd = 2700;
		tankData.rotation_body = 32;
		tankData.rotation_turret = 52;
		tankData.fighting_value = 120;
		tankData.type_curcoating = 0;
		tankData.type_cursign = 1;
		
		// The hero joins like a server-sent player add. Its id, name and currencies come from
		// PlayerData, and its tank stats are fixed above.
		DungeonPlayerInfo info = new DungeonPlayerInfo();
		info.state = TankController.StateNormal;
		info.tankdata = tankData;
		info.born_place = 1;
		info.player_id = PlayerData.instance.playerId;
		info.hp = tankData.maxhp;
		info.name = PlayerData.instance.accountName;
		info.gold = (int)PlayerData.instance.playerInfo.goldnum;
		info.score = PlayerData.instance.playerInfo.score;
		info.coin = (int)PlayerData.instance.playerInfo.coinnum;
		info.energy = PlayerData.instance.playerInfo.energy;
		info.repairkit  = 0;
		info.goldammo = 0;
		MsgNotifyPlayerAdd respone = new MsgNotifyPlayerAdd();
		respone.data.Add(info);
		// The hero is queued, not applied directly, so it appears when Update next drains the
		// queue.
		m_kMsgs.WriteOne(respone);

		TutorialManager.Instance.SetTutorialState(TutorialManager.TutorialState.Welcome);
		// Invoke looks the method up by name, so renaming ShowTutorialWelcome silently stops the
		// tutorial from starting. The same holds for the other Invoke targets.
		Invoke("ShowTutorialWelcome", 1.0f);
	}
	
	void OnDestroy()
	{
		Connector.OnDebugMsg -= OnReceiveClientMsg;
		PlayerTankController.OnMainPlayerPickupDropItem -= OnPickupDropItem;
		FixedTankController.OnFixedTankDead -= OnFixedTankDead;

		mShowJoystick = null;
		mJoystickFire = null;
	}

	void Update()
	{
		//接收本地服务器消息
		ReceiveMsgs();

		// The buff expires on the first frame where the summed frame time exceeds mBuffTime. For
		// example, with a buff time of 10 it ends just after 10 seconds.
		if (mHasBuff)
		{
			mBuffTimer += Time.deltaTime;
			if (mBuffTimer > mBuffTime)
			{
				mBuffTimer = 0.0f;
				mHasBuff = false;
				RemoveAddAttackBuff();
			}
		}
	}

	#endregion

	#region 教程1

	public void ShowTutorialWelcome()
	{
		GameObject prefab = Resources.Load<GameObject>("Prefabs/Tutorial/TutorialMove1");
		GameObject window = Instantiate(prefab) as GameObject;
		Dialog.ShowWindow(window, true, true, DialogFadeType.FromUp, ShowTutorialMove);
	}

	void ShowTutorialMove(DialogState state)
	{
		TutorialManager.Instance.SetTutorialState(TutorialManager.TutorialState.Move);
		progressPanel.SetTutorialState(TutorialManager.Instance.tutorialState);
		moveTarget.Show(OnArriveMoveTarget1);
	}

	void OnArriveMoveTarget1()
	{
		ShowTutorialTargetFinish((state) =>
		{
			TutorialManager.Instance.SetTutorialState(TutorialManager.TutorialState.Move2);
			progressPanel.SetTutorialState(TutorialManager.Instance.tutorialState);
			moveTarget2.Show(OnArriveFirePos);
		});
	}

	void OnArriveFirePos()
	{
		ShowTutorialTargetFinish((state) =>
		{
			TutorialManager.Instance.SetTutorialState(TutorialManager.TutorialState.Fire);
			progressPanel.SetTutorialState(TutorialManager.Instance.tutorialState);
			// R1 spawns at born place 2. Its first hit brings in R2 through OnReceiveClientMsg.
			ShowTutorialTank(fixedTankId, 2, "R1");
		});
	}

	void OnFire()
	{
		if (TutorialManager.Instance.tutorialState == TutorialManager.TutorialState.Fire)
		{
			TutorialManager.Instance.SetTutorialState(TutorialManager.TutorialState.Choise);
			progressPanel.SetTutorialState(TutorialManager.Instance.tutorialState);
		}
	}

	/// <summary>
	/// R2's death only sets the flag that lets R1 finally die. R1's death moves the tutorial on to
	/// DropItem.
	/// </summary>
	void OnFixedTankDead(uint playerID)
	{
		if (playerID == fixedTank2Id)
		{
			mIsFixedTank2Dead = true;
		}
		else if (playerID == fixedTankId)
		{
			ShowTutorialTargetFinish((state) =>
			{
				TutorialManager.Instance.SetTutorialState(TutorialManager.TutorialState.DropItem);
				progressPanel.SetTutorialState(TutorialManager.Instance.tutorialState);
			});
		}
	}

	#endregion

	#region 教程2（拾取掉落物）

	void StartMoveTutorial(DialogState state)
	{
		mShowJoystick = TutorialManager.Instance.ShowTutorialJoystick();
		moveTarget.Show(OnArriveMoveTarget);
	}
	
	void OnArriveMoveTarget()
	{
		moveTarget = null;
		if (mShowJoystick != null)
		{
			mShowJoystick.Hide();
			mShowJoystick = null;
		}
		TutorialManager.Instance.ShowTutorialMoveFinish(StartFireTutorial);
	}
	
	void StartFireTutorial(DialogState state)
	{
		TutorialManager.Instance.ShowTutorialFire(MoveToFirePos);
	}
	
	void MoveToFirePos(DialogState state)
	{
		moveTarget2.Show(OnArriveFirePos);
	}
	
	/// <summary>
	/// Queues a weak black tank (300 HP, controll_id 0). It is used for both R1 and R2 with
	/// different ids, born places and names.
	/// </summary>
	void ShowTutorialTank(uint playerID, int bornPlace, string tankName)
	{
		TankData tankData = new TankData();
		tankData.type = (int)TankType.Tank_Black;
		tankData.maxhp = 300;
		tankData.lefthp = 300;
		tankData.damage = 50;
		tankData.speed_move = 560;
		tankData.reload_cd = 250;
		tankData.rotation_body = 36;
		tankData.rotation_turret = 44;
		tankData.fighting_value = 500;
		
		DungeonPlayerInfo info = new DungeonPlayerInfo();
		info.state = TankController.StateNormal;
		info.tankdata = tankData;
		info.born_place = bornPlace;
		info.player_id = playerID;
		info.hp = tankData.maxhp;
		info.controll_id = 0;
		info.name = tankName;
		MsgNotifyPlayerAdd respone = new MsgNotifyPlayerAdd();
		respone.data.Add(info);
		m_kMsgs.WriteOne(respone);
	}
	
	void StartDropItemTutorial(DialogState state)
	{
		TutorialManager.Instance.ShowTutorialDropItem();
	}
	
	/// <summary>
	/// A coin runs the PickupMoney sequence. A buff queues a player update carrying AddAttack and
	/// starts the local expiry timer. Other item types are ignored.
	/// </summary>
	void OnPickupDropItem(uint item)
	{
		if (item == (uint)PickItemType.Coin)
		{
			StartCoroutine(PickupMoney());
		}
		else if (item == (uint)PickItemType.Buff)
		{
			MsgNotifyDungeonPlayerInfo respone = new MsgNotifyDungeonPlayerInfo();
			DungeonPlayerInfo info = new DungeonPlayerInfo();
			info.player_id = PlayerData.instance.playerId;
			info.state = TankController.StateNormal;
			info.buf_type.Add((uint)BuffType.AddAttack);
			respone.data = info;
			m_kMsgs.WriteOne(respone);

			StartAddAttackBuff();
		}
	}
	#endregion
	
	/// <summary>
	/// The queued update sets coin to the stored coinnum plus 1000. After 2 seconds, the finish
	/// effect leads into the AirPlane step and the airplane sequence.
	/// </summary>
	private IEnumerator PickupMoney()
	{
		BattleAlertIcon.Show(BattleAlertIcon.BattleAlertIconType.Coin, 1000);
		dropItemArrow.SetActive(false);
		
		MsgNotifyDungeonPlayerInfo notify = new MsgNotifyDungeonPlayerInfo();
		DungeonPlayerInfo playerInfo = new DungeonPlayerInfo();
		playerInfo.player_id = PlayerData.instance.playerId;
		playerInfo.state = TankController.StateNormal;
		playerInfo.coin = (int)PlayerData.instance.playerInfo.coinnum + 1000;
		notify.data = playerInfo;
		m_kMsgs.WriteOne(notify);
		
		yield return new WaitForSeconds(2.0f);
		ShowTutorialTargetFinish((state) =>
		{
			TutorialManager.Instance.SetTutorialState(TutorialManager.TutorialState.AirPlane);
			progressPanel.SetTutorialState(TutorialManager.Instance.tutorialState);				
			StartCoroutine(ShowAirplaneEx());
		});
	}
	
	IEnumerator ShowAirplaneEx()
	{
		yield return new WaitForSeconds(2.0f);
		ShowAirplane(DialogState.Ok);
	}

	#region add attack buff
	
	/// <summary>
	/// Picking up another buff resets the timer and restarts the full duration.
	/// </summary>
	void StartAddAttackBuff()
	{
		BuffDefine buff = BuffDefine.GetBuffDefine((uint)BuffType.AddAttack);
		mBuffTimer = 0.0f;
		mBuffTime = buff.time;
		mHasBuff = true;
	}

	/// <summary>
	/// Sends a player update whose buf_type list is left empty, replacing the one that carried
	/// AddAttack.
	/// </summary>
	void RemoveAddAttackBuff()
	{
		MsgNotifyDungeonPlayerInfo notify = new MsgNotifyDungeonPlayerInfo();
		DungeonPlayerInfo info = new DungeonPlayerInfo();
		info.player_id = PlayerData.instance.playerId;
		info.state = TankController.StateNormal;
		notify.data = info;
		m_kMsgs.WriteOne(notify);
	}

	#endregion
	
	void StartAirplaneTutorial(DialogState state)
	{
		TutorialManager.Instance.ShowTutorialAirplane(ShowAirplane);
	}

	/// <summary>
	/// The airplane notice comes first. After 2 seconds CreateDropItem adds the buff pickup, and 4
	/// seconds later the AI tank arrives.
	/// </summary>
	void ShowAirplane(DialogState state)
	{
		MsgNotifyPickItemPrepared airplane = new MsgNotifyPickItemPrepared();
		m_kMsgs.WriteOne(airplane);

		Invoke("CreateDropItem", 2.0f);
	}

	void CreateDropItem()
	{
		MsgNotifyAddPickItem item = new MsgNotifyAddPickItem();
		PickItemInfo itemInfo = new PickItemInfo();
		itemInfo.id = 2;
		itemInfo.type = (uint)PickItemType.Buff;
		itemInfo.born_place = 1;
		itemInfo.count = 1000;
		item.data = itemInfo;
		m_kMsgs.WriteOne(item);

		Invoke("ShowTutorialAITank", 4.0f);
	}

	void FinishTutorial()
	{
		TutorialManager.Instance.ShowTutorialFinish(ExitTutorialScene);
	}
	
	void ExitTutorialScene(DialogState state)
	{
		LoadingScene.Instance.FadeAndLoadLevel(GameUtil.SCENE_MAIN, true);
	}
	
	/// <summary>
	/// R3 has the hero's stats, and its controll_id is the local player's id. Its removal in
	/// RemoveTankEx ends the tutorial.
	/// </summary>
	void ShowTutorialAITank()
	{
		TankData tankData = new TankData();
		tankData.type = (int)TankType.Tank_Black;
		tankData.maxhp = 3000;
		tankData.lefthp = 3000;
		tankData.damage = 750;
		tankData.speed_move = 5400;
		tankData.reload_cd = 2700;
		tankData.rotation_body = 32;
		tankData.rotation_turret = 52;
		tankData.fighting_value = 120;
		
		DungeonPlayerInfo info = new DungeonPlayerInfo();
		info.state = TankController.StateNormal;
		info.tankdata = tankData;
		info.born_place = 3;
		info.player_id = aiTankId;
		info.controll_id = PlayerData.instance.playerId;
		info.hp = tankData.maxhp;
		info.name = "R3";
		MsgNotifyPlayerAdd respone = new MsgNotifyPlayerAdd();
		respone.data.Add(info);
		m_kMsgs.WriteOne(respone);
	}


	/// <summary>
	/// Only outgoing frame-sync requests with fire set are handled, and only the first entry in
	/// data is read.
	/// </summary>
	void OnReceiveClientMsg(Msg msg, bool send)
	{
		if (!send)
		{
			return;
		}
		
		if (msg is MsgRequestFrameSync)
		{
			MsgRequestFrameSync syncMsg = msg as MsgRequestFrameSync;
			PlayerFrameSyncInfo playerMsg = syncMsg.data[0];
			if (playerMsg.fire == 1)
			{
				DungeonPlayerInfo player = DungeonManager.instance.GetPlayer(playerMsg.targetid);
				if (player != null)
				{
					//被击
					if (playerMsg.targetid != PlayerData.instance.playerId)
					{
						// Each hit removes half of max HP, or all of it with the buff. R1 at 300
						// loses 150, so without the buff it reaches 0 on its second hit.
						int hurt = player.tankdata.maxhp/(mHasBuff ? 1 : 2);
						player.hp -= hurt;

						player.state = TankController.StateNormal;

						// Any hit on R2 completes the Choise step and kills R2 outright.
						if (player.player_id == fixedTank2Id)
						{
							TutorialManager.Instance.SetTutorialState(TutorialManager.TutorialState.ChoiseFinish);
							progressPanel.SetTutorialState(TutorialManager.Instance.tutorialState);					
							player.hp = 0;
						}
						// The first hit on R1 spawns R2 and advances Fire to Choise.
						if (player.player_id == fixedTankId && !mIsFixedTank2Show)
						{
							mIsFixedTank2Show = true;
							ShowTutorialTank(fixedTank2Id, 4, "R2");
							OnFire();
						}
						
						if (player.hp <= 0)
						{
							player.hp = 0;
							player.state = TankController.StateDead;
							// While R2 lives, R1 cannot die: 150 - 150 = 0 marks it dead, then it
							// is restored to 150 and Normal. Once R2 is dead, R1 stays dead and
							// drops the coin.
							if (player.player_id == fixedTankId && !mIsFixedTank2Dead)
							{
								player.hp += player.tankdata.maxhp/(mHasBuff ? 1 : 2);						
								player.state = TankController.StateNormal;
							}
						}
						
						MsgNotifyFrameSync response = new MsgNotifyFrameSync();
						response.data.Add(playerMsg);
						response.player_update.Add(player);
						m_kMsgs.WriteOne(response);

					}

					if (player.state == TankController.StateDead)
					{
						if (player.player_id == fixedTankId)
						{
							// R1's death shows the arrow and spawns the coin pickup at the target
							// position reported in the request.
							dropItemArrow.SetActive(true);
							MsgNotifyAddPickItem respone = new MsgNotifyAddPickItem();
							PickItemInfo info = new PickItemInfo();
							info.id = 1;
							info.type = (uint)PickItemType.Coin;
							info.born_place = 0;
							info.pos_x = playerMsg.target_posx;
							info.pos_z = playerMsg.target_posz;
							info.count = 1000;
							info.time = 0;
							respone.data = info;
							m_kMsgs.WriteOne(respone);
						}
						// Removal is delayed 2 seconds. One RemoveTankEx call empties the whole
						// list, so any overlapping Invokes find it empty.
						removePlayerList.Add(player.player_id);
						Invoke("RemoveTankEx", 2.0f);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Sends a leave notice for each queued id in order. Removing R3 opens the finish dialog, whose
	/// callback loads the main scene, and marks the panel finished.
	/// </summary>
	void RemoveTankEx()
	{
		while (removePlayerList.Count > 0)
		{
			uint playerID = removePlayerList[0];
			removePlayerList.RemoveAt(0);
			
			MsgNotifyPlayerLeave player = new MsgNotifyPlayerLeave();
			player.playerid = playerID;
			m_kMsgs.WriteOne(player);
			
			if (playerID == aiTankId)
			{
				FinishTutorial();

				if (progressPanel != null)
				{
					progressPanel.SetFinish();
				}
			}
		}
	}
	
	/// <summary>
	/// Drains every queued message in one call. ReadOne returning null means the queue is empty.
	/// </summary>
	void ReceiveMsgs()
	{
		while (true)
		{
			Msg msg = m_kMsgs.ReadOne();
			if (msg == null)
			{				
				break;
			}
			
			ZalveLor.instance.FireMsg(msg);
		}
	}
}
