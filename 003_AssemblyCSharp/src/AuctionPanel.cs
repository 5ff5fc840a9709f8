/*
 * Builds an auction browsing tab with three parts: a left column of main categories that expand
 * into sub-category buttons, a paged result list, and four filter dropdowns with a sell button.
 * Category clicks and filter changes update static and instance fields. SendMsg then packs those
 * fields into a hashtable for the "sAuctionSearchInfo" notification. The reply arrives through
 * setListData, which either replaces the list or appends a page. AuctionPanel, AuctionTypeCell and
 * AuctionSubItem share the static fields, and dispose resets them because they outlive any
 * instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class AuctionPanel : MonoBehaviour, ITabbed
{
	private UILabel titleLabel;
	private UISprite titleBg;
	private DragList mainDragList;
	private UISprite mainBg;
	private Button sellBtn;
	private DragList dragList;
	private UILabel popLabel;
	private PopupList lvlPop;
	private PopupList colorPop;
	private PopupList pricePop;
	private PopupList moneyPop;
	
	/// <summary>
	/// Written directly by AuctionTypeCell and AuctionSubItem and read by SendMsg; subType 0 means
	/// a main category is chosen with no sub-category.
	/// </summary>
	public static int mainType;
	public static int subType;
	/// <summary>
	/// Last clicked main category cell; OnChangeMainType finds its position to know which cells
	/// below it to shift.
	/// </summary>
	public static AuctionTypeCell selectMainType;
	
	private Hashtable searchData;
	private UILabel textTips;
	/// <summary>
	/// One-based page; reset to 1 on every filter or category change and overwritten from each
	/// reply.
	/// </summary>
	private int currPage = 1; 
	private int totalPage;
	
	private bool IsCreated = false;
	/// <summary>
	/// Holds the price dropdown index itself, unlike the other three filters, which are mapped
	/// through the tables below.
	/// </summary>
	private int priceSort = 2;
	/// <summary>
	/// Map dropdown indexes to the values sent to the server, e.g. lvl index 3 sends 40; a dropdown
	/// must not offer more entries than its array has.
	/// </summary>
	int[] lvl = new int[]{0,20,30,40,50,60,70,80,90,100};
	int[] color = new int[]{0,2,3,4,5};
	int[] money = new int[]{0,3,1};
	
	private AuctionTypeCell cell;

	/// <summary>
	/// Distance the cells below an expanded category move: sub-item count times the list's
	/// cellHeight.
	/// </summary>
	private int tweenHeight = 0;
	private UISprite sortBg;
	private int lvlSort = 0;
	private int colorSort = 0;
	private int moneySort = 0;
	/// <summary>
	/// Stays false until the category list's first reposition, and category clicks are ignored
	/// until then.
	/// </summary>
	public static bool IsMainDragComplete = false;
	public static AuctionSubItem subItem;

	public void initUI()
	{
		titleBg = UICreate.createUISprite(this.gameObject,"titleBg2",545f,  -30f);
		titleBg.SetDimensions(710, 36);
		titleBg.depth = 1;
		titleBg.name = "titleBg";
		titleLabel = UICreate.createLabel(titleBg.gameObject,LanUtil.getValue("100327"),0,0,100,30,20);
		titleLabel.fontSize = 22;
		titleLabel.pivot = UIWidget.Pivot.Left;
		titleLabel.transform.localPosition = new Vector3(-305,-2,0);
		titleLabel.depth = 2;
		titleLabel.name = "titleLabel";
		
		textTips = UICreate.createColorLabel(this.gameObject,LanUtil.getValue(100320), 355, -185, 100, 30,20);
		textTips.fontSize = 30;
		textTips.name = "textTips";
		textTips.gameObject.SetActive(false);
		textTips.depth = 4;
		
		mainBg = UICreate.createUISprite(this.gameObject,"defaultBaseboard6",93,-215);
		mainBg.SetDimensions(190, 400);
		mainBg.name = "mainBg";
		mainBg.depth = 2;

		// One depth base for the tab: the result list sits at +5 and the dropdowns at +15, so an
		// open dropdown draws over the results.
		int selectDepth = PopupUtil.getNewDepth();
		mainDragList = new DragList (this.gameObject, new Vector4 (-2, -167, 188, 390), DragList.Horizontal, "mainDragList");
		mainDragList.setCell<AuctionTypeCell> (55,180, 1, 1, 0);
		mainDragList.setLocation (93, -50);
		mainDragList.isHorizontalPage = false;
		mainDragList.setBarVisible (false);
		mainDragList.depth = selectDepth;
		mainDragList.onComplete = OnDragComplete;

		dragList = new DragList (this.gameObject, new Vector4 (323, -100, 724, 310), DragList.Horizontal, "dragList");
		dragList.setCell<AuctionListItem> (115,710, 1, 1, 325);
		dragList.setListData(new List<object>());
		dragList.setLocation (230, -103);
		dragList.isHorizontalPage = false;
		dragList.setBarVisible (false);
		// Scrolling to the end calls newDataCallBack, which asks for the next page.
		dragList.isNeedToLoadNextData = true;
		dragList.autoRefreshNextPageCallBack = newDataCallBack;
		dragList.depth = selectDepth + 5;

		popLabel = UICreate.createLabel(this.gameObject,LanUtil.getValue("100328"),198, -392, 100, 30,20);
		popLabel.name = "lvlText";
		popLabel.depth = 4;
		
		lvlPop = UICreate.CreatePopupList(this.gameObject,AssemblyCSharp.JsonUtil.getMiniObject(AuctionWindow.objData,"lvl") as List<object>,276,-392);
		lvlPop.SetDepth(selectDepth + 15);
		lvlPop.Index = lvlSort;
		lvlPop.name = "lvlPop";
		lvlPop.OnItemSelect += OnPopSelect;
		lvlPop.SetSize(75, 35);

		popLabel = UICreate.createLabel(this.gameObject,LanUtil.getValue("100329"),345, -392, 100, 30,20);
		popLabel.name = "colorText";
		popLabel.depth = 4;
		colorPop = UICreate.CreatePopupList(this.gameObject,AssemblyCSharp.JsonUtil.getMiniObject(AuctionWindow.objData,"color") as List<object>,425, -392);
		colorPop.SetDepth(selectDepth + 15);
		colorPop.name = "colorPop";
		colorPop.OnItemSelect += OnPopSelect;
		colorPop.Index = colorSort;
		colorPop.SetSize(75, 35);
		
		popLabel = UICreate.createLabel(this.gameObject,LanUtil.getValue("100332"),495, -392, 100, 30,20);
		popLabel.name = "priceText";
		popLabel.depth = 4;
		pricePop = UICreate.CreatePopupList(this.gameObject,AssemblyCSharp.JsonUtil.getMiniObject(AuctionWindow.objData,"sort") as List<object>,575, -392);
		pricePop.SetDepth(selectDepth + 15);
		pricePop.name = "pricePop";
		pricePop.Index = priceSort;
		pricePop.OnItemSelect += OnPopSelect;
		pricePop.SetSize(75, 35);
		// Read back after assignment so priceSort matches the index the popup actually holds.
		priceSort = pricePop.Index;

		popLabel = UICreate.createLabel(this.gameObject,LanUtil.getValue("100331"),645, -392, 100, 30,20);
		popLabel.name = "moneyText";
		popLabel.depth = 4;
		moneyPop = UICreate.CreatePopupList(this.gameObject,AssemblyCSharp.JsonUtil.getMiniObject(AuctionWindow.objData,"money") as List<object>,725, -392);
		moneyPop.SetDepth(selectDepth + 15);
		moneyPop.name = "moneyPop";
		moneyPop.Index = moneySort;
		moneyPop.OnItemSelect += OnPopSelect;
		moneyPop.SetSize(75, 35);

		sellBtn = UICreate.createButton(this.gameObject,LanUtil.getValue("100301"),855,-387,115,60, 24);
		sellBtn.name = "sellBtn";
		sellBtn.setDepth (2);
		sellBtn.onClick = onSellClick;
		
		sortBg = UICreate.createUISprite(this.gameObject,"defaultBaseboard6",490,-395);
		sortBg.SetDimensions(595, 45);
		sortBg.depth = 1;
		sortBg.name = "sortBg";

		
		// Each "root.child" entry becomes an AuctionTypeCell's setData argument, a key into
		// AuctionWindow.objData.
		mainDragList.setListData(AssemblyCSharp.JsonUtil.getMiniObject(AuctionWindow.objData, "root.child") as List<object>);
		IsCreated = true;
		// Initial search with the default filters on page 1.
		SendMsg();
	}
	/// <summary>
	/// Category clicks become possible only after this callback hooks OnPositioned into the tile
	/// list's reposition.
	/// </summary>
	void OnDragComplete (GameObject go)
	{
		mainDragList.getTileList.onReposition = OnPositioned;
	}

	/// <summary>
	/// Re-selects the previously chosen main category so its sub-buttons are rebuilt once the cells
	/// have positions.
	/// </summary>
	void OnPositioned ()
	{
		IsMainDragComplete = true;
		if(selectMainType != null)selectMainType.selected(true);
	}	

	/// <summary>
	/// Dispatches on the names given in initUI; colorPop index 2, for example, sets colorSort to 3.
	/// Each change restarts at page 1.
	/// </summary>
	void OnPopSelect(GameObject go)
	{
		switch(go.name)
		{
		case "lvlPop":
			lvlSort = lvl[lvlPop.Index];
			break;
		case "colorPop":
			colorSort = color[colorPop.Index];
			break;
		case "pricePop":
			priceSort = pricePop.Index;
			break;
		case "moneyPop":
			moneySort = money[moneyPop.Index];
			break;
		}
		currPage = 1;
		SendMsg();
	}
	/// <summary>
	/// A new table per query; it stays in searchData so refreshList can resend the last query
	/// unchanged.
	/// </summary>
	private void SendMsg()
	{
		searchData = new Hashtable();
		searchData.Add("main_type", mainType);
		searchData.Add("sub_type", subType);
		searchData.Add("page_index", currPage);
		searchData.Add("sort_lvl",lvlSort);
		searchData.Add("sort_color",colorSort);
		searchData.Add("sort_price",priceSort);
		searchData.Add("sort_money",moneySort);
		AppFacade.getInstance ().SendNotification ("sAuctionSearchInfo", searchData);
	}
	
	/// <summary>
	/// Opens the pack view through the "menuOpen" notification, then sets its slide positions and
	/// window type 1; if the module lookup returns null, only the menu opens.
	/// </summary>
	private void onSellClick (GameObject gameObject)
	{
		AppFacade.getInstance ().SendNotification ("menuOpen", new ModuleParam ("packView", 0, 0));
		PackViewWindow module = ModuleConfig.getInstance ().getModule ("packView", true) as PackViewWindow;
		if (module != null) {
			module.StartPositionX = -0.44f;
			module.EndPositionX = 1.5f;
			module.setWindowType (1);
		}
	}
	/// <summary>
	/// At the last page, e.g. currPage 3 of 3, the player gets a tip instead of another request.
	/// </summary>
	private void  newDataCallBack()
	{
		if(currPage >= totalPage)
		{
			OperateAlert.getInstance().show(LanUtil.getValue("100382"));
		}
		else
		{
			currPage++;
			SendMsg();
		}
	}
	/// <summary>
	/// mainType and subType are already set by AuctionSubItem.OnAllClick, so only the page is reset
	/// here.
	/// </summary>
	public void OnSubTypeClick()
	{
		currPage = 1;
		SendMsg();
	}
	/// <summary>
	/// The reply must be a Hashtable with totalPage, currPage and itemList. A page above 1 that is
	/// within totalPage is appended (page 2 of 5 adds rows). Page 1 replaces the list, and an empty
	/// page 1 shows textTips.
	/// </summary>
	public void setListData(object data)
	{
		Hashtable obj = data as Hashtable;
		totalPage = Convert.ToInt32(obj["totalPage"]);
		currPage = Convert.ToInt32(obj["currPage"]);
		if(Convert.ToInt32(obj["totalPage"]) >= currPage && currPage != 1)
		{
			AddNewDatas((List<object>)obj["itemList"]);
		}
		else
		{
			// The list is emptied first so the new data does not mix with the old rows.
			dragList.setListData(new List<object>());
			dragList.setListData(obj["itemList"] as List<object>);
			if((obj["itemList"] as List<object>).Count > 0)
			{
				textTips.gameObject.SetActive(false);
				// uiDPanel is enabled only when three or more items arrive.
				dragList.uiDPanel.enabled = (obj["itemList"] as List<object>).Count >= 3 ;
			}
			else 
			{
				textTips.gameObject.SetActive(true);
			}
		}
	}
	
	private void AddNewDatas(List<object> arr)
	{
		if(arr != null && arr.Count > 0)
		{
			// currPage stays at the page taken from the reply, so newDataCallBack compares
			// against totalPage with >= and moves one page ahead itself.
			dragList.addNewData(arr);
		}
	}

	/// <summary>
	/// The UI is built only on the first call; every call re-registers this panel on
	/// AuctionWindow.instance.
	/// </summary>
	public void init()
	{
		if (!IsCreated) 
			initUI ();
		AuctionWindow.instance.auctionPanel = this;
	}

	/// <summary>
	/// A "select" value of true runs a new page-1 search. The method finds selectMainType among the
	/// cells by GameObject name. It then moves every later cell down by count × cellHeight when
	/// expanding, or up when collapsing: with count 4 and cellHeight 55, the shift is 220.
	/// </summary>
	internal void OnChangeMainType (object obj)
	{
		//处理点击主分类
		if(!IsMainDragComplete) return;
		Hashtable hh = obj as Hashtable;
		if(Convert.ToBoolean(hh ["select"]))
		{
			currPage = 1;
			SendMsg();
		}
		int len = mainDragList.getTileList.cellList.Count;
		int selectIndex = 0;
		for(int i = 0; i<len; i++)
		{
			cell = mainDragList.getTileList.cellList[i] as AuctionTypeCell;
			if(cell.gameObject.name == selectMainType.gameObject.name)
			{
				selectIndex = i;
				break;
			}
		}
		tweenHeight = Convert.ToInt32(hh["count"]) * mainDragList.cellHeight;
		for(int j = selectIndex+1; j<len; j++)
		{
			cell = mainDragList.getTileList.cellList[j] as AuctionTypeCell;
			if(Convert.ToBoolean(hh ["select"]))
			{
				cell.transform.localPosition = new Vector3(0,cell.transform.localPosition.y-tweenHeight,0);
			}
			else
			{
				cell.transform.localPosition = new Vector3(0,cell.transform.localPosition.y+tweenHeight,0);
				selectMainType = null;
			}
		}
	}

	/// <summary>
	/// Resends the last query, including its page index.
	/// </summary>
	internal void refreshList ()
	{
		AppFacade.getInstance().SendNotification("sAuctionSearchInfo",searchData);
	}

	/// <summary>
	/// Resets the statics first, since a new panel would otherwise inherit the old selection.
	/// </summary>
	public void dispose()
	{
		mainType = 0;
		subType = 0;
		IsMainDragComplete = false;
		subItem = null;
		if(textTips != null)
		{
			textTips.text="";
			textTips = null;
		}
		if(mainDragList != null)
		{
			mainDragList.dispose();
			mainDragList = null;
		}
		if(dragList != null)
		{
			dragList.dispose();
			dragList = null;
		}
		if(cell != null)
		{
			cell.clean ();
			cell = null;
		}
		if(selectMainType != null)
		{
			selectMainType.clean ();
			selectMainType = null;
		}
	}

	public bool isCreated ()
	{
		return true;
	}

	public string getTitle ()
	{
		return LanUtil.getValue ("100300");
	}
	
	public string getEnglishTitle ()
	{
		return "AuctionPanel";
	}
}

/// <summary>
/// Sub-category button created by AuctionTypeCell; its GameObject name carries the sub-category
/// key.
/// </summary>
public class AuctionSubItem : MonoBehaviour
{
	private UIAtlasSimpleBg rootBg;
	private UILabel nameLabel;
	private string name;
	private BoxCollider bc;
	private UIEventListener listener;
	private int mainType;
	/// <summary>
	/// Runs after SetData, which CreateSubTypeBtn calls right after creation, so name already holds
	/// the label text here.
	/// </summary>
	void Start () {
		rootBg = UICreate.createUIAtlasSimpleBg(this.gameObject, UrlManager.ModuleAtlasPath("auction","subType"),0, 0, 180, 50);
		rootBg.setDepth (0);

		nameLabel = UICreate.createLabel(this.gameObject,name,0,0,100,30,20);
		nameLabel.fontSize = 22;
		nameLabel.pivot = UIWidget.Pivot.Center;
		nameLabel.name = "nameLabel";
		nameLabel.transform.localPosition = Vector3.zero;
		nameLabel.depth = 1;

		// Lets drags on the button scroll the surrounding list.
		this.gameObject.AddComponent<UIDragPanelContents> ();
		
		bc = this.gameObject.AddComponent<BoxCollider> ();
		bc.center = Vector3.zero;
		bc.size = new Vector3 (180, 50);
		
		listener = this.gameObject.AddComponent<UIEventListener> ();
		listener.onClick = OnAllClick;
	}
	
	/// <summary>
	/// Only one sub-button is highlighted at a time: the previous one is un-highlighted first.
	/// subType comes from characters 1–2 of the GameObject name, e.g. "05" there gives 5, so the
	/// name needs at least three characters.
	/// </summary>
	private void OnAllClick (GameObject go)
	{
		if(AuctionPanel.subItem != null)
		{
			AuctionPanel.subItem.Select(false);
		}
		Select(true);
		AuctionPanel.subItem = this;
		AuctionPanel.mainType = mainType;
		AuctionPanel.subType = int.Parse(gameObject.name.Substring(1,2));
		AppFacade.getInstance().SendNotification("ClickAuctionSubType");
	}

	public void SetData(int type,object obj)
	{
		this.mainType = type;
		// Looks up "<key>.name" in the shared auction data.
		name = JsonUtil.getString(AuctionWindow.objData,obj.ToString() + ".name");
	}
	public void Clean()
	{
		if (rootBg != null)
		{
			rootBg.Clean();
			UnityEngine.Object.Destroy(rootBg.gameObject);
		}
		if(nameLabel != null)
		{
			UnityEngine.Object.Destroy(nameLabel.gameObject);
		}
		UnityEngine.Object.Destroy(this.gameObject);
	}
	/// <summary>
	/// Swaps the background between the selected and normal atlas images.
	/// </summary>
	private void Select(bool s)
	{
		if(s)
		{
			rootBg.Url = UrlManager.ModuleAtlasPath("auction","cellSelect");
		}
		else
		{
			rootBg.Url = UrlManager.ModuleAtlasPath("auction","subType");
		}
	}
}

/// <summary>
/// Main category row that expands into AuctionSubItem buttons under its own subParent panel.
/// </summary>
public class AuctionTypeCell : DragListCell {

	private UIAtlasSimpleBg rootBg;
	private UIAtlasSimpleBg nameBg;
	private UISprite signSprite;
	private Dictionary<string,object> objData;
	private List<object> subDataList;
	private List<AuctionSubItem> subItemList;
	private AuctionSubItem subItem;
	private UIPanel subParent;

	private bool isSelect = false;
	private string type;
	protected override void createChildren()
	{
		// The click handler is assigned before base.createChildren runs.
		onClick = OnAllClick;
		base.createChildren ();
		subItemList = new List<AuctionSubItem> ();
		rootBg = UICreate.createUIAtlasSimpleBg(this.gameObject, UrlManager.ModuleAtlasPath("auction","mainType"),0, 0, 180, 50);
		rootBg.setDepth (0);

		nameBg = UICreate.createUIAtlasSimpleBg(this.gameObject, UrlManager.ModuleAtlasPath("auction","hujian"),15, 0, 70, 35);
		nameBg.setDepth (1);

		signSprite = UICreate.createUISprite(this.gameObject,"plus",-60, 0);
		signSprite.SetDimensions(35,35);
		signSprite.depth = 2;
		
		// A separate panel placed one row (55) below the category, with its own depth, holds the
		// sub-buttons.
		subParent = UICreate.createGameObject(this.gameObject,0,-55,0).AddComponent<UIPanel>();
		subParent.name = "subParent";
		subParent.depth = PopupUtil.getNewDepth();
	}
	private void OnAllClick (GameObject go)
	{
		// Toggles expansion, but only once the category list has finished positioning.
		if(!AuctionPanel.IsMainDragComplete) return;
		isSelect = !isSelect;
		AuctionPanel.selectMainType = this;
		selected(isSelect );
	}
	
	protected override void setData (object obj)
	{
		base.setData (data);
		// obj is a key into AuctionWindow.objData; its "child" list holds the sub-category keys
		// used as sub-button names.
		type = obj.ToString();
		objData = AssemblyCSharp.JsonUtil.getMiniObject(AuctionWindow.objData, type) as Dictionary<string, object>;
		subDataList = AssemblyCSharp.JsonUtil.getMiniObject(objData, "child") as List<object>;
		nameBg.Url = UrlManager.ModuleAtlasPath("auction",AssemblyCSharp.JsonUtil.getString(objData, "name"));
	}

	public override void clean ()
	{
		base.clean();
		if(rootBg != null)
		{
			rootBg.Clean();
			rootBg = null;
		}
		if(nameBg != null)
		{
			nameBg.Clean();
			nameBg = null;
		}
		if(signSprite != null)
		{
			signSprite = null;
		}
		if(subItem != null)
		{
			subItem.Clean();
			subItem = null;
		}
		if(subItemList != null)
		{
			for(int i=0;i<subItemList.Count;i++)
			{
				subItemList[i].Clean();
				subItemList[i] = null;
			}
			subItemList.Clear();
			subItemList = null;
		}
		
		CancelInvoke("SetDefaultType");
	}
	/// <summary>
	/// Sends 1/0 for "select" and the sub-item count to OnChangeMainType, which reads them with
	/// Convert. It sets mainType from this cell's key and clears subType. It then builds the
	/// sub-buttons or destroys them.
	/// </summary>
	public void selected(bool s)
	{
		Hashtable hh = new Hashtable();
		hh.Add("select",s?1:0);
		hh.Add("count",subDataList.Count);
		isSelect = s;
		AuctionPanel.mainType = int.Parse(type);
		AuctionPanel.subType = 0;
		AppFacade.getInstance().SendNotification("ClickAuctionMainType",hh);
		if(signSprite) signSprite.spriteName = s?"reduce":"plus";
		if(s)
		{
			CreateSubTypeBtn();
		}
		else
		{
			for(int i = subItemList.Count,j = 0;j<i;j++)
			{
				subItemList[j].Clean();
				subItemList[j] = null;
			}
			subItemList.Clear();
		}
	}
	/// <summary>
	/// 创建子Label
	/// </summary>
	private void CreateSubTypeBtn()
	{
		// Stacks buttons 55 units apart downward, e.g. the third at y −110; the subItem field ends
		// up holding the last one.
		for(int i = subDataList.Count ,j = 0; j<i; j++)
		{
			subItem = UICreate.create<AuctionSubItem>(subParent.gameObject,0,-j*55,0);
			subItem.name = subDataList[j].ToString();
			subItem.SetData(int.Parse(type),subDataList[j]);
			subItemList.Add(subItem);
		}
	}
}
