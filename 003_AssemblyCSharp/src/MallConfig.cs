using System.Collections.Generic;

/// <summary>
/// The mall's tab names and the shop type each tab asks for.
/// </summary>
public class MallConfig
{
	public const string LIMIT = "mallLimit";
	public const string STRONGER = "mallStronger";
	public const string PET = "mallPet";
	public const string USUAL = "mallUsual";
	public const string FASHION = "mallFashion";
	public const string GIFT_SHOP = "mallGift";
	/// <summary>Tab name to shop type; the type is the key of the tab's list in the reply's "mall_list".</summary>
	public static Dictionary<string, int> typeArr = new Dictionary<string, int>
	{
		{ LIMIT, 1 }, { STRONGER, 2 }, { PET, 3 }, { USUAL, 4 }, { FASHION, 5 }, { GIFT_SHOP, 6 }
	};
	/// <summary>Set from the last mall reply: whether the limited-time sale runs and its seconds left.</summary>
	public static bool isActivity;
	public static int activity_time;
}
