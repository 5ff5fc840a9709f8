using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// The dungeon countdown beside the dungeon ranking; FubenPanel.rankFuben destroys it with the
/// ranking.
/// </summary>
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
