/*
 * Backpack cell for a drag list that shows a ToolVO through a LockImage child. createChildren
 * builds that child, with a grid background beneath it, before the base class builds its own
 * parts. setData hands the tool to the image and turns off the base background collider.
 */
using UnityEngine;
using Proto;

namespace AssemblyCSharp {
	/// <summary>
	/// <description> 背包item用的类 </description>
	/// </summary>
	public class PackItem:DragListCell
	{
		public LockImage itemImage;
	
		public ToolVO data;
		public UISlicedSprite itemBg;

		public override void clean()
		{
			base.clean();
		}
		
		protected override void createChildren()
		{
			// The null check keeps repeated calls from adding a second image object.
			if(itemImage == null)
			{
				GameObject go = new GameObject();
				itemImage = go.AddComponent<LockImage>();
				go.name = "itemImage";
				go.layer = this.gameObject.layer;
				go.transform.parent = this.gameObject.transform;
				
				itemImage.setSize(PackUtil.packImageWidth,PackUtil.packImageHeight);				
				itemImage.setLocation(40, 3 , -1);
				itemImage.cellType = 12;
				
				itemImage.setPackImageDepth(2);
				itemBg = UICreate.createImageGrid(itemImage.gameObject,0,0);
				itemBg.depth = 1;
			}
			
			base.createChildren();
		}
		
		protected override void setData(object data)
		{
			this.data = data as ToolVO;
			base.setData(data);
			this.itemImage.Value = this.data;
            bgCollider.enabled = false;
		}
	
		public void onCellClick(GameObject go)
		{
		}
	}
}
