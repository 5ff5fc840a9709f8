// Written from its callers (AnimationListener, ExitEffect): animator actions, the same numbers as ConstClass.
namespace AssemblyCSharp
{
	public class AnimalDataConfig
	{
		public const int ACTION_WAIT = ConstClass.ACTION_WAIT;
		public const int ACTION_RUSHING = ConstClass.ACTION_RUSH;
	}
}
