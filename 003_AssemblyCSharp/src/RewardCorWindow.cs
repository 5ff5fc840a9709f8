/*
 * Shows the reward popup for this mini-game. It lists bind copper, copper and bind gold from
 * CornucopiaUtil, with a second column of VIP amounts shown only when any VIP amount is non-zero.
 * getInstance creates a single instance on a new GameObject, and destroy clears it so the next
 * call builds a fresh one. callShow reactivates and refreshes the popup and sends "menuOpen" for
 * the module. The OK button and the base close path both end in onOkBtnClick, which releases the
 * background, button and atlas before destroying the window.
 */
using AssemblyCSharp;
using UnityEngine;

public class RewardCorWindow : Window
{
	private UILabel bindCopperLabel;

	private UILabel copperLabel;

	private UILabel bindgoldLabel;

	private UILabel vipbindCopperLabel;

	private UILabel vipcopperLabel;

	private UILabel vipbindgoldLabel;

	private UIAtlasSimpleBg myBg;

	private CustomInlayButton closeBtn;

	/// <summary>
	/// Read once when the component is created; string.Format fills it with one VIP amount, so it
	/// takes a single placeholder.
	/// </summary>
	private string vip = LanUtil.getValue(101520);

	private static RewardCorWindow instance;

	public RewardCorWindow()
	{
	}

	protected override void OnStart()
	{
		base.setWidgetsAreStatic(false);
		// The size 401 by 251 matches the background created in initUI.
		base.setSize(401, 251);
		this.btnClose.gameObject.SetActive(false);
		this.eo.gameObject.SetActive(false);
		base.setBGStyle("cellbg1");
		this.initUI();
	}

	protected void initUI()
	{
		// The icons are children of content, while the amount labels are children of the window
		// object, so their positions are measured from different parents.
		UICreate.createMoneyIcon(this.content, 0, 84f, -45f, -0.01f, 0).depth = 1;
		UICreate.createMoneyIcon(this.content, 1, 84f, -75f, -0.01f, 0).depth = 1;
		UICreate.createMoneyIcon(this.content, 2, 84f, -107f, -0.01f, 0).depth = 1;
		this.myBg = UICreate.createUIAtlasSimpleBg(base.gameObject, UrlManager.ModuleAtlasPath("fubenCornucopia", "cor_bg", "uiatlas"), 397, -255, 401, 251, 0f);
		// This second call sets the position that takes effect; z 0.2 keeps the background behind
		// the labels.
		this.myBg.setLocation(200f, -125f, 0.2f);
		this.myBg.depth = 0;
		this.closeBtn = UICreate.createCustomInlayButton(base.gameObject, "closeBtn", "result_confirmBtn", "", "", 205, -207, new UIEventListener.VoidDelegate(this.onOkBtnClick), "fubenCornucopia", true);
		this.closeBtn.setDepth(1);
		this.bindCopperLabel = UICreate.createLabel(base.gameObject, "label", 0, 0, 100, 30, 20);
		this.bindCopperLabel.depth = NGUITools.CalculateNextDepth(base.gameObject);
		this.bindCopperLabel.name = "bindCopperLabel";
		this.bindCopperLabel.text = "0";
		this.bindCopperLabel.pivot = UIWidget.Pivot.Left;
		this.bindCopperLabel.lineWidth = 100;
		this.bindCopperLabel.transform.localPosition = new Vector3(102f, -95f, 0f);
		this.bindCopperLabel.effectStyle = UILabel.Effect.None;
		// All three base amount labels use this same colour and have no outline effect.
		this.bindCopperLabel.color = new Color(0.015686275f, 0.3019608f, 0.5137255f, 1f);
		this.copperLabel = UICreate.createLabel(base.gameObject, "label", 0, 0, 100, 30, 20);
		this.copperLabel.depth = NGUITools.CalculateNextDepth(base.gameObject);
		this.copperLabel.name = "copperLabel";
		this.copperLabel.text = "0";
		this.copperLabel.pivot = UIWidget.Pivot.Left;
		this.copperLabel.lineWidth = 100;
		this.copperLabel.transform.localPosition = new Vector3(102f, -125f, 0f);
		this.copperLabel.effectStyle = UILabel.Effect.None;
		this.copperLabel.color = new Color(0.015686275f, 0.3019608f, 0.5137255f, 1f);
		this.bindgoldLabel = UICreate.createLabel(base.gameObject, "label", 0, 0, 100, 30, 20);
		this.bindgoldLabel.depth = NGUITools.CalculateNextDepth(base.gameObject);
		this.bindgoldLabel.name = "bindgoldLabel";
		this.bindgoldLabel.text = "0";
		this.bindgoldLabel.pivot = UIWidget.Pivot.Left;
		this.bindgoldLabel.lineWidth = 100;
		this.bindgoldLabel.transform.localPosition = new Vector3(102f, -157f, 0f);
		this.bindgoldLabel.effectStyle = UILabel.Effect.None;
		this.bindgoldLabel.color = new Color(0.015686275f, 0.3019608f, 0.5137255f, 1f);
		// The VIP labels sit to the right at x 180 and start empty; setData fills them or hides
		// them.
		this.vipbindCopperLabel = UICreate.createLabel(base.gameObject, "label", 0, 0, 100, 30, 20);
		this.vipbindCopperLabel.depth = NGUITools.CalculateNextDepth(base.gameObject);
		this.vipbindCopperLabel.name = "vipbindCopperLabel";
		this.vipbindCopperLabel.effectStyle = UILabel.Effect.None;
		this.vipbindCopperLabel.text = "";
		this.vipbindCopperLabel.pivot = UIWidget.Pivot.Left;
		this.vipbindCopperLabel.lineWidth = 200;
		this.vipbindCopperLabel.transform.localPosition = new Vector3(180f, -93f, 0f);
		this.vipcopperLabel = UICreate.createLabel(base.gameObject, "label", 0, 0, 100, 30, 20);
		this.vipcopperLabel.depth = NGUITools.CalculateNextDepth(base.gameObject);
		this.vipcopperLabel.name = "vipcopperLabel";
		this.vipcopperLabel.text = "";
		this.vipcopperLabel.pivot = UIWidget.Pivot.Left;
		this.vipcopperLabel.lineWidth = 200;
		this.vipcopperLabel.effectStyle = UILabel.Effect.None;
		this.vipcopperLabel.transform.localPosition = new Vector3(180f, -125f, 0f);
		this.vipbindgoldLabel = UICreate.createLabel(base.gameObject, "label", 0, 0, 100, 30, 20);
		this.vipbindgoldLabel.depth = NGUITools.CalculateNextDepth(base.gameObject);
		this.vipbindgoldLabel.name = "vipbindgoldLabel";
		this.vipbindgoldLabel.text = "";
		this.vipbindgoldLabel.pivot = UIWidget.Pivot.Left;
		this.vipbindgoldLabel.lineWidth = 200;
		this.vipbindgoldLabel.effectStyle = UILabel.Effect.None;
		this.vipbindgoldLabel.transform.localPosition = new Vector3(180f, -157f, 0f);
		// Runs after the labels exist, so the first display already shows the current amounts.
		this.setData();
	}

	/// <summary>
	/// Does nothing until initUI has created the labels, so a callShow before OnStart leaves the
	/// filling to initUI. For example, if vipbind_copper and vipbind_gold are 0 and vipcopper is 5,
	/// all three VIP labels are shown, two of them formatted with 0.
	/// </summary>
	private void setData()
	{
		if (this.bindCopperLabel != null)
		{
			this.bindCopperLabel.text = CornucopiaUtil.bind_copper.ToString();
			this.copperLabel.text = CornucopiaUtil.copper.ToString();
			this.bindgoldLabel.text = CornucopiaUtil.bind_gold.ToString();
			if (CornucopiaUtil.vipbind_copper != 0 || CornucopiaUtil.vipbind_gold != 0 || CornucopiaUtil.vipcopper != 0)
			{
				this.vipbindCopperLabel.gameObject.SetActive(true);
				this.vipcopperLabel.gameObject.SetActive(true);
				this.vipbindgoldLabel.gameObject.SetActive(true);
				this.vipbindCopperLabel.text = string.Format(this.vip, CornucopiaUtil.vipbind_copper);
				this.vipcopperLabel.text = string.Format(this.vip, CornucopiaUtil.vipcopper);
				this.vipbindgoldLabel.text = string.Format(this.vip, CornucopiaUtil.vipbind_gold);
			}
			else
			{
				this.vipbindCopperLabel.gameObject.SetActive(false);
				this.vipcopperLabel.gameObject.SetActive(false);
				this.vipbindgoldLabel.gameObject.SetActive(false);
			}
			// The base amounts are cleared only after they have been shown, so a later setData
			// shows 0 for each.
			if (CornucopiaUtil.has_prev_day_award)
			{
				CornucopiaUtil.copper = 0;
				CornucopiaUtil.bind_copper = 0;
				CornucopiaUtil.bind_gold = 0;
			}
		}
	}

	/// <summary>
	/// Releases the background and button and unloads the atlas. menuOpen is sent to reopen the
	/// module only when has_prev_day_award is false. With a previous-day award, the popup simply
	/// closes.
	/// </summary>
	private void onOkBtnClick(GameObject go)
	{
		if (this.myBg != null)
		{
			this.myBg.Clean();
			this.myBg = null;
		}
		if (this.closeBtn != null)
		{
			this.closeBtn.dispose();
			this.closeBtn = null;
		}
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("fubenCornucopia", "uiatlas"));
		if (!CornucopiaUtil.has_prev_day_award)
		{
			CornucopiaUtil.has_prev_day_award = false;
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fubenCornucopia", -1, 2, null));
		}
		this.destroy();
	}

	/// <summary>
	/// Sends the base window's close through the same cleanup as the OK button.
	/// </summary>
	public override void onClose(GameObject gameobject)
	{
		this.onOkBtnClick(null);
	}

	/// <summary>
	/// Activates, shows and refreshes the popup, then always sends menuOpen; the OK button may send
	/// menuOpen again later.
	/// </summary>
	public void callShow()
	{
		this.gameObject.SetActive(true);
		this.show();
		this.setData();
		AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fubenCornucopia", -1, 2, null));
	}

	/// <summary>
	/// Created on first use on a new GameObject placed at z -5; later calls return the same
	/// instance until destroy clears it.
	/// </summary>
	public static RewardCorWindow getInstance()
	{
		if (RewardCorWindow.instance == null)
		{
			GameObject gameObject = new GameObject();
			RewardCorWindow.instance = gameObject.AddComponent<RewardCorWindow>();
			gameObject.name = "RewardCorWindow";
			gameObject.transform.localPosition = new Vector3(0f, 0f, -5f);
		}
		return RewardCorWindow.instance;
	}

	/// <summary>
	/// Clears the static reference first, so getInstance after this builds a new window instead of
	/// returning a destroyed one.
	/// </summary>
	public override void destroy()
	{
		RewardCorWindow.instance = null;
		base.destroy();
	}
}
