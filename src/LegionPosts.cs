/// <summary>
/// Posts with gapped values: Head is 100, Deputy 99, Elite 2, and Common 0, the default.
/// </summary>
public enum LegionPosts
{
	Head = 100,
	Deputy = 99,
	Elite = 2,
	Common = 0,
}
