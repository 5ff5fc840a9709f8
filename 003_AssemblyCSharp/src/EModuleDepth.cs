/// <summary>
/// Widget depths inside a window, counted from the window's own level ("+1" is depth 1).
/// </summary>
public enum EModuleDepth
{
	Window = 0
}
