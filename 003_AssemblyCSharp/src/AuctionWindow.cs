/*
 * Hosts the auction UI as a two-tab window. On start it registers an AuctionMediator for itself
 * and builds a tabbed pane with the browse and my-listings panels; on its later start it sends
 * sOpenAuctionTask. The internal methods are the mediator's entry points: each forwards to its
 * panel field and does nothing while that field is null. destroy clears the static instance,
 * disposes the panels, frees the auction atlas, removes the mediator and reopens the pack view.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 拍卖窗口
/// </summary>
public class AuctionWindow : Window
{
    private AssemblyCSharp.AuctionMediator mediator = null;
    public static Dictionary<string, object> objData;
    private TabbedPane tabbed;
    public static AuctionWindow instance;
    public AuctionWindow()
    {
        // The static instance points at the most recently constructed window.
        instance = this;
    }
    public AuctionPanel auctionPanel;
	public MyAuctionPanel myAuctionPanel;
    protected override void OnStart()
    {
        setSize(974, 535);
        gameObject.name = "auction";
        mediator = new AssemblyCSharp.AuctionMediator(this);
        AssemblyCSharp.AppFacade.getInstance().RegisterMediator(mediator);
        initUI();
        
    }

    protected override void OnLaterStart()
    {
        base.OnLaterStart();
        AssemblyCSharp.AppFacade.getInstance().SendNotification("sOpenAuctionTask");
    }
    protected void initUI()
    {
        // Without the auction config no tabs are built, and objData keeps its previous value.
        if (AuctionConfig.getConfig() == null) return;
        objData = AuctionConfig.getConfig();
        tabbed = UICreate.createTabbedPane(gameObject);
        tabbed.setLocation(43, -105);
        tabbed.setSize(930, 420);
        tabbed.setBgVisible(true);
        tabbed.needDispose = false;
        tabbed.selectedIndex = 0;
        tabbed.appendTab<AuctionPanel>();
        // Tab order sets the indices: browse panel at 0, which is selected first, and my listings
        // at 1.
        tabbed.appendTab<MyAuctionPanel>();
    }

    public override void destroy()
    {
        AuctionWindow.instance = null;
        base.destroy();
        if (auctionPanel != null)
        {
            auctionPanel.dispose();
            auctionPanel = null;
        }
		if (myAuctionPanel != null)
		{
			myAuctionPanel.dispose();
			myAuctionPanel = null;
		}

        AssemblyCSharp.LoadManager.getInstance().removeResource(UrlManager.ModelPath("auction", "uiatlas"));
        AssemblyCSharp.AppFacade.getInstance().RemoveMediator(mediator.MediatorName);
        // After the window closes, the menu is asked to reopen packView.
        AssemblyCSharp.AppFacade.getInstance().SendNotification("menuOpen", new AssemblyCSharp.ModuleParam("packView", -1, 2));
    }

    internal void OnChangeMainType(object obj)
    {
        if (auctionPanel != null)
        {
            auctionPanel.OnChangeMainType(obj);
        }
    }
    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="obj"></param>
    internal void setListData(object obj)
    {
        if (auctionPanel != null)
        {
            auctionPanel.setListData(obj);
        }
    }

    internal void OnSubTypeClick()
    {
        if (auctionPanel != null)
        {
            auctionPanel.OnSubTypeClick();
        }
    }

    internal void setMyListData(object body)
    {
        if (myAuctionPanel != null)
        {
            myAuctionPanel.setListData(body);
        }
    }

    internal void MyRefreshList()
    {
        if (myAuctionPanel != null)
        {
            myAuctionPanel.refreshList();
        }
    }
    internal void refreshList()
    {
        if (auctionPanel != null)
        {
            auctionPanel.refreshList();
        }
    }
}
