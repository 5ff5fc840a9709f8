/*
 * Builds a cumulative-recharge reward window. OnStart sets the size, registers a mediator and
 * creates the widgets. After the scroll container completes, initUI(GameObject) sets the clip
 * region and calls update. update fills the progress bar from AccrualRechargeUtil.data, stamps
 * each config entry with its server state, orders the entries by state and rebuilds the cell grid.
 * destroy releases resources, the mediator and the timer, and removes the top-right icon only when
 * every reward state is 2.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class AccrualRechargeWindow : Window
{
		private UISprite titleSprite;
		private UISprite bgSprite;
		
		private UILabel titleLabel;
		private UILabel progressLabel;
		
		private ProgressBar progressBar;
		
		private AtlasButton rechargeButton;
		private AccrualRechargeMediator mediator;
		
		private ScrollContainer scrollContainer;
		private GameObject container;
		/// <summary>
		/// The mediator name given here must match the string RemoveMediator uses in destroy, or
		/// the mediator stays registered after the window closes.
		/// </summary>
		protected override void OnStart ()
		{
				setSize (974, 535);
				mediator = new AccrualRechargeMediator ("AccrualRechargeMediator", this);
				
				AppFacade.getInstance ().RegisterMediator (mediator);
				
				initUI ();
		}
		
		private void initUI ()
		{
				titleSprite = UICreate.createUISprite (gameObject, "titleBg4", 411, -89);
				titleSprite.name = "TitleSprite";
				titleSprite.SetDimensions (763, 40);
				// CalculateNextDepth is taken per widget so each later widget draws above the
				// earlier ones, while the background is pinned to depth 0 beneath them all.
				titleSprite.depth = NGUITools.CalculateNextDepth (gameObject);
				
				bgSprite = UICreate.createUISprite (gameObject, "defaultBaseboard3", 410, -336);
				bgSprite.name = "BgSprite";
				bgSprite.SetDimensions (750, 350);
				bgSprite.depth = 0;
		
				titleLabel = UICreate.createColorLabel (gameObject, LanUtil.getValue ("101915"), 340, -87, 100, 30, 20);
				titleLabel.name = "TitleLabel";
				titleLabel.fontSize = 24;
				titleLabel.depth = NGUITools.CalculateNextDepth (gameObject);
				
				progressLabel = UICreate.createColorLabel (gameObject, LanUtil.getValue ("101916"), 60, -135, 100, 30, 20);
				progressLabel.name = "ProgressLabel";
				progressLabel.depth = NGUITools.CalculateNextDepth (gameObject);

				progressBar = UICreate.createProgressBar (gameObject);
				progressBar.styleName = "ProgressBarGreen";
				progressBar.setDepth (NGUITools.CalculateNextDepth (gameObject));
				progressBar.setLocation (180, -135);
				progressBar.setSize (420, 25);
				
				rechargeButton = UICreate.createAtlasBtn (gameObject, UrlManager.ModuleAtlasPath ("DayRecharge", "chargeBtn"), LanUtil.getValue ("101913"), 700, -135, 141, 46);
				rechargeButton.onClick = OnRechargeButtonClick;
				rechargeButton.name = "RechargeButton";
				rechargeButton.SelectedUrl = UrlManager.ModuleAtlasPath ("firstCharge", "btn_select");
				rechargeButton.SetDepth (NGUITools.CalculateNextDepth (gameObject));
				
				scrollContainer = UICreate.createScrollContainer (gameObject);
				scrollContainer.setSize (740, 345);
				scrollContainer.setLocation (410, -212, 0);
				scrollContainer.showBar (true);
				scrollContainer.dragable = true;
				scrollContainer.onComplete = initUI;
				scrollContainer.setDepth (getParentDepth () + 1);
		}
		
		/// <summary>
		/// This is the one step here that resets the clip offset, clip range and drag panel
		/// position before the first update fills the list.
		/// </summary>
		private void initUI (GameObject g)
		{
				scrollContainer.setBarLocation (new Vector3 (371, -124, 0));
				scrollContainer.content.clipOffset = Vector2.zero;
				scrollContainer.content.clipRange = new Vector4 (0, -125, scrollContainer.w, scrollContainer.h);
				scrollContainer.dragPanel.transform.localPosition = Vector3.zero;
				update ();
		}
		
		/// <summary>
		/// Appends every config entry whose "state" equals id, in config order, so calling it once
		/// per state groups the list without reordering within a group; it relies on update having
		/// written "state" first.
		/// </summary>
		private void sort (List<object> list, int id)
		{
				List<object> arr = ConfigManager.getInstance ().getMiniJson ("accrualRecharge") as List<object>;
				for (int i = 0; i < arr.Count; i++) {
						if (JsonUtil.getInt (arr [i], "state") == id)
								list.Add (arr [i]);
				}
		}
		
		public void update ()
		{
				// target is cast to int only for setMax, while the text shows both raw values; for
				// example total 300 and target 500 show "300/500".
				progressBar.setMax ((int)AccrualRechargeUtil.data.target);
				progressBar.setValue (AccrualRechargeUtil.data.total);
				progressBar.setText (AccrualRechargeUtil.data.total + "/" + AccrualRechargeUtil.data.target);
				
				List<object> arr = ConfigManager.getInstance ().getMiniJson ("accrualRecharge") as List<object>;
				int i;
				// Writes "state" and "index" into the config dictionaries themselves, so they keep
				// these values between calls; reward_states must have at least as many entries as
				// the config list, since position i pairs config entry i with server state i.
				for (i = 0; i < arr.Count; i++) {
						(arr [i] as Dictionary<string, object>) ["state"] = AccrualRechargeUtil.data.reward_states [i];
						(arr [i] as Dictionary<string, object>) ["index"] = i;
				}
				
				List<object> newList = new List<object> ();
				// The resulting order is state 1 first, then 0, then 2; for example states [2, 1,
				// 0] list entries 1, 2, 0.
				sort (newList, 1);
				sort (newList, 0);
				sort (newList, 2);
				
				// The old container and its cells are destroyed before a new one is built, so
				// repeated update calls don't stack duplicate rows.
				if (container != null)
						Destroy (container);
				container = UICreate.createGameObject (scrollContainer.content.gameObject);
				UIGrid grid = container.AddComponent<UIGrid> ();
				// One cell per row makes a vertical list of 710 by 105 cells.
				grid.maxPerLine = 1;
				grid.cellWidth = 710;
				grid.cellHeight = 105;
				
				for (i = 0; i < newList.Count; i++) {
						AccrualRechargeCell bag = UICreate.create<AccrualRechargeCell> (container);
						bag.data = newList [i];
				}

		}

		public void OnRechargeButtonClick (GameObject sender)
		{
				AudioUtil.playClickBtnSound ();
				// When recharging is not open, only a localized alert is shown and the window
				// stays.
				if (MainWinUtil.isOpenCharge) {
						AppFacade.getInstance ().SendNotification ("menuOpen", new ModuleParam ("PayWindow"));
						AppFacade.getInstance ().SendNotification ("DRLCloseWindow");
				} else {
						OperateAlert.getInstance ().show (LanUtil.getValue ("105709"));
				}
		}
		
		public override void destroy ()
		{
				LoadManager.getInstance ().removeResource (UrlManager.ModelPath ("firstCharge"));
				LoadManager.getInstance ().removeResource (UrlManager.ModelPath ("dailyTask"));
				AppFacade.getInstance ().RemoveMediator ("AccrualRechargeMediator");
				FrameTimerManager.getInstance ().remove (update);
				base.destroy ();
				// Returns at the first state that isn't 2, so the icon is removed only when the
				// loop reaches the last index with all states 2; an empty list leaves the icon.
				for (int i = 0; i < AccrualRechargeUtil.data.reward_states.Count; i++) {
						if (AccrualRechargeUtil.data.reward_states [i] != 2) {
								return;
						} else {
								//领取完毕最后一个才可以把顶部按钮给去了
								if (i == AccrualRechargeUtil.data.reward_states.Count - 1)
										TopRightPanel.instance.disapperIcon ("accrualRecharge");
						}
				}
		}
}
