using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Faction hegemony ranking; opening it asks for the whole ranking ("sHegemontAllRank",
/// HegemontCommand).
/// </summary>
public class FactionHegemontRankWindow : Window
{
	private static FactionHegemontRankWindow instance;

	public static FactionHegemontRankWindow getInstance()
	{
		if (instance == null)
		{
			instance = new GameObject("FactionHegemontRankWindow").AddComponent<FactionHegemontRankWindow>();
		}
		return instance;
	}

	protected override void OnStart()
	{
		setSize(974, 535);
		AppFacade.getInstance().SendNotification("sHegemontAllRank");
	}

	public override void destroy()
	{
		base.destroy();
		instance = null;
	}
}
