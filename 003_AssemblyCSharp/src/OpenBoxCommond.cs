using System.Collections;
using PureMVC.Interfaces;
using PureMVC.Patterns;

using AssemblyCSharp;
/// <summary>
/// Routes the open-box requests to OpenBoxProxy: S_OPENBOX_INFO carries the activity id, the draw
/// notifications a Hashtable ("activity_id" with "type", "buy_type" or "draw_times").
/// </summary>
public class OpenBoxCommond : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		OpenBoxProxy proxy = Facade.RetrieveProxy(OpenBoxProxy.NAME) as OpenBoxProxy;
		Hashtable data = notification.Body as Hashtable;
		switch (notification.Name)
		{
			case "S_OPENBOX_INFO":
				proxy.sInfo((int)notification.Body);
				break;
			case "S_OPENBOX_REWARD":
				proxy.sReward((int)data["activity_id"], (int)data["type"]);
				break;
			case "S_OPENBOX_REWARD2":
				proxy.sReward2((int)data["activity_id"], (int)data["buy_type"]);
				break;
			case "S_OPENBOX_MULTIREWARD":
				proxy.sMultiReward((int)data["activity_id"], (int)data["draw_times"]);
				break;
			case "S_OPENBOX_RANK_S":
				proxy.sRankStart();
				break;
			case "S_OPENBOX_RANK_C":
				proxy.sRankClear();
				break;
		}
	}
}
