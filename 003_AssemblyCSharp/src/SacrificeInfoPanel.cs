/*
 * Builds the sacrifice info area and turns its buttons into sacrifice requests. CreateSubviews
 * puts buttons, labels, currency labels and a reward image under a background sprite. The normal
 * button (type 0) and the advanced button (type 1) each post "sSacrificeResultInfoReq" with a
 * SacrificeSendVO. Each also records its type in SacrificeUtil.sacrificeType, which the proxy
 * reads when the reply comes back. UpdateInfoPanel refreshes every widget from the SacrificeUtil
 * statics the proxy fills, so it must run after CreateSubviews. DestroySubviews cleans and drops
 * the widgets and releases the atlas resource.
 */
using System;
using UnityEngine;
using AssemblyCSharp;
using Object = UnityEngine.Object;

public class SacrificeInfoPanel : MonoBehaviour
{
	public void CreateSubviews()
	{
		// Every widget gets its depth from NGUITools.CalculateNextDepth, which returns one more
		// than the highest depth under this object, so the order of creation is the order of
		// drawing.
		this.bgSprite = UICreate.createUIAtlasSimpleBg(this.gameObject, UrlManager.ModuleAtlasPath("sacrificeAtlas", "sacrifice_bg", "uiatlas"), 499, -279, 1, 1, 0f);
		this.bgSprite.name = "BgSprite";
		this.bgSprite.depth = NGUITools.CalculateNextDepth(this.gameObject);
		this.bgframe = UICreate.createUIAtlasSimpleBg(this.gameObject, UrlManager.ModuleAtlasPath("sacrificeAtlas", "kuang", "uiatlas"), 500, -280, 1, 1, 0f);
		this.bgframe.name = "BgFrame";
		this.bgframe.SetDimensions(953, 480);
		// A plain sprite acts as the normal button; UpdateInfoPanel later toggles its BoxCollider
		// to stop or allow clicks.
		this.nButton = UICreate.createUISprite(this.bgSprite.gameObject, "Button_defaultImage", -255f, -172f, new UIEventListener.VoidDelegate(this.OnNormalButtonDidClick), null, 0);
		this.nButton.SetDimensions(125, 60);
		this.nButton.depth = NGUITools.CalculateNextDepth(this.gameObject);
		// One depth above the button so the caption draws over it.
		UILabel uilabel = UICreate.createLabel(this.nButton.gameObject, "[b]" + LanUtil.getValue(102203) + "[-]", -40, 0, 100, 30, 20);
		uilabel.effectStyle = UILabel.Effect.Outline;
		uilabel.depth = this.nButton.depth + 1;
		this.aButton = UICreate.createAtlasBtn(this.bgSprite.gameObject, UrlManager.ModuleAtlasPath("vip", "vip_normal", "uiatlas"), LanUtil.getValue(102204), 265f, -172f, 125, 60);
		this.aButton.name = "ButtonAdvanced";
		this.aButton.onClick = new UIEventListener.VoidDelegate(this.OnAdvancedButtonDidClick);
		this.aButton.SetDepth(NGUITools.CalculateNextDepth(this.gameObject));
		this.nMultipleAward = UICreate.createUIAtlasSimpleBg(this.bgSprite.gameObject, UrlManager.ModuleAtlasPath("sacrificeAtlas", "sacrifice_award_n", "uiatlas"), -370, -172, 1, 1, 0f);
		this.nMultipleAward.name = "MultipleLabelNormal";
		this.nMultipleAward.depth = NGUITools.CalculateNextDepth(this.gameObject);
		this.aMultipleAward = UICreate.createUIAtlasSimpleBg(this.bgSprite.gameObject, UrlManager.ModuleAtlasPath("sacrificeAtlas", "sacrifice_award_a", "uiatlas"), 380, -172, 1, 1, 0f);
		this.aMultipleAward.name = "MultipleLabelAdvanced";
		this.aMultipleAward.depth = NGUITools.CalculateNextDepth(this.gameObject);
		this.nLeftLabel = UICreate.createLabel(this.bgSprite.gameObject, "label", 0, 0, 100, 30, 20);
		this.nLeftLabel.name = "LeftTimesLabelNormal";
		// Initial text only; UpdateInfoPanel overwrites it with the count in
		// SacrificeUtil.normal_left_times.
		this.nLeftLabel.text = string.Format(LanUtil.getValue(102200), "10");
		this.nLeftLabel.pivot = UIWidget.Pivot.Center;
		this.nLeftLabel.transform.localPosition = new Vector3(-250f, -132f, 0f);
		this.nLeftLabel.depth = NGUITools.CalculateNextDepth(this.gameObject);
		this.aLeftLabel = UICreate.createLabel(this.bgSprite.gameObject, "label", 0, 0, 100, 30, 20);
		this.aLeftLabel.name = "LeftTimesLabelAdvanced";
		this.aLeftLabel.text = string.Format(LanUtil.getValue(102200), "10");
		this.aLeftLabel.pivot = UIWidget.Pivot.Center;
		this.aLeftLabel.transform.localPosition = new Vector3(265f, -132f, 0f);
		this.aLeftLabel.depth = NGUITools.CalculateNextDepth(this.gameObject);
		// Money type 2 here and 3 for the advanced label match the codes UpdateInfoPanel passes to
		// MoneyConfig.makeMoneyString.
		this.nMoneyLabel = UICreate.createMoneyLabel(this.bgSprite.gameObject, 2, -290f, -215f, -0.01f);
		this.nMoneyLabel.setText("1000");
		this.nMoneyLabel.setDepth(NGUITools.CalculateNextDepth(this.gameObject));
		this.aMoneyLabel = UICreate.createMoneyLabel(this.bgSprite.gameObject, 3, 230f, -215f, -0.01f);
		this.aMoneyLabel.setText("1000");
		this.aMoneyLabel.setDepth(NGUITools.CalculateNextDepth(this.gameObject));
		this.awardLabel = UICreate.createLabel(this.bgSprite.gameObject, "label", 0, 0, 100, 30, 20);
		this.awardLabel.name = "AwardLabel";
		// Starts on the gold ball's name; UpdateInfoPanel switches it to the ball for the current
		// index.
		this.awardLabel.text = string.Format(LanUtil.getValue(102201), SacrificeUtil.GetColorBallNameWithType(SacrificeBallType.GOLD));
		this.awardLabel.pivot = UIWidget.Pivot.Center;
		this.awardLabel.transform.localPosition = new Vector3(0f, -130f, 0f);
		this.awardLabel.depth = NGUITools.CalculateNextDepth(this.gameObject);
		// This image opens the rule text, so it is given a collider of its own 84×24 size and a
		// click listener.
		this.introduceLabel = UICreate.createUIAtlasSimpleBg(this.gameObject, UrlManager.ModuleAtlasPath("sacrificeAtlas", "ruledescription", "uiatlas"), 85, -75, 84, 24, 0f);
		this.introduceLabel.name = "introduceLabel";
		this.introduceLabel.setDepth(NGUITools.CalculateNextDepth(this.gameObject));
		this.introduceLabel.gameObject.AddComponent<BoxCollider>().size = new Vector2(84f, 24f);
		UIEventListener.Get(this.introduceLabel.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnIntroduceLabelDidClick);
		// Reward slot; its Value and whether it can be clicked are set in UpdateInfoPanel.
		this.awardImage = UICreate.create<ToolImage>(this.bgSprite.gameObject, 0f, 0f, 0f);
		this.awardImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
		this.awardImage.transform.localPosition = new Vector3(0f, -180f, 0f);
		this.awardImage.setPackImageDepth(NGUITools.CalculateNextDepth(this.gameObject));
		this.awardImage.cellType = 12;
		this.awardImage.name = "AwardImage";
	}

	public void DestroySubviews()
	{
		// The null checks let a second call skip widgets already cleared; the labels are only
		// dereferenced, not cleaned.
		if (this.bgSprite != null)
		{
			this.bgSprite.Clean();
			this.bgSprite = null;
		}
		if (this.aMultipleAward != null)
		{
			this.aMultipleAward.Clean();
			this.aMultipleAward = null;
		}
		if (this.nMultipleAward != null)
		{
			this.nMultipleAward.Clean();
			this.nMultipleAward = null;
		}
		this.aLeftLabel = null;
		this.nLeftLabel = null;
		this.aMoneyLabel = null;
		this.nMoneyLabel = null;
		this.awardLabel = null;
		this.introduceLabel = null;
		if (this.aButton != null)
		{
			this.aButton.Clean();
			this.aButton = null;
		}
		// Releases the loaded sacrifice atlas by its module path once the widgets that use it are
		// gone.
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("sacrificeAtlas", "uiatlas"));
	}

	/// <summary>
	/// Checks funds before the normal sacrifice. Example with normal_consume 100: bind_gold 100
	/// sends at once; bind_gold 60 and gold 30 total 90, so a recharge alert shows; bind_gold 60
	/// and gold 50 total 110, so a warning popup shows unless it was turned off.
	/// </summary>
	private void OnNormalButtonDidClick(GameObject obj)
	{
		if (SacrificeUtil.normal_consume > PlayerData.getInstance().data.moneyData.bind_gold)
		{
			if (PlayerData.getInstance().data.moneyData.gold + PlayerData.getInstance().data.moneyData.bind_gold < SacrificeUtil.normal_consume)
			{
				// The MyAlert statics are set right before showWindow so this alert gets these
				// button captions.
				MyAlert.cancelEnable = true;
				MyAlert.OK_STR = LanUtil.getValue(101909);
				MyAlert.CANCEL_STR = LanUtil.getValue(101910);
				MyAlert.getInstance().showWindow(LanUtil.getValue(102217), new MyAlert.ConfirmCallback(this.ShowRechargeWindow), string.Empty, null, 0, false, 24, 400, 250);
				return;
			}
			bool flag = true;
			// A missing or false flag shows the warning again; once "no more tips" is stored (true)
			// the request is sent straight away without a popup.
			if (!NoMoreTipsWindow.tipsDic2.TryGetValue("SacrificeBindGoldNotEnough", out flag) || !flag)
			{
				string body = string.Empty;
				NoMoreTipsWindow.boxShow = true;
				// The request is sent only from the popup's OK callback; cancelling sends nothing.
				NoMoreTipsWindow.showPopup("SacrificeBindGoldNotEnough", body, new NoMoreTipsWindow.OKCallback(this.SendNormalSacrificeRequest), null, LanUtil.getValue(100205), LanUtil.getValue(102216));
			}
			else
			{
				this.SendNormalSacrificeRequest();
			}
			return;
		}
		this.SendNormalSacrificeRequest();
	}

	/// <summary>
	/// Opens the pay window only when charging is enabled, closing other windows first; otherwise
	/// it just shows a notice.
	/// </summary>
	private void ShowRechargeWindow()
	{
		if (MainWinUtil.isOpenCharge)
		{
			NewBieUtil.closeAllWin();
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("PayWindow", 0, 0, null));
			return;
		}
		OperateAlert.getInstance().show(LanUtil.getValue(102219));
	}

	private void SendNormalSacrificeRequest()
	{
		// With no index delegate attached, the request goes out for index 0.
		int indexWithOpenType = 0;
		if (this.GetCurrentIndexDelegate != null)
		{
			indexWithOpenType = this.GetCurrentIndexDelegate();
		}
		SacrificeSendVO sacrificeSendVO = new SacrificeSendVO();
		sacrificeSendVO.index = indexWithOpenType;
		sacrificeSendVO.type = 0;
		AssemblyCSharp.AppFacade.getInstance().SendNotification("sSacrificeResultInfoReq", sacrificeSendVO);
		// The proxy reads this when the result arrives to choose the "normal" effect, then resets
		// it to -1.
		SacrificeUtil.sacrificeType = 0;
	}

	/// <summary>
	/// Same request as the normal path but with type 1; it goes straight out without the fund
	/// checks above.
	/// </summary>
	private void OnAdvancedButtonDidClick(GameObject obj)
	{
		int indexWithOpenType = 0;
		if (this.GetCurrentIndexDelegate != null)
		{
			indexWithOpenType = this.GetCurrentIndexDelegate();
		}
		SacrificeSendVO sacrificeSendVO = new SacrificeSendVO();
		sacrificeSendVO.index = indexWithOpenType;
		sacrificeSendVO.type = 1;
		AssemblyCSharp.AppFacade.getInstance().SendNotification("sSacrificeResultInfoReq", sacrificeSendVO);
		SacrificeUtil.sacrificeType = 1;
	}

	private void OnIntroduceLabelDidClick(GameObject obj)
	{
		// Five text entries joined by newlines form the rule text; the intro panel gets no OK
		// callback.
		string descString = LanUtil.getValue(102210) + "\n" + LanUtil.getValue(102211) + "\n" + LanUtil.getValue(102212) + "\n" + LanUtil.getValue(102213) + "\n" + LanUtil.getValue(102214);
		SacrificeIntroPanel.GetInstance().ShowWindow(LanUtil.getValue(102202), descString, null);
	}

	/// <summary>
	/// The current index is cast straight to SacrificeBallType, so it must follow that enum's
	/// numbering.
	/// </summary>
	public void UpdateInfoPanel()
	{
		int type = 0;
		if (this.GetCurrentIndexDelegate != null)
		{
			type = this.GetCurrentIndexDelegate();
		}
		this.awardLabel.text = string.Format(LanUtil.getValue(102201), SacrificeUtil.GetColorBallNameWithType((SacrificeBallType)type));
		this.nMoneyLabel.setText(MoneyConfig.makeMoneyString(SacrificeUtil.normal_consume, 2, true));
		this.aMoneyLabel.setText(MoneyConfig.makeMoneyString(SacrificeUtil.senior_consume, 3, true));
		// Negative counts show as 0, e.g. -1 displays "0".
		this.nLeftLabel.text = string.Format(LanUtil.getValue(102200), (SacrificeUtil.normal_left_times >= 0) ? SacrificeUtil.normal_left_times : 0);
		this.aLeftLabel.text = string.Format(LanUtil.getValue(102200), (SacrificeUtil.senior_left_times >= 0) ? SacrificeUtil.senior_left_times : 0);
		if (SacrificeUtil.normal_left_times <= 0)
		{
			// At zero or fewer tries left the sprite is tinted and its collider disabled; both are
			// restored once tries are above zero.
			this.nButton.color = new Color(0f, 255f, 255f, 255f);
			this.nButton.GetComponent<BoxCollider>().enabled = false;
		}
		else
		{
			this.nButton.color = Color.white;
			this.nButton.GetComponent<BoxCollider>().enabled = true;
		}
		if (SacrificeUtil.senior_left_times <= 0)
		{
			this.aButton.SetBtnGray(true);
		}
		else
		{
			this.aButton.SetBtnGray(false);
		}
		// The reward can be clicked only when it is an item (money_amount 0), which matches the
		// proxy building toolVO from the item rather than from a currency icon.
		this.awardImage.can_click = (SacrificeUtil.money_amount == 0);
		this.awardImage.Value = SacrificeUtil.toolVO;
	}

	/// <summary>
	/// Parent of the buttons, labels and reward image.
	/// </summary>
	private UIAtlasSimpleBg bgSprite;

	private UIAtlasSimpleBg bgframe;

	private UISprite nButton;

	private AtlasButton aButton;

	private UIAtlasSimpleBg nMultipleAward;

	private UIAtlasSimpleBg aMultipleAward;

	private UILabel nLeftLabel;

	private UILabel aLeftLabel;

	private UILabel awardLabel;

	private UIAtlasSimpleBg introduceLabel;

	private MoneyLabel nMoneyLabel;

	private MoneyLabel aMoneyLabel;

	private ToolImage awardImage;

	/// <summary>
	/// Supplies the selected ball index for requests and the award text; when unset, index 0 is
	/// used.
	/// </summary>
	public SacrificeBallPanelCurrentIndexEventHandler GetCurrentIndexDelegate;
}
