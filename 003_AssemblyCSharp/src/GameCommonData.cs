// Written from its caller (ItemDetailWindow): the flaunt types an item is shown in chat with (FlauntUtil's values).
public class GameCommonData
{
	public enum FlaunType
	{
		EQUIP = FlauntUtil.FLAUNT_EQUIP,
		ITEM = FlauntUtil.FLAUNT_ITEM,
		EQUIP_FASHION = FlauntUtil.FLAUNT_FASHION
	}
}
