/*
 * Shows one reward item as a LockImage child inside a list cell. setVo builds the child when it is
 * missing and then hands it the ToolVO; a null argument leaves the previous item on display.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
	public class AwardItem:DragListCell
	{
		private ToolVO _data;
		public LockImage itemImage;


		protected override void createChildren()
		{
			if(itemImage == null)
			{
				GameObject go = new GameObject();
				this.itemImage = go.AddComponent<LockImage>();
				go.name = "itemImage";
				// Copying the cell's layer keeps the image on the same render layer as its parent.
				go.layer = this.gameObject.layer;
				go.transform.parent = this.gameObject.transform;
				this.itemImage.setSize( PackUtil.packBgWidth,PackUtil.packBgWidth);
				this.itemImage.setPackImageDepth(3);
				this.itemImage.setLocation(0,0,-1);
				this.itemImage.cellType = 7;
			}
		}

		protected override void setData(System.Object data)
		{
		}
		
		private void onClick(GameObject go)
		{
			AppFacade.getInstance ().SendNotification ("sGetWelfareIndex");
		}

		public void setVo(ToolVO data)
		{
			createChildren ();
			if (data != null) {
				_data = data;
				itemImage.Value = _data;
			}
		}

		public void setLocation(int x,int y,int z=0)
		{
			this.gameObject.transform.localPosition = new Vector3(x,y,z);
		}
	}
}
