/// <summary>
/// Enrollment states start at 1, so default(EnrollState), which is 0, matches no member.
/// </summary>
public enum EnrollState
{
	InMatching = 1,
	UnMatching,
	MatchedSuccess,
}
