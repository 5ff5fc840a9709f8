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
