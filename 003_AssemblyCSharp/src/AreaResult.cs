/*
 * Shows the end-of-fight result popup and closes it by itself about three seconds later. It draws
 * a win or lose background, then either the rank and reward panels or, for scene id 30102, a
 * single line of text. showWindow stores the values, refreshes the view and starts a
 * once-per-second count. Unity runs Start only after the component is added, so showWindow can run
 * before initUI has built the children; updateUI therefore null-checks each part, and initUI calls
 * it again to apply the stored values. destroy tears down the children and restores shared UI
 * state.
 */
using AssemblyCSharp;
using UnityEngine;

public class AreaResult : Popup
{
	private static AreaResult instance;

	/// <summary>
	/// Countdown in seconds; count lowers it once per second after showWindow.
	/// </summary>
	private int currentCount = 3;

	private UIAtlasSimpleBg bgSprite;

	private AreaResultRank rankPanel;

	private AreaResultAward awardPanel;

	private UILabel desclabel;

	private bool _isSuccess = false;

	private int _anima = 0;

	private int _exp = 0;

	private int _rank = 0;

	private int _rankDiff = 0;

	private int _rankChange = 0;

	private int _sceneId;

	public AreaResult()
	{
	}

	private void Start()
	{
		this.w = 450;
		this.h = 270;
		this.initUI();
		this.OnLaterStart();
	}

	private void initUI()
	{
		base.gameObject.name = "AreaResult";
		base.gameObject.transform.localScale = Vector3.one;
		this.bgSprite = UICreate.createUIAtlasSimpleBg(base.gameObject, UrlManager.ModuleAtlasPath("area", "bg_win", "uiatlas"), 219, -130, 1, 1, 0f);
		this.bgSprite.name = "BgSprite";
		this.bgSprite.depth = 0;
		this.rankPanel = UICreate.create<AreaResultRank>(base.gameObject, 223f, -168f, 0f);
		this.rankPanel.name = "AreaResultRank";
		this.rankPanel.baseDepth = 3;
		this.rankPanel.CreateSubviews();
		// The rank panel's button closes this popup and opens the settings window through
		// OnBeStrongButtonDidClick.
		this.rankPanel.OnButtonClick = new OnAreaResultRankBeStrongButtonClickEventHandle(this.OnBeStrongButtonDidClick);
		this.awardPanel = UICreate.create<AreaResultAward>(base.gameObject, 223f, -225f, 0f);
		this.awardPanel.name = "AreaResultAward";
		this.awardPanel.baseDepth = 3;
		this.awardPanel.CreateSubviews();
		// updateUI at the end of initUI replaces these numbers with the stored _exp and _anima.
		this.awardPanel.SetData(1000, 5000);
		this.desclabel = UICreate.createLabel(base.gameObject, string.Empty, 25, 33, 100, 30, 20);
		this.desclabel.name = "desclabel";
		this.desclabel.text = string.Empty;
		this.desclabel.pivot = UIWidget.Pivot.Center;
		this.desclabel.overflowMethod = UILabel.Overflow.ClampContent;
		this.desclabel.fontSize = 28;
		this.desclabel.depth = 2;
		this.desclabel.SetDimensions(326, 100);
		this.desclabel.transform.localPosition = new Vector3(231f, -170f, 0f);
		this.desclabel.effectStyle = UILabel.Effect.None;
		this.desclabel.color = HtmlUtil.fontBule;
		this.updateUI();
	}

	protected override void OnLaterStart()
	{
		base.OnLaterStart();
		base.gameObject.transform.localPosition = new Vector3(-this.w / 2, this.h / 2, -250f);
	}

	public void showWindow(bool isSu, int anima, int exp, int rank, int rank_change, int rankDiff = 0, int sceneId = 50001)
	{
		this.show();
		this._isSuccess = isSu;
		this._anima = anima;
		this._exp = exp;
		this._rank = rank;
		this._rankChange = rank_change;
		this._rankDiff = rankDiff;
		this._sceneId = sceneId;
		this.updateUI();
		// The first tick comes after one second, then one every second: 3 becomes 2, 1 and 0, and
		// at 0 the popup closes, about three seconds after it is shown.
		base.InvokeRepeating("count", 1f, 1f);
	}

	private void updateUI()
	{
		if (this.bgSprite != null)
		{
			if (this._isSuccess)
			{
				this.bgSprite.Url = UrlManager.ModuleAtlasPath("area", "bg_win", "uiatlas");
			}
			else
			{
				this.bgSprite.Url = UrlManager.ModuleAtlasPath("area", "bg_lose", "uiatlas");
				this.bgSprite.transform.localPosition = new Vector3(219f, -125f);
			}
		}
		if (this.awardPanel != null)
		{
			this.awardPanel.SetData(this._exp, this._anima);
		}
		// Scene 30102 shows only a win or lose text from LanUtil; any other scene fills the rank
		// panel instead.
		if (this._sceneId == 30102)
		{
			if (this.desclabel != null)
			{
				if (this._isSuccess)
				{
					this.desclabel.text = LanUtil.getValue("101630");
				}
				else
				{
					this.desclabel.text = LanUtil.getValue("101631");
				}
			}
		}
		else if (this.rankPanel != null)
		{
			this.rankPanel.SetData(this._rankChange, this._isSuccess, this._rank, this._rankDiff);
		}
		if (this.awardPanel != null && this.rankPanel != null)
		{
			// Visibility is switched only once both panels exist, so a call made before initUI
			// leaves this to the later call.
			this.awardPanel.gameObject.SetActive(this._sceneId != 30102);
			this.rankPanel.gameObject.SetActive(this._sceneId != 30102);
			this.desclabel.gameObject.SetActive(this._sceneId == 30102);
		}
	}

	private void OnBeStrongButtonDidClick()
	{
		AreaUtil.haveClickBeStrongButton = true;
		SettingWindow.tabIndex = 1;
		Helper.initIndex = 0;
		AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("SettingWindow", 0, 0, null));
		base.CancelInvoke("count");
		this.destroy();
	}

	private void count()
	{
		this.currentCount--;
		if (this.currentCount <= 0)
		{
			this.currentCount = 0;
			base.CancelInvoke("count");
			this.OnCloseButtonDidClick(null);
		}
	}

	private void OnCloseButtonDidClick(GameObject gameObject)
	{
		this.destroy();
	}

	public override void destroy()
	{
		base.CancelInvoke("count");
		this.rankPanel.DestroySubviews();
		this.awardPanel.DestroySubviews();
		if (this.bgSprite != null)
		{
			this.bgSprite.Clean();
			this.bgSprite = null;
		}
		this.desclabel = null;
		// Asks the server for fresh area info only when the area module is currently an
		// AreaWindow.
		Module module = ModuleConfig.getInstance().getModule("area", false);
		AreaWindow areaWindow = module as AreaWindow;
		if (areaWindow != null)
		{
			AppFacade.getInstance().SendNotification("sGetAreaInfo");
		}
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("area", "uiatlas"));
		if (DataUtils.getUIRootGo != null && !DataUtils.getUIRootGo.activeSelf)
		{
			DataUtils.getUIRootGo.SetActive(true);
		}
		// The task and team panel gets Hide(false) only when the player's scene id is 50001.
		if (50001 == PlayerData.getInstance().data.sceneId) TaskAndTeamPanel.instance.Hide(false);
		base.destroy();
	}

	public new static AreaResult getInstance()
	{
		if (AreaResult.instance == null)
		{
			GameObject gameObject = new GameObject();
			AreaResult.instance = gameObject.AddComponent<AreaResult>();
			gameObject.name = "AreaResult";
			gameObject.transform.localScale = Vector3.one;
			gameObject.transform.localPosition = Vector3.zero;
		}
		return AreaResult.instance;
	}
}
