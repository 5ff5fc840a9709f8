/*
 * Builds one page of the warehouse grid inside a drag-list cell: 20 background slots and 20 item
 * images, five per row, collected into bgarr and celllist for the container to index. Each
 * instance takes its page number from the static WarehouseUtil.initTimes counter when its children
 * are created. It builds at once only if that number is within PackUtil's initPageIndex, and
 * otherwise waits for initThisPage. Every creation raises "warehouseItemInitFinish", so the
 * receiver gets one call per page.
 */
using System.Collections.Generic;

namespace AssemblyCSharp
{
	public class WarehouseItem : DragListCell {
		
		private int perPageNum = 20; 				//背包每页数据
		private int perColNum = 5;
		public List<PackCellImage> bgarr = new List<PackCellImage>();             //格子底图，指示是否可用
		public List<PackImage> celllist = new List<PackImage>(); 
		public int packListIndex = 0;
		private bool _isInit = false;
		public const int blockXGap = 20;
		public const int blockYGap = 20;
		
		protected override void createChildren(){
			// Pages are numbered 1, 2, 3 in creation order through the shared counter; the
			// container's dispose resets it to 0 so the next window starts again at page 1.
			packListIndex = WarehouseUtil.initTimes = WarehouseUtil.initTimes + 1;
			if(packListIndex <= PackUtil.getInstance().initPageIndex){			
				initImagePanel(packListIndex,bgarr,celllist);
			}
			AppFacade.getInstance().SendNotification("warehouseItemInitFinish");
		}
		
		private void initImagePanel(int num,List<PackCellImage> bgarr,List<PackImage> celllist){
			// The guard makes building run once per page, so the base children are also created
			// only on that first build and repeat calls add no duplicate slots.
			if(_isInit)return;
			_isInit = true;	
			base.createChildren();
			
			UnityEngine.GameObject loadImagePanel = new UnityEngine.GameObject();
			loadImagePanel.name = "imagePanel"+num;
			loadImagePanel.layer = gameObject.layer;
			loadImagePanel.transform.parent = gameObject.transform;
			loadImagePanel.gameObject.transform.localPosition = new UnityEngine.Vector3(-125f,-10f,0f);
			loadImagePanel.gameObject.transform.localScale = UnityEngine.Vector3.one;		
			for(int i=0;i<perPageNum;i++)
			{
				// Slot i sits at column i%5 and row i/5; integer division already drops the
				// fraction, so Floor changes nothing. For example, i=7 gives column 2 and row 1,
				// so x = 2*(packBgWidth+20) and y = -(packBgHeight+20).
				int bgX = i % perColNum * PackUtil.packBgWidth + i % perColNum * blockXGap;
				int bgY = -(int)(PackUtil.packBgHeight * (System.Math.Floor((double)(i/perColNum)))+ blockYGap*(System.Math.Floor((double)(i/perColNum))));
				// Global slot number across pages: page 2 with i=3 gives 23. The container finds
				// cells and backgrounds by the names built from this number.
				string index = (i + (num - 1) * 20).ToString();
				UnityEngine.GameObject gameObject = new UnityEngine.GameObject();	
				PackCellImage tempImg = gameObject.AddComponent<PackCellImage>();
				gameObject.name = LanUtil.StringProfile("bg",index);
				gameObject.layer = loadImagePanel.layer;
				gameObject.transform.parent = loadImagePanel.transform;
				tempImg.setSize(PackUtil.packBgSize,PackUtil.packBgSize);			
				tempImg.packType = PackCategory.WAREHOUSE_PACK;
				tempImg.bgType = 1; 
				tempImg.setLocation(bgX,bgY,-1.5f);
				tempImg.gameObject.AddComponent<UIDragPanelContents>();
				bgarr.Add(tempImg);
				
				UnityEngine.GameObject newImageGameObject=new UnityEngine.GameObject();
				PackImage img = newImageGameObject.AddComponent<PackImage>();
				newImageGameObject.name = LanUtil.StringProfile("cell",index);
				newImageGameObject.layer = loadImagePanel.layer;
				newImageGameObject.transform.parent = loadImagePanel.transform;			
				img.itemFrom = "PackWindow";
				img.setSize(PackUtil.packImageWidth,PackUtil.packImageHeight);
				img.setLocation(bgX,bgY,-10);
				celllist.Add(img);			
				img.gameObject.AddComponent<UIDragPanelContents>();			
			}
		}
		
		public void initThisPage(){
			initImagePanel(packListIndex,bgarr,celllist);
		}
		
		public bool isInit(){
			return _isInit;
		}
		
		protected override void setData(object v){
		}

		/// <summary>
		/// Calls Clean on every image and background, then drops both lists.
		/// </summary>
		public override void clean()
		{
			if(null != celllist)
			{
				int len = celllist.Count;
				for(int i = 0; i < len; ++i)
				{
					PackImage img = celllist[i];
					img.Clean();
				}
				celllist.Clear();
				celllist = null;
			}
			if(null != bgarr)
			{
				int len = bgarr.Count;
				for(int i = 0; i < len; ++i)
				{
					PackCellImage cellImg = bgarr[i];
					cellImg.Clean();
				}
				bgarr.Clear();
				bgarr = null;
			}
		}
	}
}
