using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Online award: asks for the award info when it opens; the button takes the award.
/// </summary>
public class OnlineAwardWindow : Window
{
	protected override void OnStart()
	{
		setSize(500, 300);
		Button btnGet = UICreate.createButton(content, LanUtil.getValue(102501), 188, -180, 125, 60, 24);
		btnGet.name = "btnGet";
		btnGet.onClick = onGet;
		AppFacade.getInstance().SendNotification("sGetOnlineAwardInfo");
	}

	private void onGet(GameObject go)
	{
		AppFacade.getInstance().SendNotification("sGetOnlineAward");
	}
}
