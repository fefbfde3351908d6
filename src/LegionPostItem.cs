/*
 * Fills one guild member slot with the member's name, fighting capacity and a 3D tank model
 * parented under a given transform. Set starts a coroutine that loads the tank's asset bundle when
 * TankFactory does not yet hold that prefab, registers the bundle's main asset and then fills the
 * slot. Clear returns the tank to the pool, shows the vacant state and stops any pending load. A
 * click fires a player detail notice for the shown member.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using SelvaVik.Client;
using game_common.net_msg;
using em;

public class LegionPostItem : MonoBehaviour {

	[SerializeField]
	UILabel Name;
	[SerializeField]
	UISprite Tank;
	[SerializeField]
	UILabel Combat;
	
	[SerializeField]
	GameObject State;
	#region member data
	Transform mParent;
	GameObject mTank;
	GameObject mCombact;
	#endregion
	GuildMember mMember;
	
	void OnDestroy(){
		StopAllCoroutines ();
	}
	
	void OnClick(){
		if(mMember!=null) {
			Notice.OnViewPlayerDetailInfo.Fire(mMember.playerid);
		}		
	}
	
	public void Set(GuildMember member,Transform parent){
		// The labels and tank appear only after any bundle load has finished.
		StartCoroutine(LoadTankSync(member,parent));
	}
	
	IEnumerator LoadTankSync(GuildMember member, Transform parent){
		
		string tankName = PoolManager.Instance.GetPrefabByType((int)member.tank_type);
		// For an unknown tank type nothing is shown and mMember keeps its previous value.
		if(string.IsNullOrEmpty(tankName)){
			yield break;
		}
		
		if(!TankFactory.hasTankGameObject(tankName))
		{
			string strUrl  = "Tank/" + tankName;
			
	        string strRemoteVer = GameConfig.GetConfig(strUrl);
	        string strCacheVer = GameConfig.GetCachedConfig(strUrl);		
	        
			StringBuilder sb=new StringBuilder();
			sb.Append(strUrl);
			sb.Append("_");
			sb.Append(strRemoteVer);
			sb.Append(GameUtil.AssetBundleExt2);
			// The downloaded file is named url + "_" + remote version + extension.
			string localPath=sb.ToString();
			string localFilePath=Application.persistentDataPath  + "/" + localPath;
	        AssetBundle tankBundle = null;
	        
			// A differing version plus an existing downloaded file loads from persistent storage;
			// otherwise the packaged bundle without a version suffix is read.
			if(strRemoteVer != strCacheVer && FileTools.IsExistFile(localFilePath))
			{
			    AssetBundleCreateRequest request = AssetBundle.CreateFromMemory(FileTools.FileToBytes(localFilePath));
			    yield return request;
			    tankBundle = request.assetBundle;
				
				request=null;
			}
			else
			{
				WWW www = new WWW (GameUtil.LocalAssetBundlePath2 + "/" + strUrl + GameUtil.AssetBundleExt2);
				yield return www;
	
	        	tankBundle = www.assetBundle;
				
				if(www!=null){
					www.Dispose();
				}
				www=null;
			}
			
	        if(tankBundle != null)
		    {
				TankFactory.initTankGameObject(tankName,tankBundle.mainAsset as GameObject);
				// Unload(false) releases the bundle but keeps the loaded asset that TankFactory
				// now holds.
				tankBundle.Unload(false);
			}
		}

		SetEx(member,parent);
	}
	
	private void SetEx(GuildMember member,Transform parent){
		
		mMember = member;
		if(member!=null){
			if(mCombact==null){
				mCombact=Combat.transform.parent.gameObject;
			}
			NGUITools.SetActive(mCombact, true);
			
			Name.text = member.name;
			Combat.text = member.fighting_capacity.ToString();	
			NGUITools.SetActive(State, false);
			
			mParent = parent;
			mTank = PoolManager.Instance.CreateTank((int)member.tank_type,false);		
		
			if(mTank != null)
			{
				NGUITools.SetActive(mTank,true);
				mTank.transform.parent = mParent;
				mTank.transform.localPosition = Vector3.zero;			
				mTank.transform.localRotation = Quaternion.identity;	
				mTank.transform.localScale = Vector3.one * 1f;
				// The tank sits on layer 10 while shown; Clear resets it to 0 before returning it
				// to the pool.
				NGUITools.SetLayer(mTank,10);				
			}	
		}		
	}
	
	public void Clear(){
		
		if(mTank != null)
		{
			NGUITools.SetLayer(mTank,0);
			PoolManager.DestroyTank(mTank);
			mTank = null;
		}		
		
		Name.text = "空缺";	
		Combat.text = "0";		
		NGUITools.SetActive(State, true);
		if(mCombact==null){
			mCombact=Combat.transform.parent.gameObject;
		}
		NGUITools.SetActive(mCombact, false);
		// Stops a pending load so that it cannot refill a slot that was just cleared.
		StopAllCoroutines ();
	}
}
