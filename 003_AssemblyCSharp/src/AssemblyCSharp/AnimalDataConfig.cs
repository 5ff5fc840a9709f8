namespace AssemblyCSharp
{
	/// <summary>
	/// Animator actions, the same numbers as ConstClass.
	/// </summary>
	public class AnimalDataConfig
	{
		public const int ACTION_WAIT = ConstClass.ACTION_WAIT;
		public const int ACTION_RUSHING = ConstClass.ACTION_RUSH;
	}
}
