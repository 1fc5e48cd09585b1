/// <summary>
/// Corner of the screen an in-house ad banner is placed in, per scene or event
/// (InHouseAdDisplaySettings).
/// </summary>
public enum BannerAnchor
{
	BottomLeft
}
