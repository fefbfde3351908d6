/*
 * Holds inspector references for the daily sign list: the item prefab, parent, table, scroll view
 * and helper, and the reset-time label.
 */
using UnityEngine;

public class DailySignBindingParams : BindingParams {

	[SerializeField]
	private GameObject prefab;
	[SerializeField]
	private GameObject Parent;
	[SerializeField]
	private UITable Table;

	[SerializeField]
	private UIScrollviewHelper Helper;
    [SerializeField]
    private UILabel TimeReset;
    [SerializeField]
    private UIScrollView ScrollView;
}
