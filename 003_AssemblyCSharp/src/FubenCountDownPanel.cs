// Written from its only caller (FubenPanel.rankFuben destroys it when the dungeon ranking is hidden): the dungeon countdown beside the ranking.
using UnityEngine;
using AssemblyCSharp;

public class FubenCountDownPanel : MonoBehaviour
{
	private static FubenCountDownPanel instance;

	public static FubenCountDownPanel getInstance()
	{
		if (instance == null)
		{
			instance = UICreate.create<FubenCountDownPanel>(DataUtils.getMainUIGo);
			instance.name = "FubenCountDownPanel";
		}
		return instance;
	}

	public void destroy()
	{
		Destroy(gameObject);
		instance = null;
	}
}
