/*
 * Integer keys, numbered 1 to 7, that name fight attributes: HP, MP, experience, team state,
 * attack range, move speed and PK state.
 */
namespace AssemblyCSharp
{
	internal class FightConst
	{
		/** 血量 */
		public const int HP = 1;
		/** 魔法值 */
		public const int MP = 2;
		/** 经验值 */
		public const int EXP = 3;
		public  const int FIGHT_STATE=4;//战斗状态,目前是组队，但以为值为0，1，2，3，4分为表示组队的0--人物是队长，1--人物是队员，非0非1--人物不是队长也不是队员
		public  const int BASE_ATTACK_DIS=5; //攻击范围
		 
		 /** 移动速度= 属性值  */		
		public const int SPEED=6; 		
		 /** PK状态=单向数值属性。1：和平状态，2：红名状态   */		
		public const int PK_STATE=7; 
	}
}
