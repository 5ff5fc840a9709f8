/*
 * Fills task and award objects from the task config. Each task's JSON is looked up by its id as a
 * string and read with dotted paths into nested objects and arrays. autoFill sets a TaskVO's
 * names, NPCs, tracking text, dialogue and flags, gets its award through getAwardVO, and completes
 * the condition nodes the server sent.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using AssemblyCSharp;
public class TaskUtil
{
	public TaskUtil ()
	{
	}
	public static void autoFill(TaskVO vo)
	{
		object json = TaskConfig.getObject (vo.id + "");
		vo.type = JsonUtil.getInt (json, "task_type");
		vo.name = JsonUtil.getString (json, "task_name");
		vo.acceptNPC = JsonUtil.getInt (json, "before_accept.npc");
		vo.completeNPC = JsonUtil.getInt (json, "finish.npc");
		vo.track_accept = new TaskTrackVO (JsonUtil.getString (json, "before_accept.desc"));
		vo.track_accepted = new TaskTrackVO (JsonUtil.getString (json, "after_accept.desc"));
		vo.track_comp = new TaskTrackVO (JsonUtil.getString (json, "finish.desc"));
		vo.track_accept.openStr = JsonUtil.getString (json, "before_accept.open");
		vo.track_accepted.openStr = JsonUtil.getString (json, "after_accept.open");
		vo.track_comp.openStr = JsonUtil.getString (json, "finish.open");

		//word
		object wordObj = JsonUtil.getMiniObject (json, "words");
		// When the words object has a "gender" entry, the dialogue is taken instead from
		// "gender.<player gender>" on the task's root object, for example "gender.1" for gender 1.
		if (JsonUtil.getMiniObject (wordObj, "gender") != null) {
			int gender = RolePlayer.getInstance ().data.gender;
			wordObj = JsonUtil.getMiniObject (json, "gender." + gender);
		}
		
		vo.defultDesc = JsonUtil.getString (wordObj, "default");
		vo.acceptDesc = JsonUtil.getMiniObject (wordObj, "accept");

		vo.acceptedDesc = JsonUtil.getMiniObject (wordObj, "accepted");
		vo.completeDesc = JsonUtil.getMiniObject (wordObj, "complete");
		vo.taskLvl = JsonUtil.getInt (json, "before_accept.level.1");
		
		// Config flags become true only when the value is exactly 1.
		vo.abandon = JsonUtil.getInt (json, "exec.abandon") == 1 ? true : false;
		vo.fash_finish = JsonUtil.getInt (json, "exec.fast_finish.is_fast") == 1 ? true : false;

		vo.isFuben = JsonUtil.getInt (json, "exec.fbjudge") == 1 ? true : false;
		// The dungeon id is the first id of the first condition.
		vo.fubenID = JsonUtil.getInt (json, "exec.condition.0.id.0");
		
		vo.postcondition = JsonUtil.getInt (json, "postcondition");

		vo.trial_lvl = JsonUtil.getInt (json, "trial_lvl");
		vo.award = getAwardVO (vo.id);
		
		NodeValue value;
		int num = vo.childList.Count;
		for (int i = 0; i < num; i++) {
			value = vo.childList [i];
			// Every node gets the type and logo of condition 0, and the configured value replaces
			// the server's value only when that value is 0.
			if (value.value == 0)
				value.value = JsonUtil.getInt (json, "exec.condition.0.value");
			value.type = JsonUtil.getString (json, "exec.condition.0.type");
			value.logoSrc = JsonUtil.getString (json, "exec.condition.0.logoSrc");
		}
	}
	
	public static TaskAwardVO getAwardVO(int tid)
	{
		object skill = TaskConfig.getObject (tid + "");
		// Careers are numbered from 1 in player data but indexed from 0 in the config, so career 2
		// reads entries such as "award.career_indentify.exp.1".
		int jobID = PlayerData.getInstance ().data.career - 1;
		TaskAwardVO vo = new TaskAwardVO();
		List<object> goods = JsonUtil.getMiniObject (skill, "award.career_indentify.goods") as List<object>;
		// The career goods count only decides whether career goods are loaded; normal goods are
		// read whenever the normal award is used.
		int num = goods == null ? 0 : goods.Count;
		// The normal award is used when the career block has no exp entry; otherwise every amount
		// comes from the career's index.
		if (JsonUtil.getString (skill, "award.career_indentify.exp") == null) {
			vo.experience = JsonUtil.getInt (skill, "award.normal.exp.0");
			vo.anima = JsonUtil.getInt (skill, "award.normal.anima.0");
			vo.gold = JsonUtil.getInt (skill, "award.normal.money.0.0");
			vo.gift = JsonUtil.getInt (skill, "award.normal.money.0.1");
			vo.copper = JsonUtil.getInt (skill, "award.normal.money.0.2");
			vo.b_copper = JsonUtil.getInt (skill, "award.normal.money.0.3");
			goods = JsonUtil.getMiniObject (skill, "award.normal.goods.0") as List<object>;
		} else {
			vo.experience = JsonUtil.getInt (skill, "award.career_indentify.exp." + jobID);			
			vo.anima = JsonUtil.getInt (skill, "award.career_indentify.anima." + jobID);			
			vo.gold = JsonUtil.getInt (skill, "award.career_indentify.money." + jobID + ".0");
			vo.gift = JsonUtil.getInt (skill, "award.career_indentify.money." + jobID + ".1");
			vo.copper = JsonUtil.getInt (skill, "award.career_indentify.money." + jobID + ".2");
			vo.b_copper = JsonUtil.getInt (skill, "award.career_indentify.money." + jobID + ".3");
			// With no career goods, goods keeps its null or empty value and no goods are added.
			if (num != 0)
				goods = JsonUtil.getMiniObject (skill, "award.career_indentify.goods." + jobID) as List<object>;
		}
		
		num = goods == null ? 0 : goods.Count;
		// Each goods entry is a three-element array, and its fields in order build a TaskGoodVO.
		for (int i = 0; i < num; i++) {
			vo.goods.Add (new TaskGoodVO (
				JsonUtil.getInt (goods, i + ".0"),
				JsonUtil.getInt (goods, i + ".1"),
				JsonUtil.getInt (goods, i + ".2")
			));
		}
		return vo;
	}
	
	public static string getTaskTip (TaskVO task)
	{
		return "";
	}
}
