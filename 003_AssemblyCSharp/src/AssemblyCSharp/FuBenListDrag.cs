/*
 * Builds a horizontally paged, clipped list in which each page is one w-by-h cell that the user
 * drags sideways. The fields are read once when Start calls init, so setSize, setCell<T>, depth,
 * showRadio, the delegates and any listData must be set before Start runs. init makes a child
 * UIPanel that holds a draggable panel, a TileList and a drag collider, plus a sibling radioObj
 * grid. When a drag ends, OnDragFinished turns the clip offset into a page index. The
 * SelectedIndex setter then fires selectChange and springs the panel onto that page. The
 * setListData overloads replace the data after init and resize the collider.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

namespace AssemblyCSharp {
    public class FuBenListDrag : MonoBehaviour{
        /// <summary>
        /// w and h are both the clip window size and the size of one cell, and the paging math
        /// divides by w; init reads them only once.
        /// </summary>
        public int w = 200;
        public int h = 300;
        public UIEventListener.VoidDelegate selectChange;

        private int _selectedIndex = 0;
        public bool showRadio = true;
        public UIDraggablePanel.OnDragFinished onFinishDrag;
        public TileList.OnSelectionChange onListSelectChange;

        public TileList dragList;

        public UIPanel dragPanel;
        public GameObject radioObj;
        public ArrayList listData;
        /// <summary>
        /// Set only through setCell&lt;T&gt; and passed to the TileList in init, so it must be set
        /// before Start.
        /// </summary>
        private Type Cell;
        public string selectSpriteName;

        public string groupName;
        public int depth = 0;

        void Start(){
            this.transform.localScale = new Vector3(1, 1, 1);
            init();
        }
        void init() {
            GameObject obj = UICreate.createGameObject(this.gameObject, 0, 0);
            dragPanel = obj.AddComponent<UIPanel>();
            dragPanel.clipping = UIDrawCall.Clipping.SoftClip;
            // A clip rectangle centred at the origin and exactly one cell in size shows one page
            // at a time.
            dragPanel.clipRange = new Vector4(0, 0, w, h);
            dragPanel.clipSoftness = new Vector2(1, 1);
            dragPanel.depth = depth;

            dragPanel.gameObject.AddComponent<UICenterOnChild>();
            UIDraggablePanel pan = dragPanel.gameObject.AddComponent<UIDraggablePanel>();
            pan.disableDragIfFits = true;
            // The x-only scale limits dragging to the horizontal axis.
            pan.scale = new Vector3(1, 0, 0);
            // OnDragFinished is subscribed only when showRadio is true, so without it a drag does
            // not change SelectedIndex; onFinishDrag is added in either case.
            if (showRadio) pan.onDragFinished += this.OnDragFinished;
            pan.onDragFinished += onFinishDrag;

            dragList = UICreate.createTileList(dragPanel.gameObject, 0, 0);
            dragList.setCellType(Cell);
            dragList.selectSpriteName = selectSpriteName;
            dragList.cellWidth = w;
            dragList.cellHeight = h;
            dragList.onSelectionChange = onListSelectChange;

            // The collider gives the panel a hit area, and UIDragPanelContents passes the drags it
            // receives on to pan.
            BoxCollider col = dragPanel.gameObject.AddComponent<BoxCollider>();
            UIDragPanelContents dragCon = dragPanel.gameObject.AddComponent<UIDragPanelContents>();
            dragCon.draggablePanel = pan;

            // radioObj sits 80 units above the list, and its panel depth of depth + 1 draws it
            // over the list.
            radioObj = UICreate.createGameObject(this.gameObject, 0, 80, 0);
            radioObj.AddComponent<UIPanel>().depth = depth + 1;
            UIGrid grid = radioObj.gameObject.AddComponent<UIGrid>();
            grid.cellWidth = 30;
            if (listData != null)
            {
                dragList.setListData(listData);
                // Example: w=200 and 3 items give a size of 600 and a center of 300-100=200, so
                // the collider spans x from -100 to 500, three cells wide starting half a cell
                // left of the origin.
                col.size = new Vector3(w * listData.Count, h, 1);
                col.center = new Vector3(col.size.x / 2 - w / 2, 0);
            }
            radioObj.SetActive(showRadio);
        }
        public void setSize(int w, int h) {
            this.w = w;
            this.h = h;
        }
        public void setLocation(int x, int y, float z = 0) {
            this.gameObject.transform.localPosition = new Vector3(x, y, z);
        }
        /// <summary>
        /// The data is copied into a new ArrayList; before init it is only stored, and init applies
        /// it.
        /// </summary>
        public void setListData(List<object> list) {
            listData = new ArrayList(list);
            if (dragList == null) return;
            dragList.setListData(list);
            BoxCollider col = dragPanel.gameObject.GetComponent<BoxCollider>();
            // This overload gives the collider half the height and no -w/2 shift, unlike init.
            col.size = new Vector3(w * list.Count, h / 2, 1);
            col.center = new Vector3(col.size.x / 2, 0);
        }

        /// <summary>
        /// Before init this only keeps the reference. After init it also rebuilds radioObj when the
        /// child count differs from the item count, then centres it horizontally: 4 items give x =
        /// -4*30/2 = -60, at y 80.
        /// </summary>
        public void setListData(ArrayList list)
        {
            if (dragList != null)
            {
                listData = list;
                dragList.setListData(list);
                BoxCollider col = dragPanel.gameObject.GetComponent<BoxCollider>();
                col.size = new Vector3(w * list.Count, h / 2, 1);
                col.center = new Vector3(col.size.x / 2, 0);
                if (radioObj.transform.childCount != list.Count)
                {
                    GameObject.Destroy(radioObj);
                    radioObj = UICreate.createGameObject(this.gameObject, 0, 0);

                    UIGrid grid = radioObj.gameObject.AddComponent<UIGrid>();
                    grid.cellWidth = 30;
                    radioObj.transform.localPosition = new Vector3(-list.Count * 30 / 2, 80, 0);
                }
                radioObj.SetActive(showRadio);
            }
            else
            {
                listData = list;
            }
        }

        public void setCell<T>() {
            Cell = typeof(T);
        }

        /// <summary>
        /// Reads listData, which both setListData overloads keep current.
        /// </summary>
        public object getSelectedValue() {
            // _selectedIndex is not checked here, so a null listData or an index past its end
            // makes the access throw.
            return listData[_selectedIndex];
        }

        public int SelectedIndex {
            get { return _selectedIndex; }
            set
            {
                // Setting the current index does nothing, with no callback and no scroll. A new
                // index springs the panel to x = -index*w, for example index 2 with w=200 gives
                // -400, at strength 8.
                if (_selectedIndex == value) return;
                _selectedIndex = value;
                if (this.selectChange != null) this.selectChange(this.gameObject);
                SpringPanel.Begin(dragPanel.gameObject,new Vector3(-_selectedIndex * w, 0, 0), 8f);
            }
        }

        void OnDragFinished()
        {
            // Example: clipRange.x=450, w=200 gives page 2, or page 3 if the last drag moved left.
            // The result is clamped to the last item.
            int index = (int)(dragPanel.clipRange.x / w);
            // A negative total delta means the finger moved left, toward later items, so the page
            // advances by one.
            if (UICamera.currentTouch.totalDelta.x < 0) index++;
            // Any offset at or before the start snaps back to the first item.
            if (dragPanel.clipRange.x <= 0) index = 0;
            // With an empty listData this clamp gives -1.
            if (index > listData.Count - 1) index = listData.Count - 1;
            SelectedIndex= index;
        }
    }
}
