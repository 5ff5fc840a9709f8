/*
 * Shows a paged inventory grid built with NGUI: Start creates a background panel, a 2x2 money
 * display and a horizontally paged DragList with six pages of 5x4 cells. Once every page reports
 * in through listItemInitOver, its cell images and background slots are indexed by name in
 * cellList and bgArr. setPackItemsData then copies one page, or all, of PackListUtil's data into
 * those cells and sets a type on each background slot past the last item. Cells are found by key,
 * by data index or by item id. lockMap and coolMap remember locked indices and running cooldowns
 * so checkCellState can reapply them when a cell gets new data. Sale mode, sorting, page jumps and
 * the newbie guide share state through the PackUtil singleton (isAllSale, openPackPage,
 * equipCoolDownImage).
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using AssemblyCSharp;

public class PackListContainer : MonoBehaviour
{
    /// <summary>
    /// Cell images keyed by GameObject name; setPackItemsData looks them up with the key "cell"
    /// plus the data index, so a lookup only hits when an item's name follows that pattern.
    /// </summary>
    private Dictionary<string, PackImage> cellList;
    /// <summary>
    /// Background slot images keyed by name; setBgData and resetAllBGValue look them up as "bg"
    /// plus the slot number.
    /// </summary>
    private Dictionary<string, PackCellImage> bgArr;

    /// <summary>
    /// Locked cells, stored as data index -&gt; the same index; its Count is what getLockCount
    /// reports.
    /// </summary>
    private Hashtable lockMap;
    /// <summary>
    /// Running cooldowns as item id -&gt; CoolDownVO, kept only while percent is 0..99;
    /// checkCellState reapplies them and getCoolId exposes the keys.
    /// </summary>
    private Hashtable coolMap;

    private PackImage _chooseItem;
    /// <summary>
    /// Shared scratch field; every lookup method overwrites it, so its value is only meaningful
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
    private bool isSetName = false;
    private int depth;
    
    private int perColNum = 0;
    private int perRowNum = 0;
    private int _perPageNum = 0;
    public int currPage = 1;

    private UISprite moneyBg;     
    private GameObject moneyGroup;    

    private int _currDataIndex = 0;

    private DragList dragList;
    private UISprite packBg;
    private UISprite moneyIcon;

    /// <summary>
    /// Position (x, y) and size (z width, w height) of the pack baseboard; setPackBg may change it
    /// before Start uses it.
    /// </summary>
    private Vector4 v = new Vector4(180, -160, 460, 382);
    
    private CoolDownVO tempCoolVO;

    private float timeTouchPhaseEnded = 0;
    private float inertiaDuration = 0.5f;

    /// <summary>
    /// Window type from the last setPackItemsData call with a positive type; setPackItemLock picks
    /// lock rules from it (1 auction, 11 binding) and setBgData copies it onto each slot.
    /// </summary>
    private int cellClickType = 0;
    private static string bgStr = "bg";
    /// <summary>
    /// Page count of the drag list; listItemInitOver waits for this many calls before indexing
    /// cells.
    /// </summary>
    public const int maxPage = 6;

    public float StartPositionX = -2;
    public float EndPositionX = 1.3f;

    /// <summary>
    /// Lets the first PageCall on page 1 skip a reload, because listItemInitOver has already filled
    /// page 1.
    /// </summary>
    private bool isFirstTime = true;
    /// <summary>
    /// Set one second after the sort button is created (see enableSort); sort clicks before then
    /// are ignored.
    /// </summary>
    private bool canUseSort = false;

    /// <summary>
    /// Cancels pending Invokes so they do not fire after teardown, cleans held images, disposes the
    /// drag list, and resets the init counter and PackUtil's page fields so the next open starts on
    /// page 1 with no jump target.
    /// </summary>
    public void dispose()
    {
        CancelInvoke("checkOpenEffect");
        CancelInvoke("initSecondPage");
        if (packBg != null) packBg = null;
        if (moneyIcon != null) moneyIcon = null;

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
        PackUtil.getInstance().initPageIndex = 1;
        PackUtil.getInstance().openPackPage = -1;
    }

    /// <summary>
    /// Fixes the grid at 5 columns x 4 rows = 20 cells per page before Start; perPageNum returns 0
    /// until this runs.
    /// </summary>
    private void Awake()
    {
        perColNum = 5;
        perRowNum = 4;
        _perPageNum = perColNum * perRowNum;
    }

    /// <summary>
    /// Before Start the panels do not exist, so only depth is stored and Start reapplies it;
    /// afterwards images and the drag list sit one level above the background panel.
    /// </summary>
    public void setDepth(int d)
    {         
        depth = d;
        if(bgContain != null)
        {
            bgContain.depth = d;
            imageContain.depth = d + 1;
            dragList.depth = d + 1;
        }
    }

    private void Start()
    {        
        // Child panel at z 0.1 holding the baseboard and the title added by setName.
        bgContain = NGUITools.AddChild<UIPanel>(gameObject);
        bgContain.name = "loadImagePanel";
        bgContain.transform.localPosition = new Vector3(0, 0, 0.1f);
        bgContain.transform.localScale = Vector3.one;

        packBg = UICreate.createUISprite(bgContain.gameObject, "defaultBaseboard3", v.x, v.y);
        packBg.SetDimensions((int)v.z, (int)v.w);
        packBg.depth = 0;

        moneyGroup = new GameObject();
        moneyGroup.transform.parent = this.transform;
        moneyGroup.transform.localPosition = Vector3.zero;
        moneyGroup.transform.localScale = Vector3.one;

        // Four money boxes in a 2x2 grid, columns 163 apart and rows 40 apart; for example i = 1,
        // j = 1 lands at (190, -415).
        for (var i = 0; i < 2; i++)
        {
            for (var j = 0; j < 2; j++)
            {
                moneyBg = UICreate.createUISprite(moneyGroup.gameObject, "ComboBox_defaultImage", 27 + j * 163, -375 - i * 40);
                moneyBg.SetDimensions(150, 30);
                moneyBg.name = "moneyBg_" + i + "_" + j;
            }
        }

        // moneyIcon is reassigned for each of the four icons, so afterwards it refers only to the
        // last one; the others stay as children of moneyGroup.
        moneyIcon = UICreate.createUISprite(moneyGroup.gameObject, "money_3", -30, -373);
        moneyIcon.depth = 1;
        moneyIcon.SetDimensions(30, 23);
        moneyIcon.name = "money_3";

        moneyIcon = UICreate.createUISprite(moneyGroup.gameObject, "money_2", 132, -373);
        moneyIcon.depth = 1;
        moneyIcon.SetDimensions(32, 27);
        moneyIcon.name = "money_2";

        moneyIcon = UICreate.createUISprite(moneyGroup.gameObject, "money_1", -30, -415);
        moneyIcon.depth = 1;
        moneyIcon.SetDimensions(27, 26);
        moneyIcon.name = "money_1";

        moneyIcon = UICreate.createUISprite(moneyGroup.gameObject, "money_0", 132, -415);
        moneyIcon.depth = 1;
        moneyIcon.SetDimensions(31, 26);
        moneyIcon.name = "money_0";
                
        gameObject.transform.localScale = new Vector3(1f, 1f, 1f);

        lockMap = new Hashtable();
        coolMap = new Hashtable();

        bgArr = new Dictionary<string, PackCellImage>();
        cellList = new Dictionary<string, PackImage>();
        imageContain = gameObject.AddComponent<UIPanel>();
        
        // The drag list pages horizontally, reports page changes to PageCall and hides effects on
        // drag; packListIndex is reset to 0 before it is created.
        if (dragList == null)
        {
            PackUtil.getInstance().packListIndex = 0;
            dragList = new DragList(gameObject, new Vector4(51, -157, 446, 384), DragList.Vertical, "dragList");
            dragList.isHorizontalPage = true;
            dragList.setCell<PackListItem>(350, 448, 1, 1, 55, -145);
            dragList.setLocation(128, -2, -2);
            dragList.pageScrollCallBack = new DragList.PageScrollCallBack(PageCall);
            dragList.showPageDot(new Vector3(76, -338, 0), 30);
            dragList.depth = 0;
            dragList.setBarVisible(false);
            dragList.addDragStartFunc(onDragStart);
        }
        
        // One null entry per page only sets the page count; cell contents come from PackListUtil
        // through setPackItemsData.
        List<object> lo = new List<object>();
        for (var i = 0; i < maxPage; i++)
        {
            lo.Add(null);
        }
        dragList.setListData(lo);

        // The four labels use a TopRight pivot, so the amounts right-align at x 95 and 259 next to
        // the money boxes.
        goldText = UICreate.createLabel(moneyGroup, "", 0, 0, 100, 30, 20);
        goldText.name = "goldText";
        goldText.pivot = UIWidget.Pivot.TopRight;
        goldText.transform.localPosition = new Vector3(95, -365, 0);
        goldText.effectStyle = UILabel.Effect.None;

        bindGoldText = UICreate.createLabel(moneyGroup, "", 0, 0, 100, 30, 20);
        bindGoldText.name = "bindGoldText";
        bindGoldText.pivot = UIWidget.Pivot.TopRight;
        bindGoldText.transform.localPosition = new Vector3(259, -365, 0);
        bindGoldText.effectStyle = UILabel.Effect.None;

        copperText = UICreate.createLabel(moneyGroup, "", 0, 0, 100, 30, 20);
        copperText.name = "copperText";
        copperText.pivot = UIWidget.Pivot.TopRight;
        copperText.transform.localPosition = new Vector3(95, -405, 0);
        copperText.effectStyle = UILabel.Effect.None;

        bindCopperText = UICreate.createLabel(moneyGroup, "", 0, 0, 100, 30, 20);
        bindCopperText.name = "bindCopperText";
        bindCopperText.pivot = UIWidget.Pivot.TopRight;
        bindCopperText.transform.localPosition = new Vector3(259, -405, 0);
        bindCopperText.effectStyle = UILabel.Effect.None;

        // Applies any depth set before Start, now that the panels exist.
        setDepth(depth);

        // A setName call made before Start was deferred through isSetName and runs here.
        if (isSetName)
        {
            isSetName = false;
            setName();
        }
    }       
        
    /// <summary>
    /// Stores the rectangle so Start uses it if called earlier; otherwise moves and resizes the
    /// existing baseboard.
    /// </summary>
    public void setPackBg(Vector4 _v)
    {
        this.v = _v;
        if (packBg != null)
        {
            packBg.transform.localPosition = new Vector3(v.x, v.y);
            packBg.SetDimensions((int)v.z, (int)v.w);
        }
    }
    
    /// <summary>
    /// Adds the title label and sprites to bgContain, moves the sort button if present and shifts
    /// the money group up by 4; before Start it only sets isSetName so Start calls it again.
    /// </summary>
    public void setName()
    {
        if (bgContain != null)
        {
            UILabel bagName = UICreate.createColorLabel(bgContain.gameObject, LanUtil.getValue(110413), 134, 43, 100, 30, 20);
            bagName.fontSize = 24;

            UISprite titleBg = UICreate.createUISprite(bgContain.gameObject, "titleBg2", 180, 44);
            UISprite titleLine = UICreate.createUISprite(titleBg.gameObject, "titleBg1", 0, 0);
            titleLine.SetDimensions(290, 20);
            titleBg.SetDimensions(216, 34);

            if (sortBtn != null)
            {
                sortBtn.transform.localPosition = new Vector3(348, -390);
            }
            moneyGroup.transform.localPosition = new Vector3(0, 4);
        }
        else isSetName = true;
    }

    /// <summary>
    /// Hides the unlock effect on the registered background slot while the list is dragged;
    /// moveCellList decides whether it returns.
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
    /// isDiff means the page changed. The current and next pages are built and the current one
    /// refilled, so a further swipe finds the next page ready. Example: scrolling to page 3 builds
    /// pages 3 and 4, then calls setPackItemsData(type, 3, 0). moveCellList runs on every callback.
    /// </summary>
    private void PageCall(int page,bool isDiff = true)
    {
        if (isDiff)
        {
            currPage = page;
            if (!isFirstTime || page > 1)
            {
                initNextPage(currPage);
                initNextPage(currPage + 1);

                setPackItemsData(cellClickType, currPage, 0);
            }
            isFirstTime = false;
        }
        moveCellList(page);
    }
        
    /// <summary>
    /// Three modes: isRemove destroys the sale button, isSale creates the sale button, otherwise
    /// the sort button is created. Each button is created only while its field is null.
    /// </summary>
    public void setIsAllSale(bool isSale,bool isRemove = false)
    {
        if (isRemove)
        {
            if (saleBtn != null)
            {
                Destroy(saleBtn.gameObject);
            }
        }
        else if (isSale)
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
                sortBtn.setSize(125, 60);
                sortBtn.FontSize = 28;
                sortBtn.effectStyle(UILabel.Effect.None, Color.white);
                sortBtn.onClick = onBtnClick;

                // Sort clicks are accepted only after this one-second delay.
                Invoke("enableSort", 1.0f);
            }            
        }
    }

    private void enableSort()
    {
        canUseSort = true;
    }
       
    /// <summary>
    /// Acts on the button's current label: the 100223 text enters all-sale mode and the 100204 text
    /// leaves it through updateSale(-1). The 100203 text, set by updateSale for other values, sends
    /// "sSaleAllItem". The last check is a separate if, so it sees the label as changed by the
    /// branches above.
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
        
    /// <summary>
    /// Empty cells get their sale mark turned off; cells with data get isSale, with the selected
    /// flag false.
    /// </summary>
    private void showSaleState(bool isSale)
    {
        foreach (KeyValuePair<string, PackImage> entry in cellList)
        {
            if (entry.Value == null || entry.Value.Value == null || entry.Value.isEmpty)
            {
                entry.Value.showSaleState(false,false);
            }
            else
            {
                entry.Value.showSaleState(isSale, false);
            }
        }
    }
        
    /// <summary>
    /// Sorting reorders data indices, so the stored locks are cleared before "sPackSort" is sent
    /// with 2.
    /// </summary>
    void onBtnClick(GameObject gameObject)
    {
        if (!canUseSort) return;
        lockMap.Clear();
        AppFacade.getInstance().SendNotification("sPackSort", 2);
    }

    private void moveCellList(int page)
    {     
        //背包边上的特效
        int allCount = PackListUtil.getInstance().getDataProvides(0).Count;

        // The page holding the first slot after the items is allCount / 20 + 1. Example: 45 items
        // gives 45 / 20 + 1 = 3, so landing on page 3 shows the effect after 1 s and any other
        // page hides it.
        if (allCount / 20 + 1 == page)
        {
            Invoke("checkOpenEffect", 1f);
        }
        else
        {
            if (PackUtil.getInstance().equipCoolDownImage != null)
            {
                PackUtil.getInstance().equipCoolDownImage.hideUnuseEffect();
            }
            PackUtil.getInstance().isEquipeffectShow = false;
        }

        // In all-sale mode, locks and sale marks are reapplied to the cells now shown; a cell is
        // marked selected when allSaleList contains its data index.
        if (PackUtil.getInstance().isAllSale)
        {
            SetShopCellLock(true);
            foreach (KeyValuePair<string, PackImage> entry in cellList)
            {
                if (entry.Value == null || entry.Value.Value == null || entry.Value.isEmpty)
                {
                    entry.Value.showSaleState(false, false);
                }
                else
                    entry.Value.showSaleState(true, PackUtil.getInstance().allSaleList.ContainsKey(entry.Value.Value.index));
            }
        }
    }

    /// <summary>
    /// Marks the effect as shown, then plays it on the slot that setBgData registered, if any.
    /// </summary>
    private void checkOpenEffect()
    {        
        PackUtil.getInstance().isEquipeffectShow = true;        
        if (PackUtil.getInstance().equipCoolDownImage != null)
        {
            
            PackUtil.getInstance().equipCoolDownImage.showEffect();
        }
    }

    /// <summary>
    /// Returns true, after showing an alert, when any cell is locked.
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
    /// Window type 1 applies auction locks and 11 binding locks; other types leave locks as they
    /// are.
    /// </summary>
    private void setPackItemLock()
    {
        switch (cellClickType)
        {
            case 1: setAuctionSaleLock(); break;
            case 11: SetCellBlack(); break;
        }
    }

    /// <summary>
    /// Locks non-empty cells whose sysPrice is 0 when isLock is true; every other non-empty cell is
    /// unlocked. Empty cells are skipped.
    /// </summary>
    private void SetShopCellLock(bool isLock)
    {
        foreach (KeyValuePair<string, PackImage> entry in cellList)
        {
            if (!entry.Value.isEmpty)
            {

                if ((entry.Value.Value as ToolVO).sysPrice == 0) setCellLock(entry.Value.index, isLock);
                else setCellLock(entry.Value.index, false);

            }
        }              
    }

    /// <summary>
    /// Bound items get the mask texture and are locked; unbound items are unlocked.
    /// </summary>
    private void SetCellBlack()
    {
        foreach (KeyValuePair<string, PackImage> entry in cellList)
        {
            if (!entry.Value.isEmpty)
            {
               
                if (entry.Value.Value.bind == ToolUtil.BINDED)
                {
                    entry.Value.initMasktexture();
                    setCellLock(entry.Value.index, true);
                }
                else setCellLock(entry.Value.index, false);

            }
        }
    }

    public void changePackCounts()
    {     
    }

    /// <summary>
    /// Counts page-ready calls; dispose resets it.
    /// </summary>
    private int listItemIndex = 0;
    /// <summary>
    /// Does nothing until maxPage calls have arrived. It then indexes every page's cells and
    /// backgrounds by name, skipping duplicates, fills page 1 and runs the newbie check.
    /// checkNewBie may set openPackPage, so it must run before the jump decision below.
    /// </summary>
    public void listItemInitOver()
    {
        listItemIndex++;
        if (listItemIndex < maxPage) return;

        PackListItem item;
        List<PackImage> imgList;
        List<PackCellImage> bgList;
        int i;
        int j = dragList.getTileList.cellList.Count;
        int tempLeng;
        for (var n = 0;n < j; n++)
        {
            item = dragList.getTileList.cellList[n] as PackListItem;
            imgList = item.celllist;
            tempLeng = imgList.Count;
            for (i = 0; i < tempLeng; i++)
            {
                if (!cellList.ContainsKey(imgList[i].name))
                    cellList.Add(imgList[i].name, imgList[i]);
            }

            bgList = item.bgarr;
            tempLeng = bgList.Count;
            for (i = 0; i < tempLeng; i++)
            {
                if(!bgArr.ContainsKey(bgList[i].name))bgArr.Add(bgList[i].name, bgList[i]);
            }
        }

        setPackItemsData(cellClickType, 1, 0);
        checkNewBie();

        // Jump path: build the target page, jump to it, show the effect after 1.5 s and build the
        // following page after 0.8 s.
        if (PackUtil.getInstance().openPackPage != -1)
        {
            currPage = PackUtil.getInstance().openPackPage;
            initNextPage(currPage);
            dragList.jumpToPage(currPage,true);
            Invoke("checkOpenEffect", 1.5f);
            Invoke("initJumpNextPage", 0.8f);
        }
        else
        {
            // With no jump target, page 2 is built after 0.8 s so the first swipe finds it ready.
            Invoke("initSecondPage", 0.8f);
        }
    }

    /// <summary>
    /// Clears openPackPage after use so later opens do not jump again.
    /// </summary>
    void initJumpNextPage()
    {
        initNextPage(PackUtil.getInstance().openPackPage + 1);
        PackUtil.getInstance().openPackPage = -1;
    }

    void initSecondPage()
    {        
        initNextPage(2); 
    }
        
    /// <summary>
    /// pageIndex is 1-based. Indices beyond the page count return, and a page already built is left
    /// alone. Otherwise the page is built, its cells and backgrounds are indexed, and it is filled.
    /// </summary>
    void initNextPage(int pageIndex)
    {
        if (dragList == null) return;

        if (dragList.getTileList == null ||
        dragList.getTileList.cellList == null ||
        pageIndex > dragList.getTileList.cellList.Count) return;

        PackListItem item = dragList.getTileList.cellList[pageIndex - 1] as PackListItem;

        if (!item.isInit())
        {
            item.initThisPage();
            List<PackImage> imgList = item.celllist;

            int i;
            for (i = 0; i < imgList.Count; i++)
            {
                if(!cellList.ContainsKey(imgList[i].name))
                    cellList.Add(imgList[i].name, imgList[i]);
            }

            List<PackCellImage> bgList = item.bgarr;
            for (i = 0; i < bgList.Count; i++)
            {
                if(!bgArr.ContainsKey(bgList[i].name))
                    bgArr.Add(bgList[i].name, bgList[i]);
            }

            setPackItemsData(cellClickType, pageIndex, 0);
        }
    }
        
    /// <summary>
    /// windowType 0 keeps the previous cellClickType. page 0 fills every item from index 0 and
    /// hides cells up to 6 x 20 = 120. A positive page fills that page only. Example: with 45
    /// items, page 3 gives start 40, realEnd 5, end 45 and realIndex 60, so cells 40-44 get data
    /// and 45-59 are hidden.
    /// </summary>
    public void setPackItemsData(int windowType = 0, int page = 0, int dataIndex = 0)
    {        
        if(windowType > 0)
            cellClickType = windowType;

        if (dataIndex != currDataIndex)
             currDataIndex = dataIndex;

        // Nothing can be shown until listItemInitOver or initNextPage has indexed cells.
        if (cellList == null || cellList.Count == 0) return;

        float variableTest2 = Time.realtimeSinceStartup;

        Hashtable updateData = PackListUtil.getInstance().getDataProvides(0);

        if (updateData == null)
        {
            return;
        }

        int start = 0;
        int end = updateData.Count;
        int index = 0;
        int realIndex = maxPage * perPageNum;

        if (page > 0)
        {     
            resetAllBGValue(page);

            realIndex = page * perPageNum;
            start = (page - 1) * perPageNum;
            int realEnd = updateData.Count - start;
            realEnd = realEnd > perPageNum ? perPageNum : realEnd;
            // realEnd goes negative when the page starts past the last item; it is clamped to 0,
            // so the whole page falls to the empty-slot loop.
            end = start + ((realEnd < 0) ? 0 : realEnd);
            index = start;
        }

        int bgType = 1;
        
        // Filled cells get background type 1; index equals i here, so slot and data index match.
        for (int i = index; i < end; i++)
        {
            setCellValue("cell" + (i), updateData[i] as IToolVO, windowType);            
            setBgData(index, bgType, i, false);
            index++;
        }
        
        // Slots past the items are hidden. With data index 0, slots at or beyond PACK_MAX_CAPACITY
        // get type 0 and the rest type 2; other data indices use type 1. Only the slot whose index
        // equals packCounts gets the unuse effect.
        for (int i = index; i < realIndex; i++)
        {
            setCellVisible("cell" + (i), false);

            if (currDataIndex == 0)
            {
                if (i > PackConfig.PACK_MAX_CAPACITY - 1)
                    bgType = 0;
                else
                    bgType = 2;
            }
            else
            {
                bgType = 1;
            }
            setBgData(i, bgType, index, index == PackListUtil.getInstance().packCounts);
            index++;
        }

        // Every refill updates the money labels and reapplies the window-specific locks.
        updateMoney();
        setPackItemLock();
    }

    /// <summary>
    /// For ADD, only packType 2 entries count: a cell already showing that data index gets the new
    /// value in place, otherwise a full refill is flagged. For other types, each entry's count is
    /// subtracted, and a refill is flagged only when a cell drops to zero. isAdd stays true once
    /// set.
    /// </summary>
    public void updateItems(UpdateVO vo)
    {
        if (vo == null) return;

        IToolVO tempVO;

        bool isCurrItem = (0 == currDataIndex) ? true : false;
        bool isAdd = false;
        int tempType = -1;
        bool isLocal = false;

        PackUpdateVO tempUpdateVo;
        PackImage tempCell;
        bool isSetBG;

        if (vo.type == UpdateConfig.ADD)
        {
            foreach (PackUpdateVO i in vo.uList)
            {
                tempUpdateVo = i;
                tempType = tempUpdateVo.packType;

                if (tempType != 2) continue;

                tempVO = PackListUtil.getInstance().getData(tempUpdateVo.index);
                if (tempVO == null)
                {
                    continue;
                }

                tempCell = getCellValueByIndex(tempUpdateVo.index);

                if (tempCell != null)
                {
                    tempCell.Value = tempVO;
                }
                else
                {

                    isAdd = (ToolUtil.getItemPackType(tempUpdateVo.id) == currDataIndex) ? true : isAdd;

                    if (isCurrItem || isAdd)
                        isLocal = true;
                }
            }
        }
        else
        {
            foreach (PackUpdateVO i in vo.uList)
            {
                tempUpdateVo = i;

                tempCell = getCellValueByIndex(tempUpdateVo.index);

                // An entry without an id takes the id of the item in its cell, so getItemPackType
                // below can classify it.
                if (tempCell != null && tempUpdateVo.id == null)
                {
                    tempUpdateVo.id = tempCell.Value.id;
                }
                if (tempUpdateVo == null || tempUpdateVo.id == null) continue;
                
                isAdd = (ToolUtil.getItemPackType(tempUpdateVo.id) == currDataIndex) ? true : isAdd;

                isSetBG = delCellValueByIndex(tempUpdateVo.index, tempUpdateVo.count);

                if ((isCurrItem || isAdd) && isSetBG)
                    isLocal = true;
            }
        }

        // Page 0 repopulates all items in one pass.
        if (isLocal)
            setPackItemsData(cellClickType, 0, 0);
    }

    /// <summary>
    /// Linear scan matching the item's data index, not the cell key; returns the first match or
    /// null.
    /// </summary>
    public PackImage getCellValueByIndex(int index)
    {
        tempImg = null;
        foreach (KeyValuePair<string, PackImage> entry in cellList)
        {
            if (entry.Value == null || entry.Value.Value == null) continue;

            if (entry.Value.Value.index == index)
            {
                tempImg = entry.Value;
                break;
            }
        }

        if (tempImg == null || tempImg.Value == null)
        {
            return null;
        }

        return tempImg;
    }

    /// <summary>
    /// Same scan as getCellValueByIndex but matching item id; returns null before the cells are
    /// indexed.
    /// </summary>
    public PackImage getCellValueByID(string id)
    {
        if (cellList == null) return null;
        tempImg = null;
        foreach (KeyValuePair<string, PackImage> entry in cellList)
        {
            if (entry.Value == null || entry.Value.Value == null) continue;

            if (entry.Value.Value.id == id)
            {
                tempImg = entry.Value;
                break;
            }
        }

        if (tempImg == null || tempImg.Value == null)
        {
            return null;
        }

        return tempImg;
    }

    /// <summary>
    /// Direct lookup by cell name; a missing key returns null.
    /// </summary>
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
    /// An unknown key does nothing. Otherwise the cell gets the data and window type, has locks and
    /// cooldowns reapplied when data is non-null, and is made active.
    /// </summary>
    public void setCellValue(string key, IToolVO Value, int cellType)
    {
        tempImg = getCellValueByKey(key);

        if (tempImg != null)
        {
            tempImg.Value = Value;
            tempImg.cellType = cellType;
            if(Value != null) checkCellState(tempImg);
            tempImg.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The stored lock value always equals its key, so any index in lockMap locks the image.
    /// </summary>
    private void checkCellState(PackImage img)
    {
        if (img == null || img.Value == null) return;

        if (lockMap.Contains(img.Value.index))
        {
            int tempIndex = (int)lockMap[img.Value.index];
            if (img.Value.index == tempIndex)
                img.lockImg(true);
            else
                img.lockImg(false);
        }

        // Hashtable's indexer returns null for a missing key, so cells with no cooldown are
        // skipped.
        tempCoolVO = coolMap[img.Value.id] as CoolDownVO;

        if (tempCoolVO != null)
        {
            if (img.Value.id == tempCoolVO.id)
                img.showCool(tempCoolVO.percent, tempCoolVO.elapsedTime, tempCoolVO.totalTime);
        }
    }

    /// <summary>
    /// Returns true when the cell's count falls to zero or below, for example 3 - 5 = -2;
    /// updateItems then refills. Returns false when no cell shows that index.
    /// </summary>
    public bool delCellValueByIndex(int index, int count)
    {
        tempImg = getCellValueByIndex(index);

        if (tempImg != null)
        {
            tempImg.counts = tempImg.counts - count;
            return tempImg.counts <= 0;
        }

        return false;
    }

    /// <summary>
    /// Clears item data from every cell and drops the chosen item; backgrounds are left untouched.
    /// </summary>
    public void resetAllCellValue()
    {
        foreach (KeyValuePair<string, PackImage> entry in cellList)
        {
            if (entry.Value.Value != null) entry.Value.Value = null;
        }
        _chooseItem = null;
    }       

    /// <summary>
    /// A positive page clears the 20 slots of that page (page 2: bg20 to bg39), also capped by
    /// bgArr.Count; page 0 or less clears every slot.
    /// </summary>
    public void resetAllBGValue(int page)
    {
        if(page > 0)
        {
            int startIndex = (page - 1) * perPageNum;
            int endIndex = page * perPageNum;

            for (int i = startIndex; i < endIndex && i < bgArr.Count; i++)
            {
                string key = LanUtil.StringProfile("bg", i.ToString());
                if (bgArr.ContainsKey(key))
                    bgArr[key].Value = null;
            }
        }
        else
        {
            foreach (KeyValuePair<string, PackCellImage> entry in bgArr)
            {
                entry.Value.Value = null;
            }
        }                
    }

    /// <summary>
    /// Unity's bool conversion treats missing or destroyed cells as false, so those are skipped.
    /// </summary>
    public void setCellVisible(string key, bool visible)
    {
        tempImg = getCellValueByKey(key);

        if (tempImg)
        {
            tempImg.gameObject.SetActive(visible);
        }
    }

    /// <summary>
    /// The PACKCELLWAITCD id targets the background slot whose index equals packCounts; other ids
    /// update every cell holding that item.
    /// </summary>
    public void setCellCoolDown(string id, int percent, int remainTime = 0, int totalTime = 0)
    {
        if(id == PackConfig.PACKCELLWAITCD && bgArr != null)
        {
            foreach (KeyValuePair<string, PackCellImage> entry in bgArr)
            {
                tempBG = entry.Value;
                if (tempBG != null && tempBG.index == PackListUtil.getInstance().packCounts)
                {
                    tempBG.showCool(percent, remainTime, totalTime);
                    break;
                }
            }
        }
        else
        {
            if (cellList == null) return;
            foreach (KeyValuePair<string, PackImage> entry in cellList)
            {
                if (entry.Value == null || entry.Value.Value == null) continue;

                if (entry.Value.Value.id == id)
                {
                    entry.Value.showCool(percent, remainTime, totalTime);
                }
            }
        }

        if (coolMap == null) return;

        // A cooldown is remembered while percent is 0..99; 100 or a negative value ends it and
        // removes the entry. remainTime is stored as elapsedTime.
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

    /// <summary>
    /// 0 selects the main-pack rules in setPackItemsData and updateItems.
    /// </summary>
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

    /// <summary>
    /// The lock is stored even when no cell shows that index, so a cell that gets it later is
    /// locked by checkCellState.
    /// </summary>
    public void setCellLock(int index, bool lockType)
    {
        tempImg = getCellValueByIndex(index);

        if (tempImg != null    )
        {
            tempImg.lockImg(lockType);
        }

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
    /// Looks up slot "bg" + cellIndex and sets its type, data index and window type. A slot showing
    /// the unuse effect is registered in PackUtil.equipCoolDownImage, which the drag, page and
    /// effect methods above use.
    /// </summary>
    public void setBgData(int cellIndex, int type, int index, bool isShowUnuseEffect = false)
    {      
        tempBG = null;

        string tempStr = LanUtil.StringProfile(bgStr,cellIndex.ToString());
        PackCellImage temp;
        if(bgArr.TryGetValue(tempStr, out temp))
        {
            tempBG = temp;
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
    /// Sets the cost and money type on the first slot whose data index matches; moneyType defaults
    /// to 3.
    /// </summary>
    public void setUnUSEBGCoolDown(int index, int cost, int moneyType = 3)
    {
        if (bgArr == null) return;
        foreach (KeyValuePair<string, PackCellImage> entry in bgArr)
        {
            tempBG = entry.Value;

            if (tempBG.index == index)
            {
                tempBG.money = cost;
                tempBG.moneyType = moneyType;
                break;
            }
        }
    }

    /// <summary>
    /// 0 shows the 100204 label. -1 leaves all-sale mode: it restores the 100223 label, clears
    /// isAllSale, sale marks and shop locks. Any other value shows 100203, which onSaleClick treats
    /// as the confirm step.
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

    /// <summary>
    /// Copies the four balances from PlayerData into the labels created in Start; calling before
    /// Start would find the labels null.
    /// </summary>
    public void updateMoney()
    {
        goldText.text = PlayerData.getInstance().data.moneyData.gold.ToString();
        bindGoldText.text = PlayerData.getInstance().data.moneyData.bind_gold.ToString();
        copperText.text = PlayerData.getInstance().data.moneyData.copper.ToString();
        bindCopperText.text = PlayerData.getInstance().data.moneyData.bind_coppper.ToString();
    }

    public int getLockCount()
    {
        return lockMap.Count;
    }    

    /// <summary>
    /// 20 after Awake; used for page ranges in setPackItemsData, resetAllBGValue and checkNewBie.
    /// </summary>
    public int perPageNum
    {
        get
        {
            return _perPageNum;
        }
    }

    /// <summary>
    /// Bound items and items whose auction value is 0 get the mask and are locked; others are
    /// unlocked.
    /// </summary>
    public void setAuctionSaleLock()
    {
        foreach (KeyValuePair<string,PackImage> entry in cellList)
        {
            if (!entry.Value.isEmpty)
            {
                if (entry.Value.Value.bind == ToolUtil.BINDED 
                 || (entry.Value.Value as ToolVO).auction == 0)
                {
                    entry.Value.initMasktexture();
                    setCellLock(entry.Value.index, true);
                }
                else setCellLock(entry.Value.index, false);
                
            }
        }
    }

    /// <summary>
    /// If the guided item is not in the bag, the guide ends with an error log. Its index is raised
    /// by one to a 1-based position, and the page is that position divided by 20, rounded up.
    /// Example: index 44 gives 45, and 45 / 20 + 1 = 3. Past page 1, showNewBie waits 1.4 s so
    /// listItemInitOver can jump first.
    /// </summary>
    public void checkNewBie()
    {
        if (string.IsNullOrEmpty(NewBieUtil.curGuideThingID)) return;

        ToolVO tool = PackListUtil.getInstance().getVoInBag(NewBieUtil.curGuideThingID);

        if (tool == null)
        {
            NewBieUtil.GuideOver();
            DebugManager.LogError(LanUtil.getValue(100320));
            return;
        }

        tool.index += 1;

        if (tool.index > perPageNum)
        {
            PackUtil.getInstance().openPackPage = tool.index / perPageNum + (tool.index % perPageNum > 0 ? 1 : 0);
            Invoke("showNewBie", 1.4f);
        }
        else
        {
            showNewBie();
        }
        
    }

    /// <summary>
    /// Finds the guided item among the filled cells, moves it 90 toward the camera on z and hands
    /// it to the guide; if it is missing, the guide ends.
    /// </summary>
    private void showNewBie()
    {
        PackImage targetImg = getCellValueByID(NewBieUtil.curGuideThingID);

        if (targetImg == null)
        {
            NewBieUtil.GuideOver();
            DebugManager.Log(LanUtil.getValue(100320));
        }
        else
        {
            targetImg.transform.localPosition += new Vector3(0, 0, -90);
            NewBieUtil.ShowGuiding(targetImg);
        }

    }

   	/// <summary>
   	/// Returns coolMap's live key collection, so it reflects later additions and removals.
   	/// </summary>
   	public ICollection getCoolId()
	{
        return coolMap.Keys;
    }
}
