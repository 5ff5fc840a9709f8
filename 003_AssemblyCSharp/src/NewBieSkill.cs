/*
 * Shows a small newbie prompt popup with a title, an action button and an optional close button,
 * through one shared instance from getInstance. Callers pass title, skill id and close-button
 * visibility to showWindow, which may run before Unity calls Start. Start builds the widgets and
 * then calls updateUI, so values stored earlier still reach the screen. The static isShowWin flag
 * is true from showWindow until destroy. The action button closes every newbie window and opens
 * the skill menu.
 */
using UnityEngine;
using AssemblyCSharp;

public class NewBieSkill : Popup
{
	private UISlicedSprite bg;

	private UILabel titlelabel;

	private string titleStr;

	/// <summary>
	/// Shared instance created lazily by getInstance; destroy here leaves it set.
	/// </summary>
	private static NewBieSkill instance;

	private SkillItem skillScript;

	private string skillId;

	private Button btnClose;

	private bool _isShowCloseBtn = false;

	/// <summary>
	/// Visibility flag readable from anywhere: showWindow sets it and destroy clears it.
	/// </summary>
	public static bool isShowWin = false;

	public NewBieSkill()
	{
	}

	/// <summary>
	/// initUI must run before OnLaterStart, because OnLaterStart works on the object that initUI
	/// has just named and scaled.
	/// </summary>
	private void Start()
	{
		this.isModel = false;
		this.initUI();
		this.OnLaterStart();
	}

	private void initUI()
	{
		this.gameObject.name = "NewBieSkill";
		this.gameObject.transform.localScale = Vector3.one;
		this.bg = NGUITools.AddWidget<UISlicedSprite>(this.gameObject);
		this.bg.depth = 0;
		this.bg.pivot = UIWidget.Pivot.TopLeft;
		this.bg.name = "Background";
		// Uses the first of the three atlases that holds "cellbg1". If none holds it, the atlas
		// stays unset, but the sprite name is still assigned.
		if (MyUISettings.atlas.GetSprite("cellbg1") != null)
		{
			this.bg.atlas = MyUISettings.atlas;
		}
		else if (MyUISettings.atlas2.GetSprite("cellbg1") != null)
		{
			this.bg.atlas = MyUISettings.atlas2;
		}
		else if (MyUISettings.atlas3.GetSprite("cellbg1") != null)
		{
			this.bg.atlas = MyUISettings.atlas3;
		}
		this.bg.spriteName = "cellbg1";
		this.bg.transform.localScale = new Vector3(150f, 192f, 1f);
		this.titlelabel = UICreate.createLabel(this.gameObject, "", 25, 33, 100, 30, 20);
		this.titlelabel.name = "Titlelabel";
		this.titlelabel.text = this.titleStr;
		this.titlelabel.pivot = UIWidget.Pivot.Center;
		this.titlelabel.depth = 1;
		this.titlelabel.transform.localPosition = new Vector3(25f, 33f, 0f);
		Button button = UICreate.createButton(this.gameObject, "button", 0, 0, 125, 60, 24);
		button.setText(LanUtil.getValue(13));
		button.setLocation(24, -104, -10);
		button.setSize(125, 60);
		button.isClickSound = false;
		button.setDepth(1);
		button.onClick = new UIEventListener.VoidDelegate(onBtnClick);
		btnClose = UICreate.createButton(this.gameObject, "", 0, 0, 125, 60, 24);
		btnClose.gameObject.name = "closeButton";
		btnClose.setSize(48, 48);
		btnClose.isClickSound = false;
		btnClose.styleName = "closeButton";
		btnClose.setDepth(2);
		btnClose.transform.localPosition = new Vector3(95f, 42f, 0f);
		UIEventListener uIEventListener = UIEventListener.Get(btnClose.gameObject);
		uIEventListener.onClick = new UIEventListener.VoidDelegate(onClose);
		this.updateUI();
	}

	private void onClose(GameObject gameobject)
	{
		destroy();
	}

	protected override void OnLaterStart()
	{
		base.OnLaterStart();
		this.gameObject.transform.localPosition = new Vector3(212f, -86f, 0f);
		if (getParentDepth() < 2)
		{
			this.getParent().GetComponent<UIPanel>().depth = 5;
		}
	}

	public void showWindow(string title, string id, bool isShowCloseBtn = false)
	{
		this.show();
		isShowWin = true;
		this.titleStr = title;
		this.skillId = id;
		this._isShowCloseBtn = isShowCloseBtn;
		this.updateUI();
	}

	/// <summary>
	/// Each widget is null-checked because showWindow can call this before initUI has created them.
	/// The values then stay in fields until initUI calls this again.
	/// </summary>
	private void updateUI()
	{
		if (this.titlelabel != null)
		{
			this.titlelabel.text = this.titleStr;
		}
		if (this.skillScript != null)
		{
			this.skillScript.SetSkillID(int.Parse(this.skillId));
		}
		if (this.btnClose != null)
		{
			this.btnClose.gameObject.SetActive(_isShowCloseBtn);
		}
	}

	/// <summary>
	/// Destroys this popup before the other newbie windows close, then opens the skill menu module.
	/// </summary>
	private void onBtnClick(GameObject gameObject)
	{
		this.destroy();
		NewBieUtil.closeAllWin();
		AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("skill", 0, 1, null));
	}

	public override void destroy()
	{
		isShowWin = false;
		base.destroy();
	}

	/// <summary>
	/// Builds a new GameObject with this component on first use, at unit scale and the local
	/// origin.
	/// </summary>
	public static NewBieSkill getInstance()
	{
		if (instance == null)
		{
			GameObject gameObject = new GameObject();
			instance = gameObject.AddComponent<NewBieSkill>();
			gameObject.name = "NewBieSkill";
			gameObject.transform.localScale = Vector3.one;
			gameObject.transform.localPosition = Vector3.zero;
		}
		return instance;
	}
}
