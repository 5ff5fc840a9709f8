/*
 * Builds a two-tab window holding the sworn panel and the sworn mission panel, then registers
 * SwornMediator. The mediator pushes server data into the panels through setSwornPanel and
 * setSwornMissionPanel. The starting tab comes from SwornUtil.openIndex, and the mission tab is
 * greyed shortly after start when the player is not sworn. destroy cleans both panels' atlas
 * backgrounds, resets openIndex and removes the mediator before the base teardown.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;

using UnityEngine;

public class SwornWindow : Window
{
    public TabbedPane tab;
    private UISprite tipsSprite;
    private bool isHasTips;
    private bool isCreateSwornUI = false;

    protected override void OnStart()
    {
        initUI();
        // initUI runs first, so tab is already built by the time the mediator can call back into
        // this window.
        AppFacade.getInstance().RegisterMediator(new SwornMediator(this));
    }

    private void initUI()
    {
        this.setSize(974, 535);
        tab = UICreate.createTabbedPane(content);
        tab.setLocation(40, -47);
        tab.setSize(937, 429);
        tab.appendTab<SwornPanel>();
        tab.appendTab<SwornMissionPanel>();
        tab.setBgVisible(true);
        tab.selectedIndex = SwornUtil.openIndex;//由队长进入则显示结拜界面(0),由队伍界面进入则显示任务界面(1)
        showTips();
        // Invoke looks the method up by name after 0.1 seconds, so renaming setTabBtnGray makes
        // the delayed call quietly do nothing.
        Invoke("setTabBtnGray", 0.1f);

        //==========================
        //========按钮创建==========
        GameObject buttonListGo = new GameObject();
        ButtonList buttonList = buttonListGo.AddComponent<ButtonList>();
        buttonListGo.name = "ButtonList";
        buttonListGo.layer = this.content.layer;
        buttonListGo.transform.parent = this.content.transform;
        buttonList.gameObject.transform.localPosition = new Vector3(-127, -7, 0);
        buttonList.setType(7, "Sworn");
        isCreateSwornUI = true;
    }

    private void setTabBtnGray()
    {
        // The list follows tab order: the sworn tab stays active and the mission tab is greyed.
        if (!SwornUtil.isSworned) tab.SetTabBtnGray(new List<bool> { false, true });
    }

    internal void setSwornPanel(Proto50101702 data)
    {
        GameObject go = tab.getPanelByIndex(0);
        SwornPanel panel = go.GetComponent<SwornPanel>();
        // GetComponent returns null when the panel lacks the component, and the data is then
        // dropped.
        if (panel != null)
        {
            panel.setData(data);
        }
    }

    internal void setSwornMissionPanel(Proto50101707 msg)
    {
        GameObject go = tab.getPanelByIndex(1);
        SwornMissionPanel panel = go.GetComponent<SwornMissionPanel>();
        if (panel != null)
        {
            panel.setData(msg);
        }
    }

    public override void destroy()
    {
        if (SwornChestPreview.instance != null) SwornChestPreview.getInstance().dispose();
        // Resets the tab choice so the next opening defaults to the sworn tab unless the proxy
        // sets 1 again.
        SwornUtil.openIndex = 0;
        // Each UIAtlasSimpleBg is cleaned before the list is cleared, and the same is done for the
        // mission panel below.
        List<UIAtlasSimpleBg> medalAtlas = tab.getPanelByIndex(0).GetComponent<SwornPanel>().cleanList;
        for (int i = 0; i < medalAtlas.Count; i++) medalAtlas[i].Clean();
        medalAtlas.Clear();

        //============= 清除单元格上的UIAtlasSimpleBg =============
        medalAtlas = tab.getPanelByIndex(1).GetComponent<SwornMissionPanel>().cleanList;
        for (int i = 0; i < medalAtlas.Count; i++) medalAtlas[i].Clean();
        medalAtlas.Clear();
        //========================================================

        LoadManager.getInstance().removeResource(UrlManager.ModelPath("sworn", "uiatlas"));
        // The name must match the name SwornMediator registers under, or the mediator stays
        // registered after the window is gone.
        AppFacade.getInstance().RemoveMediator("SwornMediator");

        base.destroy();
    }

    internal void returnSwornPanel()
    {
        tab.selectedIndex = 0;
        OperateAlert.getInstance().show(LanUtil.getValue(110704));
    }

    public void showTips()
    {
        // A non-zero status adds the sprite only when none exists yet. A zero status destroys the
        // sprite and nulls the field, so a later call can create it again.
        if (TipsIconVo.tipsStatue[1045] != 0)
        {
            if (tipsSprite == null)
            {
                isHasTips = true;
                tipsSprite = UICreate.createUISprite(content, "tipsIcon",
                    282f, -50, null, null, 0);
                tipsSprite.name = "tipsSprite";
                tipsSprite.depth = 3;
                tipsSprite.SetDimensions(15, 15);
            }

        }
        else
        {
            isHasTips = false;
            if (tipsSprite != null)
            {
                UnityEngine.Object.Destroy(tipsSprite.gameObject);
                tipsSprite = null;
            }
        }
    }
}
