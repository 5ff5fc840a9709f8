/*
 * A list cell that shows one ItemVO as an item icon and forwards cell clicks to the icon. setData
 * may run before createChildren, so the data is kept in myData and applied once the icon exists.
 */
using UnityEngine;
using AssemblyCSharp;

public class MagicItem : DragListCell
{
	ToolImage toolImg;
	ItemVO myData;

	protected override void createChildren()
	{
		onClick = Click;	

		base.createChildren();
		
		toolImg =UICreate.create<ToolImage>(gameObject);

		toolImg.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
		toolImg.cellType = 12;
		toolImg.showItemCount = false;
		toolImg.setBoxColliderPro(Vector3.zero, Vector3.zero);

		if(myData != null)
		{
			setData(myData);
		}
	}

	void Click(GameObject go)
	{
		toolImg.OnClick ();
	}

	protected override void setData (object data)
	{
		base.setData(data);
		
		myData = data as ItemVO;
		
		if(toolImg != null)
			toolImg.Value=MoreUtil.PackVo((data as ItemVO).ID);
	}
}
