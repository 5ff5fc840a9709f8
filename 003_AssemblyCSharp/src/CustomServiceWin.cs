using AssemblyCSharp;

/// <summary>
/// Customer service tab of SettingWindow: a TabbedPane with the feedback form (FeedBackPanel) and
/// the list of replies (ReplyPanel); each panel sends its own requests when its tab opens.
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
