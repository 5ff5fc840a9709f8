namespace AssemblyCSharp
{
	/// <summary>
	/// Opening effect of the ZhuXian dungeon. Its effect bundle is not named anywhere in the code,
	/// so start shows nothing and leaves the main UI as it is.
	/// </summary>
	public class ZhuXianFubenEffect
	{
		public void start()
		{
		}
	}
}
