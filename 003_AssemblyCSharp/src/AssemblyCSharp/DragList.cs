/*
 * Builds a clipped, draggable NGUI list. The constructor creates a chain of objects: an outer
 * content object, an inner object that setLocation positions, and a panel object that carries the
 * clip UIPanel, the UIDraggablePanel and a TileList grid. It also adds a scrollbar and a hidden
 * label. Callers configure cells with setCell, place the list with setLocation, and feed rows
 * through setListData or addNewData. Timed work runs as FrameTimerManager callbacks: a two-run
 * check that resets scroll position and clip, a delayed pull-to-load that calls the user's
 * next/last-page callbacks, a short page-jump animation for horizontal paging, and an optional
 * pass that toggles cell effects by visibility. Paging state (current page, total pages, last page
 * position) is shared by onDragFinished, jumpToPage and onMove, and the page dots mirror it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
//拖拽插件基础
public class DragList
{
    /// <summary>
    /// pageNow is 1-based; isDiff is passed as false when a drag ends without changing the page.
    /// </summary>
    public delegate void PageScrollCallBack(int pageNow, bool isDiff = true); 

    /// <summary>
    /// When true, each run of check snaps the draggable panel back to (1,1,0).
    /// </summary>
    public bool IsCheck = true;
    /// <summary>
    /// Values for scrollingDirection; in the constructor's branches, any value other than
    /// Horizontal is handled as Vertical.
    /// </summary>
    public static int Horizontal = 1;
    public static int Vertical = 2;
    /// <summary>
    /// Number of onMove ticks a page jump lasts; jumpToPage also uses it as a divisor.
    /// </summary>
    private const int SCROLL_PAGE_SPEED = 3;

    private GameObject dragList;
    private GameObject content;
    
    private TileList tileList;
    public GameObject myDragScrollList;
    public UIPanel uiPanel;
    public UIDraggablePanel uiDPanel;
    private UIScrollBar bar;
    private GameObject scollBar;

    /// <summary>
    /// Static, so all instances share it and each constructor call overwrites the value the others
    /// read.
    /// </summary>
    public static int scrollingDirection;
    /// <summary>
    /// Same layout as NGUI's baseClipRegion: x and y are the centre, z is the width and w is the
    /// height of the visible area.
    /// </summary>
    public Vector4 clipRange;
    private UIGrid uiGrid;

    /// <summary>
    /// Z used by setLocation when it places the scrollbar; setBarLocationZ changes it.
    /// </summary>
    private int _barZ = 0;

    private int itemCounts;

	//每页数量
	private int perPageCount;
    private bool _isHorizontalPage = false;
	//现在页
    private int _currentPageNow = 1;  
	//总页数
    private int _totalPages;

    /// <summary>
    /// With horizontal paging, one page step in jumpToPage is cellWidth pixels.
    /// </summary>
    public int cellHeight;
    public int cellWidth;

    /// <summary>
    /// Turning either flag on enables the matching pull-to-load in onDragFinishedNoPage. It also
    /// makes updateDisableDragIfFits keep dragging enabled when the content fits.
    /// </summary>
    public bool isNeedToLoadNextData = false;
    public bool isNeedToLoadLastData = false;
	
    /// <summary>
    /// Last values given to setLocation; check reapplies them to dragList after a data change.
    /// </summary>
    private int px;
    private int py;
    private int pz;

	//点中回调 返回 index对象
    public UIEventListener.VoidDelegate onComplete;
    /// <summary>
    /// Called with the new page after a jump, or with the same page and isDiff false after a drag
    /// that does not turn the page.
    /// </summary>
    public PageScrollCallBack pageScrollCallBack;
    /// <summary>
    /// Kept so the handler can be installed on the draggable panel.
    /// </summary>
    private UIDraggablePanel.OnDragStart onDragStart;

    private float autoHeight = 70;//滑动到这个长度触发自动加载函数
    /// <summary>
    /// Distance in pixels that the panel's y must fall below zero, while the bar sits at 0, for a
    /// last-page load to start.
    /// </summary>
    private float autoTopHeight = 40;
    private int autoRefreshHeight;

    private UILabel autoRefreshLabel;
    /// <summary>
    /// Blocks a second pull-to-load until the timeout callback, setListData or addNewData clears
    /// it.
    /// </summary>
    private bool isAutoUpdating = false;
    private float autoRefreshX;
    private float autoRefreshY;
    public VoidCallback autoRefreshNextPageCallBack;
    public VoidCallback autoRefreshLastPageCallBack;

    /// <summary>
    /// Tick counter shared by the four auto-load callbacks; each phase resets it to 0 before the
    /// next one starts.
    /// </summary>
    private int currentAutoIndex;

    private UIPanel scollBarUIPanel;
    private SpringPanel springPanel;
    private DragListScale dragListScale;

    /// <summary>
    /// Chosen by the isHorizontalPage setter and copied to uiDPanel in the constructor and in
    /// updateDragEffect.
    /// </summary>
    private UIDraggablePanel.DragEffect dragEffect = UIDraggablePanel.DragEffect.MomentumAndSpring;

    public float barValue = 0;//saleWindowzd滚动条新属性
    /// <summary>
    /// Panel position at the end of the last page jump; onDragFinished compares the drop position
    /// with it to decide whether the page turns.
    /// </summary>
    private Vector3 lastPagePos = Vector3.zero;

    private GameObject dotContent;
    private Vector3 pageDotPos = Vector3.zero;
    private bool isShowPageDot = false;
    /// <summary>
    /// Reused across initPageDot calls; entry i is the dot for page i+1.
    /// </summary>
    private List<Button> pageDotArr;

    public bool isNeedRePostion = false;

    /// <summary>
    /// endPos is the jump target (-targetX,0,0); index counts onMove ticks; isCallBack decides
    /// whether the finished jump notifies pageScrollCallBack; refreshCount counts runs of check.
    /// </summary>
    private Vector3 endPos;
    private float targetX = 0;
    private int index = 0;
    private float clipRangeGap = 0;
    private float scrollListGap = 0;
    private bool isCallBack = false;
    private int refreshCount = 0;

    /// <summary>
    /// Horizontal spacing in pixels between page dots.
    /// </summary>
    private int pageDotDis = 30;


	//自动显示与自动消失
	private int headIndent;
	/// <summary>
	/// Pixel insets from the leading and trailing edges of the viewport; ShowAndHideEffect uses
	/// them to narrow the range of cells treated as visible.
	/// </summary>
	private int endIndent;

    public DragList(GameObject parent, Vector4 _clipRange, int _scrollingDirection, string name = "dragList")
    {
        // Set first because several branches below read scrollingDirection. Each null check passes
        // on a new instance, so every block runs, in order, and each object is parented to the one
        // created before it.
        scrollingDirection = _scrollingDirection;
        clipRange = _clipRange;

        if (content == null)
        {
            content = new GameObject();
            content.transform.parent = parent.transform;
            content.name = name;
            content.transform.localPosition = new Vector3(1, 1, 0);
			content.transform.localScale = Vector3.one;
        }

        if(dragList == null)
        {
            dragList = new GameObject();
            dragList.transform.parent = content.transform;
            dragList.name = "content";
            dragList.transform.localPosition = new Vector3(0, 0, 0);
			dragList.transform.localScale = Vector3.one;
        }
        if (autoRefreshLabel == null)
        {
            autoRefreshLabel = UICreate.createLabel(parent, "label", 0, 0, 100, 30, 20);
            autoRefreshLabel.depth = NGUITools.CalculateNextDepth(parent);
            autoRefreshLabel.name = "autoRefreshLabel";
            autoRefreshLabel.transform.localPosition = new Vector3(50, -2,-2);
            autoRefreshLabel.text = LanUtil.getValue(32);
            autoRefreshLabel.gameObject.SetActive(false);
        }
        if (myDragScrollList == null)
        {
            myDragScrollList = new GameObject();
            myDragScrollList.transform.parent = dragList.transform;
            myDragScrollList.name = "myDragScrollList";
            myDragScrollList.transform.localPosition = new Vector3(0,0,0);
			myDragScrollList.transform.localScale = Vector3.one;
        }

        if (uiPanel == null)
        {
            uiPanel = myDragScrollList.AddComponent<UIPanel>();
            uiPanel.baseClipRegion = clipRange;
            uiPanel.clipping = UIDrawCall.Clipping.SoftClip;
            uiPanel.clipSoftness = new Vector2(2, 2);
            uiPanel.clipOffset = Vector2.zero;
            uiPanel.anchorOffset = false;
            uiPanel.widgetsAreStatic = false;
            uiPanel.onClipMove = onClipMove;
        }

        if (uiDPanel == null)
        {
            uiDPanel = myDragScrollList.AddComponent<UIDraggablePanel>();
            // The wheel factor is positive for Horizontal and negative for Vertical.
            uiDPanel.scrollWheelFactor = scrollingDirection == DragList.Horizontal ? 2: -2 ;
            uiDPanel.dragEffect = dragEffect;
            uiDPanel.onDragFinished = onDragFinishedNoPage;
            uiDPanel.RestrictWithinBounds(false);
            if (onDragStart != null) uiDPanel.onDragStart = onDragStart;

            if (scrollingDirection == DragList.Horizontal)
            {
                // A zero x component in scale removes horizontal movement, so with Horizontal the
                // panel drags only along y; the Vertical branch does the reverse.
                uiDPanel.scale = new Vector3(0, 1, 0);   
            }
            else //Vertical
            {
                uiDPanel.scale = new Vector3(1, 0, 0);
            }
            // Both load flags are still false here, so disableDragIfFits starts as true.
            updateDisableDragIfFits();
        }

        if (tileList == null)
        {
            
            tileList = UICreate.createTileList(myDragScrollList,0,0);
            tileList.name = "UIGrid";
            tileList.onComplete = onComplete;

            tileList.gameObject.transform.localPosition = new Vector3(-2, -2, 0);

            if (scrollingDirection == DragList.Horizontal)
            {
                tileList.arrangement = UIGrid.Arrangement.Horizontal;
            }
            else //Vertical
            {
                tileList.arrangement = UIGrid.Arrangement.Vertical;
            }

            // Alphabetic sorting orders the cells by their GameObject names.
            tileList.sorting = UIGrid.Sorting.Alphabetic;
        }

        // The scrollbar starts hidden; setBarVisible shows it.
        scollBar = new GameObject("scrollbar");
        scollBar.layer = parent.layer;
        scollBar.transform.parent = content.transform;
		scollBar.transform.localScale = Vector3.one;
        scollBar.transform.localPosition = new Vector3(0, 0, 0);
        scollBar.gameObject.SetActive(false);

        // The scrollbar gets its own panel so that the depth setter can draw it one level above
        // the list panel.
        scollBarUIPanel = scollBar.AddComponent<UIPanel>();

        bar = scollBar.AddComponent<UIScrollBar>();

        //背景Sprite
        bar.backgroundWidget = NGUITools.AddWidget<UISlicedSprite>(bar.gameObject);
        bar.backgroundWidget.name = "Background";
        (bar.backgroundWidget as UISprite).atlas = MyUISettings.atlas;
        (bar.backgroundWidget as UISprite).spriteName = "ScrollBar_verticalBGImage";
        bar.backgroundWidget.transform.localScale = new Vector3(4, 10, 1);

        //背景碰撞盒
        BoxCollider boxCollider = bar.backgroundWidget.gameObject.AddComponent<BoxCollider>();
        boxCollider.center = new Vector3(0, -0.5f, 1);

        //绿色前景滚动条Sprite
        bar.foregroundWidget = NGUITools.AddWidget<UISlicedSprite>(bar.gameObject);
        bar.foregroundWidget.name = "Foreground";
        (bar.foregroundWidget as UISprite).atlas = MyUISettings.atlas;
        (bar.foregroundWidget as UISprite).spriteName = "ScrollBar_thumbVertical_defaultImage";
        bar.foregroundWidget.transform.localScale = new Vector3(6, 10, 1);

        //绿色背景碰撞盒
        boxCollider = bar.foregroundWidget.gameObject.AddComponent<BoxCollider>();
        boxCollider.center = new Vector3(0, -0.5f, 0);

        // The bar is paired with the axis the panel actually moves on: with Horizontal, drag is
        // limited to y, so the bar becomes the vertical scrollbar.
        if (scrollingDirection == DragList.Horizontal)
        {
            uiDPanel.verticalScrollBar = bar;
            bar.fillDirection = UIProgressBar.FillDirection.TopToBottom;
        }
        else
        {
            uiDPanel.horizontalScrollBar = bar;
            bar.fillDirection = UIProgressBar.FillDirection.LeftToRight;
        }
        bar.ForceUpdate();
    }

    /// <summary>
    /// If a load flag is on, dragging must stay possible even when all rows fit, so a short list
    /// can still be pulled to start a load.
    /// </summary>
    private void updateDisableDragIfFits()
    {
        if (uiDPanel == null)
            return;
        if (isNeedToLoadLastData || isNeedToLoadNextData)
        {
            uiDPanel.disableDragIfFits = false;
        }
        else
        {
            uiDPanel.disableDragIfFits = true;
        }
    }

    /// <summary>
    /// Turning the UIDraggablePanel component off stops all dragging; the clipping stays as it is.
    /// </summary>
    public void dragable(bool dragEnable = true)
    {
        myDragScrollList.GetComponent<UIDraggablePanel>().enabled = dragEnable;
    }

    /// <summary>
    /// A SpringPanel exists only after a spring has run on this object. If there is one, it is
    /// retargeted to (1,1,0), the same rest point check uses. restrictWithinPanel is switched back
    /// on when the spring finishes, which undoes the vertical branch of onDragFinished that turns
    /// it off.
    /// </summary>
    private void resetSpringPanelTarget() //用于消除碰撞盒问题
    {
        if (myDragScrollList == null) return;
        springPanel = myDragScrollList.GetComponent<SpringPanel>();
        if (springPanel != null)
        {
            //计算 springPanel 的 target 
            springPanel.target = new Vector3(1, 1, 0);
            springPanel.enabled = true;
            springPanel.onFinished = ResetDragPanel;
        }
    }
    private void ResetDragPanel()
    {
    uiDPanel.restrictWithinPanel = true;
    }

    private void onClipMove(UIPanel panel)
    {
    }

    /// <summary>
    /// Write-only. The list panel takes the value and the scrollbar panel takes value+1 so it draws
    /// on top.
    /// </summary>
    public int depth
    {
        set
        {
            if (uiPanel != null)
            {
                uiPanel.depth = value;
            }
            if (scollBarUIPanel != null)
            {
                scollBarUIPanel.depth = value + 1;
            }
            
        }
    }

    /// <summary>
    /// 设置自动刷新标签的显示坐标
    /// </summary>
    /// <param name="px"></param>
    /// <param name="py"></param>
    public void setAutoRefreshPos(int px, int py)
    {
        // Stored and only applied to the label when a pull-to-load starts.
        autoRefreshX = px;
        autoRefreshY = py;
       
    }

    /// <summary>
    /// 解决双面板滚动乱的问题
    /// </summary>
    /// <param name="_clipRange"></param>
    public void updateClipRange(Vector4 _clipRange)
    {
        // The offset is reset together with the region so the new region is not shifted by an
        // earlier scroll.
        clipRange = _clipRange;
        uiPanel.baseClipRegion = clipRange;
        uiPanel.clipOffset = Vector2.zero;
        
        refresh();

        // Zeroing refreshCount lets check run its two ticks again.
        refreshCount = 0;
        FrameTimerManager.getInstance().add(1, 0, check);
    }

    /// <summary>
    /// Installed as the drag-finished handler. It first tests the pull-to-load conditions and
    /// always ends by calling onDragFinished for paging and restriction handling.
    /// </summary>
    private void onDragFinishedNoPage()
    {
        if(isNeedToLoadNextData)
        {    
            if ((bar.value == 1f) && !isAutoUpdating)
            {
				// Content height minus viewport height uses integer division. Example: 20 cells,
				// cellHeight 90, maxPerLine 1 and clipRange.w 400 give 1800-400 = 1400, so the
				// panel's y must exceed 1400 and the current touch must have moved more than 80 px
				// in y.
				if (myDragScrollList.gameObject.transform.localPosition.y > tileList.cellList.Count * cellHeight / tileList.maxPerLine - clipRange.w
				    && UICamera.currentTouch.totalDelta.y > 80)
                {
                    //规定在这里面滚动才是有效滚动
                    if (autoRefreshNextPageCallBack != null)
                    {
                        // Set before the timer starts so a second drag cannot schedule another
                        // load. The notice is shown through OperateAlert while the label stays
                        // inactive.
                        isAutoUpdating = true;
                        autoRefreshLabel.transform.localPosition = new Vector3(autoRefreshX, autoRefreshY, -2);
                        autoRefreshLabel.gameObject.SetActive(false);
                        OperateAlert.getInstance().show(LanUtil.getValue(110029));
                        autoRefreshLabel.depth = uiPanel.depth + 1;
                        currentAutoIndex = 0;
                        // The user callback is not called now; onAutoNextPageCallBack calls it
                        // after its tick count passes 50.
                        FrameTimerManager.getInstance().add(1, 0, onAutoNextPageCallBack);
                    }
                }
            }
        }

        if (isNeedToLoadLastData)
        {
            if ((bar.value == 0f) && !isAutoUpdating)
            {
                // At the top end (bar value 0), the panel must have been pulled more than
                // autoTopHeight below zero.
                if (myDragScrollList.gameObject.transform.localPosition.y < -autoTopHeight)
                {
                    if (autoRefreshLastPageCallBack != null)
                    {
                        isAutoUpdating = true;
                        autoRefreshLabel.transform.localPosition = new Vector3(autoRefreshX, autoRefreshY, -2);
                        autoRefreshLabel.gameObject.SetActive(false);
                        OperateAlert.getInstance().show(LanUtil.getValue(32));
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
    /// Counts ticks; on the 51st it stops itself, calls the user's last-page callback and starts a
    /// 251-tick timeout. That timeout clears isAutoUpdating if no new data has already done it.
    /// </summary>
    private void onAutoLastPageCallBack()
    {
        currentAutoIndex++;
        if (currentAutoIndex > 50)
        {
            FrameTimerManager.getInstance().remove(onAutoLastPageCallBack);
            autoRefreshLastPageCallBack();
            currentAutoIndex = 0;
            FrameTimerManager.getInstance().add(1, 0, onAutoLastPageCallBackTimeOut);
        }
    }

    /// <summary>
    /// Reuses currentAutoIndex, which is reset to 0 just before this timer is added.
    /// </summary>
    private void onAutoLastPageCallBackTimeOut()
    {
        currentAutoIndex++;
        if (currentAutoIndex > 250)
        {
            FrameTimerManager.getInstance().remove(onAutoLastPageCallBackTimeOut);
            isAutoUpdating = false;
            autoRefreshLabel.gameObject.SetActive(false);
        }
    }

    

    /// <summary>
    /// Same two-phase delay as the last-page path, but it calls autoRefreshNextPageCallBack.
    /// </summary>
    private void onAutoNextPageCallBack()
    {
        currentAutoIndex++;
        if (currentAutoIndex > 50)
        {
            FrameTimerManager.getInstance().remove(onAutoNextPageCallBack);
            autoRefreshNextPageCallBack();
            currentAutoIndex = 0;
            FrameTimerManager.getInstance().add(1, 0, onAutoNextPageCallBackTimeOut);
        }
    }

    /// <summary>
    /// Unlike the last-page timeout, this one checks the label for null before hiding it.
    /// </summary>
    private void onAutoNextPageCallBackTimeOut()
    {
        currentAutoIndex++;
        if (currentAutoIndex > 250)
        {
            FrameTimerManager.getInstance().remove(onAutoNextPageCallBackTimeOut);
            isAutoUpdating = false;
            if(autoRefreshLabel != null)
            {
                autoRefreshLabel.gameObject.SetActive(false);
            }

        }
    }

    /// <summary>
    /// With horizontal paging, a drop less than 10 px from lastPagePos snaps back and reports the
    /// same page. Otherwise the drag direction turns the page. Example: on page 2 of 3, a drag that
    /// leaves x 50 px left of lastPagePos moves to page 3. At the first or last page, the page
    /// stays and the callback gets isDiff false.
    /// </summary>
    private void onDragFinished()
    {
        if (isHorizontalPage)
        {
            if (DataUtils.absFloat(myDragScrollList.transform.localPosition.x - lastPagePos.x) < 10)
            {
                myDragScrollList.transform.localPosition = lastPagePos;
                // The panel sits at -targetX, so shifting the clip region by +targetX keeps the
                // visible window over the current page.
                uiPanel.baseClipRegion = new Vector4(clipRange.x + targetX, clipRange.y, clipRange.z, clipRange.w);
                uiPanel.clipOffset = Vector2.zero;
                if (pageScrollCallBack != null) pageScrollCallBack(_currentPageNow, false);
                return; //取消整个方法体  因为这个不用翻页
            }
            else
            {
                if (myDragScrollList.transform.localPosition.x < lastPagePos.x)
                {
                    if (_currentPageNow >= _totalPages)
                    {
                        if (pageScrollCallBack != null) pageScrollCallBack(_currentPageNow, false);
                        return;
                    }
                    _currentPageNow++;
                }
                else if (myDragScrollList.transform.localPosition.x > lastPagePos.x)
                {
                    if (_currentPageNow == 1 )
                    {
                        if (pageScrollCallBack != null) pageScrollCallBack(_currentPageNow, false);
                        return;
                    }
                    _currentPageNow--;
                    
                }
                // Guards against a page number beyond _totalPages before jumping.
                if (_currentPageNow >= _totalPages)
                {
                    _currentPageNow = _totalPages;
                }
                jumpToPage(_currentPageNow);
            }
        }
        else
        {
            // In vertical mode with pull-to-load on, a drop below the last rest position removes
            // the bounds restriction and springs the panel back to (1,1,0) through
            // resetSpringPanelTarget.
            if (!uiDPanel.disableDragIfFits && lastPagePos.y <= 1 && myDragScrollList.transform.localPosition.y < lastPagePos.y)
            {
                //拖回来显示全部商品时屏蔽碰撞盒
                uiDPanel.restrictWithinPanel = false;
                //调用执行方法
                resetSpringPanelTarget();
            }
        }
    }

    //跳转到某一 page 
    public void jumpToPage(int pageIndex, bool isCB = true)
    {
        // Any running onMove is removed first so only one page animation runs. Example: page 3
        // with cellWidth 400 gives targetX 800 and endPos (-800,0,0).
        _currentPageNow = pageIndex;
        endPos = Vector3.zero;
        isCallBack = isCB;
        FrameTimerManager.getInstance().remove(onMove);

        index = 0;
        targetX = (pageIndex - 1) * cellWidth;
        endPos = new Vector3(-targetX, 0, 0);
        scrollListGap = (-targetX - myDragScrollList.transform.localPosition.x) / SCROLL_PAGE_SPEED;
        clipRangeGap = (targetX - uiPanel.baseClipRegion.x) / SCROLL_PAGE_SPEED;
        FrameTimerManager.getInstance().add(1, 0, onMove);
    }

    /// <summary>
    /// Each tick restarts the spring toward endPos with strength 15. On the third tick it stops,
    /// records lastPagePos, calls pageScrollCallBack when isCallBack is set, and refreshes the
    /// dots.
    /// </summary>
    private void onMove()
    {
        index++;
        if (index >= SCROLL_PAGE_SPEED)
        {
          FrameTimerManager.getInstance().remove(onMove);

          if (uiDPanel != null) SpringPanel.Begin(uiDPanel.gameObject,new Vector3(endPos.x,endPos.y,endPos.z), 15);
          lastPagePos = endPos;
          if (pageScrollCallBack != null && isCallBack)
          {
              pageScrollCallBack(_currentPageNow);
          }
          updatePageDot();
        }
        else
        {
            if (uiDPanel != null)
            {
                SpringPanel.Begin(uiDPanel.gameObject,new Vector3(endPos.x,endPos.y,endPos.z), 15);
            }
        }

    }

    public TileList getTileList
    {
        get
        {
            return tileList;
        }
    }

    public void setBarValue(float v)
    {
        if (bar != null)
        {
            bar.value = v;
        }
    }

    /// <summary>
    /// perPageCount is rows times items per line. Example: maxPerLine 3 and perRowCounts 2 give 6
    /// per page. It stays 0 until this runs, and setListData divides by it in paging mode.
    /// </summary>
    public void setCell<T>(int _cellHeight = 90, int _cellWidth = 400,int _maxPerLine = 1,int _perRowCounts = 1,float _bgColliderCenterX = 150,int _bgColliderCenterY = 0)
    {
        perPageCount = _perRowCounts * _maxPerLine;
        cellHeight = _cellHeight;
        cellWidth = _cellWidth;

        tileList.maxPerLine = _maxPerLine;
        tileList.perRowCounts = _perRowCounts;
        tileList.cellHeight = _cellHeight;
        tileList.cellWidth = _cellWidth;
        // The bool is copied at this moment, so set isHorizontalPage before calling setCell.
        tileList.isHorizontalPage = isHorizontalPage;
        tileList.setCell<T>();
		tileList.bgColliderCenter = new Vector2(_bgColliderCenterX,_bgColliderCenterY);
    }

    /// <summary>
    /// With Horizontal, the bar goes near the right edge of the grid and is as tall as the clip
    /// height minus 7. Example: cellWidth 400, maxPerLine 1 and panel x 0 give barX 345. Otherwise
    /// it sits 55 px left of px and clipRange.w below py, and is sized from the clip width.
    /// </summary>
    public void setLocation(int x,int y,int z = 0)
    {
        px = x;
        py = y;
        pz = z;
        dragList.gameObject.transform.localPosition = new Vector3(x,y,z);

        if (scrollingDirection == DragList.Horizontal)
        {
            float barX = tileList.cellWidth * tileList.maxPerLine + myDragScrollList.transform.localPosition.x - 55;
            float barY = myDragScrollList.transform.localPosition.y + 55;
            scollBar.transform.localPosition = new Vector3(barX, barY, _barZ); 
            // Scales are reset to 1 so that the constructor's (4,10,1) and (6,10,1) scales do not
            // multiply the pixel sizes set next.
            bar.backgroundWidget.transform.localScale = new Vector3(1, 1, 1);
            bar.foregroundWidget.transform.localScale = new Vector3(1, 1, 1);
             bar.backgroundWidget.SetDimensions(4, (int)this.clipRange.w - 7);
             bar.foregroundWidget.SetDimensions(6, (int)this.clipRange.w - 7);
        }
        else
        {
            float barX = px - 55;
            float barY = py - clipRange.w;
            scollBar.transform.localPosition = new Vector3(barX, barY, _barZ); 

            bar.backgroundWidget.transform.localScale = new Vector3(1, 1, 1);
            bar.foregroundWidget.transform.localScale = new Vector3(1, 1, 1);
            bar.backgroundWidget.SetDimensions(4, (int)this.clipRange.z - 7, 1);
            bar.foregroundWidget.SetDimensions(6, (int)this.clipRange.z - 7, 1);
        }
    }

    public void setListData(List<object> list)
    {
        // New data ends any pending load state, so another pull can start.
        isAutoUpdating = false;
        updateDisableDragIfFits();
        refresh();
        refreshCount = 0;
        // The grid's cell count is read before tileList.setListData replaces the data. check is
        // scheduled only when the grid was empty or list is null.
        if (tileList.cellList.Count <= 0 || list == null)
            FrameTimerManager.getInstance().add(1, 0, check);

        tileList.setListData(list);

        if (list == null || list.Count == 0)
            return;

        tileList.onComplete = onComplete;
        tileList.isNeedRePostion = isNeedRePostion;

        if (isHorizontalPage)
        {
            _currentPageNow = 1;
            itemCounts = list.Count;
            // Ceiling division. Example: 13 items at 6 per page leave remainder 1, so 13/6+1 = 3
            // pages; 12 items give exactly 2.
            _totalPages = itemCounts % perPageCount;

            if (_totalPages > 0)
            {
                _totalPages = itemCounts / perPageCount + 1;
            }
            else
            {
                _totalPages = itemCounts / perPageCount;
            }
            // Momentum, wheel and spring are turned off so only jumpToPage moves the panel between
            // pages.
            uiDPanel.dragEffect = UIDraggablePanel.DragEffect.None;
            uiDPanel.scrollWheelFactor = 0;
            uiDPanel.momentumAmount = 0;
            jumpToPage(_currentPageNow);
            if (isShowPageDot)
            {
                initPageDot();
            }
        }

        if (uiPanel != null) uiDPanel.restrictWithinPanel = true;
    }

    /// <summary>
    /// Rows are appended only when next-page loading is enabled; isAutoUpdating is cleared either
    /// way.
    /// </summary>
    public void addNewData(List<object> list)
    {
        tileList.isNeedRePostion = isNeedRePostion;
        isAutoUpdating = false;
        if (isNeedToLoadNextData)
        {
            autoRefreshLabel.gameObject.SetActive(false);
            if (list != null && list.Count > 0)
            {
                tileList.addNewData(list);
                refresh();
            }
        }
        // Content height minus viewport height plus py. Example: 20 cells of 90, clip height 400
        // and py 0 give 1400.
        autoRefreshHeight = (int)(tileList.cellList.Count * cellHeight - clipRange.w + py);
    }

    private void check()
    {
        // Returns early once dispose has cleared these references, although the timer stays
        // registered.
        if (uiPanel == null || dragList == null  || dragList.gameObject == null || tileList == null) return;

        // Runs on each tick until refreshCount reaches 2. Each run resets the spring target, the
        // bar value, the panel position when IsCheck is set, the clip region and the outer
        // position from setLocation.
        resetSpringPanelTarget();
        barValue = 0;
        setBarValue(barValue);
        if (IsCheck) myDragScrollList.transform.localPosition = new Vector3(1, 1, 0); 
        uiPanel.baseClipRegion = clipRange;
        uiPanel.clipOffset = Vector2.zero; 

        dragList.gameObject.transform.localPosition = new Vector3(px, py, pz); 
        autoRefreshHeight = (int)(tileList.cellList.Count * cellHeight - clipRange.w + py);
        
        refreshCount++;
        if (refreshCount >= 2) //为了解决因为刷新高度引起的bug 改为延迟两帧执行
        {
            FrameTimerManager.getInstance().remove(check);
        }
    }

    public void refresh()
    {
        tileList.Reposition();
    }

    public TileList list
    {
        get
        {
            return tileList;
        }
    }

    public void setBarLocation(int x, int y, int z =-1)
    {
        scollBar.transform.localPosition = new Vector3(x, y, z);
    }

    public void SetDragIfFit(bool drag)
    {
        // Overrides the value from updateDisableDragIfFits until the next setListData call applies
        // that rule again.
        uiDPanel.disableDragIfFits = drag;
    }

    public void setBarLocationZ(int z)
    {
        // Stored so that a later setLocation keeps this depth.
        _barZ = z;
        scollBar.transform.localPosition = new Vector3(scollBar.transform.localPosition.x, scollBar.transform.localPosition.y, z);
    }

    public void addDragStartFunc(UIDraggablePanel.OnDragStart func)
    {
        // Stored in onDragStart and also applied at once when the panel exists.
        onDragStart = func;
        if (uiDPanel != null)
        {
            uiDPanel.onDragStart = func;
        }
    }

    public void setBarVisible(bool isVisible)
    {
        scollBar.gameObject.SetActive(isVisible);
    }

    public int currentPageNow
    {
        get
        {
            return _currentPageNow;
        }
    }

    public int totalPages
    {
        get
        {
            return _totalPages;
        }
    }

    /// <summary>
    /// 是否是左右翻页形式的  
    /// </summary>
    public bool isHorizontalPage
    {
        get
        {
            return _isHorizontalPage;
        }
        // Only the stored dragEffect changes; updateDragEffect pushes it to the panel. In paging
        // mode setListData also sets None directly.
        set
        {
            _isHorizontalPage = value;
            if (isHorizontalPage)
            {
                dragEffect = UIDraggablePanel.DragEffect.None;
            }
            else
            {
                dragEffect = UIDraggablePanel.DragEffect.MomentumAndSpring;
            }
        }
    }

    public void showPageDot(Vector3 pos,int dotDis = 30)
    {
        // Only records the settings; the dots are built by initPageDot during the next paging
        // setListData.
        isShowPageDot = true;
        pageDotPos = pos;
        pageDotDis = dotDis;
    }

    /// <summary>
    /// Reuses existing buttons and creates the missing ones. Each dot is named after its page
    /// number and placed at i*pageDotDis. Example: 3 pages at 30 give x 30, 60 and 90. Buttons left
    /// over from an earlier, longer list are hidden.
    /// </summary>
    private void initPageDot()
    {
        if (dotContent == null)
        {
            dotContent = new GameObject();
            dotContent.transform.parent = content.transform;
            dotContent.name = "dotContent";
            dotContent.transform.localScale = Vector3.one;
        }
        dotContent.transform.localPosition = pageDotPos;

        if (pageDotArr == null) pageDotArr = new List<Button>();

        for (int i = 1; i <= _totalPages; i++)
        {
            Button pageB;
            if(i-1 < pageDotArr.Count)
            {
                pageB = pageDotArr[i-1];
            }else
            {
                pageB = UICreate.createButton(dotContent, "button", 0, 0, 125, 60, 24);
                pageDotArr.Add(pageB);
                pageB.styleName = "ButtonDot";
                pageB.setText("");
                pageB.setSize(20, 20);
                pageB.setDepth(1);
            }
            pageB.name = i.ToString();
            
            pageB.setLocation(i * pageDotDis, 0, -10);
            pageB.gameObject.SetActive(true);
        }

        for (int i = _totalPages; i < pageDotArr.Count; i++)
        {
            pageDotArr[i].gameObject.SetActive(false);
        }

        updatePageDot();
    }

    /// <summary>
    /// Selects the dot at index _currentPageNow-1 and deselects all others.
    /// </summary>
    private void updatePageDot()
    {
        if (pageDotArr == null)
            return;
        for (int i = 0; i < pageDotArr.Count; i++)
        {
            if (i == _currentPageNow - 1)
                pageDotArr[i].Selected = true;
            else
                pageDotArr[i].Selected = false;
        }
    }

    public void disposePageDot()
    {
        // Clearing isShowPageDot stops a later setListData from rebuilding the dots.
        isShowPageDot = false;
        if (dotContent != null)
        {
            GameObject.Destroy(dotContent);
        }
        if(pageDotArr != null)
        {
            for (int i = 0; i < pageDotArr.Count; i++)
            {
                GameObject.Destroy(pageDotArr[i]);
            }
            pageDotArr.Clear();
            pageDotArr = null;
        }
    }
        
    public void updateDragEffect()
    {
        if (uiDPanel != null)
        {
            uiDPanel.dragEffect = dragEffect;
        }
    }

    /// <summary>
    /// Reads list.cellList first, so it must run while tileList exists. Each cell is cleaned before
    /// the objects are destroyed and the references are cleared.
    /// </summary>
    public void dispose()
    {
        int len = list.cellList.Count;
        List<ListCell> cellList = list.cellList;
        ListCell cell = null;
        for (int i = 0; i < len; i++)
        {
            cell = cellList[i];
            if (cell != null)
            {
                cell.clean();
            }
        }
        if (myDragScrollList != null) { GameObject.Destroy(myDragScrollList); myDragScrollList = null; }
        if (tileList != null) { GameObject.Destroy(tileList); tileList = null; }
        if (scollBar != null) { GameObject.Destroy(scollBar); scollBar = null; }
        if (dragList != null) { GameObject.Destroy(dragList); dragList = null; }
        disposePageDot();
        uiPanel = null;
        uiDPanel = null;
        bar = null;
        scollBar = null;
        uiGrid = null;
    }

    /// <summary>
    /// 显示隐藏滚动滚动界面
    /// </summary>
    /// <param name="isActive"></param>
    public void SetActive(bool isActive)
    {
        // The scrollbar and the dots hang under content and are hidden with it. The auto-refresh
        // label is parented to the constructor's parent, so it is not affected.
        if (content != null) content.SetActive(isActive);
    }

    /// <summary>
    /// Unregisters the auto-load, check and page-move timers; ShowAndHideEffect removes itself once
    /// myDragScrollList is null.
    /// </summary>
    private void OnDestroy()
    {
        FrameTimerManager.getInstance().remove(onAutoNextPageCallBackTimeOut);
        FrameTimerManager.getInstance().remove(onAutoLastPageCallBackTimeOut);
        FrameTimerManager.getInstance().remove(onAutoLastPageCallBack);
        FrameTimerManager.getInstance().remove(onAutoNextPageCallBack);
        FrameTimerManager.getInstance().remove(check);
        FrameTimerManager.getInstance().remove(onMove);
    }

	/// <summary>
	/// 设置列表的自动显示与自动隐藏功能
	/// </summary>
	/// <param name="headIndent">Head indent.</param>
	/// <param name="endIndent">End indent.</param>
	public void autoShowAndHideEffect(int headIndent, int endIndent = int.MinValue)
	{
		this.headIndent = headIndent;
		// int.MinValue marks that no end inset was given, so the head inset is used for both
		// edges.
		this.endIndent = (endIndent == int.MinValue) ? headIndent : endIndent;

		// Registers ShowAndHideEffect as a repeating FrameTimerManager callback.
		FrameTimerManager.getInstance().add (1, int.MaxValue, ShowAndHideEffect);
	}

	/// <summary>
	/// If this list's window is not the last entry in PopupUtil.openWinNameList, every cell's
	/// effect is turned off. Any exception in that lookup is swallowed, and the visibility pass
	/// below runs instead.
	/// </summary>
	private void ShowAndHideEffect()
	{
		if(this.myDragScrollList == null)
		{
			FrameTimerManager.getInstance().remove(ShowAndHideEffect);
			return;
		}

		List<ListCell> list = this.getTileList.cellList;

		//这里判断当前顶层窗口是否是本窗口，为了解决当弹出窗口关闭或隐藏时，其底层滚动列表特效错乱的情况
		string currentWinName = "";

		try{
			currentWinName = this.content.transform.parent.parent.name;

			GameObject curTop = PopupUtil.openWinNameList[PopupUtil.openWinNameList.Count-1] as GameObject;

			string topWinName = curTop.name;

			if(topWinName != currentWinName)//说明本窗口不是位于最顶层，但却显示滚动列表
			{
				for (int i  = 0; i < list.Count; i++) 
				{
					(list[i] as DragListCell).showEffect(false);
				}

				return;
			}
		}
		catch{

		}
		
		// True for a Vertical grid arrangement; the pass then measures along x with the clip
		// width, cellWidth and -pos.x. Otherwise it uses the height, cellHeight and pos.y.
		bool isTileListHor = this.getTileList.arrangement == UIGrid.Arrangement.Vertical;

		int viewSize = (int)(isTileListHor ? this.clipRange.z : this.clipRange.w);
		int cellSize = isTileListHor ? this.cellWidth : this.cellHeight;

		Vector3 pos = this.myDragScrollList.transform.localPosition;

		//当隐藏区域为 0 时，需要一个确定值
		int tempLastPos = (int)(isTileListHor ? -1.0f * pos.x : pos.y);

		// Example: pos.y 200, headIndent 10, endIndent 10, viewSize 400 and cellSize 90 give start
		// 210/90 = 2 and end 590/90 = 6, so cells 2 to 6 show their effect. A start of -1, for
		// example from pos.y -100, turns every effect off.
		int start = (tempLastPos + headIndent) / cellSize;
		int end = (tempLastPos + viewSize - endIndent) / cellSize;

		for (int i  = 0; i < list.Count; i++) 
		{
			(list[i] as DragListCell).showEffect(i >= start && i <= end && start != -1);
		}

	}
}
}
