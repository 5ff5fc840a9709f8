/*
 * Daily task window: a horizontal drag list of task cells under a row of tabs keyed "101" to
 * "104", where the last two digits pick the task type shown. On start it builds the UI, registers
 * its mediator and requests task info. SetListData then fills the list for curType and flags the
 * tabs whose type has a reward. JumpToOtherWindow closes this window and routes to another module
 * by id, often behind a function-open or level check. The two position helpers either teleport VIP
 * players or auto-route other players to an NPC.
 */
using AssemblyCSharp;
using UnityEngine;

public class DailyTaskWindow : Window
{
    private DragList dragList;
    private ButtonList buttonList;
    private int curType = 1;
    private UISprite bg;

    protected override void OnStart()
    {
        eo.depth = -2;
        InitUI();
        // The mediator is registered before the request goes out, so it is already in place for
        // whatever notification answers SGetDailyTaskInfo.
        AppFacade.getInstance().RegisterMediator(new DailyTaskMediator(this));
        AppFacade.getInstance().SendNotification("SGetDailyTaskInfo");
    }

    private void InitUI()
    {
        setSize(974, 535);
        // The list is horizontal, hides its scroll bar and is drawn one depth above the parent
        // window.
        dragList = new DragList(base.gameObject, new Vector4(2f, -178f, 956f, 468f), DragList.Horizontal, "dragList");
        dragList.setLocation(500, -150, -1);
        dragList.setCell<DailyTaskListCell>(130, 915, 1, 1, 2f, 0);
        dragList.setBarVisible(false);
        dragList.depth = getParentDepth() + 1;

        // The window starts on the first type with a reward: getAwardIndex 103 gives curType 3,
        // and the same key selects the matching tab below.
        curType = getAwardIndex() % 100;
        buttonList = UICreate.create<ButtonList>(content, -132f, -75f, 0f);
        buttonList.setType(2, getAwardIndex().ToString());
        buttonList.setSelected();

        // The board goes into imageContain at depth -1, under the list.
        bg = UICreate.createUISprite(imageContain, "defaultBaseboard2", 500f, -325f, null, null, 0);
        bg.SetDimensions(940, 488);
        bg.depth = -1;

        DailyTaskUtil.GetInstance();
    }
    public int getAwardIndex()
    {
        for (int i = 1; i < 5; i++)
        {
            if (DailyTaskUtil.GetInstance().isHasReward(i))
                return 100 + i;
        }
        return 101;
    }
    /// <summary>
    /// The type is a tab key such as "102": it selects that tab, sets curType to 102 % 100 = 2 and
    /// rebuilds the list. int.Parse throws on a non-numeric key.
    /// </summary>
    public void setType(string type)
    {
        buttonList.setType(2, type);
        buttonList.setSelected();
        curType = int.Parse(type) % 100;
        SetListData();
    }

    public override void destroy()
    {
        // Unregisters the mediator by name and unloads the dailyTask atlas before the base
        // teardown.
        AppFacade.getInstance().RemoveMediator("DailyTaskMediator");
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("dailyTask", "uiatlas"));
        base.destroy();
    }

    public void JumpToOtherWindow(int id)
    {
        // The window is destroyed before any routing, so an id that fails its check, or an id with
        // no case, just closes the window; id 1 does nothing more.
        this.destroy();
        switch (id)
        {
            case 1:
                break;
            case 2:
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("vip"));
                break;
            case 3:
                if (MainWinUtil.IsOpenedFunction("equipintensify"))
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("equipintensify"));
                break;
            case 4: //装备升级
                if (MainWinUtil.IsOpenedFunction("EquipResolve"))
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("EquipResolve"));
                break;
            case 5: //装备洗炼
                if (MainWinUtil.IsOpenedFunction("equipwash"))
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("equipwash"));
                break;
            case 6: //宠物培养
                if (MainWinUtil.IsOpenedFunction("PetGrowUp"))
                {
                    // Cases 6 to 8 set the same pack flag and differ only in the function checked
                    // and in PetPanelIndex 1, 2 or 3, which is set before cutePet opens.
                    PackUtil.isPackUse = true;
                    PackUtil.PetPanelIndex = 1;
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("cutePet"));
                }
                break;
            case 7: //宠物铸魂
                if (MainWinUtil.IsOpenedFunction("PetForgeSoul"))
                {
                    PackUtil.isPackUse = true;
                    PackUtil.PetPanelIndex = 2;
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("cutePet"));
                }
                break;
            case 8: //宠物融合
                if (MainWinUtil.IsOpenedFunction("PetFuse"))
                {
                    PackUtil.isPackUse = true;
                    PackUtil.PetPanelIndex = 3;
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("cutePet"));
                }
                break;
            case 9://培养坐骑
                if (MainWinUtil.IsOpenedFunction("mount"))
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("mount"));
                break;
            case 10://藏宝阁
                if (MainWinUtil.IsOpenedFunction("Treasure"))
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("Treasure"));
                break;
            case 11://商城
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("Mall"));
                break;
            case 12://地区
                if (MainWinUtil.IsOpenedFunction("area"))
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("area"));
                break;
            case 13://炎熄祭祀
            case 14://飞升祭祀
                // Ids 13 and 14 share one level-32 gate; below that level an alert is shown and
                // nothing opens.
                if (PlayerData.getInstance().data.lvl < 32)
                {
                    OperateAlert.getInstance().show(LanUtil.getValue(102130));
                    return;
                }
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("SacrificeWindow"));
                break;
            case 15://接取任务位置
                if (MainWinUtil.IsOpenedFunction("chooseTaskWindow"))
                    toChooseTaskPosition();
                break;
            case 16://查看任务位置
                if (MainWinUtil.IsOpenedFunction("loopTaskWindow"))
                    toLookTaskPosition();
                break;
            case 17://深海噬魂
                if (MainWinUtil.IsOpenedFunction("20400"))
                {
                    // The dungeon cases set the static SelectFuBenId before sending menuOpen for
                    // fuBenList.
                    FuBenListWindow.SelectFuBenId = 20400;
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fuBenList"));
                }
                break;
            case 18://黄泉试炼
                if (MainWinUtil.IsOpenedFunction("20500"))
                {
                    FuBenListWindow.SelectFuBenId = 20500;
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fuBenList"));
                }
                break;
            case 19:
                if (MainWinUtil.IsOpenedFunction("20500"))
                {
                    FuBenListWindow.SelectFuBenId = 20600;
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fuBenList"));
                }
                break;
            case 20://重生之塔
                if (MainWinUtil.IsOpenedFunction("20700"))
                {
                    FuBenListWindow.SelectFuBenId = 20700;
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fuBenList"));
                }
                break;
            case 21://英魂之刃
                if (MainWinUtil.IsOpenedFunction("20700"))
                {
                    FuBenListWindow.SelectFuBenId = 20800;
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fuBenList"));
                }
                break;
            case 22://过关斩将
                if (MainWinUtil.IsOpenedFunction("20100"))
                {
                    FuBenListWindow.SelectFuBenId = 20100;
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fuBenList"));
                }
                break;
            case 23://副本协力
                if (MainWinUtil.IsOpenedFunction("20200"))
                {
                    FuBenListWindow.SelectFuBenId = 20200;
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fuBenList"));
                }
                break;
            case 24://副本挑战
                if (MainWinUtil.IsOpenedFunction("fuBenZhanYao"))
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fuBenZhanYao"));
                break;
            case 25://炼妖塔
                // Activity cases gate on player level (30 here and for 26 and 27, 25 for 29, 30
                // and 35), then set ActivityWindow.activityId before opening the activity window.
                if (PlayerData.getInstance().data.lvl < 30)
                {
                    OperateAlert.getInstance().show(LanUtil.getValue(102125));
                    return;
                }
                ActivityWindow.activityId = 100000002;
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("activity"));
                break;
            case 26://扫景
                if (PlayerData.getInstance().data.lvl < 30)
                {
                    OperateAlert.getInstance().show(LanUtil.getValue(102136));
                    return;
                }
                ActivityWindow.activityId = 100000030;
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("activity"));
                break;
            case 27://踏火行者
                if (PlayerData.getInstance().data.lvl < 30)
                {
                    OperateAlert.getInstance().show(LanUtil.getValue(102137));
                    return;
                }
                ActivityWindow.activityId = 100000031;
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("activity"));
                break;
            case 28://仙盟
                // Unlike the other checks, this one has an else branch, so a locked faction
                // function shows an alert instead of doing nothing.
                if (MainWinUtil.IsOpenedFunction("faction", false))
                    FactionUtil.clickFactionIcon();
                else
                    OperateAlert.getInstance().show(LanUtil.getValue(102112));
                break;
            case 29:
                if (PlayerData.getInstance().data.lvl < 25)
                {
                    OperateAlert.getInstance().show(LanUtil.getValue(102123));
                    return;
                }
                ActivityWindow.activityId = 100000006;
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("activity"));
                break;
            case 30:
                if (PlayerData.getInstance().data.lvl < 25)
                {
                    OperateAlert.getInstance().show(LanUtil.getValue(102126));
                    return;
                }
                ActivityWindow.activityId = 100000004;
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("activity"));
                break;
            case 31://封天BOSS
                // The boss tab indexes do not follow case order: 31 gives 1, 32 gives 3, 33 gives
                // 2 and 34 gives 4.
                openBoss(1);
                break;
            case 32://封地BOSS
                openBoss(3);
                break;
            case 33://屠龙BOSS
                openBoss(2);
                break;
            case 34://天魔BOSS
                openBoss(4);
                break;
            case 35:
                if (PlayerData.getInstance().data.lvl < 25)
                {
                    OperateAlert.getInstance().show(LanUtil.getValue(102122));
                    return;
                }
                ActivityWindow.activityId = 100000005;
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("activity"));
                break;
        }
    }
    private void openBoss(int index)
    {
        // Sets the static BossMainWindow.currentSelect first, then sends menuOpen for that window.
        BossMainWindow.currentSelect = index;
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("BossMainWindow"));
    }
    internal void SetListData()
    {
        // Without voList the list is left as it is, but the tab reward tips below are still
        // refreshed.
        if (DailyTaskUtil.GetInstance().voList != null)
        {
            dragList.setListData(DailyTaskUtil.GetInstance().getList(curType));
            // Dragging is allowed only with more than three items, so 3 items stay fixed and 4 can
            // scroll. The scroll contents are then moved back to a fixed position and the clip
            // region is reset.
            dragList.dragable(dragList.getTileList.items.Count > 3);
            dragList.myDragScrollList.transform.localPosition = new UnityEngine.Vector3(1f, 1f, 0);
            dragList.updateClipRange(new Vector4(2f, -178f, 956f, 482f));
        }
        for (int i = 1; i < 5; i++)
        {
            // Tab keys 101 to 104 match the keys getAwardIndex returns, and each tab shows a tip
            // when its type has a reward.
            buttonList.GetTab((100 + i).ToString()).ShowTips(DailyTaskUtil.GetInstance().isHasReward(i));
        }
    }

    private void toLookTaskPosition()
    {
        // Both branches stop HookControl first. VIP players (vipType above 0) get a
        // special-position transfer in scene 10400 and the loop task window opens right away.
        // Other players get an auto route with an NPC_TALK action to thing 801040012.
        if (PlayerData.getInstance().data.vipType > 0)
        {
            HookControl.Instance.Stop();
            BaseVo vo = new BaseVo();
            vo.sceneId = 10400;
            vo.posX = 4000;
            vo.posY = 4175;
            AppFacade.getInstance().SendNotification("sTransferToSpecialPosition", vo);
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("loopTaskWindow"));
        }
        else
        {
            HookControl.Instance.Stop();
            AutoRouteVO rout = new AutoRouteVO();
            rout.action = RolePlayer.NPC_TALK;
            rout.thingId = 801040012;
            rout.sceneId = 10400;
            rout.absolute = new UnityEngine.Vector2(2170, 4890);
            WorldMapUtil.endPoint = rout;
            WorldMapUtil.moveTo(WorldMapUtil.endPoint);
        }
    }
    private void toChooseTaskPosition()
    {
        // Follows the same pattern as toLookTaskPosition with other coordinates, thing id and
        // window: a VIP transfer plus chooseTaskWindow, or a walking route.
        if (PlayerData.getInstance().data.vipType > 0)
        {
            HookControl.Instance.Stop();
            BaseVo vo = new BaseVo();
            vo.sceneId = 10400;
            vo.posX = 2630;
            vo.posY = 5235;
            AppFacade.getInstance().SendNotification("sTransferToSpecialPosition", vo);
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("chooseTaskWindow"));
        }
        else
        {
            HookControl.Instance.Stop();
            AutoRouteVO rout = new AutoRouteVO();
            rout.action = RolePlayer.NPC_TALK;
            rout.thingId = 801040022;
            rout.sceneId = 10400;
            rout.absolute = new UnityEngine.Vector2(1880, 5222);
            WorldMapUtil.endPoint = rout;
            WorldMapUtil.moveTo(WorldMapUtil.endPoint);
        }
    }
}
