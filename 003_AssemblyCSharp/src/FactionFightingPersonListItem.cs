using AssemblyCSharp;

/// <summary>
/// Shows a FactionFightingPersonListItemVO through the same columns as the player's own row.
/// </summary>
public class FactionFightingPersonListItem : DragListCell
{
	private FactionFightingItemCell row;

	protected override void createChildren()
	{
		base.createChildren();
		if (row == null)
		{
			row = gameObject.AddComponent<FactionFightingItemCell>();
		}
		setData(data);
	}

	protected override void setData(object v)
	{
		if (row != null)
		{
			row.setData(v);
		}
	}
}
