using UnityEngine;

/// <summary>
/// One cell of the garage list. It holds a Tank, Garage, GarageSuper or Coat, shows its icon and
/// a selection mark, and is centred in the list when selected.
/// </summary>
public class TankItem : MonoBehaviour
{
    [SerializeField]
    private UISprite Icon = null;
    [SerializeField]
    private GameObject Selected = null;

    /// <summary>
    /// Key of the cell in its list: the tank type in the tank list, the position in the others.
    /// </summary>
    [HideInInspector]
    public int mIndex;

    private BaseObject mData;
    private UICenterOnClick mCenter;
    private bool bSelected = false;

    public void Set(BaseObject data, int index)
    {
        mData = data;
        mIndex = index;
        if (Icon == null)
        {
            return;
        }
        Coat coat = data as Coat;
        if (coat != null)
        {
            Icon.atlas = coat.Atlas;
            Icon.spriteName = "Icon/Coat_" + coat.Type;
            return;
        }
        int tankType = 0;
        if (data is Tank)
        {
            tankType = (data as Tank).TankType;
        }
        else if (data is Garage)
        {
            tankType = (data as Garage).Type;
        }
        else if (data is GarageSuper)
        {
            tankType = (data as GarageSuper).Type;
        }
        Icon.atlas = ProtypePool.instance.GetAtlas(ProtypePool.AtlasType.IconAtlas);
        Icon.spriteName = "Icon/Tank_" + tankType;
    }

    public BaseObject Get()
    {
        return mData;
    }

    public bool IsSelected
    {
        get { return bSelected; }
        set
        {
            bSelected = value;
            NGUITools.SetActive(Selected, bSelected);
        }
    }

    /// <summary>
    /// Centres the cell in its scroll view; the list selects the cell that comes to the centre.
    /// </summary>
    public void OnSelected()
    {
        if (mCenter == null)
        {
            mCenter = gameObject.AddMissingComponent<UICenterOnClick>();
        }
        mCenter.OnClick();
    }
}
