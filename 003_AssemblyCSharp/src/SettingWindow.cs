/*
 * Settings window with a column of tab buttons, each showing one of five panels, plus optional
 * platform user-centre and log-out buttons. OnStart registers a SettingMediator and builds a
 * scroll container; tabs and panels are created only in onContainerComplete, so the methods that
 * forward data check tabPanel for null. The static tabIndex picks the visible panel: it becomes 2
 * (Announcement) when announcements are flagged open, and destroy resets it to 0 and clears that
 * flag. Tab buttons are named with their index, which OnAllClick parses to swap panels.
 */
using System;

using UnityEngine;
using AssemblyCSharp;

public class SettingWindow: Window
{
    /// <summary>
    /// Order is fixed by the code: index 0 receives performance settings, and index 2 is treated as
    /// the Announcement panel by initUI, rGetAnnouncement and rGetReward.
    /// </summary>
    private Type[] tabPannelType = new Type[]
    {
        typeof(PerformancePanel),
        typeof(Helper),
        typeof(Announcement),
        typeof(HookPanel),
        typeof(CustomServiceWin),
    };

    private CustomInlayButton[] tab;
    private BasePanel[] tabPanel;

    private UISprite Bg;
    private ScrollContainer btnContainer;

    /// <summary>
    /// Static, so the chosen tab lasts until destroy resets it to 0.
    /// </summary>
    public static int tabIndex = 0;

    protected override void OnStart()
    {
        z = -450;
        setSize(974, 535);
        AppFacade.getInstance().RegisterMediator(new SettingMediator(this));
        setParentDepth(100);
        initUI();
    }

    protected void initUI()
    {
        if (SettingData.getInstance().VoData.IsOpenAnnouncement)
            tabIndex = 2;

        btnContainer = UICreate.createScrollContainer(gameObject);

        btnContainer.setSize(130, 458);
        btnContainer.setLocation(0f, -5f, 0);
        btnContainer.dragable = false;
        btnContainer.depth = 110;
        btnContainer.onComplete = onContainerComplete;
        Bg = UICreate.createUISprite(gameObject, "defaultBaseboard2", 500f, -328f, null, null, 0);
        Bg.SetDimensions(940, 485);
        Bg.depth = 0;
        Bg.name = "PerformanceBg";
        Bg.transform.parent = GetBgPanelTrans();
        Bg.transform.localPosition = new Vector3(500f, -328f, 0f);
    }

    private void onContainerComplete(GameObject go)
    {
        btnContainer.content.baseClipRegion = new Vector4(101f, -321f, 130f, 458f);
        // Five panel tabs plus one for each platform flag, e.g. both flags give 7 tabs, where tabs
        // 5 and 6 get no panel.
        int len = tabPannelType.Length;

        if (SDKInterface.IsNeedShowCenter)
            len++;
        if (SDKInterface.IsNeedLoginOut)
            len++;

        tab = new CustomInlayButton[len];
        tabPanel = new BasePanel[len];
        int depth = getParentDepth() + 1;

        for (int i = 0; i < len; ++i)
        {
            // Tabs are stacked 73 units apart from y -125, e.g. i = 3 sits at -344; the name is
            // the index that OnAllClick parses.
            tab[i] = UICreate.createCustomInlayButton(btnContainer.content.gameObject, i.ToString(), "button", "button_click", "", 100, -125 - 73 * i, OnAllClick, "setting");
            // Text keys run from 107140 upward by index; the extra platform tabs are relabelled
            // after the loop.
            tab[i].setText(LanUtil.getValue(107140 + i), true);
            tab[i].setSize(125, 60);
            tab[i].setTextlabelColor(Color.white);
            tab[i].setTextlabelPosition(Vector3.zero);
            tab[i].setDepth(2);
            tab[i].gameObject.AddComponent<UIDragPanelContents>();

            if(i < tabPannelType.Length){
                GameObject obj = UICreate.createGameObject(content, 0f, 0f, 0f);
                tabPanel[i] = obj.AddComponent(tabPannelType[i]) as BasePanel;
                tabPanel[i].depth = depth;
                // Every panel is created, but only the one at tabIndex stays active.
                if (tabIndex != i)
                    tabPanel[i].gameObject.SetActive(false);
            }
        }
        // With both flags the user-centre tab is second to last and log-out is last; with only the
        // user-centre flag it takes the last slot.
        if(SDKInterface.IsNeedShowCenter && SDKInterface.IsNeedLoginOut){
            tab[len-2].setText(LanUtil.getValue(107149), true);
            tab[len-2].name = "Usercenter";
        }else if(SDKInterface.IsNeedShowCenter){
            tab[len-1].setText(LanUtil.getValue(107149), true);
            tab[len-1].name = "Usercenter";
        }
        if(SDKInterface.IsNeedLoginOut){
            tab[len-1].setText(LanUtil.getValue(107150), true);
            tab[len-1].name = "Loginout";
        }
    }

    protected override void OnLaterStart()
    {
        base.OnLaterStart();

        updateReaderQ(3420);
    }

    private void OnAllClick(GameObject go)
    {
        // Named platform tabs are handled first, so int.Parse is only reached for tabs named with
        // their index.
        if(SDKInterface.IsNeedShowCenter && go.name == "Usercenter"){
            SDKInterface.ShowCenter();
            return;
        }
        if (SDKInterface.IsNeedLoginOut && go.name == "Loginout") {
            PopupUtil.z = 15;
            SDKInterface.LoginOut();
        } else {
            int index = int.Parse(go.name);
            // Clicking the tab already shown does nothing.
            if (index == tabIndex)
                return;
            tabPanel[tabIndex].gameObject.SetActive(false);
            tabIndex = index;
            tabPanel[tabIndex].gameObject.SetActive(true);
        }
    }
	
	
    public void GetPerformaceSet()
    {
        if (tabPanel != null && tabPanel[0] != null)
            tabPanel[0].setData(SettingData.getInstance().VoData);
    }

    public override void destroy()
    {
        // Reset so the next window opens on the first tab unless announcements are flagged again.
        tabIndex = 0;
        if (tab != null)
        {
            for (int i = 0; i < tab.Length; i++)
            {
				tab[i].dispose();                
				tab[i] = null;

				if(tabPanel[i] != null)
                {
                    tabPanel[i].dispose();
                    tabPanel[i] = null;
                }

            }
            tab = null;
            tabPanel = null;
            Bg = null;
        }
        // Cleared so a later opening does not jump to the Announcement tab again.
        SettingData.getInstance().VoData.IsOpenAnnouncement = false;
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("setting", "uiatlas"));
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("achievement", "uiatlas"));
        LoadManager.UnloadUnusedAssets();

        AppFacade.getInstance().RemoveMediator("SettingMediator");
        base.destroy();
    }

    /// <summary>
    /// Forwards the announcement reply to the Announcement panel at index 2, once the tabs exist.
    /// </summary>
    internal void rGetAnnouncement(object body)
    {
        if (tabPanel != null && tabPanel[2] != null)
            tabPanel[2].setData(body);
    }

    public void rGetReward()
    {
        if (tabPanel != null && tabPanel[2] != null)
        {
            (tabPanel[2] as Announcement).setButtonState();
        }
    }
}
