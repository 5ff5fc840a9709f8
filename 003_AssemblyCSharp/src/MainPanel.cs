/*
 * Builds and runs the game's main HUD. The constructor sets the static Instance, registers a
 * MainWinMediaor, creates a "mainPanel" GameObject with its own UIPanel under the main UI root,
 * and then calls initUI. initUI places each sub-panel at an offset from the static anchor objects,
 * so those anchors must be assigned before the constructor runs. Most public methods pass a call
 * on to one of the sub-panels or to a singleton. The static isShowIconState and the
 * isShowFightinfo flag decide which show and hide requests take effect. Temporary labels count
 * down through TimeManager callbacks, and loaded effects are removed by a frame timer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;


//游戏主界面UI容器
public class MainPanel
    {

        /// <summary>
        /// Root object made in the constructor. Most sub-panels are built under it, and the loaded
        /// effects are attached to it; the mini map, tab icon, joystick and chat are parented
        /// elsewhere.
        /// </summary>
        private GameObject gameObject;//创建的窗口GameObject

        /// <summary>
        /// These static anchors are read by initUI for layout and are assigned outside this class,
        /// so all six must exist before a MainPanel is constructed.
        /// </summary>
        public static GameObject topLeft; /*左上角 */
        public static GameObject topRight; /*右上角 */
        public static GameObject topMiddle; /*中上角 */
        public static GameObject bottomLeft; /*左下角 */
        public static GameObject bottomRight; /*右下角 */
        public static GameObject bottomMiddle; /*中下角 */

        private TopRightPanel topRightPanel;
        public PlayerPanel playerPanel;
        public NpcHeadPanel npcPanel;
        private BossHeadPanel bossPanel;
        private SkillIconPanel skillPanel;
        public TaskAndTeamPanel taskAndTeamPanel;
        /// <summary>
        /// Created only by showOrHideFightingInfoPanel(true) and set back to null when that panel
        /// is hidden, so every user checks it for null.
        /// </summary>
        private FightingInfoPanel fightingInfoPanel;
        /// <summary>
        /// Exists only between showTWInfoPanel(true) and showTWInfoPanel(false).
        /// </summary>
        private TowardsWelkinInfoPanel TWInfoPanel;
        private MiniMapPanel miniMap;
        private TabThingIcon tabIcon; /*切换器图标 */
        private IconPanel iconPanel;
        private PingTips pingTips;

        private GameObject chatPrefabs;
        /// <summary>
        /// Chat object returned by ChatUtil.initChatPrefab; it is deactivated while the fighting
        /// info is shown.
        /// </summary>
        private GameObject chatGO;

        /// <summary>
        /// Kept so showJoystick can tween the joystick's GameObject.
        /// </summary>
        private GameObject joystick; /*摇杆 */

        /// <summary>
        /// Joystick position captured on the first hide; showJoystick treats an x of 0 as "not
        /// captured yet".
        /// </summary>
        private float joyPx = 0; /*x位置 */
        private float joyPy = 0; /*y位置 */
        private float joyPz = 0; /*z位置 */
        public BuffPanel buffPanel;

        //主界面显示和隐藏
        private bool isShowBottom = false;
        /// <summary>
        /// True between showFihgtingInfo and removeFihgtingInfo; while it is set, showNpcHead
        /// ignores targets that are not bosses.
        /// </summary>
        private bool isShowFightinfo = false;

        /// <summary>
        /// Each of these labels is created on demand under bottomMiddle and is destroyed and set to
        /// null when its countdown ends.
        /// </summary>
        private UILabel timeLabel;
        private UILabel voteLabel;
        private UILabel watchLabel;

        /// <summary>
        /// Value shown by timeLabelCountDown, which lowers it by one on each callback; it stays at
        /// -1 until TWTimeNotice sets it.
        /// </summary>
        private int leftTime = -1;
        /// <summary>
        /// Callbacks left before cantOpenLabel is removed; CantOpenActivity resets it to 5.
        /// </summary>
        private int disappearTime = 5;
        private int totalNum = 0;

        //公共实例对象
        public static MainPanel Instance;

        /// <summary>
        /// Current instance of the loaded effect; loading again destroys the earlier instance
        /// first.
        /// </summary>
        private GameObject wealthyFromSkyEffect;
        /// <summary>
        /// Value shown by VoteTimeCountDown, which lowers it by one on each callback.
        /// </summary>
        private int voteTime = 0;

        private UILabel cantOpenLabel;
        private GameObject deliveryEndEffect;
        /// <summary>
        /// Instance is assigned before the mediator is registered and before initUI runs, so it
        /// already points at this object while construction is still going on.
        /// </summary>
        public MainPanel()
        {
            var instance = new MainWinUtil();
            Instance = this;
            //主UI文件的处理类
            var medi = new MainWinMediaor(this);
            AppFacade.getInstance().RegisterMediator(medi);
            GameObject MainUIGo = DataUtils.getMainUIGo;
            //创建窗口GameObject对象
            gameObject = new GameObject();
            gameObject.name = "mainPanel";
            // Copying the main UI root's layer keeps the new panel on the same layer as the rest
            // of the UI it sits under.
            gameObject.layer = MainUIGo.layer;
            gameObject.transform.parent = MainUIGo.transform;
            gameObject.transform.localScale = new Vector3(1, 1, 1);
            gameObject.transform.localPosition = new Vector3(0, 0, 0);
            // Publishes the new root through DataUtils so code outside this class can reach it.
            DataUtils.getMainPanelGo = gameObject;
            //获取窗口使用的depth(全局计数器自然增加)
            MainWinUtil.mainUIDepth = 0;
            //添加UIPanel组件
            UIPanel panel = gameObject.AddComponent<UIPanel>();
            // The depth is taken right after the counter is reset to 0, so each construction
            // starts the depth sequence again.
            panel.depth = MainWinUtil.getMainPanelNextDepth();
            // initUI comes last because every sub-panel needs gameObject and the UIPanel to exist.
            initUI();
        }
        /// <summary>
        /// Read-only access to the top-right panel; UpdataWonderActivityIcon also goes through it.
        /// </summary>
        public TopRightPanel topRightP
        {
            get { return topRightPanel; }
        }
        //初始化主界面中的UI元素
        private void initUI()
        {
            //头像+血和蓝
            playerPanel = new PlayerPanel(gameObject);
            int px = (int)topLeft.transform.localPosition.x;
            int py = (int)topLeft.transform.localPosition.y;
            // Positions are cast to int. For example, an anchor at (-480, 320) puts the player
            // panel at (-491, 320, -10).
            playerPanel.setLocation(px-11, py, -10);

            //Npc头像+血
            npcPanel = new NpcHeadPanel(gameObject, null);
            int nx = (int)topLeft.transform.localPosition.x + 340;
            int ny = (int)topLeft.transform.localPosition.y;
            // Placed 340 units to the right of the player panel's anchor and hidden until
            // showNpcHead selects a target.
            npcPanel.setLocation(nx, ny, 0);
            npcPanel.setVisible(false);

            //boss头像 isBossFight
            bossPanel = new BossHeadPanel(gameObject);
            int bx = (int)topLeft.transform.localPosition.x + 528;
            int by = (int)topLeft.transform.localPosition.y - 60;
            // Placed 528 units right of and 60 units below the top-left anchor, and hidden until a
            // boss is targeted.
            bossPanel.setLocation(bx, by, 0);
            bossPanel.setVisible(false);

            // Uses the anchor's float coordinates directly, 10 units right of and 133 units below
            // the top-left anchor.
            pingTips = UICreate.create<PingTips>(gameObject, topLeft.transform.localPosition.x + 10, topLeft.transform.localPosition.y - 133, 0);

            //右下角的按钮
            skillPanel = new SkillIconPanel(gameObject);
            int skx = (int)bottomRight.transform.localPosition.x - 80;
            int sky = (int)bottomRight.transform.localPosition.y + 85;
            // Offset 80 units left of and 85 units above the bottom-right anchor.
            skillPanel.setLocation(skx, sky, 0);

            int mapX = (int)topRight.transform.localPosition.x;
            int mapY = (int)topRight.transform.localPosition.y;
            // Built under the main UI root instead of gameObject, offset (-74, -85) from the
            // top-right anchor.
            miniMap = UICreate.create<MiniMapPanel>(DataUtils.getMainUIGo, mapX - 74, mapY - 85, 0);

            topRightPanel = new TopRightPanel(gameObject);
            int topRPx = mapX - 160;
            int topRPy = mapY;
            // Placed 160 units left of the top-right anchor at the same height.
            topRightPanel.setLocation(topRPx, topRPy, 0);

            taskAndTeamPanel = new TaskAndTeamPanel(gameObject);
            int taX = (int)topLeft.transform.localPosition.x;
            // Uses py from the player panel, so the task and team panel sits 220 units below it.
            int taY = py - 220;
            taskAndTeamPanel.setLocation(taX - 3, taY, 0);

            // Placed at the bottom-right anchor's origin; tabIconClick passes clicks on to it.
            tabIcon = UICreate.create<TabThingIcon>(bottomRight, 0, 0, 0);
            buffPanel = new BuffPanel(this.gameObject);
            int bfX = (int)bottomMiddle.transform.localPosition.x - 100;
            int bfY = (int)bottomMiddle.transform.localPosition.y + 110;
            // Placed 100 units left of and 110 units above the bottom-middle anchor.
            buffPanel.setLocation(bfX, bfY, 0);

            Joystick joy = UICreate.create<Joystick>(bottomLeft, 0, 0, 0);
            // Any press on the joystick runs onPress.
            joy.onClick = this.onPress;
            joystick = joy.gameObject;

            chatGO = ChatUtil.initChatPrefab(topMiddle.transform);

            iconPanel = new IconPanel(gameObject);
            int x = 0;
            // Sets y to 160 units above the bottom edge in UI units. For example, a screen height
            // of 720 with a ratio of 1 gives -360 + 160 = -200.
            int y = (int)(-Screen.height / (2 * GlobalVar.scaleRatio)) + 160;
            iconPanel.setLocation(x, y, 0);
        }

        /// <summary>
        /// Creates the fighting info component only when it is absent and requested, and disposes
        /// it only when it exists and hiding is requested, so repeated calls with the same flag do
        /// nothing.
        /// </summary>
        private void showOrHideFightingInfoPanel(bool isShow)
        {
            if (fightingInfoPanel == null && isShow)
            {
                fightingInfoPanel = gameObject.AddComponent<FightingInfoPanel>();
                int mx = (int)topLeft.transform.localPosition.x + (int)(GlobalVar.fullScreenWidth - 960 + 85) / 2;
                int my = (int)topLeft.transform.localPosition.y;
                // The panel is placed at x = 0 in the root's space, at the top-left anchor's
                // height.
                fightingInfoPanel.setLocation(0, my, 0);
                fightingInfoPanel.setVisible(true);
            }

            if (!isShow && fightingInfoPanel != null)
            {
                fightingInfoPanel.setVisible(false);
                fightingInfoPanel.dispose();
                fightingInfoPanel = null;
            }
        }

        //切换器图标被点击时
        public void tabIconClick()
        {
            // Does nothing until initUI has created the tab icon.
            if (tabIcon != null)
            {
                tabIcon.changClick();
            }
        }

        //摇杆按下
        private void onPress(GameObject g, bool b)
        {
            // Pressing the joystick cancels a skill preparation that is running, calling stop with
            // both flags false.
            if (SkillPrepare.instance != null && SkillPrepare.instance.ProduceIsRunning()) SkillPrepare.instance.stop(false, false);
        }

        //升级VIP
        public void upgradeVipType()
        {
            // Raising the VIP level also refreshes the award panel in the top-right area.
            playerPanel.upgradeVIPType();
            topRightPanel.refreshAwardPanel();
        }

        //降级VIP
        public void changeVipType(int vipType)
        {
            playerPanel.changeVIPtype(vipType);
        }

        //月卡到期倒计时
        public void updateContract(int leftTick)
        {
            playerPanel.updateContract(leftTick);
        }

        //更新人物血量
        public void updatePlayerHp()
        {
            playerPanel.updatePlayerHp();
        }

        //更新人物蓝量
        internal void updatePlayerMp(int body)
        {
            playerPanel.updatePlayerMp(body);
        }

        //更新角色数据
        public void refreshRoleData()
        {
            playerPanel.refreshData();
            // Besides the head panel, the ExpProgress singleton is refreshed from the same role
            // data.
            ExpProgress.getInstance().updateData();
        }
        public void showExpPanel(int z)
        {
            ExpPanel.getInstance().callShow(z);
        }
        public void hideExpPanel()
        {
            ExpPanel.getInstance().hide();
        }

        //显示Npc头部
        public void showNpcHead(ThingData body)
        {
            // Inside an area the target head is never shown.
            if (FuBenUtil.isInArea) return;
            // body must be an AnData; for any other ThingData the `as` cast gives null and reading
            // boss throws.
            if ((body as AnData).boss != 0)
            {
                //Boss头部
                showBossHead(body);
            }
            else
            {
                if (isShowFightinfo)
                    return;
                hideBossHead();
                // A normal NPC is shown only when MainWinUtil.canSelected accepts it; otherwise
                // the panel keeps whatever state it had.
                if (MainWinUtil.canSelected(body))
                {
                    npcPanel.setVisible(true);
                    npcPanel.refreshData(body);
                }
            }
        }
        public void showBossHead(ThingData body)
        {
            // The boss and NPC heads share the same space, so showing one hides the other.
            npcPanel.setVisible(false);
            bossPanel.setVisible(true);
            bossPanel.refreshData(body);
            if (FuBenUtil.isShushan()) //蜀山刷boss
            {
                // If the Shushan info panel is open, it is updated now; otherwise the killer ID is
                // stored in a static field for later use.
                if (ShuShanInfoPanel.instance != null)
                    ShuShanInfoPanel.instance.updateBossKillerInfoByBossID(body.roleId);
                else
                    ShuShanInfoPanel.killerID = ShuShanUtil.GetKillerID(body.roleId);
            }
            if (FuBenUtil.isGongBoss())       //公会地宫Boss信息
            {

            }
        }

        /// <summary>
        /// Besides hiding the boss head, it clears the killer info on the Shushan and boss scene
        /// panels that are open by passing boss ID 0.
        /// </summary>
        public void hideBossHead()
        {
            if (bossPanel != null)
                bossPanel.setVisible(false);
            if (ShuShanInfoPanel.instance != null)
                ShuShanInfoPanel.instance.updateBossKillerInfoByBossID(0);
            if (BossInfoPanel.instance != null)
            {
            }
            if (BossScenePanel.instance != null)
                BossScenePanel.instance.updateBossKillerInfoByBossID(0);
        }

        public void hideNpcHead()
        {
            npcPanel.setVisible(false);
        }

        //头部菜单缩放
        public void showTopMenu(bool b)
        {
            if (topRightPanel != null)
                topRightPanel.showMenu(b);
        }

        public void showVip(bool show)
        {
            playerPanel.showVip(show);
        }

        /// <summary>
        /// The argument is passed straight to show, so the default of false hides the panel.
        /// </summary>
        public void hideTaskAndTeam(bool isShow = false)
        {
            taskAndTeamPanel.show(isShow);
        }

        //npc血量刷新
        public void updateNpcHp(AnData data)
        {
            // A boss's HP goes to the boss panel and hides the NPC head.
            if (data.boss != 0)
            {
                npcPanel.setVisible(false);
                bossPanel.setHpData(data.hp);
            }
            else
            {
                bossPanel.setVisible(false);

                // The NPC head is made visible only outside areas and outside fighting instance 0,
                // but its HP data is updated in every case.
                if (!FuBenUtil.isInArea && !FuBenUtil.isFightingFuBen(0))
                {
                    npcPanel.setVisible(true);
                }
                npcPanel.setHpData(data);
            }
        }


        //更新Boss技能栏
        public void showBossSkillBar(Proto.Proto80400213 s)
        {
            bossPanel.showSkillBar(s);
        }

        //更新活动图标
        public void updateActListIcon(object data)
        {
            topRightPanel.updateActitvityIcon(data);
        }

        public void updateWelfareIcon(object data)
        {
            // The award notices below are dropped when no AwardPanel instance exists.
            if (AwardPanel.instance != null)
                AwardPanel.instance.updateWelfareIcon(data);
        }
        public void onlineAwardNoti(object data)
        {
            if (AwardPanel.instance != null)
                AwardPanel.instance.onlineAwardNoti(data);
        }
        public void updateLoginGiftIcon(object data)
        {
            topRightPanel.updateLoginGift(data);
        }
        public void welfareNoti(object data)
        {
            if (AwardPanel.instance != null)
                AwardPanel.instance.welfareNoti(data);
        }

        public void hideTaskTishi(bool b)
        {
        }

        //main lv up
        public void lvlUp()
        {
            topRightPanel.lvlUp();
        }

        //隐藏主底部按钮
        public void hideDownIcon()
        {
            topRightPanel.hideDownIcon();
        }

        //没有任务
        public void onNoTask(int data)
        {
        }

        //任意区域战斗中
        public void rAreaBegin()
        {
            // The faction-fight countdown is pushed only while the fighting panel exists, is shown
            // and has data to read.
            if (fightingInfoPanel != null && fightingInfoPanel._show && FactionFightingUtil.fightingData != null)
            {
                fightingInfoPanel.setCountDown(
                    FactionFightingUtil.fightingData.leftTime);
            }
        }

        //显示任务类模块图标
        public void showIcon(IconVo data)
        {
            if (iconPanel != null)
            {
                iconPanel.setData(data);
            }
        }

        //删除ICON
        public void removeIcon(string type)
        {
            if (iconPanel != null)
            {
                iconPanel.removeIcon(type);
            }
        }

        //更新小地图文字
        public void updateMapLabel(int sceneId)
        {
            if (topRightPanel != null)
            {
                topRightPanel.updateMapLabel(sceneId);
            }
        }

        //显示仙盟战副本
        public void showFactionWarInfo(FubenTypeVo s)
        {
            // Index 2 replaces the task and team panel with the faction war ranking; any other
            // value does the reverse. In both cases the task panel then switches to this instance.
            if (s.showFuBenPanelIndex == 2)
            {
                hideTaskAndTeam(false);
                FubenRankUtil.showFactionWarPanel(true);
            }
            else
            {
                FubenRankUtil.showFactionWarPanel(false);
                hideTaskAndTeam(true);
            }
            taskAndTeamPanel.switchToFuben(s);
        }

        //显示副本信息
        public void showFubenInfo(FubenTypeVo s)
        {
            // Same switch as showFactionWarInfo, but it toggles the general instance ranking
            // panel.
            if (s.showFuBenPanelIndex == 2)
            {
                hideTaskAndTeam(false);
                FubenRankUtil.showPanel(true);
            }
            else
            {
                FubenRankUtil.showPanel(false);
                hideTaskAndTeam(true);
            }
            taskAndTeamPanel.switchToFuben(s);
        }

        //显示文字退出按钮
        public void fubenExitState(FubenTypeVo s)
        {
            topRightPanel.fubenExitState(s);
        }

        //切磋显示信息
        public void showFihgtingInfo()
        {
            // Hides the normal HUD parts before showing the fighting overview; removeFihgtingInfo
            // turns the same parts back on.
            playerPanel.setVisible(false);
            npcPanel.setVisible(false);
            topRightPanel.setVisible(false);
            taskAndTeamPanel.show(false);
            iconPanel.setVisible(false);
            chatGO.gameObject.SetActive(false);
            showOrHideFightingInfoPanel(true);
            // Inside area 0 or a couple PK the data is not filled here; setFightingData does that
            // on the first entry into an area.
            if(!FuBenUtil.isArea(0)&&!FuBenUtil.isCouplePK(0))fightingInfoPanel.setData();
            isShowFightinfo = true;
        }

        //去除现实战斗概况等信息
        public void removeFihgtingInfo()
        {
            playerPanel.setVisible(true);
            npcPanel.setVisible(true);
            npcPanel.showEverything(true);
            topRightPanel.setVisible(true);
            taskAndTeamPanel.show(true);
            iconPanel.setVisible(true);
            chatGO.gameObject.SetActive(true);
            // Disposes the fighting panel and sets it to null, so a later showFihgtingInfo builds
            // a fresh one.
            showOrHideFightingInfoPanel(false);
            isShowFightinfo = false;
        }

        public void updateFightingData()//更新战斗概括数据
        {
            if (fightingInfoPanel != null)
                fightingInfoPanel.updateData();
        }

        public void setFightingData()//第一次进入任意区域设置战斗概括
        {
            if (fightingInfoPanel != null)
                fightingInfoPanel.setData();
        }

        //隐藏任务和队伍面板
        public void hideTaskTeam(bool isShow)
        {
            taskAndTeamPanel.show(isShow);
        }

        //隐藏挂机面板图标
        public void hideHookIcon(int hide)
        {
            // A value of 0 sends true to hideHookIcon; any other value sends false.
            topRightPanel.hideHookIcon(hide == 0);
        }

        //设置左下角地图名字
        public void setMapName()
        {
            topRightPanel.setCurrentMapNameLabel();
        }

        //主界面某些ICON特效
        public void playWinMainIconEffects(object body) 
        {
            topRightPanel.playWinMainIconEffects(body);
        }

        //小地图
        public void showMap(bool isShow)
            {
                miniMap.gameObject.SetActive(isShow);
            }

        //显示隐藏公告按钮
        public void showAnnounce(bool isShow)
            {
                topRightPanel.showAnnounce(isShow,0);
            }

        //改变挂机状态
        public void changeHookStates(object body)
            {
                // body must be a boxed bool; any other type makes the cast throw.
                topRightPanel.changeHookStates((bool)body);
            }

        public void returnClickActivityIcon(string body)
            {
                topRightPanel.returnClickActivityIcon(body);
            }


        /// <summary>
        /// Static flag for "HUD fully shown", shared by every instance; hideEveryThing checks it so
        /// repeated show or hide calls do nothing.
        /// </summary>
        public static bool isShowIconState = true;

        public void updateSingleTipIcon(int moduleType)
        {
            // Tip updates that arrive before initUI has built the top-right panel are ignored.
            if (topRightPanel != null)
            {
                SetTipsData(moduleType);
            }
        }

        public void hideSettingIcon()
        {
            topRightPanel.showTipsIcon(false);
            // After the tips icon is hidden, the "ignoreTipsItem" notification is sent.
            AppFacade.getInstance().SendNotification("ignoreTipsItem");
        }
           
        //根据list提示消息更新红色提示
        private void SetTipsData(int moduleType)
        {
            // The config key is built from the module type. For example, 1001 reads
            // "singleTip.1001". A missing or non-dictionary entry ends the method with no change.
            var data = JsonUtil.getMiniObject(TipsConfig.getConfig(), "singleTip." + moduleType) as Dictionary<string, object>;
            if (data == null)
                return;

            var module = JsonUtil.getString(data, "module");
            var type = JsonUtil.getInt(data, "type");

            // The entry's "type" selects where the red dot goes. Type 1 is an inlay button in the
            // top-right panel, type 2 is a ButtonList tab plus related panels, and anything else
            // is one of the special cases below. The dot is shown when
            // TipsIconVo.tipsStatue[moduleType] is not 0.
            if (type == 1)
            {
                topRightPanel.CustInlayBtnShowTips(module, TipsIconVo.tipsStatue[moduleType] == 0 ? false : true);
            }
            else if (type == 2)
            {
                // A tab tip is shown only when its status is not 0 and the function is opened; the
                // "cutePet" tab is never set here.
                if (ButtonList.instance != null && ButtonList.instance.GetTab(module) != null)
                    if (module != "cutePet")
                        ButtonList.instance.GetTab(module).ShowTips((TipsIconVo.tipsStatue[moduleType] != 0 && MainWinUtil.IsOpenedFunction(module)));

                var exp = JsonUtil.getString(data, "exp");
                // An "exp" key also sends the tip to ExpPanel, and that value is checked again for
                // the pet tab.
                if (!string.IsNullOrEmpty(exp))
                    ExpPanel.getInstance().SetTipsData(exp);

                if (module == "Sworn")
                {
                    AppFacade.getInstance().SendNotification("sSwornShowTips");
                }

                if (exp == "ExpPet" && JsonUtil.getString(data, "tab") != null)
                {
                    PetsPanel.SetPointState(JsonUtil.getString(data, "tab"), TipsIconVo.tipsStatue[moduleType]);
                }

                // Module type 1001 also drives the mail icon's tip.
                if (moduleType == 1001 && topRightPanel != null && topRightPanel.mailIcon != null)
                    topRightPanel.mailIcon.ShowTips(TipsIconVo.tipsStatue[moduleType] == 0 ? false : true);
                
            }
            else
            {
                //寻宝在特殊位置
                if (module == "treasure") TreasureWindow.showNewMark(TipsIconVo.tipsStatue[moduleType] == 0 ? false : true);
                if (module == "vip" && playerPanel != null) playerPanel.ShowVIPTips(TipsIconVo.tipsStatue[moduleType] == 0 ? false : true);

                if (module == "BossInfoPanel" && BossInfoPanel.instance != null) BossInfoPanel.instance.ShowTips(TipsIconVo.tipsStatue[moduleType] == 0 ? false : true);
                // The static flag is stored even when no BossInfoPanel instance exists, so the
                // value is kept for later.
                if (module == "BossInfoPanel") BossInfoPanel.isTip = TipsIconVo.tipsStatue[moduleType] == 0 ? false : true;
            }

            // The head panel's tip combines every ExpPanel tip; it is refreshed after each update
            // that did not return early.
            if (playerPanel != null)
                playerPanel.ShowTips(ExpPanel.getInstance().isHasTips());
        }

        public void hideEveryThing(int type)
        {
// type=1 show all  type!=1 hide all
            if (type == 1)
            {
                // Showing when the HUD is already shown does nothing.
                if (isShowIconState) return;
                isShowIconState = true;
                Broadcast.Show(true);

                playerPanel.showEverything(true);
                topRightPanel.showEverything(true);
                // The NPC head comes back only when the boss head is not active, so the two are
                // never both restored.
                if (!bossPanel.content.activeSelf)
                    npcPanel.showEverything(true);
                if (!FuBenUtil.isTowardsWelkin())
                    taskAndTeamPanel.showEverything(true);
                tabIcon.gameObject.SetActive(true);
                // While ExpPanel is shown, the skill panel and joystick stay hidden.
                if (!ExpPanel.isShow)
                {
                    skillPanel.showEverything(true);
                    showJoystick(true);
                }
                pingTips.showEverything(true);
                iconPanel.showEverything(true);
            }
            else
            {
                if (!isShowIconState) return;
                // Hiding closes ExpPanel first and also deactivates BattleMode when it exists.
                if (ExpPanel.isShow) ExpPanel.getInstance().hide();
                isShowIconState = false;

                playerPanel.showEverything(false);
                topRightPanel.showEverything(false);
                npcPanel.showEverything(false);
                taskAndTeamPanel.showEverything(false);
                skillPanel.showEverything(false);
                pingTips.showEverything(false);
                iconPanel.showEverything(false);
                showJoystick(false);
                Broadcast.Show(false);
                tabIcon.gameObject.SetActive(false);
                if (BattleMode.Instance != null) BattleMode.Instance.IsActive = false;
            }
        }
        public void hideOrShowBottom(bool isShow)
        {
            // This toggles only the bottom controls and records the flag; it does not touch
            // isShowIconState.
            isShowBottom = isShow;
            skillPanel.showEverything(isShow);
            showJoystick(isShow);
            iconPanel.showEverything(isShow);
        }

        public void updateSettingNotice()
        {
            topRightPanel.updateSettingNotice();
        }

        public void showJoystick(bool isShow)
        {
            if (isShow)
            {
                // Showing always tweens to the fixed local position (100, 100, 0). The iTween hash
                // also names the callbacks to run on the joystick.
                iTween.MoveTo(joystick, iTween.Hash("position", new Vector3(100, 100, 0), "time", MainWinUtil.flashShowTime, "islocal", true, "oncomplete", "SwithOutBack", "onstarttarget", joystick));
            }
            else
            {
                // The position is captured only while joyPx is 0. For example, a joystick at (100,
                // 100, 0) is then moved to (-100, -100, 0), 200 units left and down.
                if (joyPx == 0)
                {
                    joyPx = joystick.transform.localPosition.x;
                    joyPy = joystick.transform.localPosition.y;
                    joyPz = joystick.transform.localPosition.z;
                }
                iTween.MoveTo(joystick, iTween.Hash("position", new Vector3(joyPx - 200, joyPy - 200, joyPz), "time", MainWinUtil.flashHideTime, "islocal", true, "onupdate", "SwithOutEnd", "oncompletetarget", joystick));
            }
        }

        public void GetBloodInfo(BloodPoolData data)
        {
            // PlayerData is updated before the head panel is called, so the panel reads the new
            // current and maximum HP.
            PlayerData.getInstance().data.currentHp = data.currentHp;
            PlayerData.getInstance().data.MaxBloodCap = data.MaxHp;
            playerPanel.GetBloodInfo(data);
        }

        public void UseMedicine()
        {
            playerPanel.UseMedicine();
        }

        internal void UpdateSAIcon(object body)
        {
            topRightPanel.UpdateSAIcon(body);
        }

        public void UpdateBuffIcon(List<BuffVo> list)
        {
            buffPanel.setData(list);
        }

        internal void UpdateFirstCharge(int body)
        {
            topRightPanel.UpdateChargeIcon(body);
        }

        internal void UpdateRechargeState(int body)
        {
            topRightPanel.updateRechargeIcon(body);
        }

        internal void ShowFirstChargeEffect()
        {
            topRightPanel.ShowFirstChargeEffect();
        }

        public void showXianzhongEffect()
        {
        }

        public void UpdateDayRechargeIcon()
        {
            // The day-recharge icon is removed when the util says not to show it. When shown, its
            // tip is on unless CheckSeletedIndexNeedToJump(1) returns -1.
            if (!DayRechargeUtil.GetInstance().showIcon)
            {
                topRightPanel.RemoveDayRechargeIcon();
            }
            else
            {
                topRightPanel.AddDayRechargeIcon();

                if (DayRechargeUtil.GetInstance().CheckSeletedIndexNeedToJump(1) != -1)
                {
                    topRightPanel.CustInlayBtnShowTips("dayRecharge", true);
                }
                else
                {
                    topRightPanel.CustInlayBtnShowTips("dayRecharge", false);
                }
            }
        }

        public void UpdateDailyTaskIcon()
        {
            if (DailyTaskUtil.GetInstance().isHasReward())
            {
                
                topRightPanel.CustInlayBtnShowTips("dailyTask", true);
            }
            else
            {
                topRightPanel.CustInlayBtnShowTips("dailyTask", false);
            }
        }

        public void UpdateAreaIcon(bool show)
        {
            if (MainWinUtil.IsOpenedFunction("area"))
            {
                // Only true is passed on, so calling with false leaves the current challenge tip
                // as it is.
                if(show)topRightPanel.CustInlayBtnShowTips("challenge", show);
            }
        }

        public void UpdateSacrificeIconEffect(bool show)
        {
        }

        public void UpdataFundIconEffect(bool show)
        {
            topRightPanel.showFundTips(show);
        }

        public void UpdataWonderActivityIcon(object data)
        {
            topRightP.UpdataWonderActivityIcon(data);
        }

        internal void CreateReward()
        {
            if (topRightPanel != null)
                topRightPanel.CreateReward();
        }

        internal void ShowLvAwardIcon(int num)
        {
            if (AwardPanel.instance != null)
                AwardPanel.instance.ShowLvAwardIcon(num);
        }

        internal void IsShowWealthyIcon()
        {
            if (topRightPanel != null)
                topRightPanel.IsShowWealthyIcon();
        }

        internal void PlayWealthyFromSkyEffect()
        {
            // The effect is loaded only while no CornucopiaWindow is open;
            // LoadWealthyFromSkyEffect receives the bundle.
            if(CornucopiaWindow.instance == null)
                LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_JYZB", "effects"), LoadWealthyFromSkyEffect, null, null, null, 2);
        }

        private void LoadWealthyFromSkyEffect(LoadParam param)
        {
            if (wealthyFromSkyEffect != null)
            {
                GameObject.Destroy(wealthyFromSkyEffect);
            }
            // Replaces any earlier instance, creates the prefab from the loaded bundle, resets its
            // shaders, places it at the root's origin, then releases the loaded resource.
            wealthyFromSkyEffect = UnityEngine.Object.Instantiate(param.assetbundle.Load("GUI_JYZB", typeof(GameObject))) as GameObject;
            EffectUitl.resetShader(wealthyFromSkyEffect.transform);
            wealthyFromSkyEffect.name = "wealthyFromSkyEffect";
            wealthyFromSkyEffect.transform.parent = this.gameObject.transform;
            wealthyFromSkyEffect.transform.localScale = Vector3.one;
            wealthyFromSkyEffect.transform.localPosition = Vector3.zero;
            LoadManager.getInstance().removeResource(param.url);
            // removeEffect is scheduled on the "default" frame timer with the arguments 500 and 0.
            FrameTimerManager.getInstance("default").add(500, 0, removeEffect);
        }

        private void removeEffect()
        {
            if (wealthyFromSkyEffect != null)
            {
                GameObject.Destroy(wealthyFromSkyEffect);
            }
            // The callback removes itself from the timer, so it runs once for each load.
            FrameTimerManager.getInstance("default").remove(removeEffect);
        }
        public Image GetPlayerHeadImg()
        {
            return playerPanel.headImage;
        }

        internal void TowardsWelkinWatchingStatue(bool p)
        {
            if (p)
            {
                // Watching hides the tab icon, skills and joystick, and creates the watch label
                // only once.
                if (tabIcon != null) tabIcon.gameObject.SetActive(false);
                if (skillPanel != null) skillPanel.setVisible(false);
                if (joystick != null) joystick.gameObject.SetActive(false);
                if (watchLabel == null)
                {
                    watchLabel = UICreate.createLabel(bottomMiddle, "", 0, 0, 100, 30, 20);
                    watchLabel.name = "watchLabel";
                    watchLabel.pivot = UIWidget.Pivot.Center;
                    watchLabel.effectStyle = UILabel.Effect.Outline8;
                    watchLabel.fontSize = 30;
                    watchLabel.depth = 2;
                    // The label gets its own UIPanel with depth 200, so it is drawn as a separate
                    // panel rather than inside the main panel.
                    watchLabel.gameObject.AddComponent<UIPanel>().depth = 200;
                    watchLabel.effectColor = new Color(1f, 0.5f, 0f);
                    watchLabel.transform.localPosition = new Vector3(0, 100, -250);
                    watchLabel.text = LanUtil.getValue(110337);
                }
            }
            else
            {
                // Leaving watch mode brings the controls back and destroys the label.
                if (tabIcon != null) tabIcon.gameObject.SetActive(true);
                if (skillPanel != null) skillPanel.setVisible(true);
                if (joystick != null) joystick.gameObject.SetActive(true);
                if (watchLabel != null)
                {
                    watchLabel.text = "";
                    GameObject.Destroy(watchLabel.gameObject);
                    watchLabel = null;
                }
            }
        }

        public void AIFubenShowHide(bool p)
        {
            if (topRightPanel != null)
                topRightPanel.aiFubenIconButtonShow(p, true);
        }

        internal void IsHideSettingIcon(bool p)
        {
            if (topRightPanel != null)
                topRightPanel.IsHideSettingIcon(p);
        }

        internal void OnWingSkill(int id)
        {
            if (skillPanel != null)
                skillPanel.OnWingSkill(id);
        }

        //胜天半子店铺特殊需求 有些剩余时间需要在该处更新
        internal void TWTimeNotice()
        {
            // Notice obj_id 1 and 2 drive a countdown label; obj_id 3 starts the voting phase.
            if (TowardsWelkinVO.timeNotices != null)
            {
                if (TowardsWelkinVO.timeNotices.obj_id == 1 || TowardsWelkinVO.timeNotices.obj_id == 2)
                {
                    // The old label is destroyed and a new one is built, so each notice starts
                    // with a fresh label.
                    DestroyTimeLabel();
                    if (timeLabel == null)
                    {
                        timeLabel = UICreate.createLabel(bottomMiddle, "", 0, 0, 100, 30, 20);
                        timeLabel.name = "timeLabel";
                        timeLabel.pivot = UIWidget.Pivot.Center;
                        timeLabel.effectStyle = UILabel.Effect.Outline8;
                        timeLabel.fontSize = 35;
                        timeLabel.depth = 2;
                        timeLabel.gameObject.AddComponent<UIPanel>().depth = 200;
                    }
                }

                if (TowardsWelkinVO.timeNotices.obj_id == 1 && TowardsWelkinVO.timeNotices.obj_value > 0)
                {
                    timeLabel.effectColor = new Color(1f, 0.5f, 0f);
                    timeLabel.text = string.Format(LanUtil.getValue(106900), TowardsWelkinVO.timeNotices.obj_value);
                    leftTime = TowardsWelkinVO.timeNotices.obj_value;
                    // Notice 1 with a positive value shows an orange countdown 325 units above the
                    // anchor.
                    timeLabel.transform.localPosition = new Vector3(0, 325, -350);
                    TimeManager.add(timeLabelCountDown);                   
                }
                else if (TowardsWelkinVO.timeNotices.obj_id == 2 && TowardsWelkinVO.timeNotices.obj_value > 0)
                {
                    timeLabel.effectColor = new Color(255f / 255f, 0f / 255f, 0f / 255f);
                    timeLabel.text = string.Format(LanUtil.getValue(106901), TowardsWelkinVO.timeNotices.obj_value);
                    leftTime = TowardsWelkinVO.timeNotices.obj_value;
                    // Notice 2 shows the same kind of countdown in red, lower down at y 130.
                    timeLabel.transform.localPosition = new Vector3(0, 130, -350);
                    TimeManager.add(timeLabelCountDown);
                }
                else if (TowardsWelkinVO.timeNotices.obj_id == 3)
                {
                    if (voteLabel != null)
                    {
                        voteLabel.text = "";
                        GameObject.Destroy(voteLabel.gameObject);
                        voteLabel = null;
                    }
                    // The towards-welkin icon always gets the vote countdown, even when the player
                    // is not in that scene.
                    if (topRightPanel != null && topRightPanel.TWIcon != null)
                        topRightPanel.TWIcon.setCountDownWithLabel(LanUtil.getValue(106903), TowardsWelkinVO.timeNotices.obj_value);
                    // Voting is allowed as soon as notice 3 arrives; VoteTimeCountDown turns it
                    // off again.
                    TowardsWelkinVO.isCanVote = true;
                    if (FuBenUtil.isTowardsWelkin())
                    {
                        // The vote label is created only inside the scene and only for a positive
                        // value.
                        if (voteLabel == null&&TowardsWelkinVO.timeNotices.obj_value > 0)
                        {
                            voteLabel = UICreate.createLabel(bottomMiddle, "", 0, 0, 100, 30, 20);
                            voteLabel.name = "voteLabel";
                            voteLabel.pivot = UIWidget.Pivot.Center;
                            voteLabel.effectStyle = UILabel.Effect.Outline8;
                            voteLabel.fontSize = 30;
                            voteLabel.depth = 2;
                            voteLabel.gameObject.AddComponent<UIPanel>().depth = 200;
                            voteLabel.effectColor = new Color(1f, 0.5f, 0f);
                            voteLabel.text = string.Format(LanUtil.getValue(106902), TowardsWelkinVO.timeNotices.obj_value);
                            voteLabel.transform.localPosition = new Vector3(0, 150, -350);
                            voteTime = TowardsWelkinVO.timeNotices.obj_value;
                        }
                        TimeManager.add(VoteTimeCountDown);
                    }

                    //停留第三层，暂定
                    if (ThingUtil.isWatchStatue && TowardsWelkinVO.timeNotices.obj_value > 0)
                        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("TowardsWelkinWindow",0,1));
                }
            }
        }

        /// <summary>
        /// Each callback shows leftTime and then lowers it by one. For example, starting at 3 it
        /// shows 3, 2 and 1; on the fourth call the value 0 is not shown, leftTime drops to -1, and
        /// the label is destroyed and the callback removed. The `timeLabel` test uses Unity's
        /// object truth test.
        /// </summary>
        private void timeLabelCountDown()
        {
            if (TowardsWelkinVO.timeNotices.obj_id == 1 && timeLabel && leftTime > 0)
                timeLabel.text = string.Format(LanUtil.getValue(106900), leftTime);
            else if (TowardsWelkinVO.timeNotices.obj_id == 2 && timeLabel && leftTime > 0)
                timeLabel.text = string.Format(LanUtil.getValue(106901), leftTime);

            
            if ((leftTime -= 1) < 0)
            {
                DestroyTimeLabel();
                TimeManager.remove(timeLabelCountDown);
            }
        }
        /// <summary>
        /// Unlike the time label, 0 is shown here. For example, starting at 2 it shows 2, 1 and 0,
        /// and on the third call voteTime drops to -1, so the label is removed and voting ends.
        /// </summary>
        private void VoteTimeCountDown()
        {
                if (voteLabel != null)
                    voteLabel.text = string.Format(LanUtil.getValue(106902), voteTime);
            if ((voteTime -= 1) < 0)
            {
                if (voteLabel != null)
                {
                    voteLabel.text = "";
                    GameObject.Destroy(voteLabel.gameObject);
                    voteLabel = null;
                }
                TowardsWelkinVO.isCanVote = false;
                TimeManager.remove(VoteTimeCountDown);
            }
        }
        /// <summary>
        /// The vote label is removed here only when the current notice is obj_id 3. This method
        /// does not unregister any TimeManager callback.
        /// </summary>
        public void DestroyTimeLabel()
        {
            if (timeLabel != null)
            {
                timeLabel.text = "";
                GameObject.Destroy(timeLabel.gameObject);
                timeLabel = null;
            }

            if (voteLabel != null && TowardsWelkinVO.timeNotices != null && TowardsWelkinVO.timeNotices.obj_id == 3)
            {
                voteLabel.text = "";
                GameObject.Destroy(voteLabel.gameObject);
                voteLabel = null;
            }
        }

        internal void CantOpenActivity()
        {
            // The label is created only once; a second call while it is visible only restarts the
            // timer.
            if (cantOpenLabel == null)
            {
                cantOpenLabel = UICreate.createLabel(bottomMiddle, "", 0, 0, 100, 30, 20);
                cantOpenLabel.name = "cantOpenLabel";
                cantOpenLabel.pivot = UIWidget.Pivot.Center;
                cantOpenLabel.effectStyle = UILabel.Effect.Outline8;
                cantOpenLabel.fontSize = 35;
                cantOpenLabel.depth = 2;
                cantOpenLabel.gameObject.AddComponent<UIPanel>().depth = 200;
                cantOpenLabel.effectColor = new Color(1f, 0.5f, 0f);
                cantOpenLabel.text = LanUtil.getValue(106904);
                cantOpenLabel.transform.localPosition = new Vector3(0, 325, -250);
            }
            disappearTime = 5;
            TimeManager.add(OnTimer1);
        }

        private void OnTimer1()
        {
            // The count is lowered before the test, so starting from 5 the label is removed on the
            // sixth callback.
            if ((disappearTime -= 1) < 0)
            {
                TimeManager.remove(OnTimer1);
                if (cantOpenLabel != null)
                {
                    cantOpenLabel.text = "";
                    GameObject.Destroy(cantOpenLabel.gameObject);
                    cantOpenLabel = null;
                }
            }
        }

        internal void PlayDeliveryEndEffect()
        {
            // Same load-then-timed-removal pattern as the wealthy effect, but without a window
            // check.
            LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_yunBiaoComplete", "effects"), LoadDeliveryEndEffect, null, null, null, 2);
        }

        private void LoadDeliveryEndEffect(LoadParam param)
        {
            if (deliveryEndEffect != null)
            {
                GameObject.Destroy(deliveryEndEffect);
            }
            deliveryEndEffect = UnityEngine.Object.Instantiate(param.assetbundle.Load("GUI_yunBiaoComplete", typeof(GameObject))) as GameObject;
            EffectUitl.resetShader(deliveryEndEffect.transform);
            deliveryEndEffect.name = "deliveryEndEffect";
            deliveryEndEffect.transform.parent = this.gameObject.transform;
            deliveryEndEffect.transform.localScale = Vector3.one;
            deliveryEndEffect.transform.localPosition = Vector3.zero;
            LoadManager.getInstance().removeResource(param.url);
            // removeDeliveryEndEffectEffect is scheduled on the "default" frame timer with the
            // arguments 500 and 0, and it removes itself after it runs.
            FrameTimerManager.getInstance("default").add(500, 0, removeDeliveryEndEffectEffect);
        }

        private void removeDeliveryEndEffectEffect()
        {
            if (deliveryEndEffect != null)
            {
                GameObject.Destroy(deliveryEndEffect);
            }
            FrameTimerManager.getInstance("default").remove(removeDeliveryEndEffectEffect);
        }

        internal void showTWInfoPanel(bool p)
        {
            if (!p)
            {
                if (TWInfoPanel != null)
                {
                    GameObject.Destroy(TWInfoPanel.gameObject);
                    TWInfoPanel = null;
                }
            }
            else
            {
                // The info panel is created once at (-340, 115) under the root; false destroys it
                // and sets the field to null.
                if (TWInfoPanel == null)
                {
                    TWInfoPanel = UICreate.create<TowardsWelkinInfoPanel>(gameObject, -340, 115, 0);
                    TWInfoPanel.gameObject.name = "TWInfoPanel";
                }
            }
        }

        internal void showLoveGiftIcon(bool p)
        {
            topRightPanel.showLoveGiftIcon(p);
        }
    }
