/*
 * Shows the player's own auction listings as a vertically scrolling list that loads page by page.
 * init builds the widgets once, registers the panel on AuctionWindow.instance and asks for page 1
 * through the "sMyAuctionInfo" notification. The reply arrives in setListData, which either
 * replaces or extends the list. After a reply has been handled, currPage holds the next page to
 * request. Scrolling to the end triggers newDataCallBack, which either requests that page or, once
 * past totalPage, shows a notice instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
using Proto;
using Object = UnityEngine.Object;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class MyAuctionPanel : MonoBehaviour,ITabbed
{
	private DragList dragList;
	private UILabel textTips;
	private UILabel titleLabel;
	private UISprite titleBg;
	private int totalPage=0;
	private int currPage = 1;
	private bool IsCreated = false;
	
	private void initUI()
	{
		
		titleBg = UICreate.createUISprite(gameObject,"titleBg2",455,-30);
		titleBg.SetDimensions(900,36);
		titleBg.depth = 1;
		titleBg.name = "titleBg";
	
		titleLabel = UICreate.createLabel(titleBg.gameObject,LanUtil.getValue("100325"),0,0,100,30,20);
		titleLabel.fontSize = 22;
		titleLabel.pivot = UIWidget.Pivot.Left;
		titleLabel.transform.localPosition = new Vector3(-390,-2,0);
		titleLabel.depth = 2;
		titleLabel.name = "titleLabel";
	
		
		textTips = UICreate.createColorLabel(gameObject, LanUtil.getValue("100320") , 295, -230, 437, 30, 20);
		textTips.fontSize = 26;
		textTips.gameObject.SetActive(false);
		textTips.depth = 3;

        dragList = new DragList(gameObject, new Vector4(349, -175+60, 373 + 531, 342), DragList.Horizontal,"dragList");
		dragList.setCell<MyAuctionListItem>(112,890,1,1, 353);
		dragList.setLocation(105,-170+60,0);
		dragList.isHorizontalPage = false;

		dragList.setBarVisible(false);
		dragList.isNeedToLoadNextData = true;
		dragList.autoRefreshNextPageCallBack = newDataCallBack;
		dragList.depth = PopupUtil.getNewDepth();
		IsCreated = true;
	}
	
	/// <summary>
	/// Called by the drag list when it scrolls to its end. Example: after pages 1 to 3 of 3 have
	/// loaded, currPage is 4, so an alert appears and no request is sent.
	/// </summary>
	private void newDataCallBack()
	{
		if(currPage>totalPage)
		{
			OperateAlert.getInstance().show(LanUtil.getValue("100382"));
			return;
		}
		AppFacade.getInstance().SendNotification("sMyAuctionInfo", currPage);
	}
	
	public void setListData(object data) {
        Hashtable tempData = data as Hashtable;
        totalPage = Convert.ToInt32(tempData["totalPage"]);
        currPage = Convert.ToInt32(tempData["currPage"]);
        // A later page (currPage above 1 and not past totalPage) is appended. Page 1, or a page
        // beyond totalPage, replaces the whole list.
        if(Convert.ToInt32(tempData["totalPage"]) >= currPage && currPage!=1)
        {
            AddNewDatas((List<object>)tempData["itemList"]);
        }
        else
        {
            dragList.setListData(new List<object>());
            dragList.setListData(tempData["itemList"] as List<object>);
            if((tempData["itemList"] as List<object>).Count>0)
            {
                textTips.gameObject.SetActive(false);
                // Scrolling is enabled only when there are three or more items.
                dragList.uiDPanel.enabled = (tempData["itemList"] as List<object>).Count >= 3 ? true : false;
            }
            else
            {
                textTips.gameObject.SetActive(true);
            }
            currPage ++;
        }
    }
        
    private void AddNewDatas(List<object> arr)
	{

		// An empty page leaves currPage unchanged, so the same page is requested again on the next
		// scroll.
		if(arr!=null && arr.Count>0) {
			currPage ++;
		 	dragList.addNewData(arr);
		}
	}

	public void refreshList()
	{
		currPage = 1;
		AppFacade.getInstance().SendNotification("sMyAuctionInfo", currPage);
  }

  public void init ()
  {
	  if (!IsCreated) initUI();
	  AuctionWindow.instance.myAuctionPanel = this;
	  refreshList();
	  
  }

	public void dispose(){
		if(dragList != null){
			dragList.dispose ();
			dragList = null;
		}
	}

	public bool isCreated(){
		return true;
	}

	public string getTitle(){
		return LanUtil.getValue ("100302");
	}
	public string getEnglishTitle(){
		return "MyAuctionPanel";
	}
}
