// Written from its caller (ChangeLifeWindow): widget depths inside a window, counted from the window's own level ("+1" is depth 1).
public enum EModuleDepth
{
	Window = 0
}
