using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Faction war dungeon panel beside the task panel; shown and hidden by FubenRankUtil.
/// </summary>
public class FactionWarInfoPanel : MonoBehaviour
{
	public static FactionWarInfoPanel thisInstance;

	public static FactionWarInfoPanel getInstance()
	{
		if (thisInstance == null)
		{
			thisInstance = UICreate.create<FactionWarInfoPanel>(DataUtils.getMainUIGo, -142, 112, 0);
			thisInstance.name = "FactionWarInfoPanel";
		}
		return thisInstance;
	}

	public void show(bool isShow)
	{
		gameObject.SetActive(isShow);
	}

	void OnDestroy()
	{
		if (thisInstance == this) thisInstance = null;
	}
}
