using UnityEngine;

/// <summary>
/// The selection shared by the equipment lists.
/// </summary>
public class PlayerEquipBase : MonoBehaviour
{
	/// <summary>The chosen row of the equipment list.</summary>
	public static EquipListCell selectCell;
	/// <summary>Equipment index to select again when the list is rebuilt; -1 selects the first row.</summary>
	public static int selectIndex = -1;

	protected static void clearSelect()
	{
		if (selectCell != null)
			selectCell.selected(false);
		selectCell = null;
		selectIndex = -1;
	}
}
