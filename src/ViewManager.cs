/*
 * Singleton tracking which screen is shown. Initalize subscribes UpdateView to
 * Notice.OnSwitchToView. After that, each switch notice stores the new view id, sets the next
 * state to MAIN_VIEW and forwards the id to OnUpdateViewCallback. The IsFrom* and similar flags
 * record how a screen was reached, and Reset clears them together with both states.
 */
using System.Collections.Generic;


//viwe切换 对面板的显显示与关闭的管理类。

public class ViewManager
{
    /// <summary>
    /// View ids are stored in ViewState. NONE is the state before any switch and after Reset.
    /// </summary>
    public const int NONE = 0;
    public const int MAIN_VIEW          = 1;
    public const int TANK_VIEW          = 2;
    public const int COAT_VIEW          = 3;
    public const int SIGN_VIEW          = 4;
    public const int BATTLE_VIEW        = 6;
    public const int PART_VIEW          = 5;
    public const int ACCOUT_VIEW        = 7;
    public const int SETTING_VIEW       = 8;
    public const int BATTLE_SEL_VIEW    = 9;
    public const int SHOP_VIEW          = 10;
    public const int FULL_VIEW          = 11;
    public const int LEGION_VIEW        = 12;
    public const int RANK_PLAYER_VIEW   = 13;
    public const int RANK_GUILD_VIEW    = 14;
    public const int PLAYER_INFO_VIEW   = 15;
    
    public const int BAGPACK_VIEW       = 16;
    
    public const int MILITARY_VIEW      = 17;
    public const int HEGEMONY_VIEW      = 18;
    public const int ACTIVITY_VIEW      = 19;
    public const int BETA_ACTIVITY_VIEW = 20;
    public const int LEGION_DETAIL_VIEW = 21;
    public const int LEGION_WAR_VIEW    = 22;
    public const int TASK_VIEW          = 23;
    public const int TANK_SUPER_VIEW    = 24;
    
    public const int C_VIEW_1           = 25;
    public const int C_CIEW_2           = 26;
    public const int C_VIEW_3           = 27;
    public const int C_CIEW_4           = 28;
    public const int C_VIEW_5           = 29;
    public const int C_CIEW_6           = 30;

    // The create (first name) screen: no screen here, the name is chosen in a lobby dialog
    // (MainDynamicLogic), so no ViewState is ever this one.
    public static class SelectState
    {
        public const int SELECT_CREATE_VIEW = -1;
    }
    
    public delegate void onUpdateView(int view);
    public onUpdateView OnUpdateViewCallback;
    
    private Stack<int> mViewsChanged;
	private bool bInitilized = false;
	
	protected int iViewState = NONE;//默认为none;
	protected int iViewNextState = NONE;
	
	//ui
    public bool IsFromeRankView = false;
    public bool IsFrom1945View = false;
    public bool IsFromChatView = false;
    public bool IsFromLegionView = false;
    public bool IsFromLegionDetailView = false;
    public bool IsShopView = false;
    public bool IsVIPView = false;
    public bool IsDetailInfoView = false;
    public bool IsFromMissionView = false;
    
    /// <summary>
    /// Static, so Reset leaves it untouched.
    /// </summary>
    public static bool NeedShowNameSelect = false;	//首次启动创建名称										

    public ViewManager()
    { }

    /// <summary>
    /// viw管理器实例对象
    /// </summary>
    public static ViewManager instance
    {
        get
        {
            return NSingleton.GetScriptSingleton<ViewManager>(true);
        }
    }

	public void Initalize()
	{
		// The guard means repeated calls do not call Listen again or replace the stack.
		if(!bInitilized)
		{
			Notice.OnSwitchToView.Listen(UpdateView);
            
            mViewsChanged = new Stack<int>();
            
			bInitilized = true;
		}
	}

    public void Reset()
    {
        IsShopView = false;
        IsVIPView = false;
        IsDetailInfoView = false;
        IsFrom1945View = false;
        IsFromeRankView = false;
        IsFromChatView = false;
        IsFromLegionView = false;
        IsFromLegionDetailView = false;
        IsFromMissionView = false;

        // Reset does not unsubscribe or clear bInitilized, so the listener stays registered and
        // Initalize remains a no-op.
        iViewState = NONE;
        iViewNextState = NONE;
    }

	public int ViewState
	{
		get
		{
            return iViewState;
		}
	}
    public int ViewNextState
    {
        get
        {
            return iViewNextState;
        }
        set
        {
            iViewNextState = value;
        }
    }

    public void UpdateView(int view)
    {
        iViewState = view;
        // Any switch resets the next state to the main view, overwriting whatever was set through
        // ViewNextState before.
        iViewNextState = MAIN_VIEW;

        // The callback runs after both states are updated, so a handler reading ViewState sees the
        // new view.
        if (OnUpdateViewCallback != null)
            OnUpdateViewCallback(view);
    }
}
