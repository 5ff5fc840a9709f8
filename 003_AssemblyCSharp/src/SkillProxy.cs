/*
 * Sends skill requests on the "default" connection and handles three replies registered in the
 * constructor. Each handler acts only when the error code is 0, deserializes the body, updates the
 * static SkillDataCenter and then sends the notification that SkillMediator turns into window
 * updates. Slot indexes arrive zero-based from callers and go out one-based.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using AssemblyCSharp;
using System.Collections.Generic;
using Proto;

public class SkillProxy : Proxy {
	public static string NAME = "SkillProxy";
	private IConnection con;

	public SkillProxy () : base(NAME) {
		con = ConnectionManager.getConnection("default");
		MsgUtil.addEventListener("50400701", rSkillList);
		MsgUtil.addEventListener("50400702", rSchemeList);
		MsgUtil.addEventListener("50400711", rSkillUpgrade);
	}

	public void sSkillList() {
		BaseCmd cmd = new BaseCmd(10400701);
		con.sendMsg(cmd);
	}

	private void rSkillList (object bc) {
		if ((bc as ByteCode).getErrorCode() == 0) {
			Proto50400701 info = MsgUtil.unSerialize((bc as ByteCode).getBody() , typeof(Proto50400701)) as Proto50400701;
			for(int i=0; i<info.skill_list.Count; i++){
				// Runs before Reset so it compares against the previous skillData: the first
				// unseen passive skill pops a tip, but only if more than four skills were already
				// known.
				if(!SkillDataCenter.skillData.ContainsKey(info.skill_list[i].skill_id) && SkillUtil.isPassive(info.skill_list[i].skill_id) && SkillDataCenter.skillData.Keys.Count > 4){
					SkillTipsPopup.show(info.skill_list[i].skill_id);
					break;
				}
			}
			SkillDataCenter.Reset();
			SkillDataCenter.savvy = info.savvy;
			SkillDataCenter.UpdateSchemeSkill(info.scheme_skill_list);
			SkillListVO skillData;
			ProtoSkill skillItem;
			List<object> magicList;
			int len = info.skill_list.Count;
			object skillConfig;
			for (int i = 0; i < len; i++)
			{
				skillItem = info.skill_list[i];
				skillConfig = JsonUtil.getMiniObject(SkillConfig.getConfig(), skillItem.skill_id.ToString());
				skillData = new SkillListVO();
				skillData.skillID = skillItem.skill_id;
				skillData.skillLvl = skillItem.skill_level;
				// maxLvl is the length of the config's magic array, keeping the default 41 when
				// absent; mp reads the current level's entry, so level 3 reads magic.2.
				magicList = JsonUtil.getMiniObject(skillConfig, "magic") as List<object>;
				if (magicList != null) skillData.maxLvl = magicList.Count;
				skillData.mp = JsonUtil.getInt(skillConfig, "magic."+(skillData.skillLvl-1));
				SkillDataCenter.UpdateMp(skillData.mp);
				// Range is configured in map cells and converted to world units with cellWidth.
				skillData.attackDistance = JsonUtil.getInt(skillConfig, "distance") * MapConfig.cellWidth;
				SkillDataCenter.skillData[skillData.skillID] = skillData;
			}
			SendNotification("rSkillList");
		}
	}
	
	public void sSchemeList (int index) {
		Proto10400702 cmd = new Proto10400702 ();
		cmd.scheme = index;
		con.sendMsg(cmd);
	}
	
	private void rSchemeList (object bc) {
		if ((bc as ByteCode).getErrorCode() == 0) {
			Proto50400702 info = MsgUtil.unSerialize((bc as ByteCode).getBody() , typeof(Proto50400702)) as Proto50400702;
			SkillDataCenter.UpdateSchemeSkill(info.skill_list);
			SendNotification("updateSkillScheme");
		}
	}
	
	public void sChangeScheme (Hashtable data) {
		Proto10400704 cmd = new Proto10400704 ();
		// Callers pass boxed ints; index 0 goes out as 1, and the scheme number is fixed to 1.
		cmd.index = (int)data["index"]+1;
		cmd.skill_id = (int)data["skillID"];
		cmd.scheme = 1;
		con.sendMsg(cmd);
	}
	
	public void sChangePos (Hashtable data) {
		Proto10400707 cmd = new Proto10400707 ();
		cmd.index_1 = (int)data["index1"]+1;
		cmd.index_2 = (int)data["index2"]+1;
		con.sendMsg(cmd);
	}
	
	public void sSkillUpgrade (int skillId) {
		Proto10400711 cmd = new Proto10400711 ();
		cmd.skill_id = skillId;
		con.sendMsg(cmd);
	}
	
	public void rSkillUpgrade (object bc) {
		if ((bc as ByteCode).getErrorCode() == 0) {
			Proto50400711 info = MsgUtil.unSerialize((bc as ByteCode).getBody() , typeof(Proto50400711)) as Proto50400711;
			SkillDataCenter.savvy = info.savvy;
			SkillDataCenter.UpgradeSkill(info.skill_id, info.skill_level);
			SendNotification("rSkillUpgrade", info.skill_id);
		}
	}
}
