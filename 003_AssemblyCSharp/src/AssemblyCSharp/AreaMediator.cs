/*
 * Forwards five arena reply notifications to the AreaWindow passed in as the view component. Three
 * replies only trigger a redraw; the challenge-price reply passes its body's gold amount, and the
 * double-kill reply passes its body as a DoubleKillVo.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;

namespace AssemblyCSharp
{
	/// <summary>
	/// Routes the arena replies to AreaWindow.
	/// </summary>
	public class AreaMediator : Mediator
	{
		public new const string NAME = "AreaMediator";

		public AreaMediator(object viewComponent) : base(NAME, viewComponent)
		{
		}

		public AreaWindow getView()
		{
			// Null when the view component is not an AreaWindow.
			return ViewComponent as AreaWindow;
		}

		public override IList<string> ListNotificationInterests()
		{
			List<string> list = new List<string>();
			list.Add("rGetAreaInfo");
			list.Add("rGetAreaTimeMoney");
			list.Add("rGetAreaTime");
			list.Add("rGetAreaCoolTime");
			list.Add("rAreaDoubleKillInfo");
			return list;
		}

		public override void HandleNotification(INotification notification)
		{
			switch (notification.Name)
			{
				case "rGetAreaInfo":
					getView().rAreaInfo();
					break;
				case "rGetAreaTimeMoney":
					// The price of one more challenge, in gold.
					getView().rByTimeMoneyInfo((notification.Body as ProtoMoney).gold);
					break;
				case "rGetAreaTime":
					getView().rByTime();
					break;
				case "rGetAreaCoolTime":
					getView().rClearCoolTime();
					break;
				case "rAreaDoubleKillInfo":
					// A body that is not a DoubleKillVo reaches the window as null.
					getView().rDoubleKillInfo(notification.Body as DoubleKillVo);
					break;
			}
		}
	}
}
