/*
 * A modal NGUI dialog with a tip and one or two buttons, kept to one at a time through the static
 * instance. Show destroys any open dialog, creates a new component under the Anchor object and
 * stores the text, labels and callbacks. Unity runs Start later, before the component's first
 * frame, and Start builds every widget from those fields. A click destroys the dialog and then
 * runs the callback matching the button's name. IsOpen is true from Show until a click or destory
 * clears instance.
 */
using System;
using UnityEngine;
using AssemblyCSharp;

public class TipsDialogForResource : MonoBehaviour
{
	public const int WIN_UPDATE_RESOURCE_BG = 1;
	public const int WIN_UPDATE_RESOURCE = 2;
	private const int DIALOG_W = 400;
	private const int DIALOG_H = 250;
	/// <summary>
	/// 2 gives two buttons side by side; any other value gives one centred button.
	/// </summary>
	private int btnNum = 0;
	private static TipsDialogForResource instance;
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
	/// 1 adds a close sprite and stacks wider buttons vertically; every click resets it to 0, so it
	/// must be set before each Show that needs it.
	/// </summary>
	public static int style = 0;
	public static int type;
	private UISprite btnClose;

	private void Start()
	{
		base.name = "TipsDialogForResource";
		UIPanel uIPanel = base.gameObject.AddComponent<UIPanel>();
		uIPanel.depth = 1500;

		uIPanel.renderQueue = UIPanel.RenderQueue.StartAt;
		uIPanel.startingRenderQueue = 3510;
		
		BoxCollider boxCollider = base.gameObject.AddComponent<BoxCollider>();
		// Screen-sized collider, so clicks outside the 400 by 250 background still land on the
		// dialog rather than on widgets behind it.
		boxCollider.size = new Vector3(Screen.width, Screen.height, 1f);
		this.dialogBg = UICreate.createUISprite(base.gameObject, "cellbg1", 0, 0, null, MyUISettings.atlasAutoUpdate, 0);
		this.dialogBg.SetDimensions(400, 250);
		this.dialogBg.depth = 0;

		this.tipLbl = UICreate.createBlackLabel(base.gameObject, this.dialogTip, 0, 0, 100, 30, 20);
		this.tipLbl.pivot = UIWidget.Pivot.Top;
		this.tipLbl.SetDimensions(380, 250);
		this.tipLbl.overflowMethod = UILabel.Overflow.ResizeHeight;
		this.tipLbl.fontSize = 30;
		this.tipLbl.spacingY = 5;
		this.tipLbl.transform.localPosition = new Vector3(0f, 80f, 0f);
		this.tipLbl.depth = 1;
		// Without a bitmap font the first loaded Font is used; if none is loaded, array[0] throws
		// IndexOutOfRangeException.
		if(null == this.tipLbl.bitmapFont)
		{
			UnityEngine.Object[] array = Resources.FindObjectsOfTypeAll(typeof(Font));
			this.tipLbl.ambigiousFont = (array[0] as Font);

		}
		// Two buttons sit at x -70 and 70; a single one sits at 0.
		int num = (this.btnNum == 2) ? -70 : 0;
		this.btn1 = UICreate.createButton(base.gameObject, this.btnLabel1, 0, 0, 104, 52, 24);
		this.btn1.name = "Button1";
		this.btn1.transform.localPosition = new Vector3(num, -70f, 0f);
		this.btn1.setDepth(2);
		this.btn1.onClick = new UIEventListener.VoidDelegate(this.OnButtonClick);
		this.btn1.atlas = MyUISettings.atlasAutoUpdate;
		if(this.btnNum == 2)
		{
			this.btn2 = UICreate.createButton(base.gameObject, this.btnLabel2, 0, 0, 104, 52, 24);
			this.btn2.onClick = new UIEventListener.VoidDelegate(this.OnButtonClick);
			this.btn2.name = "Button2";
			this.btn2.setDepth(2);
			this.btn2.transform.localPosition = new Vector3(-num, -70f, 0f);
			this.btn2.atlas = MyUISettings.atlasAutoUpdate;
		}
		if(TipsDialogForResource.style == 1)
		{
			this.tipLbl.transform.localPosition = new Vector3(0, 80, 0);
			// Placed at (200, 125), the top-right corner of the 400 by 250 background; its name,
			// close, matches no callback.
			this.btnClose = UICreate.createUISprite(base.gameObject, "close_press", 200, 125, new UIEventListener.VoidDelegate(OnButtonClick), MyUISettings.atlasAutoUpdate, 0);

			this.btnClose.gameObject.name = "close";
			this.btnClose.depth = 2;
			// Stacked layout: Button1 at y -10 and Button2 at y -80, both 200 wide.
			this.btn1.setLocation(0,-10,-10);
			this.btn1.setSize(200, 45);
			if(null != this.btn2)
			{
				this.btn2.setLocation(0,-80,-10);
				this.btn2.setSize(200, 45);
			}
		}
		uIPanel.startingRenderQueue = 3580;
		// Polls every 0.1 s; the repeat stops only once btn1 has a label.
		InvokeRepeating("setFont", 0.1f, 0.1f);
	}

	private void setFont()
	{
		UnityEngine.Object[] array;
		if(this.btn1 != null && this.btn1.label != null)
		{
			if(this.btn1.label.bitmapFont == null)
			{
				array = Resources.FindObjectsOfTypeAll(typeof(Font));
				this.btn1.label.ambigiousFont = (array[0] as Font);
			}

			CancelInvoke("setFont");
		}

		if(this.btn2 != null && this.btn2.label != null)
		{
			if(this.btn2.label.bitmapFont == null)
			{
				array = Resources.FindObjectsOfTypeAll(typeof(Font));
				this.btn2.label.ambigiousFont = (array[0] as Font);
			}
		}
	}

	/// <summary>
	/// Any click, including the close sprite, resets style and closes the dialog, then runs the
	/// matching callback, which may show the next dialog.
	/// </summary>
	private void OnButtonClick(GameObject go)
	{
		AudioUtil.playClickBtnSound();
		TipsDialogForResource.style = 0;
		// instance is cleared before the callbacks run, so a callback may call Show for a new
		// dialog; Unity defers the actual Destroy to the end of the frame, so this object's fields
		// are still readable below.
		TipsDialogForResource.destory();

		string name = go.name;
		if (name != null)
		{
			if (!(name == "Button1"))
			{
				if (name == "Button2")
				{
					if (this.btnCallBack2 != null)
					{
						this.btnCallBack2.Invoke();
					}
				}
			}
			else
			{
				if (this.btnCallBack1 != null)
				{
					this.btnCallBack1.Invoke();
				}
			}
		}
	}

	public static void Show(string tip, VoidCallback btnCallBack1, VoidCallback btnCallBack2 = null, string btnLbl1 = "", string btnLbl2 = "", int btnNum = 0, int t = 0)
	{
		ActivityIndicatorPrefab.Hide();
		TipsDialogForResource.destory();
		TipsDialogForResource.instance = UICreate.create<TipsDialogForResource>(GameObject.Find("Anchor"), 0f, 0f, 0f);
		TipsDialogForResource.instance.gameObject.transform.localPosition = new Vector3(0f, 0f, -320f);
		TipsDialogForResource.instance.dialogTip = tip;
		TipsDialogForResource.instance.btnLabel1 = btnLbl1;
		TipsDialogForResource.instance.btnLabel2 = btnLbl2;
		TipsDialogForResource.instance.btnCallBack1 = btnCallBack1;
		TipsDialogForResource.instance.btnCallBack2 = btnCallBack2;
		TipsDialogForResource.type = t;
		// A second callback forces two buttons even when btnNum isn't 2; other btnNum values are
		// ignored.
		if (btnCallBack2 != null || btnNum == 2)
		{
			TipsDialogForResource.instance.btnNum = 2;
		}
	}
	
	public static bool IsOpen()
	{
		return TipsDialogForResource.instance != null;
	}

	public static void destory()
	{
		if (TipsDialogForResource.instance != null)
		{
			UnityEngine.Object.Destroy(TipsDialogForResource.instance.gameObject);
			TipsDialogForResource.instance = null;
		}
	}
}
