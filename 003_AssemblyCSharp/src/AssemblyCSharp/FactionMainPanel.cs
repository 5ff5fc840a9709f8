/*
 * Builds and drives the main faction screen: a column of info labels, an editable introduction,
 * exit and browse buttons, a recruit button shown only to the leader, and a five-tab pane whose
 * tabs are addressed by position. OnStart builds the widgets once, and setData then fills them
 * from a FactionVo and starts the recruit countdown. The r-prefixed methods pass server results to
 * the tab at a fixed index (0 hall, 1 members, 2 log, 3 war, 4 audit). Editing the introduction
 * starts with a click on the scroll content, goes through a delayed InPutData and ends at the edit
 * button, which sends the new text as a notification. clean passes the clean call down to the tabs
 * and returns the widgets to the pool.
 */
using System;
using System.Collections;
using UnityEngine;

using PCustomDataType = System.Int32;

namespace AssemblyCSharp
{
	public class FactionMainPanel : BasePanel
	{


        private UILabel nameLabel;
        private UILabel rankLabel;
        private UILabel countLabel;
        private UILabel leaderNameLabel;
        private TextArea introInput;
        private UILabel introLabel;
        private Button otherFactionBtn;
        private Button exitFactionBtn;
        private Button editIntroBtn;
        private TabbedPane tabbed;
        private Button recruitingBtn;
        /// <summary>
        /// Remaining recruit cooldown, copied from FactionVo in setData; OnTimer lowers it by one
        /// on each callback and re-enables recruitingBtn when it reaches zero.
        /// </summary>
        private int leftRecruitTime;
        private ScrollContainer scontainer;
		
		protected override void OnStart()
		{
			initUI();
		}
		
		/// <summary>
		/// Every widget has a null guard, so a repeated call leaves existing widgets untouched. The
		/// four info labels are stacked 25 units apart, at y -100, -125, -150 and -175.
		/// </summary>
		private void initUI()
		{

			if (nameLabel==null)
			{
                nameLabel = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, 20);
                nameLabel.depth = NGUITools.CalculateNextDepth(gameObject);
                nameLabel.name = "nameLabel";
				nameLabel.transform.localPosition = new Vector3(40f, -100f, 0f);
				nameLabel.transform.localScale = new Vector3(1,1,1);
                nameLabel.SetDimensions(177, 30);
                nameLabel.effectStyle = UILabel.Effect.None;
                nameLabel.fontSize = 20;
            }
			if (leaderNameLabel==null)
			{
                leaderNameLabel = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, 20);
                leaderNameLabel.depth = NGUITools.CalculateNextDepth(gameObject);
                leaderNameLabel.name = "leaderNameLabel";
                leaderNameLabel.transform.localPosition = new Vector3(40f, -125f, 0f);
				leaderNameLabel.transform.localScale = new Vector3(1,1,1);
                leaderNameLabel.SetDimensions(177, 30);
                leaderNameLabel.effectStyle = UILabel.Effect.None;
                leaderNameLabel.fontSize = 20;
            }

            if (countLabel == null)
			{
				countLabel = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, 20);
				countLabel.depth = NGUITools.CalculateNextDepth(gameObject);
                countLabel.name = "countLabel";
				countLabel.transform.localPosition = new Vector3(40f, -150f, 0f);
				countLabel.transform.localScale = new Vector3(1,1,1);
                countLabel.SetDimensions(177, 30);
                countLabel.effectStyle = UILabel.Effect.None;
                countLabel.fontSize = 20;
			}
			
			if (rankLabel==null)
			{
				rankLabel = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30, 20);
				rankLabel.depth = NGUITools.CalculateNextDepth(gameObject);
                rankLabel.name = "rankLabel";
				rankLabel.transform.localPosition = new Vector3(40f, -175f, 0f);
				rankLabel.transform.localScale = new Vector3(1,1,1);
                rankLabel.SetDimensions(177, 60);
                rankLabel.effectStyle = UILabel.Effect.None;
                rankLabel.fontSize = 20;
			}


            // The scroll container is created while introLabel is still unset. introLabel is
            // created later by AddItem, which the container calls through onComplete, so setData
            // and the edit flow depend on that callback having run.
            if (introLabel == null)
			{
                scontainer = UICreate.createScrollContainer(gameObject);
                scontainer.dragable = true;
                scontainer.setLocation(50, -380, 0);
                scontainer.setSize(184, 60);
                scontainer.setDepth(FactionWindow.mydepth + 3);
                scontainer.onComplete = AddItem;
            }

            // The input starts hidden and only OnLabelClick shows it. Both the character limit and
            // the byte limit come from FactionUtil.introMax.
            if (introInput == null)
            {
                introInput = UICreate.createArea(gameObject, 34, -375, 219, 55);
                introInput.name = "introInput";
                introInput.SetoverflowMethod(UILabel.Overflow.ResizeHeight);
                introInput.maxChars = FactionUtil.introMax;
                introInput.maxBytes = FactionUtil.introMax;
                introInput.setDepth(5);
                introInput.gameObject.SetActive(false);
            }
			
			if (otherFactionBtn == null)
			{
                otherFactionBtn = UICreate.createButton(gameObject, "button", 0, 0, 125, 60, 20);
				otherFactionBtn.setText(LanUtil.getValue("100632"));
                otherFactionBtn.setLocation(82, -284, 0);
                otherFactionBtn.name = "otherFactionBtn";
                otherFactionBtn.setSize(100, 50);
				otherFactionBtn.onClick = onOtherFactionBtnClick;
                otherFactionBtn.setDepth(NGUITools.CalculateNextDepth(gameObject));
                otherFactionBtn.effectStyle(UILabel.Effect.None, new Color(255, 255, 255, 255f));
			}

			if (exitFactionBtn == null)
			{
				exitFactionBtn = UICreate.createButton(gameObject, "button", 0, 0, 125, 60, 20);
				exitFactionBtn.setText(LanUtil.getValue("100633"));
				exitFactionBtn.setLocation(208, -284, 0);
                exitFactionBtn.name = "exitFactionBtn";
                exitFactionBtn.setSize(100, 50);
				exitFactionBtn.onClick = onExitFactionBtnClick;
                exitFactionBtn.setDepth(NGUITools.CalculateNextDepth(gameObject));
                exitFactionBtn.effectStyle(UILabel.Effect.None, new Color(255, 255, 255, 255f));
			}

			// Starts disabled; InPutData shows and enables it only for a leader or assistant. The
			// x value works out to 143.
			if (editIntroBtn == null)
			{
                editIntroBtn = UICreate.createButton(gameObject, "button", 0, 0, 125, 60, 20);
                editIntroBtn.setText(LanUtil.getValue("100634"));
				editIntroBtn.setLocation(374-231, -461, -1);
                editIntroBtn.name = "editIntroBtn";
                editIntroBtn.setSize(100, 50);
				editIntroBtn.onClick = onEditIntroBtnClick;
                editIntroBtn.setColloderZ(-1);
                editIntroBtn.setDepth(NGUITools.CalculateNextDepth(gameObject));
                editIntroBtn.effectStyle(UILabel.Effect.None, new Color(255, 255, 255, 255f));
                editIntroBtn.enable = false;

			}
			
			
            // Adding or reordering tabs here shifts the indices that every getPanelByIndex call
            // below depends on.
            if (tabbed == null)
			{
				tabbed = UICreate.createTabbedPane(gameObject);
				tabbed.tabWidth = 120;
                tabbed.tabNormalWidth = 110;
                tabbed.tabOffset = 80;
                tabbed.tabGap = 1;
				tabbed.appendTab<HallPanel>();
				tabbed.appendTab<MemberManagerPanel>();
				tabbed.appendTab<FactionLog>();
				tabbed.appendTab<FactionWar>();
				tabbed.appendTab<FactionAudit>();
                tabbed.selectedIndex = 0;
                tabbed.setBgVisible(true);
				tabbed.setLocation(280,-45);
				tabbed.setSize(677, 433);
			}
		}

        /// <summary>
        /// Builds the intro label inside the scroll content with a top-left pivot and ResizeHeight
        /// overflow, so long text grows downward. The BoxCollider is centred at (90, -70), roughly
        /// half of the 185 by 135 size, so with the top-left pivot it lies over the label's area.
        /// The click listener that opens the editor is attached to the content object, not to the
        /// label.
        /// </summary>
        private void AddItem(GameObject go)
        {
            introLabel = UICreate.createLabel(scontainer.content.gameObject, "", 0, 0, 185, 135, 20);
            introLabel.name = "introLabel";
			introLabel.depth = 2;
            introLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
            introLabel.pivot = UIWidget.Pivot.TopLeft;

            BoxCollider collider = introLabel.gameObject.AddComponent<BoxCollider>();
            collider.size = new Vector3(185, 135, 0);
            collider.center = new Vector3(90, -70, 0);
            scontainer.content.gameObject.AddComponent<UIEventListener>().onClick = OnLabelClick;
            introLabel.transform.localPosition = new Vector3(0, 0, 0);
            introLabel.effectStyle = UILabel.Effect.None;
            introLabel.fontSize = 20;
            introLabel.SetDimensions(185, 135);
        }

        /// <summary>
        /// Only a leader or assistant can open the editor. InPutData runs 0.1 seconds after the
        /// input object is activated, and clean cancels it if the panel is torn down first.
        /// </summary>
        private void OnLabelClick(GameObject go)
        {
            if (FactionUtil.isLeaderOrAssistant())
            {
                introInput.gameObject.SetActive(true);
                Invoke("InPutData", 0.1f);
            }
        }

        /// <summary>
        /// Copies the shown text into the input, focuses it and hides the label so the input takes
        /// its place. The role is checked again here, so the edit button's visibility follows the
        /// role at the time this runs.
        /// </summary>
        private void InPutData()
        {
            introInput.Value = introLabel.text;
            introInput.label.SetDimensions(185, 100);
            introInput.uiInput.isSelected = true;
            introLabel.enabled = false;

            if (!FactionUtil.isLeaderOrAssistant())
            {
                editIntroBtn.gameObject.SetActive(false);
                editIntroBtn.enable = false;
            }
            else
            {
                editIntroBtn.gameObject.SetActive(true);
                editIntroBtn.enable = true;
            }
        }

        /// <summary>
        /// The button is disabled at once, so repeated clicks send only one sRecruitFaction. It is
        /// re-enabled only when OnTimer finishes a countdown.
        /// </summary>
        private void onRecruitBtnClick(GameObject btn)
        {
            recruitingBtn.enable = false;
			AppFacade.getInstance().SendNotification("sRecruitFaction");
        }
        private void onOtherFactionBtnClick(GameObject btn)
        {
            OtherFactionListWindow.getInstance().callShow();
        }
		
		/// <summary>
		/// A leader cannot leave: they get an alert and no confirmation is shown. For everyone
		/// else, HandleConfirmCallback is passed as the confirm callback that sends sExitFaction.
		/// </summary>
		private void onExitFactionBtnClick(GameObject btn)
		{
			if(FactionUtil.isLeader())
			{
                OperateAlert.getInstance().show(LanUtil.getValue("100676"));
				return;
			}
            MyAlert.getInstance().showWindow(LanUtil.getValue("100630"), HandleConfirmCallback, "", null);
		}
		private void HandleConfirmCallback()
		{
			AppFacade.getInstance().SendNotification("sExitFaction");
		}
		
		/// <summary>
		/// The text is trimmed and passed through FilterText, then written back to the input before
		/// it is checked, so the user sees the filtered version even when it is rejected. Text
		/// equal to the 100610 placeholder, or empty after trimming and filtering, raises an alert
		/// and leaves the editor open. Otherwise the text is sent, and the label shows the input's
		/// label text.
		/// </summary>
		private void onEditIntroBtnClick(GameObject btn)
		{
            String introStr = introInput.getText().Trim();
            introStr =   FilterText.GetInstance().GetFilterStr(introStr, 0);
            introInput.setText(introStr);
            introInput.Value = introStr;
			if (introStr == LanUtil.getValue("100610") || introStr.Length <= 0)
			{
				OperateAlert.getInstance().show(LanUtil.getValue("100629"));
			} else
			{
				AppFacade.getInstance().SendNotification("sEditFactionIntro", introStr);
                if (introInput)
                {
                    introInput.gameObject.SetActive(false);
                    introLabel.enabled = true;
                    introLabel.text = introInput.label.text;
                }
			}
		}

        /// <summary>
        /// Returns without changes when data is not a FactionVo. Requires initUI to have run and
        /// AddItem to have created introLabel, because both are used here without null checks.
        /// </summary>
        public override void setData(object data)
		{
			FactionVo factionVo = data as FactionVo;
			if (factionVo==null)
				return;

			nameLabel.text = string.Format(LanUtil.getValue("100635"), factionVo.name);
			leaderNameLabel.text = string.Format(LanUtil.getValue("100636"), factionVo.leaderName);
			// For example, a count of 12 with FactionUtil.maxMember returning 30 for the level
			// gives "12/30" as the format argument.
			countLabel.text = string.Format(LanUtil.getValue("100637"), factionVo.count + "/" + FactionUtil.maxMember(factionVo.lvl));
			rankLabel.text = string.Format(LanUtil.getValue("100638"), factionVo.rank);

			// An empty intro shows the placeholder text only to a leader or assistant, and
			// onEditIntroBtnClick refuses to send that placeholder; other members see an empty
			// label.
			if (factionVo.intro == "")
			{
                introLabel.text = FactionUtil.isLeaderOrAssistant() ? LanUtil.getValue("100610") : "";
			}
			else
			{
				introLabel.text = factionVo.intro;
			}
            introInput.setText(introLabel.text);


			GameObject hallGo = tabbed.getPanelByIndex(0);
            HallPanel hallPanel = hallGo.GetComponent<HallPanel>();
			if (hallPanel != null)
			{
				hallPanel.setData();
			}
			leftRecruitTime = factionVo.leftRecruitTime;
          
            // Leadership here is decided by comparing the player's nickname with the leader name,
            // not by the FactionUtil role checks used elsewhere. The button is created once and
            // reused; for a non-leader an existing button is only hidden.
            if (PlayerData.getInstance().data.nickname == factionVo.leaderName)
			{
				if (recruitingBtn == null)
				{
                    recruitingBtn = UICreate.createButton(gameObject, "button", 0, 0, 125, 60, 24);
                    recruitingBtn.setText(LanUtil.getValue("100631"));
                    recruitingBtn.setLocation(148, -213, -10);
                    recruitingBtn.name = "recruitingBtn";
                    recruitingBtn.setSize(100, 50);
                    recruitingBtn.onClick = onRecruitBtnClick;
                    recruitingBtn.setDepth(NGUITools.CalculateNextDepth(gameObject));
                    recruitingBtn.effectStyle(UILabel.Effect.None, new Color (96/255f,36/255f,0/255f,1));
                    recruitingBtn.FontSize = 20;
				}
                // With time left, the button stays disabled and OnTimer is registered on the
                // default timer to count down. With zero or less, the button keeps its current
                // state.
                if (leftRecruitTime > 0)
                {
                    recruitingBtn.enable = false;
                    FrameTimerManager.getTimer("default").add(1, 0, OnTimer);
                }
			}
			else
			{
				if (recruitingBtn != null)
				{
					recruitingBtn.gameObject.SetActive(false);
				}
			}
		}

        /// <summary>
        /// Decrements before comparing: if leftRecruitTime is 3, the third call brings it to 0,
        /// enables the button and unregisters the callback. setData registers the callback only
        /// when the value is above zero, so the count starts from at least 1.
        /// </summary>
        private void OnTimer()
        {
            if ((leftRecruitTime = leftRecruitTime - 1) == 0)
            {
                recruitingBtn.enable = true;
                FrameTimerManager.getTimer("default").remove(OnTimer);
            }

        }

		/// <summary>
		/// This method and the other r-prefixed methods look up the tab by index and forward data
		/// only when that tab object carries the expected component.
		/// </summary>
		public void rMemberList( Hashtable ht )
		{

            GameObject memberListGo = tabbed.getPanelByIndex(1);
            MemberManagerPanel memberListPanel = memberListGo.GetComponent<MemberManagerPanel>();
			if (memberListPanel != null)
			{
                memberListPanel.setData(ht);
			}
		}


        private FactionMenu menuPanel;
        /// <summary>
        /// The menu is parented to this panel and reused across calls; each call re-activates it
        /// and replaces its data with vo.
        /// </summary>
        public void showMenu(MemberItemVO vo)
        {
            // The menu is created only by a leader or assistant. Otherwise, if it was never
            // created, nothing is shown.
            if (menuPanel == null && FactionUtil.isLeaderOrAssistant())
            {
                GameObject menuGo = new GameObject();
                menuPanel = menuGo.AddComponent<FactionMenu>();
                menuGo.transform.parent = gameObject.transform;
                menuPanel.setLocation(555, -160, -10);
                menuPanel.name = "FactionMenu";
                menuPanel.transform.localScale = new Vector3(1,1,1);
                menuPanel.setDepth(FactionUtil.dragListDepth + 5);
            }
            if (menuPanel == null)
            {
                return;
            }
            menuPanel.gameObject.SetActive(true);
            menuPanel.setData(vo);
        }

        /// <summary>
        /// Only deactivates the menu, so the next showMenu reuses the same instance.
        /// </summary>
        public void hideMenu()
        {
            if (menuPanel != null)
            {
                menuPanel.gameObject.SetActive(false);
            }
        }


		public void rLog(Hashtable vo)
		{

            GameObject logGo = tabbed.getPanelByIndex(2);
            FactionLog logPanel = logGo.GetComponent<FactionLog>();
			if (logPanel != null)
			{
                logPanel.setData(vo);
			}
		}
		public void rFactionAudit(Hashtable result)
        {
            GameObject factionAuditGo = tabbed.getPanelByIndex(4);
            FactionAudit factionAuditPanel = factionAuditGo.GetComponent<FactionAudit>();
			if (factionAuditPanel != null)
			{
                factionAuditPanel.setData(result);
			}
		}
        /// <summary>
        /// Passes the result of an audit operation to the audit tab at index 4.
        /// </summary>
        public void rFactionOperationAudit(int type)
        {
            GameObject factionAuditGo = tabbed.getPanelByIndex(4);
            FactionAudit factionAuditPanel = factionAuditGo.GetComponent<FactionAudit>();
            if (factionAuditPanel != null)
            {
                factionAuditPanel.rFactionOperationAudit(type);
            }
        }

        public void rGetFactionFightingState(int state)
        {
            GameObject factionGo = tabbed.getPanelByIndex(3);
            FactionWar factionPanel = factionGo.GetComponent<FactionWar>();
        }
        /// <summary>
        /// Passes the salary flag to the hall tab at index 0.
        /// </summary>
        public void rSalary(int hasSalary)
        { 
            GameObject hallGo = tabbed.getPanelByIndex(0);
            HallPanel hallPanel = hallGo.GetComponent<HallPanel>();
            if (hallPanel != null)
            {
                hallPanel.rSalary(hasSalary);
            }
        }
        /// <summary>
        /// Asks the audit tab at index 4 to refresh its permission state.
        /// </summary>
        public void refreshFactionAuditPermission()
        {
            GameObject factionAuditGo = tabbed.getPanelByIndex(4);
            FactionAudit factionAuditPanel = factionAuditGo.GetComponent<FactionAudit>();
            if (factionAuditPanel != null)
            {
                factionAuditPanel.refreshFactionAuditPermission();
            }
        }

		/// <summary>
		/// Unlike the forwarding methods, each tab lookup here checks the GameObject for null
		/// before calling GetComponent.
		/// </summary>
		public void clean()
		{

            GameObject hallGo = tabbed.getPanelByIndex(0);
            if (hallGo != null)
            {
                HallPanel hallPanel = hallGo.GetComponent<HallPanel>();
                if (hallPanel != null)
                {
                    hallPanel.clean();
                }
            }
            // Stops a pending InPutData so it cannot run against widgets that are being returned
            // to the pool.
            CancelInvoke("InPutData");
            GameObject memberListGo = tabbed.getPanelByIndex(1);
            if (memberListGo != null)
            {
                MemberManagerPanel memberListPanel = memberListGo.GetComponent<MemberManagerPanel>();
                if (memberListPanel != null)
                {
                    memberListPanel.clean();
                }
            }

            GameObject logGo = tabbed.getPanelByIndex(2);
            if (logGo != null)
            {
                FactionLog logPanel = logGo.GetComponent<FactionLog>();
                if (logPanel != null)
                {
                    logPanel.clean();
                }
            }

            GameObject factionWarGo = tabbed.getPanelByIndex(3);
            if (factionWarGo != null)
            {
                FactionWar factionPanel = factionWarGo.GetComponent<FactionWar>();
                if (factionPanel != null)
                {
                    factionPanel.clean();
                }
            }

            GameObject factionAuditGo = tabbed.getPanelByIndex(4);
            if (factionAuditGo != null)
            {
                FactionAudit factionAuditPanel = factionAuditGo.GetComponent<FactionAudit>();
                if (factionAuditPanel != null)
                {
                    factionAuditPanel.clean();
                }
            }


            // Widgets go back to UIPool after the tabs are cleaned; the fields still hold their
            // references afterwards.
            UIPool.retrunUILabel(nameLabel);
            UIPool.retrunUILabel(rankLabel);
            UIPool.retrunUILabel(countLabel);
            UIPool.retrunUILabel(leaderNameLabel);
            UIPool.retrunUILabel(introLabel);
            UIPool.retrunButton(otherFactionBtn);
            UIPool.retrunButton(exitFactionBtn);
            UIPool.retrunButton(recruitingBtn);
            UIPool.retrunButton(editIntroBtn);
            // Unregisters the countdown so OnTimer stops firing once the panel is cleaned.
            FrameTimerManager.getTimer("default").remove(OnTimer);
		}
	}
}
