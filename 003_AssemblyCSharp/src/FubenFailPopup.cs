/*
 * Shows a fixed-size failure popup with a countdown message and one exit button, and leaves on a
 * click or when the countdown ends. getInstance creates the single instance on a new GameObject,
 * and show resets the count to 5 and registers onFresh with the default frame timer. Each tick
 * rewrites the label through desStr and, at zero, runs the same onExit as the button. onExit
 * notifies "sFubenExit", unregisters the timer and destroys the window. destroy then clears
 * instance, so the next getInstance builds a fresh popup.
 */
using AssemblyCSharp;
using UnityEngine;

public class FubenFailPopup : Window
{
	public static FubenFailPopup instance;

	private string desStr = LanUtil.getValue(107419);

	private UILabel desLabel;

	private Button btnExit;

	private int leftCount;

	protected override void OnStart()
	{
		this.initUI();
		this.setBGStyle("cellbg1");
		this.btnClose.gameObject.SetActive(false);
	}

	private void initUI()
	{
		this.z = -500;
		this.setSize(400, 250);
		this.desLabel = UICreate.createBlackLabel(this.content, string.Format(this.desStr, this.leftCount), 0, 0, 100, 30, 20);
		this.desLabel.fontSize = 24;
		this.desLabel.name = "desLabel";
		this.desLabel.alignment = NGUIText.Alignment.Center;
		this.desLabel.overflowMethod = UILabel.Overflow.ClampContent;
		this.desLabel.SetDimensions(415, 200);
		this.desLabel.transform.localPosition = new Vector3(5f, -35f, 0f);
		this.btnExit = UICreate.createButton(this.content, "button", 0, 0, 125, 60, 24);
		this.btnExit.setText(LanUtil.getValue(107420));
		this.btnExit.setLocation(200, -145, -10);
		this.btnExit.setSize(85, 45);
		this.btnExit.onClick = new UIEventListener.VoidDelegate(this.onExit);
		this.btnExit.setDepth(2);
		BoxCollider boxCollider = NGUITools.AddWidgetCollider(this.content);
		// The collider is far larger than the 400x250 window and sits on content, so input around
		// the popup lands on it.
		boxCollider.center = new Vector3(0f, 0f, base.transform.localPosition.z + 1f);
		boxCollider.size = new Vector3(1500f, 1000f, 0f);
	}

	public override void show()
	{
		base.show();
		this.refreshBg();
		this.setBGStyle("cellbg1");
		FuBenUtil.isfail = true;
		this.leftCount = 5;
		FrameTimerManager.getInstance("default").add(30, this.leftCount, new FrameTimeItem.OnTick0(this.onFresh), null, -1);
	}

	private void onExit(GameObject g)
	{
		AppFacade.getInstance().SendNotification("sFubenExit");
		FrameTimerManager.getInstance("default").remove(new FrameTimeItem.OnTick0(this.onFresh));
		this.destroy();
	}

	public override void destroy()
	{
		base.destroy();
		FubenFailPopup.instance = null;
	}

	private void onFresh()
	{
		// Starting from 5, successive ticks show 4, 3, 2, 1 and 0, and the tick that reaches 0
		// also exits.
		this.leftCount--;
		if (this.desLabel != null)
		{
			this.desLabel.text = string.Format(this.desStr, this.leftCount);
		}
		if (this.leftCount <= 0)
		{
			this.onExit(null);
		}
	}

	public static FubenFailPopup getInstance()
	{
		if (FubenFailPopup.instance == null)
		{
			GameObject gameObject = new GameObject();
			FubenFailPopup.instance = gameObject.AddComponent<FubenFailPopup>();
			gameObject.name = "fubenFail";
		}
		return FubenFailPopup.instance;
	}
}
