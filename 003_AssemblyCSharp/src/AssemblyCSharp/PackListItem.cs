/*
 * Builds one page of a paged bag grid, laying out 20 item cells in rows of five and adding an
 * empty frame behind every slot whose number is past the bag's item count. Pages take their number
 * from a counter in PackUtil that runs 1 to 6 and then resets. Only pages up to PackUtil's
 * initPageIndex build their grid in createChildren. Later pages wait until initThisPage is called,
 * and the _isInit flag keeps any page from being built twice.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp {

	public class PackListItem : DragListCell {
		public const int blockXGap = 20;
		public const int blockYGap = 20;

		private int perPageNum = 20;
		private int perColNum = 5;
		public List<PackCellImage> bgarr = new List<PackCellImage>();
		public List<PackImage> celllist = new List<PackImage>();

		public int packListIndex = 0;
		//是否已经初始化过
		private bool _isInit = false;
		public PackListItem() {

		}
		protected override void createChildren(){
			// The page number comes from a counter shared by all pages, so pages are numbered in
			// the order they are created.
			packListIndex = ++PackUtil.getInstance().packListIndex;
			//这里只是根据是否第一页的内容已经初始化判断
			if(packListIndex <= PackUtil.getInstance().initPageIndex){
				initImagePanel(packListIndex,bgarr,celllist);
			}
			AppFacade.getInstance().SendNotification("packListItemInitFinish");
			// Resetting after the sixth page lets the next set of six pages count from 1 again.
			if(packListIndex == 6)PackUtil.getInstance().packListIndex = 0;
		}
		
		private void initImagePanel(int num,List<PackCellImage>  bgarr,List<PackImage> celllist){
			// Once a page is built, it is never rebuilt, even after clean has emptied and nulled
			// its lists.
			if(_isInit)return;
			_isInit = true;
			base.createChildren();
			GameObject img_ctn = new GameObject();
			img_ctn.name = "imagePanel" + num;
			img_ctn.layer = gameObject.layer;
			img_ctn.transform.parent = gameObject.transform;
			img_ctn.gameObject.transform.localPosition = new Vector3(-125,-10,0); 
			img_ctn.gameObject.transform.localScale = Vector3.one;
			string cellId;
			
			
			
			for(int cellIndex=0;cellIndex<perPageNum;cellIndex++){
				// Column is cellIndex%5 and row is cellIndex/5. For example, cell 7 is at column
				// 2, row 1: x = 2*packBgWidth+40 and y = -(packBgHeight+20).
				int cell_x = cellIndex%perColNum*PackUtil.packBgWidth+cellIndex%perColNum*blockXGap;
				int cell_y = -(int)(PackUtil.packBgHeight*Math.Floor((double)(cellIndex/perColNum))+blockYGap*Math.Floor((double)(cellIndex/perColNum)));
				// This is the slot number across the whole bag, counting all pages. Cell 7 on page
				// 2 is slot 27, and if packCounts is 25 that slot also gets a background frame.
				cellId = ""+(cellIndex + (num-1)*perPageNum);
				//数量不足的地方，显示背景框
				if(int.Parse(cellId) >= PackListUtil.getInstance().packCounts ){
					
					GameObject bgParam = new GameObject();
					PackCellImage bg = bgParam.AddComponent<PackCellImage>();
					bgParam.name= LanUtil.StringProfile(new string[2]{"bg",cellId});
					bgParam.layer = img_ctn.layer;
					bgParam.transform.parent = img_ctn.transform;
					bg.setSize(PackUtil.packBgSize,PackUtil.packBgSize);//背景是方的
					
					
					bg.packType = PackCategory.BAG_PACK;
					bg.bgType = 1;	//其他地方就是多于格子背景
					// The frame sits at z -1.5 and the item cell at z -10.
					bg.setLocation(cell_x,cell_y, -1.5f);
					//设置对应列表的DragPanelContents
					bg.gameObject.AddComponent<UIDragPanelContents>();
					bgarr.Add(bg);
					
				}
				
				//加入包裹信息
				GameObject cellParam = new GameObject();
				PackImage cell = cellParam.AddComponent<PackImage>();
				cellParam.name = LanUtil.StringProfile(new string[2]{"cell",cellId});
				cellParam.layer = img_ctn.layer;
				cellParam.transform.parent = img_ctn.transform;
				cell.itemFrom = "PackWindow";
				cell.setSize(PackUtil.packImageWidth,PackUtil.packImageHeight);
				cell.setLocation(cell_x,cell_y, -10f);
				
				celllist.Add(cell);
				//设置对应列表的DragPanelContents
				cell.gameObject.AddComponent<UIDragPanelContents>();
			}
		}
		
		/// <summary>
		/// Builds pages past initPageIndex on demand. The guard in initImagePanel makes repeat
		/// calls do nothing.
		/// </summary>
		public void initThisPage(){
			initImagePanel(packListIndex,bgarr,celllist);
		}
		public bool isInit(){
			return _isInit;
		}
		protected override void setData(object v){
			
		}
		/// <summary>
		/// Calls Clean on every cell and frame, then drops both lists. The lists are null after
		/// this.
		/// </summary>
		public override void clean(){

			if (celllist != null) {
				int cellLen = celllist.Count;
				for (int i=0; i<cellLen; i++) {
					PackImage card = celllist [i];
					card.Clean();
				}
				celllist.Clear();
				celllist = null;
			}

			if (bgarr != null) {
				int bgLen = bgarr.Count;
				for (int i=0; i<bgLen; i++) {
					PackCellImage card = bgarr [i];
					card.Clean();
				}
				bgarr.Clear();
				bgarr = null;
			}
		}
	}
}
