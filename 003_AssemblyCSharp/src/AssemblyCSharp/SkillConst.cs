using System.Collections.Generic;

namespace AssemblyCSharp
{
	internal class SkillConst
	{
		//战斗快捷技能
		/** 主角基础技能 */
		public  static int[] BASIC_SKILL = new int[]{-1001,411109001,412209001,411309001};
		/** 怪物技能 */
		public static int[] BASIC_MONSTER_SKILL = new int[]{409000001,409000002,409000003};
		 
		 /** 默认  或  刺客   剑士  狂神 技能 */
		 public  static int[] SKILL_CAREER_1 = new int[]{411110003,411110002,411110001, 411100004};
		 /** 霸者 技能 */
		 public  static int[] SKILL_CAREER_2 = new int[]{412210001, 412210002,412210003, 412210004};
		 
		 /** 烈魂移动 技能 */
		 public  static int[] SKILL_CAREER_3 = new int[]{411310001, 411310002,411310003,411300004};
		 //战斗快捷技能
		 /** 刺客开放等级 */
		 public  static int[] SKILL_OPEN_LEVEL = new int[]{5,15,25,33};
		 

		 //技能使用类型0--自动释放技能，1--手动释放技能
		/** 刺客-冥王   自动释放技能 */
		public const int USE_TYPE_0 = 0;
		/** 刺客-冥王   手动释放技能 */
		public const int USE_TYPE_1 = 1;

		/** 圆形范围以目标作为圆心 */
		public const int AT_TARGET_CIRCULAR = 1;  
		/** 圆形范围以自己作为圆心 */
		public const int AT_SELF_CIRCULAR = 2; 
		/** 扇形以施法者为圆心，以施法者的朝向为方向 */
		public const int AT_FAN = 3; 
		/** 矩形以施法者为起点，以施法者的朝向为方向 */
		public const int AT_RECTANGLE = 4; 
		//点击目标为中心距离的矩形
		public const int AT_TARGET_RECT = 13;

		public static string DYHH="411011001";

		/// <summary>
		/// Skill ids listed here are kept out of cooldown tracking.
		/// </summary>
		public static List<string> SKILL_SPEC = new List<string> { "417010104", "417010105", "417010106" }; //残影步等不需要加入冷却的技能

		/** 目标 */
		public static int TARGET = 1;  
		/**目标足下 */
		public static int TARGET_FOOT = 2; 
		// SkillConst.HIT | SkillConst.ARROW
		public static int HIT = 16;
		public static int ARROW = 32;
	}
}
