/// <summary>
/// Login fields held as a value type, six strings and the platformtype int; every assignment copies
/// all the fields.
/// </summary>
public struct LoginParam
{
	public string username;
	public string suid;
	public string timestamp;
	public string verifyToken;
	public string signStr;
	public string targetServerId;
	public int platformtype;
}
