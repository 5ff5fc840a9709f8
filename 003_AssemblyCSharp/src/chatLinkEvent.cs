using System;
using AssemblyCSharp;
using UnityEngine;

/// <summary>
/// Follows the link under a click on a chat label: a name shows that player's info, an item
/// its detail. type 2 answers double clicks only (a chat line inside a dragged list).
/// </summary>
public class chatLinkEvent : MonoBehaviour
{
	/// <summary>The view the label belongs to.</summary>
	public GameObject parent;
	/// <summary>The list the message lies in and the message itself (chat window only).</summary>
	public GameObject DragPanel;
	public GameObject msgPanel;
	public int type = 0;

	void OnClick()
	{
		if (type != 2)
			follow();
	}

	void OnDoubleClick()
	{
		if (type == 2)
			follow();
	}

	private void follow()
	{
		UILabel label = GetComponent<UILabel>();
		if (label == null) return;
		string url = label.GetUrlAtPosition(UICamera.lastHit.point);
		if (string.IsNullOrEmpty(url)) return;
		string[] parts = url.Split(',');
		if (parts.Length < 2) return;
		switch (parts[0])
		{
			case "nameClick":
				long roleId = Convert.ToInt64(parts[1].Split('/')[0]);
				if (roleId == PlayerData.getInstance().data.roleId) return;
				OtherPlayerData.currentWantLookRoleID = roleId;
				OtherPlayerData.lookType = 2;
				AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("otherPlayerInfo", 0, 0, null));
				break;
			case "getItemDetail":
				int index = Convert.ToInt32(parts[1]);
				if (index < 0 || index >= ChatUtil.itemDetailArr.Count) return;
				AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("flaunt", 0, 0, null));
				AppFacade.getInstance().SendNotification("sGetFlauntInfo", ChatUtil.itemDetailArr[index].flaunt_id);
				break;
			case "getItemDetailById":
				ItemDetailUtil.openDetail(Constant.Pack_Cell_Type_12, MoreUtil.PackVo(parts[1]));
				break;
		}
	}
}
