/*
 * Shows the wing screen as six tabbed wing panels over a ButtonList, and registers a WingMediator
 * on start that destroy removes again. The static WingVO.wingInfoList drives everything: SetData
 * fills the selected tab's panel, rLvlUpWing writes a server-sent WingInfo back into that list
 * before refreshing, and rChangeWing forwards a wing change to the shown panel. Every SetData and
 * rLvlUpWing also recomputes which tab titles are gray and whether the next wing can be activated.
 * When it can, a highlight effect is loaded asynchronously and placed over that wing's tab title.
 * The static isFirst flag lets only the first SetData after OnStart jump to the player's current
 * wing.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class WingWindow : Window
{
    private UISprite leftBg;
    public TabbedPane wingTab;

    /// <summary>
    /// X positions of the six tab titles in content's local space. loadEffectComplete indexes this
    /// by wingInfoList.Count, so with 2 owned wings the effect sits at titlePos[2] = 367, over the
    /// third tab.
    /// </summary>
    private float[] titlePos = new float[6] { 99, 232, 367, 502, 635, 768 };
    private WingMediator mediator;
    /// <summary>
    /// Rebuilt from scratch on every SetTitleBtnGray call; true means the tab at that index is
    /// drawn gray.
    /// </summary>
    private List<bool> titleGrayList;
    /// <summary>
    /// Static, so it is shared by every window instance. OnStart sets it back to true.
    /// </summary>
    public static bool isFirst;//是否第一次进入神翼 第一次为多个按钮高亮中的最大的那个

    /// <summary>
    /// Config object of the wing after the last owned one, or null when the config has no such
    /// entry.
    /// </summary>
    private Dictionary<string, object> nextConfig;
    /// <summary>
    /// The instantiated highlight effect, or null when none is shown. Every path that removes it
    /// destroys the GameObject and resets this to null.
    /// </summary>
    private GameObject selectEffect;

    protected override void OnStart()
    {
        titleGrayList = new List<bool>();
        // The mediator gets this window and is registered before the UI exists. destroy later
        // removes it by MediatorName.
        mediator = new WingMediator(this);
        AppFacade.getInstance().RegisterMediator(mediator);
        isFirst = true;
        nextConfig = new Dictionary<string, object>();
        InitUI();
    }

    private void InitUI()
    {
        GameObject list = new GameObject("ButtonList");
        ButtonList buttonList = list.AddComponent<ButtonList>();
        list.layer = content.layer;
        list.transform.parent = content.transform;
        buttonList.gameObject.transform.localPosition = new Vector3(-146, -54);
        buttonList.setType(6, "wingWindow");
        // Size is set after the ButtonList is parented, and before the tabbed pane is created and
        // placed.
        setSize(974, 535);
        base.gameObject.name = "wingWindow";
        wingTab = UICreate.createTabbedPane(base.gameObject);
        wingTab.setLocation(39, -107);
        wingTab.setSize(937, 422);
        // Panels are not disposed by the pane; destroy calls dispose on each of the six panels
        // itself.
        wingTab.needDispose = false;
        // This append order fixes tab indices 0 to 5. The switch statements and the wingId - 1
        // slot in rLvlUpWing depend on it.
        wingTab.appendTab<HuanYaoWingPanel>();
        wingTab.appendTab<QingLingWingPanel>();
        wingTab.appendTab<BaiShouWingPanel>();
        wingTab.appendTab<XuanJiaWingPanel>();
        wingTab.appendTab<YanMoWingPanel>();
        wingTab.appendTab<ShengShenWingPanel>();
        wingTab.setBgVisible(true);
    }

    /// <summary>
    /// 设置神翼界面数据
    /// </summary>
	internal void SetData()
    {
        // Only while isFirst is set, the current wing's tab is selected, e.g. currentWingId 3
        // selects tab 2. Later calls keep whatever tab the user chose.
        if (WingVO.currentWingId > 0 && isFirst)
            wingTab.selectedIndex = WingVO.currentWingId - 1;
        int index = wingTab.selectedIndex;
        // An out-of-range selection falls back to the first tab.
        if (index > wingTab.titleList.Count - 1) index = 0;
        GameObject tmp = wingTab.getPanelByIndex(index);
        // Used when wingInfoList has no entry at this tab's index, i.e. the wing is not owned yet.
        // It has level 0, progress 0 and its id read from config key "wingId.<index>", e.g.
        // "wingId.2".
        WingInfo defaultWingInfo = new WingInfo();
        defaultWingInfo.wingLvl = 0;
        defaultWingInfo.wingProcess = 0;
        defaultWingInfo.wingId = JsonUtil.getInt(WingConfig.getConfig(), "wingId." + index);
        
        // SetNextCanActiveEffect also clears isFirst, but only when at least one wing is owned.
        SetTitleBtnGray();
        SetNextCanActiveEffect();
        switch (index)
        {
            case 0:
                HuanYaoWingPanel hyPanel = tmp.GetComponent<HuanYaoWingPanel>();
                if (hyPanel != null)
                {
                    // A list entry's position equals its tab index, so wings are treated as owned
                    // in tab order.
                    if (WingVO.wingInfoList.Count > index)
                        hyPanel.SetData(WingVO.wingInfoList[index]);
                    else
                        hyPanel.SetData(defaultWingInfo);
                }
                break;
            case 1:
                QingLingWingPanel qlPanel = tmp.GetComponent<QingLingWingPanel>();
                if (qlPanel != null)
                {
                    if (WingVO.wingInfoList.Count > index)
                        qlPanel.SetData(WingVO.wingInfoList[index]);
                    else
                        qlPanel.SetData(defaultWingInfo);
                }
                break;
            case 2:
                BaiShouWingPanel bsPanel = tmp.GetComponent<BaiShouWingPanel>();
                if (bsPanel != null)
                {
                    if (WingVO.wingInfoList.Count > index)
                        bsPanel.SetData(WingVO.wingInfoList[index]);
                    else
                        bsPanel.SetData(defaultWingInfo);
                }
                break;
            case 3:
                XuanJiaWingPanel xjPanel = tmp.GetComponent<XuanJiaWingPanel>();
                if (xjPanel != null)
                {
                    if (WingVO.wingInfoList.Count > index)
                        xjPanel.SetData(WingVO.wingInfoList[index]);
                    else
                        xjPanel.SetData(defaultWingInfo);
                }
                break;
            case 4:
                YanMoWingPanel ymPanel = tmp.GetComponent<YanMoWingPanel>();
                if (ymPanel != null)
                {
                    if (WingVO.wingInfoList.Count > index)
                        ymPanel.SetData(WingVO.wingInfoList[index]);
                    else
                        ymPanel.SetData(defaultWingInfo);
                }
                break;
            case 5:
                ShengShenWingPanel ssPanel = tmp.GetComponent<ShengShenWingPanel>();
                if (ssPanel != null)
                {
                    if (WingVO.wingInfoList.Count > index)
                        ssPanel.SetData(WingVO.wingInfoList[index]);
                    else
                        ssPanel.SetData(defaultWingInfo);
                }
                break;
        }
    }

    /// <summary>
    /// 收到服务器的升级数据 刷新界面
    /// </summary>
    /// <param name="wingInfo"></param>
    internal void rLvlUpWing(WingInfo wingInfo)
    {
        // wingId is 1-based and its slot must already exist, e.g. wingId 3 overwrites index 2. An
        // upgrade of an unlisted wing would not add a slot.
        WingVO.wingInfoList[wingInfo.wingId - 1] = wingInfo;//更新本地数据

        // Only the currently selected tab is refreshed. Other tabs pick up the new data from
        // wingInfoList on a later SetData.
        int index = wingTab.selectedIndex;
        GameObject tmp = wingTab.getPanelByIndex(index);

        SetTitleBtnGray(); //点击升级后更新TabBtn灰色状态
        SetNextCanActiveEffect();

        switch (index)
        {
            case 0:
                HuanYaoWingPanel hyPanel = tmp.GetComponent<HuanYaoWingPanel>();
                // The shown panel is updated only when it displays the upgraded wing; data is read
                // without a null check.
                if (hyPanel != null && hyPanel.data.wingId == wingInfo.wingId)
                    hyPanel.SetData(wingInfo);
                break;
            case 1:
                QingLingWingPanel qlPanel = tmp.GetComponent<QingLingWingPanel>();
                if (qlPanel != null && qlPanel.data.wingId == wingInfo.wingId)
                    qlPanel.SetData(wingInfo);
                break;
            case 2:
                BaiShouWingPanel bsPanel = tmp.GetComponent<BaiShouWingPanel>();
                if (bsPanel != null && bsPanel.data.wingId == wingInfo.wingId)
                    bsPanel.SetData(wingInfo);
                break;
            case 3:
                XuanJiaWingPanel xjPanel = tmp.GetComponent<XuanJiaWingPanel>();
                if (xjPanel != null && xjPanel.data.wingId == wingInfo.wingId)
                    xjPanel.SetData(wingInfo);
                break;
            case 4:
                YanMoWingPanel ymPanel = tmp.GetComponent<YanMoWingPanel>();
                if (ymPanel != null && ymPanel.data.wingId == wingInfo.wingId)
                    ymPanel.SetData(wingInfo);
                break;
            case 5:
                ShengShenWingPanel ssPanel = tmp.GetComponent<ShengShenWingPanel>();
                if (ssPanel != null && ssPanel.data.wingId == wingInfo.wingId)
                    ssPanel.SetData(wingInfo);
                break;
        }
    }

    private void SetTitleBtnGray()
    {
        titleGrayList = new List<bool>();
        // A tab is gray when it has no list entry or its level is 0 or less. With six titles and
        // levels [5, 0], the result is [false, true, true, true, true, true].
        for (int i = 0, len = wingTab.titleList.Count; i < len; i++)
        {
            if (i <= WingVO.wingInfoList.Count - 1)
                titleGrayList.Add(WingVO.wingInfoList[i].wingLvl <= 0);
            else
                titleGrayList.Add(true);
        }
        wingTab.SetTabBtnGray(titleGrayList);
    }

    /// <summary>
    /// 切换当前展开的神翼后刷新
    /// </summary>
    internal void rChangeWing()
    {
        // Unlike SetData, no range check or data lookup here; the selected panel refreshes itself.
        int index = wingTab.selectedIndex;
        GameObject tmp = wingTab.getPanelByIndex(index);
        switch (index)
        {
            case 0:
                HuanYaoWingPanel hyPanel = tmp.GetComponent<HuanYaoWingPanel>();
                if (hyPanel != null) hyPanel.rChangeWing(); break;
            case 1:
                QingLingWingPanel qlPanel = tmp.GetComponent<QingLingWingPanel>();
                if (qlPanel != null) qlPanel.rChangeWing(); break;
            case 2:
                BaiShouWingPanel bsPanel = tmp.GetComponent<BaiShouWingPanel>();
                if (bsPanel != null) bsPanel.rChangeWing(); break;
            case 3:
                XuanJiaWingPanel xjPanel = tmp.GetComponent<XuanJiaWingPanel>();
                if (xjPanel != null) xjPanel.rChangeWing(); break;
            case 4:
                YanMoWingPanel ymPanel = tmp.GetComponent<YanMoWingPanel>();
                if (ymPanel != null) ymPanel.rChangeWing(); break;
            case 5:
                ShengShenWingPanel ssPanel = tmp.GetComponent<ShengShenWingPanel>();
                if (ssPanel != null) ssPanel.rChangeWing(); break;
        }
    }

    //判断下一阶能否激活 能的话显示按钮图片上的特效
    private void SetNextCanActiveEffect()
    {
        // The last list entry is taken as the highest owned wing.
        int nowWing = WingVO.wingInfoList.Count;
        if (nowWing > 0)
        {
            // Next wing's config key is the last wingId plus one as a string, e.g. last wingId 2
            // gives "3".
            nextConfig = JsonUtil.getMiniObject(WingConfig.getConfig(), (WingVO.wingInfoList[nowWing - 1].wingId + 1).ToString()) as Dictionary<string, object>;
            if (nextConfig != null)
            {
                List<object> activeLvls = JsonUtil.getMiniObject(nextConfig, "active_wing_level") as List<object>;
                // All three conditions must hold to show the effect. The last wing's level must
                // reach entry "1" of the next wing's active_wing_level. The list must not be
                // longer than that wing's id. Fewer wings must be owned than the tab list holds.
                if (WingVO.wingInfoList[nowWing - 1].wingLvl >= JsonUtil.getInt(activeLvls, "1") && WingVO.wingInfoList.Count <= WingVO.wingInfoList[nowWing - 1].wingId && nowWing < wingTab.list.Count)
                {
                    // A new load starts only if no effect is shown yet. loadEffectComplete creates
                    // the effect when the bundle arrives.
                    if (selectEffect == null)
                        LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_zhanbu_select", "effects"),
                            new LoadRequest.DownCompleteDelegate(this.loadEffectComplete), null, null, null, 2);
                }
                else
                {
                    // When the next wing cannot be activated yet, or has no config, any existing
                    // highlight is removed.
                    if (selectEffect != null)
                    {
                        GameObject.Destroy(selectEffect.gameObject);
                        selectEffect = null;
                    }
                }
            }
            else
            {
                if (selectEffect != null)
                {
                    GameObject.Destroy(selectEffect.gameObject);
                    selectEffect = null;
                }
            }
            // With an empty list the flag stays set, so a later SetData can still jump to the
            // current wing.
            isFirst = false;
        }
    }

    /// <summary>
    /// 加载选中特效
    /// </summary>
    /// <param name="param"></param>
    private void loadEffectComplete(LoadParam param)
    {
        // Clears any existing effect before instantiating, so at most one highlight exists even if
        // two loads complete.
        if (selectEffect != null)
        {
            GameObject.Destroy(selectEffect.gameObject);
            selectEffect = null;
        }
        selectEffect = UnityEngine.Object.Instantiate(param.assetbundle.Load("GUI_zhanbu_select", typeof(GameObject))) as GameObject;
        selectEffect.transform.parent = content.transform;
        // Y scale is squashed to 0.4 so the effect fits the tab title strip.
        selectEffect.transform.localScale = new Vector3(1f, 0.4f);
        selectEffect.name = "selectEffect";
        // x comes from the tab after the last owned wing. z = -1 places it in front of the
        // content.
        selectEffect.transform.localPosition = new Vector3(titlePos[WingVO.wingInfoList.Count], -75, -1);
        EffectUitl.resetShader(selectEffect.transform);
        // Once the effect is instantiated, the loaded resource for this url is released.
        LoadManager.getInstance().removeResource(param.url);
    }

    public override void destroy()
    {
        // Base teardown runs first. The panels, the effect and the mediator are cleaned up
        // afterwards.
        base.destroy();
        // Each tab's panel is disposed only if it exists and carries the expected panel component.
        if (wingTab.getPanelByIndex(0) != null && wingTab.getPanelByIndex(0).GetComponent<HuanYaoWingPanel>() != null) wingTab.getPanelByIndex(0).GetComponent<HuanYaoWingPanel>().dispose();
        if (wingTab.getPanelByIndex(1) != null && wingTab.getPanelByIndex(1).GetComponent<QingLingWingPanel>() != null) wingTab.getPanelByIndex(1).GetComponent<QingLingWingPanel>().dispose();
        if (wingTab.getPanelByIndex(2) != null && wingTab.getPanelByIndex(2).GetComponent<BaiShouWingPanel>() != null) wingTab.getPanelByIndex(2).GetComponent<BaiShouWingPanel>().dispose();
        if (wingTab.getPanelByIndex(3) != null && wingTab.getPanelByIndex(3).GetComponent<XuanJiaWingPanel>() != null) wingTab.getPanelByIndex(3).GetComponent<XuanJiaWingPanel>().dispose();
        if (wingTab.getPanelByIndex(4) != null && wingTab.getPanelByIndex(4).GetComponent<YanMoWingPanel>() != null) wingTab.getPanelByIndex(4).GetComponent<YanMoWingPanel>().dispose();
        if (wingTab.getPanelByIndex(5) != null && wingTab.getPanelByIndex(5).GetComponent<ShengShenWingPanel>() != null) wingTab.getPanelByIndex(5).GetComponent<ShengShenWingPanel>().dispose();

        if (selectEffect != null)
        {
            GameObject.Destroy(selectEffect.gameObject);
            selectEffect = null;
        }
        // Unregistering stops the mediator from reaching this window after it is gone.
        AppFacade.getInstance().RemoveMediator(mediator.MediatorName);
    }
}
