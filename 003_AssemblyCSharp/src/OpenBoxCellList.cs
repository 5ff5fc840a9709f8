/*
 * createChildren builds three centred, clamped labels, and setData fills them from an
 * OpenBoxCellData. createChildren calls setData itself, so a cell that got its data before its
 * labels existed still shows it.
 */
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Shows an OpenBoxCellData as rank, name and score columns across the 220-wide list.
/// </summary>
public class OpenBoxCellList : DragListCell
{
	private UILabel rankTxt;
	private UILabel nameTxt;
	private UILabel scoreTxt;

	protected override void createChildren()
	{
		base.createChildren();
		rankTxt = createColumn("rankTxt", -85, 40);
		nameTxt = createColumn("nameTxt", -15, 100);
		scoreTxt = createColumn("scoreTxt", 75, 60);
		setData(data);
	}

	private UILabel createColumn(string name, int x, int w)
	{
		UILabel label = UICreate.createBlackLabel(gameObject, "", 0, 0, w, 24, 18);
		label.name = name;
		label.pivot = UIWidget.Pivot.Center;
		label.overflowMethod = UILabel.Overflow.ClampContent;
		label.SetDimensions(w, 24);
		label.depth = 3;
		label.transform.localPosition = new Vector3(x, 0, 0);
		return label;
	}

	protected override void setData(object v)
	{
		OpenBoxCellData vo = v as OpenBoxCellData;
		// Does nothing for data that isn't OpenBoxCellData, or before createChildren has made the
		// labels.
		if (vo == null || rankTxt == null)
			return;
		rankTxt.text = vo.rank;
		nameTxt.text = vo.name;
		scoreTxt.text = vo.score;
	}
}
