/// <summary>
/// Keeps the widget of a full-screen container (Dialog's alert and message box layers) the size of
/// the screen in UI units, as UIAdjustSizeFitScreen does, on start and on every screen resize.
/// </summary>
public class UIWidgetAdapter : UIAdjustSizeFitScreen
{
}
