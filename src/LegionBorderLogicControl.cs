/*
 * Switches one panel among four legion sub-views: an operator menu, a creator, a searcher and a
 * guild viewer. Each sub-view is instantiated from a prefab under RootPanel the first time it is
 * shown and reused afterwards. The whole panel becomes visible only for the LEGIONBUTTON view
 * state, and the first sub-view then depends on whether local guild data exists. SetView hides
 * every existing sub-view before it activates the requested one. Back requests and subview changes
 * arrive through static notices, and every sub-view except the operator is driven by method-name
 * calls on BindingParams.
 */
using UnityEngine;
using SelvaVik.Client;
using game_common.net_msg;
using ProtoBuf.Net;

public class LegionBorderLogicControl : BaseUIControl
{
	[SerializeField]
	private GameObject RootPanel;
	
	private LegionOperatorControl mLegionOperator;
	
	private BindingParams mLegionSearcher;
	
	private BindingParams mLegionCreator;
	
	private BindingParams mLegionViewer;
	
	private LegionViewType mViewType;
	
	private LocalGuildInfo mGuildInfo;

	new void Awake ()
	{
		base.Awake ();
		mGuildInfo = LocalGuildInfo.instance;
		
		// Each Listen here has a matching Release in OnDestroy.
		Notice.OnRequestBack.Listen(OnRequestBack);
		
		Notice.OnUpdateSubview.Listen(this.OnChangeSubView);
	}

	private void OnDestroy()
	{				
		Notice.OnRequestBack.Release(OnRequestBack);
		Notice.OnUpdateSubview.Release(this.OnChangeSubView);
	}
	
	private void OnChangeSubView(int view)
	{
		if(mLegionViewer != null)
		{		
			// Only the guild viewer receives subview changes; the other sub-views are not told.
			mLegionViewer.InvokeMethod("OnChangeSubView",new object[]{view});
		}
	}

	public override void UpdateView (int view)
	{
		base.UpdateView (view);

		if(view == (int)GameState.LEGIONBUTTON)
		{
			Visiable();
		}
		else 
		{
			UnVisiable();	
		}		
	}

	public void Visiable()
	{
		base.Visiable();
		
		// Without local guild data the operator view is chosen; with it, the guild viewer.
		if(mGuildInfo.LocalGuildData == null)		
		{
			mViewType = LegionViewType.OperatorView;
		}
		else
		{
			mViewType = LegionViewType.GuildView;
		}

		SetView(mViewType);
	}
	
	public void OnResponseSearchGuild(game_common.net_msg.GuildSummary[] guildSummarys)
	{	
		if(mLegionSearcher != null)
		{
			mLegionSearcher.InvokeMethod("Set",new object[]{guildSummarys});
		}
	}
	
	public void OnResponseJoinGuild()
	{
		// Ignored unless the searcher is the current view.
		if(mViewType == LegionViewType.SearcheView)
		{
			mLegionSearcher.InvokeMethod("OnResponseJoinGuild",null);
		}				
	}
	
	public void UnVisiable()
	{
		if(mLegionViewer != null)
		{
			mLegionViewer.InvokeMethod("UnVisiable");
		}
		base.UnVisiable();
	}

	/// <summary>
	/// Entry point used by LegionOperatorControl, after its short delay, to switch to the creator
	/// or searcher.
	/// </summary>
	public void UpdateView(LegionViewType type)
	{
		mViewType = type;
		
		SetView(mViewType);
	}

	void OnRequestBack()
	{
		// Back requests are ignored while any other view state is current.
		if(ViewManager.instance.ViewState != (int)GameState.LEGIONBUTTON)return;
		
		// From the operator view, back leaves for the ATELIERBUTTON view; the guild viewer handles
		// back itself; creator and searcher fall back to the operator view.
		if(mViewType == LegionViewType.OperatorView)
		{
			Notice.OnSwitchToView.Fire((int)GameState.ATELIERBUTTON);
		}
		else if(mViewType == LegionViewType.GuildView)
		{
			if(mLegionViewer != null)
			{
				mLegionViewer.InvokeMethod("OnRequestBackView");
			}
		}
		else if(mViewType != LegionViewType.None)
		{	
			mViewType = LegionViewType.OperatorView;
			SetView(mViewType);
		}
	}

	void SetView(LegionViewType type)
	{
		// Hides every existing sub-view first, so only the requested one ends up active.
		ResetAllView();
		
		GameObject go;
		
		switch(type)
		{
			case LegionViewType.OperatorView:
			
				// Created once and reused on later visits; the shader refresh follows the new
				// instance.
				if(mLegionOperator == null)
				{
					go = NGUITools.AddChild(RootPanel,PrefabPool.instance.GetPrefabByKeyName("CommonUI/LegionOperator"));
					mLegionOperator = go.GetComponent<LegionOperatorControl> ();
					
					GameUtil.RefreshShader(go);
				}
				if(mLegionOperator != null)
				{
					// Init runs on every show, not only on creation, so the level tip is
					// recomputed each time.
					mLegionOperator.Init(this);
					
					NGUITools.SetActive(mLegionOperator.cacheGameObject,true);
					
				}
			break;
			
			case LegionViewType.CreatorView:
				
				if(mLegionCreator == null)
				{
					go = NGUITools.AddChild(RootPanel,PrefabPool.instance.GetPrefabByKeyName("CommonUI/LegionCreator"));
					mLegionCreator = go.GetComponent<BindingParams> ();	
				
					GameUtil.RefreshShader(go);
				}
				if(mLegionCreator != null)
				{
					NGUITools.SetActive(mLegionCreator.cachedGameObject,true);
					// The creator is activated first and then told to reset, on every show.
					mLegionCreator.InvokeMethod("Reset");
				}
			break;
			
			case LegionViewType.SearcheView:
				if(mLegionSearcher == null)
				{
					go = NGUITools.AddChild(RootPanel,PrefabPool.instance.GetPrefabByKeyName("CommonUI/LegionSearcher"));
					mLegionSearcher = go.GetComponent<BindingParams> ();
					
					GameUtil.RefreshShader(go);
				}
				if(mLegionSearcher != null)
				{
					NGUITools.SetActive(mLegionSearcher.cachedGameObject,true);
					mLegionSearcher.InvokeMethod("Reset");
				}
			break;
			
			case LegionViewType.GuildView:
				if(mLegionViewer == null)
				{
					go = NGUITools.AddChild(RootPanel,PrefabPool.instance.GetPrefabByKeyName("CommonUI/LegionShower"));
					mLegionViewer= go.GetComponent<BindingParams> ();
					GameUtil.RefreshShader(go);
				}
				if(mLegionViewer != null)
				{
					NGUITools.SetActive(mLegionViewer.cachedGameObject,true);
					mLegionViewer.InvokeMethod("Visiable");
				}
			break;
		}
	}
	
	void ResetAllView()
	{
		if(mLegionOperator != null)
		{
			NGUITools.SetActive(mLegionOperator.cacheGameObject,false);
		}
		if(mLegionSearcher != null)
		{
			NGUITools.SetActive(mLegionSearcher.cachedGameObject,false);
		}
		if(mLegionCreator != null)
		{
			NGUITools.SetActive(mLegionCreator.cachedGameObject,false);
		}
		if(mLegionViewer != null)
		{
			NGUITools.SetActive(mLegionViewer.cachedGameObject,false);
		}
	}
}
