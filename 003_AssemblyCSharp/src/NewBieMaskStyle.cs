// Written from its callers: shape types NewBieUtil.ShowGuiding passes to NewBieWindow (0 circle, 1 rectangle; any other leaves no mask).
/// <summary>Guide masks drawn as a ring around the target.</summary>
public class NewBieMaskStyle
{
	public const int RingWhite = 0;
}

/// <summary>Guide on a list cell with the arrow at its right: a rectangular mask.</summary>
public class ArrowLocation
{
	public const int RIGHT = 1;
}
