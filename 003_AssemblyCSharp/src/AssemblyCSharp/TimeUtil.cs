using UnityEngine;
using Com.Game.Module;
using Com.Game.Manager; 

namespace AssemblyCSharp
{
	public class TimeUtil
	{
		public TimeUtil ()
		{
		}

		/// <summary>
		/// Acts only in scene 30001.
		/// </summary>
		public static void refreshServerTime()
		{
			if (PlayerData.getInstance().data.sceneId == 30001)
				FactionUtil.refreshGuardMonsterTime();
		}

	}
}
