using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Team tab of the HUD: one line per member of PlayerData's team (name and level), redrawn while
/// the tab is visible; showing the tab asks for the team, a member's line opens the team menu on
/// that member, and with no team a button creates one.
/// </summary>
public class TeamPanel
{
	public static GameObject content;

	private List<UILabel> lines = new List<UILabel>();
	private Button btnCreate;

	public TeamPanel(GameObject parent)
	{
		content = UICreate.createGameObject(parent, 0, 0, 0);
		content.name = "teamPanel";
		btnCreate = UICreate.createButton(content, LanUtil.getValue(100457), 60, -30, 125, 60, 24);
		btnCreate.name = "btnCreate";
		btnCreate.onClick = onCreate;
		FrameTimerManager.getInstance("default").add(25, 0, refresh);
	}

	public void setLocation(int x, int y, int z)
	{
		content.transform.localPosition = new Vector3(x, y, z);
	}

	public void setVisible(bool isVisible)
	{
		content.SetActive(isVisible);
		// 1: the team with its member list (TeamProxy.sTeamInfo).
		if (isVisible) AppFacade.getInstance().SendNotification("sTeamInfo", 1);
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
				line.gameObject.AddComponent<BoxCollider>().size = new Vector3(250, 30, 0);
				UIEventListener.Get(line.gameObject).onClick = onMember;
				lines.Add(line);
			}
			lines[i].text = mems[i].name + "  " + mems[i].lv;
			lines[i].gameObject.SetActive(true);
		}
		for (int i = mems.Count; i < lines.Count; i++)
		{
			lines[i].gameObject.SetActive(false);
		}
		btnCreate.gameObject.SetActive(!PlayerData.getInstance().data.teamVo.hasTeam);
	}

	private void onCreate(GameObject go)
	{
		AppFacade.getInstance().SendNotification("sCreateTeam");
	}

	/// <summary>The leader's menu or a member's, on the member of that line; none on the role's own line.</summary>
	private void onMember(GameObject go)
	{
		TeamVo team = PlayerData.getInstance().data.teamVo;
		TeamMemVo mem = team.mems[lines.IndexOf(go.GetComponent<UILabel>())];
		if (mem.id == PlayerData.getInstance().data.roleId) return;
		MenuListVO vo = new MenuListVO();
		vo.roleID = mem.id;
		vo.roleName = mem.name;
		vo.roleLevel = mem.lv;
		MenuPopUpList.getInstance().showWindow(team.isLeager ? MenuPopUpList.T_LEAGER_TEAM : MenuPopUpList.T_NOT_LEAGER_TEAM, vo);
	}
}
