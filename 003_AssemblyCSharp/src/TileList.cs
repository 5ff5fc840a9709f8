/*
 * A UIGrid that builds one ListCell of a chosen type per data item, spread over frames. Init hands
 * createChildren to a frame timer as its tick and layout as its end callback; each createChildren
 * call fills or creates one cell, and when the items run out layout removes extra cells and raises
 * onComplete. Clicks on the parent are mapped to a cell index from the hit point and cell size.
 * SelectedIndex does single selection (rule 0), with an optional highlight sprite and callback, or
 * toggles RecruitAvatarCell checks (rule 1) up to maxSelectCount. Reposition can replace the grid
 * placement with a paged one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;

public class TileList : UIGrid
{
    public delegate void OnSelectionChange(int index, ListCell item);
    public List<object> items = new List<object>();
    public List<ListCell> cellList = new List<ListCell>();

    /// <summary>
    /// Component type added to each new cell object; it must derive from ListCell and be set
    /// through setCell or setCellType before any item is built.
    /// </summary>
    private System.Type Cell;

    private UISprite selectBg;

    private int _selectedIndex = -1;
    public Vector2 bgColliderCenter;
    public string selectSpriteName;
    public int perRowCounts;

    public bool isHorizontalPage = false;//是否分页

    public int delay = 1; //控制创建索引 1代表每隔一帧
    private bool isAdding = false;

    //滚动列表是否需要重新定位
    public bool isNeedRePostion = false; 

    protected override void Init()
    {
        base.Init();
        this.transform.localScale = new Vector3(1, 1, 1);

        // Clicks are taken from the parent object, so the parent has to receive them.
        UIEventListener listener = UIEventListener.Get(transform.parent.gameObject);
        listener.onClick = onClick;


        if (selectSpriteName != null)
        {
            selectBg = UICreate.createUISprite(gameObject, selectSpriteName, 0, 0);
            selectBg.pivot = UIWidget.Pivot.Left;
            // The highlight is scaled to one cell.
            selectBg.gameObject.transform.localScale = new Vector3(cellWidth, cellHeight, 1);
            selectBg.gameObject.SetActive(false);
        }
        FrameTimerManager.getInstance("default").add(delay, 0,
                new FrameTimeItem.OnTick0(
                    createChildren),
                new FrameTimeItem.OnTickEnd(
                    layout), -1);
    }
    #region 处理子对象
    private void onClick(GameObject g)
    {


        // Trace with cellWidth 100, cellHeight 50, maxPerLine 4 and a local hit at (250, -120): x
        // (the row) = 120 / 50 = 2, y (the column) = 250 / 100 = 2, index = 2 * 4 + 2 = 10.
        Vector3 pos = this.transform.InverseTransformPoint(UICamera.lastHit.point);
        pos.y = Mathf.Abs(pos.y);
        int x= (int)(pos.y / cellHeight);
        int y = (int)(pos.x / cellWidth);
        int index =  x*maxPerLine + y; 
        SelectedIndex = index; 
    }
    public int SelectedIndex
    {
        set
        {
            // Values outside the children are ignored, so -1 cannot be used to clear the
            // selection.
            if (value < 0 || value >= this.transform.childCount) return;
            switch (selectedRule)
            {
                case 0:
                    if (_selectedIndex != value)
                    {
                        // Rule 0: single selection. The old cell is unselected before the new one
                        // is selected, then the highlight moves and onSelectionChange fires.
                        if (_selectedIndex != -1 && _selectedIndex < this.transform.childCount) 
                        (this.transform.GetChild(_selectedIndex).GetComponent(Cell) as ListCell).selected(false);

                        _selectedIndex = value;
                        if (_selectedIndex == -1 || _selectedIndex >= this.transform.childCount) return;

                        (this.transform.GetChild(_selectedIndex).GetComponent(Cell) as ListCell).selected(true);

                        if (selectBg != null)
                        {
                            selectBg.gameObject.SetActive(true);
                            selectBg.transform.localPosition = this.transform.GetChild(_selectedIndex).localPosition;
                        }
                        if (onSelectionChange != null)
                        {
                            onSelectionChange(_selectedIndex, (this.transform.GetChild(_selectedIndex).GetComponent(Cell) as ListCell));
                        }
					
                    }
                    break;
                case 1:
                    // Rule 1: toggles a check. With maxSelectCount 3, the third check disables all
                    // unchecked cells, and unchecking one brings the count to 2 and enables them
                    // again. Cells of another type do nothing, but the index is still stored.
                    _selectedIndex = value;
                    var cell = (this.transform.GetChild(_selectedIndex).GetComponent(Cell) as RecruitAvatarCell);
                    if (cell != null) 
                    {
                        if (cell.isChecked())
                        {
                            cell.selected(false);
                            selectedCount--;
                            if (selectedCount < maxSelectCount)
                            {                               
                                SetCheckBoxEnable(true);
                            }
                        }
                        else
                        {
                            if (selectedCount < maxSelectCount)
                            {
                                cell.selected(true);
                                selectedCount++;
                                if (selectedCount == maxSelectCount)
                                {
                                    SetCheckBoxEnable(false);
                                }
                            }                            
                        }
                    }                   
                    break;
            }
           
        }
        get
        {
            return this._selectedIndex;
        }
    }

    /// <summary>
    /// Not reset by setListData or removeChildren.
    /// </summary>
    private int selectedCount = 0;
    public int maxSelectCount = 9999;

    private void SetCheckBoxEnable(bool isEnable)
    {
        // Applies only when the cell type is RecruitAvatarCell, since the loop casts every cell to
        // it.
        if (!Cell.Equals(typeof(RecruitAvatarCell))) return;
        foreach(RecruitAvatarCell t in cellList)
        {
            if (!t.isChecked())
            {
                t.SetEnable(isEnable);
            }
        }
    }

    public int selectedRule = 0;//选择规则

    public void setCell<T>()
    {
        Cell = typeof(T);
    }
    public void setCellType(System.Type type)
    {
        Cell = type;
    }

    public void setLocation(int x, int y,float z=0)
    {
        this.gameObject.transform.localPosition = new Vector3(x, y,z);
    }

    /// <summary>
    /// Keeps a reference to the caller's list. Resetting count makes the timer refill from cell 0
    /// and reuse existing cells; an empty list destroys all cells at once.
    /// </summary>
    public void setListData(List<object> list)
    {
        isAdding = false;
        items = list;
        count = 0;
        if (items.Count == 0) removeChildren();
        else
        {
            isAdding = true;
        }
    }
    /// <summary>
    /// Copies the ArrayList into a new list, then follows the same rules as the List overload.
    /// </summary>
    public void setListData(ArrayList list)
    {
        isAdding = false;
        items = new List<object>();
       
        for (int i = list.Count, j=0; j < i; j++)        
        {
            items.Add(list[j]);           
        }
        count = 0;
       
        if (items.Count == 0) removeChildren();
        else
        {
            isAdding = true;
        }
    }

    public void removeChildren()
    {
        isAdding = false;
        // Cells are destroyed from the end of cellList.
        while(cellList.Count > 0)
        {
            ListCell cell = cellList[cellList.Count - 1];
            cellList.RemoveAt(cellList.Count - 1);
            UnityEngine.Object.Destroy(cell.gameObject);
        }
        cellList.Clear();
        items.Clear();
    }

    private int count = 0;
    protected void createChildren()
    {
        // One item per call; when count reaches items.Count adding stops and layout trims leftover
        // cells.
        if (!isAdding) return;
        if (count >= items.Count)
        {
            isAdding = false;
            layout();
            return;
        }

        ListCell cell;
        // Cells from an earlier data set are reused in order before new ones are made.
        if (count < cellList.Count)
        {
            cell = cellList[count];
        }
        else
        {
            GameObject g = UICreate.createGameObject(gameObject, 0, 0);
            cell = g.AddComponent(Cell) as ListCell;
            cell.cellSeqIndex = count;

            // Names are zero-padded to three digits: 5 gives cell005, 42 gives cell042, 123 gives
            // cell123.
            if (count < 10 && count >= 0) g.name = "cell00" + count;
            else if (count >= 10 && count < 100) g.name = "cell0" + count;
            else g.name = "cell" + count;
            cellList.Add(cell);
        }
        cell.setValue(items[count]);
        cell.w = cellWidth;
        cell.h = cellHeight;
        cell.isHorizontalPage = this.isHorizontalPage;
        cell.bgColliderCenter = this.bgColliderCenter;

        // The first ten cells trigger a grid reposition as they arrive; later cells are parked
        // 1000 units away on the cross axis until layout repositions the grid.
        if (count < 10)
        {
            this.repositionNow = true;
        }
        else
        {
            if (DragList.scrollingDirection == DragList.Horizontal)
                cell.gameObject.transform.localPosition = new Vector3(0, 1000, 0);
            else
            {
                cell.gameObject.transform.localPosition = new Vector3(1000, 0, 0);
            }
        }
        count ++;
    }

    private void layout()
    {
        
        // The highlight sprite is also a child, so it is left out of the count.
        int childCount = gameObject.transform.childCount;
        if (selectBg != null) childCount--;
        // Example: 13 children with the highlight and 8 items gives 12 > 8, so 4 trailing cells
        // go. The counter is decremented by hand because Destroy takes effect later and childCount
        // would not change yet.
        while (childCount > items.Count)
        {
            if (cellList.Count > 0)
            {
                ListCell cell = cellList[cellList.Count - 1];
                cellList.RemoveAt(cellList.Count - 1);
                UnityEngine.Object.Destroy(cell.gameObject);
            }
            childCount--;
        }
        repositionNow = true;
        if (this.onComplete != null) this.onComplete(gameObject);
       
    }

	/// <summary>
	/// Builds cells at once rather than through the timer. Each name continues the sequence from
	/// items.Count + i, which works because items is extended only after the loop.
	/// </summary>
	public void addNewData(List<object> list) {
        int i=0;
        ListCell cell;
        GameObject g;
        int index;
        for (; i < list.Count;i++) { 
            g = new GameObject();
            cell =g.AddComponent(Cell) as ListCell;
            index = items.Count+i;
            if (index < 10 && index >= 0) g.name = "cell00" + index;
            else if (index >= 10 && index < 100) g.name = "cell0" + index;
            else g.name = "cell" + index;
            g.layer = gameObject.layer;
            g.transform.parent = gameObject.transform;
            cellList.Add(cell);
            cell.setValue(list[i]);
            cell.w = cellWidth;
            cell.h = cellHeight;
            cell.bgColliderCenter = this.bgColliderCenter;
            cell.isHorizontalPage = this.isHorizontalPage;
        }
        repositionNow = true;
        int length = list.Count;
        i = 0;
        for (;i < length;i++)
        {
			items.Add (list[i]);
        }
	}

    #endregion

    #region 事件回调

  
    private void OnDestroy()
    {
        // Removes the tick callback so the timer stops calling into this list.
        FrameTimerManager.getInstance("default").remove(new FrameTimeItem.OnTick0(createChildren));
    }

    #endregion

    #region 外部函数

    public UIEventListener.VoidDelegate onComplete;

    public OnSelectionChange onSelectionChange;

    #endregion

    public override void Reposition()
    {
        base.Reposition();

        // Runs after the base placement and replaces it only when isNeedRePostion is set and the
        // grid is Vertical with TopLeft pivot.
        if (!isNeedRePostion) return;

        if (arrangement == Arrangement.Vertical && pivot == UIWidget.Pivot.TopLeft)
        {

            int maxNumBypage = maxPerLine*perRowCounts;
            float cellX = 0;
            float cellY = 0;
            for (var i = 0; i < cellList.Count; i++)
            {
                // Trace with maxPerLine 3 and perRowCounts 5 (15 per page), i = 17: x = cellWidth
                // * (17 % 5 = 2) + (17 / 15 = 1) * cellWidth * 5 = 7 * cellWidth, y = -cellHeight
                // * (17 / 5 % 3 = 0), so the cell is on page two, first row, third column.
                cellX = cellWidth * (i % 5) + (i / maxNumBypage) *cellWidth*perRowCounts;
                cellY = - cellHeight * (i / 5 % maxPerLine);
                cellList[i].transform.localPosition = new Vector3(cellX, cellY);
            }
        }
    }
}
