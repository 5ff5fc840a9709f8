/*
 * Builds an NGUI scroll list under a parent object: a clipped, draggable panel holding a TileList
 * grid, plus a generated scroll bar, an optional pull-to-load label and optional page dots.
 * Callers construct it, call setCell (setting isHorizontalPage first if paging), then setLocation,
 * then setListData. check later returns the content to its start position. In paging mode a drag
 * release goes through onDragFinished, which picks a page and calls jumpToPage, whose onMove timer
 * animates position and clip range over five ticks. Pull-to-load at either end runs a two-stage
 * FrameTimerManager countdown guarded by isAutoUpdating, and dispose tears down the objects and
 * timers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

/**
* 横向分页或者是ui滚动条出自本类
* */
public class DragList2{

    //横向布局3个一行，或横向呈现上下两列滚动布局统称为横向布局
    public static int Horizontal = 1;

    //竖向布局
    public static int Vertical = 2;

    /// <summary>
    /// 翻页回调
    /// </summary>
    public delegate void PageScrollCallBack(int pageNow, bool isDiff=true);

    /// <summary>
    /// Number of timer ticks a page move takes: jumpToPage splits the distance into this many
    /// steps, and onMove snaps to the target on the last one.
    /// </summary>
    private const int SCROLL_PAGE_SPEED = 5; //每次滚动速度

    private GameObject dragList;                  //横向分页对象
    private GameObject content;
    private TileList tileList;                  //每个列表对象(多张图片，一个tileList)
    public GameObject myDragScrollList;         //图片的容器

    public UIPanel uiPanel;                       //内容可见区域，剪切
    public UIDraggablePanel uiDPanel;             //滚动，拖动对象
    private UIScrollBar bar;                      //位置条

    private GameObject scollBar;
    private int scrollingDirection;
    public Vector4 clipRange;                     //可见区域大小

    private UIGrid uiGrid;

    private int itemCounts = 0;                    //项的个数
    private int perPageCount = 0;               //每页几个
    private int _totalPages = 0;                //总共几页
    private int cellHeight;                     //格子的高度
    public int cellWidth;                      //格子宽度

    /// <summary>
    /// One-based; onDragFinished keeps it within 1.._totalPages.
    /// </summary>
    private int _currentPageNow = 1;            //当前第几页

    /// <summary>
    /// Saved by setLocation so check can put dragList back at the same spot.
    /// </summary>
    private int px;                             //容器位置
    private int py;                             //容器位置
    private int pz;                             //容器位置

    public UIEventListener.VoidDelegate onComplete;            //当滚动条滚动触发的回调

    public PageScrollCallBack pageScrollCallBack;

    /// <summary>
    /// When false, check leaves the list's own position alone but still resets the clip range, the
    /// bar and dragList.
    /// </summary>
    public bool IsCheck = true;

    private int _barZ = 0;

    private UIDraggablePanel.OnDragStart onDragStart;

    public bool isNeedToLoadNextData = false;                           //是否需要在底部直接刷出新数据

    public bool isNeedToLoadLastData = false;                           //是否要在顶部直接刷出新数据

    /// <summary>
    /// Set to cell count times cellHeight minus clip height plus py; for example 10 * 90 - 400 + 0
    /// = 500.
    /// </summary>
    private int autoRefreshHeight;                                      //刷新高度值

    private UILabel autoRefreshLabel;

    private float autoRefreshX;

    private float autoRefreshY;

    /// <summary>
    /// Set when a pull-to-load starts; blocks a second trigger until the timeout stage, setListData
    /// or addNewData clears it.
    /// </summary>
    private bool isAutoUpdating = false;

    public VoidCallback autoRefreshNextPageCallBack;

    public VoidCallback autoRefreshLastPageCallBack;

    /// <summary>
    /// Tick counter shared by the delay stage and the timeout stage of pull-to-load; it is reset to
    /// zero before each stage.
    /// </summary>
    private int currentAutoIndex = 0;

    private float autoHeight = 70f;

    /// <summary>
    /// How far the list must be pulled below zero on y before a release at the top triggers
    /// autoRefreshLastPageCallBack.
    /// </summary>
    private float autoTopHeight = 40f;

    private UIPanel scollBarUIPanel;

    private SpringPanel springPanel;

    private DragListScale dragListScale;                                    //每个列表

    private GameObject dotContent;                                          //每页样式容器

    private List<Button> pageDotArr;                                           //每页样式

    /// <summary>
    /// Where onMove places the list on its final tick; its x is minus targetX.
    /// </summary>
    private Vector3 endPos;                                                 //翻页位置

    /// <summary>
    /// Horizontal offset of the target page, (page - 1) * cellWidth. The clip range moves by
    /// +targetX so the visible window follows the list, which moves by -targetX.
    /// </summary>
    private float targetX;

    public  float barValue = 0f;

    /// <summary>
    /// Copied from jumpToPage's isCB; decides whether onMove's final tick calls pageScrollCallBack.
    /// </summary>
    private bool isCallBack;


    //constructor
    public DragList2(GameObject parent, Vector4 _clipRange, int _scrollingDirection, string name = "dragList2") {
        // Object tree: parent > content (given name) > dragList > myDragScrollList, which holds
        // the clipping UIPanel and UIDraggablePanel > TileList. The scroll bar sits under content
        // beside dragList, so moving dragList does not move the bar.
        scrollingDirection = _scrollingDirection;
        clipRange = _clipRange;
        
        if (content == null) {
            content = new GameObject();
            content.transform.parent = parent.transform;
            content.name = name;
            content.transform.localPosition = new Vector3(1, 1, 0);
            content.transform.localScale = Vector3.one;
        }

        if (dragList == null) {
            dragList = new GameObject();
            dragList.transform.parent = content.transform;
            dragList.name = "content";
            dragList.transform.localPosition = new Vector3(0, 0, 0);
            dragList.transform.localScale = Vector3.one;
        }

        // The label is created on the parent and hidden. The pull-to-load handlers reposition it
        // but keep it hidden, and show the text through OperateAlert.
        if (autoRefreshLabel == null) {
            autoRefreshLabel = UICreate.createLabel(parent,"label",0,0,100,30);
            autoRefreshLabel.depth = NGUITools.CalculateNextDepth(parent);
            autoRefreshLabel.name="autoRefreshLabel";
            autoRefreshLabel.transform.localPosition = new Vector3(50,-2,-2);
            autoRefreshLabel.text = LanUtil.getValue("105401");
            autoRefreshLabel.gameObject.SetActive(false);
        }

        if (myDragScrollList == null) {
            myDragScrollList = new GameObject();
            myDragScrollList.transform.parent = dragList.transform;
            myDragScrollList.name = "myDragScrollList";
            myDragScrollList.transform.localPosition = new Vector3(0, 0, 0);
            myDragScrollList.transform.localScale = Vector3.one;
        }

        // Soft clipping to the given clip range draws only what lies inside the window. clipOffset
        // stays at zero, and page moves shift clipRange itself.
        if (uiPanel == null) {
            uiPanel = myDragScrollList.AddComponent<UIPanel>();
            uiPanel.clipRange = clipRange;
            uiPanel.clipping = UIDrawCall.Clipping.SoftClip;
            uiPanel.clipSoftness = new Vector2(2, 2);
            uiPanel.clipOffset = Vector2.zero;
            uiPanel.anchorOffset = false;
            uiPanel.widgetsAreStatic = false;
            uiPanel.onClipMove = onClipMove;
        }

        if (uiDPanel == null) {
            uiDPanel = myDragScrollList.AddComponent<UIDraggablePanel>();
            // The wheel factor's sign flips between the two directions. The scale zeroes dragging
            // on the axis the layout does not scroll.
            uiDPanel.scrollWheelFactor = scrollingDirection == Horizontal ? 2 : -2;
            uiDPanel.dragEffect = dragEffect;
            uiDPanel.onDragFinished = onDragFinishedNoPage;
			uiDPanel.RestrictWithinBounds(false);
            if(onDragStart!=null)uiDPanel.onDragStart = onDragStart; 
            if (scrollingDirection == Horizontal) {
                uiDPanel.scale = new Vector3(0, 1, 0);
            } else {
                uiDPanel.scale = new Vector3(1, 0, 0);
            }
            // Both load flags are still false here, so drag starts disabled when the content fits;
            // setListData calls this again after the flags are set.
            updateDisableDragIfFits();
        }
        
        if (tileList == null) {
            tileList = UICreate.createTileList(myDragScrollList, 0, 0);
            tileList.name = "UIGrid";
            // onComplete has not been assigned while the constructor runs; setListData copies it
            // to the TileList again.
            tileList.onComplete=onComplete;
            tileList.gameObject.transform.localPosition = new Vector3(-2,-2,0);
            if (scrollingDirection == Horizontal) {
                tileList.arrangement = UIGrid.Arrangement.Horizontal;
            } else {
                tileList.arrangement = UIGrid.Arrangement.Vertical;
            }
            tileList.sorting = UIGrid.Sorting.Alphabetic;

        }

        // The scroll bar is built from two sliced sprites with box colliders. setLocation later
        // resets their starting scales to 1 and sizes them with SetDimensions.
        scollBar = new GameObject("scrollbar");
        scollBar.layer = parent.layer;
        scollBar.transform.parent = content.transform;
        scollBar.transform.localScale = Vector3.one;
        scollBar.transform.localPosition = new Vector3(0, 0, 0);

        scollBarUIPanel = scollBar.AddComponent<UIPanel>();
        bar = scollBar.AddComponent<UIScrollBar>();
        bar.backgroundWidget = NGUITools.AddWidget<UISlicedSprite>(bar.gameObject);
        bar.backgroundWidget.name = "Background";
        (bar.backgroundWidget as UISlicedSprite).atlas = MyUISettings.atlas;
        (bar.backgroundWidget as UISlicedSprite).spriteName = "ScrollBar_verticalBGImage";
        bar.backgroundWidget.transform.localScale = new Vector3(4f, 10f, 1);

		BoxCollider bc = bar.backgroundWidget.gameObject.AddComponent< BoxCollider> ();
		bc.center = new Vector3( 0,-0.5f,1);

        bar.foregroundWidget = NGUITools.AddWidget<UISlicedSprite>(bar.gameObject);
        bar.foregroundWidget.name = "Foreground";
        (bar.foregroundWidget as UISlicedSprite).atlas = MyUISettings.atlas;
        (bar.foregroundWidget as UISlicedSprite).spriteName = "ScrollBar_thumbVertical_defaultImage"; 
        bar.foregroundWidget.transform.localScale = new Vector3(6f, 10f, 1);

		bc = bar.foregroundWidget.gameObject.AddComponent< BoxCollider> ();
		bc.center = new Vector3( 0,-0.5f,0);

        // A Horizontal layout scrolls on y, so the bar becomes the vertical bar filling top to
        // bottom; otherwise it becomes the horizontal bar filling left to right.
        if (scrollingDirection != Horizontal) {
            uiDPanel.horizontalScrollBar = bar;
            bar.fillDirection = UIProgressBar.FillDirection.LeftToRight;
        } else {
            uiDPanel.verticalScrollBar = bar;
            bar.fillDirection = UIProgressBar.FillDirection.TopToBottom;
        }
        bar.ForceUpdate();
    }

    /// <summary>
    /// 更新是否需要拖动
    /// </summary>
    void updateDisableDragIfFits() {
        // With either pull-to-load flag on, drag stays enabled even when all cells fit; otherwise
        // the user could not pull past an edge to load more.
        if (uiDPanel == null) return;
        if (isNeedToLoadLastData || isNeedToLoadNextData) {
            uiDPanel.disableDragIfFits = false;
        } else {
            uiDPanel.disableDragIfFits = true;
        }
    }

    /// <summary>
    /// 能否拖动
    /// </summary>
    public void dragable(bool dragEnable = true) {
        myDragScrollList.GetComponent<UIDraggablePanel>().enabled = dragEnable;
    }

    /// <summary>
    /// 原生的dragPan, 用于锁定list位置
    /// </summary>
    void resetSpringPanelTarget() {
        if (myDragScrollList == null) return;
        // NGUI can leave a SpringPanel on the list. Pointing its target at (1,1,0), the spot where
        // check places the list, keeps it from pulling the list elsewhere.
        springPanel = myDragScrollList.GetComponent<SpringPanel>();
        if (springPanel != null) {
            springPanel.target = new Vector3(1, 1, 0);
        }
    }

    void onClipMove(UIPanel panel) {
    }

    /// <summary>
    /// The scroll bar panel stays one depth above the list panel so the bar draws over the cells.
    /// </summary>
    public int depth {
        set {
            if (uiPanel != null) {
                uiPanel.depth = value;
            }
            if (scollBarUIPanel != null) {
                scollBarUIPanel.depth = value + 1;
            }
        }
    }

    public void setAutoRefreshPos(int px, int py) {
        autoRefreshX = px;
        autoRefreshY = py;
    }

    /// <summary>
    /// After the window changes, the cells are repositioned and check is scheduled; it removes
    /// itself on its second run. refreshCount must be reset first, or a leftover count would stop
    /// check after one run.
    /// </summary>
    public void updateClipRange(Vector4 _clipRange) {
        clipRange = _clipRange;
        uiPanel.clipRange = clipRange;
        uiPanel.clipOffset = Vector2.zero;
        refresh();
        refreshCount = 0;
        FrameTimerManager.getInstance().add(1, 0, check);
    }

    /// <summary>
    /// Every drag release ends here. The pull-to-load checks run first, and onDragFinished (page
    /// snapping) runs after them.
    /// </summary>
    void onDragFinishedNoPage() {
        if (isNeedToLoadNextData) {
            float val = bar.scrollValue;
            // Bottom load needs the bar fully at the end, no load in progress, the list pushed
            // past its last cell and a total touch movement on y above 80. Example: 10 cells of
            // height 90 in a 400-high window need y above 500.
            if (val == 1 && !isAutoUpdating) {
                if (myDragScrollList.gameObject.transform.localPosition.y > (tileList.cellList.Count * cellHeight - clipRange.w) && UICamera.currentTouch.totalDelta.y > 80f) {
                    if (autoRefreshNextPageCallBack != null) {
                        isAutoUpdating = true;
                        autoRefreshLabel.transform.localPosition = new Vector3(autoRefreshX, autoRefreshY, -2);
                        autoRefreshLabel.gameObject.SetActive(false);
                        OperateAlert.getInstance().show(LanUtil.getValue("105401"));
                        autoRefreshLabel.depth = uiPanel.depth+1;
                        currentAutoIndex = 0;
                        // The loader is not called here; onAutoNextPageCallBack calls it on the
                        // 51st timer tick.
                        FrameTimerManager.getInstance().add(1, 0, onAutoNextPageCallBack);
                    }
                }
            }
        }
        if (isNeedToLoadLastData) {
            float val = bar.scrollValue;
            // Top load needs the bar at zero and the list pulled more than autoTopHeight (40)
            // below zero on y.
            if (val == 0 && !isAutoUpdating) {
                if (myDragScrollList.gameObject.transform.localPosition.y < -autoTopHeight) {
                    if (autoRefreshLastPageCallBack != null) {
                        isAutoUpdating = true;
                        autoRefreshLabel.transform.localPosition = new Vector3(autoRefreshX, autoRefreshY, -2);
                        autoRefreshLabel.gameObject.SetActive(false);
                        OperateAlert.getInstance().show(LanUtil.getValue("105401"));
                        autoRefreshLabel.depth = uiPanel.depth + 1;
                        currentAutoIndex = 0;
                        FrameTimerManager.getInstance().add(1, 0, onAutoLastPageCallBack);
                    }
                }
            }
        }
        onDragFinished();
    }

    /// <summary>
    /// First stage: on the 51st tick it removes itself, calls the loader, resets the shared counter
    /// and starts the timeout stage.
    /// </summary>
    void onAutoLastPageCallBack() {
        currentAutoIndex++;
        if (currentAutoIndex > 50) {
            FrameTimerManager.getInstance().remove(onAutoLastPageCallBack);
            autoRefreshLastPageCallBack();
            currentAutoIndex = 0;
            FrameTimerManager.getInstance().add(1, 0, onAutoLastPageCallBackTimeOut);
        }
    }

    /// <summary>
    /// Second stage: after 251 more ticks it clears isAutoUpdating and hides the label, so a new
    /// pull can trigger even if no data arrived.
    /// </summary>
    void onAutoLastPageCallBackTimeOut() {
        currentAutoIndex++;
        if (currentAutoIndex > 250) {
            FrameTimerManager.getInstance().remove(onAutoLastPageCallBackTimeOut);
            isAutoUpdating = false;
            autoRefreshLabel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same two-stage pattern for the bottom loader. addNewData or setListData clears the guard
    /// sooner when data comes back.
    /// </summary>
    void onAutoNextPageCallBack() {
        currentAutoIndex++;
        if (currentAutoIndex > 50) {
            FrameTimerManager.getInstance().remove(onAutoNextPageCallBack);
            autoRefreshNextPageCallBack();
            currentAutoIndex = 0;
            FrameTimerManager.getInstance().add(1, 0, onAutoNextPageCallBackTimeOut);
        }
    }

    void onAutoNextPageCallBackTimeOut() {
        currentAutoIndex++;
        if (currentAutoIndex > 250) {
            FrameTimerManager.getInstance().remove(onAutoNextPageCallBackTimeOut);
            isAutoUpdating = false;
            if (autoRefreshLabel != null) {
                autoRefreshLabel.gameObject.SetActive(false);
            }
        }
    }

    //当拖动完停止
    void onDragFinished() {
        // Only paging mode reacts. Within 10 units of the last page position the list snaps back,
        // and the callback reports the unchanged page with isDiff false.
        if (isHorizontalPage) {
            if (DataUtils.absFloat(myDragScrollList.transform.localPosition.x - lastPagePos.x) < 10f) {
                myDragScrollList.transform.localPosition = lastPagePos;
                uiPanel.clipRange = new Vector4(clipRange.x + targetX, clipRange.y, clipRange.z, clipRange.w);
                uiPanel.clipOffset = Vector2.zero;
                if(pageScrollCallBack!=null)pageScrollCallBack(_currentPageNow,false);
            } else {
                // Ending left of the last position means the next page, and ending right means the
                // previous one. At the last or first page it reports with false and returns
                // without snapping back.
                if (myDragScrollList.transform.localPosition.x < lastPagePos.x) {
                    if (_currentPageNow >= _totalPages) {
                        if(pageScrollCallBack!=null)pageScrollCallBack(_currentPageNow,false);
                        return;
                    } else {
                        _currentPageNow++;
                    }
                } else if (myDragScrollList.transform.localPosition.x > lastPagePos.x) {
                    if (_currentPageNow == 1) {
                        if (pageScrollCallBack != null) pageScrollCallBack(_currentPageNow,false);
                        return;
                    } else {
                        _currentPageNow--;
                    }
                }

                if (_currentPageNow >= _totalPages) {
                    _currentPageNow = _totalPages;
                }
                if (_currentPageNow < 1) {
                    _currentPageNow = 1;
                }
                jumpToPage(_currentPageNow,true);
            }
        }
    }

    //跳页
    public void jumpToPage(int pageIndex,bool isCB = true) {
        // Cancels any running move, then works out per-tick steps for the list and the clip range.
        // Example: page 3, cellWidth 400, list at x 0 and clip at its base x gives targetX 800,
        // steps of -160 and +160, four steps and then a snap to -800.
        _currentPageNow = pageIndex;
        endPos = Vector3.zero;
        isCallBack=isCB;
        FrameTimerManager.getInstance().remove(onMove);
        index = 0;
        targetX = (float)(pageIndex - 1) * cellWidth;
        
        endPos = new Vector3(-targetX, 0, 0);
        scrollListGap = ((-targetX - myDragScrollList.transform.localPosition.x) / SCROLL_PAGE_SPEED);
        clipRangeGap = ((clipRange.x + targetX - uiPanel.clipRange.x) / SCROLL_PAGE_SPEED);

        FrameTimerManager.getInstance().add(1, 0, onMove);
    }

    private float clipRangeGap = 0;

    private float scrollListGap = 0;

    private int index = 0;

    /// <summary>
    /// Ticks 1 to 4 add the steps. Tick 5 sets the exact end values so the list lands on the page,
    /// records lastPagePos, fires the callback if requested and updates the dots.
    /// </summary>
    void onMove() {
        index++;
        if (index >= SCROLL_PAGE_SPEED) {
            FrameTimerManager.getInstance().remove(onMove);
            myDragScrollList.transform.localPosition = endPos;
            uiPanel.clipRange = new Vector4(clipRange.x + targetX, clipRange.y, clipRange.z, clipRange.w);
            lastPagePos = endPos;
            uiPanel.clipOffset = Vector2.zero;
            if (pageScrollCallBack != null && isCallBack) {
                pageScrollCallBack(_currentPageNow);
            }
            updatePageDot();
        } else {
            // y is forced to 0, so page moves run only along x.
            myDragScrollList.transform.localPosition = new Vector3(myDragScrollList.transform.localPosition.x + scrollListGap, 0, 0);
            uiPanel.clipRange = new Vector4(uiPanel.clipRange.x + clipRangeGap, clipRange.y, clipRange.z, clipRange.w);
            uiPanel.clipOffset = Vector2.zero;
        }
    }

    //拖动停止后的位置
    private Vector3 lastPagePos = Vector3.zero;

    public TileList getTileList {
        get {
            return tileList;
        }
    }

    public void setBarValue(float v) {
        if (bar != null) {
            bar.scrollValue = v;
        }
    }
    
    private UIDraggablePanel.DragEffect dragEffect = UIDraggablePanel.DragEffect.MomentumAndSpring;

    /// <summary>
    /// perPageCount is rows times cells per line; for example 2 rows of 3 give 6 per page.
    /// setListData divides by it, so in paging mode this must run first. isHorizontalPage must be
    /// set before this call because it is copied to the TileList here.
    /// </summary>
    public void setCell<T>(int _cellHeight = 90, int _cellWidth = 400, int _maxPerLine = 1, int _perRowCounts = 1, float _bgColliderCenterX=150, int _bgColliderCenterY=0  ) {
        perPageCount = _perRowCounts * _maxPerLine;
        cellHeight = _cellHeight;
        cellWidth = _cellWidth;
        tileList.maxPerLine = _maxPerLine;
        tileList.cellHeight = _cellHeight;
        tileList.cellWidth  = _cellWidth;
		tileList.isHorizontalPage = isHorizontalPage;
        tileList.setCell<T>();
        tileList.bgColliderCenter = new Vector2(_bgColliderCenterX,_bgColliderCenterY);
    }

    /// <summary>
    /// 设置容器所在位置
    /// </summary>
    public void setLocation(int x, int y, int z = 0) {
        // In a Horizontal layout the bar sits right of the grid at cellWidth * maxPerLine + list x
        // - 55 (for example 400 * 1 + 0 - 55 = 345) and spans the clip height minus 7. Otherwise
        // it sits at px - 55, one window height below py, and spans the clip width minus 7.
        px = x; py = y; pz = z;
        dragList.gameObject.transform.localPosition = new Vector3(x, y, z);
        if (scrollingDirection == Horizontal) {
            float tx = tileList.cellWidth * tileList.maxPerLine + myDragScrollList.transform.localPosition.x-55;
            float ty = myDragScrollList.transform.localPosition.y+55;
            scollBar.transform.localPosition = new Vector3(tx, ty, _barZ);
            // Resetting scale to 1 removes the constructor's sprite scales, so the sprite sizes
            // come only from SetDimensions.
            bar.backgroundWidget.transform.localScale = new Vector3(1f, 1f, 1f);
            bar.foregroundWidget.transform.localScale = new Vector3(1f, 1f, 1f);
            bar.backgroundWidget.SetDimensions(4,(int)clipRange.w - 7);
            bar.foregroundWidget.SetDimensions(6, (int)clipRange.w - 7);
        } else {
            float tx = px-55;
            float ty = py - clipRange.w;
            scollBar.transform.localPosition = new Vector3(tx, ty, _barZ);
            bar.backgroundWidget.transform.localScale = new Vector3(1f, 1f, 1f);
            bar.foregroundWidget.transform.localScale = new Vector3(1f, 1f, 1f);
            bar.backgroundWidget.SetDimensions(4, (int)clipRange.z - 7);
            bar.foregroundWidget.SetDimensions(6, (int)clipRange.z - 7);
        }
    }

    private bool _isHorizontalPage = false;
    
    public bool isInitData = true;
    
    public void setListData(List<object> list,bool isInit=false) {
        // The TileList always receives the data, even an empty list. An empty list then returns
        // before paging, dots and the initial reset.
        isAutoUpdating = false;
        isInitData = isInit;
        tileList.setListData(list);
        if (list.Count == 0) return;
        tileList.onComplete=onComplete;
        if (isHorizontalPage) {
            _currentPageNow = 1;
            itemCounts = list.Count;
            // Ceiling division: 7 items at 3 per page leave remainder 1, so 7 / 3 + 1 = 3 pages; 6
            // items give exactly 2.
            _totalPages = itemCounts % perPageCount;
            if (_totalPages > 0) {
                _totalPages = (itemCounts / perPageCount) + 1;
            } else {
                _totalPages = itemCounts / perPageCount;
            }
            // Paging turns off NGUI momentum, spring and wheel, so the list moves only through
            // onDragFinished and jumpToPage.
            uiDPanel.dragEffect = UIDraggablePanel.DragEffect.None;
            uiDPanel.scrollWheelFactor = 0f;
            uiDPanel.momentumAmount = 0;
            jumpToPage(_currentPageNow,true);
            if (isShowPageDot) {
                initPageDot();
            }
        }

        updateDisableDragIfFits();
        
        // With isInit the cells are laid out and check runs once right away, leaving refreshCount
        // at 1.
        if (isInit) {
            refresh();
            refreshCount = 0;
            check();
        }
    }

    /// <summary>
    /// Appends only when bottom loading is enabled. The guard is cleared either way, so another
    /// pull can trigger.
    /// </summary>
    public void addNewData(List<object> list) {
        isAutoUpdating = false;
        if (isNeedToLoadNextData) {
            autoRefreshLabel.gameObject.SetActive(false);
            if (list != null && list.Count > 0) {
                tileList.addNewData(list);
                refresh();
            }
        }
        autoRefreshHeight = (int)(tileList.cellList.Count * cellHeight - clipRange.w+py);
    }

    public bool isHorizontalPage {
        get {
            return _isHorizontalPage;
        }
        // Only updates the stored drag effect; updateDragEffect passes it to uiDPanel, and
        // setListData sets the panel's effect directly in paging mode.
        set {
            _isHorizontalPage = value;
            if (isHorizontalPage) {
                dragEffect = UIDraggablePanel.DragEffect.None;
            } else {
                dragEffect = UIDraggablePanel.DragEffect.MomentumAndSpring;
            }
        }
    }

    /// <summary>
    /// 数据加载完后的检查并进行返回第一页
    /// </summary>
    private int refreshCount = 0; 

    /// <summary>
    /// Returns the list to its start: spring target, bar at 0, list at (1,1,0) unless IsCheck is
    /// false, clip window, and dragList at the setLocation position. When scheduled, it removes
    /// itself on its second run.
    /// </summary>
    void check() {
        resetSpringPanelTarget();
        barValue = 0;
        setBarValue(barValue);
        if(IsCheck)myDragScrollList.transform.localPosition = new Vector3(1, 1, 0);
        uiPanel.clipRange = clipRange;
        uiPanel.clipOffset = Vector2.zero;
        dragList.gameObject.transform.localPosition = new Vector3(px, py, pz);
        autoRefreshHeight = (int)(tileList.cellList.Count * cellHeight - clipRange.w+py);
        refreshCount++;
        if (refreshCount >= 2) {
            FrameTimerManager.getInstance().remove(check);
        }
    }

    public void refresh() {
        tileList.Reposition();
    }

    public TileList list {
        get {
            return tileList;
        }
    }
    
    public void setBarLocation(int x, int y, int z = -1) {
        scollBar.transform.localPosition = new Vector3(x, y, z);
    }

    /// <summary>
    /// 设置自动拖动，如果子对象比较小，可以控制是否拖动
    /// </summary>
    /// <param name="drag"></param>
    public void SetDragIfFit(bool drag) {
        uiDPanel.disableDragIfFits = drag;
    }

    /// <summary>
    /// _barZ is kept so a later setLocation uses this depth too.
    /// </summary>
    public void setBarLocationZ(int z) {
        _barZ = z;
        scollBar.transform.localPosition = new Vector3(scollBar.transform.localPosition.x, scollBar.transform.localPosition.y, z);
    }

    public void addDragStartFunc(UIDraggablePanel.OnDragStart func) {
        onDragStart = func;
        if (uiDPanel != null) {
            uiDPanel.onDragStart = func;
        }
    }

    /// <summary>
    /// 设置滚动条是否可见
    /// </summary>
    /// <param name="isVisible"></param>
    public void setBarVisible(bool isVisible) {
        scollBar.gameObject.SetActive(isVisible);
    }

    //当前第几页
    public int currentPageNow {
        get { return _currentPageNow; }
    }

    /// <summary>
    /// 总共几页
    /// </summary>
    public int totalPages {
        get { return _totalPages; }
    }

    private Vector3 pageDotPos = Vector3.zero;

    private bool isShowPageDot = false;

    /// <summary>
    /// 设置特殊分页样式
    /// </summary>
    public void showPageDot(Vector3 pos) {
        // Only records the request; the next paging setListData builds the dots.
        isShowPageDot = true;
        pageDotPos = pos;
    }

    /// <summary>
    /// Reuses earlier buttons by index and creates only the missing ones, named by one-based page
    /// and placed 30 units apart from x 30. Leftovers are hidden; for example 3 pages with 5 dots
    /// shows dots 1 to 3 and hides 4 and 5.
    /// </summary>
    private void initPageDot() {
        if (dotContent == null) {
            dotContent = new GameObject();
            dotContent.transform.parent = content.transform;
            dotContent.name = "dotContent";
            dotContent.transform.localScale = Vector3.one;
        }
        dotContent.transform.localPosition = pageDotPos;
        if (pageDotArr == null) pageDotArr = new List<Button>();
        Button btn;
        for (int i = 1; i <= _totalPages;i++ ) {
            if (i-1 < pageDotArr.Count) {
                btn = pageDotArr[i-1];
            } else {
                btn = UICreate.createButton(dotContent, "button", 0, 0,125,60);
                pageDotArr.Add(btn);
                btn.styleName = "ButtonDot";
                btn.setText("");
                btn.setSize(17,17);
                btn.setDepth(1);
            }
            btn.name = i.ToString();
            btn.setLocation(i * 30, 0,-10);
            btn.gameObject.SetActive(true);
        }
        for (int i = _totalPages; i < pageDotArr.Count; i++) {
            pageDotArr[i].gameObject.SetActive(false);
        }
        updatePageDot();
    }

    private void updatePageDot() {
        // Selects only the dot at index _currentPageNow - 1 and clears the rest.
        if (pageDotArr == null) return;
        for (int i = 0; i < pageDotArr.Count; i++) {
            if (i == _currentPageNow - 1)pageDotArr[i].Selected = true; else pageDotArr[i].Selected = false;
        }
    }

    /// <summary>
    /// Also switches the dot request off, so later setListData calls build no dots until
    /// showPageDot runs again.
    /// </summary>
    public void disposePageDot() {
        this.isShowPageDot = false;
        if (dotContent != null) {
            UnityEngine.Object.Destroy(dotContent);
        }
        if (pageDotArr != null) {
            for (int i = 0; i < pageDotArr.Count; i++) {
                UnityEngine.Object.Destroy(pageDotArr[i]);
            }
            pageDotArr.Clear();
            pageDotArr = null;
        }
    }

    void updateDragEffect() {
        if (uiDPanel != null) {
            uiDPanel.dragEffect = dragEffect;
        }
    }

    /// <summary>
    /// Cells are cleaned before their objects are destroyed. Then the object tree, the page dots,
    /// and the check and pull-to-load timers are released.
    /// </summary>
    public void dispose() {
        //清除定时器
        FrameTimerManager.getInstance().remove(check);

        //清除所有子条目
        int length = list.cellList.Count;
        List<ListCell> cellList = list.cellList;
        ListCell cell=null;
        for (int j = 0; j < length; j++) {
            cell = cellList[j];
            if (cell != null) {
                cell.clean();
            }
        }

        if (myDragScrollList != null) {
            UnityEngine.Object.Destroy(myDragScrollList);
            myDragScrollList = null;
        }
        if (tileList != null) {
            UnityEngine.Object.Destroy(tileList);
            tileList = null;
        }
        if (scollBar != null) {
            UnityEngine.Object.Destroy(scollBar);
            scollBar = null;
        }
        if (dragList != null) {
            UnityEngine.Object.Destroy(dragList);
            dragList = null;
        }

        disposePageDot();

        uiPanel = null;
        uiDPanel = null;
        bar = null;
        scollBar = null;
        uiGrid = null;

        FrameTimerManager.getInstance().remove(onAutoNextPageCallBackTimeOut);
        FrameTimerManager.getInstance().remove(onAutoLastPageCallBackTimeOut);
        FrameTimerManager.getInstance().remove(onAutoLastPageCallBack);
        FrameTimerManager.getInstance().remove(onAutoNextPageCallBack);
        FrameTimerManager.getInstance().remove(check);
    }
}
