/*
 * Manages a pop-up tray of reward icons (welfare, login gift, online rewards, level award) opened
 * from an external reward button. Notification handlers create an icon on first need and cache it
 * in its field, update its red dot, or remove it. Each handler then calls SetTipsData, which
 * lights the external button when any tray icon has a tip. Layout matches FightingPanel: new icons
 * take a slot from the list count, and opening the tray repacks only the active icons. Clicking an
 * icon dispatches on its name and closes the tray, and clicking anywhere else toggles it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
using System;

public class RewardPanel
{
		private GameObject content;
        private UISprite bg;
        private bool showTips;
        public bool show = false;
        /// <summary>
        /// External button whose red dot mirrors the combined tip state of the tray icons; it is
        /// set from the constructor argument.
        /// </summary>
        public CustomInlayButton rewardIcon;
        private CustomInlayButton welfareBtn;
        private CustomInlayButton logingiftBtn;
        private CustomInlayButton onLineRewardsBtn;
        private CustomInlayButton lvAwardIcon;
        private CustomInlayButton npcShopIcon;
        private bool IsLoginActive;
        private List<CustomInlayButton> iconList = new List<CustomInlayButton>();
        public static RewardPanel instance;

        public int x;
        public int y;

        /// <summary>
        /// Column step is 76 + 6 = 82, giving row x positions -120, -38, 44 and 126.
        /// </summary>
        private int IconWidth = 76;
        private int IconHeight = 74;
        private int IconPadding = 6;
        private Dictionary<string, Vector3> iconPosDic = new Dictionary<string, Vector3>();
        private UIPanel uiPanel;
		public RewardPanel (GameObject Parent, CustomInlayButton Btn)
		{
			instance = this;
			rewardIcon = Btn;
			content = UICreate.createGameObject (Parent, 0, 0, 0);
			content.name = "RewardPanel";
			content.gameObject.transform.localScale = Vector3.one;

            bg = UICreate.createUISprite(content, "rewardBlcakBg", 0, 0);
            bg.pivot = UIWidget.Pivot.Bottom;
            bg.transform.localScale = Vector3.one;
            bg.SetDimensions(320, 100);
            bg.transform.localPosition = new Vector3(0, 90, 0);

            BoxCollider bc = content.gameObject.AddComponent<BoxCollider>();
            bc.size = new Vector3(1136, 640, 0);
            bc.center = Vector3.zero;
            UIEventListener listener = content.AddComponent<UIEventListener>();
            listener.onClick = thisClick;

            uiPanel = content.AddComponent<UIPanel>();
            uiPanel.depth = PopupUtil.getNewDepth();
        }

        private void thisClick(GameObject go)
        {
            showOrHide();
        }

        public void showOrHide()
        {
            show = !show;
            for (int i = 0, count = iconList.Count; i < count; i++)
            {
                CustomInlayButton icon = iconList[i];
                icon.setEffectVisible(show);
            }
            SetEnable(show);
            if (show)
            {
                bg.transform.localPosition = new Vector3(0, 90, 0);
                ResetAllIconPos();
                checkNewbie();
            }
        }
        /// <summary>
        /// Packs active icons into rows of four in list order and records each one's position by
        /// name. The background ends at height 100 for one to four active icons and 180 for more.
        /// </summary>
        private void ResetAllIconPos()
        {
            int validCount = iconList.Count;
            Vector2 pos;
            int firstLineCount = 0;
            for (int i = 0; i < validCount; i++)
            {
                if (iconList[i].gameObject.activeSelf)
                {
                    if (firstLineCount < 4)
                    {
                        pos = new Vector3(-120 + (IconWidth + IconPadding) * firstLineCount, 40, 0);
                        bg.SetDimensions(320, 100);
                        iconList[i].setLocation(pos.x, pos.y, -10);
                        firstLineCount++;
                    }
                    else
                    {
                        pos = new Vector3(-120 + (IconWidth + IconPadding) * (firstLineCount - 4), -40, 0);
                        bg.SetDimensions(320, 180);
                        iconList[i].setLocation(pos.x, pos.y, -10);
                        firstLineCount++;
                    }

                    iconPosDic[iconList[i].name] = pos;
                }
            }
        }


		/// <summary>
		/// Requires that an icon named "divine" was placed by addNewIcon or ResetAllIconPos;
		/// otherwise the dictionary indexer throws KeyNotFoundException.
		/// </summary>
		public Vector3 getDivineIconPos ()
		{
			return iconPosDic ["divine"];
		}


		private CustomInlayButton addNewIcon (string name) {
			Vector2 pos;
			// Example: with three icons already listed, the new one goes to x = -120 + 82*3 = 126,
			// y = 40. With five listed, it goes to x = -38, y = -40 and the background grows to
			// 180.
			if (iconList.Count < 4) {// stack on bottom of screen
				pos = new Vector3 (-120 + (IconWidth + IconPadding) * iconList.Count, 40, 0);
				bg.SetDimensions (320, 100);
			} else {// add one more line
				pos = new Vector3 (-120 + (IconWidth + IconPadding) * (iconList.Count-4), -40, 0);
				bg.SetDimensions (320, 180);
			}
            CustomInlayButton icon = MainWinUtil.getInlayIcon(content, name, "icon_" + name, "click_Mask", "", IconWidth, IconHeight, (int)pos.x, (int)pos.y);
			icon.setDepth (5);

			icon.onClick = onClickHandler;
            iconPosDic [name] = pos;
			iconList.Add (icon);
            // Every icon addition also broadcasts "showReward".
            AppFacade.getInstance().SendNotification("showReward");
            return icon;
		}



		/// <summary>
		/// A null icon is ignored. Otherwise the icon is disposed, the remaining active icons are
		/// repacked and the aggregate red dot is recomputed, so callers returning right after this
		/// still get an updated tip state.
		/// </summary>
		private void RemoveIcon (CustomInlayButton icon) {
			if (icon == null)
				return;
			
			iconList.Remove (icon);
			icon.dispose ();

            ResetAllIconPos ();
            SetTipsData();
		}

        private CustomInlayButton CreateWelfareIcon()
        {
            // Only players at levels 15 through 9999 get the icon; outside that range this returns
            // null and nothing is created. The button is built once, cached in welfareBtn, and the
            // "welfare" function is marked as opened.
            if (PlayerData.getInstance().data.lvl < 15 || PlayerData.getInstance().data.lvl > 9999) return null;
            CustomInlayButton btn = welfareBtn;
            if (btn == null)
            {
                btn = addNewIcon("welfare");
                welfareBtn = btn;
                MainWinUtil.OpenFunction("welfare", true);
            }
            return btn;
        }

		private void onClickHandler (GameObject go) {
			ActivityIcon icon = go.GetComponent<CustomInlayButton> ();
			MyVector pos = MainWinUtil.getGoPosInWindow(icon.gameObject);
			string buttonName = icon.name;
			// The icon's GameObject name selects the action. The login gift is claimed directly by
			// notification, while the other icons open their window through "menuOpen", passing
			// the icon's window position. Unmatched names do nothing except close the tray.
			switch (buttonName) {
			case "logingift":
				AppFacade.getInstance ().SendNotification ("sObtainLoginGift");
				break;
			case "onLineRewards":
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("OnlineAwardWindow", 0, 1, pos));
                break;
            case "welfare":
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("welfare", 0, 1, pos));
                break;
            case "LevelAward":
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("LevelAward", 0, 1, pos));
                break;
		}
			SetEnable (false);
		}

        /// <summary>
        /// Expects a Hashtable with an int "award_num". The welfare icon is created on demand,
        /// which may fail for an ineligible level and end the call. A positive count shows its red
        /// dot.
        /// </summary>
        public void welfareNoti(object data)
        {
            Hashtable info = data as Hashtable;
            CustomInlayButton btn = welfareBtn;
            if (btn == null)
            {
                btn = CreateWelfareIcon();
                if (btn == null) return;
            }
            int num = (int)info["award_num"];
            btn.ShowTips(num > 0);
            SetTipsData ();
        }

        /// <summary>
        /// The local logingiftBtn shadows the field and is written back after creation.
        /// IsLoginActive is stored before the switch whatever the update type.
        /// </summary>
        public void updateLoginGift(object data)//0：创建 1：删除 2：刷新红点+按钮状态
        {
            Hashtable info = data as Hashtable;
            int type = (int)info["updateType"];
            bool isActive = (bool)info["isActive"];
            CustomInlayButton logingiftBtn = this.logingiftBtn;
            IsLoginActive = isActive;
            switch (type)
            {
                case 0:
                    if (logingiftBtn == null)
                        logingiftBtn = addNewIcon("logingift");
                    this.logingiftBtn = logingiftBtn;
                    MainWinUtil.OpenFunction("LoginGiftWindow", true);
                    break;
                // Removal clears the cached field and returns early; RemoveIcon already recomputes
                // the aggregate tip, so the shared tip refresh below is not needed.
                case 1:
                    if (logingiftBtn != null)
                    {
                        if (this.logingiftBtn) this.logingiftBtn = null;
                        RemoveIcon(logingiftBtn);
                    }
                    return;
                // Type 2, and any unlisted type, skips creation and only refreshes the red dot
                // from isActive and then the aggregate.
                case 2:
                    break;
            }
            if (logingiftBtn != null)
            {
                logingiftBtn.ShowTips(isActive);
            }
            SetTipsData();
        }

        /// <summary>
        /// Only refreshes an existing welfare icon's red dot from WelfareUtil.notice_num; it never
        /// creates the icon.
        /// </summary>
        public void updateWelfareIcon(object data)
        {
            CustomInlayButton btn = welfareBtn;
            if (btn == null) return;
            btn.ShowTips(WelfareUtil.notice_num > 0);
        }

        /// <summary>
        /// Expects int "left_time" and "award_num". The icon exists while either value is non-zero.
        /// Example: left_time 300 with award_num 0 creates the icon, starts a 300 countdown and
        /// shows the grey sprite with no red dot.
        /// </summary>
        public void onlineAwardNoti(object data)
        {
            Hashtable info = data as Hashtable;
            CustomInlayButton btn = onLineRewardsBtn;
            int lefttime = (int)info["left_time"];
            int numm = (int)info["award_num"];
            if (btn == null&&(lefttime!=0||numm!=0)) {
                btn = addNewIcon("onLineRewards");
                onLineRewardsBtn = btn;
            }
                
            // Both values at zero means nothing is pending, so the cached reference is cleared and
            // the icon removed; RemoveIcon ignores a null icon when none was created.
            if (lefttime == 0 && numm==0)
            {
                if (this.onLineRewardsBtn) this.onLineRewardsBtn = null;
                RemoveIcon(btn);
            }
            else
            {
                if (btn == null) return;
                btn.setCountDown(lefttime);
                btn.setTextlabelPosition(new Vector3(-1, -30, 0));      
                // With no claimable award the icon switches to the "enable" sprite at 66x66.
                // Otherwise it uses the normal sprite at the standard 76x74 icon size.
                if((int)info["award_num"] == 0)
                {
                    btn.setSpriteName("icon_onLineRewards_enable", "icon_onLineRewards_enable", "icon_onLineRewards_enable");
                    btn.setSize(66, 66);
                }
                else
                {
                    btn.setSpriteName("icon_onLineRewards", "icon_onLineRewards", "icon_onLineRewards");
                    btn.setSize(76, 74);
                }
                
                btn.ShowTips((int)info["award_num"] == 0 ? false : true);
                SetTipsData();
            }
        }

        /// <summary>
        /// Checks every icon in the list, hidden ones included, and stops at the first that has a
        /// tip. The result goes to rewardIcon only when that reference is set.
        /// </summary>
        public void SetTipsData()
        {
            showTips = false;
            for (int i = 0; i < iconList.Count; i++)
            {
                if (iconList[i].isHasTips)
                {
                    showTips = true;
                    break;
                }
            }
            if (rewardIcon)
            {
                rewardIcon.ShowTips(showTips);
            }
        }

        public void SetLocation(int x, int y, int z = 0)
        {
            this.x = x;
            this.y = y;
            content.gameObject.transform.localPosition = new Vector3(x, y, z);
        }

        public void SetEnable(bool IsEnable)
        {
            show = IsEnable;
            content.gameObject.SetActive(IsEnable);
            if (uiPanel.depth < 10) uiPanel.depth = PopupUtil.getNewDepth();
        }

        /// <summary>
        /// Shows the level award icon only while the "LevelAward" function is open, creating and
        /// caching it on first use and lighting its red dot when num &gt; 0. When the function is
        /// closed, an existing icon is removed and its cached reference cleared.
        /// </summary>
        internal void ShowLvAwardIcon(int num)
        {
            CustomInlayButton btn = lvAwardIcon;
            bool isOpen = MainWinUtil.IsOpenedFunction("LevelAward", false);
            if (isOpen) {
                if (btn == null)
                {
                    btn = addNewIcon("LevelAward");
                    lvAwardIcon = btn;
                    if (btn == null) return;
                }
                btn.ShowTips(num > 0);
            } else {
                if (btn != null)
                {
                    if (this.lvAwardIcon) this.lvAwardIcon = null;
                    RemoveIcon(btn);
                }
            }
            SetTipsData();
        }

        /// <summary>
        /// Runs each time the tray opens, after the relayout; its body is empty, so opening gains
        /// no extra effect from it.
        /// </summary>
        public void checkNewbie()
        {
        }
}
