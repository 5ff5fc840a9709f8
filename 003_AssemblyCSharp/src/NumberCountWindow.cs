/*
 * Shows one reusable number-entry window with a confirm button. On first use, show creates the
 * window under the main UI; later calls only reactivate it and store the caller's callback. A
 * click parses the typed text as an integer, passes it to that callback, then hides the window and
 * clears the input.
 */
using UnityEngine;
using AssemblyCSharp;

public class NumberCountWindow : Window
{
	public delegate void ConfirmCallback(int num);
	
	private TextInput input;

	public static ConfirmCallback callback;

	private static NumberCountWindow instance;

	public NumberCountWindow ()
	{
	}

	protected override void OnStart()
	{
		initUI ();
	}

	protected void initUI()
	{
		setSize(260, 150);

		input = UICreate.createInput(content, 0, 0, 100, 30);
		input.setLocation (5, -10, 0);
		input.setSize (250, 25);

		Button btn = UICreate.createButton (content, "button", 0, 0,125, 60, 24);
		btn.setText (LanUtil.getValue ("100203"));
		btn.setLocation (100, -50, -10);
		btn.onClick = onBtnClick;
	}

	public static void show(ConfirmCallback _callback  = null)
	{
		if (instance == null)
		{
			GameObject instanceObj = new GameObject ();
			GameObject mainui = DataUtils.getMainUIGo;
			instance = instanceObj.AddComponent<NumberCountWindow> ();
			instanceObj.layer = mainui.layer;
			instanceObj.name = "NumberCountWindow";
			instanceObj.transform.parent = mainui.transform;
		}
		instance.gameObject.SetActive(true);

		// The callback is replaced on every call, including with null, so a later show drops any
		// earlier caller.
		callback = _callback;
	}
	

	private void onBtnClick(GameObject gameObject)
	{
		string num = input.getText ();

		// Empty or non-numeric text is ignored and the window stays open so the value can be corrected.
		int value;
		if (!int.TryParse (num, out value))
			return;
		if (callback != null)
			callback (value);
		destroy ();
	}

	public override void destroy ()
	{
		instance.gameObject.SetActive (false);
		input.setText ("");
	}
}
