/*
 * Shows the paged TopWar ranking list and the player's own rank. OnStart registers a
 * TopWarMediator, builds the UI and requests the first page with is_fresh 1. Reaching the end of
 * the DragList requests more rows with is_fresh 0. Replies reach setDatas, which replaces or
 * appends rows depending on the static isAddNewData set when the request was sent. Both statics
 * are shared with TopWarProxy and TopWarRankCell, and destroy resets them along with the list and
 * the mediator.
 */
using UnityEngine;
using System.Collections;
using AssemblyCSharp;

public class TopWarRankWindow : Window
{
	/// <summary>
	/// A value of 1 means the next reply is appended as a further page, and 0 means it replaces the
	/// list. TopWarProxy.sGetTopWarRank sets it.
	/// </summary>
	public static int isAddNewData=0;
	/// <summary>
	/// TopWarRankCell compares each row against this rank to highlight the player's own row.
	/// </summary>
	public static int myRankIndex=0;

	private TopWarMediator mediator;
	private  UISprite titleBg;
	private UILabel title;
	private UISprite bgSprite;
	private UISprite contetnBg;
	private UILabel contentTitle;
	private DragList dragList;
	private UILabel myRank;

	protected override void OnStart ()
	{
		base.OnStart();
		mediator = new TopWarMediator(this);
		AppFacade.getInstance().RegisterMediator(mediator);
		
		setSize (792, 564);
		setBGStyle ("defaultBaseboard7");
		
		InitUI();
		//向服务器发送读取
		AppFacade.getInstance().SendNotification("sGetTopWarRank",1);
	}

	
	private void InitUI()
	{
		titleBg = UICreate.createUISprite(content,"titleBg2",396,20,null,null,0);
		titleBg.SetDimensions(528,40);
		titleBg.depth = 0;
		titleBg.name = "titleBg";
		
		title = UICreate.createLabel(content,LanUtil.getValue(107258),287,17,100,30,20);
		title.name = "title";
		title.fontSize = 30;
		title.depth = 2;
		
		bgSprite = UICreate.createUISprite(content,"defaultBaseboard2",396,-240,null,null,0);
		bgSprite.SetDimensions(758,474);
		bgSprite.depth = 0;
		bgSprite.name = "bgSprite";
		
		titleBg = UICreate.createUISprite(content,"titleBg2",396,-27,null,null,0);
		titleBg.SetDimensions(689,35);
		titleBg.depth = 1;
		titleBg.name = "contentTitleBg";
		
		contentTitle = UICreate.createLabel(content,LanUtil.getValue(107259),75,-29,100,30,20);
		contentTitle.name = "contentTitle";
		contentTitle.fontSize = 22;
		contentTitle.depth = 2;
		
		contetnBg = UICreate.createUISprite(content,"defaultBaseboard6",396,-260,null,null,0);
		contetnBg.SetDimensions(738,422);
		contetnBg.depth = 1;
		contetnBg.name = "contetnBg";

		dragList = new DragList(content,new Vector4(179,-192,730,408),DragList.Horizontal,"dragList");
		dragList.setCell<TopWarRankCell>(40,725,1,1,170f);
		dragList.setLocation(215,-70,-1);
		dragList.setBarVisible(false);
		dragList.depth = PopupUtil.getNewDepth();

		dragList.isNeedToLoadNextData = true;
		// The DragList calls this when it needs the next page, which leads to a request with
		// is_fresh 0 in append mode.
		dragList.autoRefreshNextPageCallBack = newDataCallBack;

		myRank = UICreate.createLabel (content,string.Format(LanUtil.getValue(107260),10),30,-493,100,30,20);
		myRank.name = "myRank";
		myRank.fontSize = 22;
		myRank.depth = 2;
	}
	//请求数据
	private void newDataCallBack()
	{
		AppFacade.getInstance().SendNotification("sGetTopWarRank",0);
	}

	public void setDatas(object obj)
	{
		Hashtable ht = obj as Hashtable;
		// This is stored before the list is filled so that the cells built from arr compare
		// against the current rank.
		TopWarRankWindow.myRankIndex = (int)ht["myRank"];
		myRank.text = string.Format(LanUtil.getValue(107260),ht["myRank"].ToString());
		System.Collections.Generic.List<object> arr = ht["list"] as System.Collections.Generic.List<object>;
		if (arr == null) return;
		// In append mode, an empty page shows an alert and leaves the list unchanged. In replace
		// mode, even an empty list replaces the rows.
		if(TopWarRankWindow.isAddNewData == 1){
			if(arr.Count <= 0 )
			{
				OperateAlert.getInstance().show(LanUtil.getValue(7));
			}else AddNewDatas(arr);
		}else{
			dragList.setListData(arr);
		}
	}

	public void AddNewDatas(System.Collections.Generic.List<object> arr)
	{
		if (arr == null || arr.Count <= 0) return;
		dragList.addNewData(arr);
	}

	public override void destroy()
	{
	
		base.destroy ();
		
		isAddNewData  = 0;
		if(dragList != null){
			dragList.dispose();
			dragList = null;
		}
		TopWarRankWindow.myRankIndex = 0;
		AppFacade.getInstance().RemoveMediator(mediator.MediatorName);
	}
}
