/*
 * Carries one boss entry's id, bornTime countdown and bossSort for the ShuShan boss list.
 */
namespace AssemblyCSharp
{
	public class ShuShanBossItemVo
	{
		public long bossID;
		public int bornTime;
		public int bossSort;

		public ShuShanBossItemVo(long boss_id, int born_time, int boss_sort)
		{
			bossID = boss_id;
			bornTime = born_time;
			bossSort = boss_sort;
		}
	}
}
