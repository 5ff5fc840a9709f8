/*
 * Builds the login-reward window, a scrolling list with one row per day and five rewards per row,
 * taken from LoginGiftDataCenter.giftList in groups of five. OnStart lays out the UI and fills the
 * list, then registers a LoginGiftMediator that passes server confirmations to TookGift. TookGift
 * marks a row as taken and scrolls to the next claimable row. AutoLocation also runs a few frames
 * after the list reports completion. destroy frees the images, list and close button, removes the
 * mediator and two atlas resources, and asks the server for the gift status again if anything was
 * claimed.
 */
using System.Collections.Generic;
using UnityEngine;
using Proto;

namespace AssemblyCSharp
{
	/**
	 * 7天奖励窗口
	 **/
		
	public class LoginGiftWindow : Window
	{
		CustomInlayButton closeBtn;
		LoginGiftMediator mediator;
		SimpleBg imgBG;
		SimpleBg winTitleBg;
		SimpleBg winTitle;

		DragList dragList;
		UISprite bg;
		public int x;
		public int y;
		/// <summary>
		/// Set by TookGift; destroy reads it to request a new gift-status check only when something
		/// was claimed while the window was open.
		/// </summary>
		private bool isChanged=false;
		protected override void OnStart()
		{
			setSize(974, 535);
			InitUI();
			// The mediator is registered after InitUI, so the list already exists before any
			// rGetLoginGift notification can reach TookGift.
			mediator=new LoginGiftMediator(this);
			AppFacade.getInstance().RegisterMediator(mediator);
			content.transform.localPosition=new Vector3(0,-37);
		}
		
		private void InitUI()
		{
			// The built-in close button is hidden and replaced by the custom closeBtn below.
			btnClose.gameObject.SetActive(false);
			closeBtn=UICreate.createCustomInlayButton(content,"closeBtn", "close_up", "close_press", "" ,984 ,-50,onClose,"MyUISettings",true);
			closeBtn.SetBoxSize(new Vector3(60,60,0));
			closeBtn.SetBoxCenter(-12,36);
			closeBtn.setDepth(10);
			winTitleBg=UICreate.createSimpleBg(gameObject,UrlManager.GetImagesPath("others/winTitleBg.png"),500,-60,0);
			winTitleBg.depth=1;
			winTitle=UICreate.createSimpleBg(gameObject,UrlManager.GetImagesPath("others/7dayTitle.png"),500,-60,0);
			winTitle.depth=2;
			imgBG=UICreate.createSimpleBg(gameObject,UrlManager.GetImagesPath("others/7dayBg.png"),500,-135,0);
			imgBG.depth=1;

			UISprite bgSprite = UICreate.createUISprite (content, "defaultBaseboard1", 499, -315);
			bgSprite.SetDimensions (915, 325);
			bgSprite.depth = 1;

			UISprite titleSprite = UICreate.createUISprite (content, "titleBg2", 499, -180);
			titleSprite.SetDimensions (876, 33);
			titleSprite.depth = 2;

			UILabel label = UICreate.createLabel (content, LanUtil.getValue ("101185"), 81, -180, 100, 30, 20);
			label.depth = 3;


			Button btnRechargeVIP = UICreate.createButton (gameObject, LanUtil.getValue ("101913"),
			                                              345, -545, 155, 55, 24);
			btnRechargeVIP.styleName = "Button_yellow";
			btnRechargeVIP.setDepth (1);
			btnRechargeVIP.onClick = (GameObject go) => {
				if(MainWinUtil.isOpenCharge)
				{
				AudioUtil.playClickBtnSound();
					AppFacade.getInstance ().SendNotification ("menuOpen",new ModuleParam("PayWindow",0,0));
				}else
				{
					OperateAlert.getInstance().show(LanUtil.getValue(102219));
				}
			};

			Button btnOpenVIP = UICreate.createButton (gameObject, LanUtil.getValue ("105724"),
			                                           650, -545, 155, 55, 24);
			btnOpenVIP.styleName = "Button_yellow";
			btnOpenVIP.setDepth (1);
			btnOpenVIP.onClick = (GameObject go) => {
			AudioUtil.playClickBtnSound();
				AppFacade.getInstance ().SendNotification ("menuOpen", new ModuleParam ("vip", 0, 0));
			};
			
			dragList=new DragList(content,new Vector4(432,-93,900,265),DragList.Horizontal,"dragList");
			dragList.setCell<LoginGiftListCell>(90, w - 80, 1, 7,432);
			dragList.setLocation(65,-245);
			dragList.isHorizontalPage = false;
			dragList.setBarVisible(false);
			dragList.depth=getParentDepth()+1;
			// When the list finishes, CheckLocation defers the auto-scroll to the first claimable
			// row.
			dragList.onComplete = CheckLocation;
			dragList.autoShowAndHideEffect(80,80);

			bg = UICreate.createUISprite(gameObject, "defaultBaseboard2", 498, -342);
			bg.SetDimensions(927, 465);


			setListData();
		}

		private void CheckLocation(GameObject go)
		{
			// Runs AutoLocation through the frame timer instead of calling it directly inside the
			// list's completion callback.
			FrameTimerManager.getInstance().add (3, 1, AutoLocation);
		}
		
		public override void destroy()
		{
			if(imgBG!=null)
			{
				imgBG.Unload();
				GameObject.Destroy(imgBG.gameObject);
				imgBG=null;
			}
			if(winTitleBg!=null)
			{
				winTitleBg.Unload();
				GameObject.Destroy(winTitleBg.gameObject);
				winTitleBg=null;
			}
			if(winTitle!=null)
			{
				winTitle.Unload();
				GameObject.Destroy(winTitle.gameObject);
				winTitle=null;
			}
			if(dragList!=null)
			{
				dragList.dispose();
				dragList=null;
			}
			if(closeBtn!=null)
			{
				closeBtn.dispose();
				closeBtn=null;
			}

			// Removing the mediator by name stops later rGetLoginGift notifications from reaching
			// this destroyed window.
			AppFacade.getInstance().RemoveMediator(LoginGiftMediator.NAME);
			
			LoadManager.getInstance().removeResource(UrlManager.ModelPath("7day","uiatlas"));
			LoadManager.getInstance().removeResource(UrlManager.ModelPath("shizhuang","uiatlas"));
			
			base.destroy();
			// Runs after base.destroy and sends sIsHaveLoginGift only if a reward was taken, so
			// the login-gift status is refreshed.
			if(isChanged) AppFacade.getInstance().SendNotification("sIsHaveLoginGift");
		}
		
		public void setListData()
		{
			List<object> vos=new List<object>();
			// Integer division drops any leftover items, so 35 or 37 items both give 7 rows. Row i
			// uses giftList[i*5] to giftList[i*5+4] and is labelled day i+1.
			int count = LoginGiftDataCenter.giftList.Count / 5;
			for(int i = 0;i < count;i++)
			{
				TipsItem[] ti = new TipsItem[5];
				for (int j = 0; j< 5; j++) 
				{
					ti[j] = LoginGiftDataCenter.giftList[i * 5 + j];
				}

				LoginGiftListVO vo=new LoginGiftListVO(i+1,ti);
				vos.Add(vo);
			}
			dragList.setListData(vos);
		}

		public void TookGift(int day)
		{
			isChanged=true;
			// day is 1-based, so its row is cell day-1. The as-cast gives null if that cell is not
			// a LoginGiftListCell.
			LoginGiftListCell cell = dragList.getTileList.cellList[day - 1] as LoginGiftListCell;
			if(cell != null)
			{
				// The day is recorded in drawDays only when the cell exists, so a later setData of
				// that cell shows it as drawn.
				LoginGiftDataCenter.drawDays.Add(day);
				cell.Took();
			}
			else
			{
				DebugManager.Log ("TookGift : cell is null!");
			}
			AutoLocation ();
		}

		private void AutoLocation()
		{
			// Nothing to scroll to when the count of VIP draws equals the number of login days.
			if(LoginGiftDataCenter.drawVips.Count == LoginGiftDataCenter.loginDays)
				return;
			else
			{
				// Looks for the first row whose claim button is still enabled (CanGet).
				for (int i = 0; i < dragList.getTileList.cellList.Count; i++) 
				{
					LoginGiftListCell cell = dragList.getTileList.cellList[i] as LoginGiftListCell;
					if(cell != null && cell.CanGet())
					{
						// A claimable first row is already at the top, so no scroll is needed.
						if(i == 0)
							break;
						// Rows are 90 apart, so rows 1–4 scroll to i*90 (row 3 → 270). Any later
						// row is capped at 359.
						if(i > 4)
							SpringPanel.Begin(dragList.uiPanel.gameObject,new Vector3(1,359,0),15);
						else
							SpringPanel.Begin(dragList.uiPanel.gameObject,new Vector3(1,i*90,0),15);

						break;
					}
				}
			}
		}
	}
}
