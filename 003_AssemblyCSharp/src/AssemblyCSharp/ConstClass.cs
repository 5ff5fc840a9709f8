// Written from its caller (UserPlayer): actions and steps of forceUpdate(action, step), the same numbers as EntityCfg: wait 0, move 1, rush 6 (ThingProxy rushes with action 6); steps walk 1, mount 2 (AnimatorControl), run = fighting 3, swim = no weapon 4.
namespace AssemblyCSharp
{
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
