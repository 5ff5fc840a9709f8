/*
 * Refreshes the faction guard monster timer, only while the player is in scene 30001.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class TimeUtil
	{
		public TimeUtil ()
		{
		}

		public static void refreshServerTime()
		{
			if (PlayerData.getInstance().data.sceneId == 30001)
				FactionUtil.refreshGuardMonsterTime();
		}

	}
}
