using System.Collections.Generic;

/// <summary>
/// Daily top-up state: the ingot tiers of the day, the state of each tier's reward (0 not
/// reached, 1 can be taken, 2 taken), today's top-up and whether the main window shows the icon.
/// </summary>
public class DayRechargeUtil
{
	private static DayRechargeUtil instance;

	public bool showIcon;
	public int todayAccount;
	public List<int> ingotList = new List<int>();
	public List<int> rewardStates = new List<int>();

	public static DayRechargeUtil GetInstance()
	{
		if (instance == null) instance = new DayRechargeUtil();
		return instance;
	}

	/// <summary>
	/// Index of the first tier whose reward is in the given state, -1 when none is.
	/// </summary>
	public int CheckSeletedIndexNeedToJump(int state)
	{
		return rewardStates.IndexOf(state);
	}

	/// <summary>
	/// Ingot icon of a tier, from the DayRecharge atlas.
	/// </summary>
	public static string GetURLByIngotCount(int count)
	{
		return UrlManager.ModuleAtlasPath("DayRecharge", "DR_yuanbao", "uiatlas");
	}
}
