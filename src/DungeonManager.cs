/*
 * Keeps the client's battle state: the players and pick items received for the dungeon, the battle
 * type, a viewer count, and a clock that turns real time into logic frames at 60 per second.
 * StartFrameCount anchors the clock and clears the stored players and items, so anything stored
 * before it is lost. OnGameControllerStart then replays the stored players and items into a
 * GameController.
 */
using game_common.net_msg;
using UnityEngine;
using System.Collections.Generic;


public class DungeonManager
{
	public delegate void GameOverDelegate(MsgNotifyGameOver notifyMsg);
	public static GameOverDelegate GameOverHandler;

    public delegate void PlayerChange();
    public static PlayerChange OnPlayerChange;

	private float EndGameTime = 0;
	
	private uint FrameStart = 0;
	
	private uint m_iLastFrame = 0;
	
	private float FrameStartTime = 0;
	
	private bool m_bFrameInit = false;

	/// <summary>
	/// Logic frames per second, used both for the frame count and for the end time.
	/// </summary>
	public static float GameLogicFrame = 60;

    public static uint InviteDungeonId = 0;

    public static uint SyncFrame = 60;

    public static uint PredictFrame = 20;

    public static float LogicFrameTime = 1.0f / 60;

    public static ServerStateForClient DungonServerLine;

	public Dictionary<uint, DungeonPlayerData> mMapPlayer = new Dictionary<uint, DungeonPlayerData>();	
	
	public Dictionary<uint, PickItemInfo> mPickItems = new Dictionary<uint, PickItemInfo>();

	public List<uint> rank_list = new List<uint>();

    private int mViewerCount = 0;
	
    private BattleType mBattleType;

	public static DungeonManager instance
	{
		get
		{
			return NSingleton.GetScriptSingleton<DungeonManager>(true);
		}
	}
	
	
	public void Init()
	{
		mMapPlayer.Clear();
		
		mPickItems.Clear();
	}

    public void Clear()
    {
		mMapPlayer.Clear();
		mPickItems.Clear();
        mBattleType = BattleType.NONE;

        // Also resets the local player's camp and hitManID on the shared PlayerData.
        PlayerData.instance.myCamp = 0;
        PlayerData.instance.hitManID = 0;
    }

    public void ResetFrame()
    {
        m_bFrameInit = false;
    }

    public void StartFrameCount( uint iFrame, uint iFrameLeft)
	{
		Init();
		FrameStart = iFrame;
		float fframe = (float)iFrameLeft;
		FrameStartTime = Time.realtimeSinceStartup;
		// e.g. 3600 frames left puts the end time 60 s from now.
		EndGameTime = FrameStartTime+fframe/GameLogicFrame;
		m_iLastFrame = FrameStart;
		m_bFrameInit = true;
        
	}
	
	public uint GetCurrentFrame()
	{
		// Before StartFrameCount, or after ResetFrame, the frame is 0.
		if(!m_bFrameInit)
			return 0;
		
		float time = Time.realtimeSinceStartup;
		float deltaTime = time-FrameStartTime;
		// Truncated to whole frames: 0.5 s elapsed from start frame 100 gives 130.
		uint ihasFrame = (uint)(deltaTime*GameLogicFrame);
		uint iFrame = ihasFrame+FrameStart;

		// Keeps the returned frame from going backwards between calls.
		if (iFrame < m_iLastFrame)
			iFrame = m_iLastFrame;
		m_iLastFrame = iFrame;

		return iFrame;
	}

	public float GetRemainTime()
	{
		float currentTime = Time.realtimeSinceStartup;
		if(EndGameTime<currentTime)
			return 0;
		
		return EndGameTime-currentTime;
	}	
	
	public void OnGameControllerStart(GameController controller)
	{
		// Players are added before pick items.
		foreach(KeyValuePair<uint, DungeonPlayerData> kpv in mMapPlayer)
		{
            controller.AddPlayer(kpv.Value);
		}
		
		foreach(KeyValuePair<uint, PickItemInfo> kPVItems in mPickItems)
		{
			controller.AddPickItem(kPVItems.Value);
		}
	}
	
	public PickItemInfo GetItem(uint iItemId)
	{
		if(!mPickItems.ContainsKey(iItemId))
			return null;
		return mPickItems[iItemId];
	}
	
	public void RemovePickItem(PickItemInfo kItem)
	{
		if(mPickItems.ContainsKey(kItem.id))
		{
			mPickItems.Remove(kItem.id);
		}
	}
	
	public DungeonPlayerInfo GetPlayer(uint iPlayerId)
	{
		// Returns the stored DungeonPlayerData as its base type, or null for an unknown id.
		if(!mMapPlayer.ContainsKey(iPlayerId))
			return null;
		return mMapPlayer[iPlayerId];
	}
	
	public Dictionary<uint, DungeonPlayerData> GetAllPlayer
	{
		get { return mMapPlayer; }
	}

    public int GetViewerCount()
    {
        return mViewerCount;
    }

    public void UpdateViewer(int viewerCount)
    {
        mViewerCount = viewerCount;
    }
	
    public BattleType BattleType
    {
        get { return mBattleType; }
    }

    public bool isTeamBattle
    {
        get { return BattleType == BattleType.TEAM || BattleType == BattleType.LEGION_WAR_1 || BattleType == BattleType.LEGION_WAR_2; }
    }

    public void SetBattleType(uint type)
    {
        mBattleType = (BattleType)type;
    }
}
