/*
 * Plain data record for one buff: id, src_id and x, y coordinates.
 */
namespace AssemblyCSharp
{
	internal class BaseBuffData
	{
		public int id;
		public int src_id;
		public int x;
		public int y;

		public BaseBuffData ()
		{
		}
	}
}
