/*
 * Declares a command contract whose integer type id can be read and set.
 */
namespace AssemblyCSharp
{
	public interface ICmd
	{
		int getTypeId ();

		void setTypeId (int id);
	}

	/// <summary>
	/// 被阻挡的人物移动信息，当角色被阻挡，表现上面往反方向移的!
	/// </summary>
	struct BlockPlayerMove
	{
		public System.Collections.ArrayList pointArr;
		public int toward;
	}
}
