/*
 * Builds and drives the bottom bar of a recharge panel: a title strip, a background board, title,
 * progress and tip labels, a green progress bar and a recharge button, all parented to this
 * object. CreateSubviews must run before UpdateProgressBar, which writes into the bar that
 * CreateSubviews makes. DestroySubviews drops the references and calls Clean only on the button.
 * Clicking the button either opens the pay window and asks the recharge window to close, or shows
 * an alert when charging is not open.
 */
using AssemblyCSharp;
using UnityEngine;

	public class DR_BottomBar : MonoBehaviour {
		
		private UISprite titleSprite;
		private UISprite bgSprite;
		private UILabel titleLabel;
		private UILabel progressLabel;
		private UILabel tipsLabel;
		private ProgressBar progressBar;
		private AtlasButton rechargeButton;
		
		public void CreateSubviews()
		{
			titleSprite = UICreate.createUISprite(this.gameObject, "titleBg4", 410f, -35f, null, null, 0);
			titleSprite.name = "TitleSprite";
			titleSprite.SetDimensions(760, 40);
			titleSprite.depth = NGUITools.CalculateNextDepth(gameObject);
		
            bgSprite = UICreate.createUISprite(this.gameObject, "defaultBaseboard2", 410f, -260f, null, null, 0);
			bgSprite.name = "BgSprite"; 
			bgSprite.SetDimensions(750, 405);
			// The board is pinned at depth 0 while the other widgets take the next free depth on
			// this object, so it stays beneath them.
			bgSprite.depth = 0;
			
			titleLabel = UICreate.createColorLabel(this.gameObject, LanUtil.getValue(101900), 340, -35, 100, 30);
			titleLabel.name = "TitleLabel";
			titleLabel.fontSize = 24;
			titleLabel.depth = NGUITools.CalculateNextDepth(gameObject);
			
			progressLabel = UICreate.createColorLabel(this.gameObject, LanUtil.getValue(101901), 60, -410, 100, 30);
			progressLabel.name = "ProgressLabel";
			progressLabel.depth = NGUITools.CalculateNextDepth(gameObject);
			
			tipsLabel = UICreate.createLabel(this.gameObject, "[044d83]" + LanUtil.getValue(101902) + "[-]", 215, -440, 100, 30);
			tipsLabel.name = "TipsLabel";
			tipsLabel.depth = NGUITools.CalculateNextDepth(gameObject);
			
			progressBar = UICreate.createProgressBar(this.gameObject);
			progressBar.styleName = "ProgressBarGreen";
            progressBar.setDepth(NGUITools.CalculateNextDepth(this.gameObject));
			progressBar.setLocation(180f, -410f);
			progressBar.setSize(420, 25);
			
			rechargeButton = UICreate.createAtlasBtn(this.gameObject, UrlManager.ModuleAtlasPath("DayRecharge", "chargeBtn", "uiatlas"), LanUtil.getValue(101913), 700f, -420f, 141, 46);
			rechargeButton.onClick = OnRechargeButtonClick;
			rechargeButton.name = "RechargeButton";
            rechargeButton.SelectedUrl = UrlManager.ModuleAtlasPath("firstCharge", "btn_select", "uiatlas");
            rechargeButton.SetDepth(NGUITools.CalculateNextDepth(this.gameObject));
		}
		
		public void DestroySubviews()
		{
			titleSprite = null;
			bgSprite = null;
			titleLabel = null;
			progressLabel = null;
			tipsLabel = null;
			if(progressBar != null)
			{
				progressBar = null;
			}
			if(rechargeButton != null)
			{
				rechargeButton.Clean();
				rechargeButton = null;
			}
		}

		public void OnRechargeButtonClick(GameObject sender)
		{
			AudioUtil.playClickBtnSound();
			// When charging is enabled, the pay window is opened first and DRLCloseWindow is sent
			// after it; otherwise only a localized alert appears.
			if(MainWinUtil.isOpenCharge)
			{
				AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("PayWindow"));
				AppFacade.getInstance().SendNotification("DRLCloseWindow");
			}
			else
			{
				OperateAlert.getInstance().show(LanUtil.getValue(102219));
			}
		}
		
		/// <summary>
		/// Needs CreateSubviews to have run. The text is built from the raw numbers, so
		/// todayAccount 300 and maxAccount 1000 give "300 / 1000"; the fill comes from setMax and
		/// setValue.
		/// </summary>
		public void UpdateProgressBar(int todayAccount, int maxAccount)
		{
            progressBar.setMax(maxAccount);
            progressBar.setValue(todayAccount);
            progressBar.setText(todayAccount.ToString() + " / " + maxAccount.ToString());
		}
		
	}
