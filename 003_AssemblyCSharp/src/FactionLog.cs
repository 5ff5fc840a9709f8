/*
 * Builds the log tab's widgets once, then asks the server for page 1 when the tab opens. Each
 * reply stores its page number and total page count, then replaces or extends the DragList's rows.
 * The DragList's auto-refresh callback uses those stored numbers to choose between requesting the
 * next page and showing the end-of-list alert. clean disposes the list and resets the init flag,
 * so the next init builds everything again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Faction log tab: one row per entry (time and text), paged by the server ("sFactionLog");
/// dragging past the end asks for the next page, which is appended.
/// </summary>
public class FactionLog : FactionBasePanel
{
	private DragList dragList;
	private UISprite allBg;
	private UISprite titleBg;
	private UILabel titleLabel;
	/// <summary>
	/// Both counters start at 1, so dragging to the end before any reply shows the alert instead of
	/// sending a request.
	/// </summary>
	private int currentPage = 1;
	private int totalPages = 1;

	private void initUI()
	{
		// clean sets this flag back to false, which is what lets a later init rebuild the widgets.
		if (isInitOver) return;
		isInitOver = true;
		allBg = UICreate.createUISprite(gameObject, "defaultBaseboard6", 329, -240, null, null, 0);
		allBg.SetDimensions(659, 377);
		allBg.depth = NGUITools.CalculateNextDepth(gameObject);
		titleBg = UICreate.createUISprite(gameObject, "titleBg2", 327, -31f, null, null, 0);
		titleBg.SetDimensions(633, 36);
		titleBg.depth = NGUITools.CalculateNextDepth(gameObject) + 1;
		titleLabel = UICreate.createLabel(gameObject, getTitle(), 72, -33, 100, 30, 20);
		titleLabel.depth = NGUITools.CalculateNextDepth(gameObject);
		titleLabel.effectStyle = UILabel.Effect.None;
		dragList = new DragList(gameObject, new Vector4(210, -162, 659, 380), DragList.Horizontal, "dragList");
		dragList.setCell<FactionLogItem>(40, 619, 1, 1, 215);
		dragList.setLocation(114, -82, -1);
		dragList.setBarLocation(642, -232, -1);
		dragList.setAutoRefreshPos(195, -375);
		dragList.isNeedToLoadNextData = true;
		dragList.autoRefreshNextPageCallBack = nextPage;
		dragList.depth = FactionUtil.dragListDepth + 1;
	}

	private void nextPage()
	{
		// With pageNow 2 and totalPages 3 this sends a request for page 3; with pageNow 3 it shows
		// the alert.
		if (currentPage >= totalPages)
			OperateAlert.getInstance().show(LanUtil.getValue(104842));
		else
			AppFacade.getInstance().SendNotification("sFactionLog", currentPage + 1);
	}

	/// <summary>Page 1 replaces the rows, later pages are appended.</summary>
	public void setData(Hashtable result)
	{
		if (dragList == null || result == null) return;
		// These are unboxing casts, so the reply must hold boxed int values; a boxed long would
		// throw InvalidCastException.
		currentPage = (int)result["pageNow"];
		totalPages = (int)result["totalPages"];
		List<object> list = result["list"] as List<object>;
		// Page numbers 0 and 1 both replace the rows.
		if (currentPage <= 1)
			dragList.setListData(list);
		else
			dragList.addNewData(list);
		dragList.refresh();
	}

	public override void init()
	{
		initUI();
		AppFacade.getInstance().SendNotification("sFactionLog", 1);
		AppFacade.getInstance().SendNotification("rHideFactionMenu");
	}

	public override string getTitle()
	{
		// The faction tabs' titles run 100624 (hall) to 100628 (audit) in tab order; the log is third.
		return LanUtil.getValue("100626");
	}

	public override string getEnglishTitle()
	{
		return "FactionLog";
	}

	public override void clean()
	{
		// The list is nulled here, so a reply that arrives after clean stops at setData's null
		// check.
		if (dragList != null)
		{
			dragList.dispose();
			dragList = null;
		}
		UIPool.retrunUISprite(allBg);
		UIPool.retrunUISprite(titleBg);
		UIPool.retrunUILabel(titleLabel);
		isInitOver = false;
	}
}

/// <summary>One log row: the entry's time and text.</summary>
public class FactionLogItem : DragListCell
{
	private UILabel timeLabel;
	private UILabel contentLabel;

	protected override void createChildren()
	{
		base.createChildren();
		if (timeLabel == null)
		{
			timeLabel = UICreate.createBlackLabel(gameObject, "", -90, -2, 160, 30, 18);
			contentLabel = UICreate.createBlackLabel(gameObject, "", 80, -2, 440, 30, 18);
		}
	}

	protected override void setData(object v)
	{
		Hashtable data = v as Hashtable;
		if (data == null) return;
		// Convert.ToInt64 accepts any numeric boxed type for the time.
		timeLabel.text = TimeTransform.transSeconds9(System.Convert.ToInt64(data["time"]));
		contentLabel.text = data["content"] as string;
	}

	public override void clean()
	{
		UIPool.retrunUILabel(timeLabel);
		UIPool.retrunUILabel(contentLabel);
	}
}
