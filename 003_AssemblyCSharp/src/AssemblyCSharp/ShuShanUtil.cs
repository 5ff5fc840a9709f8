/*
 * Holds in static state the boss lists of the three ShuShan floors, rebuilt on each boss push,
 * along with the player's floor index used to read them.
 */
using System.Collections.Generic;
using Proto;
using AssemblyCSharp;

namespace AssemblyCSharp
{
	public class ShuShanUtil
	{
		public const int FLOOR_NUM = 3;

		public static int floorOfPlayer = 0;
		public static int tickOfGetData = 0;

		/// <summary>
		/// Indexed from 0, so a boss whose floor is 3 is stored at index 2. The entries are null
		/// before the first SetBossInfo and after ClearData.
		/// </summary>
		public static List<ProtoShusanBoss>[] bossInfo = new List<ProtoShusanBoss>[FLOOR_NUM];

		public static void SetBossInfo(List<ProtoShusanBoss> data)
		{
			tickOfGetData = GlobalVar.cur_tick;
			// Every floor list is recreated, so bosses missing from the push disappear.
			bossInfo = new List<ProtoShusanBoss>[FLOOR_NUM];
			for(int i = 0; i < FLOOR_NUM; ++i)
			{
				bossInfo[i] = new List<ProtoShusanBoss>();
			}
			for(int i = 0; i < data.Count; ++i)
			{
				ProtoShusanBoss boss = data[i];
				bossInfo[boss.floor - 1].Add(boss);
			}
		}

		public static List<ProtoShusanBoss> GetBossInfo(int floor)
		{
			return bossInfo[floor];
		}

		public static long GetKillerID(long bossID)
		{
			// Returns the role id of the first boss with this id that has an aim_role, or 0 when
			// there is none.
			List<ProtoShusanBoss> bossList = bossInfo[floorOfPlayer];
			ProtoShusanBoss boss = null;
			int len = bossList.Count;
			for(int i = 0;i < len;i++)
			{
				boss = bossList[i];
				if(boss != null && boss.boss_id == bossID && boss.aim_role != null)
				{
					return boss.aim_role.role_id;
				}
			}
			return 0;
		}

		public static ProtoShusanBoss GetBossInfoBySort(int floor, int bossSort)
		{
			List<ProtoShusanBoss> bossList = bossInfo[floor];
			ProtoShusanBoss boss = null;
			int len = bossList.Count;
			for(int i = 0;i < len;i++)
			{
				boss = bossList[i];
				if(boss != null && boss.boss_sort == bossSort)
				{
					return boss;
				}
			}
			
			return null;
		}

		public static void ClearData()
		{
			bossInfo = new List<ProtoShusanBoss>[FLOOR_NUM];
		}
	}
}
