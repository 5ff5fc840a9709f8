/*
 * Shared window for the serving-activity screens. OnStart builds the UI, registers a
 * ServingActivityMediator and sends a panel-info notification carrying type, so subclasses must
 * set type before calling it. The internal methods take server messages. setActivityButtonsInfo
 * fills the horizontal button list and requests the first activity. setPanelInfo shows one of four
 * content panels chosen by first_type. rDrawActivityAward and showButtonsTips set tip markers on
 * buttons matched by act_index. destroy releases the backgrounds, close button and title, removes
 * the mediator and unloads the module atlas.
 */
using System.Collections.Generic;
using UnityEngine;
using Proto;
using AssemblyCSharp;

public class ServingActivityBaseWindow : Window
{
		public static int currButtonCount;
		/// <summary>
		/// Activity category, sent with sGetActivityPanelInfo and used as the title sprite name.
		/// </summary>
		public int type;
		private UIAtlasSimpleBg rightBg;
		private UIAtlasSimpleBg titleBg;
		private UIAtlasSimpleBg title;
		private DragList dragList;
		
		private SANoLinePanel noLinePanel;
		private SAOneLinePanel oneLinePanel;
		private SACollectionPanel collectionPanel;
		private SAManyLinePanel manyLinePanel;

		private CustomInlayButton closeBtn;
		private SimpleBg winTitleBg;

		protected override void OnStart()
		{
				initUI();
				AppFacade.getInstance().RegisterMediator(new ServingActivityMediator(this));

				AppFacade.getInstance().SendNotification("sGetActivityPanelInfo",type);
				PopupUtil.z = 100;
		}

		private void initUI()
		{
				setSize(974, 535);
				if (eo != null) eo.gameObject.SetActive(false);

				// The four content panels share the content origin; setPanelInfo later shows one
				// of them and hides the others.
				noLinePanel = UICreate.create<SANoLinePanel>(content, 0, 0);
				noLinePanel.name = "oneLinePanel";
				noLinePanel.gameObject.SetActive(false);


				oneLinePanel = UICreate.create<SAOneLinePanel>(content, 0, 0);
				oneLinePanel.name = "oneLinePanel";
				oneLinePanel.gameObject.SetActive(false);


				collectionPanel = UICreate.create<SACollectionPanel>(content, 0, 0);
				collectionPanel.name = "oneLinePanel";
				collectionPanel.gameObject.SetActive(false);
				
				manyLinePanel = UICreate.create<SAManyLinePanel>(content, 0, 0);
				manyLinePanel.name = "manyLinePanel";

				winTitleBg = UICreate.createSimpleBg(gameObject, UrlManager.GetImagesPath("vip/vip_board.png"), 507, -290, 0, 0);
				winTitleBg.setSize(1028, 616);
				winTitleBg.depth = -1;

				// Hides the base close button and adds a custom one at the board's edge that calls
				// destroy.
				btnClose.gameObject.SetActive(false);
				closeBtn = UICreate.createCustomInlayButton(content, "closeBtn", "closebtn_up", "closebtn_press", "", 975, -4, OnCloseClick);
				closeBtn.setDepth(10);

				rightBg = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("servingActivity", "bb4"), 580, -278, 778, 478);

				// The sprite name is the numeric type, so type must be set before initUI runs;
				// type 2 loads sprite "2".
				title = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("servingActivity", type.ToString()), 504, -4, 1, 1);
				title.setDepth(3);

				dragList = new DragList(gameObject, new Vector4(-2, -200, 168, 472), DragList.Horizontal, "dragList");
				dragList.setLocation(106 , -129 , 0);
				dragList.setCell<SAButtonListItem>(65 , 168);
				dragList.depth = PopupUtil.getNewDepth();
		}

		private void OnCloseClick(GameObject go)
		{
				destroy();
		}

        void Update()
		{
        }

		/// <summary>
		/// Each field is cleaned and then nulled behind a null check, so a second call skips those
		/// steps.
		/// </summary>
		public override void destroy()
		{
			if (titleBg != null)
			{
				titleBg.Clean();
				titleBg = null;
			}
			if (winTitleBg != null)
			{
				winTitleBg.Unload();
				GameObject.Destroy(winTitleBg.gameObject);
				winTitleBg = null;
			}
			if (rightBg != null)
			{
				rightBg.Clean();
				rightBg = null;
			}
			if (closeBtn != null)
			{
				closeBtn.dispose();
				closeBtn = null;
			}
			if (title != null)
			{
				title.Clean();
				title = null;
			}
			AppFacade.getInstance().RemoveMediator(ServingActivityMediator.NAME);
			base.destroy();

			LoadManager.getInstance().removeResource(UrlManager.ModelPath("servingActivity", "uiatlas"));
		}

		/// <summary>
		/// Sums obj_value over reward_info and shows the tip only for a positive total: values 0
		/// and 3 give 3 and show it, while an empty list gives 0 and clears it.
		/// </summary>
		internal void rDrawActivityAward(Proto51400008 msg)
		{
			int rewardCount = 0;
			for (int i=0; i<msg.reward_info.Count; i++) rewardCount += msg.reward_info[i].obj_value;
			setButtonTips(msg.act_index, rewardCount > 0);
		}
		internal void setActivityButtonsInfo(Proto51400009 msg)
		{
				List<object> list = new List<object>();
				for (int i = 0; i < msg.act_list.Count; i++)
				{
					list.Add(msg.act_list[i]);
				}

				if (list.Count == 0)
				{
					oneLinePanel.gameObject.SetActive(false);
				}
				else 
				{
					dragList.setListData(list);
					// Dragging is enabled only when more than seven activities arrive.
					dragList.uiDPanel.enabled = msg.act_list.Count > 7;
					// Requests the first activity in the list by default.
					AppFacade.getInstance().SendNotification("sOpenActivity", msg.act_list[0].act_index);
				}
		}

		/// <summary>
		/// Sets the button tip from reward_count, then picks a panel by first_type. 1017 goes to
		/// noLinePanel, 1014 or 1015 to oneLinePanel, 1032 to collectionPanel and any other value
		/// to manyLinePanel. Only that panel receives the data.
		/// </summary>
		internal void setPanelInfo(PActTypeItem data)
		{
			setButtonTips(data.act_index, data.reward_count > 0);
			int panelType;
			if (data.first_type == 1017)
			{
				panelType = 0;
				noLinePanel.setData(data);
			}
			else if (data.first_type == 1014 || data.first_type == 1015)
			{
				panelType = 1;
				oneLinePanel.setData(data);
			}
			else if (data.first_type == 1032)
			{
				panelType = 2;
				collectionPanel.setData(data);
			}
			else
			{
				panelType = 3;
				manyLinePanel.setData(data);
			}
			noLinePanel.gameObject.SetActive(panelType == 0);
			oneLinePanel.gameObject.SetActive(panelType == 1);
			collectionPanel.gameObject.SetActive(panelType == 2);
			manyLinePanel.gameObject.SetActive(panelType == 3);
		}

		/// <summary>
		/// Forwarded only to manyLinePanel, and only while it is active.
		/// </summary>
		internal void coolDown()
		{
			if (manyLinePanel.gameObject.activeSelf)
			{
				manyLinePanel.coolDown();
			}
		}

		internal void showButtonsTips(List<int> actIndexList)
		{
			for (int i=0; i<actIndexList.Count; i++) setButtonTips(actIndexList[i], true);
		}

		/// <summary>
		/// Scans the list cells in order, skipping cells with null data, and stops at the first
		/// match. It does nothing if the list is empty or no cell matches.
		/// </summary>
		private void setButtonTips(int act_index, bool show)
		{
			for (int i=0; i<dragList.getTileList.cellList.Count; i++)
			{
				SAButtonListItem item = dragList.getTileList.cellList[i] as SAButtonListItem;
				if (item.data != null && item.data.act_index == act_index)
				{
					item.ShowTips(show);
					break;
				}
			}
		}
}
