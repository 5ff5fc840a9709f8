/*
 * Base scene behaviour: Enter takes the other-player and thing dictionaries from ThingUtil, then
 * runs the OnEnter hook, and GetMonster and GetUser scan those dictionaries for the attackable
 * target nearest the local role. Enter has to run first, since both getters read the stored
 * dictionaries.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	public class SceneBase : MonoBehaviour
	{
		protected SceneRule sceneRule;
		private Dictionary<string, UserPlayer> userDic;
		private Dictionary<string, ThingPlayer> thingDic;

		public void Enter()
		{
			this.userDic = ThingUtil.getAllOtherThingPlayer().playerDic;
			this.thingDic = ThingUtil.things();
			this.OnEnter();
		}

		public virtual void OnEnter()
		{
		}

		public virtual void OnExit()
		{
		}

		public virtual void OnSwitchBattleMode(BattleModeEnum mode)
		{
		}

		/// <summary>
		/// The base version reads the battle mode and returns null.
		/// </summary>
		public virtual AnimalPlayer GetTarget()
		{
			BattleModeEnum currentModel = BattleMode.Instance.CurrentModel;
			return null;
		}

		public virtual AnimalPlayer GetMonster()
		{
			AnimalPlayer animalPlayer = null;
			// Starting distance for the search; null comes back when nothing qualifies.
			float num = 999999f;
			Vector2 currentPoint = RolePlayer.getInstance().currentPoint;
			foreach (ThingPlayer current in this.thingDic.Values)
			{
				AnimalPlayer animalPlayer2 = current as AnimalPlayer;
				if (animalPlayer2 != null)
				{
					if (animalPlayer2.CanBeAttacked() && GlobalVar.fight.canAttack(animalPlayer2, 0))
					{
						float num2 = Vector2.Distance(animalPlayer2.currentPoint, currentPoint);
						// Strict comparison: on equal distances the first one enumerated is kept.
						if (num2 < num)
						{
							animalPlayer = animalPlayer2;
							num = num2;
						}
					}
				}
			}
			return animalPlayer;
		}

		public virtual UserPlayer GetUser()
		{
			UserPlayer result = null;
			float num = 999999f;
			Vector2 currentPoint = RolePlayer.getInstance().currentPoint;
			foreach (UserPlayer current in this.userDic.Values)
			{
				if (!current.CanBeAttacked())
				{
					continue;
				}
				float num2 = Vector2.Distance(current.currentPoint, currentPoint);
				if (num2 < num)
				{
					result = current;
					num = num2;
				}
			}
			return result;
		}
	}
}
