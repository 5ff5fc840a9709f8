/*
 * Shows a modal tip dialog with one or two buttons and an optional close sprite, and holds at most
 * one instance in a static field. Show removes any earlier dialog, creates the component under the
 * "Anchor" object and fills in its tip, button labels and callbacks. Start runs on a later frame
 * and builds the widgets from those fields, so they have to be set before it runs. A click
 * destroys the dialog before the matching callback runs. The static style is consulted in Start
 * and reset to 0 on any click.
 */
using System;
using UnityEngine;
using AssemblyCSharp;

public class TipsDialogForUpdateResource : MonoBehaviour
{
	public const int WIN_UPDATE_RESOURCE_BG = 1;

	public const int WIN_UPDATE_RESOURCE = 2;

	private const int DIALOG_W = 400;

	private const int DIALOG_H = 250;

	private static TipsDialogForUpdateResource instance;

	private UISprite dialogBg;

	private UILabel tipLbl;

	private Button btn1;

	private Button btn2;

	private VoidCallback btnCallBack1;

	private VoidCallback btnCallBack2;

	private string dialogTip;

	private string btnLabel1;

	private string btnLabel2;

	/// <summary>
	/// Saved by Show and not read anywhere in this class.
	/// </summary>
	public static int type;

	public static int style;

	/// <summary>
	/// Set to 2 by Show for a second callback or an explicit request for two buttons; at 0, only
	/// Button1 is created.
	/// </summary>
	private int btnNum;

	private UISprite btnClose;

	private void Start()
	{
		base.name = "TipsDialogForUpdateResource";
		UIPanel uIPanel = base.gameObject.AddComponent<UIPanel>();
		uIPanel.depth = 1500;
		uIPanel.renderQueue = UIPanel.RenderQueue.StartAt;
		uIPanel.startingRenderQueue = 3510;
		BoxCollider boxCollider = base.gameObject.AddComponent<BoxCollider>();
		// The full-screen collider stops clicks from passing through to objects behind the dialog.
		boxCollider.size = new Vector3(Screen.width, Screen.height, 1f);
		this.dialogBg = UICreate.createUISprite(base.gameObject, "cellbg1", 0f, 0f, null, MyUISettings.atlasAutoUpdate, 0);
		this.dialogBg.SetDimensions(400, 250);
		this.dialogBg.depth = 0;
		this.tipLbl = UICreate.createBlackLabel(base.gameObject, this.dialogTip, 0, 0, 100,30, 20);
		this.tipLbl.pivot = UIWidget.Pivot.Top;
		this.tipLbl.SetDimensions(380, 250);
		this.tipLbl.overflowMethod = UILabel.Overflow.ResizeHeight;
		this.tipLbl.fontSize = 30;
		this.tipLbl.spacingY = 5;
		this.tipLbl.transform.localPosition = new Vector3(0f, 60f, 0f);
		this.tipLbl.depth = 1;
		// When the label has no bitmap font, the first Font among loaded objects is used.
		if (this.tipLbl.bitmapFont == null)
		{
			object[] array = Resources.FindObjectsOfTypeAll(typeof(Font));
			this.tipLbl.ambigiousFont = (array[0] as Font);
		}
		// With two buttons, num is -70, placing Button1 at x -70 and Button2 at x 70; a lone
		// button stays at x 0.
		int num = (this.btnNum != 2) ? 0 : -70;
		this.btn1 = UICreate.createButton(base.gameObject, this.btnLabel1, 0, 0, 104, 52,24);
		this.btn1.name = "Button1";
		this.btn1.transform.localPosition = new Vector3(num, -70f, 0f);
		this.btn1.setDepth(2);
		this.btn1.onClick = new UIEventListener.VoidDelegate(this.OnButtonClick);
		this.btn1.atlas = MyUISettings.atlasAutoUpdate;
		if (this.btnNum == 2)
		{
			this.btn2 = UICreate.createButton(base.gameObject, this.btnLabel2, 0, 0, 104, 52,24);
			this.btn2.onClick = new UIEventListener.VoidDelegate(this.OnButtonClick);
			this.btn2.name = "Button2";
			this.btn2.setDepth(2);
			this.btn2.transform.localPosition = new Vector3(-num, -70f, 0f);
			this.btn2.atlas = MyUISettings.atlasAutoUpdate;
		}
		if (TipsDialogForUpdateResource.style == 1)
		{
			this.tipLbl.transform.localPosition = new Vector3(0f, 80f, 0f);
			// Position (200, 125) is half the dialog's 400 by 250 size, putting the close sprite
			// at the top right corner.
			this.btnClose = UICreate.createUISprite(base.gameObject, "close_press", 200f, 125f, new UIEventListener.VoidDelegate(this.OnButtonClick), MyUISettings.atlasAutoUpdate, 0);
			this.btnClose.gameObject.name = "close";
			this.btnClose.depth = 2;
			// Style 1 stacks the buttons in a column: Button1 at y -10, Button2 at y -80, both 200
			// by 45.
			this.btn1.setLocation(0, -10, -10);
			this.btn1.setSize(200, 45);
			if (this.btn2 != null)
			{
				this.btn2.setLocation(0, -80, -10);
				this.btn2.setSize(200, 45);
			}
		}
		UIPanel component = base.gameObject.GetComponent<UIPanel>();
		if (component != null)
		{
			component.renderQueue = UIPanel.RenderQueue.StartAt;
			// Overrides the 3510 set earlier; 3550 is below the 3580 of TipsDialogForAutoUpdate.
			component.startingRenderQueue = 3550;
		}
		// setFont repeats every 0.1 seconds because the button labels may not be created yet.
		base.InvokeRepeating("setFont", 0.1f, 0.1f);
	}

	private void setFont()
	{
		if (this.btn1 != null && this.btn1.label != null)
		{
			if (this.btn1.label.bitmapFont == null)
			{
				object[] array = Resources.FindObjectsOfTypeAll(typeof(Font));
				this.btn1.label.ambigiousFont = (array[0] as Font);
			}
			// Repeating ends as soon as Button1 has a label; Button2 is only looked at in calls up
			// to that point.
			base.CancelInvoke("setFont");
		}
		if (this.btn2 != null && this.btn2.label != null)
		{
			if (this.btn2.label.bitmapFont == null)
			{
				object[] array2 = Resources.FindObjectsOfTypeAll(typeof(Font));
				this.btn2.label.ambigiousFont = (array2[0] as Font);
			}
		}
	}

	/// <summary>
	/// The close sprite, named "close", runs no callback but still resets the style and closes the
	/// dialog. The dialog is closed before a callback runs, so a callback may show the next dialog.
	/// </summary>
	private void OnButtonClick(GameObject go)
	{
		AudioUtil.playClickBtnSound();
		TipsDialogForUpdateResource.style = 0;
		TipsDialogForUpdateResource.destory();
		string text = go.name;
		if (text == "Button1")
		{
			if (this.btnCallBack1 != null)
			{
				this.btnCallBack1();
			}
		}
		else if (text == "Button2")
		{
			if (this.btnCallBack2 != null)
			{
				this.btnCallBack2();
			}
		}
	}

	public static void Show(string tip, VoidCallback btnCallBack1, VoidCallback btnCallBack2 = null, string btnLbl1 = "", string btnLbl2 = "", int btnNum = 0, int t = 0)
	{
		ActivityIndicatorPrefab.Hide();
		TipsDialogForUpdateResource.destory();
		TipsDialogForUpdateResource.instance = UICreate.create<TipsDialogForUpdateResource>(GameObject.Find("Anchor"), 0f, 0f, 0f);
		// Its z of -310 differs from the -320 used by TipsDialogForAutoUpdate.
		TipsDialogForUpdateResource.instance.gameObject.transform.localPosition = new Vector3(0f, 0f, -310f);
		TipsDialogForUpdateResource.instance.dialogTip = tip;
		TipsDialogForUpdateResource.instance.btnLabel1 = btnLbl1;
		TipsDialogForUpdateResource.instance.btnLabel2 = btnLbl2;
		TipsDialogForUpdateResource.instance.btnCallBack1 = btnCallBack1;
		TipsDialogForUpdateResource.instance.btnCallBack2 = btnCallBack2;
		TipsDialogForUpdateResource.type = t;
		// Passing a second callback yields two buttons regardless of btnNum.
		if (btnCallBack2 != null || btnNum == 2)
		{
			TipsDialogForUpdateResource.instance.btnNum = 2;
		}
	}

	public static bool IsOpen()
	{
		return TipsDialogForUpdateResource.instance != null;
	}

	public static void destory()
	{
		if (TipsDialogForUpdateResource.instance != null)
		{
			// Destroy takes effect at the end of the frame, while the field is nulled immediately
			// so a new dialog can be shown right away.
			UnityEngine.Object.Destroy(TipsDialogForUpdateResource.instance.gameObject);
			TipsDialogForUpdateResource.instance = null;
		}
	}
}
