using System;
using System.Collections.Generic;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	public class UnusualPanel : BasePanel
	{
		/// <summary>
		/// Six slots in two rows of three.
		/// </summary>
		int[,] posArr = new int[,]{{70,-95},{140,-95},{210,-95},{70,-165},{140,-165},{210,-165}};
		List<DivineCellItem> list;
		
		private UILabel panelTitle;
		protected override void OnStart ()
		{
			list = new List<DivineCellItem>();
			if(unusualBg==null)
			{
				unusualBg = UICreate.createUISprite(gameObject, "defaultBaseboard5", 138, -112, null);
				unusualBg.SetDimensions(220, 186);
				
			}
			if(titleLabel==null)
			{
				titleLabel = UICreate.createColorLabel(gameObject, LanUtil.getValue( 101216 ), 105, -38, 100,30,20);
			}
		}
		private UISprite unusualBg;
		private UILabel titleLabel;
		/// <summary>
		/// Rebuilds all six cells on every call. Slots past the end of the rare list stay as empty
		/// cells; every cell goes into list, so the next call destroys them all.
		/// </summary>
		public override void setData (object data)
		{
			//不明物品更新
			if(list.Count>0)
			{
				int len = list.Count;
				for(int i=0;i<len;i++)
				{
					DivineCellItem item = list[i];
					GameObject.Destroy(item.gameObject);
					item = null;
				}
			}
			list.Clear();
			List<ToolVO> itemList = DivineUtil.unusualItemListDic;
			for(int i=0;i<6;i++)
			{           
				GameObject obj=new GameObject();
				DivineCellItem iPanel = obj.AddComponent<DivineCellItem>();
				obj.layer = gameObject.layer;
				obj.transform.parent = gameObject.transform;
				iPanel.position=new Vector2(posArr[i,0],posArr[i,1]);
				iPanel.setLocation(posArr[i,0],posArr[i,1]);
				iPanel.name="UnusualPanelItem_"+i.ToString();
				if(i<itemList.Count)
				{
					iPanel.setVo(itemList[i],false);
				}
				list.Add(iPanel);
				
				
			}
		}
		
		public override void dispose ()
		{
			base.dispose ();
		}
	}
}
