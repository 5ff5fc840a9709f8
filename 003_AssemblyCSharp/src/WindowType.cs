// Written from its callers (Popup.closeWindow and ButtonList.createWindow pass it as the action of a "menuOpen" ModuleParam): Main opens the window (ModuleParam.ACTION_OPEN), Normal is the plain toggle (ACTION_AUTO; Popup sends it with index -1, which closes).
public enum WindowType
{
	Normal = 0,
	Main = 1,
}
