/*
 * Data record for one player buff: id, src_id and a value that defaults to 1.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class PlayerBuffData
	{
		public long id;
		public int src_id;
		public int value = 1;
	}
}
