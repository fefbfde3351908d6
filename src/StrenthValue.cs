/// <summary>
/// One strengthen effect of a part, written "type:value" in the part tables (several separated by
/// ';').
/// </summary>
public class StrenthValue
{
	public int Type;
	public float Value;

	/// <summary>
	/// Empty pieces are skipped; a piece without ':' is a value of type 0.
	/// </summary>
	public static StrenthValue[] Parse(string[] values)
	{
		BetterList<StrenthValue> list = new BetterList<StrenthValue>();
		foreach (string value in values)
		{
			if (string.IsNullOrEmpty(value) || value.Trim().Length == 0)
			{
				continue;
			}
			StrenthValue item = new StrenthValue();
			string[] pair = value.Split(':');
			if (pair.Length > 1)
			{
				item.Type = int.Parse(pair[0]);
				item.Value = float.Parse(pair[1], System.Globalization.CultureInfo.InvariantCulture);
			}
			else
			{
				item.Value = float.Parse(pair[0], System.Globalization.CultureInfo.InvariantCulture);
			}
			list.Add(item);
		}
		return list.ToArray();
	}
}
