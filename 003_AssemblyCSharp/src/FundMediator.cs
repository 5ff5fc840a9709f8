/*
 * Connects the fund window to the notification system: on R_FundInformation it tells the window's
 * root view to redraw its cards from FundUtil.voList, which the proxy fills before it sends that
 * notification.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class FundMediator : Mediator
{
	public new const string NAME = "FundMediator";

	public FundMediator(object viewcomponent) : base(NAME, viewcomponent)
	{
	}

	public FundWindow GetView()
	{
		return ViewComponent as FundWindow;
	}

	public override IList<string> ListNotificationInterests()
	{
		List<string> lstInterest = new List<string>();

		lstInterest.Add("R_FundInformation");

		return lstInterest;
	}
	public override void HandleNotification(INotification notification)
	{
		string strName = notification.Name;
		object objBody = notification.Body;

		switch (strName)
		{
		/** 资金基金 - 基金信息返回  */
		case "R_FundInformation":
		
			this.GetView().rootView.SetData();
			break;
		}
	}
}
