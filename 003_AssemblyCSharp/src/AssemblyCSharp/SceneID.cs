/*
 * Gives two scenes explicit numeric ids, so their values do not follow declaration order.
 */
namespace AssemblyCSharp
{
	public enum SceneID
	{
		MainCity = 10200,
		RiYueZhengHui = 40003
	}
}
