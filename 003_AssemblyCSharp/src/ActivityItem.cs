/*
 * List cell that shows one ToolVO through a ToolImage component sized to the pack image
 * dimensions.
 */
using UnityEngine;
using AssemblyCSharp;

public class ActivityItem:DragListCell
{
	private ToolImage itemImage;

	protected override void createChildren ()
	{
		base.createChildren ();
		itemImage = gameObject.AddComponent<ToolImage>();
		itemImage.name = "itemImage";
		itemImage.setSize (PackUtil.packImageWidth, PackUtil.packImageHeight);
		itemImage.setPackImageDepth (2);
		itemImage.cellType = 12;
	}

	/// <summary>
	/// data should be a ToolVO; any other object sets Value to null.
	/// </summary>
	protected override void setData (object data)
	{
		base.setData (data);
		ToolVO detail = data as ToolVO;
		itemImage.Value = detail;
	}
}
