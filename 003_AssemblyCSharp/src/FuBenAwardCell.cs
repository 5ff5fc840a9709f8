using AssemblyCSharp;
using UnityEngine;

/// <summary>One award of a dungeon: the item's icon with its count; a click shows the detail.</summary>
public class FuBenAwardCell : DragListCell
{
	private ToolImage image;

	protected override void createChildren()
	{
		base.createChildren();
		if (image == null)
		{
			image = UICreate.create<ToolImage>(gameObject, 0f, 0f, 0f);
			image.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
			image.cellType = Constant.Pack_Cell_Type_12;
			image.setPackImageDepth(FuBenListWindow.depth + 2);
		}
	}

	protected override void setData(object v)
	{
		string id = JsonUtil.getString(v, "0");
		if (string.IsNullOrEmpty(id)) return;
		ToolVO vo = MoreUtil.PackVo(id);
		vo.counts = JsonUtil.getInt(v, "1");
		image.Value = vo;
	}
}
