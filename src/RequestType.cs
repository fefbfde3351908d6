/// <summary>
/// Request kinds start at 1: Text is 1 and Bundle is 2.
/// </summary>
public enum RequestType
{
	Text = 1,
	Bundle,
}
