using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace AssemblyCSharp
{
	/// <summary>
	/// Routes the keepsake requests to MarriageKeepsakeProxy; "sMendMarry" carries the chosen
	/// wedding type as an int.
	/// </summary>
	public class MarriageKeepsakeCommand : SimpleCommand
	{
		public override void Execute(INotification notification)
		{
			MarriageKeepsakeProxy proxy = Facade.RetrieveProxy(MarriageKeepsakeProxy.NAME) as MarriageKeepsakeProxy;
			switch (notification.Name)
			{
				case "sJieYuanInfo":
					proxy.sJieYuanInfo();
					break;
				case "sDivorce":
					proxy.sDivorce();
					break;
				case "sUpgradeKeepsake":
					proxy.sUpgradeKeepsake();
					break;
				case "sMendMarry":
					proxy.sMendMarry((int)notification.Body);
					break;
			}
		}
	}
}
