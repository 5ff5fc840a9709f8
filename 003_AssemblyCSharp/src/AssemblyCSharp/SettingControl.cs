using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Decides which other players are drawn. A player whose performancePriority is ZERO_PRIORITY
	/// is not drawn; a new one is drawn until then. setUserVisible (run every 75 frames and after a
	/// settings change) shows the allowed number of other players, those who fought the role first,
	/// then those shown already, then the nearest.
	/// </summary>
	public class SettingControl
	{
		public const int ZERO_PRIORITY = -1;
		/// <summary>A thing's priority until set (ThingPlayer.performancePriority starts at 0): drawn.</summary>
		private const int NORMAL_PRIORITY = 0;
		/// <summary>Given to a target the role attacked.</summary>
		public const int ATTACK_PRIORITY = 1;
		/// <summary>Given to a player who attacked the role.</summary>
		public const int ATTACKED_PRIORITY = 2;

		private static SettingControl _instance;
		/// <summary>1: no other player, 2: five, 3: ten, 4: twenty.</summary>
		public int perpormance_level = 4;
		public bool activities_perpormance = true;

		public static SettingControl getInstance()
		{
			if (_instance == null)
				_instance = new SettingControl();
			return _instance;
		}

		public void setUserVisible()
		{
			RolePlayer role = RolePlayer.getInstance();
			if (role == null)
				return;
			int max = perpormance_level == 1 ? 0 : perpormance_level == 2 ? 5 : perpormance_level == 3 ? 10 : 20;
			List<ThingPlayer> users = new List<ThingPlayer>();
			foreach (ThingPlayer thing in ThingUtil.things().Values)
			{
				if (thing is UserPlayer && !(thing is RolePlayer))
					users.Add(thing);
			}
			Vector2 at = role.currentPoint;
			users.Sort(delegate(ThingPlayer a, ThingPlayer b)
			{
				if (a.performancePriority != b.performancePriority)
					return b.performancePriority - a.performancePriority;
				return Vector2.Distance(a.currentPoint, at).CompareTo(Vector2.Distance(b.currentPoint, at));
			});
			for (int i = 0; i < users.Count; i++)
			{
				users[i].setPerformanceVisible(i < max ? NORMAL_PRIORITY : ZERO_PRIORITY);
			}
		}
	}
}
