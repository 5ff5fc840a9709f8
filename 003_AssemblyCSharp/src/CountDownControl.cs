using System.Collections.Generic;

/// <summary>
/// The petrify countdowns of FuBenProxy (push 80400925): one ImageCountDownPanel (number over the
/// player's head) per player id.
/// </summary>
public class CountDownControl
{
	private static CountDownControl instance;

	public static CountDownControl Instance
	{
		get
		{
			if (instance == null) instance = new CountDownControl();
			return instance;
		}
	}

	private Dictionary<long, ImageCountDownPanel> panels = new Dictionary<long, ImageCountDownPanel>();

	public ImageCountDownPanel GetPanel(long id)
	{
		ImageCountDownPanel panel;
		if (!panels.TryGetValue(id, out panel))
		{
			panel = new ImageCountDownPanel();
			panel.ID = id;
			panel.Init();
			panels[id] = panel;
		}
		return panel;
	}

	public void ClearPanel(long id)
	{
		ImageCountDownPanel panel;
		if (panels.TryGetValue(id, out panel))
		{
			panel.Clean();
			panels.Remove(id);
		}
	}
}
