/*
 * Builds the three-floor boss window: floor tabs on the left, a panel of boss pedestals with 3D
 * models for each floor, and on the right the selected boss's name, exp reward, respawn countdown,
 * last winner and award icons. OnStart loads two JSON configs, asks the server for boss data,
 * registers a mediator and then builds the UI. Choosing a floor tab leads to UpdateBossInfo, which
 * reads ShuShanUtil's boss list using the current floor and the selected boss sort. destroy
 * removes the timer, mediator and panels and, unless the player entered a floor, the shared atlas
 * and boss model resources.
 */
using System;
using System.Collections.Generic;
using Proto;
using UnityEngine;

namespace AssemblyCSharp
{
    public class ShuShanWindow : Window
    {
        /// <summary>
        /// Static flag set true in OnStart and false in destroy, so other code can tell whether the
        /// window is open.
        /// </summary>
        public static bool IsOpen = false;
        //背景
        private SimpleBg shushanWinBg;
        /// <summary>
        /// Fire overlay image shown only while floor 0 is selected; SelectFloor creates it the
        /// first time that floor is shown.
        /// </summary>
        private SimpleBg shushanWinBgFire;
        public ShuShanWindow()
        {
        }
        //领取的奖励
        private const int AWARD_NUM = 6;
        /// <summary>
        /// NGUI markup that closes a color tag; it is appended after the exp and last-winner texts.
        /// </summary>
        private const string COMMON_GAN = "[-]";
        private ToolImage[] award;
        //当前选中的楼层
        private int curFloor = 0;
        /// <summary>
        /// One tab sprite per floor; each tab's GameObject is named with its index so OnSelectFloor
        /// can parse the index back.
        /// </summary>
        private UISprite[] floorTab = new UISprite[3];
        /// <summary>
        /// Panels are created lazily by SelectFloor and kept afterwards, so switching floors hides
        /// and shows them instead of rebuilding them.
        /// </summary>
        private ShuShanFloorPanel[] floorPanel = new ShuShanFloorPanel[3];
        private UILabel describe;
        private UILabel bossName;
        private UILabel bossState;
        private UILabel lastWinner;
        private UILabel exp;
        /// <summary>
        /// Role id of the selected boss's last winner; 0 means there is none, and ShowWinerInfo
        /// then does nothing.
        /// </summary>
        private long last_winer_id = 0;
        //下次刷新时间
        private int time;
        /// <summary>
        /// Shushan config, keyed by the 1-based floor number, e.g. '2.level', '2.describe',
        /// '2.cannotPlayTips' and '2.&lt;bossSort&gt;.award'.
        /// </summary>
        private Dictionary<string, object> config;
        /// <summary>
        /// EnterShuShan clears this so that destroy keeps the atlas and boss models loaded when the
        /// player goes into a floor.
        /// </summary>
        private bool isUnloadRes=true;
        /// <summary>
        /// Robot config, static so the nested panel class can read it; keys used are
        /// '&lt;bossSort&gt;.name', '.exp', '.material' and '.model_src'.
        /// </summary>
        private static object configRoot = null;

        protected override void OnStart()
        {
            z = 200;
            ShuShanUtil.ClearData();
            configRoot = ConfigManager.getInstance().getMiniJson("robot");
            config = ConfigManager.getInstance().getMiniJson("shushan") as Dictionary<string, object>;
            IsOpen = true;
            setSize(974, 535);

            AppFacade.getInstance().SendNotification("sGetShushanBossInfo");//向服务器发起请求
            // InitUI runs after the mediator is registered, and UpdateBossInfo checks bossName so
            // it returns early if it runs before the labels exist.
            AppFacade.getInstance().RegisterMediator(new ShuShanMediator(this));            
            InitUI();
        }

        public override void destroy()
        {
            IsOpen = false;
            base.destroy();
            // OnSecondTimer writes to bossState, so it has to be taken off the shared timer when
            // the window goes away.
            FrameTimerManager.getTimer("default").remove(OnSecondTimer);
            AppFacade.getInstance().RemoveMediator("ShuShanMediator");
            if (shushanWinBg != null)
            {
                shushanWinBg.Unload();
                shushanWinBg = null;
                
            }
            if (shushanWinBgFire != null)
            {
                shushanWinBgFire.Unload();
                shushanWinBgFire = null;
            }
            for (int i = 0; i < floorPanel.Length; i++)
            {
                if (floorPanel[i] != null)
                    floorPanel[i].Destroy(isUnloadRes);
            }
            if (isUnloadRes)
            {
                LoadManager.getInstance().removeResource(UrlManager.ModelPath("shushan", "uiatlas"));
            }
            AppFacade.getInstance().SendNotification("hideNpcHead");

            // configRoot is static, so it stays set after the window is gone unless it is cleared
            // here.
            configRoot = null;
            config = null;
        }

        /// <summary>
        /// 获取ive图片的url链接
        /// </summary>
        /// <param name="imgName"></param>
        /// <returns></returns>
        private static string GetImgUrl(string imgName)
        {
            return UrlManager.ModuleAtlasPath("shushan", imgName, "uiatlas");
        }
        /// <summary>
        /// 初始化UI
        /// </summary>
        private void InitUI()
        {
            int x, y;
            //创建楼层tab
            y = -60;
            // Three tabs stacked 80 units apart, at y = -60, -140 and -220.
            for (int i = 0; i < 3; i++)
            {
                floorTab[i] = UICreate.createUISprite(content, "buttonListNormal", -17, y, OnSelectFloor, MyUISettings.atlas);
                floorTab[i].gameObject.name = i.ToString();
                floorTab[i].SetDimensions(90, 50);
                //楼层名字
                UILabel label = UICreate.createLabel(floorTab[i].gameObject, string.Format(LanUtil.getValue(36), i + 1, JsonUtil.getInt(config, string.Concat(i + 1, ".level"))), 0, 0, 100, 30, 20);
                label.pivot = UIWidget.Pivot.Center;
                label.transform.localPosition = Vector3.zero;
                label.effectStyle = UILabel.Effect.Outline;
                label.effectColor = new Color(70f / 255, 70f / 255, 200f / 255);
                label.effectDistance = FontConfig.stroke_1;
                y -= 80;
            }

            //背景图
            shushanWinBg = UICreate.createSimpleBg(content, UrlManager.GetImagesPath("activity/shushanWinBg.png"), 409, -241, 758, 440);

            //右边说明框
            describe = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
            describe.pivot = UIWidget.Pivot.TopLeft;
            describe.transform.localPosition = new Vector3(42, -30, -150);
            describe.effectStyle = UILabel.Effect.Outline;
            describe.overflowMethod = UILabel.Overflow.ResizeHeight;
            describe.SetDimensions(742, 50);
            // This runs before the boss labels below exist; SelectFloor only touches tabs, panels,
            // describe and the fire image, and here it creates floor 0's panel.
            SelectFloor(curFloor);
            //右侧boss列表
            x = 658;
            bossName = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
            bossName.pivot = UIWidget.Pivot.Center;
            bossName.transform.localPosition = new Vector3(x, -106);
            bossName.fontSize = 20;
            bossName.applyGradient = true;
            bossName.gradientBottom = new Color(227f / 255, 206f / 255, 42f / 255);
            bossState = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
            bossState.effectStyle = UILabel.Effect.Outline;
            bossState.pivot = UIWidget.Pivot.Center;
            bossState.transform.localPosition = new Vector3(x, -146);
            bossState.fontSize = 17;

            lastWinner = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
            lastWinner.effectStyle = UILabel.Effect.Outline;
            lastWinner.pivot = UIWidget.Pivot.Center;
            lastWinner.transform.localPosition = new Vector3(x, -358);
            lastWinner.fontSize = 16;
            // The collider lets the winner label receive clicks, which open ShowWinerInfo.
            BoxCollider boxCol = lastWinner.gameObject.AddComponent<BoxCollider>();
            boxCol.size = new Vector3(200, 30, 0);
            UIEventListener.Get(lastWinner.gameObject).onClick = ShowWinerInfo;
            exp = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
            exp.effectStyle = UILabel.Effect.Outline;
            exp.pivot = UIWidget.Pivot.Center;
            exp.transform.localPosition = new Vector3(x, -174);
            exp.fontSize = 16;

            //进入按钮
            Button btn = UICreate.createButton(content, LanUtil.getValue("101122"), x, -415, 125, 60, 24);
            btn.setDepth(10);
            btn.setSize(125, 60);
            btn.onClick = EnterShuShan;
            //领取的奖励
            award = new ToolImage[AWARD_NUM];
            for (int i = 0; i < AWARD_NUM; i++)
            {
                // Slot i sits in column i % 3 and row i / 3; for example, i = 4 gives x = 583 + 75
                // = 658 and y = -275 - 80 = -355.
                x = 583 + i % 3 * 75;
                y = -275 - i / 3 * 80;
                award[i] = UICreate.create<ToolImage>(gameObject, x, y);
                award[i].name = i.ToString();
                award[i].setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
                award[i].Url = UrlManager.ModuleAtlasPath("toolIcon", "");
                award[i].gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Clicking the floor that is already selected does nothing; any other floor is switched to
        /// and the right-hand boss info is refreshed.
        /// </summary>
        private void OnSelectFloor(GameObject go)
        {
            int index = int.Parse(go.name);
            if (index == curFloor) return;
            SelectFloor(index);
            UpdateBossInfo();
        }

        private void SelectFloor(int index)
        {
            // The description comes from the config key '<index+1>.describe'.
            describe.text = JsonUtil.getString(config, string.Concat(index + 1, ".describe"));
            // The previous tab is reset first; on the first call both index and curFloor are 0, so
            // tab 0 is reset and then selected again.
            floorTab[curFloor].spriteName = "buttonListNormal";
            floorTab[curFloor].SetDimensions(90, 50);
            floorTab[curFloor].transform.GetChild(0).localPosition = Vector3.zero;
            if (floorPanel[curFloor] != null)
            {
                floorPanel[curFloor].Show(false);
            }

            curFloor = index;
            floorTab[curFloor].spriteName = "buttonListSelected";
            floorTab[curFloor].SetDimensions(100, 70);
            // Child 0 is the floor label; it moves down 7 units to stay centered on the taller
            // selected tab.
            floorTab[curFloor].transform.GetChild(0).localPosition = new Vector3(0, -7f, 0);
            if (floorPanel[curFloor] != null)
            {
                floorPanel[curFloor].Show(true);                
            }
            else
            {
                // The panel's constructor places the bosses at once if boss data for the floor is
                // already present.
                floorPanel[curFloor] = new ShuShanFloorPanel(content, curFloor);
            }
            if (curFloor == 0)
            {
                if (shushanWinBgFire == null)
                {
                    shushanWinBgFire = UICreate.createSimpleBg(content, UrlManager.GetImagesPath("activity/shushanWinBgFire.png"), 320, -270, 505, 338);
                    shushanWinBgFire.depth = 1;
                }
                else
                shushanWinBgFire.gameObject.SetActive(true);
            }
            else
            {
                if (shushanWinBgFire != null)
                    shushanWinBgFire.gameObject.SetActive(false);
            }
        }

      

        /// <summary>
        /// 更新下选中boss的信息
        /// </summary>
        public void UpdateBossInfo()
        {
            // Returns early until InitUI has created the right-hand labels.
            if (bossName == null) return;
            // Any running countdown is stopped first, so repeated calls never add a second timer
            // callback.
            FrameTimerManager.getTimer("default").remove(OnSecondTimer);
            // Tries again to place the pedestals, since a panel created before boss data arrived
            // placed none.
            floorPanel[curFloor].LoadAllBoss();
            // Looks up the boss by current floor and selected sort; if the lookup gives null, the
            // labels keep their previous text.
            ProtoShusanBoss shusanBoss = ShuShanUtil.GetBossInfoBySort(curFloor, floorPanel[curFloor].GetSelectedBossSort());
            if (shusanBoss == null) return;
            bossName.text = JsonUtil.getString(configRoot, shusanBoss.boss_sort + ".name");
            exp.text = LanUtil.getValue("106100") + JsonUtil.getString(configRoot, shusanBoss.boss_sort + ".exp") + COMMON_GAN;
            if (shusanBoss.born_time == 0)//正活着
                bossState.text = LanUtil.getValue("106101");
            else
            {
                // The remaining time is measured from when the data was fetched: with
                // tickOfGetData 1000, born_time 300 and cur_tick 1100, the countdown starts at
                // 200.
                int seconds = ShuShanUtil.tickOfGetData + shusanBoss.born_time - GlobalVar.cur_tick;
                SetCountDown(seconds);
            }
            last_winer_id = shusanBoss.last_role_id;
            if (last_winer_id != 0)
            {
                string name=shusanBoss.last_role_name;
                // A name that contains '?' after its first character is replaced by a localized
                // placeholder.
                if (name.IndexOf("?")>0)
                {
                    name = LanUtil.getValue("106103");
                }
                lastWinner.text = LanUtil.getValue("106102") + name + COMMON_GAN;
                
            }
            else
            {
                lastWinner.text = "";
            }

            ShowAward(shusanBoss.boss_sort);
        }

        /// <summary>
        /// BOSS倒计时
        /// </summary>
        private void SetCountDown(int seconds)
        {
            // Shows the first value at once, then registers OnSecondTimer on the shared 'default'
            // timer; UpdateBossInfo removes any earlier registration before calling this.
            time = seconds;
            bossState.text = string.Format(LanUtil.getValue("106104"), TimeTransform.getInstance().transSeconds6(time));
            FrameTimerManager.getTimer("default").add(1, 0, OnSecondTimer, null);
        }

        private void OnSecondTimer()
        {
            // The counter is decreased before the check, so a start of 2 shows 1, then 0, and on
            // the next tick switches to the alive text and unregisters itself.
            if (--time < 0)
            {
                bossState.text = LanUtil.getValue("106101");
                FrameTimerManager.getTimer("default").remove(OnSecondTimer);
                return;
            }
            bossState.text = string.Format(LanUtil.getValue("106104"), TimeTransform.getInstance().transSeconds6(time));
        }

        private void ShowWinerInfo(GameObject go)
        {
            if (last_winer_id != 0)
            {
                // The window is moved far off-screen instead of being closed, so its state is
                // kept; the static Show moves it back to the origin.
                setPanelLocation(new Vector3(8000, 0, 0));
                OtherPlayerData.currentWantLookRoleID = last_winer_id;
                OtherPlayerData.lookType = 2;
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("otherPlayerInfo", 0, 0));
            }
        }

        public static void Show()
        {
            // Gets the 'shuShan' module and, if it is a Window, moves it back on-screen after
            // ShowWinerInfo moved it away.
            Window win = ModuleConfig.getInstance().getModule("shuShan", true) as Window;
            if (win != null)
                win.setPanelLocation(Vector3.zero);
        }
        private void EnterShuShan(GameObject go)
        {
            // The level requirement comes from the config key '<floor+1>.level'; below it, that
            // floor's cannotPlayTips text is shown and no request is sent.
            int requestLvl = JsonUtil.getInt(config, string.Concat(curFloor + 1, ".level"));
            if (PlayerData.getInstance().data.lvl < requestLvl)
            {
                OperateAlert.getInstance().show(JsonUtil.getString(config, string.Concat(curFloor + 1, ".cannotPlayTips")));
                return;
            }
            // Keeps the atlas and models loaded through destroy, because the player is going into
            // the floor.
            isUnloadRes = false;
            ShuShanUtil.floorOfPlayer = curFloor;
            // The request carries the 1-based floor number.
            AppFacade.getInstance().SendNotification("sEnterShushan", curFloor + 1);
        }

        private void ShowAward(int bossSort)
        {
            // Awards come from the config key '<floor+1>.<bossSort>.award'; the list can hold at
            // most AWARD_NUM entries, because each entry fills the slot with the same index.
            List<object> awardInfo = JsonUtil.getMiniObject(config, string.Concat(curFloor + 1, ".", bossSort, ".award")) as List<object>;
            int length = awardInfo.Count;
            for (int i = 0; i < length; i++)
            {
                string id = JsonUtil.getString(awardInfo[i], "id");
                ToolVO vo;
                // Ids below 4 use an icon from the toolIcon atlas named by the id, with color 4;
                // other ids are built as pack items by MoreUtil.PackVo.
                if (int.Parse(id) < 4)
                {
                    vo = new ToolVO();
                    vo.url = UrlManager.ModuleAtlasPath("toolIcon", id, "uiatlas");
                    vo.color = 4;
                }
                else
                {
                    vo = MoreUtil.PackVo(id);
                    award[i].cellType = 12;
                }
                // The config key is spelled 'blind'.
                vo.bind = JsonUtil.getInt(awardInfo[i], "blind");
                vo.counts = JsonUtil.getInt(awardInfo[i], "count");
                award[i].gameObject.SetActive(true);
                award[i].Value = vo;
            }
            // Slots past the end of the list are hidden, so icons from the previously shown boss
            // do not stay visible.
            for (int i = length; i < AWARD_NUM; i++)
            {
                award[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 每个楼层特殊boss的摆放信息
        /// </summary>
        private class ShuShanFloorPanel
        {
            /// <summary>
            /// Each panel owns one child GameObject under the window content, so all of a floor's
            /// pedestals and models are shown or hidden together.
            /// </summary>
            private GameObject content;
            private UIAtlasImage[] imgTaizi;
            /// <summary>
            /// Model data, one entry per pedestal; cid holds the boss sort as a string, and
            /// GetSelectedBossSort parses it back.
            /// </summary>
            private ThingData[] thingData;
            private int floor;
            private int selectBossIndex = 0;
            /// <summary>
            /// Stays false while the floor has no boss data, so later LoadAllBoss calls try again.
            /// </summary>
            private bool isLoadBoss = false;
            public ShuShanFloorPanel(GameObject parent, int floor)
            {
                this.floor = floor;
                content = UICreate.createGameObject(parent);
                LoadAllBoss();
            }

            /// <summary>
            /// 在指定的楼层中放置指定数量boss的位置
            /// </summary>
            private Vector3[] GetTaiziPos(int bossNum)
            {
                // Returns fixed positions for 1 to 4 bosses; more than 4 reuse the 4-boss layout,
                // so only the first four are placed, and 0 or fewer gives null.
                Vector3[] pos = null;
                switch (bossNum)
                {
                    case 1:
                        pos = new Vector3[1]{new Vector3(310,-370)};
                        break;
                    case 2:
                        pos = new Vector3[2]{
                            new Vector3(170,-340),
                            new Vector3(400,-340)
                        };
                        break;
                    case 3:
                        pos = new Vector3[]{
                            new Vector3(300,-453),
                            new Vector3(445,-300),
                            new Vector3(150,-320)
                        };
                        break;
                    case 4:
                        pos = new Vector3[]{
                                new Vector3(290,-460),
                                new Vector3(260,-272),
                                new Vector3(140,-390),
                                new Vector3(430,-360)
                            };
                        break;
                    default:
                        if (bossNum > 4)
                        {
                            pos = new Vector3[]{                               
                               new Vector3(290,-460),
                               new Vector3(260,-272),
                               new Vector3(140,-390),
                               new Vector3(430,-360)
                           };
                        }                      
                        break;
                }
                return pos;
            }

            /// <summary>
            /// 加载当前楼层的boss
            /// </summary>
            public void LoadAllBoss()
            {                
                if (!isLoadBoss)
                {
                    List<ProtoShusanBoss> shuShanBoss = ShuShanUtil.GetBossInfo(floor);
                    if (shuShanBoss == null || shuShanBoss.Count < 1)
                        return;
                    // Set before placing, so later calls, including the ones from UpdateBossInfo,
                    // skip this block.
                    isLoadBoss = true;
                    Vector3[] pos = GetTaiziPos(shuShanBoss.Count);
                    if (pos == null) return;
                    // Pedestal tint chosen by floor index 0 to 2.
                    Color[] colors = { Color.white, new Color(1, 38f / 255, 231 / 255f), new Color(252f / 255, 1, 43 / 255f) };
                    imgTaizi = new UIAtlasImage[pos.Length];
                    thingData = new ThingData[pos.Length];
                    for (int i = 0; i < pos.Length; i++)
                    {
                        imgTaizi[i] = UICreate.createUIAtlasImage(content, GetImgUrl("Taizi"), (int)pos[i].x, (int)pos[i].y, 134, 72);
                        // Named with its index so OnClick can parse the selection back.
                        imgTaizi[i].gameObject.name = i.ToString();
                        imgTaizi[i].isSpriteZero = true;
                        imgTaizi[i].setPivot(UIWidget.Pivot.Bottom);
                        // The collider is 170 tall and centered 85 above the bottom pivot, so
                        // clicks on the model standing above the pedestal also select it.
                        imgTaizi[i].setBoxColliderPro(new Vector3(0, 85, 0), new Vector3(134, 170, 0));
                        imgTaizi[i].onClick = OnClick;
                        imgTaizi[i].setDepth(2);
                        imgTaizi[i].color = colors[floor];
                        LoadBoss(i, shuShanBoss[i].boss_sort);
                    }
                    // Highlights the remembered selection, which is 0 for a new panel.
                    SetSeletct(selectBossIndex);
                }
            }
            private void LoadBoss(int i, int bossID)
            {
                if (thingData[i] == null)
                    thingData[i] = new ThingData();                
                thingData[i].cid = bossID.ToString();
                object showInfo = JsonUtil.getMiniObject(configRoot, thingData[i].cid + ".material");
                if (showInfo != null)
                    thingData[i].material = showInfo.ToString();
                showInfo = JsonUtil.getMiniObject(configRoot, thingData[i].cid + ".model_src");
                // Name of the prefab inside the bundle; it falls back to srcCid when the config
                // has no model_src.
                thingData[i].modelSrc = showInfo != null ? showInfo.ToString() : thingData[i].srcCid;
                // Loads asynchronously and passes the pedestal index as the custom parameter that
                // OnLoadedBoss reads back.
                LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(thingData[i].srcCid, thingData[i].category), OnLoadedBoss, i, null, null, 2);
            }
            private void OnLoadedBoss(LoadParam param)
            {
                int i = (int)param.customParam;
                // The panel may be destroyed while the load is running; Destroy sets imgTaizi to
                // null, so the loaded result is then dropped.
                if (imgTaizi == null || thingData == null || imgTaizi[i] == null || thingData[i] == null) return;
                GameObject go = UnityEngine.Object.Instantiate((GameObject)param.assetbundle.Load(thingData[i].modelSrc, typeof(GameObject))) as GameObject;
                // Model scale by floor: 70, 50 and 60 for floors 0 to 2.
                int[] scaleArr = { 70, 50, 60 };
                // Parented to the pedestal so the model moves and hides with it.
                go.transform.parent = imgTaizi[i].transform;
                go.transform.localScale = Vector3.one * scaleArr[floor];
                go.transform.localEulerAngles = new Vector3(15f, 180f, 0);
                go.transform.localPosition = new Vector3(0, 50, -60);
                go.animation.Play("wait");
            }

            /// <summary>
            /// 点击选择boss
            /// </summary>            
            private void OnClick(GameObject go)
            {
                int index = int.Parse(go.name);
                if (index == selectBossIndex) return;
                SetSeletct(index);
                // Unlike a floor change, this does not call UpdateBossInfo; it sends
                // 'rGetShushanBossInfo' instead.
                AppFacade.getInstance().SendNotification("rGetShushanBossInfo");
            }

            /// <summary>
            /// Sets the old pedestal back to the plain image at 134x72, then gives the new one the
            /// larger selected image at 201x186; on the first call both indices are 0.
            /// </summary>
            private void SetSeletct(int index)
            {
                //去掉选中效果      
                imgTaizi[selectBossIndex].Url = GetImgUrl("Taizi");
                imgTaizi[selectBossIndex].setSize(134, 72);

                //选中
                selectBossIndex = index;
                imgTaizi[selectBossIndex].Url = GetImgUrl("selectTaizi");
                imgTaizi[selectBossIndex].setSize(201, 186);
            }

            public int GetSelectedBossSort()
            {
                // Returns 0 until bosses have been placed.
                if (thingData != null && selectBossIndex < thingData.Length)
                    return int.Parse(thingData[selectBossIndex].cid);
                return 0;
            }

            public void Show(bool isShow)
            {
                if (content != null)
                {
                    content.SetActive(isShow);
                    if (isShow)
                    {
                        // When a floor is shown again, this restarts the 'wait' animation on each
                        // pedestal's model; if child 1 has no Animation, child 0 is tried.
                        for (int i = 0; imgTaizi != null && i < imgTaizi.Length; i++)
                        {
                            if (imgTaizi[i].transform.childCount == 2)
                            {
                                Transform t = imgTaizi[i].transform.GetChild(1);
                                if (t != null)
                                {
                                    if (t.animation != null)
                                        t.animation.Play("wait");
                                    else
                                    {
                                        t = imgTaizi[i].transform.GetChild(0);
                                        if (t.animation != null) t.animation.Play("wait");
                                    }
                                }
                            }
                        }
                    }
                }


            }
            /// <summary>
            /// Pedestal images are always cleaned; model resources are released only when
            /// isUnloadModel is true, and the window passes false after the player entered a floor.
            /// </summary>
            public void Destroy(bool isUnloadModel)
            {
                if (imgTaizi != null)
                {
                    for (int i = 0; i < imgTaizi.Length; i++)
                    {
                        if (imgTaizi[i] != null)
                        {
                            imgTaizi[i].Clean();
                            imgTaizi[i] = null;
                        }
                    }
                    imgTaizi = null;
                }

                if (isUnloadModel && thingData != null)
                {
                    for (int i = 0; i < thingData.Length; i++)
                    {
                        if (thingData[i] != null)
                        {
                            LoadManager.getInstance().removeResource(UrlManager.ModelPath(thingData[i].srcCid, thingData[i].category));
                            thingData[i] = null;
                        }
                    }
                    thingData = null;
                }
            }
        }

    }
}
