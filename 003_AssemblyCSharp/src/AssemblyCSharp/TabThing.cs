/*
 * Keeps a priority-sorted list of selectable things around the player and hands out the next
 * target for tab selection. sort rebuilds the list from ThingUtil.things(), keeping only in-view,
 * selectable things that are not the role player, a pet or a dead monster, and orders them with
 * SortClass. nextThingId and nextThing re-sort when at least DELAY milliseconds have passed since
 * the last sort, then return the first entry that still exists, is alive and matches the requested
 * kind.
 */
using System.Collections;
using System.Collections.Generic;
using System;
namespace AssemblyCSharp {
	
	internal class TabThing {

		static TabThing _instance;
		static int DELAY = 1500; 
		public ArrayList data;
		/// <summary>
		/// Starts at DateTime's default value, so the first nextThing or nextThingId call always
		/// sorts.
		/// </summary>
		DateTime _lastSort = new DateTime();
		static long roleId;


		public TabThing() {
			data = new ArrayList();
		}
		public static TabThing getInstance() {
			if (_instance == null) {
				_instance = new TabThing();
			}
			return _instance;
		}
		public void sort() {
			//刷新出生或退出视野
			data.Clear();
			// Must be set before data.Sort below, because SortClass reads it to find things
			// attacking the local role.
			roleId = PlayerData.getInstance().data.roleId;
			Dictionary<string,ThingPlayer> things=ThingUtil.things();
			foreach (KeyValuePair<string,ThingPlayer> thing in things) {
				var vo = thing.Value;
				if (vo == null || !vo.data.canSelect || vo is RolePlayer || vo is Pet || !vo.inView) {
					continue;					
				}
				if (vo.data.kind == AnKind.MONSTER &&  (vo as AnimalPlayer).isDead) {
					continue;
				}
				// Distance to the role player truncated to an int for the comparer, so 12.8 units
				// becomes 12.
				int dis = (int)UnityEngine.Vector2.Distance(vo.currentPoint,RolePlayer.getInstance().currentPoint);
				if (vo.data is AnData) data.Add(new SortVO(vo.data as AnData,dis));
			}
			data.Sort(new SortClass());
			_lastSort = DateTime.Now;
		}

		public long nextThingId(int type = -1) {
			if ((DateTime.Now - _lastSort).TotalSeconds*1000 >= DELAY) {
				sort();
			}
			if (data.Count == 0) {
				return 0;
			}
			SortVO vo = new SortVO();
			int a = 0;
			for (a = 0; a < data.Count; a++) {
				vo = data[a] as SortVO;
				ThingPlayer thing = ThingUtil.getThingById(vo.id);
				if (thing != null) {
					if (thing.data.kind == AnKind.MONSTER &&  (thing as AnimalPlayer).isDead) {
						continue;
					}
					// type -1 accepts any kind; the list is already in priority order, so the
					// first surviving match is returned, and 0 means none was found.
					if (type == -1 || thing.data.kind == type) {
						return vo.id;
					}
				}
			}
			return 0;
		}

		public ThingPlayer nextThing(int type = -1, bool isNeedReturn = true) {
			if ((DateTime.Now - _lastSort).TotalSeconds*1000 >= DELAY) {
				sort();
			}
			// With isNeedReturn false the sort is still refreshed, but nothing is returned.
			if (data.Count == 0 || !isNeedReturn) {
				return null;
			}
			int camp_id = PlayerData.getInstance().data.camp_id;
			int sceneId = PlayerData.getInstance().data.sceneId;
			SortVO vo = new SortVO();
			int a = 0;
			for (a = 0; a < data.Count; a++) {
				vo = data[a] as SortVO;
				ThingPlayer thing = ThingUtil.getThingById(vo.id);
				if (thing != null) {
					if ((thing.data.kind == AnKind.MONSTER && (thing as AnimalPlayer).isDead) || !thing.data.canSelect) {
						continue;
					}
					//非和平状态 排除镖车
					if (PlayerData.getInstance().data.pk_state == 0 && thing.data.kind == AnKind.BiaoChe)
						continue;
					if (type == -1 || thing.data.kind == type) {
						// In scene 40003 a request for users skips members of the player's own
						// camp; other requested kinds are returned as usual.
						if (sceneId == 40003) {
							if (AnKind.USER == type) {
								if ((thing.data as UsData).camp_id == camp_id)
									continue;
								else
									return thing;
							}
						}

						return thing;
					}
				}
			}
			return null;
		}
		public class SortClass : IComparer {

			/// <summary>
			/// Priority order: things attacking the local role first, then users with fight_state
			/// above 1, then monsters whose cid does not start with 505, then those that do, then
			/// all others. Ties inside a group go by dis ascending; for example dis 10 and 25 give
			/// -15, so the nearer one comes first.
			/// </summary>
			int IComparer.Compare(object a, object b) {
				AnData a1 = (a as SortVO).data;
				AnData b1 = (b as SortVO).data;
				if (a1.attacking != null && b1.attacking != null) {
					if (a1.attacking.targets.IndexOf(TabThing.roleId) >= 0 && b1.attacking.targets.IndexOf(TabThing.roleId) >= 0)
						return (a as SortVO).dis - (b as SortVO).dis;
				}
				if (a1.attacking != null && a1.attacking.targets.IndexOf(TabThing.roleId) >= 0)
					return -1; 
				else if (b1.attacking != null && b1.attacking.targets.IndexOf(TabThing.roleId) >= 0)
					return 1;
				else {
					if (a1.kind == AnKind.USER && b1.kind == AnKind.USER) {
						if ((a1 as UsData).fight_state > 1 && (b1 as UsData).fight_state > 1)
							return (a as SortVO).dis - (b as SortVO).dis;
					}
					if (a1.kind == AnKind.USER && (a1 as UsData).fight_state > 1) 
						return -1;
				else if (b1 .kind == AnKind.USER && (b1 as UsData).fight_state > 1)
						return 1;
				else {
					if (a1.kind == AnKind.MONSTER && b1.kind == AnKind.MONSTER) {
						// Substring(0, 3) throws ArgumentOutOfRangeException when cid has fewer
						// than three digits.
						if (a1.cid.ToString().Substring(0, 3) != "505" &&  b1.cid.ToString().Substring(0, 3) != "505")
							return (a as SortVO).dis - (b as SortVO).dis;
						if (a1.cid.ToString().Substring(0, 3) != "505")
							return -1;
						if (b1.cid.ToString().Substring(0, 3) != "505")
							return 1;
						if (a1.cid.ToString().Substring(0, 3) == "505" &&  b1.cid.ToString().Substring(0, 3) == "505")
							return (a as SortVO).dis - (b as SortVO).dis;
					}

					if (a1.kind == AnKind.MONSTER)
						return -1;
						else if (b1.kind == AnKind.MONSTER)
								return 1;
						else return (a as SortVO).dis - (b as SortVO).dis; //近的优先
						}
				}
			}
		}
	}
	internal class SortVO {
		public long id;
		public int dis;
		public AnData data;
		/// <summary>
		/// id is copied from data.roleId and stays 0 when data is null.
		/// </summary>
		public SortVO(AnData data, int dis = 0) {
			this.data = data;
			if (data != null)
			    id = data.roleId;
			this.dis = dis;
		}
		public SortVO(long id = 0, int dis = 0) {
			this.id = id;
			this.dis = dis;
		}
	}
}
