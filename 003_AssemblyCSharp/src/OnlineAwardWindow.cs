using System.Collections;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Online award: asks for the award state when it opens and shows it (the time left to the next
/// award, the awards waiting); the button takes an award while one waits.
/// </summary>
public class OnlineAwardWindow : Window
{
	private UILabel lblTime;
	private UILabel lblNum;
	private Button btnGet;

	protected override void OnStart()
	{
		setSize(500, 300);
		lblTime = UICreate.createLabel(content, "", 188, -80, 200, 30, 24);
		lblTime.name = "lblTime";
		lblNum = UICreate.createLabel(content, "", 188, -120, 200, 30, 24);
		lblNum.name = "lblNum";
		btnGet = UICreate.createButton(content, LanUtil.getValue(102501), 188, -180, 125, 60, 24);
		btnGet.name = "btnGet";
		btnGet.onClick = onGet;
		AppFacade.getInstance().RegisterMediator(new OnlineAwardMediator(this));
		AppFacade.getInstance().SendNotification("sGetOnlineAwardInfo");
	}

	/// <summary>
	/// The state as OnlineAwardProxy sends it: left_time (seconds to the next award), award_num.
	/// </summary>
	public void SetData(Hashtable info)
	{
		int awardNum = (int)info["award_num"];
		lblTime.text = TimeTransform.getInstance().transSeconds5((int)info["left_time"]);
		lblNum.text = awardNum.ToString();
		btnGet.enable = awardNum > 0;
	}

	private void onGet(GameObject go)
	{
		AppFacade.getInstance().SendNotification("sGetOnlineAward");
	}

	public override void destroy()
	{
		AppFacade.getInstance().RemoveMediator(OnlineAwardMediator.NAME);
		base.destroy();
	}
}
