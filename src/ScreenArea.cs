/// <summary>
/// Part of the screen a touch input answers to (OzJoystick.CheckPosition), split at the halves.
/// </summary>
public enum ScreenArea
{
	FullScreen,
	Left,
	Right,
	Top,
	Bottom,
	TopLeft,
	TopRight,
	BottomLeft,
	BottomRight,
}
