/// <summary>
/// Shop tab passed to Notice.OnShowShopView; DICE is the third tab (ShopType.RMB).
/// </summary>
public class ShopPanel
{
	public enum SHOPTYPE
	{
		DICE = ShopType.RMB,
	}
}
