namespace AssemblyCSharp
{
	/// <summary>
	/// Actions and steps of UserPlayer.forceUpdate(action, step), the same numbers as EntityCfg:
	/// run is the fighting step, swim the no-weapon step.
	/// </summary>
	public class ConstClass
	{
		public const int ACTION_WAIT = 0;
		public const int ACTION_MOVE = 1;
		public const int ACTION_RUSH = 6;

		public const int ACTION_WALK = 1;
		public const int ACTION_MOUNT = 2;
		public const int ACTION_RUN = EntityCfg.WEAPON_STATE_FIGHTING;
		public const int ACTION_SWIM = EntityCfg.WEAPON_STATE_NO;
	}
}
