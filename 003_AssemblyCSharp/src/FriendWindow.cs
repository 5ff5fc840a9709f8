/*
 * Hosts the friend window: a button row, a hidden right-click FriendMenu and a tabbed pane of six
 * friend panels. OnStart sizes the window, starts initUI and registers a FriendMediator. The
 * r*Info methods first call GetPanels to re-resolve each panel from its tab index, then push the
 * matching list from PlayerData into it. destroy clears the static window state, removes the
 * mediator and disposes each panel and the menu before calling base.destroy.
 */
using System.Collections;
using UnityEngine;
using AssemblyCSharp;

public class FriendWindow : Window {

    /// <summary>
    /// This is the tab selected when initUI builds the tabbed pane; show(int) sets it and destroy
    /// resets it to 0.
    /// </summary>
    public static int friendIndex = 0;
    private FriendMediator mediator;
    
    private FriendMenu menuPanel; //好友右键菜单    
    
    public ButtonList buttonList;
    
    public static FriendWindow instance;
	private TabbedPane tabbed;

    private FriendPanel friendPanel;//好友列表
    private NearPlayerPlayer nearPlayerPanel;//附近玩家
    private BlackFriend blackFriend;//黑名单
    private FoesPanel foesPanel;//仇人列表
    private FindFriend findFriendPanel;//好友的推荐
    private FriendManager friendManager;//好友管理
    public FriendItem currentSelect; 
 
	/// <summary>
	/// Holds the id of the friend whose menu was last opened, so a second click on the same friend
	/// closes the menu instead of moving it.
	/// </summary>
	private long currentClickId = 0;
    public FriendWindow()
    {
        // Only the first window constructed is kept here; later instances do not replace it.
        if (FriendWindow.instance == null)
        FriendWindow.instance = this;
    }
	protected override void OnStart()
	{
        setSize(974, 535);
		// initUI runs up to its first yield right away, so buttonList exists at once, but
		// menuPanel and tabbed are created one frame later; the mediator is registered before
		// then.
		StartCoroutine(initUI());
        mediator = new FriendMediator(this);
        AppFacade.getInstance().RegisterMediator(mediator);
        
	}
    private IEnumerator initUI()
    {

        GameObject btnGo = new GameObject();
        buttonList = btnGo.AddComponent<ButtonList>();
        btnGo.name = "ButtonList";
        btnGo.layer = content.layer;
        btnGo.transform.parent = content.transform;
        buttonList.gameObject.transform.localPosition = new Vector3(-127, -7, 0);
        buttonList.setType(7, "friend");
        // The remaining setup (menu and tabs) waits one frame.
        yield return null;

        GameObject menuGo = new GameObject();        
        menuPanel = menuGo.AddComponent<FriendMenu>();
        menuGo.transform.parent = content.transform;
        menuPanel.setLocation(352, -180, 0);
        menuPanel.name = "FriendMenu";
        menuPanel.transform.localScale = new Vector3(1, 1, 1);
        menuPanel.gameObject.SetActive(false);



		if (tabbed == null)
		{
			tabbed = UICreate.createTabbedPane (this.gameObject);
			tabbed.setLocation(43, -105);
			tabbed.setSize (930,420);
			tabbed.setBgVisible (true);
			// This is set before the tabs are appended, so the stored friendIndex picks the
			// opening tab.
			tabbed.selectedIndex = FriendWindow.friendIndex;
            // The order of these appends fixes the tab indexes 0–5 that GetPanels reads.
            tabbed.appendTab<FriendPanel>();//好友列表
            tabbed.appendTab<NearPlayerPlayer>();//附近玩家
            tabbed.appendTab<BlackFriend>();//黑名单
            tabbed.appendTab<FoesPanel>();//仇人列表   
            tabbed.appendTab<FindFriend>();//好友的推荐
            tabbed.appendTab<FriendManager>();//好友的管理
            // destroy disposes each panel itself.
            tabbed.needDispose = false;
		}
    }

    /// <summary>
    /// 显示右键菜单
    /// </summary>
    public void showFriendMenu(object body) {
        // y is measured from the top of the screen, because Input.mousePosition counts from the
        // bottom.
        float x = Input.mousePosition.x - this.content.transform.localPosition.x;
        float y = Screen.height - Input.mousePosition.y + this.content.transform.localPosition.y;

        // These checks leave x at one of only two values: anything below 570 (including values
        // first raised to 20) becomes 420, and anything else becomes 290. For example, x = 10
        // becomes 20, then 420.
        if (x < 20)
            x = 20;
        if (x >= 20 && x < 570)
            x = 420;
        if (x >= 570)
            x = 290;

        // y likewise ends at one of two values: under 298 it becomes 100, which the next check
        // leaves alone; 298 or more becomes 225. For example, y = 250 gives 100, and y = 300 gives
        // 225.
        if (y < 298)
            y = 100;
        if (y > 240)
            y = 225;

		// The menu is hidden before it is moved and shown again; if the same friend is clicked
		// while the menu is visible, the menu is just hidden.
		if (currentClickId != (body as FriendVO).id|| !NGUITools.GetActive(menuPanel.gameObject))
        {
			showMenu(false);
			menuPanel.setLocation(x, -y, -10);	
			currentClickId = (body as FriendVO).id;
			showMenu(true);
            menuPanel.setData(body);


            menuPanel.setDepth (FriendUtil.friendMenuDepth);
        }
        else
        {
            showMenu(false);
        }
        
    }
	public override void show(int index)
	{
		show();
		// The index is stored after show(). It only takes effect when initUI builds the tabbed
		// pane; an existing pane does not change tab.
		friendIndex = index;
	}
    void showMenu(bool isShow) {
        menuPanel.gameObject.SetActive(isShow);
    }

    //删除好友
    public void delFriendInfo() {
        // Both the friend list tab and the manager tab show friendList, so both are refreshed.
        rFriendInfo();
        rFriendManagerInfo();
    }
    //删除黑名单
    public void delBlackInfo() {        
        rBlackInfo();
       
    }

    //删除推荐好友
    public void delPushFriendInfo()
    {
        // This relies on findFriendPanel having been resolved by an earlier GetPanels call; no
        // lookup is made here.
        findFriendPanel.refreshDataAfterAdd();        
    }
    //刷新好友列表
    public void rFriendInfo() {
        GetPanels();
        friendPanel.setData(PlayerData.getInstance().data.friendList.friendList);
    }
    //刷新附近玩家
    public void rNearInfo() {
        GetPanels();
        nearPlayerPanel.setData(PlayerData.getInstance().data.friendList.nearList);
    }
    //刷新黑名单
    public void rBlackInfo() {
        GetPanels();
        blackFriend.setData(PlayerData.getInstance().data.friendList.blackList);
    }
    //刷新仇人列表
    public void rFoesInfo() {
        GetPanels();
        foesPanel.setData(PlayerData.getInstance().data.friendList.foesList);
    }
    //刷新推荐列表
    public void rFriendPushInfo(object body) {
        GetPanels();
        findFriendPanel.setData(body);
       
    }
    //刷新好友管理列表
    public void rFriendManagerInfo()
    {
        GetPanels();
        friendManager.setData( PlayerData.getInstance().data.friendList.friendList);
    }

    //根据名字查询后刷新列表
    public void rFindFriendInfo(object body) {
        // Like delPushFriendInfo, this uses the panel reference left by the last GetPanels call.
        findFriendPanel.setFindFriendData(body);
    }
    /// <summary>
    /// 面板关闭销毁
    /// </summary>
    public override void destroy()
    {
        //清空窗口index
        FriendUtil.currentWinIndex = -1;
        // Resetting this makes the next opening start on the first tab.
        FriendWindow.friendIndex = 0;
        AppFacade.getInstance().RemoveMediator("FriendMediator");
        showMenu(false);
        if (FriendUtil.lightBg != null)
        {
            FriendUtil.lightBg = null;
        }
        if (friendPanel != null)
        {
            friendPanel.dispose();
            friendPanel = null;
        }
        if (nearPlayerPanel != null)
        {
            nearPlayerPanel.dispose();
            nearPlayerPanel = null;
        }
        if (blackFriend != null)
        {
            blackFriend.dispose();
            blackFriend = null;
        }

        if (foesPanel != null)
        {
            foesPanel.dispose();
            foesPanel = null;
        }
        if (findFriendPanel != null)
        {
            findFriendPanel.dispose();
            findFriendPanel = null;
        }
        if (friendManager != null)
        {
            friendManager.dispose();
            friendManager = null;
        }
        if (menuPanel != null)
        {
            menuPanel.dispose();
            menuPanel = null;
        }
        if (currentSelect != null)
        {
            currentSelect.clean();
            currentSelect = null;
        }
        

        // The base teardown runs last, after every child has been disposed.
        base.destroy();
    }

    public void SetButtonListShow(bool show)
    {
        buttonList.gameObject.SetActive(show);
    }
    /// <summary>
    /// Returns early while initUI has not yet built the pane. An index that returns null leaves
    /// that field holding its previous value.
    /// </summary>
    void GetPanels()
    {
        if (tabbed == null) return;
        if (tabbed.getPanelByIndex(0) != null) friendPanel = tabbed.getPanelByIndex(0).GetComponent<FriendPanel>();
        if (tabbed.getPanelByIndex(1) != null) nearPlayerPanel = tabbed.getPanelByIndex(1).GetComponent<NearPlayerPlayer>();
        if (tabbed.getPanelByIndex(2) != null) blackFriend = tabbed.getPanelByIndex(2).GetComponent<BlackFriend>();
        if (tabbed.getPanelByIndex(3) != null) foesPanel= tabbed.getPanelByIndex(3).GetComponent<FoesPanel>();
        if (tabbed.getPanelByIndex(4) != null) findFriendPanel = tabbed.getPanelByIndex(4).GetComponent<FindFriend>();
        if (tabbed.getPanelByIndex(5) != null) friendManager = tabbed.getPanelByIndex(5).GetComponent<FriendManager>();
    }
  
}
