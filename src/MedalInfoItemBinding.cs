/*
 * Holds inspector references for a medal info entry's sub-items and its center-on-click component.
 */
using UnityEngine;

public class MedalInfoItemBinding : BindingParams
{
	[SerializeField]
	private GameObject[] InfoItems;
    [SerializeField]
    private UICenterOnClick Center;
}
