using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using Proto;

using AssemblyCSharp;
/// <summary>
/// The player's own character data: worn equipment (kept in PlayerInfoUtil), wearing and removing
/// a piece, the battle mode, the kill value and a random role name. The attributes themselves come
/// with ThingProxy's 80400206 push.
/// </summary>
public class PlayerInfoProxy : Proxy
{
	public static string NAME = "PlayerInfoProxy";
	private IConnection con;

	public PlayerInfoProxy() : base(NAME)
	{
		con = ConnectionManager.getConnection("default");
		MsgUtil.addEventListener("51400111", rGetonEquip);
		MsgUtil.addEventListener("51400105", rGetoffEquip);
		MsgUtil.addEventListener("50400803", rBattleMode);
		MsgUtil.addEventListener("50400801", rSlaughter);
		MsgUtil.addEventListener("50400804", rGetPlayerRandomName);
	}

	//请求角色属性, answered by the 80400206 push
	public void sGetPlayerPropertyInfo()
	{
		con.sendMsg(new BaseCmd(10400206));
	}

	//穿装备
	public void sGetonEquip(Hashtable data)
	{
		Proto11400111 msg = new Proto11400111();
		msg.pkg_type = (int)data["packType"];
		msg.pkg_index = (int)data["index"];
		msg.item_id = int.Parse(data["id"].ToString());
		con.sendMsg(msg);
	}

	private void rGetonEquip(object bc)
	{
		if ((bc as ByteCode).getErrorCode() == 0)
			SendNotification("rGetonEquip");
	}

	//脱装备
	public void sGetoffEquip(Hashtable data)
	{
		Proto11400105 msg = new Proto11400105();
		msg.pkg_type = (int)data["packType"];
		msg.pkg_index = (int)data["index"];
		msg.item_id = int.Parse(data["id"].ToString());
		con.sendMsg(msg);
	}

	private void rGetoffEquip(object bc)
	{
		if ((bc as ByteCode).getErrorCode() == 0)
			SendNotification("rGetoffEquip");
	}

	/// <summary>The whole worn list (pack 1) from PackProxy: every piece is stored by its slot.</summary>
	public void updateBodyEquipList(Hashtable data)
	{
		PlayerInfoUtil.equipList.Clear();
		PlayerData.getInstance().data.equipList.Clear();
		List<PackUpdateVO> list = data["itemList"] as List<PackUpdateVO>;
		for (int i = 0; i < list.Count; i++)
		{
			PlayerInfoUtil.setEquipInfo(list[i]);
		}
		SendNotification("rUpdateBodyEquipList");
	}

	/// <summary>Pieces put on or taken off; each changed slot is announced by its index.</summary>
	public void updateBodyEquip(UpdateVO vo)
	{
		for (int i = 0; i < vo.uList.Count; i++)
		{
			PackUpdateVO pu = vo.uList[i];
			if (vo.type == UpdateConfig.ADD)
			{
				PlayerInfoUtil.setEquipInfo(pu);
			}
			else
			{
				PlayerInfoUtil.equipList.Remove(pu.index);
				PlayerData.getInstance().data.equipList.Remove(pu.index);
			}
			SendNotification("rUpdateBodyEquip", pu.index);
		}
	}

	//战斗模式
	private int pendingMode;
	public void sBattleMode(int mode)
	{
		Proto10400803 msg = new Proto10400803();
		msg.pk_state = mode;
		// The reply carries no body, so the asked mode is applied when it succeeds.
		pendingMode = mode;
		con.sendMsg(msg);
	}

	private void rBattleMode(object bc)
	{
		if ((bc as ByteCode).getErrorCode() != 0) return;
		if (BattleMode.Instance != null)
			BattleMode.Instance.CurrentModel = (BattleModeEnum)pendingMode;
		else
			PlayerData.getInstance().data.pk_state = pendingMode;
	}

	//杀戮值
	public void sSlaughter()
	{
		con.sendMsg(new BaseCmd(10400801));
	}

	private void rSlaughter(object bc)
	{
		if ((bc as ByteCode).getErrorCode() != 0) return;
		Proto50400801 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto50400801)) as Proto50400801;
		PlayerData.getInstance().data.killValue = msg.killing_value;
	}

	//随机名字
	public void sGetPlayerRandomName()
	{
		con.sendMsg(new BaseCmd(10400804));
	}

	private void rGetPlayerRandomName(object bc)
	{
		if ((bc as ByteCode).getErrorCode() != 0) return;
		Proto50400804 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto50400804)) as Proto50400804;
		CreateRolePanel.getInstance().SetRoleName(msg.role_name);
	}
}
