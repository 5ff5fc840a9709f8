/// <summary>
/// Action of a "menuOpen" ModuleParam as Popup.closeWindow and ButtonList.createWindow pass it:
/// Main opens the window (ModuleParam.ACTION_OPEN), Normal is the plain toggle (ACTION_AUTO; Popup
/// sends it with index -1 to close).
/// </summary>
public enum WindowType
{
	Normal = 0,
	Main = 1,
}
