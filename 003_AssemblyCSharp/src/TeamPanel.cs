using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Team tab of the HUD: one line per member of PlayerData's team (name and level), redrawn while
/// the tab is visible.
/// </summary>
public class TeamPanel
{
	public static GameObject content;

	private List<UILabel> lines = new List<UILabel>();

	public TeamPanel(GameObject parent)
	{
		content = UICreate.createGameObject(parent, 0, 0, 0);
		content.name = "teamPanel";
		FrameTimerManager.getInstance("default").add(25, 0, refresh);
	}

	public void setLocation(int x, int y, int z)
	{
		content.transform.localPosition = new Vector3(x, y, z);
	}

	public void setVisible(bool isVisible)
	{
		content.SetActive(isVisible);
		refresh();
	}

	private void refresh()
	{
		if (content == null || !content.activeSelf) return;
		List<TeamMemVo> mems = PlayerData.getInstance().data.teamVo.mems;
		for (int i = 0; i < mems.Count; i++)
		{
			if (i == lines.Count)
			{
				UILabel line = UICreate.createLabel(content, "", -60, -30 * i, 250, 30, 20);
				line.name = "member" + i;
				line.pivot = UIWidget.Pivot.Left;
				lines.Add(line);
			}
			lines[i].text = mems[i].name + "  " + mems[i].lv;
			lines[i].gameObject.SetActive(true);
		}
		for (int i = mems.Count; i < lines.Count; i++)
		{
			lines[i].gameObject.SetActive(false);
		}
	}
}
