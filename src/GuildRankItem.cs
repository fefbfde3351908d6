/*
 * Drives one guild ranking grid row by attaching a component named "GuidRankItemDynamic" at run
 * time. Each row's GuildSummary is forwarded to that component's public Set method through
 * reflection. Init runs from Start or the first SetData, whichever comes first. The stored summary
 * supplies the guild name when the row is clicked.
 */
using System;
using System.Reflection;
using UnityEngine;
public class GuildRankItem : GridItem
{
    private game_common.net_msg.GuildSummary mData;
    private object mRankControl;
    private Type mTypeLogic;
    private GameObject mCacheObje;
    private AssemblyManager assemblyMrg;
    /// <summary>
    /// Clicks are ignored until SetData has stored a summary.
    /// </summary>
    public void OnClickItem()
    {
        if (this.mData == null)
        {
            return;
        }
        LegionDetailLogicControl.onClickLegionRankItem(this.mData.name);
        AudioManager.instance.Play("checkboxf", false);
    }
    public override void SetData(object data)
    {
        if (this.mRankControl == null)
        {
            this.Init();
        }
        if (data != null && this.mTypeLogic != null)
        {
            // Data must be a GuildSummary; any other type makes the cast throw before Set is
            // called.
            this.mData = (game_common.net_msg.GuildSummary)data;
            object[] parameters = new object[]
            {
                data
            };
            this.mTypeLogic.InvokeMember("Set", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod, null, this.mRankControl, parameters);
        }
    }
    public override void ClearData()
    {
        if (this.mRankControl != null)
        {
            // A one-element array holding null makes Set receive null, which is how the row is
            // cleared.
            object[] parameters = new object[1];
            this.mTypeLogic.InvokeMember("Set", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod, null, this.mRankControl, parameters);
        }
    }
    private void Init()
    {
        this.assemblyMrg = AssemblyManager.Instance;
        this.mCacheObje = base.gameObject;
        string text = "GuidRankItemDynamic";
        // The type is looked up by name through AssemblyManager; if that fails, AddComponent by
        // string and then GetComponent are tried. Later calls use the runtime type of whichever
        // instance was found.
        this.mTypeLogic = this.assemblyMrg.GetClassTypeByName(text);

        if (this.mTypeLogic != null)
        {
            this.mRankControl = this.mCacheObje.AddComponent(this.mTypeLogic);
        }
        else
        {
            this.mRankControl = this.mCacheObje.AddComponent(text);
        }
        if (this.mRankControl == null)
        {
            this.mRankControl = this.mCacheObje.GetComponent(text);
        }
        this.mTypeLogic = this.mRankControl.GetType();
    }
    private void Start()
    {
        if (this.mRankControl == null)
        {
            this.Init();
        }
    }
}
