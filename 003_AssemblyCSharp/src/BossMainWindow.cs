/*
 * Builds the six-tab boss window and passes proxy results on to the right tab panel. OnStart
 * registers a BossMediator, and the mediator calls the r-methods here when the proxy sends
 * notifications. Each r-method looks up a tab's panel GameObject and forwards the data to the
 * ItemOne to ItemSix component on it. Static fields (currentSelect, instance, windowobj, depth)
 * let other code reach the window and choose the opening tab. A row of red dots above the tabs
 * follows the InfoVO.Point flags, and destroy unregisters the mediator and releases the atlas.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class BossMainWindow : Window
{
    private TabbedPane tabbed;
    private BossMediator mediator;
    public List<UIAtlasSimpleBg> point_list = new List<UIAtlasSimpleBg>();
    /// <summary>
    /// X offsets of the six red dots, one per tab. They are roughly 146 apart, which is tabWidth
    /// plus tabGap (145 + 1).
    /// </summary>
    private int[] point_position = new int[6] { 137, 281, 427, 573, 719, 864 };
    private UIAtlasSimpleBg point;
    /// <summary>
    /// Tab selected when the window is built. The r-methods reset it to 0 after each update, and
    /// BossProxy reads it as the floor for the next page.
    /// </summary>
    public static int currentSelect = 0;
    public static BossMainWindow instance;
    public static GameObject windowobj;
    public static int depth = 0;
    /// <summary>
    /// The mediator is registered before InitUI. checkNewBie runs after InitUI because the guide
    /// rectangle reads the tab sizes set there. instance is set only once all of that is done.
    /// </summary>
    protected override void OnStart()
    {
        base.OnStart();
        mediator = new BossMediator(this);
        AppFacade.getInstance().RegisterMediator(mediator);
        setSize(1060, 590);
        InitUI();
        setBGStyle("defaultBaseboard7");
        checkNewBie();
        instance = this;
    }
    /// <summary>
    /// Sends sRefreshPage. BossCommand turns it into BossProxy.TestRefresh, which comes back here
    /// as rEnterBossPage by way of rEnterBossPage1.
    /// </summary>
    private void Test(GameObject go)
    {
        AppFacade.getInstance().SendNotification("sRefreshPage");
    }
    private void InitUI()
    {
        // Static, so code outside the window can read the window's depth and GameObject.
        depth = getParentDepth() + 1;
        windowobj = gameObject;
        tabbed = UICreate.createTabbedPane(gameObject);
        tabbed.tabWidth = 145;
        tabbed.tabNormalWidth = 130;
        tabbed.tabOffset = 80;
        tabbed.tabGap = 1;
        // add the tabs
        tabbed.appendTab<ItemOne>();
        tabbed.appendTab<ItemTwo>();
        tabbed.appendTab<ItemThree>();
        tabbed.appendTab<ItemFour>();
        tabbed.appendTab<ItemFive>();
        tabbed.appendTab<ItemSix>();
        // Opens on the tab saved in currentSelect. Tabs are appended as ItemOne to ItemSix, so
        // index i matches case i in the switches below.
        tabbed.selectedIndex = currentSelect;
        tabbed.setBgVisible(true);
        tabbed.setLocation(24, -24);
        tabbed.setSize(1028, 501);
        tabbed.needDispose = true;
        GameObject point_obj= UICreate.createGameObject(gameObject, 0, 0, 0);
        point_obj.transform.localPosition = new Vector3(21, -54, 0);
        // Each dot is a 15x15 redpoint sprite at (point_position[i], 28) inside point_obj and
        // starts hidden. The list must end up with six entries, because later loops index 0 to 5.
        for (int i =0; i <6;i++ )
        {
            point=UICreate.createUIAtlasSimpleBg(point_obj, UrlManager.ModuleAtlasPath("BossSystem", "redpoint", "uiatlas"), point_position[i], 28, 15, 15, 0);
            point.depth = 3;
            point_list.Add(point);
            point_list[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Ignores info and calls Refresh on the selected tab's panel, passing the tab index. If that
    /// panel lacks the expected component, nothing happens.
    /// </summary>
    public void rRefreshPage(System.Collections.Hashtable info)
    {
        int index = tabbed.selectedIndex;
        GameObject go = tabbed.getPanelByIndex(index);
        switch (index)
        {
            case 0:
                ItemOne item_one = go.GetComponent<ItemOne>();
                
                if (item_one != null)
                {
                    item_one.Refresh(index);
                }
                break;
            case 1:
                ItemTwo item_two = go.GetComponent<ItemTwo>();
                if (item_two != null)
                {
                    item_two.Refresh(index);
                }
                break;
            case 2:
                ItemThree item_three = go.GetComponent<ItemThree>();
                if (item_three != null)
                {
                    item_three.Refresh(index);
                }
                break;
            case 3:
                ItemFour item_four = go.GetComponent<ItemFour>();
                if (item_four != null)
                {
                    item_four.Refresh(index);
                }
                break;
            case 4:
                ItemFive item_five = go.GetComponent<ItemFive>();
                if (item_five != null)
                {
                    item_five.Refresh(index);
                }
                break;
            case 5:
                ItemSix item_six = go.GetComponent<ItemSix>();
                if (item_six != null)
                {
                    item_six.Refresh(index);
                }
                break;
        }
    }
    /// <summary>
    /// info["floor"] must be a boxed int from 0 to 5, and it picks the tab panel that receives
    /// info. The dots are first set from InfoVO.Point; then the dot for that floor is hidden and
    /// its flag cleared, so a floor counts as seen once shown. Example: with Point[0] and Point[2]
    /// true and floor 2, dot 0 stays lit and dot 2 goes off.
    /// </summary>
    public void rEnterBossPage(System.Collections.Hashtable info)
    {
        if (point_list[0] == null)
            return;
        for(int i=0; i<6;i++)
        {
            point_list[i].gameObject.SetActive(InfoVO.Point[i]);
        }
        int index = (int)info["floor"];
        GameObject go = tabbed.getPanelByIndex(index);
        point_list[index].gameObject.SetActive(false);
        currentSelect = 0;
        InfoVO.Point[index] = false;
        switch (index)
        {
            case 0:
                ItemOne item_one = go.GetComponent<ItemOne>();

                if (item_one != null)
                {
                    item_one.rEnterBossPage(info);
                }
                break;
            case 1:
                ItemTwo item_two = go.GetComponent<ItemTwo>();
                if (item_two != null)
                {
                    item_two.rEnterBossPage(info);
                }
                break;
            case 2:
                ItemThree item_three = go.GetComponent<ItemThree>();
                if (item_three != null)
                {
                    item_three.rEnterBossPage(info);
                }
                break;
            case 3:
                ItemFour item_four = go.GetComponent<ItemFour>();
                if (item_four != null)
                {
                    item_four.rEnterBossPage(info);
                }
                break;
            case 4:
                ItemFive item_five = go.GetComponent<ItemFive>();
                if (item_five != null)
                {
                    item_five.rEnterBossPage(info);
                }
                break;
            case 5:
                ItemSix item_six = go.GetComponent<ItemSix>();
                if (item_six != null)
                {
                    item_six.rEnterBossPage(info);
                }
                break;
        }
    }
    /// <summary>
    /// The int goes to the selected tab's panel; the value itself does not choose the panel.
    /// </summary>
    public void rBossData(int info)
    {
        int index = tabbed.selectedIndex;
        GameObject go = tabbed.getPanelByIndex(index);
        currentSelect = 0;
        switch (index)
        {
            case 0:
                ItemOne item_one = go.GetComponent<ItemOne>();

                if (item_one != null)
                {
                    item_one.rBossData(info);
                }
                break;
            case 1:
                ItemTwo item_two = go.GetComponent<ItemTwo>();
                if (item_two != null)
                {
                    item_two.rBossData(info);
                }
                break;
            case 2:
                ItemThree item_three = go.GetComponent<ItemThree>();
                if (item_three != null)
                {
                    item_three.rBossData(info);
                }
                break;
            case 3:
                ItemFour item_four = go.GetComponent<ItemFour>();
                if (item_four != null)
                {
                    item_four.rBossData(info);
                }
                break;
            case 4:
                ItemFive item_five = go.GetComponent<ItemFive>();
                if (item_five != null)
                {
                    item_five.rBossData(info);
                }
                break;
            case 5:
                ItemSix item_six = go.GetComponent<ItemSix>();
                if (item_six != null)
                {
                    item_six.rBossData(info);
                }
                break;
        }
    }
    public void rMemberList(System.Collections.Hashtable ht)
    {
       
    }
    /// <summary>
    /// Clears InfoVO.AllList and the ItemFour red-dot flag, and removes the mediator before freeing
    /// the UI, so later notifications no longer reach this window. All six dots share one atlas, so
    /// its texture is unloaded once, through dot 0. The loop assumes the six dots InitUI created.
    /// </summary>
    public override void destroy()
    {
        InfoVO.Instance.AllList = null;
        AppFacade.getInstance().RemoveMediator(BossMediator.NAME);
        ItemFour.is_redpoint = false;
        if (point_list.Count > 0)
            Resources.UnloadAsset(point_list[0].atlas.texture);
        if (point_list!=null)
        {
            for(int i=0; i<6; i++)
            {
                point_list[i].Clean();
            }
        }
        if (point != null)
            point.Clean();

        LoadManager.getInstance().removeResource(UrlManager.ModelPath("BossSystem", "uiatlas"));
        base.destroy();
    }

    /// <summary>
    /// While the newbie guide is running, highlights the tab at index 3 after a 0.01 delay.
    /// </summary>
    private void checkNewBie()
    {
        if (NewBieUtil.IsGuiding())
        {
            NewBieVo vo = GetNewBieVoByIndex(3);
            NewBieUtil.ShowGuiding(vo, 0.01f);
        }
    }

    /// <summary>
    /// Rectangle around the tab at index, scaled by Popup.Scale. Width and height come from the
    /// tab's normal size, x steps by tabWidth + tabGap per tab starting at -423, and y stays at
    /// 253. For index 3, x = -423 + 3 * 146 = 15 before scaling.
    /// </summary>
    private NewBieVo GetNewBieVoByIndex(int index)
    {
        NewBieVo vo = new NewBieVo()
        {
            shapeType = 1,
            w = (int)(tabbed.tabNormalWidth * Popup.Scale),
            h = (int)(tabbed.tabNormalHeight * Popup.Scale),
            x = (int)((-423 + index * (tabbed.tabWidth + tabbed.tabGap))* Popup.Scale),
            y = (int)(253f * Popup.Scale)
        };
        return vo;
    }

    /// <summary>
    /// Finds the selected panel's component by type name, so the names must match the tab types in
    /// order. Each type must derive from BossBasePanel; otherwise the as-cast gives null and the
    /// call throws.
    /// </summary>
    public void showBossModel()
    {
        string[] panels = { "ItemOne", "ItemTwo", "ItemThree", "ItemFour", "ItemFive", "ItemSix" };
        GameObject selected = tabbed.getPanelByIndex(tabbed.selectedIndex);
        (selected.GetComponent(panels[tabbed.selectedIndex]) as BossBasePanel).showBossModel();
    }
}
