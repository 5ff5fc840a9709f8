/*
 * Keeps one hint panel under the task panel that previews the next locked function from the
 * ordered "functionNotice" config list. The constructor walks the list up to the first entry whose
 * noticeLvl is above the player's level, and shows the first entry whose module is not yet open.
 * After that, LevelUp and OpenFunction drive it from outside. curNoticeIndex points at the current
 * entry. curNoticeModuleName names the entry on screen, or is null when nothing is shown. Clicking
 * the icon opens a reusable tips bubble holding the current entry's "tips" text.
 */
using UnityEngine;
using AssemblyCSharp;
using System.Collections.Generic;

namespace AssemblyCSharp
{
    public class FunctionNotice
    {
#region 常量


        /// <summary>
        /// Created lazily on first access, so the config is read and the first notice chosen at
        /// that moment.
        /// </summary>
        public static FunctionNotice Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FunctionNotice();
                }
                return instance;
            }
        }

        public static bool CanShow = false;

        #endregion

        #region 静态变量


        static FunctionNotice instance;

        #endregion

        #region 成员变量


        List<object> config;
        int curNoticeIndex;  //当前第几个预告
        /// <summary>
        /// Null means no notice is displayed; LevelUp only acts in that state.
        /// </summary>
        string curNoticeModuleName;
        GameObject content;
        Image functionIcon;
        UILabel description;
    
        UISprite tipsBg;     //tips
        UILabel tipsContent;

        #endregion

        #region 初始化/析构


        FunctionNotice()
        {
            object data = ConfigManager.getInstance().getMiniJson("functionNotice");
            config = JsonUtil.getMiniObject(data, "functionNotice") as List<object>;
            // In this scene no notice is chosen, so curNoticeIndex stays 0 and curNoticeModuleName
            // stays null.
            if (PlayerData.getInstance().data.sceneId == 60100)
                return;
            int lvl = PlayerData.getInstance().data.lvl;
            object func;
            curNoticeIndex = 0;
            // Example: noticeLvl values are 10, 20 and 30 and the player is level 25. If entry 0
            // is open and entry 1 is not, entry 1 is shown. If both are open, the loop breaks at
            // entry 2 (30 > 25) and shows nothing until LevelUp reaches 30.
            for (; curNoticeIndex < config.Count; curNoticeIndex++)
            {
                func = config[curNoticeIndex];
                if (lvl < JsonUtil.getInt(func, "noticeLvl"))
                {
                    break;
                }

                if (!MainWinUtil.IsOpenedFunction(JsonUtil.getString(func, "moduleName"),false))
                {

                    ShowNotice();
                    break;
                }

            }
        }

        /// <summary>
        /// Built lazily by ShowNotice. The node stays hidden until ShowNotice activates it, and the
        /// description sits 25 units below the 50x50 icon.
        /// </summary>
        void InitUI()
        {
            content = UICreate.createGameObject(TaskAndTeamPanel.instance.taskPanel.gameObject, 200, 125);
            content.name = "FunctionNotice";
            content.SetActive(false);
            functionIcon = UICreate.createImage(content, "", 0, 0, 50, 50);
            functionIcon.onClick = OnIconClick;

            description = UICreate.createColorLabel(content, "", 0, 0, 100, 30, 20);
            description.fontSize = 18;
            description.pivot = UIWidget.Pivot.Center;
            description.transform.localPosition = new Vector3(0, -25, 0);
            description.depth = 1;
        }

        #endregion

        #region 公有函数


        /// <summary>
        /// Uses the level passed in, not the stored level. It returns at once when the list is used
        /// up or a notice is already showing.
        /// </summary>
        public void LevelUp(int lvl)
        {
            if (curNoticeIndex == config.Count) return;
            if (curNoticeModuleName == null)
            {
                if (lvl >= JsonUtil.getInt(config[curNoticeIndex], "noticeLvl"))
                    ShowNotice();
            }
        }

        /// <summary>
        /// Only opening the module currently on screen moves the hint forward; opening other
        /// functions is ignored.
        /// </summary>
        public void OpenFunction(string funName)
        {
            if (string.IsNullOrEmpty(funName)) return;
            if (funName == curNoticeModuleName)
            {
                ShowNextNoticeIfCan();
            }
        }

        #endregion

        #region 显示提示op_alert


        void ShowNextNoticeIfCan()
        {
            // Moves on to the next entry whose function is not yet open; a level that is too low
            // hides the hint until LevelUp brings it back.
            curNoticeIndex++;
            while (curNoticeIndex < config.Count && MainWinUtil.IsOpenedFunction(JsonUtil.getString(config[curNoticeIndex], "moduleName"), false))
                curNoticeIndex++;
            // When the next entry needs a higher level, clearing the name lets LevelUp show it
            // later. Past the end of the list, LevelUp returns early for good.
            if (CanShowNotice())
                ShowNotice();
            else
            {
                curNoticeModuleName = null;
                if (functionIcon != null) functionIcon.Url = null;
                content.SetActive(false);
            }
        }

        /// <summary>
        /// True only for an in-range entry whose level is reached and whose module is still closed.
        /// </summary>
        bool CanShowNotice()
        {
            if (curNoticeIndex < config.Count)
            {
                object con = config[curNoticeIndex];
                int lvl = PlayerData.getInstance().data.lvl;
                return JsonUtil.getInt(con, "noticeLvl") <= lvl && !MainWinUtil.IsOpenedFunction(JsonUtil.getString(con, "moduleName"), false);
            }
            else return false;
        }

        /// <summary>
        /// Sets curNoticeModuleName before resolving the icon. For an unknown module without an
        /// icon it logs and returns, leaving the panel as it was.
        /// </summary>
        void ShowNotice()
        {
            if (content == null) InitUI();
            object obj = config[curNoticeIndex];
            curNoticeModuleName = JsonUtil.getString(obj, "moduleName");
            string icon = NewBieUtil.GetIconName(curNoticeModuleName);
            if (icon == null)
            {
                
                switch (curNoticeModuleName)
                {
                    case "newbieWing":
                        icon = "Role";
                        // With a wing already equipped this notice is pointless, so the method
                        // skips ahead to the next entry that can be shown.
                        if (PlayerData.getInstance().data.wingId != 0)
                        {
                            ShowNextNoticeIfCan();
                            return;
                        }
                        break;
                    case "pk":
                        icon = "PK";
                        break;
                    default:
                        
                        Debug.Log("没图标的的功能预告:" + curNoticeModuleName);
                        return;
                }
                
            }
            else
            {
                // The icon name is cut at its first underscore, so a name like "Skill_1" loads
                // "newbie/Skill.png".
                int dotIdx = icon.IndexOf('_');
                if (dotIdx != -1)
                    icon = icon.Substring(0, dotIdx);
            }
            

            functionIcon.setSize(1, 1);
            functionIcon.Url = UrlManager.GetImagesPath("newbie/" + icon + ".png");
            // The text shows the entry's openLvl and title; noticeLvl only decides when the hint
            // appears.
            description.text = string.Format(LanUtil.getValue(106012),PlayerInfoUtil.ChangeLvl(JsonUtil.getInt(obj, "openLvl")), JsonUtil.getString(obj, "title"));

            content.SetActive(true);
        }

        #endregion

        #region 初始化OP_Alert


        /// <summary>
        /// Builds the bubble once and reuses it afterwards, but reloads its text on every click
        /// because the current entry may have changed.
        /// </summary>
        private void OnIconClick(GameObject go)
        {

            PopupUtil.showTransparentBg(0, true);

            if (tipsBg == null)
            {
                tipsBg = UICreate.createUISprite(content, "cellbg1", 275, -40,OnTipsPanelClick);
                tipsBg.SetDimensions(400, 100);
                UIPanel uiPanel = tipsBg.gameObject.AddComponent<UIPanel>();
                uiPanel.depth = PopupUtil.getNewDepth();
                uiPanel.renderQueue = UIPanel.RenderQueue.StartAt;
                uiPanel.startingRenderQueue = 3410;

                tipsContent = UICreate.createLabel(tipsBg.gameObject, "", 0, 0, 100, 30, 20);
                tipsContent.effectStyle = UILabel.Effect.None;
                tipsContent.color = Color.black;
                tipsContent.spacingY = 5;
                tipsContent.overflowMethod = UILabel.Overflow.ResizeHeight;
                tipsContent.SetDimensions(350 ,100);
                tipsContent.transform.localPosition = new Vector3(-175, -4);

                BoxCollider box = tipsBg.gameObject.GetComponent<BoxCollider>();
                // The collider covers the full screen size, so a click anywhere lands on the
                // bubble and closes it through OnTipsPanelClick.
                box.size = new Vector3(GlobalVar.fullScreenWidth, GlobalVar.fullScreenHeight);
            }
            else
                tipsBg.gameObject.SetActive(true);

            tipsContent.text = JsonUtil.getString(config[curNoticeIndex],"tips");
        }

        /// <summary>
        /// Hides the bubble and the transparent background but keeps both objects for the next
        /// click.
        /// </summary>
        void OnTipsPanelClick(GameObject go)
        {
            PopupUtil.showTransparentBg(0, false);
            tipsBg.gameObject.SetActive(false);
        }
#endregion
    }
}
