/*
 * Hosts the welfare window, which has a tab list, a close button and three content panels for
 * daily sign-in, experience restore and gift codes, each created on first use. OnStart builds the
 * UI, registers a WelfareMediator, sets WelfareUtil.depth one above the parent and requests
 * "sGetWelfareItems". setContentData and setPanel fill the tabs from WelfareUtil.contentItems and
 * send "openWelfareItem", and showAssginContent switches the visible panel by tab id. The other
 * public methods pass data to the panels, and destroy disposes them, removes the mediator and
 * unloads three atlases.
 */
using System.Collections;
using System.Collections.Generic;
using Proto;
using UnityEngine;

namespace AssemblyCSharp
{
	public class WelfareWindow:Window
	{
		public WelfareMediator mediator;
		private DragList contentList;
        private List<BasePanel> panelList;
        private DailySignPanel dailySignPanel;
        private ExpRestorePanel expRestorePanel;
        private GiftPanel giftPanel;
		public string selectContent = "";
		/// <summary>
		/// Static, so other code can reach this window's transform once OnStart has run.
		/// </summary>
		public static Transform welfareTrans;
        private CustomInlayButton closeBtn;
		public WelfareWindow():base()
		{

		}

		protected override void OnStart()
		{
			initUI();
			if(eo != null)  this.eo.gameObject.SetActive(false);
			btnClose.gameObject.SetActive(false);
			mediator = new WelfareMediator(this);
			welfareTrans = this.transform;
			
			this.gameObject.name = "welfare";
			AppFacade.getInstance().RegisterMediator(mediator);
			setSize(974, 535);
			// ActivityPanel draws its drag areas at WelfareUtil.depth + 1, so this value has to be
			// set before panels are built.
			WelfareUtil.depth = getParentDepth () + 1;
			AppFacade.getInstance().SendNotification("sGetWelfareItems");

		}

		private void prepareLoad(LoadParam param)
		{

		}

		protected void initUI()
		{
			z = -500;
			if(contentList == null)
			{
				contentList =  new DragList(this.gameObject,new Vector4(67.5f,-215, 135, 430), DragList.Horizontal, "dragList");
				contentList.setCell<ContentItem> (72, 135,1 , 1, 67.5f, -36);
				contentList.setLocation(26, -89, -2);
				contentList.setBarLocation(170, -285, -2);
				contentList.refresh();
				contentList.depth = getParentDepth() + 2;
			}
			if(panelList == null)
			{
				panelList = new List<BasePanel>();
			}
            closeBtn = UICreate.createCustomInlayButton(content, "closeBtn", "closebtn_up", "closebtn_press", "", 980, -10, new UIEventListener.VoidDelegate(this.onClose),"MyUISettings");
		}

        /// <summary>
        /// delay代表是否延迟加载标签页(目前delay 的时间是1秒)
        /// </summary>
        /// <param name="delay"></param>
		public void setContentData(bool delay = false)
		{
			if(delay)
            {
				// Invoke finds the method by name, so renaming setPanel would silently break the
				// delayed call.
				Invoke("setPanel",1);
			}
			else
			{
				setPanel();
			}

		}

		/// <summary>
		/// Does nothing when contentItems is empty or the tab list is missing; otherwise it fills
		/// the tabs and asks for the panel given by WelfareUtil.showDefaultPanel.
		/// </summary>
		public void setPanel()
		{
			
			Hashtable bdata = new Hashtable();
			if(WelfareUtil.contentItems.Count > 0)
			{
				bdata["list"] = WelfareUtil.contentItems;
				if(contentList != null)
				{
					contentList.setListData (bdata ["list"] as List<object>);
					AppFacade.getInstance ().SendNotification ("openWelfareItem",WelfareUtil.showDefaultPanel());
				}
			}
		}
        /// <summary>
        /// Counts tab switches; only calls that change selectContent increase it.
        /// </summary>
        private int isAlreadyClickCount = 0;
		public void showAssginContent(object ob)
		{
			AppFacade.getInstance().SendNotification ("openWelfareWindow", "welfare");

			string id = ob.ToString();

			// Re-selecting the current tab skips the hiding, the sound and the count.
			// selectContent starts empty, so the first id always passes.
			if(selectContent != id)
			{
				
				for(int i = 0; i< panelList.Count; i++)
				{
					panelList[i].gameObject.SetActive(false);
				}
                //(1)如果是签到,却说已经点击过了(说明此时不是第一次打开签到界面),就进入if 播放音效
                //(2)在非签到模块点击则播放音效,进入if
                if ((id == "sign" && isAlreadyClickCount > 1) || id != "sign")
                {
                    AudioUtil.biaoqianClickBtnSound();
                }
                isAlreadyClickCount++;

				// Each panel is created once, hidden and added to panelList so later switches can
				// hide it, then shown; an unknown id leaves every panel hidden.
				switch(id)
				{
				case "sign":
					if(dailySignPanel == null)
					{
						GameObject panel = new GameObject();
						dailySignPanel = panel.AddComponent<DailySignPanel>();
						panel.transform.parent = this.gameObject.transform;
						dailySignPanel.name = "dailySignPanel";
						dailySignPanel.setLocation(0,0,0);
						dailySignPanel.transform.localScale = new Vector3(1,1,1);
						dailySignPanel.gameObject.SetActive(false);
						panelList.Add(dailySignPanel);
					}
					dailySignPanel.gameObject.SetActive(true);
					break;
				case "exp_restore":

					if(expRestorePanel == null)
					{
						GameObject panel = new GameObject();
						expRestorePanel = panel.AddComponent<ExpRestorePanel>();
						panel.transform.parent = this.gameObject.transform;
						expRestorePanel.name = "expRestorePanel";
						expRestorePanel.setLocation(0,0,0);
						expRestorePanel.transform.localScale = new Vector3(1,1,1);
						expRestorePanel.gameObject.SetActive(false);
						panelList.Add(expRestorePanel);
					}
					expRestorePanel.gameObject.SetActive(true);
					break;
				case "activity_code":
					if(giftPanel == null)
					{
						GameObject panel = new GameObject();
						giftPanel = panel.AddComponent<GiftPanel>();
						panel.transform.parent = this.gameObject.transform;
						giftPanel.name = "giftPanel";
						giftPanel.setLocation(0,0,0);
						giftPanel.transform.localScale = Vector3.one;
						giftPanel.gameObject.SetActive(false);
						panelList.Add(giftPanel);
					}
					giftPanel.gameObject.SetActive(true);
					break;
				}
			}
			selectContent = id;
		}


		/// <summary>
		/// Lights the first tab cell whose data string equals id, then returns.
		/// </summary>
		private void highLightCurrentPanel(string id)
		{
			int len = contentList.list.cellList.Count;
			for(int i = 0; i < len; i++)
			{
				string cellId = (contentList.list.cellList[i] as ContentItem).data as string;
				if( cellId == id)
				{
					WelfareUtil.showLightBg((contentList.list.cellList[i] as ContentItem).gameObject,true, 0);
					WelfareUtil.showLightBg((contentList.list.cellList[i] as ContentItem).gameObject,true, 0);
					return;
				}
			}
		}

		/// <summary>
		/// These forwarders need their panel to exist, so its tab must first have been opened
		/// through showAssginContent.
		/// </summary>
		public void setDailySignPanelData(){
			dailySignPanel.setData(null);
		}

		public void setSignScore(int score){
			dailySignPanel.setSignScore(score);
		}

		public void setBtnEnable(int status){
			dailySignPanel.setBtnEnable(status);
		}

		public void playItemFlying(){
		}

		public void showRestorePanelData(){
			expRestorePanel.setdragPanelData();
		}

		/// <summary>
		/// Order: tab list, the mediator removed by name, any created panels, WelfareUtil.Dispose,
		/// then the three atlases and unused assets before the base window.
		/// </summary>
		public override void destroy()
		{
			if(contentList != null)
			{
				contentList.dispose();
				contentList = null;
			}
			AppFacade.getInstance().RemoveMediator("WelfareMediator");
			if(dailySignPanel != null)
			{
				dailySignPanel.dispose();
			}
			
			if(expRestorePanel != null)
			{
				expRestorePanel.dispose();
			}
			if(giftPanel != null)
			{
				giftPanel.dispose();
			}

			WelfareUtil.Dispose();

			LoadManager.getInstance().removeResource(UrlManager.ModelPath("BossSystem", "uiatlas"));
			LoadManager.getInstance().removeResource(UrlManager.ModelPath("checkin", "uiatlas"));
			LoadManager.getInstance().removeResource(UrlManager.ModelPath("liveness", "uiatlas"));
			LoadManager.UnloadUnusedAssets();
			base.destroy();
		}

		public void showTipsInfoText(int text=101327){
			dailySignPanel.setTipsInfo(text);
		}

		/// <summary>
		/// Sends five identical GiftVo entries to giftPanel, which must already exist.
		/// </summary>
		public void Test(){
			var list = new List<object>();
			for (int i = 0; i < 5; i++) {
				ProtoMediaGiftDef data = new ProtoMediaGiftDef ();
				GiftVo vo = new GiftVo ();
				vo.id = 234;
				vo.name = "name";
				vo.desc = "desc";
				vo.type = 234;
				vo.icon_id = 234;
				list.Add (vo);
			}
			giftPanel.setGiftPackList (list);
		}

		public void setGiftPackList(List<object> data){
			giftPanel.setGiftPackList (data);
		}

		/// <summary>
		/// Turns the stored ProtoItem list for the gift id into ToolVO entries for giftPanel;
		/// giftDetailList must hold that id.
		/// </summary>
		public void setPackDetailList(GiftVo giftVo){
			int gift_id = giftVo.id;
			var list = new List<object>();
			List<ProtoItem> data1 =  WelfareUtil.giftDetailList [gift_id];
			int len1 = data1.Count;
			for (int i = 0; i < len1; i++) {
				ProtoItem data = data1.ToArray()[i];
				ToolVO vo = new ToolVO ();
				vo.id = data.id.ToString ();
				// PackVo builds the entry from the id, and then index, count and bind are
				// overwritten from the ProtoItem.
				vo = MoreUtil.PackVo(vo.id);
				vo.index = data.index;
				vo.counts = data.amount;
				vo.bind = data.bind;
				list.Add (vo);
			}
			giftPanel.setPackDetailList (list, giftVo);
		}
	
	}
}
