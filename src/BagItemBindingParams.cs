/*
 * Holds inspector references for one bag slot: its selection highlight, icon, count label, border
 * and effect objects.
 */
using UnityEngine;

public class BagItemBindingParams : BindingParams 
{
    [SerializeField]
    private GameObject SelectLight;
    [SerializeField]
    private UISprite ItemIcon;
    [SerializeField]
    private UILabel ItemNum;
    [SerializeField]
    private GameObject Border;
    [SerializeField]
    private GameObject Effect;
}
