/*
 * Builds the mail window's UI and lays incoming mail out as horizontal pages of four items, each
 * page paired with a dot in a page indicator. addNewMessage is the entry point for data: it
 * refills existing item objects, returns surplus ones to MailItemPool through removeMore, and
 * creates new page containers and dots as needed. The page containers sit 740 apart inside a
 * clipped, draggable panel; DragFinishedEvent turns a horizontal swipe into a one-step change of
 * the shared index field, and setPage clamps that index and springs the panel to it. Button clicks
 * are dispatched by object name and sent on as AppFacade notifications, and the window registers a
 * MailMediator in initUI and removes it in destroy. MainItemCell is a separate drag-list cell that
 * wraps a PackImage.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;

public class MailWindow : Window
{
	private ArrayList btnList;	//按钮数组
	private GameObject MailPagePrb;
	private GameObject btnPanel;  //按钮容器
	public GameObject mailPanel;
	private GameObject mailGrid;
	/// <summary>
	/// Page dots, one per page; removeMore and addNewMessage add and remove them together with
	/// MailPageList, so both lists keep the same count.
	/// </summary>
	List<GameObject> pageShowList;//原点
	/// <summary>
	/// Page containers under mailGrid, each holding up to four mail items.
	/// </summary>
	List<GameObject> MailPageList;
	/// <summary>
	/// All mail item objects in display order; item i lives on page i/4.
	/// </summary>
	List<GameObject> MailItemPrbList;
	private TabbedPane tabbed;
	private UILabel noMailTip;//没有邮件的提示
	private UIPanel uip;
	private UIDraggablePanel dp;	//可滑动面板
	private UILabel tipMailLal;
	public static MailWindow instance;
	/// <summary>
	/// Zero-based page currently shown; DragFinishedEvent moves it and setPage clamps it.
	/// </summary>
	public int index = 0;
	/// <summary>
	/// Matches the mailGrid cell width and the spacing of page containers, so setPage lands on a
	/// page boundary.
	/// </summary>
	private const int pageWidth = 740;//每页的宽度
	public static MailItemPrb currentSelect;
	private UIGrid pageGrid;
	private UISprite rightBg;
	public MailWindow()
	{
		instance = this;
		isModel = true;
		isDispose = true;
	}
	/// <summary>
	/// The lists are created before initUI because later methods index them directly; the pool
	/// component is added only if none has been created yet.
	/// </summary>
	protected override void OnStart(){
		btnList = new ArrayList();
		MailItemPrbList = new List<GameObject>();
		MailPageList = new List<GameObject>();
		pageShowList = new List<GameObject>();
		setSize(974,535);//大小
		if (!MailItemPool.isHaveCreate) {//产生池子
			content.AddComponent<MailItemPool>();
		}
		initUI();
	}
	protected void initUI(){
		rightBg = UICreate.createUISprite(content,"defaultBaseboard3",566,-309);
		rightBg.SetDimensions(762,392);
		rightBg.depth = 1;
		rightBg.name = "rightBg";
		
		//全部提取	
		Button allExtractBtn = UICreate.createButton(content,"button",0,0,125,60,24);
		allExtractBtn.setText(LanUtil.getValue(100040));
		allExtractBtn.setLocation(106,-160,-10);
		// onClickHandler switches on these names, so each button name must match one of its cases.
		allExtractBtn.name = "allExtractBtn";
		allExtractBtn.onClick = onClickHandler;
		
		//写邮件
		if (MainWinUtil.isOpenMail) {
			Button createMailBtn = UICreate.createButton(content,"button",0,0,125,60,24);
			createMailBtn.setText(LanUtil.getValue(100041));
			createMailBtn.setLocation(106,-255,-10);
			createMailBtn.name = "CreateMail";
			createMailBtn.onClick = onClickHandler;	
		}
		
		//删除已读
		Button deleteHaveReadMailBtn = UICreate.createButton(content,"button",0,0,125,60,24);
		deleteHaveReadMailBtn.setText(LanUtil.getValue(100042));
		deleteHaveReadMailBtn.setLocation(106,-354,-10);
		deleteHaveReadMailBtn.name = "deleteHaveReadMailBtn";
		deleteHaveReadMailBtn.onClick = onClickHandler;

		//删除全部邮件
		Button deleteAllMailBtn = UICreate.createButton(content,"button",0,0,125,60,24);
		deleteAllMailBtn.setText(LanUtil.getValue(100043));
		deleteAllMailBtn.setLocation(106,-454,-10);
		deleteAllMailBtn.name = "deleteAllMailBtn";
		deleteAllMailBtn.onClick = onClickHandler;

		//邮件数量提示
		tipMailLal = UICreate.createLabel(content,"",0,0,100,30,20);
		tipMailLal.transform.localPosition = new Vector3(775f,-34.6f,0f);
		tipMailLal.pivot = UIWidget.Pivot.Right;
		
		mailPanel = new GameObject ();//可拖动面板
		mailPanel.transform.parent = content.transform;
		dp = mailPanel.AddComponent<UIDraggablePanel>();
		// Scale (1,0,0) lets the panel move on x only, matching the horizontal page layout.
		dp.scale = new Vector3(1,0,0);
		dp.dragEffect = UIDraggablePanel.DragEffect.Momentum;
		dp.onDragFinished+=DragFinishedEvent;
		mailPanel.name = "mailPanel";
		// Stays hidden until addNewMessage fills it.
		mailPanel.SetActive(false);
		resetLocation();
		
		
		mailGrid = new GameObject();
		UIGrid grid = mailGrid.AddComponent<UIGrid>();
		grid.cellWidth = 740;
		grid.cellHeight = 360;
		mailGrid.name = "mailGrid";
		mailGrid.transform.parent = mailPanel.transform;
		mailGrid.transform.localPosition = new Vector3 (0, 0, 0);
		mailGrid.transform.localScale = Vector3.one;

		uip = mailPanel.GetComponent<UIPanel>();

		noMailTip = UICreate.CreateTipLabel(content,LanUtil.getValue(100044),572,-291);
		noMailTip.fontSize = 32;
		noMailTip.name = "noMailTip";
		noMailTip.gameObject.SetActive(false);

		AppFacade.getInstance().RegisterMediator(new MailMediator(this));

		// Built only once; selectedIndex 0 picks the first appended tab.
		if(tabbed == null){
            tabbed = UICreate.createTabbedPane(gameObject);
            tabbed.setLocation(42,-110);
            tabbed.setSize(925,418);
            tabbed.setBgVisible(true);
            tabbed.needDispose = false;
            tabbed.selectedIndex =0;
            tabbed.tabGap = 20;
            tabbed.appendTab<AllMailPanel>();
            tabbed.appendTab<ReadMailPanel>();
            tabbed.appendTab<UnReadMailPanel>();
        }
		
		// Holds the page dots; addNewMessage asks it to reposition after adding them.
		GameObject page = UICreate.createGameObject(content, 575, -491, 0);
		pageGrid = page.AddComponent<UIGrid>();
		page.name = "page";
		pageGrid.arrangement = UIGrid.Arrangement.Horizontal;
		pageGrid.pivot = UIWidget.Pivot.Center;
		pageGrid.cellWidth = 35;
		pageGrid.cellHeight = 35;		
	}
	/// <summary>
	/// Clips the panel to a region about one page wide (741 by 362), so only one page of four items
	/// shows at a time, and draws it one depth above the parent.
	/// </summary>
	private void resetLocation(int index = 0){//设置位置
		if(mailPanel==null) return;
		mailPanel.transform.localPosition = new Vector3 (470, -458, 0);
		mailPanel.transform.localScale = Vector3.one;
		uip = mailPanel.GetComponent<UIPanel>();
		uip.clipping = UIDrawCall.Clipping.SoftClip;		
		uip.baseClipRegion = new Vector4 (95, 156, 741, 362);
		uip.clipSoftness  = new Vector2 (0,0);
		uip.clipOffset = new Vector2(0, 0);
		uip.depth = getParentDepth()+1;
	}
	private void DragFinishedEvent(){
		if(mailPanel==null) return;
		if(UICamera.currentTouch!=null){
			// A horizontal drag of at least 15 units moves one page: a leftward drag (negative x)
			// gives Sign -1, so index rises by one and the next page shows.
			if(UICamera.currentTouch.totalDelta.x>=15 || UICamera.currentTouch.totalDelta.x<=-15){
				index -= (int)Mathf.Sign(UICamera.currentTouch.totalDelta.x);
				setPage(index);
			}
		}		
		// Highlights only the dot whose position equals index.
		MailPagePrb itemPage;
		for(int i = 0;i<pageShowList.Count;i++){
			itemPage= pageShowList[i].GetComponent<MailPagePrb>();
			itemPage.setChoose(i==index);
		}
	}
	/// <summary>
	/// Clamps the index field into 0..pageShowList.Count-1 and springs the panel to x = 470 -
	/// index*740; for index 2 that is -1010, two page widths left of the start at 470.
	/// </summary>
	public void setPage(int pageIndex){	//设置mailwindow选择哪一页显示
		if(uip.baseClipRegion.x<= 0 || index <= 0) {
			index = 0;
		}
		if(index > pageShowList.Count-1) {
			index = pageShowList.Count-1;
		}
		SpringPanel.Begin(uip.gameObject, new Vector3(470-index*pageWidth, -458, 0), 10);
	}	
	
	private void onClickHandler(GameObject go){
		switch(go.name){
			case "CreateMail":
			AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("writeMail",0));
			break;
			case "deleteHaveReadMailBtn":
				// When MailDataCenter.isReadHaveFJ returns true, a confirmation alert is shown
				// with the delete method as its callback; otherwise the delete runs at once.
				if(MailDataCenter.isReadHaveFJ(1) == true){
					MyAlert.getInstance().showWindow(LanUtil.getValue(100045),deleteHaveRead,LanUtil.getValue(100046),null,0,false,24,400,250);
				}
				else {deleteHaveRead();};
			break;
			case "deleteAllMailBtn":
				if(MailDataCenter.isReadHaveFJ(2) == true){
					MyAlert.getInstance().showWindow(LanUtil.getValue(100045),deleteAllMail,LanUtil.getValue(100046),null,0,false,24,400,250);
					
				}
				else {deleteAllMail();};
			break;
			case "allExtractBtn":
				AppFacade.getInstance().SendNotification("sSubmitAllAttachment");
			break;
		}
	}
	private void deleteHaveRead(){
		deleteMailVO vo = new deleteMailVO();
		// Read-mail deletion sends del_type 2, while deleteAllMail below sends 1.
		vo.del_type=2;
		AppFacade.getInstance().SendNotification("sDeleteMail",vo);
	}
	private void deleteAllMail(){
		deleteMailVO vo = new deleteMailVO();
		vo.del_type=1;
		AppFacade.getInstance().SendNotification("sDeleteMail",vo);
	}	
	/// <summary>
	/// Pops items from the end of MailItemPrbList back into MailItemPool until it is no longer than
	/// newList, treating null as empty. A removed item whose index is a multiple of four was first
	/// on its page, so that page container and its dot are destroyed too. Example: with 9 items and
	/// 5 new mails, items 8 down to 5 are pooled and item 8 takes the third page with it, leaving
	/// two pages. The index is then clamped and the dots refreshed.
	/// </summary>
	private void removeMore(List<Proto.ProtoMailInfo> newList){
		int newCount = newList == null ? 0 : newList.Count;
		if(newCount>=MailItemPrbList.Count) return;
		int tempindex = 0;
		while(newCount < MailItemPrbList.Count)
		{
			tempindex = MailItemPrbList.Count -1;
			MailItemPool.PoolObject(MailItemPrbList[MailItemPrbList.Count -1]);
			if(tempindex%4 == 0){
				Destroy(pageShowList[pageShowList.Count-1]);
				Destroy(MailPageList[MailPageList.Count-1]);
				pageShowList.RemoveAt(pageShowList.Count-1);
				MailPageList.RemoveAt(MailPageList.Count-1);
			}
			MailItemPrbList.Remove(MailItemPrbList[MailItemPrbList.Count-1]);
		}

		if(index == pageShowList.Count-1)
			index = pageShowList.Count-1;
		setPage(index);
		DragFinishedEvent();	
	}
	private MailItemPrb mailItem;
	private GameObject tempmailItemPanel;
	/// <summary>
	/// A non-zero mailNumber is shown through the count label. allNum is read before removeMore, so
	/// it holds the count before trimming; only indexes below both counts take the refill path.
	/// </summary>
	public void addNewMessage(List<Proto.ProtoMailInfo> newList,int mailNumber=0){
		if(mailNumber!=0){
			tipMailLal.gameObject.SetActive(true);
			tipMailLal.text =String.Format(LanUtil.getValue(100057),mailNumber);
		}else{
			tipMailLal.gameObject.SetActive(false);
		}
		noMailTip.gameObject.SetActive(false);

		// With no mail, the empty tip is shown and every existing item and page is removed.
		if(newList == null || newList.Count == 0){
			noMailTip.gameObject.SetActive(true);
			removeMore(newList);
			return;
		}
		int allNum = MailItemPrbList.Count;
		removeMore(newList);
		int newNum = newList.Count;
		int tempHeight;
		for(int i=0;i<newNum;i++){
			if(i<allNum){//刷新邮件数据
				mailItem= MailItemPrbList[i].GetComponent<MailItemPrb>();
				mailItem.setData(newList[i]);
				// Keeps the last page as the parent for following new items, which keep filling it
				// until an index that is a multiple of four starts a new page.
				tempmailItemPanel = MailPageList[MailPageList.Count-1];
			}else{//产生新的邮件节点
				// Every fourth mail starts a new page and a new page dot. Pages sit 740 apart on
				// x, so the third page is at x = 1480.
				if(i%4==0){//每页面首位
					tempmailItemPanel = new GameObject ();
					tempmailItemPanel.transform.parent = mailGrid.transform;
					tempmailItemPanel.transform.localScale = Vector3.one;
					tempmailItemPanel.transform.localPosition= new Vector3(MailPageList.Count*pageWidth,0,0);
					MailPageList.Add(tempmailItemPanel);
					tempmailItemPanel.name = "itemPanels"+MailPageList.Count;
					
					MailPagePrb =PrefabsUtil.getMailPagePrefab();
					MailPagePrb.transform.parent = pageGrid.transform;
					MailPagePrb.transform.localScale = Vector3.one;
					pageShowList.Add(MailPagePrb);
					MailPagePrb.name = "itemPage"+pageShowList.Count;
					
					GameObject item = MailItemPool.getMailPrefabs();
					item.name = "mail"+MailItemPrbList.Count;
					if(item.GetComponent<UIDragPanelContents>() ==null)
					{
						UIDragPanelContents contents = item.AddComponent<UIDragPanelContents>();
	    				contents.draggablePanel = dp; 			
					}else{
						item.GetComponent<UIDragPanelContents>().draggablePanel = dp;
					}
					item.transform.parent = tempmailItemPanel.transform;
					item.transform.localPosition = new Vector3 (-196,338,-1);	
					item.transform.localScale = Vector3.one;
					mailItem= item.GetComponent<MailItemPrb>();
					mailItem.setData(newList[i]);
					MailItemPrbList.Add(item);
					
				}else{
					// Rows are 90 apart: the second to fourth items of a page sit at y 248, 158
					// and 68, below the first at 338.
					tempHeight = i%4;
					GameObject item = MailItemPool.getMailPrefabs();
					item.name = "mail"+MailItemPrbList.Count;
					if(item.GetComponent<UIDragPanelContents>() ==null)
					{
						UIDragPanelContents contents = item.AddComponent<UIDragPanelContents>();
	    				contents.draggablePanel = dp; 			
					}else{
						item.GetComponent<UIDragPanelContents>().draggablePanel = dp;
					}
					item.transform.parent = tempmailItemPanel.transform;
					item.transform.localPosition = new Vector3 (-196,338-90*tempHeight,-1);
					mailItem = item.GetComponent<MailItemPrb>();
					mailItem.setData(newList[i]);
					item.transform.localScale = Vector3.one;	
					MailItemPrbList.Add(item);
				}		
			}
		}
		// The panel is active while setPage and the dot update run; the off-on toggle then runs
		// its disable and enable handlers again, and the dot grid is laid out on its next update.
		mailPanel.SetActive(true);
		setPage(0);
		DragFinishedEvent();
		mailPanel.SetActive(false);
		mailPanel.SetActive(true);
		pageGrid.repositionNow = true;
	}
	public void OpenReadMailPopUp(MailInfoVO mailvo)
	{
		// Does nothing when no ReadMailPane is open.
		if(ReadMailPane.instance!=null)
		    ReadMailPane.instance.setMailData(mailvo);
	}
	public override void show(){
		base.show();
		
	}
	/// <summary>
	/// Clears the static instance and removes the mediator registered in initUI by its name, before
	/// the base window teardown.
	/// </summary>
	public override void destroy(){
		noMailTip.text = "";
		noMailTip = null;

		if(rightBg!=null){
			rightBg = null;
		}

		instance = null;
		AppFacade.getInstance().RemoveMediator("MailMediator");
		base.destroy();
	}
}
/// <summary>
/// List cell that shows one tool item as a PackImage; the image carries UIDragPanelContents so a
/// drag that starts on it can be passed to a draggable panel.
/// </summary>
public class MainItemCell : DragListCell
{
	public PackImage packImage;
	protected override void createChildren(){
		GameObject dragImage = new GameObject();
		packImage = dragImage.AddComponent<PackImage>();
		dragImage.name="dragImage";
		dragImage.transform.parent = gameObject.transform;
		packImage.setSize(PackUtil.packImageWidth,PackUtil.packImageHeight);	
		packImage.setLocation(0,0,0);
		packImage.setPackImageDepth(3);
		packImage.cellType = 12;
		packImage.gameObject.AddComponent<UIDragPanelContents>();
	}	
	protected override void setData(object obj){
		// The as cast leaves Value null when obj is not an IToolVO.
		packImage.Value = obj as IToolVO;
	}
	public override void clean(){
		// Because packImage is cleared, a second call does nothing.
		if(packImage!=null){
			packImage.Clean();
			packImage = null;
		}
	}
}
