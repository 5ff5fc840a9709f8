/*
 * Shows the faction warehouse as a paged grid of item slots inside a horizontally paging drag
 * list, where each list cell is one page of 20 slots. Start builds the panels, the list and the
 * buttons. Each page item then reports back through listItemInitOver. Once every page has
 * reported, their cell and background images are merged into the name-keyed cellList and bgArr
 * dictionaries that all later lookups use. Item data from FactionWarehouseUtil.itemHash is written
 * page by page by setPackItemsData, and lockMap keeps locked slot indices so that locks survive
 * refills.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;

public class FactionWarehouseContainer : MonoBehaviour
{
    #region 常用
    /// <summary>
    /// Tears down the view and resets the shared static page state (WarehouseUtil.initTimes and the
    /// PackUtil page fields) so the next opening starts at page 1 with no pending jump.
    /// listItemIndex is also reset so the page-initialization count starts over.
    /// </summary>
    public void dispose()
    {
        // Delayed calls that listItemInitOver may have scheduled are cancelled so they do not run
        // against the released list.
        CancelInvoke("checkOpenEffect");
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
        WarehouseUtil.initTimes = 0;
        PackUtil.getInstance().initPageIndex = 1;
        PackUtil.getInstance().openPackPage = -1;
    }

    void Awake()
    {
        // 5 columns by 4 rows gives 20 slots per page; every page range in setPackItemsData and
        // resetAllBGValue is computed from this product.
        perColNum = 5;
        perRowNum = 4;
        _perPageNum = perColNum * perRowNum;
    }

    /// <summary>
    /// Stores the depth and, once Start has built the panels, applies it with the item panel and
    /// the drag list one above the background. Before Start only the value is kept, and Start
    /// applies it later.
    /// </summary>
    public void setDepth(int d)
    {
        depth = d;
        if (bgContain != null)
        {
            bgContain.depth = d;
            imageContain.depth = d + 1;
            dragList.depth = d + 1;
        }
    }
    #endregion

    #region 关于创建
    bool isCreate = false;
    bool isSetName = false;

    void Start()
    {
        // Prevents the UI from being built twice.
        if (isCreate) return;

        bgContain = NGUITools.AddChild<UIPanel>(gameObject);
        bgContain.name = "loadImagePanel";
        bgContain.transform.localPosition = new Vector3(0, 0, 0.1f);
        bgContain.transform.localScale = Vector3.one;

        // v holds the x, y position and the z, w width and height, which setPackBg may have
        // changed before Start ran.
        packBg = UICreate.createUISprite(bgContain.gameObject, "defaultBaseboard3", v.x, v.y);
        packBg.SetDimensions((int)v.z, (int)v.w);
        packBg.depth = 0;

        gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        lockMap = new Hashtable();
        coolMap = new Hashtable();
        bgArr = new Dictionary<string, PackCellImage>();
        cellList = new Dictionary<string, PackImage>();
        imageContain = gameObject.AddComponent<UIPanel>();

        //创建拖拉列表
        if (dragList == null)
        {
            // Each list cell is a WarehouseItem that represents one whole page; PageCall receives
            // the page changes.
            dragList = new DragList(gameObject, new Vector4(51, -157, 446, 384), DragList.Vertical, "dragList");
            dragList.isHorizontalPage = true;
            dragList.setCell<WarehouseItem>(350, 448, 1, 1, 55, -145);
            dragList.setLocation(128, -2, -2);
            dragList.pageScrollCallBack = PageCall;
            // The dot row's x moves left by 15 per page; for example, 3 pages give 166 - 45 = 121.
            dragList.showPageDot(new Vector3(166 - 15 * maxPage, -338f, 0f), 30);
            dragList.depth = 0;
            dragList.setBarVisible(false);
        }

        //初始化拖拉列表里每一个CELL的内容
        List<object> data = new List<object>();
        // One null entry per page creates maxPage WarehouseItem cells, and each of them later
        // calls listItemInitOver.
        for (int i = 0; i < maxPage; i++){ data.Add(null); }
        dragList.setListData(data);

        //取出按钮
        takeOutBtn = UICreate.createButton(gameObject, LanUtil.getValue(110032), 190, -392, 125, 60, 24);
        takeOutBtn.labelColor = Color.white;
        takeOutBtn.name = "takeOutBtn";
        takeOutBtn.setSize(125, 60);
        takeOutBtn.effectStyle(UILabel.Effect.None, Color.white);
        takeOutBtn.onClick = (go) => {
            AskForGoodsWindow.getInstance().showWindow();
        };

        //规则
        lblRule = UICreate.createLabel(gameObject, LanUtil.getValue(107512), -49, -401, 100, 30, 20);
        lblRule.effectStyle = UILabel.Effect.None;
        lblRule.color = Color.black;
        // A 100 by 30 collider, offset 50 to the right, makes the label clickable so it can open
        // the rules tips.
        BoxCollider temp = lblRule.gameObject.AddComponent<BoxCollider>();
        temp.size = new Vector3(100, 30);
        temp.center = new Vector3(50, 0);
        UIEventListener.Get(temp.gameObject).onClick = (go) =>
        {
            TipsPanel.getInstance().ShowWindow(LanUtil.getValue(110055), LanUtil.getValue(110058), 489, 357, 20);
        };

        // The remaining-applications label exists only for normal members, so refreshLeftTimes
        // relies on this branch having run.
        if (FactionWarehouseUtil.leaderType == (int)FactionWarehouseUtil.LEADER_OR_SUB_LEADER.NORMAL_MEMBER)
        {
            lblApplyTimes = UICreate.createLabel(gameObject, "", -49, -375, 100, 30, 20);
            lblApplyTimes.effectStyle = UILabel.Effect.None;
            lblApplyTimes.color = Color.red;
            
            refreshLeftTimes();
        }

        setDepth(depth);
        // Replays a setName request that arrived before the panels existed.
        if (isSetName)
        {
            isSetName = false;
            setName();
        }

        isCreate = true;
    }

    public void refreshLeftTimes()
    {
        // Fills the localized template with the remaining and total times from
        // FactionWarehouseUtil.
        lblApplyTimes.text = string.Format(LanUtil.getValue(110047), FactionWarehouseUtil.leftTimes, FactionWarehouseUtil.totleTimes);
    }

    #endregion

    #region UI

    /// <summary>
    /// Stores the position and size for Start; if the background sprite already exists, it is moved
    /// and resized at once.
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
    /// If called before Start, it only sets isSetName, and Start replays the call once bgContain
    /// exists.
    /// </summary>
    public void setName()
    {
        if (bgContain != null)
        {
            UILabel label = UICreate.createColorLabel(bgContain.gameObject, LanUtil.getValue(110286), 134, 43, 100, 30, 20);
            label.fontSize = 24;
            UISprite titleBg = UICreate.createUISprite(bgContain.gameObject, "titleBg2", 185, 44);
            titleBg.SetDimensions(216, 34);
            UISprite temp = UICreate.createUISprite(titleBg.gameObject, "titleBg1");
            temp.SetDimensions(290, 20);

            if(sortBtn!=null){
                sortBtn.transform.localPosition = new Vector3(341, -392);
            }
        }
        else isSetName = true;
    }

    //页码的回调
    private void PageCall(int page, bool isDiff = true)
    {
        // When isDiff is set, the page becomes current. The first callback for page 1 is skipped
        // because listItemInitOver already filled that page. Otherwise the current and following
        // pages are initialized if needed and the current page is refilled; for example, page 3 of
        // 3 asks initNextPage for page 4, which returns.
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
        // Sale markers are reapplied on every callback, even when the page has not changed.
        moveCellList(page);
    }
    #endregion

    #region 关于出售
    /// <summary>
    /// isRemove destroys the sale button. Otherwise, isSale true creates the sale button and false
    /// creates the sort button, each only once.
    /// </summary>
    public void setIsAllSale(bool isSale, bool isRemove = false)
    {
        if (isRemove)
        {
            if (saleBtn != null) Destroy(saleBtn.gameObject);
        }
        else if (isSale)
        {
            if (saleBtn == null)
            {
                saleBtn = UICreate.createButton(gameObject, LanUtil.getValue(100223), 269, -362, 80, 50, 24);
                saleBtn.onClick = onSaleClick;
            }

        }
        else
        {
            if (sortBtn == null)
            {
                sortBtn = UICreate.createButton(gameObject, LanUtil.getValue(100201), 345, -395, 125, 60, 24);
                sortBtn.labelColor = Color.white;
                sortBtn.setSize(125, 60);
                sortBtn.FontSize = 28;
                sortBtn.effectStyle(UILabel.Effect.None, Color.white);
                sortBtn.onClick = onBtnClick;
            }
        }
    }

    /// <summary>
    /// The button text works as a three-state switch. The first label enters all-sale mode, which
    /// shows the markers and locks zero-price slots. The second label leaves that mode through
    /// updateSale(-1). The third label, set by updateSale with any value other than 0 or -1, sends
    /// "sSaleAllItem". The last test runs separately and sees the text as left by the first two.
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

    //全部出售，商城栏位置显示商城按钮
    private void showSaleState(bool isSale)
    {
        // Empty slots get both sale flags off; filled slots show or hide the sale state as
        // requested.
        foreach (KeyValuePair<string, PackImage> valuePair in cellList)
        {
            if (valuePair.Value == null || valuePair.Value.Value == null || valuePair.Value.isEmpty)
            {
                valuePair.Value.showSaleState(false, false);
            }
            else
            {
                valuePair.Value.showSaleState(isSale);
            }
        }
    }
    #endregion

    #region 关于排序
    /// <summary>
    /// Sorting is refused while any slot is locked. Normal members only get an alert, and other
    /// members request the sort by notification.
    /// </summary>
    void onBtnClick(GameObject gameObject)
    {
        if (checkLock()) return;

        if (FactionWarehouseUtil.leaderType == (int)FactionWarehouseUtil.LEADER_OR_SUB_LEADER.NORMAL_MEMBER)
        {
            OperateAlert.getInstance().show(LanUtil.getValue(110039));
        }
        else AppFacade.getInstance().SendNotification("sSortFactionWarehouse");      
    }
    #endregion

    #region 页码功能
    //页码显示和出售状态
    private void moveCellList(int page)
    {
        // Acts only in all-sale mode: zero-price slots are locked again, and each filled slot is
        // marked when its index is in PackUtil's allSaleList.
        if (PackUtil.getInstance().isAllSale)
        {
            SetShopCellLock(true);
            foreach (KeyValuePair<string, PackImage> valuePair in cellList)
            {
                if (valuePair.Value == null || valuePair.Value.Value == null || valuePair.Value.isEmpty)
                {
                    valuePair.Value.showSaleState(false, false);
                }
                else valuePair.Value.showSaleState(true, PackUtil.getInstance().allSaleList.ContainsKey(valuePair.Value.Value.index));
            }
        }
    }


    #endregion

    #region 颜色和排序状态
    /// <summary>
    /// Any entry in lockMap blocks the action and shows an alert.
    /// </summary>
    private bool checkLock()
    {
        if (getLockCount() > 0)
        {
            OperateAlert.getInstance().show(LanUtil.getValue("100202"));
            return true;
        }
        else return false;
    }

    /// <summary>
    /// Picks lock rules by window type: 1 locks bound or non-auctionable items, and 11 locks bound
    /// items. Other types leave the locks as they are.
    /// </summary>
    private void setPackItemLock()
    {
        switch (cellClickType)
        {
            case 1:
                setAuctionSaleLock();
                break;
            case 11:
                SetCellBlack();
                break;
        }
    }

    /// <summary>
    /// Only items with sysPrice 0 follow isLock, and priced items are always unlocked; empty slots
    /// are skipped.
    /// </summary>
    private void SetShopCellLock(bool isLock)
    {
        foreach (KeyValuePair<string, PackImage> valuePair in cellList)
        {
            if (!valuePair.Value.isEmpty)
            {
                if ((valuePair.Value.Value as ToolVO).sysPrice == 0) setCellLock(valuePair.Value.index, isLock);
                else setCellLock(valuePair.Value.index, false);
            }
        }
    }

    /// <summary>
    /// Bound items get a mask and a lock; other filled slots are unlocked.
    /// </summary>
    private void SetCellBlack()
    {
        foreach (KeyValuePair<string, PackImage> valuePair in cellList)
        {
            if (!valuePair.Value.isEmpty)
            {
                if (valuePair.Value.Value.bind == ToolUtil.BINDED)
                {
                    valuePair.Value.initMasktexture();
                    setCellLock(valuePair.Value.index, true);
                }
                else setCellLock(valuePair.Value.index, false);
            }
        }
    }
    #endregion

    #region 修改包的数据
    /// <summary>
    /// Counts how many page items have finished initializing.
    /// </summary>
    private int listItemIndex = 0;
    public void listItemInitOver()
    {
        // Only the maxPage-th call goes further; with 3 pages, for example, the first two calls
        // return. That call merges every page's cells and backgrounds, skipping names already
        // present, and fills page 1.
        listItemIndex++;
        if (listItemIndex < maxPage) return;

        WarehouseItem temper;
        int countCell = dragList.getTileList.cellList.Count;
        int j;
        List<PackImage> tmepCellList;
        List<PackCellImage> tempBgList;
        int tempListCount;
        for (int i = 0; i < countCell; i++)
        {
            temper = dragList.getTileList.cellList[i] as WarehouseItem;
            tmepCellList = temper.celllist;
            tempListCount = tmepCellList.Count;
            for (j = 0; j < tempListCount; j++)
            {
                if (!cellList.ContainsKey(tmepCellList[j].name))
                    cellList.Add(tmepCellList[j].name, tmepCellList[j]);
            }
            tempBgList = temper.bgarr;
            tempListCount = tempBgList.Count;
            for (j = 0; j < tempListCount; j++)
            {
                if (!bgArr.ContainsKey(tempBgList[j].name))
                    bgArr.Add(tempBgList[j].name, tempBgList[j]);
            }
        }

        setPackItemsData(cellClickType, 1);
        // checkNewBie must run before the openPackPage test, because it may set that page so the
        // list jumps to the guided item.
        checkNewBie();

        // With a pending target, the list jumps straight there and the following page is prepared
        // 0.8 s later. Otherwise page 2 is prepared after 0.8 s.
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
            Invoke("initSecondPage", 0.8f);
        }
    }


    void initJumpNextPage()
    {
        // Prepares the page after the jump target, then clears the target so later openings do not
        // jump.
        initNextPage(PackUtil.getInstance().openPackPage+1);
        PackUtil.getInstance().openPackPage = -1;
    }

    void initSecondPage()
    {
        initNextPage(2);
    }

    void initNextPage(int pageIndex)
    {
        // pageIndex is 1-based. A page that is already initialized, or that lies past the number
        // of list cells, is left as is. A new page has its images added to the dictionaries before
        // its data is written, because setPackItemsData finds cells only through cellList.
        if (dragList == null) return;
        if (dragList.getTileList == null || dragList.getTileList.cellList == null || pageIndex > dragList.getTileList.cellList.Count) return;

        WarehouseItem temper = dragList.getTileList.cellList[pageIndex - 1] as WarehouseItem;
        if (!temper.isInit())
        {
            temper.initThisPage();
            List<PackImage> tmepCellList = temper.celllist;
            List<PackCellImage> tempBgList;
            int temCount = tmepCellList.Count;
            int i = 0;
            for (i = 0; i < temCount; i++)
            {
                if (!cellList.ContainsKey(tmepCellList[i].name))
                    cellList.Add(tmepCellList[i].name, tmepCellList[i]);
            }

            tempBgList = temper.bgarr;
            temCount = tempBgList.Count;
            for (i = 0; i < temCount; i++)
            {
                if (!bgArr.ContainsKey(tempBgList[i].name))
                    bgArr.Add(tempBgList[i].name, tempBgList[i]);
            }

            setPackItemsData(cellClickType, pageIndex);
        }
    }

    /// <summary>
    /// 更新包的物品列表
    /// </summary>
    /// <param name="windowType"></param>
    /// <param name="page"></param>
    /// <param name="dataIndex"></param>
    public void setPackItemsData(int windowType=0, int page = 0, int dataIndex = 0)
    {
        //打开窗口的类型
        if (windowType > 0) cellClickType = windowType;
        // 包的类型
        if (dataIndex != currDataIndex)
        {
            currDataIndex = dataIndex;
        }

        // Nothing is written until listItemInitOver or initNextPage has filled cellList.
        if (cellList == null || cellList.Count == 0) return;

        float timer = Time.realtimeSinceStartup;
        Hashtable hash = FactionWarehouseUtil.itemHash;
        if (hash == null) return;

        // Page 0 refreshes every slot from 0 to maxPage * 20; any other page refreshes only its
        // own range. For example, page 2 with 27 items gives begin 20, end 40 and num 7, so cells
        // 20-26 get items and 27-39 are emptied.
        int begin = 0, _end = hash.Count;
        int starti = 0, endi = maxPage * perPageNum;
        if (page > 0)
        {
            resetAllBGValue(page);
            endi = page * perPageNum;
            begin = (page - 1) * perPageNum;
            int num= hash.Count - begin;
            num = num > perPageNum ? perPageNum : num;
            // A negative remainder, which occurs when the page lies past the last item, is clamped
            // to 0 so that only the emptying loop runs.
            _end = begin + (num < 0 ? 0 : num);
            starti = begin;
        }

        int type = 1;
        for (int i = starti; i < _end; i++)
        {// 物品
            // itemHash is read by slot number i, and the key "cell" plus i must match a PackImage
            // name in cellList.
            setCellValue("cell" + i.ToString(), hash[i] as IToolVO, windowType);
            setBgData(starti, type, i);

            starti++;
        }

        //常用和任务栏右边第一个，是可以购买的
        for (int i = starti; i < endi; i++)
        {
            // Slots after the last item are hidden. Their backgrounds get type 2 up to slot 299
            // and type 0 beyond it when currDataIndex is 0, and type 1 otherwise.
            setCellVisible("cell" + i.ToString(), false);

            if (currDataIndex == 0)
            {
                if (i > 299) type = 0;
                else type = 2;
            }
            else
            {
                type = 1;
            }
            // The unused-effect flag is true only for the slot whose number equals PackListUtil's
            // packCounts.
            setBgData(i, type, starti, starti == PackListUtil.getInstance().packCounts);
            starti++;
        }
        // The lock rules of the current window type are reapplied to the refilled cells.
        setPackItemLock();
    }

    /// <summary>
    /// 更新包的物品列表
    /// </summary>
    /// <param name="vo"></param>
    public void updateItems(UpdateVO vo)
    {
        // For ADD, each bag-pack entry that a cell already shows has its value replaced in place.
        // An entry with no cell requests a full refresh when currDataIndex is 0 or the item's pack
        // type matches it. Other update types fill in a missing id from the displayed cell and
        // subtract the count, and they request a refresh only when a slot empties. The refresh
        // reloads all pages.
        if (vo == null) return;
        IToolVO tmep;
        bool isCurWindow = (0 == currDataIndex);
        bool has = false;
        int packType = -1;
        bool isNew = false;
        if (vo.type == UpdateConfig.ADD)
        {
            foreach (PackUpdateVO temp in vo.uList)
            {
                packType = temp.packType;
                if (packType != PackCategory.BAG_PACK) continue;
                else
                {
                    tmep = PackListUtil.getInstance().getData(temp.index);
                    if (tmep == null)
                    {
                        continue;
                    }
                    PackImage toolImage = getCellValueByIndex(temp.index);
                    if (toolImage != null)
                    {// 直接更新图片
                        toolImage.Value = tmep;
                    }
                    else
                    {
                        // Once has becomes true, it stays true for the rest of the loop.
                        has = ToolUtil.getItemPackType(temp.id) == currDataIndex ? true : has;
                        if (isCurWindow || has) isNew = true;
                    }
                }
            }

        }
        else
        {
            foreach (PackUpdateVO temp in vo.uList)
            {
                PackImage image = getCellValueByIndex(temp.index);
                if (image != null && temp.id == null)
                {
                    temp.id = image.Value.id;
                }
                if (temp == null || temp.id == null) continue;
                has = ToolUtil.getItemPackType(temp.id) == currDataIndex ? true : has;
                // This is true only when the cell's count drops to zero or below.
                bool isDel = delCellValueByIndex(temp.index, temp.count);
                if ((isCurWindow || has) && isDel) isNew = true;
            }
        }
        if (isNew) setPackItemsData(cellClickType);
    }

    /// <summary>
    /// 通过index得到Value
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public PackImage getCellValueByIndex(int index)
    {
        // Scans linearly for the first cell whose item has this slot index, or returns null.
        // tempImg is a shared scratch field, so every lookup overwrites whatever it held before.
        tempImg = null;
        foreach (KeyValuePair<string, PackImage> valuePair in cellList)
        {
            if (valuePair.Value == null || valuePair.Value.Value == null)
            {
                continue;
            }
            if (valuePair.Value.Value.index == index)
            {
                tempImg = valuePair.Value;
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
    /// 通过id得到Value
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public PackImage getCellValueByID(string id)
    {
        // Same scan as getCellValueByIndex, but matching the item id; returns null while cellList
        // is not built.
        if (cellList == null) return null;
        tempImg = null;
        foreach (KeyValuePair<string, PackImage> valuePair in cellList)
        {
            if (valuePair.Value == null || valuePair.Value.Value == null)
            {
                continue;
            }
            if (valuePair.Value.Value.id == id)
            {
                tempImg = valuePair.Value;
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
    /// 通过Key得到Value
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    PackImage getCellValueByKey(string key)
    {
        tempImg = null;
        // Direct dictionary lookup by cell name, which yields null when the name is absent.
        if (!cellList.TryGetValue(key, out tempImg))
        {
            tempImg = null;
        }
        return tempImg;
    }

    /// <summary>
    /// 设置CELL的值
    /// </summary>
    /// <param name="key"></param>
    /// <param name="Value"></param>
    public void setCellValue(string key, IToolVO Value, int cellType)
    {
        // Missing keys are ignored. A null Value empties the cell without checking lock or
        // cooldown state, and the cell is shown either way.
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
    /// 为某个image检查锁和冷却
    /// </summary>
    /// <param name="img"></param>
    private void checkCellState(PackImage img)
    {
        // setCellLock stores each locked index as its own value, so a recorded index locks the
        // image. A CoolDownVO found in coolMap under the item id shows its progress and times.
        if (img == null || img.Value == null) return;
        if (lockMap.Contains(img.Value.index))
        {
            int _index = (int)lockMap[img.Value.index];
            if (img.Value.index == _index) img.lockImg(true);
            else img.lockImg(false);
        }

        tempCoolVO = coolMap[img.Value.id] as CoolDownVO;
        if (tempCoolVO != null)
        {
            if (img.Value.id == tempCoolVO.id) img.showCool(tempCoolVO.percent, tempCoolVO.elapsedTime, tempCoolVO.totalTime);
        }
    }

    /// <summary>
    /// 通过index删除对应CELL的值
    /// </summary>
    /// <param name="index"></param>
    /// <param name="count"></param>
    public bool delCellValueByIndex(int index,int count)
    {
        // Subtracts count from the cell's count and reports whether the slot is now empty: 5 minus
        // 5 gives 0 and true, and 5 minus 2 gives 3 and false. An unknown index gives false.
        tempImg = getCellValueByIndex(index);
        if (tempImg != null)
        {
            tempImg.counts -= count;
            if (tempImg.counts <= 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    public void resetAllCellValue()
    {
        // Clears the item value of every cell and drops the chosen item; backgrounds are not
        // touched.
        foreach (KeyValuePair<string, PackImage> valuePair in cellList)
        {
            if (valuePair.Value.Value != null)valuePair.Value.Value = null;
        }
        _chooseItem = null;
    }

    public void resetAllBGValue(int page)
    {
        // A positive page clears the backgrounds in its range, for example slots 40-59 for page 3,
        // capped by the number of backgrounds. Keys are built from bgStr and the slot number as in
        // setBgData. Page 0 or below clears all backgrounds.
        if (page > 0)
        {
            // Clears the range of the page given as argument.
            int begin = (page - 1) * perPageNum;
            int endi = page * perPageNum;
            string key;
            for (int i = begin; i < endi && i < bgArr.Count; i++)
            {
                key = LanUtil.StringProfile(bgStr, i.ToString());
                if (bgArr.ContainsKey(key)) bgArr[key].Value = null;
            }
        }
        else
        {
            foreach (KeyValuePair<string, PackCellImage> valuePair in bgArr)
            {
                valuePair.Value.Value = null;
            }
        }
    }

    /// <summary>
    /// 设置CELL显示隐藏
    /// </summary>
    /// <param name="key"></param>
    /// <param name="visible"></param>
    public void setCellVisible(string key, bool visible)
    {
        tempImg = getCellValueByKey(key);
        // PackImage is a Unity object, so this test is also false for an image that has been
        // destroyed.
        if (tempImg)
        {
            tempImg.gameObject.SetActive(visible);
        }
    }

    /// <summary>
    /// 根据index设置cell的锁
    /// </summary>
    /// <param name="index"></param>
    /// <param name="lockType"></param>
    public void setCellLock(int index, bool lockType)
    {
        // The lock is recorded in lockMap even when no cell shows the index yet, so checkCellState
        // can apply it once the slot is filled; unlocking removes the record.
        tempImg = getCellValueByIndex(index);
        if (tempImg != null)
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
    /// 设置背包的显示内容
    /// </summary>
    /// <param name="cellIndex"></param>
    /// <param name="type"></param>
    public void setBgData(int cellIndex, int type, int index, bool isShowUnuseEffect = false)
    {
        // Finds the background by its bgStr-based key and sets its type, item index and the
        // current window type; unknown slots change nothing.
        tempBG = null;
        string v = LanUtil.StringProfile(bgStr, cellIndex.ToString());
        PackCellImage temp;
        if (bgArr.TryGetValue(v, out temp))
        {
            tempBG = temp;
        }
        if (tempBG)
        {
            tempBG.bgType = type;
            tempBG.index = index;
            tempBG.cellType = cellClickType;
        }
    }

    /// <summary>
    /// 设置格子的开启花费
    /// </summary>
    /// <param name="index"></param>
    /// <param name="cost"></param>
    /// <param name="moneyType"></param>
    public void setUnUSEBGCoolDown(int index, int cost, int moneyType = 3)
    {
        // Stores the opening cost and currency type on the first background whose index matches;
        // if none matches, nothing changes.
        if (bgArr == null) return;
        foreach (KeyValuePair<string, PackCellImage> valuePair in bgArr)
        {
            tempBG = valuePair.Value;
            if (tempBG.index == index)
            {
                tempBG.money = cost;
                tempBG.moneyType = moneyType;
                break;
            }
        }
    }

    public void updateSale(int s)
    {
        // 0 shows the second sale label. -1 restores the first label and leaves all-sale mode,
        // which removes the markers and the shop locks. Any other value shows the third label, so
        // the next click sends the sell-all request.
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
    /// Compared with ToolUtil.getItemPackType in updateItems, and used in setPackItemsData to
    /// choose background types.
    /// </summary>
    private int _currDataIndex = 0;
    public int currDataIndex{
        get { return _currDataIndex; }
        set { _currDataIndex = value;}
    }
    #endregion
    /// <summary>
    /// Set once in Awake as columns times rows.
    /// </summary>
    private int _perPageNum = 0;
    public int perPageNum
    {
        get { return _perPageNum; }
    }

    //记录
    public int getLockCount()
    {
        // Number of locked slot indices, including locks recorded for slots not currently shown.
        return lockMap.Count;
    }

    public void setAuctionSaleLock()
    {
        // Bound items and items with auction 0 are masked and locked; other filled slots are
        // unlocked.
        foreach (KeyValuePair<string, PackImage> valuePair in cellList)
        {
            if (!valuePair.Value.isEmpty)
            {
                if (valuePair.Value.Value.bind == ToolUtil.BINDED || (valuePair.Value.Value as ToolVO).auction == 0)
                {
                    valuePair.Value.initMasktexture();
                    setCellLock(valuePair.Value.index, true);
                }
                else setCellLock(valuePair.Value.index, false);
            }
        }
    }


    #region 薪手指引
    public void checkNewBie()
    {
        // Does nothing without a guide target; if the item is not in the bag, the target is
        // cleared and an error is logged.
        if(string.IsNullOrEmpty(NewBieUtil.curGuideThingID)) return;
        ToolVO vo = PackListUtil.getInstance().getVoInBag(NewBieUtil.curGuideThingID);
        if (vo == null)
        {
            NewBieUtil.curGuideThingID = null;
            DebugManager.LogError(LanUtil.getValue(107559));
            return;
        }

        // The 1-based position picks the page by ceiling division: index 45 gives 46, and 46 / 20
        // = 2 plus 1 for the remainder 6, so page 3. listItemInitOver jumps to it, and the guide
        // appears 1.4 s later; items on page 1 are guided at once.
        int itemIndex = vo.index + 1;
        if (itemIndex > perPageNum)
        {
            PackUtil.getInstance().openPackPage = itemIndex / perPageNum + (itemIndex % perPageNum > 0 ? 1 : 0);
            Invoke("showNewBie", 1.4f);
        }
        else
        {
            showNewBie();
        }
    }

    private void showNewBie()
    {
        // The guide target is cleared whether or not its cell is found, so each guide is tried
        // only once.
        PackImage tempImg = getCellValueByID(NewBieUtil.curGuideThingID);
        NewBieUtil.curGuideThingID = null;

        if (tempImg == null)
        {
            DebugManager.LogError(LanUtil.getValue(107560));
            return;
        }
        // The cell is moved -90 along z before the guide is shown.
        tempImg.transform.localPosition += new Vector3(0, 0, -90);
        NewBieUtil.ShowGuiding(tempImg, null, 1, 0.01f);
    }
    #endregion

    #region 成员


    /// <summary>
    /// Cell images keyed by name, merged from every initialized page.
    /// </summary>
    Dictionary<string, PackImage> cellList = null;
    /// <summary>
    /// 背景图
    /// </summary>
    Dictionary<string, PackCellImage> bgArr = null;
    /// <summary>
    /// Locked slot indices, each stored as both key and value.
    /// </summary>
    Hashtable lockMap;
    /// <summary>
    /// Cooldown data keyed by item id, read by checkCellState.
    /// </summary>
    Hashtable coolMap;

    PackImage _chooseItem;
    PackImage tempImg;
    PackCellImage tempBG;
    UIPanel bgContain;
    UIPanel imageContain;
    Button sortBtn;
    Button saleBtn;
    Button takeOutBtn;
    /// <summary>
    /// The current page, 1-based.
    /// </summary>
    public int currPage = 1;
    /// <summary>
    /// Page count by ceiling division over 20 slots; for example, a pack size of 41 gives 40 / 20 +
    /// 1 = 3. It is read when the component is constructed.
    /// </summary>
    int maxPage = (FactionWarehouseUtil.packSize-1)/20+1;
    int depth = 0;
    /// <summary>
    /// Background x, y, width and height.
    /// </summary>
    Vector4 v = new Vector4(180, -158, 460, 390);
    int perColNum = 0;
    int perRowNum = 0;

    static string bgStr = "bg";
    /// <summary>
    /// Window type set through setPackItemsData, which picks the rules in setPackItemLock.
    /// </summary>
    int cellClickType = 0;
    float timeTouchPhaseEnded = 0f;
    float inertiaDuration = 0.5f;
    DragList dragList;
    UISprite packBg;
    public float StartPositionX = -2f;
    public float EndPositionX = 1.3f;
    /// <summary>
    /// Lets PageCall skip the first callback for page 1.
    /// </summary>
    bool isFirstTime = true;
    UILabel lblRule;
    public UILabel lblApplyTimes;
    CoolDownVO tempCoolVO;
    #endregion
}
