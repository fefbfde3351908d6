using System.Reflection;
using System.Collections.Generic;

/*
 * ==============================================================================================
 * 扩展类说明: UIEventListener的扩展
 * 
 * 
 * ==============================================================================================
 */

public static class UIEventListenerEM
{
    private static Dictionary<UIEventListener.VoidDelegate, string> sCallBackToAudioKey;

    /// <summary>
    /// Routes click handlers for common buttons through ExAddOrRemoveOnClick with the audio key
    /// "checkboxf". A null listener is only logged.
    /// </summary>
    public static void ExAddOrRemoveOnClick_CommonBtn(this UIEventListener uiEventListener, UIEventListener.VoidDelegate callBack, bool val)
    {
        if (uiEventListener == null)
        {
            UnityEngine.Debug.Log(MethodBase.GetCurrentMethod().Name + ": uiEventListener == null, return");
            return;
        }
        uiEventListener.ExAddOrRemoveOnClick(callBack, val, "checkboxf");
    }

    private static void PlaySound()
    {
    }
}
