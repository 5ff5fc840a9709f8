// Written from its callers (SettingWindow adds it as its customer-service tab, a BasePanel; module "customService"): hosts the feedback and reply panels.
using AssemblyCSharp;

/// <summary>
/// Customer service tab: a TabbedPane with the feedback form (FeedBackPanel) and the list of
/// replies (ReplyPanel); each panel sends its own requests when its tab opens.
/// </summary>
public class CustomServiceWin : BasePanel
{
	private TabbedPane tabbed;

	protected override void OnStart()
	{
		tabbed = UICreate.createTabbedPane(gameObject);
		tabbed.appendTab<FeedBackPanel>();
		tabbed.appendTab<ReplyPanel>();
		tabbed.selectedIndex = 0;
		tabbed.setLocation(150, -70);
		tabbed.setSize(800, 450);
		tabbed.needDispose = true;
	}

	public override void dispose()
	{
		if (tabbed != null)
		{
			Destroy(tabbed.gameObject);
			tabbed = null;
		}
	}
}
