namespace AssemblyCSharp
{
	/// <summary>
	/// One falling item of a cornucopia round. Filled by CornucopiaProxy from the round reply; the
	/// game panel sets result and bowl_x when the item is caught or lost, and
	/// CornucopiaProxy.sCorResult sends both.
	/// </summary>
	public class CorVo
	{
		public int index;
		/// <summary>Column (0 to geCounts - 1): the item's column on arrival, the bowl's once judged.</summary>
		public int bowl_x;
		public float x;
		/// <summary>Milliseconds after the round start at which the item starts to fall.</summary>
		public int time;
		public int type;
		/// <summary>Fall speed in local units per second.</summary>
		public float speed;
		public int value;
		public bool result;
	}
}
