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

    /// <summary>
    /// Adds (val true) or removes a click handler. A click on a listener that has handlers added
    /// here first plays the audio key of the first of them.
    /// </summary>
    public static void ExAddOrRemoveOnClick(this UIEventListener uiEventListener, UIEventListener.VoidDelegate callBack, bool val, string audioKey)
    {
        if (sCallBackToAudioKey == null)
        {
            sCallBackToAudioKey = new Dictionary<UIEventListener.VoidDelegate, string>();
        }
        uiEventListener.onClick -= OnClickPlaySound;
        uiEventListener.onClick -= callBack;
        if (val)
        {
            sCallBackToAudioKey[callBack] = audioKey;
            uiEventListener.onClick += callBack;
        }
        if (uiEventListener.onClick != null)
        {
            // The sound handler goes first, before a handler can close the button's window.
            UIEventListener.VoidDelegate handlers = uiEventListener.onClick;
            uiEventListener.onClick = OnClickPlaySound;
            uiEventListener.onClick += handlers;
        }
    }

    private static void OnClickPlaySound(UnityEngine.GameObject go)
    {
        UIEventListener.VoidDelegate handlers = UIEventListener.Get(go).onClick;
        foreach (System.Delegate handler in handlers.GetInvocationList())
        {
            string audioKey;
            if (sCallBackToAudioKey.TryGetValue((UIEventListener.VoidDelegate)handler, out audioKey))
            {
                AudioManager.instance.Play(audioKey);
                return;
            }
        }
    }

    private static void PlaySound()
    {
    }
}
