/*
 * A single window is created on demand by getInstance, which adds the component to a new
 * GameObject; destroy clears the instance, so the next call makes a fresh one. showWindow stores
 * the totals. setUI writes them to the labels and bounds the number input, but only after OnStart
 * has built the widgets, which isWinShow tracks. The button checks the amount, sends it and closes
 * the window.
 */
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// TrainingWindow's lingqi-to-xianqi exchange dialog. Shows the current lingqi and xianqi and sends
/// "sXianqiExchange" with the amount of lingqi to exchange (1 up to all of it); the new totals
/// reach TrainingWindow through TrainingMediator.
/// </summary>
public class ExchangeWindow : Window
{
	private static ExchangeWindow instance;
	private UILabel lblLingqi;
	private UILabel lblXianqi;
	private NumTextInput numInput;
	private int lingqiNum;
	private int xianqiNum;
	private bool isWinShow = false;

	protected override void OnStart()
	{
		setSize(350, 230);
		UISprite bgImage = UICreate.createUISprite(content, "defaultBaseboard3", 178, -40, null, null, 0);
		bgImage.SetDimensions(305, 150);

		lblLingqi = UICreate.createLabel(content, "", 45, 2, 100, 30, 20);
		lblLingqi.name = "lblLingqi";
		lblLingqi.pivot = UIWidget.Pivot.Left;
		lblLingqi.depth = 1;
		lblXianqi = UICreate.createLabel(content, "", 45, -30, 100, 30, 20);
		lblXianqi.name = "lblXianqi";
		lblXianqi.pivot = UIWidget.Pivot.Left;
		lblXianqi.depth = 1;

		UILabel numLabel = UICreate.createLabel(content, LanUtil.getValue(12), 45, -75, 100, 30, 20);
		numLabel.depth = 1;
		numInput = UICreate.CreateNumTextInput(content, "numInput", 130, 25, 95, -75, confirmInputMaxValue);

		Button btn = UICreate.createButton(content, "button", 0, 0, 125, 60, 24);
		btn.name = "btnExchange";
		btn.setText(LanUtil.getValue(108003));
		btn.setLocation(185, -143, -10);
		btn.onClick = onBtnClick;

		// This is set before setUI so that later showWindow calls refresh directly; totals stored
		// by an earlier showWindow appear now.
		isWinShow = true;
		setUI();
	}

	/// <summary>May run before OnStart; the totals are shown once the labels exist.</summary>
	public void showWindow(int lingqi, int xianqi)
	{
		show();
		lingqiNum = lingqi;
		xianqiNum = xianqi;
		if (isWinShow)
			setUI();
	}

	private void setUI()
	{
		lblLingqi.text = string.Format(LanUtil.getValue(108010), lingqiNum);
		lblXianqi.text = string.Format(LanUtil.getValue(108011), xianqiNum);
		// The max is at least 1, so the input keeps a valid range with no lingqi; e.g. 0 lingqi
		// gives max 1 and text 0, which onBtnClick then rejects.
		numInput.setMax(Mathf.Max(lingqiNum, 1));
		numInput.text = lingqiNum;
	}

	private void confirmInputMaxValue()
	{
		// Callback from the number input that clamps typed values down to the current lingqi.
		if (numInput.text > lingqiNum)
			numInput.text = lingqiNum;
	}

	private void onBtnClick(GameObject go)
	{
		// Zero, negatives and anything above the stored lingqi get the alert instead of a request;
		// e.g. 50 lingqi with 60 typed is refused.
		if (numInput.text <= 0 || numInput.text > lingqiNum)
		{
			OperateAlert.getInstance().show(LanUtil.getValue(100710));
			return;
		}
		AppFacade.getInstance().SendNotification("sXianqiExchange", numInput.text);
		destroy();
	}

	public override void destroy()
	{
		isWinShow = false;
		instance = null;
		base.destroy();
	}

	public static ExchangeWindow getInstance()
	{
		if (instance == null)
		{
			GameObject go = new GameObject();
			instance = go.AddComponent<ExchangeWindow>();
			go.name = "ExchangeWindow";
		}
		return instance;
	}
}
