/*
 * Shows a window with two tabs, InvitePanel and then RequestPanel. Data arriving through the
 * mediator goes only to the RequestPanel tab, and the window sends no request of its own.
 */
using UnityEngine;
using PureMVC.Patterns;
using Proto;
using AssemblyCSharp;

public class PeakVsRequestWindow : Window {
	private TabbedPane tabbed;
	private RequestPanel requestPanel;
	private PeakVsRequestMediator mediator;

	protected override void OnStart (){
		initUI();
		
		mediator = new PeakVsRequestMediator(this);
		AppFacade.getInstance().RegisterMediator(mediator);
	}
	
	protected override void OnLaterStart (){
		base.OnLaterStart();
		// Sets the parent UIPanel to an explicit render queue that starts at 3500.
		getParent().gameObject.GetComponent<UIPanel>().renderQueue = UIPanel.RenderQueue.StartAt;
		getParent().gameObject.GetComponent<UIPanel>().startingRenderQueue = 3500;
	}
	
	private void initUI (){	
		// Sets z to -500 before sizing and building the tabs.
		z = -500;
		setSize(682, 411);
		eo.depth = -1;
		setBGStyle("defaultBaseboard7");
		
		tabbed = UICreate.createTabbedPane(content);
		tabbed.setDepth(0);
		tabbed.setLocation(23, 25);
		tabbed.setSize(652, 328);
		tabbed.setBgVisible(true);
		tabbed.appendTab<InvitePanel>();
		tabbed.appendTab<RequestPanel>();
	}

	public void setData (Proto50101505 body){
		// Index 1 is the RequestPanel because it was appended second in initUI; changing the order
		// of the appendTab calls would change which panel this reaches.
		tabbed.getPanelByIndex(1).GetComponent<RequestPanel>().setData(body);
	}
	
	public override void destroy (){
		base.destroy();
		AppFacade.getInstance().RemoveMediator(PeakVsRequestMediator.NAME);
	}
}
