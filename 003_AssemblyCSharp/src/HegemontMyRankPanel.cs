// Written from its only caller (FubenPanel.rankFuben destroys it when the dungeon ranking is hidden): the player's own hegemony rank line.
using UnityEngine;
using AssemblyCSharp;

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
