using System.Collections.Generic;
using AssemblyCSharp;

/// <summary>
/// The item config ("item", keyed by item id) and the bag's limits.
/// </summary>
public class PackConfig
{
	/// <summary>Cool-down id of the countdown to the next bag cell that opens.</summary>
	public const string PACKCELLWAITCD = "packCellWaitCD";
	/// <summary>Cells of the bag: PackListContainer.maxPage pages of 5 x 4 cells.</summary>
	public const int PACK_MAX_CAPACITY = 120;
	/// <summary>Largest count a cell shows; more shows as this number and "+".</summary>
	public const int CELL_MAX_COUNTS = 999;
	private static Dictionary<string, object> config = null;
	public static Dictionary<string, object> getConfig()
	{
		if (config == null)
		{
			config = ConfigManager.getInstance().getMiniJson("item") as Dictionary<string, object>;
		}
		return config;
	}
}
