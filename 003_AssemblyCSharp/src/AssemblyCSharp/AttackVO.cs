/*
 * Holds the data for one attack: the skill, attacker and target ids, movement, effect and
 * screen-shake settings, and the attacking and target players. Target ids are kept as boxed long
 * values in an ArrayList, and the two members below read them.
 */
using System.Collections;
using UnityEngine;
using System;

namespace AssemblyCSharp
{
	public class AttackVO
	{
		public int skillId;
		public int attack_step = 0;
		public int skillLvl;
		public string skillName;
		public Vector2 targetPoint;
		public long attackId;
		public long targetId;
		public ArrayList targets = new ArrayList();
		public bool isHide = false;
		public bool isMulit;
		public float shake_time = 0f;
		public int shake_gapPos = 0;
		public bool force_shake = false;
		public int action = 2;
		public bool isFire;
		
		public long targetsOne	// 目标角色对象id，暂时只考虑一个目标
		{
			get{
				// Returns the first target id, or 0 when the list is null or empty; the cast needs
				// the entry to be a boxed long.
				return (targets != null && targets.Count > 0) ? (long)targets[0] : 0;
			}
		}
		public int move_speed;
		public int attackDis;
		public int range;
		public bool isPoint;
		public int effect_id;
		public string effect_id_add;
		public int effect_id_add_count;
		public string action_effect;
		public string action_effect_add;
		public int effect_position;
		public string injury_effect;
		public int action_effect_add_count = 0;
		public string skillType;
		public float add_time;
		public float effect_scale = 1f;
		public bool no_object_limit = false;
		public AnimalPlayer attackPlayer;
		public AnimalPlayer targetPlayer;
		public float effect_attack_timing = 0f;
		public int otherSkill;
		
		public bool isAttackRole()
		{
			long roleId = PlayerData.getInstance().data.roleId;
			// True when the local player is the attacker or one of the targets; IndexOf matches
			// only entries stored as long, because Equals on boxed values also compares type.
			if (roleId == attackId || targets.IndexOf(roleId) >= 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}
}
