/*
 * Shows a faction's members in a drag list that loads one page at a time from the server. init
 * builds the widgets once and sends "sMemberManager" for page 1. The reply comes back through
 * setData as a Hashtable with "list", "pageNow" and "totalPages". Page 1 replaces the list and
 * later pages are appended. When the list is dragged to its end, callBack asks for the next page,
 * or shows an alert once all pages are loaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//**成员管理
public class MemberManagerPanel : AssemblyCSharp.FactionBasePanel
{
	private int currentPage = 1;
	public AssemblyCSharp.DragList dragList;
	private int totalPages;
	private UILabel titleLabel;
	private UISprite titleBg;
	private UISprite allBg;

	protected override void createChildren()
	{
		base.createChildren();
	}
	
	private void initUI()
	{
		// isInitOver is inherited; the guard stops a second init from building the widgets again.
		if(isInitOver) return;
		isInitOver = true;

		titleBg =UICreate.createUISprite(this.gameObject,"titleBg2",327f,-31f );
		titleBg.SetDimensions( 633,36);
		titleBg.depth = NGUITools.CalculateNextDepth( gameObject)+1;
		allBg = UICreate.createUISprite(this.gameObject, "defaultBaseboard6", 329f, -240f);
		allBg.SetDimensions(659,377);
		allBg.depth =NGUITools.CalculateNextDepth( gameObject);
		if(titleLabel == null)
		{
			titleLabel = UICreate.createLabel( gameObject, "label", 0,0, 100, 30, 20 );
			titleLabel.depth =NGUITools.CalculateNextDepth( gameObject);
			titleLabel.name = "Titlelabel";
			titleLabel.transform.localPosition = new Vector3(72,-33,0);
			titleLabel.text = LanUtil.getValue(100714);
			titleLabel.color = Color.white;
			titleLabel.effectStyle = UILabel.Effect.None;
		}
		if(dragList == null)
		{
			dragList = new AssemblyCSharp.DragList(this.gameObject, new Vector4(210, -162, 659, 380),  AssemblyCSharp.DragList.Horizontal, "dragList");
			dragList.setCell<AssemblyCSharp.MemberManListItem>( 56, 619, 1, 1, 215);
			dragList.setLocation(114,-82,-1);
			dragList.setBarLocation(642,-232,-1);
			dragList.setAutoRefreshPos(195,-375);
			// These two settings make dragging to the end call callBack so the next page is
			// requested.
			dragList.isNeedToLoadNextData = true;
			dragList.autoRefreshNextPageCallBack = callBack;
			dragList.depth = AssemblyCSharp.FactionUtil.dragListDepth+1;
			dragList.onComplete = OnComplete;
		}
	}

	private void OnComplete(GameObject go)
	{
		// Only on page 1 does the scroll panel spring back to the top; appended pages keep the
		// current scroll position.
		if(currentPage == 1)
			SpringPanel.Begin(dragList.myDragScrollList.gameObject, new Vector3(0, 0, 0f), 15f);
	}
	
	private void callBack()
	{
		// The page is advanced before the check. Example: with totalPages 3 and page 3 loaded,
		// this gives 4, so the alert shows; pageNow in the next reply resets the count.
		currentPage ++;
		if(currentPage <= totalPages)
		{
			AssemblyCSharp.AppFacade.getInstance().SendNotification("sMemberManager",currentPage);
		}
		else
		{
			OperateAlert.getInstance().show(LanUtil.getValue(100715));
		}
	}

	public void DelaySetDraglistPostion()
	{
		if(currentPage == 1)
			SpringPanel.Begin(dragList.myDragScrollList.gameObject, new Vector3(0, 0, 0f), 15f);
	}

	public void setData(Hashtable result)
	{

		// Replies that arrive before initUI has built the list are dropped.
		if(dragList == null) return;
		List<object> data = result["list"] as List<object>;
		// The casts need boxed ints under "pageNow" and "totalPages", or they throw.
		currentPage = (int)result["pageNow"];
		totalPages = (int)result["totalPages"];
		if(currentPage == 1)
		{
			dragList.setListData(data);
		}
		else
		{
			dragList.addNewData(data);
		}
		dragList.refresh();
	}

	/// <summary>
	/// Fills the list locally with six sample members as page 1 of 10. Every row gets leftTime 2000
	/// because i never goes above 5.
	/// </summary>
	public void test()
	{
		List<object> l = new List<object>();
		for(int i = 0;i < 6;i ++)
		{
			MemberItemVO vo = new MemberItemVO();
			vo.id = i;
			vo.name = "asfasdf";
			vo.post = 1;
			vo.lv = 100;
			vo.fighting = 9999999;
			vo.currentDonate = 1000;
			vo.totalDonate = 100000;
			vo.leftTime = i>10?0:2000 ;
			l.Add(vo);
		}
		Hashtable table = new Hashtable();
		table["pageNow"] = 1;
		table["totalPages"] = 10;
		table["list"] = l;
		setData(table);

	}
	
	public override void init()
	{
		initUI();
		// Asks for page 1 and hides the faction menu.
		AssemblyCSharp.AppFacade.getInstance().SendNotification("sMemberManager",1);
		AssemblyCSharp.AppFacade.getInstance().SendNotification("rHideFactionMenu");
	}
	
	public override void dispose()
	{
	}
	
	public bool isCreated()
	{
		return true;
	}
	
	public override string getTitle()
	{
		return LanUtil.getValue("100718");
	}

	public override string getEnglishTitle()
	{
		return "MemberManagerPanel";
	}

	/// <summary>
	/// Disposes the list and returns the title label and title background to their pools.
	/// </summary>
	public override void clean()
	{
		if(dragList != null)
		{
			dragList.dispose();
			dragList = null;
		}
		UIPool.retrunUILabel(titleLabel);
		UIPool.retrunUISprite(titleBg);
	}
}
