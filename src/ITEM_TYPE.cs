/// <summary>
/// Award kind of a bag item in Dialog.ShowCommonAward lists: shown by its ConsumeItemConfig entry.
/// </summary>
public enum ITEM_TYPE
{
	NAME = CommonAwardType.Materials,
}
