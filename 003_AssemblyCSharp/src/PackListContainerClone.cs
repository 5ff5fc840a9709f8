/*
 * Builds and runs a paged bag grid of 20 slots per page (5 × 4) over six pages, filled from
 * TradeUtil.packClone, with four money labels and an optional sort or sell button. Start creates
 * the panels and a DragList of six page items. Once all six report to listItemInitOver, their
 * cells are gathered into name-keyed dictionaries, page 1 is filled, and the other pages are built
 * lazily through initNextPage. setPackItemsData writes items into cells and then applies the lock
 * rules picked by cellClickType. lockMap and coolMap keep lock and cooldown state so refilled
 * cells regain it, and PackUtil shares page and sale state.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using AssemblyCSharp;



/// <summary>
/// 物品背包
/// type:0:背包信息
/// type:1:物品赠送.拍卖行上架
/// type:2:物品详情
/// type:3:物品分解信息
/// type:4:竞拍
/// type:5:装备强化上面
/// type:6:装备强化下面
/// type:7:材料信息
/// type:8:物品洗练
/// type:9:物品交易
/// type:10:交易查看
/// type:12：战旗装备位
/// </summary>
public class PackListContainerClone :MonoBehaviour
{
	private bool isSetName = false;

	/// <summary>
	/// Stops the pending checkOpenEffect and initSecondPage calls and cleans up the chosen and
	/// scratch images and the DragList. It also resets listItemIndex and the PackUtil page state,
	/// so the next opening again waits for six page items and starts on page 1.
	/// </summary>
	public void dispose()
	{
		CancelInvoke("checkOpenEffect");
		CancelInvoke("initSecondPage");
		if (packBg != null)
			packBg = null;
		if (moneyIcon != null)
			moneyIcon = null;
		if (_chooseItem != null)
			_chooseItem.Clean();
		if (tempImg != null)
			tempImg.Clean();
		if (tempBG != null)
			tempBG.Clean();
		if (sortBtn != null) {
			sortBtn = null;
		}
		if (dragList != null) {
			dragList.dispose();
			dragList = null;
		}
		listItemIndex = 0;
		PackUtil.getInstance().initPageIndex = 1;
		PackUtil.getInstance().openPackPage = -1;
	}
	
	/// <summary>
	/// Slots per column and per row; Awake sets them to 5 and 4, so _perPageNum is 20.
	/// </summary>
	private int perColNum = 0;
	private int perRowNum = 0;
	private int _perPageNum = 0;
	/// <summary>
	/// Number of pages; listItemInitOver waits for this many page items, and Start creates six page
	/// entries.
	/// </summary>
	public const int maxPage = 6;
	
	
	private DragList dragList;
	
	/// <summary>
	/// One-based page currently shown; set by PageCall and by the jump in listItemInitOver.
	/// </summary>
	public int currPage = 1;
	
	/// <summary>
	/// Item category filter, where 0 shows every item; setPackItemsData overwrites it with its
	/// dataIndex argument, and updateItems compares item pack types against it.
	/// </summary>
	private int _currDataIndex = 0;
	
	
	/// <summary>
	/// Item cells keyed by GameObject name, which setPackItemsData addresses as "cell" plus the
	/// slot number; entries are added as each page item is built.
	/// </summary>
	Dictionary<string, PackImage> cellList;
	
	/// <summary>
	/// Background cells keyed by name, looked up with a key built from bgStr and the slot number in
	/// setBgData and resetAllBGValue.
	/// </summary>
	Dictionary<string, PackCellImage> bgArr;
	private static string bgStr = "bg";
	
	
	/// <summary>
	/// Maps each locked item index to itself; entries stay even when the item is not shown, so
	/// checkCellState can relock the cell when it is refilled.
	/// </summary>
	Hashtable lockMap;
	/// <summary>
	/// Item id to its latest running CoolDownVO, so a refilled cell can resume the cooldown
	/// display.
	/// </summary>
	Hashtable coolMap;
	
	PackImage _chooseItem;
	
	/// <summary>
	/// Background placement: x and y are the local position, z and w the width and height;
	/// setPackBg may replace it before or after Start.
	/// </summary>
	Vector4 v = new Vector4(180,-158,460,390);
	
	UISprite packBg;
	
	/// <summary>
	/// Scratch field overwritten by nearly every lookup below, so its value is only meaningful
	/// right after the call that set it.
	/// </summary>
	private PackImage tempImg;
	
	private PackCellImage tempBG;
	
	private UILabel goldText;
	private UILabel bindGoldText;
	private UILabel copperText;
	private UILabel bindCopperText;
	
	private UIPanel bgContain;
	
	private UIPanel imageContain;
	
	private Button sortBtn;
	
	private Button saleBtn;
	
	private int depth;
	
	private UISprite moneyBg;
	
	private GameObject moneyGroup;//金钱组的父GameObject
	
	private float timeTouchPhaseEnded = 0f;
	
	private float inertiaDuration = 0.5f;
	
	
	private UISprite moneyIcon;
	
	
	private CoolDownVO tempCoolVO;
	
	//点击类型，1、拍卖行，11、交易界面，0:默认
	private int cellClickType = 0;
	
	public float StartPositionX = -2;
	
	public float EndPositionX = 1.3f;
	
	/// <summary>
	/// Lets PageCall skip refilling on its first call for page 1, which listItemInitOver has
	/// already filled.
	/// </summary>
	private bool isFirstTime = true;
	
	/// <summary>
	/// Done in Awake so perPageNum is valid before Start or any outside call.
	/// </summary>
	void Awake()
	{
		perColNum = 5;
		perRowNum = 4;
		_perPageNum = perColNum * perRowNum;
	}
	
	/// <summary>
	/// Stores the depth and, once Start has built the panels, puts the item panel and list one
	/// level above the background panel. Start calls it again with the stored value, so an earlier
	/// call still takes effect.
	/// </summary>
	public void setDepth(int d)
	{
		this.depth = d;
		if (bgContain != null) {
			bgContain.depth = d;
			imageContain.depth = d + 1;
			dragList.depth = d + 1;
		}
	}
	
	
	void Start()
	{
		// Separate panel for the background and title, drawn under the item panel that is added to
		// this GameObject further down.
		bgContain = NGUITools.AddChild<UIPanel>(this.gameObject);
		bgContain.name = "loadImagePanel";
		bgContain.transform.localPosition = new Vector3 (0, 0, 0.1f);
		bgContain.transform.localScale = Vector3.one;
		
		packBg = UICreate.createUISprite(bgContain.gameObject, "defaultBaseboard2", v.x, v.y, null, null);
		
		packBg.SetDimensions((int)v.z, (int)v.w);
		packBg.depth = 0;
		
		moneyGroup = new GameObject ();
		moneyGroup.transform.parent = this.transform;
		moneyGroup.transform.localPosition = Vector3.zero;
		moneyGroup.transform.localScale = Vector3.one;
		
		// 2 × 2 money boxes: j picks the column (x 27 or 190) and i the row (y -375 or -415),
		// matching the four labels created below.
		for (int i = 0; i < 2; i++) {
			for (int j = 0; j < 2; j++) {
				moneyBg = UICreate.createUISprite(moneyGroup.gameObject, "ComboBox_defaultImage", 27 + j * 163, -375 - i * 40, null, null);
				moneyBg.SetDimensions(150, 30);
				moneyBg.name = "moneyBg_" + i + "_" + j;
			}
		}
		// moneyIcon is reused for all four icons, so after Start it refers only to the last one.
		moneyIcon = UICreate.createUISprite(moneyGroup.gameObject, "money_3" , -30 , -373, null, null);
		moneyIcon.depth = 1;
		moneyIcon.SetDimensions(30,23);
		moneyIcon.name = "money_3";
		
		moneyIcon = UICreate.createUISprite(moneyGroup.gameObject, "money_2" , 132 , -373, null, null);
		moneyIcon.depth = 1;
		moneyIcon.SetDimensions(32,27);
		moneyIcon.name = "money_2";
		
		moneyIcon = UICreate.createUISprite(moneyGroup.gameObject, "money_1" , -30 , -415, null, null);
		moneyIcon.depth = 1;
		moneyIcon.SetDimensions(27,26);
		moneyIcon.name = "money_1";
		
		moneyIcon = UICreate.createUISprite(moneyGroup.gameObject, "money_0" , 132 , -415, null, null);
		moneyIcon.depth = 1;
		moneyIcon.SetDimensions(31,26);
		moneyIcon.name = "money_0";
		
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		lockMap = new Hashtable();
		coolMap = new Hashtable();
		bgArr = new Dictionary<string, PackCellImage>();
		cellList = new Dictionary<string, PackImage>();
		imageContain = gameObject.AddComponent<UIPanel>();
		
		// One page item per page, paged horizontally; page changes go to PageCall and drag starts
		// go to onDragStart.
		if (dragList == null) {
			PackUtil.getInstance().packListIndex = 0;
			dragList = new DragList(gameObject, new Vector4(51, -157, 446, 384), DragList.Vertical, "dragList");
			dragList.isHorizontalPage = true;
			dragList.setCell<PackListItem>(350, 448, 1, 1, 55, -145);
			dragList.setLocation(128, -2, -2);
			dragList.pageScrollCallBack = new DragList.PageScrollCallBack(PageCall);
			dragList.showPageDot(new Vector3(76,-338,0), 30);
			dragList.depth = 0;
			dragList.setBarVisible(false);
			dragList.addDragStartFunc(onDragStart);
		}
		
		// Six null entries give six pages; the entries themselves are null, and page contents are
		// written later through setPackItemsData.
		List<object> dataProvides = new List<object>();
		for(int i =0;i<6;i++)
		{
			dataProvides.Add(null);
		}
		dragList.setListData(dataProvides);
		//金钱相关
		goldText = UICreate.createLabel(moneyGroup, "", 0, 0, 100, 30 , 20);
		goldText.name = "goldText";
		goldText.pivot = UIWidget.Pivot.Right;
		goldText.transform.localPosition = new Vector3(95f, -365, 0);
		goldText.effectStyle = UILabel.Effect.None;
		bindGoldText = UICreate.createLabel(moneyGroup, "", 0, 0, 100, 30 , 20);
		bindGoldText.name = "bindGoldText";
		bindGoldText.pivot = UIWidget.Pivot.Right;
		bindGoldText.transform.localPosition = new Vector3(259f, -365, 0);
		bindGoldText.effectStyle = UILabel.Effect.None;
		copperText = UICreate.createLabel(moneyGroup, "", 0, 0, 100, 30 , 20);
		copperText.name = "copperText";
		copperText.pivot = UIWidget.Pivot.Right;
		copperText.transform.localPosition = new Vector3(95f, -405, 0);
		copperText.effectStyle = UILabel.Effect.None;
		bindCopperText = UICreate.createLabel(moneyGroup, "", 0, 0, 100, 30 , 20);
		bindCopperText.name = "bindCopperText";
		bindCopperText.pivot = UIWidget.Pivot.Right;
		bindCopperText.transform.localPosition = new Vector3(259f, -405, 0);
		bindCopperText.effectStyle = UILabel.Effect.None;
		// Applies any depth set before Start, now that the panels exist.
		setDepth(this.depth);
		// Replays a setName call that arrived before Start, when bgContain did not yet exist.
		if (isSetName)
		{
			isSetName = false;
			setName();
		}
	}

	/// <summary>
	/// Before Start, only v is stored and Start uses it; afterwards the live sprite is moved and
	/// resized.
	/// </summary>
	public void setPackBg(Vector4 _v)
	{
		v = _v;
		if (packBg != null)
		{
			packBg.transform.localPosition = new Vector3(v.x, v.y);
			packBg.SetDimensions((int)v.z, (int)v.w);
		}
	}
	
	/// <summary>
	/// 设置包裹名字
	/// </summary>
	public void setName()
	{
		// bgContain exists only after Start; earlier calls set isSetName and are replayed at the
		// end of Start. Each call after Start adds another title label and background.
		if (bgContain != null)
		{
			UILabel packName = UICreate.createLabel(bgContain.gameObject, LanUtil.getValue(110413), 134, 43, 100, 30 , 20);
			packName.fontSize = 24;
			packName.effectStyle = UILabel.Effect.None;
			UISprite packNameBg = UICreate.createUISprite(bgContain.gameObject, "titleBg2", 180, 44, null, null);
			packNameBg.SetDimensions(216, 34);
			if(sortBtn != null)
			{
				sortBtn.transform.localPosition = new Vector3(348,-390);
			}
			moneyGroup.transform.localPosition = new Vector3(0, 4);
		}
		else
			isSetName = true;
	}
	
	/// <summary>
	/// 设置交易是否可以使用
	/// </summary>
	/// <param name="canUse">If set to <c>true</c> can use.</param>
	public void setTrade(bool canUse)
	{
		// Needs sortBtn, which only setIsAllSale(false) creates. When disabled, the click handler
		// is swapped for an alert rather than removed, so the gray button still responds to
		// clicks.
		sortBtn.SetBtnGray(!canUse);
		if (canUse)
			sortBtn.onClick = onBtnClick;
		else
		{
			sortBtn.onClick = 
				delegate(GameObject go)
			{
				OperateAlert.getInstance().show(LanUtil.getValue(110111));
			};
		}
	}
	
	static UIEventListener.VoidDelegate gh;
	
	/// <summary>
	/// Hides the effect on the background cell that setBgData recorded as soon as dragging starts;
	/// moveCellList shows it again on the matching page.
	/// </summary>
	private void onDragStart()
	{
		if (PackUtil.getInstance().equipCoolDownImage != null)
		{
			PackUtil.getInstance().equipCoolDownImage.hideUnuseEffect();
		}
		PackUtil.getInstance().isEquipeffectShow = false;
	}	
	
	/// <summary>
	/// 翻页回调
	/// </summary>
	/// <param name="page">Page.</param>
	/// <param name="isDiff">If set to <c>true</c> is diff.</param>
	void PageCall(int page , bool isDiff = true)
	{
		// isDiff is true when the page really changed. Page 1 is skipped on the first call because
		// listItemInitOver has already filled it. The next page is built ahead so it is ready when
		// scrolled to.
		if(isDiff)
		{
			currPage = page;
			if (!isFirstTime || page > 1)
			{
				initNextPage(currPage);
				initNextPage(currPage + 1);
				setPackItemsData(cellClickType , currPage, 0);
			}
			isFirstTime = false;
		}
		// Runs on every callback, whether or not the page changed.
		moveCellList(page);
	}
	
	/// <summary>
	///设置一键出售
	/// </summary>
	public void setIsAllSale(bool isSale , bool isRemove = false)
	{
		// isRemove destroys the sale button. Otherwise, isSale true creates the sale button once
		// and false creates the sort button once, so repeated calls add no duplicates.
		if(isRemove)
		{
			if(saleBtn != null)
			{
				Destroy(saleBtn.gameObject);
			}
		}
		else
		{
			if (isSale)
			{
				if (saleBtn == null)
				{
					saleBtn = UICreate.createButton(gameObject, LanUtil.getValue(100223), 350, -400, 125, 60, 24);
					saleBtn.name = "saleBtn";
					saleBtn.onClick = onSaleClick;
				}
			}
			else
			{
				if (sortBtn == null)
				{
					sortBtn = UICreate.createButton(gameObject, LanUtil.getValue(100201), 345, -395, 125, 60, 24);
					
					
					sortBtn.labelColor = Color.white;
					sortBtn.name = "sortBtn";
					sortBtn.setSize(125,60);
					sortBtn.FontSize = 28;
					sortBtn.effectStyle(UILabel.Effect.None, Color.white);
					sortBtn.onClick = onBtnClick;
				}
			}
		}
	}
	
	private void onSaleClick(GameObject gameObject)
	{
		// The button text holds the state. A click on 100223 enters sale mode and locks zero-price
		// items, and a click on 100204 leaves it through updateSale(-1). Text 100203, set by
		// updateSale with a positive value, sends the sell-all notification.
		if (saleBtn.getText() == LanUtil.getValue(100223))
		{
			saleBtn.setText(LanUtil.getValue(100204));
			PackUtil.getInstance().isAllSale = true;
			showSaleState(true);
			SetShopCellLock(true);
		}
		else if (saleBtn.getText() == LanUtil.getValue(100204))
		{
			updateSale(-1);
			SetShopCellLock(false);
		}
		if (saleBtn.getText() == LanUtil.getValue(100203))
		{
			AppFacade.getInstance().SendNotification("sSaleAllItem");
			
		}
		
	}
	
	private void showSaleState(bool isSale)
	{
		// Empty slots always hide the sale mark; filled ones follow isSale.
		foreach (KeyValuePair<string, PackImage> dict in cellList)
		{
			if (dict.Value == null || dict.Value.Value == null || dict.Value.isEmpty)
			{
				dict.Value.showSaleState(false, false);
			}
			else
			{
				dict.Value.showSaleState(isSale, false);
			}
		}
	}
	
	/// <summary>
	/// 整理
	/// </summary>
	/// <param name="gameObject">Game object.</param>
	private void onBtnClick(GameObject gameObject)
	{
		// Sorting is refused with an alert while any slot is in lockMap.
		if (checkLock())
			return;
		
		AppFacade.getInstance().SendNotification("sPackSort" , 2);
	}
	
	/// <summary>
	/// 显示是否可回收（包裹有变化时）
	/// </summary>
	void moveCellList(int page)
	{
		// count/20 + 1 is the page holding slot number count. For example, with 45 items, 45/20 +
		// 1 = 3, and page 3 covers slots 40 to 59. Only on that page is the background effect
		// shown, after a 1 s delay; on any other page it is hidden at once.
		int count = PackListUtil.getInstance().getDataProvides(0).Count;
		if((count/20 + 1) == page)
		{
			Invoke("checkOpenEffect", 1.0f);
		}
		else
		{
			if (PackUtil.getInstance().equipCoolDownImage != null)
			{
				PackUtil.getInstance().equipCoolDownImage.hideUnuseEffect();
			}
			PackUtil.getInstance().isEquipeffectShow = false;
		}
		
		
		
		// In sale mode, the marks of the newly shown page are refreshed, and each filled cell
		// shows whether its item index is already in allSaleList.
		if (PackUtil.getInstance().isAllSale)//一键出售
		{
			SetShopCellLock(true);
			foreach (KeyValuePair<string, PackImage> dict in cellList)
			{
				if (dict.Value == null || dict.Value.Value == null || dict.Value.isEmpty)
				{
					dict.Value.showSaleState(false, false);
				}
				else
					dict.Value.showSaleState(true , PackUtil.getInstance().allSaleList.ContainsKey(dict.Value.Value.index));
			}
			
		}
	}
	
	/// <summary>
	/// 检查开启动画
	/// </summary>
	void checkOpenEffect()
	{
		// Sets the shared flag, then shows the effect on the background cell recorded by
		// setBgData, if there is one.
		PackUtil.getInstance().isEquipeffectShow = true;
		if (PackUtil.getInstance().equipCoolDownImage != null)
		{
			PackUtil.getInstance().equipCoolDownImage.showEffect();
		}
	}
	
	
	/// <summary>
	/// 有锁定物品时不整理并提示
	/// </summary>
	private bool checkLock()
	{
		if (getLockCount() > 0)
		{
			OperateAlert.getInstance().show(LanUtil.getValue("100202"));
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// 设置包裹内物品锁定情况
	/// </summary>
	private void setPackItemLock()
	{
		// Only the auction (1) and trade (11) views change locks here; other click types leave
		// lockMap as it is.
		switch (cellClickType) {
		case 1://拍卖行
			setAuctionSaleLock();
			break;
		case 11://交易界面
			SetCellBlack();
			break;
		}
	}
	
	
	
	/// <summary>
	/// 商店背包
	/// </summary>
	/// <param name="isLock">If set to <c>true</c> is lock.</param>
	private void SetShopCellLock(bool isLock)
	{
		// Only filled cells are touched. With isLock true, items whose sysPrice is 0 are locked
		// and the rest unlocked; with false, all are unlocked. Value is cast to ToolVO to read
		// sysPrice.
		foreach (KeyValuePair<string, PackImage> dict in cellList)
		{
			if (!dict.Value.isEmpty)
			{
				if(((ToolVO)(dict.Value.Value)).sysPrice == 0)
					setCellLock(dict.Value.index , isLock);
				else	
					setCellLock(dict.Value.index , false);
			}
		}
	}
	
	/// <summary>
	/// 交易背包
	/// </summary>
	private void SetCellBlack()
	{
		// Bound items get a mask and a lock, and other filled cells are unlocked; entries for
		// empty cells stay as they are.
		foreach (KeyValuePair<string, PackImage> dict in cellList)
		{
			if (!dict.Value.isEmpty)
			{
				if (dict.Value.Value.bind == ToolUtil.BINDED)
				{
					dict.Value.initMasktexture();
					setCellLock(dict.Value.index , true);
				}
				else
					setCellLock(dict.Value.index , false);
			}
		}
	}
	
	public void changePackCounts()
	{
	}
	
	private int listItemIndex = 0;
	/// <summary>
	/// Each page item reports here once it is ready, and the work runs only on the sixth report. It
	/// gathers every page item's cells and backgrounds, skipping names already present, fills page
	/// 1, then either jumps to PackUtil.openPackPage or builds page 2 after 0.8 s.
	/// </summary>
	public void listItemInitOver()
	{
		listItemIndex++;
		if (listItemIndex < maxPage)
			return;
		
		PackListItem tileItem;
		List<PackImage> itemlist;
		List<PackCellImage> bglist;
		int indexMax, indexMin;
		indexMax = dragList.getTileList.cellList.Count;
		for (int i = 0; i < indexMax; i++)
		{
			tileItem = dragList.getTileList.cellList[i] as PackListItem;
			itemlist = tileItem.celllist;
			indexMin = itemlist.Count;
			for (int j = 0; j < indexMin; j++)
			{
				if (!cellList.ContainsKey(itemlist[j].name))
					cellList.Add(itemlist[j].name, itemlist[j]);
			}
			
			bglist = tileItem.bgarr;
			indexMin = bglist.Count;
			for (int j = 0; j < indexMin; j++)
			{
				if (!bgArr.ContainsKey(bglist[j].name))
					bgArr.Add(bglist[j].name, bglist[j]);
			}
		}
		
		setPackItemsData(cellClickType , 1, 0);
		
		// Must run before the openPackPage check, because it may set openPackPage to the page that
		// holds the guided item.
		checkNewBie();
		if (PackUtil.getInstance().openPackPage != -1)
		{
			currPage = PackUtil.getInstance().openPackPage;
			initNextPage(currPage);
			// Only the target page is built before the jump; the page after it follows in
			// initJumpNextPage, which also clears openPackPage.
			dragList.jumpToPage(currPage, true);
			Invoke("checkOpenEffect", 1.5f);
			Invoke("initJumpNextPage", 0.8f);
		}
		else
		{
			Invoke("initSecondPage", 0.8f);
		}
	}
	
	private void initJumpNextPage()
	{
		initNextPage(PackUtil.getInstance().openPackPage + 1);
		PackUtil.getInstance().openPackPage = -1;
	}
	
	private void initSecondPage()
	{
		initNextPage(2);
	}
	
	/// <summary>
	/// Builds a page item only the first time it is needed, registering its cells and filling the
	/// page. pageIndex is one-based, so 1 reads cellList[0], and a value above the number of page
	/// items is ignored; initNextPage(7) with six pages does nothing.
	/// </summary>
	private void initNextPage(int pageIndex)
	{
		if (dragList == null)
			return;
		if (dragList.getTileList == null  || dragList.getTileList.cellList == null || pageIndex > dragList.getTileList.cellList.Count)
			return;
		PackListItem packItem = dragList.getTileList.cellList[pageIndex - 1] as PackListItem;
		if(!packItem.isInit())
		{
			packItem.initThisPage();
			List<PackImage> itemlist = packItem.celllist;
			List<PackCellImage> bglist;
			int j;
			for (j = 0; j < itemlist.Count; j++)
			{
				if (!cellList.ContainsKey(itemlist[j].name))
					cellList.Add(itemlist[j].name, itemlist[j]);
			}
			bglist = packItem.bgarr;
			for (j = 0; j < bglist.Count; j++)
			{
				if (!bgArr.ContainsKey(bglist[j].name))
					bgArr.Add(bglist[j].name, bglist[j]);
			}
			
			setPackItemsData(cellClickType , pageIndex, 0);
		}
	}

	/// <summary>
	/// 显示物品信息
	/// </summary>
	/// <param name="page">0 全部</param>
	/// <param name="windowType"></param>
	public void setPackItemsData(int windowType = 0, int page = 0, int dataIndex = 0)
	{
		// windowType 0 keeps the previous cellClickType, which is why PageCall and initNextPage
		// pass cellClickType back in.
		if (windowType > 0)
			cellClickType = windowType;
		if (dataIndex != currDataIndex)
			currDataIndex = dataIndex;
		// There is nothing to fill until listItemInitOver or initNextPage has registered cells.
		if (cellList == null || cellList.Count == 0)
			return;
		var t = Time.realtimeSinceStartup;
		Hashtable data = TradeUtil.packClone;
		if (data == null)
			return;
		
		// With page > 0, only that page's slots are touched. For example, with 27 items and page
		// 2, startIndex is 20, tempnum 7, endIndex 27 and allend 40, so slots 20–26 get items and
		// 27–39 are hidden. With page 0, all items are written from slot 0 and the rest up to 120
		// are hidden.
		int startIndex = 0;
		int startIndex2 = 0;
		int endIndex = data.Count;
		int allend = maxPage * perPageNum;
		if (page > 0)
		{
			resetAllBGValue(page);
			allend = page * perPageNum;

			startIndex = (page - 1) * perPageNum;

			// If the page starts past the last item, tempnum is negative and is clamped to 0, so
			// the whole page is hidden.
			int tempnum = data.Count - startIndex;
			tempnum = (tempnum > perPageNum) ? perPageNum : tempnum;
			endIndex = startIndex + ((tempnum < 0) ? 0 : tempnum);
			startIndex2 = startIndex;
		}
		int type = 1;
		// Filled slots get background type 1; the item cell takes windowType, not cellClickType,
		// as its cell type.
		for (int i = startIndex2; i < endIndex; i++)
		{
			setCellValue("cell" + i.ToString(), data[i] as IToolVO , windowType);
			setBgData(startIndex2, type, i);
			startIndex2++;
		}
		
		// For empty slots in the all-items view (currDataIndex 0), a slot numbered
		// PACK_MAX_CAPACITY or higher gets type 0 and a lower one type 2; other views use 1. The
		// slot whose number equals packCounts shows the unused-slot effect.
		for (int i = startIndex2; i < allend; i++)
		{
			setCellVisible("cell" + i.ToString(), false);
			if (currDataIndex == 0)
			{
				if (i > PackConfig.PACK_MAX_CAPACITY - 1)
					type = 0;
				else
					type = 2;
			}
			else
			{
				type = 1;
			}
			setBgData(i, type, startIndex2, startIndex2 == PackListUtil.getInstance().packCounts);
			startIndex2++;
		}
		updateMoney();
		// Locks are applied last because SetCellBlack and setAuctionSaleLock read the values just
		// written.
		setPackItemLock();
	}
	
	/// <summary>
	/// 更新物品数据
	/// </summary>
	/// <param name="vo">Vo.</param>
	public void updateItems(UpdateVO vo)
	{
		// Redraws the whole grid only when an added item has no cell showing its index, or a
		// removal empties a cell, in the all-items view or for the current category. Once one
		// entry sets isCurr, it stays true for the later entries.
		if (vo == null)
			return;

		IToolVO toolVo;
		bool IsSelect = (currDataIndex == 0);
		bool isOtherSelect = false;
		int packType = -1;
		bool isCurr = false;
		PackUpdateVO pvo;
		PackImage pi;
		foreach (PackUpdateVO vo1 in vo.uList)
		{
			pvo = vo1;
			packType = pvo.packType;
			switch (vo.type)
			{
			case UpdateConfig.ADD:
				if (packType != PackCategory.BAG_PACK)
					continue;
				toolVo = PackListUtil.getInstance().getData(pvo.index);
				if (toolVo == null)
				{
					continue;
				}
				
				// An item already shown at that index is updated in place, without a full redraw.
				pi = getCellValueByIndex(pvo.index);
				if (pi != null)
				{
					pi.Value = toolVo;
				}
				else
				{
					if (ToolUtil.getItemPackType(pvo.id) == currDataIndex)
						isCurr = true;
					if (IsSelect || isCurr)
						isOtherSelect = true;
				}
				
				break;
			default:
				// A missing id is taken from the shown item so the category check can run.
				pi = getCellValueByIndex(pvo.index);
				if (pi != null && pvo.id == null)
					pvo.id = pi.Value.id;
				if (pvo == null || pvo.id == null)
					continue;
				if (ToolUtil.getItemPackType(pvo.id) == currDataIndex)
					isCurr = true;
				// True once the cell's count falls to zero or below; for example, counts 3 minus 3
				// gives 0.
				bool isAll = delCellValueByIndex(pvo.index, pvo.count);
				
				if (IsSelect || isCurr)
				{
					if (isAll)
						isOtherSelect = true;
				}
				
				break;
			}
		}
		//更新格子状态
		if (isOtherSelect)
			setPackItemsData(cellClickType , 0, 0);
	}
	
	
	/// <summary>
	/// (得到cell   value 根据index)
	/// </summary>
	/// <returns>The cell value by index.</returns>
	/// <param name="index">Index.</param>
	public PackImage getCellValueByIndex(int index)
	{
		// Matches on the item's own index rather than the cell key and returns the first match in
		// dictionary order; empty cells are skipped.
		tempImg =  null;
		foreach (KeyValuePair<string, PackImage> dict in cellList)
		{
			if (dict.Value == null || dict.Value.Value == null)
				continue;
			if (dict.Value.Value.index == index)
			{
				tempImg = dict.Value;
				break;
			}
			
		}
		if (tempImg == null || tempImg.Value == null)
		{
			return null;
		}
		else
		{
			return tempImg;
		}
	}
	
	
	/// <summary>
	/// (得到cell   value 根据id)
	/// </summary>
	/// <returns>The cell value by id.</returns>
	/// <param name="id">Id.</param>
	public PackImage getCellValueByID(string id)
	{
		// Matches on item id; when several stacks share an id, only the first one found is
		// returned.
		if (cellList == null)
			return null;
		tempImg =  null;
		foreach (KeyValuePair<string, PackImage> dict in cellList)
		{
			if (dict.Value == null || dict.Value.Value == null)
				continue;
			if (dict.Value.Value.id == id)
			{
				tempImg = dict.Value;
				break;
			}
			
		}
		if (tempImg == null || tempImg.Value == null)
		{
			return null;
		}
		else
		{
			return tempImg;
		}
	}



	/// <summary>
	/// (得到cell   value 根据key)
	/// </summary>
	/// <returns>The cell value by key.</returns>
	/// <param name="key">Key.</param>
	private PackImage getCellValueByKey(string key)
	{
		tempImg = null;
		
		if (!cellList.TryGetValue(key, out tempImg))
		{
			tempImg = null;
		}
		return tempImg;
	}
	
	/// <summary>
	/// (设置cell  value根据key值)
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="Value">Value.</param>
	/// <param name="cellType">物品包类型.</param>
	public void setCellValue(string key, IToolVO Value, int cellType)
	{
		// A null Value still activates the cell; lock and cooldown are reapplied only for a real
		// item.
		tempImg = getCellValueByKey(key);
		
		if (tempImg != null)
		{
			tempImg.Value = Value;
			tempImg.cellType = cellType;
			if (Value != null)
				checkCellState(tempImg);
			tempImg.gameObject.SetActive(true);
		}
	}
	
	private void checkCellState(PackImage img)
	{
		if (img == null || img.Value == null)
			return;
		// setCellLock stores each index as its own value, so a present key relocks the image.
		if (lockMap.Contains(img.Value.index))
		{
			int lockInex = (int)lockMap[img.Value.index];
			if (img.Value.index == lockInex)
				img.lockImg(true);
			else
				img.lockImg(false);
		}
		
		// The Hashtable indexer returns null for an absent id, so only running cooldowns are
		// restarted.
		tempCoolVO = coolMap[img.Value.id] as CoolDownVO;
		if(tempCoolVO != null)
		{
			if (img.Value.id == tempCoolVO.id)
				img.showCool(tempCoolVO.percent, tempCoolVO.elapsedTime, tempCoolVO.totalTime);
		}
	}
		
	/// <summary>
	/// 检测是否删除，/返回剩余数量
	/// </summary>
	/// <returns><c>true</c>, if cell value by index was deled, <c>false</c> otherwise.</returns>
	/// <param name="index">Index.</param>
	/// <param name="count">Count.</param>
	public bool delCellValueByIndex(int index, int count)
	{
		// Only the count on the cell changes, and the caller redraws when true comes back; an
		// index with no shown item returns false.
		tempImg = getCellValueByIndex(index);
		if (tempImg != null)
		{
			tempImg.counts = tempImg.counts - count;
			if (tempImg.counts <= 0)
			{
				return true;
			}
			else
				return false;
		}
		else
			return false;
	}
	
	/// <summary>
	/// 重置所有格子数据
	/// </summary>
	public void resetAllCellValue()
	{
		// Clears item data only; lockMap and coolMap keep their entries.
		foreach (KeyValuePair<string, PackImage> dict in cellList)
		{
			if (dict.Value.Value != null)
				dict.Value.Value = null;
		}
		_chooseItem = null;
	}
	
	//重置背景格子数据
	public void resetAllBGValue(int page)
	{
		// A page above 0 clears slots from (page-1)*20 up to page*20, for example 40–59 for page
		// 3, stopping early at bgArr.Count; 0 or less clears every background.
		if (page > 0)
		{
			// Clears the range of the page given as argument.
			int tStart = (page - 1) * perPageNum;
			int tEnd = page * perPageNum;
			string tempkey;
			for (int i = tStart; i < tEnd && i < bgArr.Count; i++)
			{
				tempkey = LanUtil.StringProfile(bgStr, i.ToString());
				if (bgArr.ContainsKey(tempkey))
					bgArr[tempkey].Value = null;
			}
		}
		else
		{
			foreach (KeyValuePair<string, PackCellImage> dict in bgArr)
			{
				dict.Value.Value = null;
			}
		}
	}
	
	
	/// <summary>
	/// (设置cell  显示根据key)
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="visible">If set to <c>true</c> visible.</param>
	public void setCellVisible(string key, bool visible)
	{
		tempImg = getCellValueByKey(key);
		// The first test uses Unity's object-to-bool conversion, which is false for a destroyed
		// component.
		if (tempImg && tempImg != null)
		{
			tempImg.gameObject.SetActive(visible);
		}
	}
	
	//设置CD值
	public void setCellCoolDown(string id, int percent, int remainTime = 0, int totalTime = 0)
	{
		// The PACKCELLWAITCD id targets the background cell whose index equals packCounts, the
		// same slot that setPackItemsData marks with the unused effect. Any other id updates every
		// cell holding an item with that id.
		if (id == PackConfig.PACKCELLWAITCD && bgArr != null)
		{
			foreach (KeyValuePair<string, PackCellImage> dict in bgArr)
			{
				tempBG = dict.Value;
				if (tempBG != null && tempBG.index == PackListUtil.getInstance().packCounts)
				{
					tempBG.showCool(percent, remainTime, totalTime);
					break;
				}
			}
		}
		else
		{
			if (cellList == null)
				return;
			foreach (KeyValuePair<string, PackImage> dict in cellList)
			{
				if (dict.Value == null || dict.Value.Value == null)
					continue;
				if (dict.Value.Value.id == id)
				{
					dict.Value.showCool(percent, remainTime, totalTime);
				}
				
			}
		}
		if (coolMap == null)
			return;
		// A percent from 0 to 99 is kept so refilled cells can resume it; 100 or above, or a
		// negative value, drops the entry. remainTime is stored as elapsedTime.
		if (percent >= 0 && percent < 100)
		{
			tempCoolVO = new CoolDownVO();
			tempCoolVO.id = id;
			tempCoolVO.percent = percent;
			tempCoolVO.elapsedTime = remainTime;
			tempCoolVO.totalTime = totalTime;
			coolMap[id] = tempCoolVO;
		}
		else
		{
			coolMap.Remove(id);
		}
	}
	
	//设置CD值(少传一个id)
	public void setUnUSEBGCoolDown(int index, int cost, int moneyType = 3)
	{
		// Records the cost and money type on the first background cell with that index, and does
		// nothing when none matches.
		if(bgArr == null)
			return;
		
		foreach (KeyValuePair<string, PackCellImage> dict in bgArr)
		{
			tempBG = dict.Value;
			if(tempBG.index == index)
			{
				tempBG.money = cost;
				tempBG.moneyType = moneyType;
				break;
			}
		}
	}
	
	/// <summary>
	/// 如果格子被锁定,锁定那个格子图标saleImg
	/// </summary>
	/// <param name="index">Index.</param>
	/// <param name="lockType">If set to <c>true</c> lock type.</param>
	public void setCellLock(int index , bool lockType)
	{
		// The map is updated even when no cell shows the item, so checkCellState applies the lock
		// when the item is drawn later.
		tempImg = getCellValueByIndex(index);
		if (tempImg != null)
		{
			tempImg.lockImg(lockType);
		}
		if (lockType)
			lockMap[index] = index;
		else
			lockMap.Remove(index);
	}
	
	
	/// <summary>
	/// 设置背景栏
	/// </summary>
	/// <param name="cellIndex">Cell index.</param>
	/// <param name="type">Type.</param>
	public void setBgData(int cellIndex, int type, int index , bool isShowUnuseEffect = false)
	{
		// The index stored here is what setCellCoolDown and setUnUSEBGCoolDown match on. A cell
		// shown with the effect becomes PackUtil.equipCoolDownImage, which onDragStart,
		// moveCellList and checkOpenEffect use.
		tempBG = null;
		string bgKey = LanUtil.StringProfile(bgStr, cellIndex.ToString());
		PackCellImage bgCell;
		if (bgArr.TryGetValue(bgKey, out bgCell))
		{
			tempBG = bgCell;
		}
		if (tempBG)
		{
			tempBG.bgType = type;
			tempBG.index = index;
			tempBG.cellType = cellClickType;
			tempBG.showUnuseEffect(isShowUnuseEffect);
			if (isShowUnuseEffect)
			{
				PackUtil.getInstance().equipCoolDownImage = tempBG;
			}
		}
	}
	
	
	
	
	
	
	/// <summary>
	/// 设置一键出售
	/// </summary>
	/// <param name="s">
	/// -1为初始化 出售还原状态 100223
	/// 0,包裹整理状态 100204
	/// 其它为批量赠送或一键出售状态 100203
	/// </param>
	public void updateSale(int s)
	{
		// Only changes the sale button text, except for -1, which also leaves sale mode, clears
		// the marks and unlocks zero-price items; saleBtn must exist.
		if (s == 0)
		{
			saleBtn.setText(LanUtil.getValue(100204));
		}
		else if (s == -1)//一键出售但啥都没选
		{
			saleBtn.setText(LanUtil.getValue(100223));
			PackUtil.getInstance().isAllSale = false;
			showSaleState(false);
			SetShopCellLock(false);
		}
		else
		{
			saleBtn.setText(LanUtil.getValue(100203));
		}
	}
	
	/// <summary>
	/// 刷新金钱相关的文本
	/// </summary>
	public void updateMoney()
	{
		// Needs the labels created in Start.
		goldText.text = PlayerData.getInstance().data.moneyData.gold.ToString();
		bindGoldText.text = PlayerData.getInstance().data.moneyData.bind_gold.ToString();
		copperText.text = PlayerData.getInstance().data.moneyData.copper.ToString();
		bindCopperText.text = PlayerData.getInstance().data.moneyData.bind_coppper.ToString();
	}
	
	public int getLockCount()
	{
		return lockMap.Count;
	}

	public int currDataIndex
	{
		get
		{
			return _currDataIndex;
		}
		set
		{
			_currDataIndex = value;
		}
	}
	
	public int perPageNum
	{
		get
		{
			return _perPageNum;
		}
	}
	
	/// <summary>
	/// 拍卖行
	/// </summary>
	public void setAuctionSaleLock()
	{
		// Bound items and items whose auction field is 0 get a mask and a lock; other filled cells
		// are unlocked.
		foreach (KeyValuePair<string, PackImage> dict in cellList)
		{
			if (!dict.Value.isEmpty)
			{
				if (dict.Value.Value.bind == ToolUtil.BINDED || ((ToolVO)(dict.Value.Value)).auction == 0)
				{
					dict.Value.initMasktexture();
					setCellLock(dict.Value.index, true);
				}
				else
					setCellLock(dict.Value.index, false);
			}
		}
	}

	/// <summary>
	/// 检查指定物品查找
	/// </summary>
	public void checkNewBie()
	{
		// With no guide target there is nothing to do; a target missing from the bag ends the
		// guide and logs an error.
		if (string.IsNullOrEmpty(NewBieUtil.curGuideThingID))
			return;

		ToolVO tool = PackListUtil.getInstance().getVoInBag(NewBieUtil.curGuideThingID);
		if (tool == null)
		{
			NewBieUtil.GuideOver();
			DebugManager.LogError(LanUtil.getValue(100320));
		}
		else
		{
			// getVoInBag builds a new ToolVO on each call, so the assignment makes only this copy's
			// index one-based. With 20 per page, a zero-based index of 24 becomes 25, giving page 25/20 +
			// 1 = 2; an index of 39 becomes 40, giving exactly page 2.
			if ((tool.index = tool.index + 1) > perPageNum)
			{
				// Ceiling of the one-based index over 20. listItemInitOver reads this right after
				// checkNewBie returns and jumps to the page, and showNewBie runs 1.4 s later.
				PackUtil.getInstance().openPackPage = (tool.index/perPageNum)
					+ (tool.index%perPageNum > 0 ? 1 : 0);
				Invoke("showNewBie" , 1.4f);
			}
			else
			{
				showNewBie();
			}
		}
	}
	
	
	/// <summary>
	/// 显示新手引导
	/// </summary>
	private void showNewBie()
	{
		// Searches only registered cells; a miss ends the guide, and a hit is shifted -90 on z
		// before the guide is shown on it.
		PackImage pack = getCellValueByID(NewBieUtil.curGuideThingID);
		if (pack == null)
		{
			NewBieUtil.GuideOver();
			DebugManager.Log(LanUtil.getValue(100320));
		}
		else
		{
			pack.transform.localPosition += new Vector3(0, 0, -90);
			NewBieUtil.ShowGuiding(pack, null, 1, 0.01f);
		}
	}
	
	/// <summary>
	/// Ids with a running cooldown, taken from coolMap's key collection.
	/// </summary>
	public ICollection getCoolId()
	{
		return coolMap.Keys;
	}
}
