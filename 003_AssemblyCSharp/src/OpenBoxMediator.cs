/*
 * Listens for four open-box reply notifications and hands each one to the OpenBoxWindow it was
 * built with. The info and single-draw replies carry no body, because the state is kept in
 * OpenBoxData. The multi-draw and rank replies pass their bodies on.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;

using AssemblyCSharp;
/// <summary>
/// Routes the open-box replies to OpenBoxWindow.
/// </summary>
public class OpenBoxMediator : Mediator
{
	public new const string NAME = "OpenBoxMediator";

	public OpenBoxMediator(object viewComponent) : base(NAME, viewComponent)
	{
	}

	public OpenBoxWindow getView()
	{
		return ViewComponent as OpenBoxWindow;
	}

	public override IList<string> ListNotificationInterests()
	{
		List<string> list = new List<string>();
		list.Add("R_OPENBOX_INFO");
		list.Add("R_OPENBOX_REWARD");
		list.Add("R_OPENBOX_MULTIREWARD");
		list.Add("R_OPENBOX_RANK");
		return list;
	}

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
			case "R_OPENBOX_INFO":
				getView().setPanelData();
				break;
			case "R_OPENBOX_REWARD":
				getView().setGetBox();
				break;
			case "R_OPENBOX_MULTIREWARD":
				// A null body means the multi-draw failed, because OpenBoxProxy sends null when
				// the reply has an error code.
				getView().setAwardPanel(notification.Body as Proto51402104);
				break;
			case "R_OPENBOX_RANK":
				getView().setRankDatas(notification.Body);
				break;
		}
	}
}
