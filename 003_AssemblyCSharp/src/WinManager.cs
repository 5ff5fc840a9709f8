using AssemblyCSharp;

/// <summary>Opens the alert an OperateAlertVO describes.</summary>
public class WinManager
{
	private static WinManager instance;

	public static WinManager getInstance()
	{
		if (instance == null)
			instance = new WinManager();
		return instance;
	}

	/// <summary>Shows the text of vo's language id in MyAlert; OK runs okHandler.</summary>
	public void openWin(OperateAlertVO vo)
	{
		MyAlert.getInstance().showWindow(LanUtil.getValue(vo.id), vo.okHandler == null ? null : new MyAlert.ConfirmCallback(vo.okHandler));
	}
}

/// <summary>An alert: its text (language id), the OK button's text and what OK does.</summary>
public class OperateAlertVO
{
	public int id;
	public string okLabel;
	public VoidCallback okHandler;

	public OperateAlertVO(int id)
	{
		this.id = id;
	}
}

/// <summary>Notification names (NotiConst's).</summary>
public class GameCommand
{
	public const string MENU_OPEN = NotiConst.MENU_OPEN;
}

/// <summary>Module names of menuOpen requests.</summary>
public class ModuleName
{
	/// <summary>The alchemy panel; no window registers this name in ModuleConfig.</summary>
	public const string LIANJIN_PANEL = "lianjin";
}
