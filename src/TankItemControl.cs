/*
 * Keeps a list of pooled TankItem rows under a child UIGrid. It grows or shrinks the list to a
 * requested count, names the rows in order and asks the grid to lay them out. Because new rows are
 * spawned at the origin, Update keeps checking whether two or more still sit at x zero, and
 * repositions the grid until they no longer do. The lookup methods search a snapshot array of the
 * rows, by index or by the kind and type of object each row holds.
 */
using UnityEngine;
using System.Collections.Generic;

public class TankItemControl : MonoBehaviour {
    List<TankItem> mTankItemList;
    GameObject mParent;
    UIGrid mItemGrid;
    /// <summary>
    /// Seconds accumulated in Update; checks start once this passes one second.
    /// </summary>
    float dTimeStamp = 0f;
    bool bNeedCheck = true;

    void Awake()
    {
        mTankItemList = new List<TankItem>();
        mItemGrid = GetComponentInChildren<UIGrid>();
        if (mItemGrid)
        {
            mParent = mItemGrid.gameObject;
        }
    }

    void Update()
    {
        dTimeStamp += Time.deltaTime;
        // Past one second, only the current frame's delta is subtracted. For example, 1.02 minus
        // 0.02 gives 1.0, and the next frame's 0.02 lifts it to 1.02 again. The check therefore
        // runs on each later frame while bNeedCheck holds.
        if (dTimeStamp > 1f)
        {
            dTimeStamp -= Time.deltaTime;
            if (bNeedCheck)
            {
                CheckPosition();
            }
        }
    }

    /// <summary>
    /// 检查位置
    /// </summary>
    private void CheckPosition()
    {
        if (mTankItemList == null)
        {
            mTankItemList = new List<TankItem>();
        }
        bool bReposition = false;
        TankItem item = null;
        int total = 0;
        for (int i = 0; i < mTankItemList.Count; i++)
        {
            item = mTankItemList[i];
            if (item == null)
            {
                continue;
            }
            if (item.transform.localPosition.x == 0f)
            {
                total++;
            }
            // Two rows at x zero mean the grid has not spread them out yet; a single row there can
            // be the one laid out at the origin.
            if (total >= 2)
            {
                bReposition = true;
                break;
            }
        }
        if (bReposition)
        {
            Reposition();
        }
        else
        {
            // Checking stops until the next LayoutTankItem sets the flag again.
            bNeedCheck = false;
        }
    }

    /// <summary>
    /// 布局Item
    /// </summary>
    /// <param name="size"></param>
    public void LayoutTankItem(int size)
    {
        if (mTankItemList == null)
        {
            mTankItemList = new List<TankItem>();
        }
        int cur_size = mTankItemList.Count;
        if(cur_size < size)
        {
            // Growing spawns only the missing rows, each reset to the origin under the grid.
            int add_num = size - cur_size;
            for (int i = 0; i < add_num; i++)
            {
                GameObject item_obj = ProtypePool.instance.SpawnObject(ProtypePool.ProtypeType.TankItem);
                item_obj.transform.parent = mParent.transform;
                item_obj.transform.localScale = Vector3.one;
                item_obj.transform.localPosition = Vector3.zero;
                item_obj.transform.localRotation = Quaternion.identity;
                NGUITools.SetActive(item_obj,true);
                mTankItemList.Add(item_obj.GetComponent<TankItem>());
            }
        }
        else if(cur_size > size)
        {
            int remove_num = cur_size - size;
            for (int i = 0; i < remove_num; i++)
            {
                // Shrinking removes rows from the front. With 5 rows and size 3, the first two are
                // despawned and the remaining three are renamed 01 to 03.
                TankItem item = mTankItemList[0];
                mTankItemList.Remove(item);
                ProtypePool.instance.DespawnObject(item.gameObject,ProtypePool.ProtypeType.TankItem);
            }
        }
        RefreshName();
        Reposition();
        // Rows may still overlap after this reposition, so the periodic check is turned back on.
        bNeedCheck = true;
    }

    /// <summary>
    /// 布局Item
    /// </summary>
    public void Reposition()
    {
        // Relies on the UIGrid found in Awake.
        mItemGrid.Reposition();
    }

    /// <summary>
    /// 刷新名字
    /// </summary>
    protected void RefreshName()
    {
        if (mTankItemList == null)
        {
            mTankItemList = new List<TankItem>();
        }
        int size = mTankItemList.Count;
        string item_name = string.Empty;
        TankItem item = null;
        for (int i = 0; i < size; i++)
        {
            item = mTankItemList[i];
            // Numbers are padded to two digits, so names sort in index order up to 99: i 0 gives
            // TankItem01 and i 9 gives TankItem10.
            item_name = ((i + 1) >= 10) ? (i + 1).ToString() : ("0" + (i + 1).ToString());
            if (item != null)
            {
                item.gameObject.name = "TankItem" + item_name;
            }
        }
    }

    /// <summary>
    /// 销毁Item
    /// </summary>
    public void DestroyTankItem()
    {
        if (mTankItemList == null)
        {
            mTankItemList = new List<TankItem>();
        }
        int remove_num = mTankItemList.Count;
        for (int i = 0; i < remove_num; i++)
        {
            // Always takes index 0, so every row is despawned whatever the order.
            TankItem item = mTankItemList[0];
            mTankItemList.Remove(item);
            ProtypePool.instance.DespawnObject(item.gameObject, ProtypePool.ProtypeType.TankItem);
        }
    }

    /// <summary>
    /// Item大小
    /// </summary>
    public int Size
    {
        get
        {
            if (mTankItemList == null)
            {
                return 0;
            }
            return mTankItemList.Count;
        }
    }

    /// <summary>
    /// Item列表
    /// </summary>
    public TankItem[] TankItemList
    {
        get
        {
            if (mTankItemList == null)
            {
                mTankItemList = new List<TankItem>();
            }
            // Returns a new array on each read; changing that array does not change the list.
            return mTankItemList.ToArray();
        }
    }

    /// <summary>
    /// 通过索引获取TankItem
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public TankItem TankItemByIndex(int index)
    {
        TankItem[] list = TankItemList;
        foreach (TankItem Item in list)
        {
            if (Item == null)
            {
                continue;
            }
            // Matches on the row's own mIndex field, not on its position in the list.
            if (Item.mIndex == index)
            {
                return Item;
            }
        }
        return null;
    }

    public TankItem TankItemByType(int type)
    {
        TankItem tankItem = null;
        foreach (TankItem Item in TankItemList)
        {
            if (Item == null)
            {
                continue;
            }
            // Each row is tested first as a Garage by Type, then as a Tank by TankType. The first
            // row that matches either way is returned, or null if none does.
            Garage garage = Item.Get() as Garage;
            if (garage != null && garage.Type == type)
            {
                tankItem = Item;
                break;
            }
            Tank tank = Item.Get() as Tank;
            if (tank != null && tank.TankType == type)
            {
                tankItem = Item;
                break;
            }
        }
        return tankItem;
    }

    public TankItem TankItemBySuperType(int type)
    {
        TankItem tankItem = null;
        foreach (TankItem Item in TankItemList)
        {
            if(Item == null)
            {
                continue;
            }
            GarageSuper garage = Item.Get() as GarageSuper;
            if (garage != null && garage.Type == type)
            {
                tankItem = Item;
                break;
            }
        }
        return tankItem;
    }

    public TankItem TankItemByCoatType(int type)
    {
        TankItem tankItem = null;
        foreach (TankItem Item in TankItemList)
        {
            if (Item == null)
            {
                continue;
            }
            Coat coat = Item.Get() as Coat;
            if (coat != null && coat.Type == type)
            {
                tankItem = Item;
                break;
            }
        }
        return tankItem;
    }
}
