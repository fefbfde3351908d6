/// <summary>
/// Sub-views of the legion welfare page, sent with Notice.OnUpdateSubview once the legion screen
/// is shown.
/// </summary>
public enum WelfareSub
{
	ExchangeSub = 1,
}
