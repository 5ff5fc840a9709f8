/*
 * Draws the board and name label once, then shows the data's "name" field in that label.
 */
using AssemblyCSharp;
using UnityEngine;

/// <summary>One team dungeon page: its name on a board.</summary>
public class FuBenListDragCell : ListCell
{
	private UISprite bg;
	private UILabel nameLabel;

	protected override void createChildren()
	{
		if (bg != null) return;
		bg = UICreate.createUISprite(gameObject, "defaultBaseboard6", 0, 0, null, null, 0);
		bg.SetDimensions(260, 230);
		nameLabel = UICreate.createLabel(gameObject, "", 0, 90, 240, 30, 24);
		nameLabel.pivot = UIWidget.Pivot.Center;
		nameLabel.depth = 2;
		// setData leaves the text unset while the label is missing, so data given earlier is
		// applied here.
		if (data != null) setData(data);
	}

	protected override void setData(object v)
	{
		if (nameLabel != null)
			nameLabel.text = JsonUtil.getString(v, "name");
	}
}
