/*
 * Shows the warehouse as a paged grid: Awake fixes 20 slots per page, and Start builds the
 * background panel and a DragList of four WarehouseItem pages. Once listItemInitOver has been
 * called four times, every page's cells and backgrounds are indexed by object name in cellList and
 * bgArr. setPackItemsData then copies slot data from the WarehouseUtil.warehouse hashtable into
 * them, one page or all pages at a time. Pages not yet built are created lazily on page turns, and
 * lockMap (slot index) and coolMap (item id) hold lock and cooldown state that is reapplied
 * whenever a cell gets a value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;
using UnityEngine;

public class WarehouseContainer : MonoBehaviour
{
	private static string bgStr = "bg";
	/// <summary>
	/// Keyed by GameObject name, so a cell for global slot n is looked up as "cell" followed by n.
	/// </summary>
	private Dictionary<string, PackImage> cellList;
	private Dictionary<string, PackCellImage> bgArr;
	private Hashtable lockMap;	
	private Hashtable coolMap;

	private PackImage _chooseItem;
	/// <summary>
	/// Shared scratch field: lookup methods store their result here, so any call that looks up a
	/// cell overwrites whatever an earlier call left in it.
	/// </summary>
	private PackImage tempImg = null;
	private PackCellImage tempBG = null;
	private bool isSetName = false;
	private UIPanel bgContain;
	private UIPanel imageContain;
	private Button sortBtn;
	private Button saleBtn;
	
	private int depth;
	private DragList dragList;
	private UISprite packBg;
	private int perColNum = 0;
	private int perRowNum = 0;

	/// <summary>
	/// Position (x, y) and size (z width, w height) of the baseboard sprite; setPackBg can replace
	/// it before or after Start.
	/// </summary>
	private Vector4 v = new Vector4( 180f, -158f, 460f, 390f); 	//小的
	private float timeTouchPhaseEnded = 0f;	
	private float inertiaDuration = 0.5f;//惯性时间
	private int _perPageNum = 0; 				//背包每页数据
	public int currPage = 1;
	private int _currDataIndex = 0;				//标签数据类型 0 背包 1 仓库
	private int maxPage = 4;// 暂时临时限制四页
	/// <summary>
	/// Window mode that picks the lock rule in setPackItemLock: 1 locks items for auction sale, 11
	/// locks bound items, and any other value locks nothing.
	/// </summary>
	private int cellClickType = 0;
	private CoolDownVO tempCoolVO = null;
	
	public float  StartPositionX  =  -2f;
	public float  EndPositionX =   1.3f;
	/// <summary>
	/// Lets the first page-1 scroll callback pass without refilling, because listItemInitOver
	/// already fills page 1.
	/// </summary>
	private bool isFirstTime = true;
	private static UIEventListener.VoidDelegate ha;

	private void Awake ()
	{
		// 5 columns by 4 rows gives 20 slots per page, matching the 20 slots each WarehouseItem
		// builds.
		perColNum = 5;
		perRowNum = 4;
		_perPageNum = perColNum * perRowNum;		
	}
	
	public void  dispose(){
		// Pending delayed calls would otherwise fire on a closed window.
		CancelInvoke("checkOpenEffect");
		CancelInvoke("initSecondPage");
		if(packBg != null)packBg = null;
		if(_chooseItem != null)_chooseItem.Clean();
		if(tempImg != null)tempImg.Clean();
		if(tempBG != null)tempBG.Clean();
		if(sortBtn != null){
			sortBtn = null;
		}
		if(dragList != null){
			dragList.dispose();
			dragList = null;
		}
		listItemIndex = 0;
		// Resetting the shared counters lets the next window's pages number from 1 again and
		// clears any pending page jump.
		WarehouseUtil.initTimes = 0;
		PackUtil.getInstance().initPageIndex = 1;
		PackUtil.getInstance().openPackPage = -1;
	}	

	public void setDepth(int d){
		depth = d;
		// Panels exist only after Start, which calls this again so that a depth set earlier is
		// still applied; the images and the list draw one level above the backgrounds.
		if(bgContain != null){
			bgContain.depth = d;
			imageContain.depth = d + 1;
			dragList.depth = d+1;
		}
	}

	// Use this for initialization
	void Start ()
	{
		bgContain = NGUITools.AddChild<UIPanel>(gameObject);
		bgContain.name = "loadImagePanel";
		bgContain.transform.localPosition = new Vector3(0,0,0.1f);
		bgContain.transform.localScale = Vector3.one;
		
		packBg = UICreate.createUISprite(bgContain.gameObject, "defaultBaseboard2",v.x,v.y,null,null,0);
		packBg.SetDimensions((int)v.z,(int)v.w);
		packBg.depth = 0;
		gameObject.transform.localScale = new Vector3(1f,1f,1f);

		//背包格子类
		lockMap = new Hashtable();
		coolMap = new Hashtable();
		bgArr = new Dictionary<string, PackCellImage>();
		cellList = new Dictionary<string, PackImage>();
		imageContain = gameObject.AddComponent<UIPanel>();

		#region 列表
		if(dragList == null){
			dragList = new DragList(gameObject,new Vector4(51f,-157f,446f,384f),DragList.Vertical,"dragList");
			
			dragList.isHorizontalPage = true;	
			// Each list cell is a WarehouseItem, so creating the cells runs
			// WarehouseItem.createChildren, which numbers the pages.
			dragList.setCell<WarehouseItem>(350,448,1,1,55f,-145);
			dragList.setLocation(128,-2, -2);	
			dragList.pageScrollCallBack = new DragList.PageScrollCallBack(PageCall);
			dragList.showPageDot(new Vector3(100,-338,0),30);		//分页圆点坐标处理
			dragList.depth = 0;
			dragList.setBarVisible(false);	
		}
		
		List<object> dataList = new List<object>();
		
		// Four null entries create the four pages; listItemInitOver waits for four init
		// notifications to match this count.
		for(int i=0;i<maxPage;i++)
		{
			dataList.Add(null);
		}
		dragList.setListData(dataList);
		
		#endregion

		setDepth(depth);
		// setName may run before Start has made bgContain; in that case it only sets this flag,
		// and the title is built here.
		if(isSetName){
			isSetName = false;
			setName();
		}
	}

	public void setPackBg(Vector4 _v){
		// Stored so that Start uses the new rectangle if the sprite does not exist yet.
		v = _v;
		if(packBg != null){
			packBg.transform.localPosition = new Vector3(v.x,v.y);
			packBg.SetDimensions((int)v.z,(int)v.w);
		}
	}
	public void setName(){
		if(bgContain != null){
			#region 名称
			UILabel titleLabel1;
			titleLabel1 = UICreate.createLabel(bgContain.gameObject,LanUtil.getValue(110469),134,43,100,30,20);
			titleLabel1.fontSize = 24;
			titleLabel1.effectStyle = UILabel.Effect.None;	
			UISprite packTitle = UICreate.createUISprite(bgContain.gameObject,"titleBg2",185f,44,null,null,0);
			packTitle.SetDimensions(216,34);

			// Moves an already created sort button to this window's layout; a button made later
			// keeps its own position.
			if (sortBtn != null) sortBtn.transform.localPosition = new Vector3 (341f, -392f);
			#endregion
		}else isSetName = true;
	}
	
	private void PageCall(int page,bool isDiff = true){//page 的序号 翻页回调
		// When the page really changes, the current and next pages are built if needed and the
		// current page is refilled. The sale overlay is reapplied on every callback.
		if(isDiff){
			currPage  = page;		
			if(!isFirstTime ||page >1)
			{
				initNextPage(currPage);
				initNextPage(currPage+1);	
				
				setPackItemsData(cellClickType,currPage,0);
			}
			isFirstTime = false;
		}
		moveCellList(page);
	}	
	
	public void setIsAllSale(bool isSale, bool isRemove = false)
	{		
		// Three modes: remove the sale button, create the sale button, or (when isSale is false)
		// create the sort button; existing buttons are not recreated.
		if(isRemove){
			if(saleBtn != null){
				GameObject.Destroy(saleBtn.gameObject);
			}
		}else if(isSale){
			if(saleBtn == null){
				saleBtn = UICreate.createButton(gameObject, LanUtil.getValue(100223),269,-362,80,50,24);
				saleBtn.onClick = onSaleClick;
			}
		}else	{
			if(sortBtn == null){
				sortBtn = UICreate.createButton(gameObject, LanUtil.getValue(100201),345,-395,125,60,24);
				sortBtn.labelColor = Color.white;
				sortBtn.setSize(125,60);
				sortBtn.FontSize = 28;
				sortBtn.effectStyle( UILabel.Effect.None,Color.white);
				sortBtn.onClick = onBtnClick;
			}
		}
	}

	public void setWarehouse()
	{		
		if(sortBtn == null){
			sortBtn = UICreate.createButton(gameObject, LanUtil.getValue(100201),345,-395,125,60,24);
			sortBtn.labelColor = Color.white;
			sortBtn.setSize(125,60);
			sortBtn.FontSize = 28;
			sortBtn.effectStyle( UILabel.Effect.None,Color.white);
			// In warehouse mode the sort button only raises "sSortWarehouse" and skips the lock
			// check that onBtnClick makes.
			sortBtn.onClick = (go)=>{AppFacade.getInstance().SendNotification("sSortWarehouse");};
		}
	}
	
	private void onSaleClick(GameObject gameObject){
		// The button label acts as the state. The first label switches to the second and enters
		// sale mode, and the second label cancels through updateSale(-1). The final check runs
		// after those changes, so only the third label, set through updateSale, sends the sell-all
		// request.
		if(saleBtn.getText() == LanUtil.getValue(100223)){
			saleBtn.setText(LanUtil.getValue(100204));
			PackUtil.getInstance().isAllSale = true;
			showSaleState(true);
			SetShopCellLock(true);
		}else if(saleBtn.getText() ==  LanUtil.getValue(100204)){
			updateSale(-1);
			SetShopCellLock(false);
		}
		if(saleBtn.getText() == LanUtil.getValue(100203))
		{
			AppFacade.getInstance().SendNotification("sSaleAllItem");
		}
	}
	
	private void showSaleState(bool isSale){
		foreach(KeyValuePair<string,PackImage> cell in cellList){
			// Empty cells always get the overlay turned off; others follow isSale.
			if(cell.Value == null || cell.Value.Value ==null || cell.Value.isEmpty){
				cell.Value.showSaleState(false,false);
			}else{
				cell.Value.showSaleState(isSale,false);
			}
		}
	}
	
	//排序点击
	private void onBtnClick(GameObject gameObject){		
		// Sorting is refused while any slot is locked.
		if(checkLock()){
			return;
		}
		AppFacade.getInstance().SendNotification("sPackSort",2);
	}	

	private void moveCellList(int page){
		// Runs only in sell-all mode. Items with no system price stay locked, and each filled cell
		// shows whether its slot is already in allSaleList.
		if(PackUtil.getInstance().isAllSale){
			SetShopCellLock(true);
			foreach(KeyValuePair<string,PackImage> cell in cellList){
				if(cell.Value == null || cell.Value.Value ==null || cell.Value.isEmpty){
					cell.Value.showSaleState(false,false);
				}else cell.Value.showSaleState(true,PackUtil.getInstance().allSaleList.ContainsKey(cell.Value.Value.index));
			} 
		}
	}
	
	private bool checkLock(){
		if(getLockCount() > 0){
			OperateAlert.getInstance().show(LanUtil.getValue("100202"));	//操作物品异常
			return true;
		}
		return false;
	}
	
	#region 背包物品数据
	
	private void setPackItemLock(){
		switch(cellClickType){
		case 1:
			setAuctionSaleLock();
			break;
		case 11:
			SetCellBlack();			
			break;
		}	
	}


	private void	SetShopCellLock(bool isLock){		
		foreach( KeyValuePair<string, PackImage> cell in cellList )
		{
			// Empty cells are skipped; a filled cell is locked when its ToolVO system price is 0
			// and unlocked otherwise.
			if(!cell.Value.isEmpty)
			{				
				if((cell.Value.Value as ToolVO).sysPrice == 0) setCellLock( cell.Value.index, isLock);
				else setCellLock( cell.Value.index, false);
			}
		}
	}
	private void SetCellBlack()
	{
		foreach(KeyValuePair<string,PackImage> cell in cellList){
			if(!cell.Value.isEmpty){
				// Bound items are masked and locked; other filled items are unlocked.
				if(cell.Value.Value.bind == ToolUtil.BINDED){
					cell.Value.initMasktexture();
					setCellLock(cell.Value.index,true);
				}else setCellLock(cell.Value.index,false);
			}
		}
	}
	
	private int listItemIndex = 0;
	public void listItemInitOver(){
		listItemIndex++;
		// Nothing happens until all four pages have reported. After that every page's cells are
		// gathered, and a name already present is skipped, so repeat calls add no duplicates.
		if(listItemIndex<4)return;
		WarehouseItem item;
		List<PackImage> list;
		List<PackCellImage> bgList;
		int len;
		int num = dragList.getTileList.cellList.Count;
		for(int i=0;i<num;i++){
			item = dragList.getTileList.cellList[i] as WarehouseItem;
			
			list = item.celllist;
			len = list.Count;
			for(int j=0;j<len;j++){
				if(!cellList.ContainsKey(list[j].name))cellList.Add(list[j].name,list[j]);
			}
			bgList = item.bgarr;
			len = bgList.Count;
			for(int j=0;j<len;j++){
				if(!bgArr.ContainsKey(bgList[j].name))bgArr.Add(bgList[j].name,bgList[j]);
			}
		}
		// Fills page 1 first. checkNewBie runs before openPackPage is read, so a page it sets is
		// jumped to here straight away.
		setPackItemsData(cellClickType,1,0);
		checkNewBie();
		if(PackUtil.getInstance().openPackPage != -1){
			currPage = PackUtil.getInstance().openPackPage;
			initNextPage(currPage);
			dragList.jumpToPage(currPage,false);
			// Invoke finds these methods by name, so renaming initJumpNextPage, initSecondPage or
			// checkOpenEffect breaks the delayed calls.
			Invoke("checkOpenEffect",1.5f);
			Invoke("initJumpNextPage",0.8f);
		}else{
			Invoke("initSecondPage",0.8f);
		}
	}
	
	void initJumpNextPage(){
		// Builds the page after the one jumped to, then clears the jump request so later openings
		// start at page 1.
		initNextPage(PackUtil.getInstance().openPackPage+1);
		PackUtil.getInstance().openPackPage = -1;
	}
	
	void initSecondPage(){
		initNextPage(2);
	}
	
	void initNextPage(int pageIndex){
		if(dragList == null)return;
		// pageIndex is 1-based; a page beyond the list, such as 5 of 4 when PageCall asks for
		// currPage+1 on the last page, is ignored.
		if(dragList.getTileList == null || dragList.getTileList.cellList == null || pageIndex > dragList.getTileList.cellList.Count)return;
		WarehouseItem next = dragList.getTileList.cellList[pageIndex-1] as WarehouseItem;
		// Only the first request for a page builds it, registers its new cells and fills it; later
		// requests do nothing.
		if(!next.isInit()){
			next.initThisPage();
			List<PackImage> list = next.celllist;
			for(int i=0;i<list.Count;i++){
				if(!cellList.ContainsKey(list[i].name))cellList.Add(list[i].name,list[i]);
			}
			List<PackCellImage> bgList = next.bgarr;
			for(int i=0;i<bgList.Count;i++){
				if(!bgArr.ContainsKey(bgList[i].name))bgArr.Add(bgList[i].name,bgList[i]);
			}
			setPackItemsData(cellClickType,pageIndex,0);
		}
	}	
	
	public int currDataIndex {
		get { return _currDataIndex; }
		set { _currDataIndex = value;}
	}

	public int perPageNum {
		get { return _perPageNum; }
	}


	public void setPackItemsData(int windowType = 0,int page  = 0,int dataIndex = 0) {
		// A windowType of 0 keeps the current mode, so callers that pass only a page keep the
		// active lock rule.
		if(windowType > 0) cellClickType = windowType;
		if(dataIndex != currDataIndex) currDataIndex = dataIndex;		
		
		// Before listItemInitOver has indexed the cells there is nothing to fill.
		if(cellList == null || cellList.Count == 0 )return;
		
		float t1 =Time.realtimeSinceStartup;
		Hashtable hm = WarehouseUtil.warehouse;
		if(hm == null) {
			return;
		}	

		int start = 0;
		int end = hm.Count;
		int liststart = 0;
		int listend = maxPage * perPageNum;
		// A page narrows the range to that page. Example with 27 stored slots and page 2: start
		// 20, lastnum 7, end 27, listend 40. Cells 20 to 26 get values and 27 to 39 are hidden.
		// With only 15 stored slots, lastnum is -5, so end stays 20 and the whole page is hidden.
		// Page 0 fills slots 0 to Count-1 and hides the rest up to 80.
		if(page > 0){
			resetAllBGValue(page);
			listend = page * perPageNum;
			start = (page-1) * perPageNum;
			int lastnum = hm.Count - start;
			lastnum = lastnum > perPageNum ? 	perPageNum : lastnum;
			end = start+(lastnum < 0 ? 0 : lastnum);
			liststart = start;		
		}
		int bgtype = 1;
		for(int i =liststart; i<end;i++){					//更新背包数据
			// The hashtable is indexed by the slot number, and a missing slot yields null, which
			// clears that cell.
			setCellValue("cell"+i.ToString(),hm[i] as IToolVO,windowType);
			setBgData(liststart,bgtype,i,false);
			liststart ++;
		}
		for(int i =liststart; i<listend;i++){
			setCellVisible("cell"+i.ToString(),false);
			// On data tab 0, empty slots up to PACK_MAX_CAPACITY get background type 2 and those
			// beyond it get type 0; other tabs always use type 1.
			if(currDataIndex == 0){
				if(i > PackConfig.PACK_MAX_CAPACITY -1)bgtype = 0;
				else bgtype = 2;
			}else{
				bgtype = 1;
			}
			setBgData(i,bgtype,liststart,liststart == PackListUtil.getInstance().packCounts);
			liststart ++;
		}
		//设置锁定
		setPackItemLock();
	}
	
	//更新背包物品
	public void updateItems(UpdateVO vo){
		if(vo == null)return;
		IToolVO newVO = null;
		// The full refresh at the end is needed when data tab 0 is shown, or when a changed item's
		// pack type matches the shown tab; once isOther becomes true it stays true for the rest of
		// the loop.
		bool isCurr = 0 == currDataIndex;
		bool isOther = false;
		int packType = -1;
		bool isReset = false;
		if(vo.type == UpdateConfig.ADD){
			foreach(PackUpdateVO info in vo.uList){
				PackUpdateVO updateVO = info;
				packType = updateVO.packType;
				// Only updates for the warehouse pack are applied here.
				if(packType != PackCategory.WAREHOUSE_PACK)continue;
				PLUUpdateItem item = new PLUUpdateItem();
				item.data = updateVO;
				newVO =  PackListUtil.getInstance().fillProp(item);
				WarehouseUtil.warehouse[updateVO.index] = newVO;
				//存在已有物品情况
				PackImage oldCell =	 getCellValueByIndex(updateVO.index );
				// A cell already showing that slot just gets the new value; otherwise a full
				// refresh is needed to place the item.
				if(oldCell != null){
					oldCell.Value = WarehouseUtil.warehouse[updateVO.index] as IToolVO;
				}else{
					isOther = ToolUtil.getItemPackType(updateVO.id) == currDataIndex?true:isOther;
					if(isCurr || isOther)isReset = true;
				}

			}
		}else{
			foreach(PackUpdateVO updateVO in vo.uList){
				(WarehouseUtil.warehouse[updateVO.index] as IToolVO).counts = (WarehouseUtil.warehouse[updateVO.index] as IToolVO).counts - updateVO.count;
				// A slot whose count drops to 0 or below is emptied in the data.
				if((WarehouseUtil.warehouse[updateVO.index] as IToolVO).counts <= 0)WarehouseUtil.warehouse[updateVO.index] = null;
				
				PackImage obj = getCellValueByIndex(updateVO.index);
				// An update without an item id takes it from the cell showing that slot, so the
				// pack-type check below can still run.
				if(obj != null && updateVO.id == null){
					updateVO.id = obj.Value.id;
				}
				if(updateVO == null || updateVO.id == null)continue;				
				isOther = ToolUtil.getItemPackType(updateVO.id) == currDataIndex?true:isOther;
				bool isDel = delCellValueByIndex(updateVO.index,updateVO.count);		//更新单元格物品信息
				//如果不是当前类型则不需要刷新
				if((isCurr || isOther) && isDel)isReset = true;
			}
		}
		// With no page given, the refresh covers all slots.
		if(isReset)setPackItemsData(cellClickType);
	}

	#endregion	
	
	#region 格子物品数据(包括背景&记录位置&所属背包类型)
	/// <summary>
	/// Linear scan over every cell for the first one whose item sits in this slot; empty cells are
	/// skipped, and null means no match.
	/// </summary>
	public PackImage getCellValueByIndex(int index){
		tempImg = null;
		foreach(KeyValuePair<string,PackImage> cell in cellList)
		{			
			if(cell.Value == null || cell.Value.Value ==null){
				continue;
			}
			if(cell.Value.Value.index == index)
			{
				tempImg = cell.Value;
				break;
			}
		}
		if(tempImg == null || tempImg.Value == null){
			return null;
		}else{
			return tempImg;
		}
	}
	
	/// <summary>
	/// 通过物品ID得到格子数据对象
	/// </summary>
	/// <param name="id">物品唯一序号</param>
	/// <returns>物品使用格子序列ID</returns>
	public PackImage getCellValueByID(string id){
		// Same scan as getCellValueByIndex but by item id; before Start has built cellList it
		// returns null.
		if(cellList == null)return null;
		tempImg = null;			
		foreach(KeyValuePair<string,PackImage> cell in cellList)
		{			
			if(cell.Value == null || cell.Value.Value ==null){
				continue;
			}
			if(cell.Value.Value.id == id)
			{
				tempImg = cell.Value;
				break;
			}
		}
		if(tempImg == null || tempImg.Value == null){
			return null;
		}else{
			return tempImg;
		}
	}

	private PackImage getCellValueByKey(string key){
		tempImg = null;
		if(!cellList.TryGetValue(key, out tempImg))
		{
			tempImg = null;
		}
		return tempImg;
	}
	
	/// <summary>
	/// 设置格子对应物品信息，key值找对应的格子使用,cellType对应格子类型
	/// </summary>
	public void setCellValue(string key, IToolVO Value,int cellType){
		// The cell is made active even when Value is null; lock and cooldown state is checked only
		// for a real item.
		tempImg = getCellValueByKey(key);
		if(tempImg != null)
		{
			tempImg.Value = Value;
			tempImg.cellType = cellType;
			if(Value != null)checkCellState(tempImg);
			tempImg.gameObject.SetActive(true);
		}
	}

	private void checkCellState(PackImage img){
		if(img == null || img.Value == null)return;
		// lockMap stores each locked slot as its own value, so a slot present in the map is always
		// shown locked.
		if( lockMap.Contains(img.Value.index) ){
			int lockIndex =  (int)lockMap[ img.Value.index];
			if(img.Value.index == lockIndex)img.lockImg(true);
			else img.lockImg(false);
		}
		// A Hashtable indexer returns null for a missing key, so items without a cooldown entry
		// are skipped.
		tempCoolVO = coolMap[img.Value.id] as CoolDownVO;
		if(tempCoolVO != null){
			if(img.Value.id == tempCoolVO.id)img.showCool(tempCoolVO.percent,tempCoolVO.elapsedTime,tempCoolVO.totalTime);
		}
	}
	
	/// <summary>
	/// 更新格子中物品数量
	/// </summary>
	/// <param name="index">物品存储索引</param>
	/// <param name="count">物品数量</param>
	/// <returns>物品是否已用完</returns>
	public bool delCellValueByIndex(int index, int count){
		tempImg = getCellValueByIndex(index);
		if(tempImg != null)
		{
			// Decrements the displayed count. Example: 5 held, 5 removed gives 0, which returns
			// true (used up); 5 held, 2 removed gives 3, which returns false. An unknown slot also
			// returns false.
			tempImg.counts = tempImg.counts - count;
			if(tempImg.counts>0)
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// 清空所有格子对应物品信息
	/// </summary>
	public void resetAllCellValue(){
		foreach(KeyValuePair<string,PackImage> cell in cellList)
		{
			if(cell.Value.Value != null)cell.Value.Value = null;
		}
		// The chosen item is dropped too, since its cell no longer holds data.
		_chooseItem = null;
	}
	
	public void resetAllBGValue(int page){
		if(page > 0){
			// Clears the range of the page given as argument.
			int start = (page -1) * perPageNum; 
			int end = page * perPageNum;
			string key;
			for(int i=start;i< end;i++){
				if(i >= bgArr.Count)break;
				key = LanUtil.StringProfile(bgStr,i.ToString());
				if(bgArr.ContainsKey(key))
					bgArr[key].Value = null;				
			}
		}else{
			foreach(KeyValuePair<string,PackCellImage> cell in bgArr)
			{
				cell.Value.Value = null;
			}
		}
		
	}
	
	/// <summary>
	/// 设置格子是否可见
	/// </summary>
	/// <param name="key">格子ID</param>
	/// <param name="visible">格子是否可见</param>
	public void setCellVisible(string key, bool visible){
		tempImg = getCellValueByKey(key);		
		// Unity's bool conversion treats both a missing cell and a destroyed one as false.
		if(tempImg)
		{			
			tempImg.gameObject.SetActive(visible);
		}
	}
	
	/// <summary>
	/// 设置格子是否可锁定
	/// </summary>
	/// <param name="index">格子ID</param>
	/// <param name="lockType">格子是否可锁定</param>
	public void setCellLock(int index, bool lockType){
		tempImg = getCellValueByIndex(index);				
		if(tempImg != null)
		{
			tempImg.lockImg(lockType);
		}
		// lockMap is updated even when no cell currently shows that slot, so the lock applies once
		// the item is displayed; getLockCount counts these entries.
		if(lockType){
			lockMap[index] = index;
		}else{
			lockMap.Remove(index);
		}
	}	
	
	/// <summary>
	/// 设置背包格子类型
	/// </summary>
	/// <param name="cellIndex">格子索引 用于刷新用</param>
	/// <param name="type">背包格子类型</param>
	/// <param name="index">背包格子物品索引ID 用于话用背包点击使用</param>
	public void setBgData(int cellIndex, int type,int index,bool isShowUnuseEffect = false){
		tempBG = null;	
		string key = LanUtil.StringProfile(bgStr,cellIndex.ToString());
		PackCellImage obj;
		if( bgArr.TryGetValue(key, out obj) )
		{
			tempBG = obj;
		}	
		
		// An unknown key leaves tempBG null and nothing is changed.
		if(tempBG)
		{
			tempBG.bgType = type;
			tempBG.index = index;						
			tempBG.cellType = cellClickType;						
		}
	}
	
	/// <summary>
	/// 给未开启的背包格子开启提示
	/// </summary>
	/// <param name="index">背包格子索引</param>
	/// <param name="cost">开启背包花费</param>
	/// <param name="moneyType">货币类型</param>
	public void setUnUSEBGCoolDown(int index ,int cost, int moneyType = 3){
		if(bgArr == null)return;
		// Only the first background whose stored slot matches gets the cost.
		foreach(KeyValuePair<string,PackCellImage> cell in bgArr)
		{
			tempBG = cell.Value;
			
			if(tempBG.index == index){
				tempBG.money = cost;
				tempBG.moneyType = moneyType;
				break;
			}
		}
	}
	#endregion
	
	/// <summary>
	/// 一键出售标签可点击状态 0 可点击 -1  可取消出售状态 1 一键出售状态不可点击
	/// </summary>
	/// <param name="s">状态</param>
	public void updateSale(int s){
		// -1 also leaves sell-all mode: the global flag, the overlays and the price locks are all
		// reset.
		if(s == 0){
			saleBtn.setText(LanUtil.getValue(100204));
		}else if(s == -1){
			saleBtn.setText(LanUtil.getValue(100223));
			PackUtil.getInstance().isAllSale = false;
			showSaleState(false);
			SetShopCellLock(false);
		}else{ 
			saleBtn.setText(LanUtil.getValue(100203));
		}
	}

	
	public int getLockCount(){
		return lockMap.Count;
	}
	
	public void setAuctionSaleLock(){
		foreach(KeyValuePair<string,PackImage> cell in cellList){			
			if(!cell.Value.isEmpty){
				// Items that are bound or have auction set to 0 are masked and locked; other
				// filled items are unlocked.
				if(cell.Value.Value.bind == ToolUtil.BINDED || (cell.Value.Value as ToolVO).auction == 0){					
					cell.Value.initMasktexture();
					setCellLock(cell.Value.index,true);
				}else{
					setCellLock(cell.Value.index,false);
				}
			}
		}
	}
	
	public void checkNewBie(){
		// Runs only while a guide target is set; a target not found in the bag is cleared and
		// logged.
		if(string.IsNullOrEmpty(NewBieUtil.curGuideThingID))return;
		ToolVO vo = PackListUtil.getInstance().getVoInBag(NewBieUtil.curGuideThingID);
		if(vo == null){
			NewBieUtil.curGuideThingID = null;
			DebugManager.LogError(LanUtil.getValue(107559));
			return;
		}
		// getVoInBag builds a new ToolVO on each call, so adding one to vo.index changes only this
		// copy. Example with 20 per page: a stored index
		// of 20 becomes 21, which is above 20, so the page is 21/20 + 1 = 2.
		if((vo.index += 1) > perPageNum){
			PackUtil.getInstance().openPackPage = vo.index/perPageNum+(vo.index%perPageNum>0?1:0);			
			// The delay gives the page jump made in listItemInitOver time to finish before the
			// guide looks for the cell.
			Invoke("showNewBie",1.4f);
		}else{
			showNewBie();
		}		
	}
	
	private void showNewBie(){		
		PackImage img = getCellValueByID(NewBieUtil.curGuideThingID);
		// The target is cleared before the lookup, so the guide is attempted once even when the
		// cell is not found.
		NewBieUtil.curGuideThingID = null;
		if(img == null){
			DebugManager.LogError(LanUtil.getValue(107560));
			return;
		}		
		// Moves the cell -90 on z before the guide is shown on it.
		img.transform.localPosition+= new Vector3(0,0,-90);
		NewBieUtil.ShowGuiding(img,null,1,0.01f);
	}
}
