/*
 * Forwards eight welfare notifications to the matching WelfareWindow method, converting the body
 * where one is needed: an int for the sign score and button state, a list for the gift packs, and
 * a GiftVo for one pack's details.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace AssemblyCSharp
{
	/// <summary>
	/// Hands WelfareProxy's data and the entry and gift-pack clicks to WelfareWindow and its panels.
	/// </summary>
	public class WelfareMediator : Mediator
	{
		/// <summary>
		/// new hides the NAME inherited from Mediator; the constructor registers the mediator under
		/// this name.
		/// </summary>
		public new const string NAME = "WelfareMediator";

		public WelfareMediator(object viewComponent) : base(NAME, viewComponent)
		{
		}

		public WelfareWindow view
		{
			get { return ViewComponent as WelfareWindow; }
		}

		public override IList<string> ListNotificationInterests()
		{
			List<string> list = new List<string>();
			list.Add("setContentData");
			list.Add("openWelfareItem");
			list.Add("setDailySignPanelData");
			list.Add("setSignScoreLabel");
			list.Add("setBtnEnable");
			list.Add("showRestorePanelData");
			list.Add("setGiftPackList");
			list.Add("setPackDetailList");
			return list;
		}

		public override void HandleNotification(INotification notification)
		{
			object body = notification.Body;
			switch (notification.Name)
			{
				case "setContentData":
					view.setContentData();
					break;
				// A null body is skipped, so an open request with no entry leaves the window as it
				// is.
				case "openWelfareItem":
					if (body != null)
						view.showAssginContent(body);
					break;
				case "setDailySignPanelData":
					view.setDailySignPanelData();
					break;
				case "setSignScoreLabel":
					// The body is unboxed as an int. WelfareProxy sends the sign-in reply's score
					// here, and sends 1 to setBtnEnable after today's sign-in succeeds.
					view.setSignScore((int)body);
					break;
				case "setBtnEnable":
					view.setBtnEnable((int)body);
					break;
				case "showRestorePanelData":
					view.showRestorePanelData();
					break;
				case "setGiftPackList":
					view.setGiftPackList(body as List<object>);
					break;
				case "setPackDetailList":
					view.setPackDetailList(body as GiftVo);
					break;
			}
		}
	}
}
