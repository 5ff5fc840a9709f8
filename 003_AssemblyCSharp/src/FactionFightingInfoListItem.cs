using System.Collections;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// One pushed bout result (the Hashtable of FactionFightingProxy.onFactionFightingResultListNoti):
/// winner and loser with their factions; fightState 0 is shown as a draw.
/// </summary>
public class FactionFightingInfoListItem : DragListCell
{
	private UILabel infoLabel;

	protected override void createChildren()
	{
		base.createChildren();
		if (infoLabel == null)
		{
			infoLabel = UICreate.createLabel(gameObject, "", 10, -20, 290, 40, 18);
			infoLabel.name = "infoLabel";
			infoLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
			infoLabel.depth = 2;
		}
		setData(data);
	}

	protected override void setData(object v)
	{
		Hashtable item = v as Hashtable;
		if (item == null || infoLabel == null)
			return;

		string winner = item["winnerName"] + "[" + item["winnerFaction"] + "]";
		string loser = item["loserName"] + "[" + item["loserFaction"] + "]";
		if ((int)item["fightState"] == 0)
			infoLabel.text = winner + " 与 " + loser + " 战平";
		else
			infoLabel.text = winner + " 击败了 " + loser;
	}
}
