using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// The player's own hegemony rank line; FubenPanel.rankFuben destroys it with the dungeon ranking.
/// </summary>
public class HegemontMyRankPanel : MonoBehaviour
{
	private static HegemontMyRankPanel instance;

	public static HegemontMyRankPanel getInstance()
	{
		if (instance == null)
		{
			instance = UICreate.create<HegemontMyRankPanel>(DataUtils.getMainUIGo);
			instance.name = "HegemontMyRankPanel";
		}
		return instance;
	}

	public void destroy()
	{
		Destroy(gameObject);
		instance = null;
	}
}
