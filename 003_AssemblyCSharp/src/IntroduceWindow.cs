/*
 * Keeps one popup at a time: getInstance reuses it, replaces the text and time, and redraws the
 * label. Start builds the board, the label and the close button, and joins the once-a-second
 * TimeManager tick. destroy leaves that tick and clears the instance, so the next call builds a
 * new popup.
 */
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Help popup. getInstance(text, time) sets the text; when time (seconds) is 0 or more the text is
/// a format whose {0} shows the time left, counted down once a second.
/// </summary>
public class IntroduceWindow : Popup
{
	private static IntroduceWindow instance;

	private string text;
	private long time = -1;
	private UILabel textLabel;

	public static IntroduceWindow getInstance(string text, long time = -1)
	{
		if (instance == null)
		{
			instance = new GameObject("introduceWindow").AddComponent<IntroduceWindow>();
		}
		instance.text = text;
		instance.time = time;
		instance.refresh();
		return instance;
	}

	void Start()
	{
		this.transform.localScale = Vector3.one;
		this.transform.localPosition = new Vector3(0, 0, -300);
		UISprite sprite = UICreate.createUISprite(this.gameObject, "defaultBaseboard7", 0, 0);
		sprite.depth = -1;
		sprite.SetDimensions(528, 300);
		textLabel = UICreate.createNormalLabel(this.gameObject, "", -230, 120, 460, 240, 20);
		textLabel.name = "textLabel";
		textLabel.pivot = UIWidget.Pivot.TopLeft;
		Button close = UICreate.createButton(this.gameObject, "", 258, 135, 84, 126, 24);
		close.setDepth(2);
		close.styleName = "closeButton";
		close.onClick = new UIEventListener.VoidDelegate(this.onClose);
		TimeManager.add(onSec);
		refresh();
	}

	private void onSec()
	{
		if (time <= 0) return;
		time--;
		refresh();
	}

	private void refresh()
	{
		// Before Start has built the label, refresh does nothing; Start calls it again once the
		// label exists.
		if (textLabel == null) return;
		if (time < 0)
		{
			textLabel.text = text;
		}
		else
		{
			// Example: time 3725 gives 01:02:05. Hours are not capped, and a text without {0} is
			// shown unchanged.
			textLabel.text = string.Format(text, string.Format("{0:D2}:{1:D2}:{2:D2}", time / 3600, time / 60 % 60, time % 60));
		}
	}

	void onClose(GameObject go)
	{
		this.destroy();
	}

	public override void destroy()
	{
		TimeManager.remove(onSec);
		base.destroy();
		instance = null;
	}
}
