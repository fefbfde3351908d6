using System.Collections;
using UnityEngine;

/// <summary>
/// The bundle manager the game adds by name. OnInit loads the bundles the start needs (the config
/// tables, the interface sounds) one after another, raising OnLoadBundleStart with the bundle name,
/// OnLoadBundleProgress with the share done and OnLoadBundleComplete at the end. A bundle that is
/// neither downloaded nor packed in the program is made from the same assets under Resources
/// (XML/ for the config tables, Sounds/ for the sounds).
/// </summary>
public class WWWManagerImpl : WWWManager
{
    /// <summary>Bundle name, Resources folder its assets also ship in, asset type.</summary>
    static readonly string[][] START_BUNDLES = new string[][]
    {
        new string[] { GameUtil.CONFIG_BUNDLE, "XML" },
        new string[] { GameUtil.SOUND_UI_ASSET, "Sounds" },
        // the activity views (CommonActivityLoader): their prefabs
        new string[] { "activitybase", "Activity" },
        new string[] { "activity1", "Activity" },
    };

    bool mLoading = false;

    public override void OnInit()
    {
        if (mLoading)
        {
            return;
        }
        mLoading = true;
        StartCoroutine(LoadStartBundles());
    }

    IEnumerator LoadStartBundles()
    {
        for (int i = 0; i < START_BUNDLES.Length; i++)
        {
            string name = START_BUNDLES[i][0];
            if (OnLoadBundleStart != null)
            {
                OnLoadBundleStart(name);
            }
            if (GetAssetBundle(name) == null)
            {
                yield return StartCoroutine(LoadAssetBundle(name, null));
                if (GetAssetBundle(name) == null)
                {
                    SetAssetBundle(name, MakeBundleFromResources(name, START_BUNDLES[i][1]));
                }
            }
            if (OnLoadBundleProgress != null)
            {
                OnLoadBundleProgress((float)(i + 1) / START_BUNDLES.Length);
            }
        }
        IsLoadConfig = true;
        mLoading = false;
        if (OnLoadBundleComplete != null)
        {
            OnLoadBundleComplete();
        }
    }

    static AssetBundle MakeBundleFromResources(string name, string folder)
    {
        System.Type type = name == GameUtil.SOUND_UI_ASSET ? typeof(AudioClip) : typeof(Object);
        return AssetBundle.CreateFromAssets(name, Resources.LoadAll(folder, type));
    }

    /// <summary>
    /// Keys are bundle names; "x.assetbundle" (how AudioManager asks for the sounds) is the bundle x.
    /// </summary>
    static string Key(string assetname)
    {
        if (assetname != null && assetname.EndsWith(GameUtil.AssetBundleExt2))
        {
            return assetname.Substring(0, assetname.Length - GameUtil.AssetBundleExt2.Length);
        }
        return assetname;
    }

    public override void SetAssetBundle(string assetname, AssetBundle asset)
    {
        mAssetBundleDic[Key(assetname)] = asset;
    }

    public override AssetBundle GetAssetBundle(string assetname)
    {
        AssetBundle bundle;
        if (assetname != null && mAssetBundleDic.TryGetValue(Key(assetname), out bundle))
        {
            return bundle;
        }
        return null;
    }
}
