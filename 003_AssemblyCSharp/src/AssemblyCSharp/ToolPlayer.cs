using UnityEngine;
using Com.Game.Module;
using Com.Game.Manager;

namespace AssemblyCSharp
{
	public class ToolPlayer:ThingPlayer
	{
		/// <summary>
		/// Only detaches frameScript from the default frame timer; adds nothing else.
		/// </summary>
		public ToolPlayer ()
		{
			FrameTimerManager.getInstance ("default").remove (frameScript);
		}
	}
}
