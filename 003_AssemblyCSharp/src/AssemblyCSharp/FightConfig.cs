/*
 * Static combat settings: the multi-skill flag, the selected target id, a skill-use switch and the
 * last attacker. getAttacksByRange collects up to 20 target ids around a point, putting the
 * selected target first.
 */
using System;
using UnityEngine;
using System.Collections;

namespace AssemblyCSharp
{
	internal class FightConfig
	{
		public static bool useMulit;
		public static long selectedId;
		public static bool canUseSkill = true;
		public static long lastAttackerId;
		
		public static void mulitSkill(bool isUse)
		{
			useMulit = isUse;
		}

		static public ArrayList getAttacksByRange(Vector2 target, int dis, ArrayList incl)
		{
			ArrayList al = new ArrayList();
			System.Collections.Generic.Dictionary<string,ThingPlayer> map = ThingUtil.things();
			// The selected id is put first unless it is the player's own role, and it is added
			// without the kind, range or attack checks below.
			if (selectedId != PlayerData.getInstance().data.roleId)
			{
				al.Add(selectedId);
			}
			foreach(System.Collections.Generic.KeyValuePair<string,ThingPlayer> item in map)
			{
				ThingPlayer t = item.Value;
				if (t == null || incl.IndexOf(t.data.kind) == -1)  // 如果不是指定的种类
				{
					continue;
				}
				// The distance is cut to an int before the compare, e.g. 30.9 becomes 30 and
				// passes when dis is 30.
				int distance = (int)Vector2.Distance(t.currentPoint, target);// 计算距离
				if (distance > dis)
				{
					continue;
				}
				if (!GlobalVar.fight.canAttack(t, 0))	// 判断是否可以攻击
				{
					continue;
				}
				al.Add(t.data.roleId);
				// The limit of 20 counts the selected id added above.
				if (al.Count >= 20)
				{
					break;
				}
			}
			return al;
		}
	}
}
