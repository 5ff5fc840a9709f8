/// <summary>
/// The flaunt types an item is shown in chat with (FlauntUtil's values).
/// </summary>
public class GameCommonData
{
	public enum FlaunType
	{
		EQUIP = FlauntUtil.FLAUNT_EQUIP,
		ITEM = FlauntUtil.FLAUNT_ITEM,
		EQUIP_FASHION = FlauntUtil.FLAUNT_FASHION
	}
}
