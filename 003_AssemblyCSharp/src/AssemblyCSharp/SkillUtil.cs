/*
 * Static helpers that classify skill ids and read skill config fields. isPassive tests the eighth
 * digit from the right of the id and isMulit the fifth (411110001 % 100000 / 10000 is 1). aSelf
 * and aGain test index 2 of a type string.
 */
using System;
using System.Linq;
using UnityEngine;

namespace AssemblyCSharp
{
	class SkillUtil
	{
		public const int SKILL_NUM = 4;
		public const int SKILL_MAX_LEVEL = 10;
		
		public const float COMMON_CD_TIME = 0.1f;//招式动作前摇，后摇的通用CD时间。
		
		public const int XUANFENGZHAN = 411110001;
		public const int LUANWU = 411310001;

		private static char A_SELF = '1';
		private static char A_GAIN = '1';
		public static bool isBase(int cid)
		{
			return SkillConst.BASIC_SKILL.Contains (cid);
		}
		
		public static bool isPassive(int cid)
		{
			return (cid%100000000/10000000 == 2);
		}
		
		public static bool isMonsterBaseSkill(int cid)
		{
			return SkillConst.BASIC_MONSTER_SKILL.Contains (cid);
		}

		public static bool aSelf(string type)
		{
			return  type[2] == A_SELF;
		}

		public static bool aGain(string type)
		{
			return  type[2] == A_GAIN;
		}

		public static bool isMulit(int cid)
		{
			return (cid%100000/10000 == 1);
		}
		
		public static string getType(int id)
		{
			return JsonUtil.getString(SkillConfig.getConfig(),id + ".type");
		}
		
		/// <summary>
		/// True only when lv equals the configured useLvl exactly.
		/// </summary>
		public static bool isEnoughLv(string id,int lv)
		{
			return JsonUtil.getInt(SkillConfig.getConfig(),id + ".detail.0.use_cond.useLvl") == lv;
		}
		
		public static bool isEnoughLvPassive(string id,int lv)
		{
			return JsonUtil.getInt(SkillConfig.getConfig(),id + ".useLvl") == lv;
		}
	}

	
}
