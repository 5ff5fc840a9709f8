using UnityEngine;
using System.Collections.Generic;
using Proto;
using ProtoBuf;

		
	/// <summary>
	/// Static skill store shared by every screen, with each skill reachable by its skill_index in
	/// skillDic and kept in allSkillList.
	/// </summary>
	public class PetSkillDataCenter : MonoBehaviour
	{
		public static List<object> allSkillList;
		public static Dictionary<int,object> skillDic;
		
		public static bool isLockState;
		
		public static void upgradeData(ProtoBeastSkill vo){
			// Sets skillDic first, so it always holds the newest value.
			skillDic[vo.skill_index] = vo;
			int len = allSkillList.Count;
			bool isEqual = false;
			// Replaces every entry with the same skill_index; the skill is appended only when none
			// match.
			for(int i = 0; i < len; i++){
				if(vo.skill_index == (allSkillList[i] as ProtoBeastSkill).skill_index){
					allSkillList[i] = vo;
					isEqual = true;
				}
			}
			if(!isEqual){
				allSkillList.Add(vo);
			}
		}
		
		
		/// <summary>
		/// The list is searched for entries with this skill_index and the dictionary is read by key,
		/// so the same index is used for both.
		/// </summary>
		public static void deleteSkill(int index){
			for(int i = allSkillList.Count - 1; i >= 0; i--){
				ProtoBeastSkill skill = allSkillList[i] as ProtoBeastSkill;
				if(skill != null && skill.skill_index == index){
					allSkillList.RemoveAt(i);
				}
			}
			
			if(skillDic.ContainsKey(index)){
				skillDic.Remove(index);
			}
		}
	}
