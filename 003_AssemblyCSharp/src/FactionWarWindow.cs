// Written from its callers (module "factionWarWindow", opened by ActivityWindow's ranking button of the faction war activity): asks for the faction war ranking.
using AssemblyCSharp;

/// <summary>
/// Faction war ranking window; opening it sends "sGetFactionWarRank" (FactionWarCommand).
/// </summary>
public class FactionWarWindow : Window
{
	protected override void OnStart()
	{
		setSize(974, 535);
		AppFacade.getInstance().SendNotification("sGetFactionWarRank");
	}
}
