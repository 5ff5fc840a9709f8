/*
 * Builds and runs the top-right corner of the main UI. It holds fixed controls (settings, mail,
 * hook toggle, stronger sprite, pause/exit) and two groups of icons: function icons on one row and
 * activity icons in a grid of five per row. Icons come from the "topRightIcon" config, gated by
 * player level, or are added and removed at runtime from activity updates. Their visibility
 * follows the scene id (canShowIcon) and function-open flags. After each change, refreshIconPos
 * packs the active icons into consecutive slots and OpenActivityPanel tweens them to those slots
 * or off to a hidden point, depending on the arrow toggle. Clicks on mail, settings and the
 * config-built or runtime-added icons all arrive at onClickHandler, which dispatches on the icon's
 * GameObject name.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace AssemblyCSharp
{
    /// <summary>
    /// Owns every GameObject it creates under content; the constructor publishes itself through the
    /// static instance, so the most recently constructed panel is the one other code reaches.
    /// </summary>
    public class TopRightPanel
    {
        /// <summary>
        /// Static, so a change affects every panel; it offsets the settings icon from the corner
        /// and moves the pause/exit control by one slot in refreshAllTipIcon.
        /// </summary>
        public static int setIconSize = 70;
        /// <summary>
        /// The last position passed to setLocation, kept so showEverything can tween back to it
        /// after sliding the panel away.
        /// </summary>
        private int px, py, pz;
        /// <summary>
        /// Anchor for the settings icon, computed once in the constructor; refreshAllTipIcon places
        /// the settings and pause/exit controls relative to it.
        /// </summary>
        private Vector3 setIconTopRight;
        private CustomInlayButton announceIcon;
        public UISprite hookIcon;
        private UISprite strongIcon;
        private CustomInlayButton settingIcon;
        public CustomInlayButton mailIcon;
        private CustomInlayButton rewardIcon;
        private CustomInlayButton fightingIcon;
        /// <summary>
        /// Assigned in the constructor, so it refers to the last panel built.
        /// </summary>
        public static TopRightPanel instance;

        private GameObject content;
        /// <summary>
        /// Expected to map the string keys "1", "2", … to dictionaries carrying "res" (icon name),
        /// "lv" (required level) and "type".
        /// </summary>
        private Dictionary<string, object> config;

        /// <summary>
        /// Function icons in display order; slot order in refreshIconPos and OpenActivityPanel
        /// follows list order, skipping inactive icons.
        /// </summary>
        private List<CustomInlayButton> functionIconList;
        /// <summary>
        /// Activity icons in display order, laid out five per row below the function row.
        /// </summary>
        private List<CustomInlayButton> activityIconList;
        /// <summary>
        /// The next free function slot. refreshData resets it, addNewIcon advances it, and
        /// refreshIconPos recounts it as the number of active function icons.
        /// </summary>
        private int functionIconIndex;
        /// <summary>
        /// The next free activity slot, used only for an icon's first position in addNewIcon;
        /// refreshIconPos repositions activity icons from their own count.
        /// </summary>
        private int activityIconIndex;
        private PauseAndExit pauseAndExit;
        /// <summary>
        /// Local position of slot 0 in the function row; activity rows start one step below it.
        /// </summary>
        private Vector2 firstPos;

        public AwardPanel awardPanel;

        private PlayFunPanel playFunPanel;

        private GameObject funcIconPanel;
        private GameObject activityIconPanel;
        private CustomInlayButton arrow;
        private CustomInlayButton wealthyIcon;
        public CustomInlayButton TWIcon;
        /// <summary>
        /// The last visibility asked of showAnnounce, reapplied whenever showTipsIcon or
        /// fubenExitState re-lays the corner.
        /// </summary>
        private bool isAnnounce = false;

        /// <summary>
        /// The last Hashtable given to updateActitvityIcon, replayed by showMenu(true) so the
        /// activity icons catch up after being hidden.
        /// </summary>
        private Hashtable activityObj;

        /// <summary>
        /// The icon width plus iconCrosswiseGap gives the slot step of 80 used both across and down
        /// in getIconPos.
        /// </summary>
        private int iconWidth = 75;
        private int iconHeight = 75;
        private int iconCrosswiseGap = 5;

        private int functionIconLineNum = 1;
        /// <summary>
        /// Stays false until the constructor has built the icons and sub-panels; updateOpenIconData
        /// does nothing before that.
        /// </summary>
        private bool isInitComplete = false;
        /// <summary>
        /// Arrow toggle state: true sends active icons to their slots, false sends them to the
        /// hidden point. refreshIconPos resets it to true unless a scene change is in progress.
        /// </summary>
        public bool IsOpen = true;

        /// <summary>
        /// Set by showLoveGiftIcon and combined with MainWinUtil.isOpenLoveGift whenever the
        /// LoveGift function flag is recomputed.
        /// </summary>
        private bool isOpenLoveGift = false;
        /// <summary>
        /// True while fubenExitState last reported a nonzero exit state.
        /// </summary>
        private bool isInFuben = false;
        /// <summary>
        /// Set the first time the fund icon is clicked; after that showFundTips no longer restarts
        /// the fund icon's effect.
        /// </summary>
        private bool isFundOpened = false;

        private bool isShowTipIcon = false;

        //新服活动Icon
        private List<int> showingList = new List<int>();
        /// <summary>
        /// Cleared or set as a side effect of every canShowIcon call, and also by showMenu;
        /// OpenActivityPanel does nothing while it is false.
        /// </summary>
        private bool isShowMenu = true;

        /// <summary>
        /// The icon chosen by GetNewBieIcon for the guide; AddNewIcon and ShowNewbie act on it and
        /// need it to be set first.
        /// </summary>
        private CustomInlayButton newbieIcon = null;
        public string newbieIconName = null;

        /// <summary>
        /// The construction order matters. Containers and fixed controls come first, then the icon
        /// lists, then refreshData, which creates the reward and playFun icons. createSubPanels
        /// needs those icons. isInitComplete is set only after that, so updateOpenIconData can lay
        /// everything out.
        /// </summary>
        public TopRightPanel(GameObject parent)
        {
            instance = this;

            // Every control is parented under this root, so setLocation and showEverything move
            // the whole corner at once.
            content = UICreate.createGameObject(parent, 0, 0, 0);
            content.name = "topRightPanel";
            content.gameObject.transform.localScale = new Vector3(1, 1, 1);

            // With setIconSize 70, integer division gives 70/2 = 35, so the anchor is (160-35-5,
            // -160-35-15) = (120, -210).
            setIconTopRight = new Vector3(160 - setIconSize / 2 - 5, -160 - setIconSize / 2 - 15, 0);
            // Slot 0 of the function row; slot n lies 80·n further left.
            firstPos = new Vector2(-75, -42);



            funcIconPanel = UICreate.createGameObject(content, 0, 0, 0);
            funcIconPanel.name = "funcIconPanel";
            funcIconPanel.transform.localScale = Vector3.one;

            // The arrow lives in this panel too, so showMenu hiding activityIconPanel also hides
            // the arrow.
            activityIconPanel = UICreate.createGameObject(content, 0, 0, 0);
            activityIconPanel.name = "activityIconPanel";
            activityIconPanel.transform.localScale = Vector3.one;

            // Sits on the same y as firstPos, to the right of slot 0; refreshIconPos shows it only
            // while at least one icon is active.
            arrow = UICreate.createCustomInlayButton(activityIconPanel, "Arrow", "arrow2_0", "arrow2_1", "", -17, -42, null, "MyUISettings");
            arrow.setSize(46, 46);
            arrow.isChangeState = true;
            arrow.onClick = OnArrowClick;

            if (pauseAndExit == null)
            {
                // Its active state and position are set later by refreshAllTipIcon, depending on
                // whether the player is in a fuben.
                pauseAndExit = UICreate.create<PauseAndExit>(content, 0, 0, 0);
                pauseAndExit.name = "pauseAndExit";
            }

            strongIcon = UICreate.createUISprite(content, "icon_stronger", 16, -205, OnStrongerClick);

            settingIcon = MainWinUtil.getInlayIcon(content, "setting", "setting_normal", "setting_normal", "", 50, 40, 0, 0);
            settingIcon.onClick = onClickHandler;
            settingIcon.transform.localScale = Vector3.one;

            mailIcon = MainWinUtil.getInlayIcon(content, "mail", "mail", "", "", 50, 40, 120, -280);
            mailIcon.onClick = onClickHandler;
            mailIcon.transform.localScale = Vector3.one;

            hookIcon = UICreate.createUISprite(content, "hookingOff", 23, -340, OnHookingChange);
            // Re-set with z = -10 so the sprite is drawn in front of the other controls on the
            // panel.
            hookIcon.transform.localPosition = new Vector3(23, -340, -10);
            hookIcon.depth = 2;

            settingIcon.setLocation(setIconTopRight.x, setIconTopRight.y, -10);

            // Runs refreshAllTipIcon with isInFuben still false, which hides pauseAndExit and puts
            // the settings icon at the anchor. It must follow the creation of both controls.
            showTipsIcon(false);

            config = ConfigManager.getInstance().getMiniJson("topRightIcon") as Dictionary<string, object>;

            // Both lists must exist before refreshData, because getIconByName and refreshIconPos
            // walk them.
            functionIconList = new List<CustomInlayButton>();
            activityIconList = new List<CustomInlayButton>();

            // In scene 60100 the player's stored level is overwritten with 1 before refreshData,
            // so only config entries with lv ≤ 1 pass isEnoughLv.
            if (PlayerData.getInstance().data.sceneId == 60100)
            {
                PlayerData.getInstance().data.lvl = 1;
            }
            refreshData();

            // Runs after refreshData because the sub-panels are built around rewardIcon and
            // fightingIcon, which refreshData assigns.
            createSubPanels();




            isInitComplete = true;
            // The first call that gets past the isInitComplete guard; it applies showMenu and
            // packs the icons.
            updateOpenIconData();

            // Sent last, so any handler that calls back into instance finds the lists, icons and
            // sub-panels already built.
            AppFacade.getInstance().SendNotification("sIsHaveLoginGift");
            AppFacade.getInstance().SendNotification("sObtainLoginGift");
            AppFacade.getInstance().SendNotification("sResourceRewardState");
        }

        void OnHookingChange(GameObject go)
        {
            HookControl.Instance.HookChange();
        }

        void OnStrongerClick(GameObject go)
        {
            // The static tab index is written before menuOpen is sent, so it is in place when the
            // settings window is opened by the notification.
            SettingWindow.tabIndex = 1;
            AudioUtil.biaoqianClickBtnSound();
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam(typeof(SettingWindow).Name, 0, 0, null));
        }


        void OnArrowClick(GameObject go)
        {
            // Flips the toggle and re-tweens the icons. The next refreshIconPos outside a scene
            // change sets IsOpen back to true.
            IsOpen = !IsOpen;
            OpenActivityPanel();
        }

        public Transform parent
        {
            get
            {
                // Exposes content's transform so other code can attach objects under this panel's
                // root.
                return content.transform;
            }
        }

        public void showMap(bool isShow = false)
        {

        }


        /// <summary>
        /// flag 0 uses the stored fuben state. Any other flag counts as in-fuben, which hides the
        /// icon; for example, setVisible passes 1 to force it hidden. If announceIcon is null, only
        /// isAnnounce is recorded.
        /// </summary>
        public void showAnnounce(bool isShow = false, int flag = 0/*用于区分areaFubenb and fightingFuben */ )
        {
            isAnnounce = isShow;


            if (this.announceIcon != null)
            {
                bool isFuben = (flag == 0 ? this.isInFuben : true);

                this.announceIcon.gameObject.SetActive(isShow && !isFuben);

                // The flash effect starts whenever the setting flag is on, even when the icon was
                // just hidden; clicking "announce" clears that flag.
                if (SettingData.getInstance().VoData.isAnnounceFlash)
                {
                    announceIcon.effectName = "GUI_xinshou_HDBJ_small";
                    announceIcon.playEffects(true);
                }
            }
        }

        public void setCurrentMapNameLabel()
        {
        }


        public void playWinMainIconEffects(object body)
        {
            // body is read as a Hashtable. With no "name" key it returns at once; a missing
            // "icon_bling" counts as 0. canShowIcon also rewrites isShowMenu as a side effect.
            Hashtable dict = body as Hashtable;
            if (!dict.ContainsKey("name"))
                return;
            string name = dict["name"].ToString();
            int iconBling = dict.ContainsKey("icon_bling") ? (int)dict["icon_bling"] : 0;
            CustomInlayButton selectIcon = getIconByName(name);
            if (!canShowIcon()) return;

        }

        public void reverseAllEffect(bool enable = true)
        {
            // Nothing changes while the panel root is inactive. Otherwise every icon in both lists
            // gets the same effect visibility.
            if (!content.activeSelf)
                return;

            CustomInlayButton icon;
            int i;
            int len = functionIconList.Count;
            for (i = 0; i < len; i++)
            {
                icon = functionIconList[i];
                icon.setEffectVisible(enable);
            }

            len = activityIconList.Count;
            for (i = 0; i < len; i++)
            {
                icon = activityIconList[i];
                icon.setEffectVisible(enable);
            }

        }

        public void changeHookStates(bool status)
        {
            if (status)
            {
                hookIcon.spriteName = "hookingOn";
            }
            else
            {
                hookIcon.spriteName = "hookingOff";
            }



            // After the sprite swap, MakePixelPerfect resizes the sprite to the new image's native
            // size.
            hookIcon.MakePixelPerfect();
        }

        internal void IsHideSettingIcon(bool p)
        {
            // p is the active state: true shows the settings icon, false hides it.
            settingIcon.gameObject.SetActive(p);
        }


        public void showTipsIcon(bool show)
        {
            // The flag is stored, then the fuben-dependent controls and the announce icon are laid
            // out again with the current state.
            isShowTipIcon = show;

            refreshAllTipIcon(isInFuben);
            showAnnounce(isAnnounce);


        }

        public void fubenExitState(FubenTypeVo s)
        {
            // Any nonzero exit state counts as being in a fuben and is passed to pauseAndExit. A
            // zero leaves pauseAndExit's state untouched, and refreshAllTipIcon then deactivates
            // it.
            isInFuben = s.fubenExitState != 0;


            if (s.fubenExitState != 0)
            {
                pauseAndExit.setState(s.fubenExitState);
            }

            refreshAllTipIcon(isInFuben);
            showAnnounce(isAnnounce, 0);
        }

        /// <summary>
        /// Positions relative to the anchor (120, -210). In scenes 30001 and 30101, pauseAndExit
        /// goes one slot left, to (50, -210); in any other fuben it goes one slot up, to (120,
        /// -140). The settings icon drops 15 to (120, -225) inside a fuben and returns to (120,
        /// -210) outside.
        /// </summary>
        public void refreshAllTipIcon(bool isFuben)
        {
            if (isFuben)
            {

                if (PlayerData.getInstance().data.sceneId == 30001 || PlayerData.getInstance().data.sceneId == 30101)
                {
                    pauseAndExit.setLocation(setIconTopRight.x - setIconSize, setIconTopRight.y, 0);
                }
                else if (FuBenUtil.isTowardsWelkin())
                {
                    pauseAndExit.setLocation(setIconTopRight.x, setIconTopRight.y + setIconSize, 0);
                }
                else
                {
                    pauseAndExit.setLocation(setIconTopRight.x, setIconTopRight.y + setIconSize, 0);
                }


                settingIcon.setLocation(setIconTopRight.x, setIconTopRight.y - 15, -10);
                // The hook icon is switched on for every fuben scene except map 60100; this method
                // never switches it off.
                if (!(int.Parse(MapConfig.currSceneId) == 60100))
                    hookIcon.gameObject.SetActive(true);


            }
            else
            {
                settingIcon.setLocation(setIconTopRight.x, setIconTopRight.y, -10);
            }

            // The pause/exit control is visible exactly while isFuben is true.
            pauseAndExit.gameObject.SetActive(isFuben);
            if (FuBenUtil.isArea(0) || FuBenUtil.isFightingFuBen(0) || FuBenUtil.isShenHua() || FuBenUtil.isCouplePK(0))
            {
                // In these modes the settings icon is hidden even outside a fuben. This method
                // only hides it; nothing here turns it back on.
                settingIcon.gameObject.SetActive(false);
            }
        }

        public void updateOpenIconData()
        {
            // Guards against calls made before the constructor finishes, because showMenu touches
            // the panels, strongIcon and the sub-panels.
            if (!isInitComplete) return;

            showMenu(isShowMenu);
            refreshIconPos();
        }

        /// <summary>
        /// Ties the named icon's active state to the function-open flag of modulaName. An unknown
        /// name is logged and ignored. No relayout happens, so the caller must run refreshIconPos.
        /// </summary>
        void UpdateOpenIcon(string iconName, string modulaName)
        {
            CustomInlayButton tmpicon = getIconByName(iconName);
            if (tmpicon == null)
            {
                DebugManager.LogError("no icon:" + iconName);
                return;
            }

            tmpicon.gameObject.SetActive(MainWinUtil.IsOpenedFunction(modulaName, false));
        }

        /// <summary>
        /// Returns the zero-based slot the named function icon holds, or would hold if shown, among
        /// active icons. For [A active, B inactive, C active], C gives count 2 → 1, and B gives 1+1
        /// = 2 → 1, meaning B would sit between A and C. A name not in the list returns -1.
        /// </summary>
        int getFuncBtnIndexByName(string name)
        {
            int iconNum = functionIconList.Count;
            int index = 0; int actuallyIndex = 0;
            bool res = false;
            for (int i = 0; i < iconNum; i++)
            {
                res = functionIconList[i].gameObject.activeSelf;
                if (res)
                {
                    actuallyIndex++;
                }

                if (functionIconList[i].name == name)
                {
                    if (!res) actuallyIndex++;
                    index = actuallyIndex;
                    break;
                }
            }

            return index - 1;
        }

        private void refreshData()
        {
            // Both counters restart because the loop below hands out slots again from zero.
            functionIconIndex = 0;
            activityIconIndex = 0;

            int posIndex = 0;
            // Only keys "1" to config.Count are visited, so entries must be numbered from 1
            // without gaps to all be reached; a missing key inside that range is skipped.
            for (int key = 1; key <= config.Count; key++)
            {
                object value;
                if (!config.TryGetValue(key.ToString(), out value))
                    continue;

                Dictionary<string, object> iter = value as Dictionary<string, object>;

                // The daily-task function flag is set before the level gate, so a player below the
                // required level gets it closed rather than left unchanged.
                if (iter["res"].ToString() == "dailyTask")
                    MainWinUtil.OpenFunction("DailyTaskWindow", isEnoughLv(Convert.ToInt32(iter["lv"])));

                if (!isEnoughLv(Convert.ToInt32(iter["lv"])))
                    continue;


                //刷新位置
                Vector2 pos = getIconPos(posIndex, Convert.ToInt32(iter["type"]));

                // Positions worked out here are provisional; IconOpenSwitch ends with
                // refreshIconPos, which repacks every active icon.
                string iconName = iter["res"].ToString();
                // Type 1 builds a function icon. Type 4 is added to the activity grid only when
                // absent (an existing one is skipped) and then falls through to the placement
                // below. Every other type is ignored.
                if (Convert.ToInt32(iter["type"]) == 1)
                {
                    posIndex = functionIconIndex;
                    functionIconIndex++;
                }
                else if (Convert.ToInt32(iter["type"]) == 4)
                {
                    if (getIconByName(iconName) == null)
                    {
                        addNewIcon(iconName, 2);
                    }
                    else
                        continue;
                }
                else
                {
                    continue;
                }

                //创建项
                CustomInlayButton tmpicon = getIconByName(iconName);

                // Existing icons are reused, so calling this again, for example from lvlUp, only
                // creates icons for newly reached levels.
                if (tmpicon == null)
                {
                    tmpicon = MainWinUtil.getInlayIcon(funcIconPanel, iconName, "icon_" + iconName, "click_Mask", "", 1, 1, (int)pos.x, (int)pos.y);
                    tmpicon.setDepth(2);
                    // The reward and playFun icons are remembered because the award and fun
                    // sub-panels are built around them.
                    if (iconName == "reward")
                        rewardIcon = tmpicon;
                    else if (iconName == "playFun")
                        fightingIcon = tmpicon;

                    functionIconList.Add(tmpicon);
                    tmpicon.onClick = onClickHandler;
                    tmpicon.data = iter;
                }

                tmpicon.setLocation((int)pos.x, (int)pos.y, -10);

                // Only icons that are already active are hidden when the scene disallows icons;
                // inactive icons are left as they are.
                if (tmpicon.gameObject.activeSelf) tmpicon.gameObject.SetActive(canShowIcon());
            }
            // During construction awardPanel is still null, so this returns at once; after lvlUp
            // it can mark the download icon.
            showDownIconEffect();

            IconOpenSwitch();

        }

        /// <summary>
        /// type 1 adds to the function row; any other value adds to the activity grid. The icon
        /// uses the full icon size, is wired to onClickHandler, and is relaid at once, which also
        /// resets the arrow to open.
        /// </summary>
        private CustomInlayButton addNewIcon(string name, int type)
        {
            Vector2 pos;
            CustomInlayButton icon;
            if (type == 1)
            {
                pos = getIconPos(functionIconIndex, 1);
                icon = MainWinUtil.getInlayIcon(funcIconPanel, name, "icon_" + name, "click_Mask", "", iconWidth, iconHeight, (int)pos.x, (int)pos.y);
                icon.onClick = onClickHandler;
                functionIconIndex++; ;
                functionIconList.Add(icon);
            }
            else
            {
                pos = getIconPos(activityIconIndex, 2);
                icon = MainWinUtil.getInlayIcon(activityIconPanel, name, "icon_" + name, "click_Mask", "", iconWidth, iconHeight, (int)pos.x, (int)pos.y);
                icon.onClick = onClickHandler;
                activityIconIndex++; ;
                activityIconList.Add(icon);
            }

            refreshIconPos();
            return icon;
        }

        internal void UpdateSAIcon(object body)
        {
            // body is the list of server activity ids currently running. The first pass removes
            // icons for tracked ids that are gone; the second adds or reactivates icons for the
            // current ids. Each icon name is read from the config key "icon.<id>".
            List<int> activityIdList = body as List<int>;

            for (int i = 0; i < showingList.Count; i++)
            {
                if (!activityIdList.Contains(showingList[i]))
                {
                    string iName = JsonUtil.getString(ServingActivityConfig.getConfig(), "icon." + showingList[i]);
                    if (getIconByName(iName) != null)
                    {
                        removeActivityIcon(getIconByName(iName));
                        // After Remove the next id shifts into index i, so i is stepped back to
                        // examine it. An id whose icon cannot be found stays in showingList.
                        showingList.Remove(showingList[i]);
                        i--;
                    }
                }
            }
            for (int i = 0; i < activityIdList.Count; i++)
            {
                string iName = JsonUtil.getString(ServingActivityConfig.getConfig(), "icon." + activityIdList[i]);
                CustomInlayButton icon = getIconByName(iName);
                if (icon == null)
                {
                    // Only newly created icons are tracked in showingList and start their effect;
                    // an icon that already exists is just reactivated.
                    icon = addNewIcon(iName, 2);
                    icon.playEffects(true);
                    showingList.Add(activityIdList[i]);
                }
                else
                {
                    icon.gameObject.SetActive(true);
                }
            }
            refreshIconPos();
        }

        /// <summary>
        /// Searches function icons first, then activity icons, by GameObject name, returning the
        /// first match or null. If both lists hold the same name, the function icon wins.
        /// </summary>
        public CustomInlayButton getIconByName(string iconName)
        {
            CustomInlayButton icon = null;
            CustomInlayButton tmp;
            int len = functionIconList.Count;
            int i = 0;
            for (; i < len; i++)
            {
                tmp = functionIconList[i];
                if (tmp.name == iconName)
                {
                    icon = tmp;
                    break;
                }
            }

            if (icon == null)
            {
                len = activityIconList.Count;
                i = 0;
                for (; i < len; i++)
                {
                    tmp = activityIconList[i];
                    if (tmp.name == iconName)
                    {
                        icon = tmp;
                        break;
                    }
                }
            }

            return icon;
        }

        private bool isEnoughLv(int lv)
        {
            int level = PlayerData.getInstance().data.lvl;
            // A level equal to the requirement passes; for example, lv 20 at level 20 is enough.
            return level >= lv;
        }

        /// <summary>
        /// Type 1 is one row going left: index 2 → x = -75 - 80·2 = -235, y = -42. Any other type
        /// is a grid of five per row starting one row lower: index 7 → column 2, x = -235; row
        /// 1+7/5 = 2, y = -42 - 160 = -202.
        /// </summary>
        private Vector2 getIconPos(int index, int type)
        {
            Vector2 pos = new Vector2();

            float posX;
            float posY;

            if (type == 1)
            {
                posX = firstPos.x - (iconWidth + iconCrosswiseGap) * index;
                posY = firstPos.y;
                pos = new Vector2(posX, posY);
            }
            else
            {
                posX = firstPos.x - (iconWidth + iconCrosswiseGap) * (index % 5);
                posY = firstPos.y - (iconWidth + iconCrosswiseGap) * (1 + index / 5);
                pos = new Vector2(posX, posY);
            }

            return pos;
        }



        public void showMenu(bool b)
        {
            // With b false, every icon except fund and aiFuben is deactivated, and the containers
            // and stronger sprite are hidden. With b true, the named icons follow their function
            // flags and the rest are shown.
            isShowMenu = b;
            ActivityIcon tmpIcon;
            int len = functionIconList.Count;


            // The sub-panels re-evaluate their own icons before this panel's lists are processed.
            if (awardPanel != null)
            {
                awardPanel.IconOpenSwitch();
            }

            if (playFunPanel != null)
            {
                playFunPanel.IconOpenSwitch();
            }
            for (int i = 0; i < len; i++)
            {
                tmpIcon = functionIconList[i];

                if (tmpIcon.name == "theFirstCharge" && b)
                {
                    tmpIcon.gameObject.SetActive(MainWinUtil.IsOpenedFunction("FirstCharge", false));
                    continue;
                }

                else if (tmpIcon.name == "reward" && b)
                {
                    tmpIcon.gameObject.SetActive(MainWinUtil.IsOpenedFunction(AwardPanel.module, false));
                    continue;
                }
                else if (tmpIcon.name == "playFun" && b)
                {
                    tmpIcon.gameObject.SetActive(MainWinUtil.IsOpenedFunction(PlayFunPanel.module, false));
                    continue;
                }
                else if (tmpIcon.name == "bosssystem" && b)
                {
                    tmpIcon.gameObject.SetActive(MainWinUtil.IsOpenedFunction("BossMainWindow", false));
                    continue;
                }
                else if (tmpIcon.name == "dayRecharge" && b)
                {
                    tmpIcon.gameObject.SetActive(MainWinUtil.IsOpenedFunction("DayRechargeWindow", false));
                    continue;
                }
                else if (tmpIcon.name == "fund")
                {
                    // The fund icon ignores b: it shows only while the fund flag is on and the
                    // first-charge function is closed.
                    tmpIcon.gameObject.SetActive(MainWinUtil.isOpenFund && !MainWinUtil.IsOpenedFunction("FirstCharge", false));
                    continue;
                }
                else tmpIcon.gameObject.SetActive(b);

            }

            len = activityIconList.Count;
            for (int i = 0; i < len; i++)
            {
                tmpIcon = activityIconList[i];

                if (tmpIcon.name == "aiFuben")
                {
                    // aiFuben also ignores b and always follows its function flag.
                    tmpIcon.gameObject.SetActive(MainWinUtil.IsOpenedFunction("aiFuBen", false));
                    continue;
                }
                else if (tmpIcon.name == "treasure" && b)
                {
                    tmpIcon.gameObject.SetActive(MainWinUtil.IsOpenedFunction("Treasure", false) && MainWinUtil.isOpenTreasure);
                    continue;
                }
                else if (tmpIcon.name == "loveGift" && b)
                {
                    // The LoveGift function flag is recomputed from both switches before it is
                    // read back to set the icon.
                    MainWinUtil.OpenFunction("LoveGift", isOpenLoveGift && MainWinUtil.isOpenLoveGift);
                    tmpIcon.gameObject.SetActive(MainWinUtil.IsOpenedFunction("LoveGift", false));
                    continue;
                }

                tmpIcon.gameObject.SetActive(b);
            }

            funcIconPanel.gameObject.SetActive(b);
            activityIconPanel.gameObject.SetActive(b);
            strongIcon.gameObject.SetActive(b);

            if (b)
            {
                // Replays the last activity update so the icons catch up with changes that arrived
                // while the menu was hidden; with no stored data it returns at once.
                updateActitvityIcon(activityObj);
            }

            refreshIconPos();
        }

        public void setLocation(int x, int y, int z = 0)
        {
            // Stored so showEverything can slide the panel back to this spot.
            this.px = x;
            this.py = y;
            this.pz = z;
            content.gameObject.transform.localPosition = new Vector3(x, y, z);
        }

        public bool canShowIcon()
        {
            // Scene ids up to 20000 show icons, and so do 30001, 30101, 40103, 40104 and 40113.
            // For example, 10400 → true and 30002 → false. Every call also writes isShowMenu,
            // overriding what showMenu set.
            int i = PlayerData.getInstance().data.sceneId;
            if (i > 20000 && i != 30001 && i != 30101 && i != 40103 && i != 40104 && i != 40113)
            {
                isShowMenu = false;
                return false;
            }
            else
            {
                isShowMenu = true;
                return true;
            }
        }

        /*更新活动图标*/
        public void updateActitvityIcon(object data)
        {
            // data must be a Hashtable with "refreshList", a List<ActivityListVO>. It is stored
            // for showMenu to replay. A non-Hashtable argument returns without clearing the stored
            // copy.
            activityObj = data as Hashtable;
            if (activityObj == null)
                return;

            List<ActivityListVO> list = activityObj["refreshList"] as List<ActivityListVO>;

            int i = 0;
            while (i < list.Count)
            {
                // An activity's icon is named after its index, so the index's string form finds
                // it.
                CustomInlayButton tmpIcon = getIconByName(list[i].index.ToString());
                int cd = list[i].left_time;
                bool b = list[i].isFlashing;
                if (tmpIcon == null)
                {
                    // Activity 100000021 never gets its own icon: state 2 shows a "panic" icon and
                    // opens panicBuying, and state 3 removes it. Nothing happens until awardPanel
                    // exists.
                    if (list[i].index == 100000021)
                    {
                        if (awardPanel == null)
                        {
                            i++;
                            continue;
                        }
                        if (list[i].state == 2)
                        {
                            if (getIconByName("panic") == null)
                            {
                                tmpIcon = addNewIcon("panic", 2);
                                tmpIcon.playEffects(true);
                            }
                            MainWinUtil.OpenFunction("panicBuying", true);
                        }

                        if (list[i].state == 3)
                        {
                            removeActivityIcon(getIconByName("panic"));
                            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("panicBuying", -1, 2, null));
                        }
                        i++;
                        continue;
                    }

                    // Other missing icons are created only for states 1 and 2; any other state for
                    // an unknown activity is skipped.
                    if (list[i].state == 1 || list[i].state == 2)
                    {
                        tmpIcon = addNewIcon(list[i].index.ToString(), 2);
                    }
                    else
                    {
                        i++;
                        continue;
                    }
                }

                if (tmpIcon.name == "100000019")
                    TWIcon = tmpIcon;

                // The label is cleared first so text from a previous state does not remain.
                tmpIcon.setText("");

                // State 0 and state 3 both remove the icon; state 3 also clears TWIcon, whichever
                // activity it is.
                if (list[i].state == 0)
                {
                    removeActivityIcon(tmpIcon);
                }
                else if (list[i].state == 1)
                {
                    // For 100000044 and 100000045 in state 1, condition 5 shows a localized label
                    // instead of a countdown; any other condition leaves the label empty.
                    if (list[i].index == 100000044 || list[i].index == 100000045)
                    {
                        if (list[i].condition == 5)
                        {
                            tmpIcon.setText(LanUtil.getValue("报名阶段"));
                        }
                    }
                    else
                    {
                        // The countdown starts from the entry's left_time.
                        tmpIcon.setCountDown(cd);
                    }
                }
                else if (list[i].state == 2)
                {
                    // The localized "101102" text is the default for state 2. Activities 100000044
                    // and 100000045 overwrite it with a label picked by condition and index.
                    tmpIcon.setText(LanUtil.getValue("101102"));

                    if (list[i].index == 100000044 || list[i].index == 100000045)
                    {
                        if (list[i].condition == 5)
                        {
                            tmpIcon.setText(LanUtil.getValue("报名阶段"));
                        }
                        else if (list[i].index == 100000044)
                            tmpIcon.setText(LanUtil.getValue("淘汰赛"));
                        else if (list[i].index == 100000045)
                            tmpIcon.setText(LanUtil.getValue("晋级赛"));
                    }
                }
                else if (list[i].state == 3)
                {
                    removeActivityIcon(tmpIcon);
                    TWIcon = null;
                }
                else if (list[i].state == 5)
                {
                    // State 5 opens a MonsterSiegeTips only when none is open. Activity 100000040
                    // passes scene 10400; 100000042 passes the entry's two random scenes.
                    if (list[i].index == 100000040)
                    {
                        if (MonsterSiegeTips.instance == null)
                        {
                            MonsterSiegeTips tips = UICreate.create<MonsterSiegeTips>(DataUtils.getMainUIGo, 0, 0, 0);
                            tips.init(cd, new int[] { 10400 });
                        }
                    }
                    else if (list[i].index == 100000042)
                    {
                        if (MonsterSiegeTips.instance == null)
                        {
                            MonsterSiegeTips tips = UICreate.create<MonsterSiegeTips>(DataUtils.getMainUIGo, 0, 0, 0);
                            tips.init(cd, new int[] { list[i].rand_scene1, list[i].rand_scene2 });
                        }
                    }
                }

                // The flash effect follows isFlashing on every update, so a flag that turns false
                // stops the effect.
                if (b)
                {
                    tmpIcon.playEffects(true);
                }
                else
                {
                    tmpIcon.playEffects(false);
                }

                // Reapplied for each entry; an empty list leaves the panels as they were.
                funcIconPanel.gameObject.SetActive(canShowIcon());
                activityIconPanel.gameObject.SetActive(canShowIcon());
                i++;
            }
        }

        void removeFunctionIconIcon(CustomInlayButton icon)
        {
            // Ignores null and icons not in the function list. Destroy is given the component
            // itself, and refreshIconPos runs either way.
            if (icon != null && functionIconList.IndexOf(icon) >= 0)
            {
                functionIconList.Remove(icon);
                icon.dispose();
                UnityEngine.GameObject.Destroy(icon);
                icon = null;
            }

            refreshIconPos();
        }

        void removeActivityIcon(CustomInlayButton icon)
        {
            if (icon != null && activityIconList.IndexOf(icon) >= 0)
            {
                // Removing from the list before destroying keeps the relayout below from touching
                // the icon; the whole GameObject is destroyed here.
                activityIconList.Remove(icon);
                icon.dispose();
                UnityEngine.GameObject.Destroy(icon.gameObject);
                icon = null;
            }

            refreshIconPos();
        }

        /// <summary>
        /// Packs active icons into consecutive slots; inactive icons keep their old positions. For
        /// [A active, B inactive, C active], A goes to (-75, -42) and C to (-155, -42).
        /// functionIconIndex ends as the count of active function icons.
        /// </summary>
        public void refreshIconPos()
        {
            CustomInlayButton tmp;
            Vector2 pos;
            int actualityIndex = 0;
            int actualityIndex1 = 0;
            functionIconIndex = 0;
            int len = 0;



            // Outside a scene change every relayout reopens the arrow, undoing a collapse the
            // player chose with the arrow.
            if (arrow != null && !LoadingScreen.isChangeScene)
            {
                arrow.showNormalState();
                IsOpen = true;
                arrow.Selected = false;
            }
            len = functionIconList.Count;
            for (int i = 0; i < len; i++)
            {
                tmp = functionIconList[i];
                if (tmp.gameObject.activeSelf)
                {
                    pos = getIconPos(actualityIndex, 1);
                    tmp.setLocation(pos.x, pos.y, -10);
                    actualityIndex++;
                    functionIconIndex++;
                }
            }

            len = activityIconList.Count;
            for (int i = 0; i < len; i++)
            {
                tmp = activityIconList[i];
                if (tmp.gameObject.activeSelf)
                {
                    pos = getIconPos(actualityIndex1, 2);
                    tmp.setLocation(pos.x, pos.y, -10);
                    actualityIndex1++;
                }
            }

            // The arrow shows only while at least one function or activity icon is active.
            arrow.gameObject.SetActive((actualityIndex != 0 || actualityIndex1 != 0));

            // Tweens the icons to the slots just assigned, or off screen if the arrow is closed.
            OpenActivityPanel();
        }

        /// <summary>
        /// Builds the award and fun panels once their icons exist (refreshData creates the icons).
        /// </summary>
        private void createSubPanels()
        {
            // rewardIcon and fightingIcon are tested with Unity's object truth check. Each panel
            // is built once, at (-190, -170), and starts disabled until its icon's click calls
            // showOrHide.
            if(awardPanel == null && rewardIcon)
            {
                awardPanel = new AwardPanel(content, rewardIcon);
                awardPanel.SetLocation(-190, -170, 0);
                awardPanel.SetEnable(false);
            }
            if(playFunPanel == null && fightingIcon)
            {
                playFunPanel = new PlayFunPanel(content, fightingIcon);
                playFunPanel.SetLocation(-190, -170, 0);
                playFunPanel.SetEnable(false);
            }
        }

        public void lvlUp()
        {
            // Runs refreshData again to create icons unlocked by the new level; existing icons are
            // reused.
            refreshData();
            createSubPanels();
            aiFubenIconButtonShow(MainWinUtil.IsOpenedFunction("aiFuBen", false),true);

            // The shop is opened at every level-up from 20 on; the extra task is shown only on
            // reaching exactly 33.
            if (PlayerData.getInstance().data.lvl >= 20)
                MainWinUtil.OpenFunction("shop", true);

            if (PlayerData.getInstance().data.lvl == 33)
            {
                TaskPanel.instance.showExtraTask();

                
            }

            if(awardPanel != null )
                awardPanel.RefreshIcon();

            // The download icon is removed when there is no download reward, or when both
            // resource-ignore flags are set.
            if(!AutoUpdateUtil.hasDownReward || (AutoUpdateUtil.isIngoreZipResource && AutoUpdateUtil.isIgnoreUpdateBgResource))
            {
                hideDownIcon();
            }
            if(playFunPanel != null)
                playFunPanel.RefreshIcon();
            
            // Reapplies function flags to the named icons, then re-tweens them.
            IconOpenSwitch();
            OpenActivityPanel();
            PackUtil.popNewEquip();
        }

        internal void refreshAwardPanel()
        {
            if (awardPanel != null)
                awardPanel.RefreshIcon();
        }

        /// <summary>
        /// Each named icon is hidden when canShowIcon is false and otherwise follows its function
        /// flag; absent icons are skipped. It ends by packing the icons again.
        /// </summary>
        void IconOpenSwitch()
        {
            CustomInlayButton dayIcon = getIconByName("dayRecharge");
            if (dayIcon != null)
            {
                if (!canShowIcon()) dayIcon.gameObject.SetActive(false);
                else dayIcon.gameObject.SetActive(MainWinUtil.IsOpenedFunction("DayRechargeWindow", false));
            }
            CustomInlayButton loginGift = getIconByName("logingift");
            if (loginGift != null)
            {
                if (!canShowIcon()) loginGift.gameObject.SetActive(false);
                else loginGift.gameObject.SetActive(MainWinUtil.IsOpenedFunction("LoginGiftWindow", false));
            }
            CustomInlayButton loveGift = getIconByName("loveGift");
            if (loveGift != null)
            {
                MainWinUtil.OpenFunction("LoveGift", isOpenLoveGift && MainWinUtil.isOpenLoveGift);
                if (!canShowIcon()) loveGift.gameObject.SetActive(false);
                else loveGift.gameObject.SetActive(MainWinUtil.IsOpenedFunction("LoveGift", false));
            }

            CustomInlayButton first = getIconByName("theFirstCharge");
            if (first != null)
            {
                // The first-charge effect starts only when not already playing, and only while the
                // static flag has not been cleared by a click or by ShowFirstChargeEffect.
                if (!first.isPlay) first.playEffects(isShowFirstChargeEffect);
                first.gameObject.SetActive(canShowIcon() && MainWinUtil.IsOpenedFunction("FirstCharge", false));
            }

            CustomInlayButton serving = getIconByName("servingActivity");
            if (serving != null)
            {
                if (!canShowIcon()) serving.gameObject.SetActive(false);
                else serving.gameObject.SetActive(MainWinUtil.IsOpenedFunction("openServerActivity", false));
            }
            if (rewardIcon != null)
            {
                if (!canShowIcon()) rewardIcon.gameObject.SetActive(false);
                else rewardIcon.gameObject.SetActive(MainWinUtil.IsOpenedFunction(AwardPanel.module, false));
            }
            if(fightingIcon != null)
            {
                if(!canShowIcon()) fightingIcon.gameObject.SetActive(false);
                else fightingIcon.gameObject.SetActive(MainWinUtil.IsOpenedFunction(PlayFunPanel.module, false));
            }

            // The fund icon is not gated by canShowIcon here, but the panels around it are.
            if (getIconByName("fund") != null) getIconByName("fund").gameObject.SetActive(MainWinUtil.isOpenFund && !MainWinUtil.IsOpenedFunction("FirstCharge", false));
            funcIconPanel.gameObject.SetActive(canShowIcon());
            activityIconPanel.gameObject.SetActive(canShowIcon());
            refreshIconPos();
        }

        public void showDownIconEffect()
        {
            // Needs awardPanel, which holds the "download" icon; the tip appears only when that
            // icon is active and the background update has finished.
            if (awardPanel == null) return;
            CustomInlayButton downIcon = awardPanel.GetIconByName("download");
            if (downIcon != null && downIcon.gameObject.activeSelf && AutoUpdateUtil.isUpdatingBgOver)
            {
                downIcon.ShowTips(true);
            }

        }

        public void hideDownIcon()
        {
            if (awardPanel == null) return;
            CustomInlayButton downIcon = awardPanel.GetIconByName("download");
            // The icon is removed only when no download reward is pending and the background
            // update has either finished or been ignored.
            if (downIcon != null && !AutoUpdateUtil.hasDownReward && (AutoUpdateUtil.isUpdatingBgOver || AutoUpdateUtil.isIgnoreUpdateBgResource))
            {
                downIcon.gameObject.SetActive(false);
                awardPanel.RemoveIcon(downIcon);
            }
        }

        public void updateMapLabel(int sceneId)
        {

        }



        /// <summary>
        /// In these PK and fuben modes isVisible is ignored: the corner is re-laid as if outside a
        /// fuben and the announce icon is forced hidden with flag 1. Otherwise the whole panel root
        /// follows isVisible.
        /// </summary>
        public void setVisible(bool isVisible)
        {
            //not show while in fuben ,1v1, 5v5
            if (FuBenUtil.isArea(0) || FuBenUtil.isFightingFuBen(0) || FuBenUtil.isCouplePK(0))
            {
                refreshAllTipIcon(false);
                showAnnounce(isAnnounce, 1);
            }
            else
                content.gameObject.SetActive(isVisible);
        }

        public void hideAllIconWithoutMap(bool isHide)
        {
        }

        public void hideHookIcon(bool isHide)
        {
            // Tested with Unity's object truth check, so a missing or destroyed sprite is skipped.
            if (hookIcon)
            {
                hookIcon.gameObject.SetActive(!isHide);
            }
        }

        public void updateSettingNotice()
        {
            // The first true flag in this order picks the performance level: shield all → 1, five
            // → 2, ten → 3, twenty → 4. If none is true, the current level is kept before the
            // visibility and map refresh.
            if (SettingData.getInstance().VoData.isShieldAllPlayer)
            {
                SettingControl.getInstance().perpormance_level = 1;
            }
            else if (SettingData.getInstance().VoData.isShowFivePlayer)
            {
                SettingControl.getInstance().perpormance_level = 2;
            }
            else if (SettingData.getInstance().VoData.isShowTenPlayer)
            {
                SettingControl.getInstance().perpormance_level = 3;
            }
            else if (SettingData.getInstance().VoData.isShowTwentyPlayer)
            {
                SettingControl.getInstance().perpormance_level = 4;
            }
            SettingControl.getInstance().setUserVisible();

            GlobalVar.map.fluencyMap();

        }

        public void showEverything(bool isShow)
        {
            // Showing tweens back to the position stored by setLocation. Hiding slides by (+570,
            // +360): from (0, 0, 0) it ends at (570, 360, 0). Effects are switched off before
            // sliding out, and both sub-panels are closed.
            if (isShow)
            {
                iTween.MoveTo(content.gameObject, iTween.Hash("position", new Vector3(px, py, pz),
                "time", MainWinUtil.flashShowTime, "islocal", true, "oncomplete", "SwithOutEnd"));
                reverseAllEffect(true);
            }
            else
            {
                reverseAllEffect(false);
                iTween.MoveTo(content.gameObject, iTween.Hash("position", new Vector3(px + 570,
                py + 360, pz), "time", MainWinUtil.flashHideTime, "islocal", true, "oncomplete", "SwithOutEnd"));

                if (awardPanel != null) awardPanel.SetEnable(false);
                if (playFunPanel != null) playFunPanel.SetEnable(false);
            }
        }

        public void delayReverseAllEffect()
        {
            reverseAllEffect();
        }

        public void returnClickActivityIcon(string id)
        {
            // Stops the effect on the named icon, if present.
            CustomInlayButton icon = getIconByName(id);
            if (icon != null)
            {
                icon.playEffects(false);
            }
        }

        public void updateSingleTipIcon()
        {
            showTipsIcon(true);
        }


        public void UpdateChargeIcon(int statue)
        {
            // With first charge closed, a scene change hides its icon and shows the fund icon at
            // once. Otherwise the disappear animation plays and the fund icon appears later
            // through a timer. With first charge open, its icon depends on both flags and the fund
            // icon is hidden by a timer.
            if (!MainWinUtil.IsOpenedFunction("FirstCharge", false))
            {
                if (LoadingScreen.isChangeScene)
                {
                    if (getIconByName("theFirstCharge"))
                    {
                        getIconByName("theFirstCharge").gameObject.SetActive(false);
                    }
                    if (getIconByName("fund") != null) getIconByName("fund").gameObject.SetActive(MainWinUtil.isOpenFund);
                }
                else
                {
                    disapperIcon("theFirstCharge");
                    FrameTimerManager.getInstance().add(40, 1, showFundIcon);
                }
            }
            else
            {
                if (getIconByName("theFirstCharge") != null) getIconByName("theFirstCharge").gameObject.SetActive(MainWinUtil.IsOpenedFunction("FirstCharge", false) && MainWinUtil.isOpenFristCharge);
                FrameTimerManager.getInstance().add(30, 1, hideFundIcon);
            }

            refreshIconPos();
        }

        /// <summary>
        /// Each timer callback removes its own FrameTimerManager registration after running.
        /// </summary>
        void showFundIcon()
        {
            if (getIconByName("fund") != null) getIconByName("fund").gameObject.SetActive(MainWinUtil.isOpenFund);
            refreshIconPos();
            FrameTimerManager.getInstance().remove(showFundIcon);
        }

        void hideFundIcon()
        {
            if (getIconByName("fund") != null) getIconByName("fund").gameObject.SetActive(false);
            refreshIconPos();
            FrameTimerManager.getInstance().remove(hideFundIcon);
        }

        /// <summary>
        /// Static, so it is shared by every panel; clicking the "WealthyIcon" icon clears it.
        /// </summary>
        private static bool isShowWealthyEffect = true;
        /// <summary>
        /// Static and shared; once cleared by a click or by ShowFirstChargeEffect, IconOpenSwitch
        /// no longer starts the first-charge effect.
        /// </summary>
        private static bool isShowFirstChargeEffect = true;

        /// <summary>
        /// Carries the icon name from disapperIcon to loadeffectComplete; a second call before the
        /// load finishes replaces it.
        /// </summary>
        string disapperIconName;
        GameObject iconDisapperEffect;
        /// <summary>
        /// The chain is: timer → PlayIconDisapper (sends the first-charge menuOpen and loads the
        /// effect) → loadeffectComplete (places the effect and hides the icon) → DestroyEffect
        /// (removes the effect and relays out).
        /// </summary>
        public void disapperIcon(string name)
        {
            disapperIconName = name;
            FrameTimerManager.getInstance().add(20, 1, PlayIconDisapper);
        }

        void PlayIconDisapper()
        {
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("FirstCharge", -1, 2, null));
            LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("Icon_disappear", "effects"), loadeffectComplete);
            FrameTimerManager.getInstance().remove(PlayIconDisapper);
        }

        void loadeffectComplete(LoadParam param)
        {
            // If the icon is gone by the time the bundle loads, no effect is spawned; the loaded
            // resource is released in both cases.
            if (getIconByName(disapperIconName))
            {
                iconDisapperEffect = UnityEngine.Object.Instantiate(param.assetbundle.Load("Icon_disappear")) as GameObject;
                iconDisapperEffect.transform.parent = content.transform;
                iconDisapperEffect.transform.localScale = Vector3.one;
                iconDisapperEffect.name = "Icon_disappearEffect";
                // The effect is parented to content and copies the icon's local position, so it
                // appears where the icon was before it is hidden.
                iconDisapperEffect.transform.localPosition = getIconByName(disapperIconName).transform.localPosition;
                EffectUitl.resetShader(iconDisapperEffect.transform);
                getIconByName(disapperIconName).gameObject.SetActive(false);
                FrameTimerManager.getInstance().add(15, 1, DestroyEffect);
            }

            LoadManager.getInstance().removeResource(param.url);
        }

        void DestroyEffect()
        {
            if (iconDisapperEffect != null)
                UnityEngine.Object.Destroy(iconDisapperEffect.gameObject);
            // Relayout happens after the effect is gone, closing the gap left by the hidden icon.
            refreshIconPos();
            FrameTimerManager.getInstance().remove(DestroyEffect);
        }

        internal void ShowFirstChargeEffect()
        {
            // Changes the first-charge icon from flashing to a tip mark and clears the static flag
            // so IconOpenSwitch does not restart the effect.
            if (getIconByName("theFirstCharge") != null)
            {
                getIconByName("theFirstCharge").ShowTips(true);
                isShowFirstChargeEffect = false;
                getIconByName("theFirstCharge").playEffects(false);
            }
        }

        void onClickHandler(GameObject go)
        {
            // Icons report a single click, treated here as a press.
            onClickHandler(go, true);
        }

        void onClickHandler(GameObject go, bool press)
        {
            if (!press)
                return;

            // go must carry a CustomInlayButton. Its GameObject name picks the action, and widPos
            // is passed only to the windows that open next to their icon.
            ActivityIcon tmpIcon = go.GetComponent<CustomInlayButton>();
            MyVector widPos = MainWinUtil.getGoPosInWindow(tmpIcon.gameObject);

            switch (tmpIcon.name)
            {
                case "map":
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("mapWorld", 0, 1, widPos));
                    break;
                case "announce":
                    // Clearing isAnnounceFlash keeps showAnnounce from restarting the effect on
                    // later calls.
                    if (announceIcon != null)
                    {
                        announceIcon.setEffectVisible(false);
                        SettingData.getInstance().VoData.isAnnounceFlash = false;
                    }
                    SettingData.getInstance().VoData.IsOpenAnnouncement = true;
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam(typeof(SettingWindow).Name, 0, 0, null));
                    break;
                case "setting":
                    // Ignored while a newbie guide is running.
                    if (!NewBieUtil.IsGuiding())
                        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam(typeof(SettingWindow).Name, 0, 1, widPos));
                    break;
                case "mail":
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("mail", 0, 0, null));
                    AppFacade.getInstance().SendNotification("sClickTipIcon", TipsIconVo.GetModuleIdByName("mail"));
                    break;
                case "reward":
                    // The reward and playFun sub-panels are toggled in place; both exist only once
                    // createSubPanels has found their icons.
                    awardPanel.showOrHide();
                    break;
                case "playFun":
                    playFunPanel.showOrHide();
                    break;
                case "theFirstCharge":
                    (tmpIcon as CustomInlayButton).ShowTips(false);
                    (tmpIcon as CustomInlayButton).playEffects(false);
                    isShowFirstChargeEffect = false;
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("FirstCharge", 0, 0, null));
                    break;
                case "accrualRecharge":
                    (tmpIcon as CustomInlayButton).ShowTips(false);
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("accrualRechareWindow", 0, 0, null));
                    break;
                case "100000018":
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam(typeof(BossMainWindow).Name, 0, 0, null));
                    break;
                case "dayRecharge":
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam(typeof(DayRechargeWindow).Name, 0, 1, widPos));
                    break;
                case "dailyTask":
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam(typeof(DailyTaskWindow).Name, 0, 0, null));
                    break;
                case "xianzhong":
                    (tmpIcon as CustomInlayButton).ShowTips(false);
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("greenFieldWindow", 0, 0, null));
                    break;
                case "WealthyIcon":
                    isShowWealthyEffect = false;
                    (tmpIcon as CustomInlayButton).ShowTips(false);
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam(typeof(WealthyFromSkyWindow).Name, 0, 0, null));
                    break;
                case "100000020":
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam(typeof(FECarInfoWindow).Name, 0, 0, null));
                    break;
                case "100000007":
                    FactionHegemontRankWindow.getInstance().show();
                    break;
                case "100000024":
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam(typeof(WonderActivityWindow).Name, 0, 0, null));
                    break;
                case "100000031":
                    ActivityWindow.activityId = 100000031;//特卖
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("activity", 0, 0, null));
                    break;
                case "bosssystem":
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam(typeof(BossMainWindow).Name, 0, 0, null));
                    AppFacade.getInstance().SendNotification("sClickTipIcon", TipsIconVo.GetModuleIdByName("bosssystem"));
                    break;
                case "100000034":
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("factionsiegeaction", 0, 1, null));
                    break;
                case "100000041":
                    // Sends the fixed destination built by RandomPoint.
                    AppFacade.getInstance().SendNotification("sTransferToSpecialPosition", RandomPoint());
                    break;
                case "openServerActivity":
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("openServerActivity", 0, 0, null));
                    (tmpIcon as CustomInlayButton).playEffects(false);
                    break;
                case "combineServerActivity":
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("combineServerActivity", 0, 0, null));
                    (tmpIcon as CustomInlayButton).playEffects(false);
                    break;
                case "spanServerActivity":
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("spanServerActivity", 0, 0, null));
                    (tmpIcon as CustomInlayButton).playEffects(false);
                    break;
                case "dailyServerActivity":
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("dailyServerActivity", 0, 0, null));
                    (tmpIcon as CustomInlayButton).playEffects(false);
                    break;
                case "festivalServerActivity":
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("festivalServerActivity", 0, 0, null));
                    (tmpIcon as CustomInlayButton).playEffects(false);
                    break;
                case "panic":
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("panicBuying", 0, 0, null));
                    (tmpIcon as CustomInlayButton).playEffects(false);
                    break;
                case "fund":
                    // Recorded so showFundTips stops restarting the fund effect.
                    isFundOpened = true;
                    (tmpIcon as CustomInlayButton).playEffects(false);
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam(typeof(FundWindow).Name, 0, 0, null));
                    break;
                case "treasure":
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("Treasure", 0, 0, null));
                    break;
                case "logingift":
                    // showWin is set before the request so the login gift window opens when the
                    // reply arrives.
                    LoginGiftDataCenter.showWin = true;
                    AppFacade.getInstance().SendNotification("sObtainLoginGift");
                    break;
                case "ZhenMo":
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("MagicTower", 0, 0, null));
                    break;
                case "100000043":
                    AppFacade.getInstance().SendNotification("sKillPeople");
                    break;
                case "100000044":
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("peakVS", 0, 0, null));
                    break;
                case "100000045":
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("peakVS", 0, 0, null));
                    break;
                case "loveGift":
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("LoveGift", 0, 0, null));
                    break;
                // Numeric activity ids that are not listed are sent as sClickActivity, and
                // festival icons open the festival window. A name that is neither a festival nor a
                // number sends nothing.
                default:
                    //这里处理节日的
                    if (ServingActivityConfig.isFestival(tmpIcon.name))
                    {
                        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("festivalServerActivity", 0, 0, null));
                        (tmpIcon as CustomInlayButton).playEffects(false);
                    }
                    else
                    {
                        (tmpIcon as CustomInlayButton).playEffects(false);
                        int activityId;
                        if (int.TryParse(tmpIcon.name, out activityId))
                            AppFacade.getInstance().SendNotification("sClickActivity", activityId);
                    }
                    break;
            }
        }
        public void OpenActivityPanel()
        {
            // Does nothing while the scene hides icons.
            if (!isShowMenu)
                return;

            if (IsOpen)
                arrow.showNormalState();
            else
                arrow.showClickState();


            CustomInlayButton tmpIcon;
            int index = 0;
            int len = activityIconList.Count;
            // Active icons are counted in list order, giving the same slots refreshIconPos
            // assigns; inactive icons are skipped and take no slot.
            for (int i = 0; i < len; i++)
            {
                tmpIcon = activityIconList[i];
                if (!tmpIcon.gameObject.activeSelf)
                    continue;

                if (IsOpen)
                {
                    iTween.MoveTo(tmpIcon.gameObject, iTween.Hash("position", new Vector3(getIconPos(index, 2).x, getIconPos(index, 2).y, -10),
                    "time", MainWinUtil.newIconShowTime, "islocal", true));
                }
                else
                {
                    // Closed icons are tweened to (350, -120, 700); an icon already at x 350 is
                    // not tweened again.
                    if (tmpIcon.transform.localPosition.x != 350)
                    {
                        iTween.MoveTo(tmpIcon.gameObject, iTween.Hash("position", new Vector3(350, -120, 700),
                        "time", MainWinUtil.newIconShowTime, "islocal", true));
                    }
                }

                index++;
            }

            index = 0;
            len = functionIconList.Count;
            for (int i = 0; i < len; i++)
            {
                tmpIcon = functionIconList[i];
                if (!tmpIcon.gameObject.activeSelf)
                    continue;

                if (IsOpen)
                {
                    iTween.MoveTo(tmpIcon.gameObject, iTween.Hash("position", new Vector3(getIconPos(index, 1).x, getIconPos(index, 1).y, -10),
                    "time", MainWinUtil.newIconShowTime, "islocal", true));
                }
                else
                {
                    if (tmpIcon.transform.localPosition.x != 350)
                    {
                        iTween.MoveTo(tmpIcon.gameObject, iTween.Hash("position", new Vector3(350, -120, 700),
                        "time", MainWinUtil.newIconShowTime, "islocal", true));
                    }
                }

                index++;
            }
        }

        public void updateRechargeIcon(int num)
        {
            // The count is written onto the recharge icon, and the tip shows only for a positive
            // count.
            if (getIconByName("accrualRecharge") != null)
            {
                getIconByName("accrualRecharge").setNumData(num);
                getIconByName("accrualRecharge").ShowTips(num > 0);
            }
        }


        public void removeAccrualRechargeIcon()
        {
            CustomInlayButton icon = getIconByName("accrualRecharge");
            if (icon != null)
            {
                removeFunctionIconIcon(icon);
                refreshIconPos();
            }
        }

        public void RemoveDayRechargeIcon()
        {
        }

        public void AddDayRechargeIcon()
        {
        }

        public void CustInlayBtnShowTips(string iconName, bool isShow)
        {
            // The icon is looked up in this panel, then the fun sub-panel, then the award
            // sub-panel.
            CustomInlayButton iconBtn = null;
            iconBtn = getIconByName(iconName);
            if (iconBtn == null && awardPanel != null) iconBtn = awardPanel.GetIconByName(iconName);
            if (iconBtn == null && playFunPanel != null) iconBtn = playFunPanel.GetIconByName(iconName);

            if (iconBtn == null && iconName == "festivalServerActivity")
            {
                // Finds the first tracked activity id of at least 5. List.Find returns 0 when none
                // matches, which ends the call.
                int a = showingList.Find(i => i >= 5);
                if (a == 0)
                    return;
                iconName = JsonUtil.getString(ServingActivityConfig.getConfig(), "icon." + a);
                if (getIconByName(iconName) != null)
                    getIconByName(iconName).ShowTips(isShow);
                else DebugManager.LogError("other festival icon is null");
            }
            if (iconBtn != null)
            {
                // For "challenge", isShow is ignored: the tip shows when either tip status 1010 or
                // 1026 equals 1.
                if (iconName == "challenge")
                {
                    iconBtn.ShowTips(TipsIconVo.tipsStatue[1010] == 1 || TipsIconVo.tipsStatue[1026] == 1);
                }
                else
                    iconBtn.ShowTips(isShow);
            }

            // A sub-panel holding the icon recomputes its combined tip state.
            if (awardPanel != null && awardPanel.GetIconByName(iconName) != null)
                awardPanel.SetTipsData();
            if (playFunPanel != null && playFunPanel.GetIconByName(iconName) != null)
                playFunPanel.SetTipsData();
        }

        public void UpdataWonderActivityIcon(object data)
        {
            // The icon that opens the wonder activities (100000024) shows its tip while an award waits.
            CustInlayBtnShowTips("100000024", (data as List<Proto.PActPanelInfo>).Exists(a => a.reward_count > 0));
        }

        public void aiFubenIconButtonShow(bool isShow, bool isReflashPos = true)
        {
            // Only the activity list is searched; with no "aiFuben" icon nothing changes.
            if (activityIconList == null)
            { return; }
            CustomInlayButton tmpIcon;
            int len = activityIconList.Count;

            CustomInlayButton aiFu = null;
            for (int i = 0; i < len; i++)
            {
                tmpIcon = activityIconList[i];
                if (tmpIcon.name == "aiFuben")
                {
                    aiFu = tmpIcon;
                    break;
                }
            }
            if (aiFu == null)
                return;

            aiFu.gameObject.SetActive(isShow);
            if (isReflashPos)
            {
                refreshIconPos();
            }
        }

        private BaseVo RandomPoint()
        {
            // Returns the same destination on every call: scene 10400 at (5900, 6485).
            return new BaseVo() { sceneId = 10400, posX = 5900, posY = 6485 };
        }

        internal void CreateReward()
        {
        }

        internal void IsShowWealthyIcon()
        {
        }

        /// <summary>
        /// Searches this panel first. If the icon is found in the fun or award sub-panel, the
        /// button that opens that panel (fightingIcon or rewardIcon) is returned instead, so the
        /// guide points at a visible control. An inactive result is shown through AddNewIcon.
        /// </summary>
        public CustomInlayButton GetNewBieIcon(string iconName)
        {
            newbieIconName = iconName;
            newbieIcon = getIconByName(iconName);
            if (newbieIcon == null)
            {
                newbieIcon = playFunPanel != null ? playFunPanel.GetIconByName(iconName) : null;
                if (newbieIcon == null)
                {
                    newbieIcon = awardPanel != null ? awardPanel.GetIconByName(iconName) : null;
                    if (newbieIcon != null) newbieIcon = rewardIcon;
                }
                else
                    newbieIcon = fightingIcon;
            }


            if (newbieIcon != null && !newbieIcon.gameObject.activeSelf)
            {
                AddNewIcon();

            }

            return newbieIcon;
        }

        public void ShowNewbie(bool isOnlyTip = false)
        {
            // isOnlyTip ends the guide; otherwise the guide is shown on the icon from
            // GetNewBieIcon, if any.
            if (isOnlyTip)
                NewBieUtil.GuideOver();
            else if (newbieIcon != null)
                NewBieUtil.ShowGuiding(newbieIcon, null, 0, 0.01f);
        }

        public void AddNewIcon()
        {
            // newbieIcon must be set, normally by GetNewBieIcon. With active A and C at slots 0
            // and 1 and B hidden between them, B gets slot 1 and C is tweened to slot 2.
            int newAddIndex = getFuncBtnIndexByName(newbieIcon.name);

            int iconNum = functionIconList.Count;

            int index = 0;
            for (int i = 0; i < iconNum; i++)
            {

                if (functionIconList[i].gameObject.activeSelf)
                {
                    if (i > newAddIndex)
                    {
                        index++;
                        Vector2 newPos = getIconPos(newAddIndex + index, 1);
                        iTween.MoveTo(functionIconList[i].gameObject, iTween.Hash("position",
                            new Vector3(newPos.x, newPos.y, -10), "time", MainWinUtil.newIconShowTime, "islocal", true));
                    }
                }
            }
            Vector2 pos = getIconPos(newAddIndex, 1);
            // The icon is activated before the relayout so it is counted in the packing, then
            // snapped to its slot.
            newbieIcon.gameObject.SetActive(true);
            refreshIconPos();
            newbieIcon.setLocation(pos.x, pos.y, -10);
        }

        internal void showFundTips(bool show)
        {
            if (getIconByName("fund") != null)
            {
                getIconByName("fund").ShowTips(show);
                // The tip follows show. The effect restarts only before the first fund click, and
                // only while FundUtil reports no active awards.
                if (!isFundOpened && FundUtil.ActiveAwardNum == 0)
                    getIconByName("fund").playEffects(true);
            }
        }

        public void updateLoginGift(object data)
        {
            Hashtable dict = data as Hashtable;
            // updateType 0 creates the icon if needed and shows it; since type 4 is not 1,
            // addNewIcon puts it in the activity grid. 1 removes it and closes the function, then
            // returns before the tip step. 2 and any other value only update the tip.
            int updateType = (int)dict["updateType"];
            bool showTip = (bool)dict["isActive"];
            CustomInlayButton giftIcon = getIconByName("logingift");
            switch (updateType)
            {
                case 0:
                    if (giftIcon == null) giftIcon = addNewIcon("logingift", 4);
                    if (giftIcon != null && !giftIcon.gameObject.activeSelf) giftIcon.gameObject.SetActive(true);
                    MainWinUtil.OpenFunction("LoginGiftWindow", true);
                    break;
                case 1:
                    if (giftIcon != null)
                    {
                        removeActivityIcon(giftIcon);
                        MainWinUtil.OpenFunction("LoginGiftWindow", false);
                    }
                    return;
                case 2:
                    break;
            }

            if (giftIcon != null)
            {
                giftIcon.ShowTips(showTip);
            }
        }

        internal void showLoveGiftIcon(bool p)
        {
            // The flag is kept even when the icon is absent, so later IconOpenSwitch and showMenu
            // calls use it for the LoveGift function.
            if (getIconByName("loveGift") != null) getIconByName("loveGift").gameObject.SetActive(p);
            isOpenLoveGift = p;
            refreshIconPos();
        }
    }
}
