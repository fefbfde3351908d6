/*
 * In TEAM and LEGION_WAR_1 battles, marks the central base zone. It spins a range circle, recolors
 * it from server messages by which camp has more tanks inside, and reports whether a point lies
 * within its radius. In other battle types it deactivates itself. Instance is set in Start and
 * cleared in OnDestroy.
 */
using UnityEngine;
using game_common.net_msg;
using ProtoBuf.Net;

public class CenterFlag : MonoBehaviour {
	private static CenterFlag mInstance = null;
	private Transform mCacheTransform;
	public static CenterFlag Instance{
		get{
			return mInstance;
		}
	}
	public Texture   MiniMapTexture;
	public Transform circleTransform;
	private Material mMaterial;
    private float radius = 30f;

	void Start () {
		mCacheTransform = transform;
        mInstance = this;

        if (DungeonManager.instance.BattleType == BattleType.TEAM || DungeonManager.instance.BattleType == BattleType.LEGION_WAR_1)
        {
            mMaterial = circleTransform.GetComponent<MeshRenderer>().material;
            // A radius of 30 gives a scale of 7.5.
            circleTransform.localScale = Vector3.one * (radius/4);
            SelvaVik.Client.ZalveLor.instance.AddMessageListener<MsgUpdateBaseRangeInfo>(OnGetBaseRangeInfo);
        }
        else
        {
            gameObject.SetActive(false);
        }

		GameUtil.RefreshShader(gameObject);
	}

    void OnDestroy()
    {   
        if(SelvaVik.Client.ZalveLor.instance!=null)
        SelvaVik.Client.ZalveLor.instance.RemoveMessageListener<MsgUpdateBaseRangeInfo>(OnGetBaseRangeInfo);
        
        mInstance = null;
    }

	public Transform CacheTransform{
		get{
				return mCacheTransform;
		}
	}

	public bool EnterCenter(Vector3 pos)
	{
		// Height is ignored, so only horizontal distance counts, and it must be strictly under 30.
		pos.y = mCacheTransform.position.y;
		
		return Vector3.Distance(pos, mCacheTransform.position) < radius;
	}

	void Update () {
        if (DungeonManager.instance.BattleType == BattleType.TEAM || DungeonManager.instance.BattleType == BattleType.LEGION_WAR_1)
        {
            // Turns 10 degrees per second about the vertical axis.
            float speed = Time.deltaTime * 10;
            circleTransform.Rotate(0, speed, 0);
        }
	}

	private void OnGetBaseRangeInfo(Msg msg, MsgRouter target)
	{
		MsgUpdateBaseRangeInfo msgInfo = msg as MsgUpdateBaseRangeInfo;
		// tanknum is indexed by camp: when my camp is 1, my side's count is tanknum[1]; otherwise
		// the two indices are swapped.
		int iBlueNum = (PlayerData.instance.myCamp != 1) ? msgInfo.tanknum[2] : msgInfo.tanknum[1];
		int iRedNum = (PlayerData.instance.myCamp != 1) ? msgInfo.tanknum[1] : msgInfo.tanknum[2];
		// Ties show the ally color, e.g. 2 vs 2; 3 enemies vs 2 allies shows the enemy color.
		if (iRedNum > iBlueNum) {
			mMaterial.SetColor("_Color", GameUtil.ColorEnemy);
		} else {
			mMaterial.SetColor("_Color", GameUtil.ColorAlly);
		}
	}
}
