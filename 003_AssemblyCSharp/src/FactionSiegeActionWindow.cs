using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Faction siege window: asks for the siege activity info when it opens and enters the siege on
/// its button. The player's model holder is hidden while another window lies over it.
/// </summary>
public class FactionSiegeActionWindow : Window
{
	public static FactionSiegeActionWindow Instance;

	private GameObject playerModel;

	protected override void OnStart()
	{
		Instance = this;
		setSize(974, 535);
		playerModel = UICreate.createGameObject(content, 200, -250, 0);
		playerModel.name = "playerModel";
		Button btnEnter = UICreate.createButton(content, LanUtil.getValue(101122), 780, -420, 125, 60, 24);
		btnEnter.name = "btnEnter";
		btnEnter.onClick = onEnter;
		AppFacade.getInstance().SendNotification("sGetFactionSiegeActiveInfo");
	}

	public void SetPlayerActive(bool isActive)
	{
		if (playerModel != null) playerModel.SetActive(isActive);
	}

	private void onEnter(GameObject go)
	{
		AppFacade.getInstance().SendNotification("sEnterFactionSiege");
		destroy();
	}

	public override void destroy()
	{
		base.destroy();
		Instance = null;
	}
}
