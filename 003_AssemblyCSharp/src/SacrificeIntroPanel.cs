/*
 * A single, lazily created Window that shows a title, a multi-line description and an OK button.
 * ShowWindow stores the text in statics and also writes it into the labels if they already exist.
 * InitUI, run from OnStart, reads those statics, so text passed before the window first starts
 * still shows. OK runs the stored callback, then destroys the window.
 */
using UnityEngine;

public class SacrificeIntroPanel : Window
{
	protected override void OnStart()
	{
		this.InitUI();
	}

	private void InitUI()
	{
		this.setSize(0x190, 0x173);
		this.setBGStyle("cellbg1");
		this.updateReaderQ(0xD48);
		// The built-in close button is hidden; the OK button closes the window.
		this.btnClose.gameObject.SetActive(false);
		base.gameObject.name = "SacrificeIntroPanel";
		this.desLabel = UICreate.createBlackLabel(this.content, "label", 0, 0, 100, 30, 20);
		this.desLabel.effectStyle = UILabel.Effect.None;
		this.desLabel.text = SacrificeIntroPanel.descString;
		this.desLabel.name = "desLabel";
		this.desLabel.pivot = UIWidget.Pivot.Center;
		this.desLabel.alignment = NGUIText.Alignment.Left;
		this.desLabel.fontSize = 19;
		this.desLabel.multiLine = true;
		this.desLabel.spacingY = 15;
		this.desLabel.overflowMethod = UILabel.Overflow.ClampContent;
		this.desLabel.SetDimensions(0x16C, 0xEE);
		this.desLabel.transform.localPosition = new Vector3(202f, -127f, 0f);
		this.titleLabel = UICreate.createBlackLabel(this.content, "", 150, 23, 100, 30, 20);
		this.titleLabel.name = "Titlelabel";
		this.titleLabel.fontSize = 26;
		this.titleLabel.text = SacrificeIntroPanel.titleString;
		this.titleLabel.pivot = UIWidget.Pivot.Center;
		this.titleLabel.alignment = NGUIText.Alignment.Center;
		this.titleLabel.transform.localPosition = new Vector3(this.w / 2, 15f, 0f);
		this.okBtn = UICreate.createButton(this.content, "button", 0, 0, 0x7D, 0x3C, 24);
		// Uses MyAlert.OK_STR when it is set, a static other windows assign too, and otherwise
		// text entry 110364.
		this.okBtn.setText(string.IsNullOrEmpty(MyAlert.OK_STR) ? LanUtil.getValue(110364) : MyAlert.OK_STR);
		this.okBtn.setLocation(this.w / 2, -280, -10);
		this.okBtn.setSize(125, 60);
		this.okBtn.isClickSound = true;
		this.okBtn.onClick = new UIEventListener.VoidDelegate(this.OnOkButtonDidClick);
	}

	private void OnOkButtonDidClick(GameObject obj)
	{
		if (SacrificeIntroPanel.okButtonDelegate != null)
		{
			SacrificeIntroPanel.okButtonDelegate();
		}
		// The callback runs before the window is destroyed.
		this.destroy();
	}

	public override void destroy()
	{
		base.destroy();
	}

	/// <summary>
	/// Labels are null until InitUI runs, so the statics carry the text over to it.
	/// </summary>
	public void ShowWindow(string title = "", string desc = "", SacrificeIntroPanel.OnButtonDidClickEventHandler _callback = null)
	{
		this.show();
		SacrificeIntroPanel.titleString = title;
		SacrificeIntroPanel.descString = desc;
		if (this.titleLabel != null)
		{
			this.titleLabel.text = title;
		}
		if (this.desLabel != null)
		{
			this.desLabel.text = desc;
		}
		// Each call replaces the callback; passing null clears an earlier one.
		SacrificeIntroPanel.okButtonDelegate = _callback;
	}

	/// <summary>
	/// The first call creates a new GameObject carrying the panel; later calls return that same
	/// component.
	/// </summary>
	public static SacrificeIntroPanel GetInstance()
	{
		if (SacrificeIntroPanel.instance == null)
		{
			GameObject gameObject = new GameObject();
			SacrificeIntroPanel.instance = gameObject.AddComponent<SacrificeIntroPanel>();
			gameObject.name = "SacrificeIntroPanel";
		}
		return SacrificeIntroPanel.instance;
	}

	public static string descString = string.Empty;

	public static string titleString = string.Empty;

	public static SacrificeIntroPanel.OnButtonDidClickEventHandler okButtonDelegate;

	public static string OK_STR = LanUtil.getValue(102218);

	private static SacrificeIntroPanel instance;

	public UILabel titleLabel;

	public UILabel desLabel;

	public Button okBtn;

	public delegate void OnButtonDidClickEventHandler();
}
