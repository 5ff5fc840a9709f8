namespace AssemblyCSharp
{
	/// <summary>
	/// Animator numbers: AnimatorControl plays step * 1000 + action. ENTITY_STATE_* are actions;
	/// the second jump's fall has no number of its own elsewhere and takes the free value 8.
	/// WEAPON_STATE_* are steps: 1 is plain and 2 the mount's, so fighting and no weapon (swimming)
	/// take 3 and 4.
	/// </summary>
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
