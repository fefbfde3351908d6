/*
 * Holds inspector-assigned references for a scrolling detail list: item prefab, parent, table and
 * scroll view.
 */
using UnityEngine;

public class ShopDetalBindingParams : BindingParams
{
    [SerializeField]
    private GameObject prefabItem;
    [SerializeField]
    private GameObject mParent;
    [SerializeField]
    private UITable mTable;
    [SerializeField]
    private UIScrollviewHelper mHelper;
    [SerializeField]
    private UIScrollView ScrollView;
}
