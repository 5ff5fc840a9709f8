/*
 * A shared alert dialog configured mostly through static fields: callers set options such as
 * cancelEnable, okBtnLeft, align or txtHeight, then call showWindow on the instance from
 * getInstance. showWindow stores text, callbacks and sizes, and initUI reads them when the window
 * starts; labels that already exist are updated directly. The OK button appears only with a
 * confirm callback, and without one a one-second countdown closes the alert by itself. Every close
 * path ends in destroy, which may run closeBack and then resets all static options to their
 * defaults, so settings apply to a single showing.
 */
using AssemblyCSharp;
using UnityEngine;

public class MyAlert : Window
{
	public delegate void ConfirmCallback();

	/// <summary>
	/// Reloaded in OnStart if empty and reset in destroy, because callers may overwrite it for one
	/// alert.
	/// </summary>
	public static string OK_STR = LanUtil.getValue(101210);

	public static string CANCEL_STR = LanUtil.getValue(101211);

	public static int spaceY = 0;

	public static int buttonWidth = 85;

	public static bool showClose = true;

	public static int txtHeight = 106;

	public static int txtYOffset = 0;

	public static NGUIText.Alignment align = NGUIText.Alignment.Center;

	private static UILabel desLabel;

	private static string descString = string.Empty;

	private static string titleStr = string.Empty;

	public static bool isWinShow = false;

	public static MyAlert.ConfirmCallback callback;

	public static MyAlert.ConfirmCallback closeBack;

	private static MyAlert instance;

	public static bool cancelEnable = false;

	public static bool okBtnLeft = true;

	private UILabel titlelabel;

	private Button okBtn;

	private bool _isColor;

	private int fontSize;

	private int ReaderQValue = 0;

	public int closeTime = 8;

	protected override void OnStart()
	{
		if (string.IsNullOrEmpty(MyAlert.OK_STR))
		{
			MyAlert.OK_STR = LanUtil.getValue(101210);
		}
		if (string.IsNullOrEmpty(MyAlert.CANCEL_STR))
		{
			MyAlert.CANCEL_STR = LanUtil.getValue(101211);
		}
		this.initUI();
		this.setBGStyle("cellbg1");
	}

	private void initUI()
	{
		this.btnClose.gameObject.SetActive(MyAlert.showClose);
		base.gameObject.name = "myAlert";
		this.setSize(this.w, this.h);
		if (!this._isColor)
		{
			MyAlert.desLabel = UICreate.createBlackLabel(this.content, "label", 0, 0, 100, 30, 20);
		}
		else
		{
			MyAlert.desLabel = UICreate.createLabel(this.content, "label", 0, 0, 100, 30, 20);
			MyAlert.desLabel.effectStyle = UILabel.Effect.None;
		}
		MyAlert.desLabel.gameObject.AddComponent<HreflLabel>();
		MyAlert.desLabel.text = MyAlert.descString;
		MyAlert.desLabel.name = "desLabel";
		MyAlert.desLabel.pivot = UIWidget.Pivot.Center;
		MyAlert.desLabel.alignment = MyAlert.align;
		MyAlert.desLabel.fontSize = this.fontSize;
		MyAlert.desLabel.multiLine = true;
		MyAlert.desLabel.spacingY = MyAlert.spaceY;
		MyAlert.desLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
		MyAlert.desLabel.SetDimensions(this.w - 65, MyAlert.txtHeight);
		// Text is centred horizontally; vertically it sits at -55 for h 200 and -70 otherwise, so
		// h 250 with txtYOffset 10 gives -60.
		MyAlert.desLabel.transform.localPosition = new Vector3(this.w / 2, ((this.h == 200) ? -55 : -70) + MyAlert.txtYOffset, 0f);
		this.titlelabel = UICreate.createBlackLabel(this.content, string.Empty, 150, 23, 100, 30, 20);
		this.titlelabel.name = "Titlelabel";
		this.titlelabel.fontSize = 26;
		this.titlelabel.text = MyAlert.titleStr;
		this.titlelabel.pivot = UIWidget.Pivot.Center;
		this.titlelabel.alignment = NGUIText.Alignment.Center;
		this.titlelabel.transform.localPosition = new Vector3(this.w / 2, 15f, 0f);
		this.okBtn = UICreate.createButton(this.content, "button", 0, 0, 125, 60, 24);
		this.okBtn.setText(MyAlert.OK_STR);
		this.okBtn.setLocation(this.w / 2, -155, -10);
		this.okBtn.setSize(125, 60);
		this.okBtn.isClickSound = true;
		this.okBtn.onClick = new UIEventListener.VoidDelegate(this.onBtnClick);
		this.okBtn.gameObject.SetActive(MyAlert.callback != null);
		Button button = UICreate.createButton(this.content, "button", 0, 0, 125, 60, 24);
		button.setText(MyAlert.CANCEL_STR);
		button.setLocation(this.w / 2, -155, -10);
		button.setSize(125, 60);
		button.isClickSound = true;
		button.onClick = new UIEventListener.VoidDelegate(this.onCancelBtnClick);
		button.gameObject.SetActive(MyAlert.cancelEnable);
		// With both buttons shown they split the width at quarters: for w 400 they sit at x 100
		// and 300, with OK on the left unless okBtnLeft is false.
		if (MyAlert.cancelEnable)
		{
			if (MyAlert.okBtnLeft)
			{
				this.okBtn.setLocation(this.w / 4, -155, -10);
				button.setLocation(this.w * 3 / 4, -155, -10);
			}
			else
			{
				this.okBtn.setLocation(this.w * 3 / 4, -155, -10);
				button.setLocation(this.w / 4, -155, -10);
			}
		}
		if (NewBieUtil.IsGuiding("tips_ok"))
		{
			NewBieUtil.ShowGuiding(this.okBtn, NewBieUtil.callBack, 1, 0.01f);
			NewBieUtil.GuideOver();
		}
	}

	protected override void OnLaterStart()
	{
		base.OnLaterStart();
		// 0 means no value was passed to showWindow, so the default 3460 is used.
		if (this.ReaderQValue == 0)
		{
			this.updateReaderQ(3460);
		}
		else
		{
			this.updateReaderQ(this.ReaderQValue);
		}
		this.setPanelLocation(new Vector3(0f, 0f, -150f));
		this.setLocation(-this.w / 2, this.h / 2, -400f);
		this.z = -500;
		this.okBtn.updateLabelZ(0f);
		// Each showing takes a fresh depth from PopupUtil, and the close button is put 5 above it.
		base.setParentDepth(PopupUtil.getNewDepth());
		this.setCloseBtnDepth(base.getParentDepth() + 5);
	}

	public void showWindow(string desc, MyAlert.ConfirmCallback _callback = null, string title = "", MyAlert.ConfirmCallback _closeBack = null, int ReaderQValue = 0, bool isColor = false, int fontsize = 24, int w = 400, int h = 250)
	{
		// The options stored below are read by initUI when the window starts; when the labels
		// already exist they are updated directly here.
		this.show();
		this.ReaderQValue = ReaderQValue;
		MyAlert.isWinShow = true;
		MyAlert.callback = _callback;
		MyAlert.closeBack = _closeBack;
		MyAlert.descString = desc;
		this._isColor = isColor;
		MyAlert.titleStr = title;
		this.fontSize = fontsize;
		if (MyAlert.desLabel != null)
		{
			MyAlert.desLabel.text = MyAlert.descString;
		}
		if (this.titlelabel != null)
		{
			this.titlelabel.text = MyAlert.titleStr;
		}
		// Auto-close starts only when there is no confirm callback, closeTime is positive and no
		// countdown is already running, so repeated calls do not stack timers.
		if (_callback == null && this.closeTime > 0 && !base.IsInvoking("CloseCountDown"))
		{
			base.InvokeRepeating("CloseCountDown", 1f, 1f);
		}
		this.h = h;
		this.w = w;
	}

	private void CloseCountDown()
	{
		// With closeTime 8, the ticks bring it to 7 through 0, and the ninth tick, reaching -1,
		// stops the repeat and destroys the alert about nine seconds after the call.
		int num = this.closeTime - 1;
		this.closeTime = num;
		if (num < 0)
		{
			if (base.IsInvoking("CloseCountDown"))
			{
				base.CancelInvoke("CloseCountDown");
			}
			this.destroy();
		}
	}

	private void onBtnClick(GameObject gameObject)
	{
		if (MyAlert.callback != null)
		{
			MyAlert.callback();
		}
		this.destroy();
	}

	private void onCancelBtnClick(GameObject gameObject)
	{
		if (MyAlert.closeBack != null)
		{
			MyAlert.closeBack();
			// Cleared after running, so destroy, which can also call closeBack, does not call it a
			// second time.
			MyAlert.closeBack = null;
		}
		this.destroy();
	}

	public override void destroy()
	{
		// Skips everything when the window is not showing, so callbacks and resets do not run on
		// an already closed alert.
		if (!this.isShow)
		{
			return;
		}
		// closeBack also runs here on OK, the close button or the countdown when it is still set
		// and the cancel text is the default one; after a custom CANCEL_STR it runs only from the
		// cancel button.
		if (MyAlert.closeBack != null && MyAlert.CANCEL_STR == LanUtil.getValue(101211))
		{
			MyAlert.closeBack();
		}
		// Resetting every static option and callback returns the shared alert to its defaults for
		// the next caller.
		this.closeTime = 8;
		base.CancelInvoke();
		MyAlert.spaceY = 0;
		MyAlert.buttonWidth = 85;
		MyAlert.isWinShow = false;
		MyAlert.showClose = true;
		MyAlert.align = NGUIText.Alignment.Center;
		MyAlert.OK_STR = LanUtil.getValue(101210);
		MyAlert.CANCEL_STR = LanUtil.getValue(101211);
		MyAlert.cancelEnable = false;
		MyAlert.okBtnLeft = true;
		MyAlert.txtHeight = 106;
		MyAlert.txtYOffset = 0;
		if (MyAlert.desLabel != null)
		{
			MyAlert.desLabel.text = string.Empty;
		}
		MyAlert.descString = string.Empty;
		if (this.titlelabel != null)
		{
			this.titlelabel.text = string.Empty;
		}
		MyAlert.titleStr = string.Empty;
		MyAlert.callback = null;
		MyAlert.closeBack = null;
		if (NewBieUtil.IsGuiding("tips_ok"))
		{
			NewBieUtil.GuideOver();
		}
		base.destroy();
	}

	public static MyAlert getInstance()
	{
		if (MyAlert.instance == null)
		{
			GameObject gameObject = new GameObject();
			MyAlert.instance = gameObject.AddComponent<MyAlert>();
			gameObject.name = "myAlert";
		}
		return MyAlert.instance;
	}
}
