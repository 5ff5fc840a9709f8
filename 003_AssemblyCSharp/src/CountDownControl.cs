// Written from its callers (FuBenProxy: the petrify countdown over a player, pushes 80400925 and its clearing), keeping one ImageCountDownPanel per player.
using System.Collections.Generic;

/// <summary>
/// One ImageCountDownPanel (number over the player's head) per player id.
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
