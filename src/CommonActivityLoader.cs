/*
 * Loads the activity asset bundles in a coroutine and reports each loaded prefab to a single
 * callback, the base bundle first and then the numbered ones. IsLoadComplete marks a finished
 * pass.
 */
using UnityEngine;
using System.Collections;
using System;

public class CommonActivityLoader : MonoBehaviour
{
    public delegate void onLoadComplete(string activity,UnityEngine.Object data);

    protected onLoadComplete OnLoadAssetComplete;

    [HideInInspector]
    public bool IsLoadComplete;

    public void LoadAssetBundle(onLoadComplete complete, int activity=0)
    {
        OnLoadAssetComplete = complete;
        // On an inactive object no coroutine starts, so IsLoadComplete stays false and nothing is
        // reported.
        if (NGUITools.GetActive(gameObject))
        {
            StartCoroutine(StartLoad(activity));
        }
    }

    private IEnumerator StartLoad(int activity)
    {   
        yield return new WaitForEndOfFrame();
        AssetBundle bundle = WWWManager.Instance.GetAssetBundle("activitybase");
        if (bundle==null)
        {
            // A missing base bundle ends the load without reporting anything or setting
            // IsLoadComplete.
            yield break;
        }

        UnityEngine.Object obj = bundle.Load("ActivityBase_prefab", typeof(GameObject));
        if (OnLoadAssetComplete != null)
        {
             OnLoadAssetComplete("activitybase",obj);
        }

        string abName=string.Empty;

        // For activity = 3 this loads activity1 to activity3 with prefabs Activity1_prefab to
        // Activity3_prefab; missing bundles are skipped without a callback.
        for (int i=0;i<activity;i++)
        {
            abName = "activity"+ (i + 1);
            bundle = WWWManager.Instance.GetAssetBundle(abName);
            if (bundle == null)
            {
                continue;
            }
            obj = bundle.Load(string.Format("Activity{0}_prefab",(i+1)), typeof(GameObject));
            if (OnLoadAssetComplete != null)
            {
                OnLoadAssetComplete(abName,obj);
            }

        }

        IsLoadComplete = true;
    }
}
