/*
 * A window 974 by 535 (944+30 wide) that creates an FERankRooView inside its content and builds it
 * on start, and tears that view down before the base destroy runs.
 */
using UnityEngine;

public class FERankWindow : Window
{	
    public FERankRooView rootView;
    protected override void OnStart()
    {
        base.OnStart();
        InitUI();
    }

    private void InitUI()
    {
		setSize(944 + 30, 535);
        gameObject.name = "factionExpressRankWindow";

        rootView = UICreate.create<FERankRooView>(content, 410, 0, 0);
        rootView.name = "FERankRooView";
        rootView.CreateSubviews();
    }

    public override void destroy()
    {
        rootView.DestroySubviews();
        base.destroy();
    }
}
