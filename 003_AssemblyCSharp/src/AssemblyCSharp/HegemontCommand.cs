using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace AssemblyCSharp
{
	/// <summary>
	/// Routes the hegemony requests to HegemontProxy; "sHegemontAllRank" carries the rank page
	/// (HegemontUtil.getfubenRankNextPage), or nothing for the first page.
	/// </summary>
	public class HegemontCommand : SimpleCommand
	{
		public override void Execute(INotification notification)
		{
			HegemontProxy proxy = Facade.RetrieveProxy(HegemontProxy.NAME) as HegemontProxy;
			switch (notification.Name)
			{
				case "sRankHegemont":
					proxy.sRankHegemont();
					break;
				case "sEnterHegemont":
					proxy.sEnterHegemont();
					break;
				case "sHegemontAllRank":
					proxy.sHegemontAllRank(notification.Body == null ? 1 : (int)notification.Body);
					break;
			}
		}
	}
}
