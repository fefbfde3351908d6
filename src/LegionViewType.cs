/// <summary>
/// Legion view kinds, where None is 0 and the default and four view kinds follow as 1 to 4.
/// </summary>
public enum LegionViewType
{
	None,
	OperatorView,
	SearcheView,
	CreatorView,
	GuildView,
}
