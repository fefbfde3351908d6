/// <summary>
/// Shop kinds by currency: Coin is 1, Gold 2 and RMB 3.
/// </summary>
public enum ShopType
{
	Coin = 1,
	Gold,
	RMB,
}
