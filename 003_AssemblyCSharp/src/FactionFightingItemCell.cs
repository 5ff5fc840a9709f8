using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Rank, name, faction, force and score of a FactionFightingPersonListItemVO in columns, green when
/// the row is the local player's; any other data is ignored.
/// </summary>
public class FactionFightingItemCell : MonoBehaviour
{
	private UILabel rankLabel;
	private UILabel nameLabel;
	private UILabel factionLabel;
	private UILabel forceLabel;
	private UILabel scoreLabel;

	private UILabel createColumn(string name, int x)
	{
		UILabel label = UICreate.createLabel(gameObject, "", x, -10, 100, 25, 18);
		label.name = name;
		label.pivot = UIWidget.Pivot.Center;
		label.depth = 2;
		return label;
	}

	public void setData(object v)
	{
		FactionFightingPersonListItemVO data = v as FactionFightingPersonListItemVO;
		if (data == null)
			return;

		if (rankLabel == null)
		{
			rankLabel = createColumn("rankLabel", 25);
			nameLabel = createColumn("nameLabel", 115);
			factionLabel = createColumn("factionLabel", 220);
			forceLabel = createColumn("forceLabel", 315);
			scoreLabel = createColumn("scoreLabel", 400);
		}
		rankLabel.text = data.rank.ToString();
		nameLabel.text = data.playerName;
		factionLabel.text = data.factionName;
		forceLabel.text = data.force.ToString();
		scoreLabel.text = data.score.ToString();

		// Rows are reused, so the colour is set both ways.
		Color color = data.playerName == PlayerData.getInstance().data.nickname ? Color.green : Color.white;
		rankLabel.color = color;
		nameLabel.color = color;
		factionLabel.color = color;
		forceLabel.color = color;
		scoreLabel.color = color;
	}
}
