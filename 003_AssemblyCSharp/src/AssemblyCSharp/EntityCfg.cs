// Written from its callers (AnimalPlayer): the animator's "action" numbers (AnimatorControl plays step*1000+action) as the code sets them by number elsewhere: 0 stand, 1 walk, 3 hurt (PlayerProxy on a hit), 4 die, 5 jump (jumpTo, DramaExeJump); the second-jump fall is not numbered anywhere and takes a free value. Weapon states are steps: 1 plain (the default step), 2 is the mount's step (AnimatorControl), so fighting and no-weapon (swimming) take 3 and 4.
namespace AssemblyCSharp
{
	public class EntityCfg
	{
		public const int ENTITY_STATE_STAND = 0;
		public const int ENTITY_STATE_WALK = 1;
		public const int ENTITY_STATE_HURT = 3;
		public const int ENTITY_STATE_DIE = 4;
		public const int ENTITY_STATE_JUMP = 5;
		public const int ENTITY_STATE_JUMP_FALL = 8;

		public const int WEAPON_STATE_FIGHTING = 3;
		public const int WEAPON_STATE_NO = 4;
	}
}
