/*
 * Hosts the fund panel: on start it builds the root view, registers the mediator and requests fund
 * information, and destroy undoes this and unloads the fund atlas.
 */
using PureMVC.Patterns;
using UnityEngine;
using AssemblyCSharp;

public class FundWindow : Window
{
	public FundRootView rootView;
	
	protected override void OnStart()
	{
		base.OnStart();
		InitUI();

		// Registering the mediator before the request means it is already listening for
		// R_FundInformation.
		AppFacade.getInstance().RegisterMediator(new FundMediator(this));
		AppFacade.getInstance().SendNotification("S_FundInformation");
	}

	void InitUI()
	{
		this.setSize(518, 561);
		setBGStyle("defaultBaseboard7");
		base.gameObject.name = "FundWindow";

		rootView = UICreate.create<FundRootView>(content, 260, -200);
		rootView.name = "FundRootView";
		rootView.CreateSubviews();
	}
	
	public override void destroy()
	{
		rootView.DestroySubviews();
		AppFacade.getInstance().RemoveMediator("FundMediator");
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("fund", "uiatlas"));
		base.destroy();
	}

}
