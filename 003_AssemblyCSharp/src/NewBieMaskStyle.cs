/// <summary>
/// Mask shape 0 of NewBieUtil.ShowGuiding (0 circle, 1 rectangle, any other no mask): guide masks
/// drawn as a ring around the target.
/// </summary>
public class NewBieMaskStyle
{
	public const int RingWhite = 0;
}

/// <summary>Guide on a list cell with the arrow at its right: a rectangular mask.</summary>
public class ArrowLocation
{
	public const int RIGHT = 1;
}
