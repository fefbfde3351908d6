/// <summary>
/// Dialog fade kinds: None is 0, then four From directions, FromCenter, and four To directions.
/// </summary>
public enum DialogFadeType
{
	None,
	FromRight,
	FromLeft,
	FromUp,
	FromDown,
	FromCenter,
	ToUp,
	ToDown,
	ToLeft,
	ToRight,
}
