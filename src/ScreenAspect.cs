/// <summary>
/// The screen aspect ratios AspectAdjust has positions for.
/// </summary>
public enum ScreenAspect {
	None,
	ASPECT_5_4,
	ASPECT_4_3,
	ASPECT_3_2,
	ASPECT_16_10,
	ASPECT_5_3,
	ASPECT_16_9
}
