using UnityEngine;
using System.Collections.Generic;
using game_common.net_msg;

/// <summary>
/// Server area list of the login screen. The areas come from GameSceneManager in groups of
/// AreaShowNum; each becomes a button named after the area. Picking one selects it and returns to
/// the enter panel.
/// </summary>
public class AreaListController : MonoBehaviour
{
    [SerializeField]
    private UIGrid mGrid = null;

    private System.Action mShowEnterCallback;

    /// <summary>
    /// Area buttons with their group and index in the group.
    /// </summary>
    private Dictionary<GameObject, KeyValuePair<uint, int>> mItems = new Dictionary<GameObject, KeyValuePair<uint, int>>();

    public void SetShowEnterCallback(System.Action callback)
    {
        mShowEnterCallback = callback;
    }

    /// <summary>
    /// Rebuilds the list from every group of areas.
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
        foreach (GameObject item in mItems.Keys)
        {
            Destroy(item);
        }
        mItems.Clear();

        GameSceneManager sceneManager = GameSceneManager.instance;
        uint groups = (sceneManager.totalAreaCount + sceneManager.AreaShowNum - 1) / sceneManager.AreaShowNum;
        for (uint i = 0; i < groups; i++)
        {
            sceneManager.GetAreaInfo(i, OnAreaInfo);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void OnAreaInfo(uint index, MsgResponseAreaInfo info, uint areaCount)
    {
        // The reply can come after the login scene is gone.
        if (this == null || info == null)
        {
            return;
        }
        GameObject parent = mGrid != null ? mGrid.gameObject : gameObject;
        int i = 0;
        foreach (ClientAreaInfo area in info.info)
        {
            GameObject item = NGUITools.AddChild(parent);
            item.name = area.name;
            UILabel label = item.AddComponent<UILabel>();
            label.text = area.name;
            UIEventListener.Get(item).onClick = OnClickArea;
            mItems[item] = new KeyValuePair<uint, int>(index, i);
            i++;
        }
        if (mGrid != null)
        {
            mGrid.Reposition();
        }
    }

    private void OnClickArea(GameObject go)
    {
        KeyValuePair<uint, int> area;
        if (!mItems.TryGetValue(go, out area))
        {
            return;
        }
        if (GameSceneManager.instance.SetSelectedArea(area.Key, area.Value) && mShowEnterCallback != null)
        {
            mShowEnterCallback();
        }
    }
}
