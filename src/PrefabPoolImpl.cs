/*
 * Finds prefabs and audio clips by resource path, loading each through Resources on its first
 * request and caching it in a dictionary that is created on first use.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The prefab pool the game adds by name: a key ("CommonUI/Waiting") is loaded once through
/// Resources and kept; a key with no asset gives the blank placeholder Resources hands back.
/// </summary>
public class PrefabPoolImpl : PrefabPool
{
    public override GameObject GetPrefabByKeyName(string keyPath)
    {
        if (string.IsNullOrEmpty(keyPath))
        {
            return null;
        }
        if (mPrefabDic == null)
        {
            mPrefabDic = new Dictionary<string, GameObject>();
        }
        GameObject prefab;
        // A cached entry is reused only while it still counts as a live object; an asset destroyed
        // since it was cached compares equal to null, so it is loaded again.
        if (mPrefabDic.TryGetValue(keyPath, out prefab) && prefab != null)
        {
            return prefab;
        }
        prefab = Resources.Load(keyPath, typeof(GameObject)) as GameObject;
        // Only assets that loaded are cached, so a path with no asset goes back to Resources on
        // every call.
        if (prefab != null)
        {
            SavePrefab(keyPath, prefab);
        }
        return prefab;
    }

    public override AudioClip GetAudioClipPrefabByKeyName(string keyPath)
    {
        if (string.IsNullOrEmpty(keyPath))
        {
            return null;
        }
        if (mPrefab_Audio_Clip == null)
        {
            mPrefab_Audio_Clip = new Dictionary<string, AudioClip>();
        }
        AudioClip clip;
        if (mPrefab_Audio_Clip.TryGetValue(keyPath, out clip) && clip != null)
        {
            return clip;
        }
        clip = Resources.Load(keyPath, typeof(AudioClip)) as AudioClip;
        if (clip != null)
        {
            SaveAudioPrefab(keyPath, clip);
        }
        return clip;
    }

    protected override void SaveAudioPrefab(string keyPath, AudioClip prefab)
    {
        // The indexer replaces any old entry, which the reload of a destroyed asset depends on.
        mPrefab_Audio_Clip[keyPath] = prefab;
    }

    protected override void SavePrefab(string keyPath, GameObject prefab)
    {
        mPrefabDic[keyPath] = prefab;
    }
}
