/// <summary>
/// One entry of a common award: Item is the award kind (CommonAwardType), Num the amount and Id
/// the config id for coats, signs, tanks and items.
/// </summary>
public class AwardItem
{
	public int Item;
	public int Num;
	public int Id;
}
