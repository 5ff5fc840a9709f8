namespace AssemblyCSharp
{
	/// <summary>
	/// Paging of the guild-defence ranking. The reply to "sFactionProtectRank" (Proto50100644)
	/// carries every row at once and no page count, so there is one page.
	/// </summary>
	public class FactionWarUtil
	{
		public static int page = 1;
		public static int totalPage = 1;
	}
}
