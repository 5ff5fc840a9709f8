/*
 * A plain ThingPlayer whose constructor takes its frameScript off the default frame timer.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class ToolPlayer:ThingPlayer
	{
		public ToolPlayer ()
		{
			FrameTimerManager.getInstance ("default").remove (frameScript);
		}
	}
}
