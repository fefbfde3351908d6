using System.Collections;
using UnityEngine;

/// <summary>
/// Grid of GridItem rows made from one prototype row (mItemPrefab): SetData shows one row per
/// entry, reusing the rows it already has, hiding and clearing the rows it no longer needs, and
/// lays the shown rows out cellWidth by cellHeight, maxPerLine to a line (0: one column).
/// </summary>
public class CustomGrid : MonoBehaviour
{
	[SerializeField]
	private GameObject mItemPrefab;

	public float cellWidth = 200f;
	public float cellHeight = 100f;
	public int maxPerLine = 0;

	private BetterList<GridItem> mItems = new BetterList<GridItem>();
	private int mCount = 0;

	/// <summary>The rows in use, in order.</summary>
	public int Count
	{
		get { return mCount; }
	}

	public GridItem GetItem(int index)
	{
		return (index >= 0 && index < mCount) ? mItems[index] : null;
	}

	public void SetData(IList data)
	{
		int count = (data == null) ? 0 : data.Count;
		for (int i = 0; i < count; i++)
		{
			GridItem item = (i < mItems.size) ? mItems[i] : CreateItem(i);
			if (item == null)
			{
				count = i;
				break;
			}
			NGUITools.SetActive(item.cacheGameObject, true);
			item.SetData(data[i]);
		}
		for (int i = count; i < mItems.size; i++)
		{
			mItems[i].ClearData();
			NGUITools.SetActive(mItems[i].cacheGameObject, false);
		}
		mCount = count;
		Reposition();
	}

	public void Reposition()
	{
		for (int i = 0; i < mCount; i++)
		{
			int x = (maxPerLine > 0) ? i % maxPerLine : 0;
			int y = (maxPerLine > 0) ? i / maxPerLine : i;
			mItems[i].cacheTransform.localPosition = new Vector3(x * cellWidth, -y * cellHeight, 0f);
		}
	}

	private GridItem CreateItem(int index)
	{
		if (mItemPrefab == null)
		{
			return null;
		}
		GameObject go = NGUITools.AddChild(gameObject, mItemPrefab);
		go.name = mItemPrefab.name + index;
		GridItem item = go.GetComponent<GridItem>();
		if (item == null)
		{
			NGUITools.Destroy(go);
			return null;
		}
		item.Init();
		mItems.Add(item);
		return item;
	}
}
