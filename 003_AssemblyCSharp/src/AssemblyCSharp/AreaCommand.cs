/*
 * Maps each arena notification name to one AreaProxy request; names not listed match no case and
 * do nothing.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace AssemblyCSharp
{
	/// <summary>
	/// Routes the arena requests to AreaProxy; "sFightArea" carries the opponent's rank as an int.
	/// </summary>
	public class AreaCommand : SimpleCommand
	{
		public override void Execute(INotification notification)
		{
			AreaProxy proxy = Facade.RetrieveProxy(AreaProxy.NAME) as AreaProxy;
			switch (notification.Name)
			{
				case "sGetAreaInfo":
					proxy.sGetInfo();
					break;
				case "sGetAreaTimeMoney":
					proxy.sGetMoneyByTime();
					break;
				case "sGetAreaTime":
					proxy.sGetTime();
					break;
				case "sFightArea":
					// The unboxing cast needs a boxed int body: a long, short or string body
					// throws InvalidCastException, and a null body throws NullReferenceException.
					proxy.sFight((int)notification.Body);
					break;
				case "sAreaReward":
					proxy.sReward();
					break;
				case "sCloseArea":
					proxy.sCloseArea();
					break;
				case "sGetAreaCoolTime":
					proxy.sAreaCoolTime();
					break;
			}
		}
	}
}
