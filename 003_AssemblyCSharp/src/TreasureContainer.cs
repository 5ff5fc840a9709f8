/*
 * Shows the treasure stock as a DragList of 10 horizontal pages, each a WarehouseItem of 5 by 4
 * cells. Start builds the panels, the background, the list and the take-out button. Each page
 * reports through listItemInitOver, and after the tenth report their cell and background images
 * are gathered into cellList and bgArr by name. Pages are filled lazily from
 * TreasureUtil.treasureStock by setPackItemsData, driven by page turns and delayed Invoke calls.
 * Sale, auction and bound locks are kept in lockMap and cell masks, and updateItems applies add
 * and remove updates to the stock table and the visible cells.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class TreasureContainer : MonoBehaviour
{
	private int perColNum = 0;
	private int perRowNum = 0;
	private int _perPageNum = 0;
    /// <summary>
    /// Maps each cell image's name to its PackImage; setCellValue looks cells up by "cell" plus the
    /// slot index, and duplicate names are skipped when filling.
    /// </summary>
    private Dictionary<string, PackImage> cellList;
    private static string bgStr = "bg";
    /// <summary>
    /// Background images keyed by names built from bgStr and the slot index, the same form
    /// setBgData and resetAllBGValue look up.
    /// </summary>
    private Dictionary<string, PackCellImage> bgArr;
    /// <summary>
    /// Locked slot indices, stored as both key and value; its count drives checkLock.
    /// </summary>
    private Hashtable lockMap;
    /// <summary>
    /// Cooldown data keyed by item id, read by checkCellState.
    /// </summary>
    private Hashtable coolMap;
    private PackImage _chooseItem;
    /// <summary>
    /// Scratch field reused by the lookup and set methods; each call overwrites it, so its value
    /// only holds right after the call that set it.
    /// </summary>
    private PackImage tempImg;
    private PackCellImage tempBG;
    private UIPanel bgContain;
    private UIPanel imageContain;
    private Button sortBtn;
    private Button saleBtn;
    private int depth;
    private bool isSetName = false;
    private DragList dragList;
    private UISprite packBg;
    public int currPage = 1;
    private int _currDataIndex = 0;
    private CoolDownVO tempCoolVO;

    /// <summary>
    /// Background sprite placement: x and y are the local position, z and w the width and height,
    /// applied in Start and setPackBg.
    /// </summary>
    private Vector4 v = new Vector4(180, -158, 460, 390);

    private float timeTouchPhaseEnded = 0;
    private float inertiaDuration = 0.5f;
	private int maxPage = 10;

    private int cellClickType = 0;
    public float StartPositionX = -2;
    public float EndPositionX = 1.3f;

    /// <summary>
    /// Lets the first page-1 callback from the DragList pass without refilling data, since
    /// listItemInitOver already fills page 1.
    /// </summary>
    private bool isFirstTime = true;

    /// <summary>
    /// Counts listItemInitOver calls; cells are collected only once this reaches maxPage.
    /// </summary>
    private int listItemIndex = 0;

    public void dispose()
    {
        // Pending delayed calls are cancelled so they don't run against the disposed list.
        CancelInvoke("checkOpenEffect");		// 延后开启几个
        CancelInvoke("initSecondPage");
        if (packBg != null) packBg = null;
        if (_chooseItem != null) _chooseItem.Clean();
        if (tempImg != null) tempImg.Clean();
        if (tempBG != null) tempBG.Clean();
        if (sortBtn != null)
        {
            sortBtn = null;
        }
        if (dragList != null)
        {
            dragList.dispose();
            dragList = null;
        }
        listItemIndex = 0;
        // Resets shared static paging state so the next open starts again at page 1 with no
        // pending jump.
        WarehouseUtil.initTimes = 0;
        PackUtil.getInstance().initPageIndex = 1;
        PackUtil.getInstance().openPackPage = -1;
    }

    private void Awake()
    {
        // 5 by 4 gives 20 cells per page, so the 10 pages cover slot indices 0 to 199.
        perColNum = 5;
        perRowNum = 4;
        _perPageNum = perColNum * perRowNum;
    }

    public void setDepth(int d)
    {
        depth = d;
        // Before Start has created the panels, only depth is stored; Start calls setDepth again to
        // apply it. The image panel and the list sit one level above the background.
        if (bgContain != null)
        {
            bgContain.depth = d;
            imageContain.depth = d + 1;
            dragList.depth = d + 1;
        }
    }

    // Use this for initialization
    void Start()
    {

        bgContain = NGUITools.AddChild<UIPanel>(gameObject);
        bgContain.name = "loadImagePanel";
        bgContain.transform.localPosition = new Vector3(0, 0, 0.1f);
        bgContain.transform.localScale = Vector3.one;

        packBg = UICreate.createUISprite(bgContain.gameObject, "defaultBaseboard2", v.x, v.y);
        packBg.SetDimensions((int)v.z, (int)v.w);
        packBg.depth = 0;

        gameObject.transform.localScale = new Vector3(1, 1, 1);
        lockMap = new Hashtable();
        coolMap = new Hashtable();

        bgArr = new Dictionary<string, PackCellImage>();
        cellList = new Dictionary<string, PackImage>();

        imageContain = gameObject.AddComponent<UIPanel>();
        if (dragList == null)
        {
            dragList = new DragList(gameObject, new Vector4(51, -157, 446, 384), DragList.Vertical, "dragList");
            dragList.isHorizontalPage = true;
            dragList.setCell<WarehouseItem>(350, 448, 1, 1, 55, -145);
            dragList.setLocation(128, -2, -2);
            dragList.pageScrollCallBack = PageCall;
            dragList.showPageDot(new Vector3(16, -338, 0), 30);
            dragList.depth = 0;
            dragList.setBarVisible(false);
        }
		
        // One null entry per page: the DragList creates one WarehouseItem per entry, and each
        // later reports in through listItemInitOver.
        List<object> list = new List<object>();


		for (int i = 0; i < maxPage; i++)
		{
			list.Add(null);
		}

        dragList.setListData(list);

		

        Button gotoBtn = UICreate.createButton(gameObject, LanUtil.getValue(110418), 190, -392);
        gotoBtn.labelColor = Color.white;
        gotoBtn.name = "sortBtn";
        gotoBtn.setSize(125, 60);
        gotoBtn.effectStyle(UILabel.Effect.None, Color.white);
        // Takes out stock with opt 1 and item_index 0, requests fresh stock info 0.1 s later
        // through refresh, and returns the list to page 1.
        gotoBtn.onClick = delegate(GameObject go)
        {
            Hashtable param = new Hashtable();
            param["opt"] = 1;
            param["item_index"] = 0;
            AppFacade.getInstance().SendNotification("sTakeOutTreasureStock", param);
			Invoke("refresh",0.1f);
            gotoPage1();
        };
        
        setDepth(depth);
        // Applies a setName call that arrived before Start created bgContain.
        if (isSetName)
        {
            isSetName = false;
            setName();
        }

    }

    /// <summary>
    /// Initialises page 1 and jumps to it without animation; 0.8 s later initJumpNextPage prepares
    /// page 2 (openPackPage is 1 here) and clears openPackPage back to -1.
    /// </summary>
    private void gotoPage1()
    {
        currPage = 1;
        PackUtil.getInstance().openPackPage = 1;
        initNextPage(currPage);
        dragList.jumpToPage(currPage, false);
        Invoke("checkOpenEffect", 1.5f);
        Invoke("initJumpNextPage", 0.8f);
    }

	private void refresh()
	{
		AppFacade.getInstance().SendNotification("sTreasureStockInfo");
	}

    public void setPackBg(Vector4 _v)
    {
        v = _v;
        if (packBg != null)
        {

            packBg.transform.localPosition = new Vector3(v.x, v.y);
            packBg.SetDimensions((int)v.z, (int)v.w);
        }
    }

    public void setName()
    {
        if (bgContain != null)
        {
            UILabel lblName = UICreate.createLabel(bgContain.gameObject, LanUtil.getValue(110419), 134, 43);                      
            lblName.fontSize = 24;
            lblName.effectStyle = UILabel.Effect.None;


            UISprite lblBg = UICreate.createUISprite(bgContain.gameObject, "titleBg2", 185, 44);
		    lblBg.SetDimensions(216, 34);  

            if (sortBtn != null)
            {
                sortBtn.transform.localPosition = new Vector3(341, -392);
            }
        }
        else
            isSetName = true;
    }

    /// <summary>
    /// DragList page callback. On a real page change it prepares the current and next page and
    /// refills the current page's data; the first call for page 1 is skipped because
    /// listItemInitOver has already filled it. Sale marks are refreshed on every call.
    /// </summary>
    private void PageCall(int page, bool isDiff = true)
    {
        if (isDiff)
        {
            currPage = page;

            if (!isFirstTime || page > 1)
            {
                initNextPage(currPage);
                initNextPage(currPage + 1);
                setPackItemsData(cellClickType, currPage);
            }
            isFirstTime = false;
        }
        moveCellList(page);
    }

    /// <summary>
    /// isRemove destroys the sale button. Otherwise isSale true creates the sale button and false
    /// creates the sort button, each only once.
    /// </summary>
    public void setIsAllSale(bool isSale, bool isRemove = false)
    {
        if (isRemove)
        {
            if (saleBtn != null)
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
                    saleBtn = UICreate.createButton(gameObject, LanUtil.getValue(100223), 269, -362, 80, 50);
                    saleBtn.onClick = onSaleClick;
                }

            }
            else
            {
                if (sortBtn == null)
                {
                    sortBtn = UICreate.createButton(gameObject, LanUtil.getValue(100201), 345, -395);
                    sortBtn.labelColor = Color.white;
                    sortBtn.setSize(125, 60);
                    sortBtn.FontSize = 28;
                    sortBtn.effectStyle(UILabel.Effect.None, Color.white);
                    sortBtn.onClick = onBtnClick;
                }
            }
        }
    }

    /// <summary>
    /// The button label holds the sale state. 100223 starts selection mode: it sets isAllSale,
    /// shows sale marks and locks zero-price items. 100204 cancels through updateSale(-1). 100203,
    /// set by updateSale with any other value, sends sSaleAllItem. The first branch changes the
    /// label to 100204, so one click never runs two steps.
    /// </summary>
    private void onSaleClick(GameObject gameObject)
    {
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
        // Cells with no item always get the mark hidden; filled cells follow isSale.
        foreach (KeyValuePair<string, PackImage> item in cellList)
        {
            if (item.Value == null || item.Value.Value == null || item.Value.isEmpty)
            {
                item.Value.showSaleState(false, false);
            }
            else
            {
                item.Value.showSaleState(isSale, false);
            }
        }
    }

    #region 按钮事件

    private void onBtnClick(GameObject gameObject)
    {
        // Sorting is refused while any slot is locked; checkLock shows the alert.
        if (checkLock()) return;
        gotoPage1();
        AppFacade.getInstance().SendNotification("sPackSort", 6);
    }

    /// <summary>
    /// Only acts in sale mode: it relocks zero-price items and marks each filled cell as selected
    /// when its slot index is in allSaleList.
    /// </summary>
    private void moveCellList(int page)
    {
        if (PackUtil.getInstance().isAllSale)
        {
            SetShopCellLock(true);
            

            foreach (KeyValuePair<string, PackImage> item in cellList)
            {
                if (item.Value == null || item.Value.Value == null || item.Value.isEmpty)
                {
                    item.Value.showSaleState(false, false);
                }
                else
                    item.Value.showSaleState(true, PackUtil.getInstance().allSaleList.ContainsKey(item.Value.Value.index));
            }
        }
    }

    /// <summary>
    /// 检测是否存在锁
    /// </summary>
    /// <returns></returns>
    private bool checkLock()
    {
        if (getLockCount() > 0)
        {
            OperateAlert.getInstance().show(LanUtil.getValue("100202"));
            return true;
        }
        return false;
    }


    #endregion
    /// <summary>
    /// cellClickType 1 applies auction locks and 11 greys and locks bound items; other types leave
    /// the locks as they are.
    /// </summary>
    private void setPackItemLock()
    {
        switch (cellClickType)
        {
            case 1:
                {
                    setAuctionSaleLock();
                    break;
                }
            case 11:
                {
                    SetCellBlack();
                    break;
                }
        }
    }
    /// <summary>
    /// Items with sysPrice 0 are locked when isLock is true; priced items are always unlocked.
    /// Empty cells are skipped, and a filled cell's value must be a ToolVO.
    /// </summary>
    private void SetShopCellLock(bool isLock)
    {
        foreach (KeyValuePair<string, PackImage> item in cellList)
        {
            if (!item.Value.isEmpty)
            {
				if ((item.Value.Value as ToolVO).sysPrice == 0) setCellLock(item.Value.index, isLock);
				else setCellLock(item.Value.index, false);
            }
        }
    }
    private void SetCellBlack()
    {
        foreach (KeyValuePair<string, PackImage> item in cellList)
        {
            if (!item.Value.isEmpty)
            {
                if (item.Value.Value.bind == ToolUtil.BINDED)
                {
                    item.Value.initMasktexture(); //灰色
                    setCellLock(item.Value.index, true);
                }
                else setCellLock(item.Value.index, false);
            }
        }
    }
    /// <summary>
    /// 当前打开几个子项，计算出完成的包裹图片列表,设置cellList数据
    /// </summary>
    public void listItemInitOver()
    {
        // Each page calls this once; with maxPage at 10, only the tenth call goes on.
        listItemIndex++;
        if (listItemIndex < maxPage) return;

        WarehouseItem item;
        List<PackImage> packImgList;
        List<PackCellImage> packImgBG;
        int i = 0;

        int len = dragList.getTileList.cellList.Count;
        int len1;
        for (int a = 0; a < len; a++)
        {
            item = dragList.getTileList.cellList[a] as WarehouseItem;
            packImgList = item.celllist;
            len1 = packImgList.Count;
            for (i = 0; i < len1; i++)
            {
                if (!cellList.ContainsKey(packImgList[i].name)) cellList.Add(packImgList[i].name, packImgList[i]);
            }

            packImgBG = item.bgarr;
            len1 = packImgBG.Count;
            for (i = 0; i < len1; i++)
            {
                if (!bgArr.ContainsKey(packImgBG[i].name)) bgArr.Add(packImgBG[i].name, packImgBG[i]);
            }
        }
        // Fills page 1 and starts the newbie guide on its first cell.
        setPackItemsData(cellClickType, 1);
        ShowNewbie();
        //判断是否是打开包裹跳转而进来此方法，根据当前页index进行设置dragList
        if (PackUtil.getInstance().openPackPage != -1)
        {
            currPage = PackUtil.getInstance().openPackPage;
            initNextPage(currPage);
            dragList.jumpToPage(currPage, false);
            Invoke("checkOpenEffect", 1.5f);
            Invoke("initJumpNextPage", 0.8f); 
        }
        else
        {
            // Without a pending jump, page 2 is prepared 0.8 s later so the first swipe finds it
            // ready.
            Invoke("initSecondPage", 0.8f);
        }
    }
    /// <summary>
    /// 需要延时一下
    /// </summary>
    private void initJumpNextPage()
    {
        // openPackPage still holds the target page here, so the page after it is prepared before
        // the jump flag is cleared; for example, target 3 prepares page 4.
        initNextPage(PackUtil.getInstance().openPackPage + 1);
        PackUtil.getInstance().openPackPage = -1;
    }
    private void initSecondPage()
    {
        initNextPage(2);
    }

    /// <summary>
    /// pageIndex is 1-based; indexes past the last page are ignored. A page is built and filled
    /// only the first time, while WarehouseItem.isInit is false.
    /// </summary>
    private void initNextPage(int pageIndex)
    {
        if (dragList == null) return;
        if (dragList.getTileList == null || dragList.getTileList.cellList == null || pageIndex > dragList.getTileList.cellList.Count)
            return;

        WarehouseItem item;
        List<PackImage> packImgList;
        List<PackCellImage> packImgBG;
        int i = 0;
        item = dragList.getTileList.cellList[pageIndex - 1] as WarehouseItem;
        if (!item.isInit())
        {
            item.initThisPage();
            packImgList = item.celllist;
            for (i = 0; i < packImgList.Count; i++)
            {
                if (!cellList.ContainsKey(packImgList[i].name)) cellList.Add(packImgList[i].name, packImgList[i]);
            }

            packImgBG = item.bgarr;
            for (i = 0; i < packImgBG.Count; i++)
            {
                if (!bgArr.ContainsKey(packImgBG[i].name)) bgArr.Add(packImgBG[i].name, packImgBG[i]);
            }

            setPackItemsData(cellClickType, pageIndex);
        }
    }
	
    /// <summary>
    /// windowType 0 keeps the current cellClickType. Page 0 fills every slot from 0 up to the stock
    /// count and hides the rest up to 200; a positive page fills only that page's range.
    /// </summary>
    public void setPackItemsData(int windowType = 0, int page = 0, int dataIndex = 0)
    {
        if (windowType > 0) cellClickType = windowType;
        if (dataIndex != currDataIndex) currDataIndex = dataIndex;
        if (cellList == null || cellList.Count == 0) return;

            Hashtable tempDic = TreasureUtil.treasureStock;
			IToolVO iToolVO;
            if (tempDic != null)
            {
                int pos = 0;
                int t = tempDic.Count;
                int s = 0;
                int k = maxPage * perPageNum;
                int surPage;//剩余页数物品总数量
                int type = 1;
                if (page > 0)
                {
                    resetAllBGValue(page);

                    // For page 2 with 25 stock entries: s = 20, k = 40 and surPage = 5, so t = 25;
                    // slots 20 to 24 are filled and 25 to 39 hidden. A page past the stock gives a
                    // negative surPage, clamped to 0, so the whole page is hidden.
                    k = page * perPageNum;
                    s = (page - 1) * perPageNum;
                    surPage = tempDic.Count - s;
                    surPage = (surPage > perPageNum) ? perPageNum : surPage;
                    t = s + ((surPage < 0) ? 0 : surPage);          // 当前页数小于0的时候每页数量就为0
                    pos = s;
                }

                for (int a = pos; a < t; a++)
                {
                    // Stock is keyed by integer slot index; a missing key gives null, which
                    // setCellValue stores without lock or cooldown checks.
                    iToolVO = tempDic[a] as IToolVO;

                    setCellValue("cell" + a.ToString(), iToolVO, windowType);

                    setBgData(pos, type, a);
                    pos++;

                }

                for (int a = pos; a < k; a++)
                {
					// Background type for empty slots: 1 when a data index other than 0 is
					// selected, otherwise 2, or 0 for slots past 199.
					if (currDataIndex == 0)
					{
					    if (a > 199)
					        type = 0;
					    else type = 2;
					}
					else
					{
					    type = 1;
					}
                    setCellVisible("cell" + a.ToString(), false);
                    // pos is passed as the background index, and the flag marks the slot equal to
                    // the pack count.
                    setBgData(a, type, pos, pos == PackListUtil.getInstance().packCounts);
                    pos++;
                }
                setPackItemLock();
            }
    }
	
	
    /// <summary>
    /// For ADD updates, each treasure item is stored at its slot in the stock table, and a cell
    /// already showing that slot is updated directly. Removals subtract counts, null out depleted
    /// entries and adjust the cell. The full refresh runs only when an added item has no cell or a
    /// cell empties, and only when data index 0 is selected or the item's pack type matches it.
    /// </summary>
    public void updateItems(UpdateVO vo)
    {
        if (vo == null) return;
        IToolVO item;
        bool isCurr = (0 == currDataIndex);
        bool isTemp = false;
        int type = -1;
        bool isNeedRefresh = false;
        PackUpdateVO pVo;
        if (vo.type == UpdateConfig.ADD)
        {
            foreach (PackUpdateVO p in vo.uList)
            {
                pVo = p;
                type = pVo.packType;
                if (type == PackType.Treasure)
                {
                    PLUUpdateItem updateItem = new PLUUpdateItem();
                    updateItem.data = pVo;
                    item = PackListUtil.getInstance().fillProp(updateItem);  // 放入items是直接从vo中读取信息返回，不需要复杂的数据操作，所以不用分太细
                    TreasureUtil.treasureStock[pVo.index] = item;

                    PackImage img = getCellValueByIndex(pVo.index);
                    if (img != null)
                    {
                        img.Value = TreasureUtil.treasureStock[pVo.index] as IToolVO;
                    }
                    else
                    {
                        isTemp = (ToolUtil.getItemPackType(pVo.id) == currDataIndex) ? true : isTemp;         // 判断是根据这个物品id属于哪个包裹分类 不属于当前分类
                        if (isCurr || isTemp) isNeedRefresh = true;                                           // 包裹刷新更新数据   
                    }
                }
            }
        }
        else
        {
            foreach (PackUpdateVO p in vo.uList)
            {
                pVo = p;
                (TreasureUtil.treasureStock[pVo.index] as IToolVO).counts -= pVo.count;
                if ((TreasureUtil.treasureStock[pVo.index] as IToolVO).counts <= 0) TreasureUtil.treasureStock[pVo.index]  = null;

                // 同时要移除显示

                PackImage img = getCellValueByIndex(pVo.index);
				// A removal update may carry no id; the id of the item in the shown cell is used
				// to find its pack type.
				if (img!=null && pVo.id == null)
				{
					pVo.id = img.Value.id;
				}

				if (pVo != null && pVo.id != null)
				{
					isTemp = (ToolUtil.getItemPackType(pVo.id) == currDataIndex) ? true : isTemp;
					bool isCellValueExist = delCellValueByIndex(pVo.index, pVo.count);
					if ((isCurr || isTemp) && isCellValueExist) isNeedRefresh = true;
				}
            }
        }

        // No page argument, so every slot from 0 is refilled.
        if (isNeedRefresh) setPackItemsData(cellClickType);
    }
	
    #region 获取或设置

    /// <summary>
    /// Searches by the item's slot index rather than by cell name; cells without a value are
    /// skipped, and null is returned when nothing matches.
    /// </summary>
    public PackImage getCellValueByIndex(int index)
    {
		
        tempImg = null;
        foreach (KeyValuePair<string, PackImage> item in cellList)
        {
            if (item.Value == null || item.Value.Value == null)
            {
                continue;
            }
            if (item.Value.Value.index == index)
            {
                tempImg = item.Value;
                break;
            }
        }
        if (tempImg == null || tempImg.Value == null)
        {
            return null;
        }
		
		return tempImg;
    }
	
	
	
    public PackImage getCellValueByID(string id)
    {
        if (cellList == null)
            return null;
        tempImg = null;
        foreach (KeyValuePair<string, PackImage> item in cellList)
        {
            if (item.Value == null || item.Value.Value == null)
            {
                continue;
            }
            if (item.Value.Value.id == id)
            {
                tempImg = item.Value;
                break;
            }
        }
        if (tempImg == null || tempImg.Value == null)
        {
            return null;
        }
		
		return tempImg;
    }

    private PackImage getCellValueByKey(string key)
    {
        tempImg = null;
        if (cellList.ContainsKey(key))
        {
            tempImg = cellList[key];
        }
        return tempImg;
    }

    public void setCellValue(string key, IToolVO Value, int cellType)
    {
        tempImg = getCellValueByKey(key);
        if (tempImg != null)
        {
            tempImg.Value = Value;
            tempImg.cellType = cellType;
            if (Value != null) checkCellState(tempImg);
            tempImg.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Cells are reused when data changes, so lock and cooldown display is reapplied from lockMap
    /// and coolMap, using the item's index and id.
    /// </summary>
    private void checkCellState(PackImage img)
    {
        if (img == null || img.Value == null) return;
        if (lockMap.Contains(img.Value.index))
        {
            int index = (int)lockMap[img.Value.index];
            if (img.Value.index == index) img.lockImg(true);
            else img.lockImg(false);
        }
        tempCoolVO = coolMap[img.Value.id] as CoolDownVO;
        if (tempCoolVO != null)
        {
            if (img.Value.id == tempCoolVO.id)
                img.showCool(tempCoolVO.percent, tempCoolVO.elapsedTime, tempCoolVO.totalTime);
        }
    }

    /// <summary>
    /// Subtracts count from the shown cell and returns true only when the cell exists and its count
    /// drops to zero or below.
    /// </summary>
    public bool delCellValueByIndex(int index, int count)
    {
        tempImg = getCellValueByIndex(index);
        if (tempImg != null)
        {
            tempImg.counts -=count;
            if (tempImg.counts <=0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 重置整个背包的数据
    /// </summary>
    public void resetAllCellValue()
    {
        foreach (KeyValuePair<string, PackImage> item in cellList)
        {
            if(item.Value.Value!=null)
                item.Value.Value = null;
        }
        _chooseItem = null;
    }

    /// <summary>
    /// For page 3 the range is slots 40 to 59, and the loop also stops at bgArr.Count. Page 0 or
    /// less clears every background.
    /// </summary>
    public void resetAllBGValue(int page)
    {
        if (page > 0)
        {
            // Clears the range of the page given as argument.
            int start = (page - 1) * perPageNum;
            int end = page * perPageNum;

            string id;
            for (int a = start; a < end && a < bgArr.Count; a++)
            {
                id = LanUtil.StringProfile(bgStr, a.ToString());
                if (bgArr.ContainsKey(id)) bgArr[id].Value = null;             
            }
        }
        else
        {
            foreach (KeyValuePair<string, PackCellImage> item in bgArr)
            {
                item.Value.Value = null;
            }
        }
    }

    #endregion

    public void setCellVisible(string key, bool visible)
    {
        tempImg = getCellValueByKey(key);
        if (tempImg)
        {
            tempImg.gameObject.SetActive(visible);
        }
    }

    //设置锁定图标显示
    public void setCellLock(int index, bool lockType)
    {
        tempImg = getCellValueByIndex(index);
        if (tempImg != null)
        {
            tempImg.lockImg(lockType);
        }
        // lockMap is updated whether or not a cell shows the index now, so checkCellState can
        // restore the lock when the slot is filled later.
        if (lockType)
        {
            lockMap[index] = index;
        }
        else
        {
            lockMap.Remove(index);
        }
    }

    /// <summary>
    /// 设置背景图标
    /// </summary>
    /// <param name="cellIndex">背景对应的图片</param>
    /// <param name="type">背景对应的图片类型</param>
    /// <param name="index"></param>
    public void setBgData(int cellIndex, int type, int index,bool isShowUnuseEffect = false)
    {
        // A missing background key leaves tempBG null and nothing is set.
        tempBG = null;
        string id = LanUtil.StringProfile(bgStr, cellIndex.ToString());
        PackCellImage c;          
        if (bgArr.TryGetValue(id,out c))
        {
            tempBG = c;
        }

        if (tempBG)
        {
            tempBG.bgType = type;
            tempBG.index = index;
            tempBG.cellType = cellClickType;
        }
    }


    //设置没有开宝箱钥匙的
    public void setUnUSEBGCoolDown(int index, int cost, int moneyType = 3)
    {
        // Sets the price on the first background whose index matches; later matches are left
        // alone.
        if (bgArr == null) return;
        foreach (KeyValuePair<string, PackCellImage> item in bgArr)
        {
            tempBG = item.Value;
            if (tempBG.index == index)
            {
                tempBG.money = cost;
                tempBG.moneyType = moneyType;
                break;
            }
        }
    }

    /// <summary>
    /// s 0 shows the 100204 label. -1 leaves sale mode and clears marks and locks. Any other value
    /// shows 100203, so the next click sends the sale.
    /// </summary>
    public void updateSale(int s)
    {
        if (s == 0)
        {
            saleBtn.setText(LanUtil.getValue(100204));
        }
        else if (s == -1)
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

    public int getLockCount()
    {
        return lockMap.Count;
    }

    public int currDataIndex
    {
        get { return _currDataIndex; }
        set { _currDataIndex = value; }
    }

    public int perPageNum
    {
        get
        {
            return _perPageNum;
        }
    }
    /// <summary>
    /// 设置拍卖的时候包裹锁
    /// </summary>
    public void setAuctionSaleLock()
    {
        // Bound items and items whose auction value is 0 are greyed and locked; the others are
        // unlocked. A filled cell's value must be a ToolVO.
        foreach (KeyValuePair<string, PackImage> item in cellList)
        {           
            if (!item.Value.isEmpty)
            {
                if (item.Value.Value.bind == ToolUtil.BINDED || ((item.Value.Value as ToolVO).auction == 0))
                {
                    item.Value.initMasktexture(); //灰色
                    setCellLock(item.Value.index, true);
                }
                else setCellLock(item.Value.index, false);
            }
        }
    }
    /// <summary>
    /// While a guide runs, the first cell of page 1 is the target: an empty cell ends the guide,
    /// otherwise its item id is recorded and the guide is shown on it.
    /// </summary>
    private void  ShowNewbie()
    {
        if (NewBieUtil.IsGuiding())
        {
			WarehouseItem item = dragList.getTileList.cellList[0] as WarehouseItem;
			if (item == null || item.celllist == null || item.celllist.Count < 1)
			{
				DebugManager.LogError("first cell is null!");
				return;
			}
			
			PackImage image = item.celllist[0];
			if(image == null || image.Value == null)
				NewBieUtil.GuideOver();
			else
			{
			    NewBieUtil.curGuideThingID = image.Value.id;
			    NewBieUtil.ShowGuiding(image);
			}
        }
    }
}
