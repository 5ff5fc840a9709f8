/*
 * Fills a dragable list cell with ten ToolImage slots in a 5×2 grid and shows either one ToolVO or
 * a list of them.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

namespace AssemblyCSharp{
	public class ChestListItem : DragListCell
	{
		private List<ToolImage> imageList;
		
		protected override void createChildren() 
		{
			base.createChildren();
			
			imageList = new List<ToolImage>();
			
			//创建物品image 
			for(int i=0; i<10; i++){
				GameObject itemObj = new GameObject("item"+i.ToString("D2"));
				itemObj.transform.parent = this.transform;
				itemObj.AddComponent<UIDragPanelContents>();
				ToolImage toolImage = itemObj.AddComponent<ToolImage>();
				toolImage.cellType = 12;
				toolImage.showItemCount = false;
				toolImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
				// Column is i%5 and row is i/5, 95 units apart; for i=7 that is column 2, row 1,
				// so x=-162+190=28 and y=-15-95=-110.
				toolImage.setLocation( -162 + (i%5)*95, -15 - (i/5)*95, 0);
				toolImage.setDepth(3);
				
				imageList.Add(toolImage);
			}
		}
		
		protected override void setData(object v) 
		{
			// A single ToolVO lands in slot 0; for a list the cast gives null, and the loop below
			// refills slot 0 only when the list has items.
			imageList[0].Value = v as ToolVO;
			
			if(v == null)
				return;
			
			List<ToolVO> chestArr = v as List<ToolVO>;
			if(chestArr == null)
				return;
			for(int i=0; i<chestArr.Count; i++){
				imageList[i].Value = chestArr[i];
			}
		}
		
		public override void  clean() 
		{
			
		}
	}
}
