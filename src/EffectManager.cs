/*
 * Shows pop-up effect windows for text rewards, tank level-ups, battle energy and combat power
 * changes. Each Show method follows the same path. It instantiates a prefab from PrefabPool and
 * refreshes its shaders. It then attaches a logic component found by class name through
 * AssemblyManager, falling back to adding or getting it by name. Next it calls the component's
 * public methods by reflection and passes the object to Dialog.ShowEffectWindow. The level-up and
 * energy objects are kept in fields so later calls can replace or reuse them, while the text and
 * combat effects create a new object each time.
 */
using UnityEngine;
using System.Reflection;
using System;


public class EffectManager : MonoBehaviour
{
    #region Type
    /// <summary>
    /// Resolved by name, then overwritten on each call with the type of the component actually
    /// attached.
    /// </summary>
    private Type mTextEffect;
    private Type mTankLvEffect;
    /// <summary>
    /// Kept so that a new level-up closes and replaces the one still showing.
    /// </summary>
    private GameObject mTankLvEffectObject;
    private Type mEnergyEffect;
    /// <summary>
    /// Reused while alive; once destroyed it compares equal to null under Unity's object check, and
    /// a new one is instantiated.
    /// </summary>
    private GameObject mEnergyEffectObject;
    #endregion

    #region Property
    public static EffectManager instance
    {
        get
        {
            return NSingleton.GetScriptSingleton<EffectManager>(true);
        }
    }
    #endregion

    #region Method

    public void ShowTextEffect(string image, string text, Color color)
    {
        // Starts as null, so a new effect window is instantiated on every call.
        GameObject effectObject = null;
        if (effectObject == null)
        {
            effectObject = Instantiate(PrefabPool.instance.GetPrefabByKeyName("CommonUI/CommonEffect")) as GameObject;
        }
        GameUtil.RefreshShader(effectObject);
        string AssembleName = "TextEffectLogic";
        object obj = null;
        // The type comes from AssemblyManager first; if it is not found there, string-based
        // AddComponent is tried, and GetComponent by name covers a null result from that.
        mTextEffect = AssemblyManager.Instance.GetClassTypeByName(AssembleName);
        if (mTextEffect != null)
        {
            obj = effectObject.AddComponent(mTextEffect);
        }
        else
        {
            obj = effectObject.AddComponent(AssembleName);
        }
        if (obj == null)
        {
            obj = effectObject.GetComponent(AssembleName);
        }
        // From here on, the component is reached only by reflection. Renaming Set, SetEffectType
        // or SetEffectColor, or changing their parameters, breaks these calls at run time, since
        // InvokeMember throws when no public instance method matches.
        mTextEffect = obj.GetType();
        object[] para1 = new object[2];
        para1[0] = image;
        para1[1] = text;
        // The argument array must match Set's parameters in count and order: image first, then
        // text.
        mTextEffect.InvokeMember("Set", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, obj, para1);
        para1 = new object[1];
        para1[0] = UILabel.Effect.Outline;
        mTextEffect.InvokeMember("SetEffectType", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, obj, para1);
        para1 = new object[1];
        para1[0] = color;
        mTextEffect.InvokeMember("SetEffectColor", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, obj, para1);
        Dialog.ShowEffectWindow(effectObject, true, DialogFadeType.FromCenter);
    }

    public void ShowTankLevelUp(int before, int after)
    {
        // Any level-up window still showing is closed with Cancel and destroyed, so at most one
        // exists at a time.
        if (mTankLvEffectObject != null)
        {
            Dialog.CloseWindow(mTankLvEffectObject, DialogState.Cancel);
            Destroy(mTankLvEffectObject);
            mTankLvEffectObject = null;
        }
        // This is true after the block above, so each call builds a fresh window.
        if (mTankLvEffectObject == null)
        {
            mTankLvEffectObject = Instantiate(PrefabPool.instance.GetPrefabByKeyName("CommonUI/TankLevelEffect")) as GameObject;
        }
        GameUtil.RefreshShader(mTankLvEffectObject);
        string AssembleName = "TankLvUpEffectDynamic";
        object obj = null;
        mTankLvEffect = AssemblyManager.Instance.GetClassTypeByName(AssembleName);
        if (mTankLvEffect != null)
        {
            obj = mTankLvEffectObject.AddComponent(mTankLvEffect);
        }
        else
        {
            obj = mTankLvEffectObject.AddComponent(AssembleName);
        }
        if (obj == null)
        {
            obj = mTankLvEffectObject.GetComponent(AssembleName);
        }
        mTankLvEffect = obj.GetType();
        object[] para1 = new object[2];
        para1[0] = before;
        para1[1] = after;
        mTankLvEffect.InvokeMember("Set", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, obj, para1);
        // The level-up sound starts before the window is shown.
        AudioManager.instance.Play("Level_Up", false);
        Dialog.ShowEffectWindow(mTankLvEffectObject, true, DialogFadeType.FromCenter);
    }

    public void ShowBatleEnergy(int energy)
    {
        // The cached energy drops by three before the refresh notice fires, so listeners redraw
        // from the reduced value; without player info, the notice still fires.
        if (PlayerData.instance.playerInfo != null)
        {
            PlayerData.instance.playerInfo.energy = PlayerData.instance.playerInfo.energy - 3;
        }

        Notice.OnRefreshLocalData.Fire();
        

        if (mEnergyEffectObject == null)
        {
            mEnergyEffectObject = Instantiate(PrefabPool.instance.GetPrefabByKeyName("CommonUI/BattleFightEnergy")) as GameObject;
        }
        GameUtil.RefreshShader(mEnergyEffectObject);
        string AssembleName = "BattleEnergyDynamicLogic";
        object obj = null;
        mEnergyEffect = AssemblyManager.Instance.GetClassTypeByName(AssembleName);
        if (mEnergyEffect != null)
        {
            obj = mEnergyEffectObject.AddComponent(mEnergyEffect);
        }
        else
        {
            obj = mEnergyEffectObject.AddComponent(AssembleName);
        }
        if (obj == null)
        {
            obj = mEnergyEffectObject.GetComponent(AssembleName);
        }

        mEnergyEffect = obj.GetType();
        object[] para1 = new object[1];
        para1[0] = energy;
        mEnergyEffect.InvokeMember("Set", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, obj, para1);
        Dialog.ShowEffectWindow(mEnergyEffectObject, true, DialogFadeType.FromCenter);
    }
    /// <summary>
    /// 战斗力变化
    /// </summary>
    public void ShowFightingEffct()
    {
        // Uses the same TextEffectLogic on a different prefab, passing empty strings to Set and
        // skipping the outline and colour calls.
        GameObject effectObject = null;
        if (effectObject == null)
        {
            effectObject = Instantiate(PrefabPool.instance.GetPrefabByKeyName("CommonUI/FightingEffect")) as GameObject;
        }
        GameUtil.RefreshShader(effectObject);
        string AssembleName = "TextEffectLogic";
        object obj = null;
        mTextEffect = AssemblyManager.Instance.GetClassTypeByName(AssembleName);
        if (mTextEffect != null)
        {
            obj = effectObject.AddComponent(mTextEffect);
        }
        else
        {
            obj = effectObject.AddComponent(AssembleName);
        }
        if (obj == null)
        {
            obj = effectObject.GetComponent(AssembleName);
        }
        mTextEffect = obj.GetType();
        object[] para1 = new object[2];
        para1[0] = string.Empty;
        para1[1] = string.Empty;
        mTextEffect.InvokeMember("Set", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, obj, para1);
        Dialog.ShowEffectWindow(effectObject, true, DialogFadeType.FromCenter);
    }

    #endregion
}
