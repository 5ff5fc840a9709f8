using AssemblyCSharp;
using UnityEngine;

/// <summary>
/// Opens two windows side by side (a shop or the mail pane beside the bag view, the worn item
/// beside the item detail): both open, then slide apart so the first sits left of the second.
/// </summary>
public class ShowWin
{
	private static ShowWin instance;
	private string leftName;

	public static ShowWin getInstance()
	{
		if (instance == null)
			instance = new ShowWin();
		return instance;
	}

	/// <summary>
	/// rightType is the bag view's window type (what its cells offer: 5 selling, 11 mailing ...).
	/// </summary>
	public void showCoexistWins(string left, string right, int rightType, object param = null)
	{
		Popup shown = ModuleConfig.getInstance().getModule(left, false);
		open(left);
		// A left window opened now (a shop) numbers its own bag's pages on PackUtil's shared packListIndex, one a
		// frame after its Start and its container's; a bag view started in those frames would number its pages
		// after them, and only pages numbered up to initPageIndex are built: not its first. So the bag view opens
		// once they are numbered.
		if (shown != null && shown.isShow)
			openRight(left, right, rightType);
		else
			FrameTimerManager.getInstance("default").add(PackListContainer.maxPage + 2, 1, delegate { openRight(left, right, rightType); });
	}

	private void openRight(string left, string right, int rightType)
	{
		open(right);
		PackViewWindow packView = ModuleConfig.getInstance().getModule(right, false) as PackViewWindow;
		if (packView != null)
			packView.setWindowType(rightType);
		placeLater(left, right);
	}

	/// <summary>
	/// The compare window shows the worn item against the clicked one; the detail shows the
	/// clicked one.
	/// </summary>
	public void showCoexistWins(string left, string right, ToolVO wornVo, ItemDetailData detail)
	{
		open(left);
		open(right);
		CompareWindow compare = ModuleConfig.getInstance().getModule(left, false) as CompareWindow;
		if (compare != null)
			compare.setData(wornVo, detail.vo);
		ItemDetailWindow itemDetail = ModuleConfig.getInstance().getModule(right, false) as ItemDetailWindow;
		if (itemDetail != null)
			itemDetail.setData(detail.type, detail.vo);
		placeLater(left, right);
	}

	/// <summary>
	/// Slides the left window back to the middle once the right one has closed.
	/// </summary>
	public void resetTween()
	{
		if (string.IsNullOrEmpty(leftName))
			return;
		Popup left = ModuleConfig.getInstance().getModule(leftName, false);
		leftName = null;
		if (left != null && left.isShow && left.getParent() != null)
			TweenPosition.Begin(left.getParent().gameObject, MainWinUtil.showWinTime, new Vector3(0, 0, left.z));
	}

	private void open(string name)
	{
		AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam(name, 0, ModuleParam.ACTION_OPEN));
	}

	/// <summary>
	/// Placed after the windows have laid themselves out (Popup sets its panel's z two frames
	/// after show).
	/// </summary>
	private void placeLater(string left, string right)
	{
		leftName = left;
		FrameTimerManager.getInstance("default").add(3, 1, delegate { place(left, right); });
	}

	private void place(string left, string right)
	{
		Popup l = ModuleConfig.getInstance().getModule(left, false);
		Popup r = ModuleConfig.getInstance().getModule(right, false);
		if (l == null || r == null || l.getParent() == null || r.getParent() == null)
			return;
		float scale = Popup.Scale;
		TweenPosition.Begin(l.getParent().gameObject, MainWinUtil.showWinTime, new Vector3(-r.w * scale / 2f, 0, l.z));
		TweenPosition.Begin(r.getParent().gameObject, MainWinUtil.showWinTime, new Vector3(l.w * scale / 2f, 0, r.z));
	}
}
