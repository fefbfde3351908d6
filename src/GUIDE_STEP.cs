/// <summary>
/// A guide step as set in the inspector; the numbers are the step ids of GuideCommon.
/// </summary>
public enum GUIDE_STEP
{
	NONE = 0,
}
