using UnityEngine;

/// <summary>
/// Put on the local player's tank: picks up the drop items the tank drives over and reports the
/// type of each one picked up.
/// </summary>
public class PlayerTankController : MonoBehaviour
{
    public delegate void MainPlayerPickupDropItem(uint itemType);
    public static event MainPlayerPickupDropItem OnMainPlayerPickupDropItem;

    /// <summary>
    /// Ground distance within which a drop item is picked up.
    /// </summary>
    public float pickupRange = 3f;

    private DropItemController mDropItems;

    void Update()
    {
        if (mDropItems == null)
        {
            mDropItems = FindObjectOfType<DropItemController>();
            if (mDropItems == null)
            {
                return;
            }
        }
        Vector3 pos = transform.position;
        // A copy, since picking an item up removes it from the list.
        foreach (DropItem item in mDropItems.DropItems.ToArray())
        {
            if (item == null || item.data == null || !item.gameObject.activeSelf)
            {
                continue;
            }
            Vector3 offset = item.transform.position - pos;
            offset.y = 0f;
            if (offset.sqrMagnitude <= pickupRange * pickupRange)
            {
                uint type = item.data.type;
                mDropItems.SyncPickItem(item.data.id);
                if (OnMainPlayerPickupDropItem != null)
                {
                    OnMainPlayerPickupDropItem(type);
                }
            }
        }
    }
}
