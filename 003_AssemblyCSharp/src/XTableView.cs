/*
 * A vertical table. CreateSubviews<T> fixes the cell type and builds a clipped scroll view with a
 * grid and a side scroll bar. SetCellData rebuilds one cell of that type per data item. Cells
 * report clicks through XTableViewCellDidSeletedHandler, which records selectIndex and marks
 * exactly one matching cell as selected. Each rebuild destroys the previous cells and, for
 * non-empty data, ends with cell 0 selected.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using AssemblyCSharp;


	public class XTableView : MonoBehaviour
	{
        public const int MarginOfCellWidth = 20;
		public const int MarginOfScrollBarHeight = 15;
        public const int ScrollBarWidth = 5;

		public int selectIndex = -1;
		public UIPanel panel;
		public UIScrollView scrollView;
		public SpringPanel springPanel;
		public UIGrid grid;
		public List<XTableViewCell> cellList = new List<XTableViewCell>();
		public XScrollBar xScrollBar;

		public Type cellType;
		
		public void CreateSubviews<T>(
			int panelWidth = 100, 
			int panelHeight = 200, 
			int gridCellHeight = 50)
		{	
			cellType = typeof(T);
			
			panel = UICreate.create<UIPanel>(this.gameObject, 0f, 0f, 0f);
			panel.clipping = UIDrawCall.Clipping.SoftClip;
			panel.baseClipRegion = new Vector4(0, 0, panelWidth, panelHeight);
            panel.depth = PopupUtil.getNewDepth();
			
			scrollView = panel.gameObject.AddComponent<UIScrollView>();
			scrollView.movement = UIScrollView.Movement.Vertical;
			scrollView.name = "ScrollView";

			grid = UICreate.create<UIGrid>(panel.gameObject, 0f, 0f, 0f);
			grid.name = "Grid";
			grid.arrangement = UIGrid.Arrangement.Vertical;
            // With the default width of 100 the grid cells are 80 wide. The bar sits at x =
            // panelWidth / 2 (integer division) and is panelHeight - 15 tall.
            grid.cellWidth = panelWidth - MarginOfCellWidth;
			grid.cellHeight = gridCellHeight;
			
			xScrollBar = UICreate.create<XScrollBar>(this.gameObject, panelWidth/2, 0f, 0f);
			xScrollBar.name = "XScrollBar";
			xScrollBar.CreateSubviews();
			xScrollBar.SetSize(ScrollBarWidth, panelHeight - MarginOfScrollBarHeight);
			scrollView.verticalScrollBar = xScrollBar.scrollBar;
            scrollView.showScrollBars = UIScrollView.ShowCondition.WhenDragging;
		}

		private void DestroyCellList()
		{
			if(cellList == null || cellList.Count ==0)	
				return;
			int num = cellList.Count;
			for(int index = 0; index < num; index ++)
			{
				cellList[index].DestroySubviews();
				UnityEngine.GameObject.Destroy (cellList[index].gameObject);
				cellList[index] = null;
			}
			cellList.Clear();
		}

		public void SetCellData(List<object> dataList)
		{
			DestroyCellList();            
			grid.repositionNow = true;
			if(dataList == null || dataList.Count == 0)
				return;

			int cellNum = dataList.Count;

            // Drag handlers go on the cells only when there are more rows than the clip height
            // holds. A height of 200 with cell height 50 fits 4 rows, so a fifth row enables
            // dragging.
            bool enablePanelContent = cellNum > Math.Floor((float)(panel.baseClipRegion.w / grid.cellHeight));
			for(int index = 0; index < cellNum; index++)
			{
				GameObject obj = UICreate.createGameObject(grid.gameObject, 0f, 0f, 0f);
				// T must derive from XTableViewCell; otherwise the as cast yields null and the
				// next line throws.
				XTableViewCell cell = obj.AddComponent(cellType) as XTableViewCell;
                cell.CreateSubviews(new Vector2(grid.cellWidth, grid.cellHeight));
				cell.cellIndex = index;
				cell.name = "cell_" + index;
				cell.cellDidSelected = XTableViewCellDidSeletedHandler;

                 
	             if (enablePanelContent)
	             {
	                 cell.gameObject.AddComponent<UIDragScrollView>();
	             }
	             
				cell.SetData(dataList[index]);
				cellList.Add(cell);
			}
			grid.repositionNow = true;
            scrollView.ResetPosition();
			// Selects cell 0 with a null sender, so a fresh non-empty list starts with its first
			// row marked.
			XTableViewCellDidSeletedHandler(null, 0);
		}

		public void XTableViewCellDidSeletedHandler( GameObject obj, int cellIndex)
		{
			selectIndex = cellIndex;
			foreach(var item in cellList)
			{
				// Every cell gets CellDidSelected, not only the chosen one, so each cell can
				// redraw its own state.
				item.isSelected = (item.cellIndex == cellIndex)?true:false;
				item.CellDidSelected(obj);
			}
		}

		public void ResetPosition()
		{
			grid.repositionNow = true;
			scrollView.ResetPosition();
		}
		
		public void DestroySubviews()
		{
			DestroyCellList();
			selectIndex = -1;
		}
	}
