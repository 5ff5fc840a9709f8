/// <summary>
/// Item quality, the index of ToolUtil.QuasInt: 2 green, 3 blue, 4 violet, 5 orange, 6 red;
/// Platinum is the one above red.
/// </summary>
public class ColorType
{
	public const int GREEN = 2;
	public const int BLUE = 3;
	public const int VIOLET = 4;
	public const int ORANGE = 5;
	public const int RED = 6;
	public const int Platinum = 7;
}

/// <summary>Money types of MoneyLabel and MoneyConfig (3 is gold).</summary>
public class MoneyType
{
	/// <summary>Gold paid to upgrade equipment, shown as in UpgradeEquipWindow.</summary>
	public const int GOLD_EQUIP_UPGRADE = 3;
}
