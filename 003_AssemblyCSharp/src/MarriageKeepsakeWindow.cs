/*
 * Hosts a two-tab window with a keepsake panel and a memorial-day panel, plus a button list and a
 * pop-up couple menu. OnStart builds the tab pane and registers a mediator, which destroy removes
 * again. The r-prefixed methods take data and hand it to the matching panel. Panel references are
 * cached from the tab pane only when data arrives, so rWishInfo depends on an earlier lookup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Proto;
using AssemblyCSharp;

public class MarriageKeepsakeWindow : Window
{
	private MemorialDayPanel memoriadayPanel;

    private CoupleMenu menuPanel;

    public static MarriageKeepsakeWindow instance = null;

    public int depth;

    private MarriageKeepsakeMediator mediator = null;

    /// <summary>
    /// 按钮列表
    /// </summary>
    public ButtonList buttonList = null;

    /// <summary>
    /// 标签列表
    /// </summary>
    private TabbedPane tabbed = null;

    private MarriageKeepsakePanel marriagePanel = null;

    public int SelectIndex = 0;

    public MarriageKeepsakeWindow()
    {
        // Only the first window constructed becomes the static instance; ShowMenu reads its depth.
        if (MarriageKeepsakeWindow.instance == null) MarriageKeepsakeWindow.instance = this;
    }

    protected override void OnStart()
    {
        setSize(974, 535);
        StartCoroutine(InitUI());

        this.mediator = new MarriageKeepsakeMediator(this);
        AppFacade.getInstance().RegisterMediator(mediator);

        depth = this.getParentDepth() + 1;

        GameObject rulerpage = new UnityEngine.GameObject();
        this.buttonList = rulerpage.AddComponent<ButtonList>();
        rulerpage.name = "ButtonList";
        rulerpage.layer = this.content.layer;
        rulerpage.transform.parent = this.content.transform;
        this.buttonList.gameObject.transform.localPosition = new Vector3(-127, -7, 0);
        this.buttonList.setType(7, "marriage");
    }

    private IEnumerator InitUI()
    {
        //尝试着创建一下
        if (tabbed == null)
        {
            tabbed = UICreate.createTabbedPane(this.gameObject);
            tabbed.setLocation(42, -96);
            tabbed.setSize(937, 431);
            tabbed.setBgVisible(true);
            tabbed.needDispose = false;
            // Set before the tabs are appended, so the pane opens on the tab chosen through
            // SelectIndex (0 by default).
            tabbed.selectedIndex = SelectIndex;
            tabbed.appendTab<MarriageKeepsakePanel>();
            tabbed.appendTab<MemorialDayPanel>();
        }
        // The pane is built before this first yield, so it already exists when StartCoroutine
        // returns to OnStart.
        yield return 0;
    }

    public override void destroy()
    {
        if (marriagePanel != null)
        {
            marriagePanel.dispose();
            marriagePanel = null;
        }

        if (memoriadayPanel != null)
        {
            memoriadayPanel.dispose();
            memoriadayPanel = null;
        }

        // The mediator is removed by name, so this string has to match the name it registered
        // under.
        AppFacade.getInstance().RemoveMediator("MarriageKeepsakeMediator");
        base.destroy();
    }

    public void rJieYuanInfo(object msg)
    {
        // If tab 0 has no panel, the previously cached marriagePanel is used.
        if (tabbed.getPanelByIndex(0) != null) marriagePanel = tabbed.getPanelByIndex(0).GetComponent<MarriageKeepsakePanel>();
        marriagePanel.SetData(msg);
    }

    public void rMemoryInfo(Hashtable msg)
    {
        if (tabbed.getPanelByIndex(1) != null) memoriadayPanel = tabbed.getPanelByIndex(1).GetComponent<MemorialDayPanel>();
        tabbed.selectedIndex = 1;
        memoriadayPanel.setData(msg);
    }

    public void rWishInfo(Hashtable msg)
    {
        // Does no lookup itself and uses the panel cached by rMemoryInfo or GetPanels.
        memoriadayPanel.setData(msg);
    }

    public void ShowMenu(Hashtable data)
    {
        // Makes the position window-relative, with _Y measured downward from the top of the
        // screen.
        float _x = Input.mousePosition.x - content.transform.localPosition.x;
        float _Y = Screen.height - Input.mousePosition.y + content.transform.localPosition.y;
        // Snaps x to columns: below 330 gives 325, 330 up to 570 gives 330, 570 to 628 is kept,
        // and 629 or more gives 765. For example, 400 gives 330. For _Y, below 298 gives 130, and
        // anything else exceeds 240 and gives 225, so _Y always ends as 130 or 225.
        if (_x < 330) _x = 325;
        if (_x > 325 && _x < 570) _x = 330;
        if (_x >= 629) _x = 765;
        if (_Y < 298) _Y = 130;
        if (_Y > 240) _Y = 225;

        // Created once and reused; the location is set again below on every call.
        if (menuPanel == null)
        {
            GameObject go = new UnityEngine.GameObject();
            menuPanel = go.AddComponent<CoupleMenu>();
            go.transform.parent = gameObject.transform;
            menuPanel.setLocation(_x, -_Y - 10, 0);
            menuPanel.name = "CoupleMenu";
            menuPanel.transform.localScale = new Vector3(1, 1, 1);
            menuPanel.setDepth(instance.depth + 1);
        }

        menuPanel.setLocation(_x, -_Y - 10, 0);
        menuPanel.gameObject.SetActive(true);
        menuPanel.setData(data);
    }

    private void GetPanels()
    {
        if (tabbed == null) return;
        if (tabbed.getPanelByIndex(0) != null) marriagePanel = tabbed.getPanelByIndex(0).GetComponent<MarriageKeepsakePanel>();
        if (tabbed.getPanelByIndex(1) != null) memoriadayPanel = tabbed.getPanelByIndex(1).GetComponent<MemorialDayPanel>();
    }
}
