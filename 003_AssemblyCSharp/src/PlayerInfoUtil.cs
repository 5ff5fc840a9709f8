/*
 * Static helpers for player equipment and level display. setEquipInfo builds an equipment object
 * from a pack update and records it in two tables keyed by pack index. GetTopLevel and ChangeLvl
 * decode a level value in which lvl / 1000 is the rebirth count and lvl % 1000 is the level within
 * it.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;



	public class PlayerInfoUtil
	{
	public static Dictionary<int,EquipVO> equipList = new Dictionary<int, EquipVO>();

	public static Dictionary<int,EquipVO> fashionList = new Dictionary<int, EquipVO>();

		public static ProtoRefineSuit refineSuit = new ProtoRefineSuit();

		/// <summary>
		/// Returns null and leaves both tables untouched when the id does not resolve to an
		/// EquipVO. Otherwise it copies fields from the update and its equipData onto the instance.
		/// </summary>
		public static EquipVO setEquipInfo(PackUpdateVO packUpdateVO){
			EquipVO equipVO = MoreUtil.PackVo(packUpdateVO.id) as EquipVO;
			if (equipVO == null) {
				return null;
			}
			equipVO = equipVO.getInstanceEquipVo(equipVO,packUpdateVO.id);
			equipVO.packType = packUpdateVO.packType;
			equipVO.index = packUpdateVO.index;
			equipVO.counts  = packUpdateVO.count;
			equipVO.bind = packUpdateVO.bind;
			equipVO.intensifyLevel = packUpdateVO.equipData.intensity_level;
			equipVO.suitInfo = packUpdateVO.suit;
			equipVO.jewel_list = packUpdateVO.equipData.jewel_list;
			equipVO.specialJewel = packUpdateVO.equipData.specialJewel;
			equipVO.washInfo = packUpdateVO.equipData.washInfo;
			equipVO.luckValue = packUpdateVO.equipData.luckValue;
			equipVO.superInfo = packUpdateVO.equipData.superInfo;
			equipVO.increaseHrut = packUpdateVO.increaseHrut;
			equipVO.reduceHurt = packUpdateVO.reduceHurt;
			// Both the static table and the player data table are keyed by pack index, so a later
			// update at the same index replaces the earlier entry.
			equipList[packUpdateVO.index] = equipVO;
			PlayerData.getInstance().data.equipList[packUpdateVO.index] = equipVO;
			
			return equipVO;
		}

		private static int[] level = {45, 50, 55, 60, 65, 70, 75, 80, 85, 90, 95, 100};

		//获取最高上转数等级
		public static int GetTopLevel()
		{
			int lvl = PlayerData.getInstance().data.lvl;
			int up = lvl / 1000;
			if (up < 1)
			{
				return lvl;
			}
			int level1 = lvl % 1000;
			// Example: lvl 2030 gives up 2 and level1 30. level[1] is 50, so 50 is returned
			// because it exceeds 30.
			int topLevel = level[up - 1] % 1000;
			if (level1 > topLevel)
			{
				return level1;
			}
			return topLevel;
		}

		//把玩家等级根据上转数换算成字符串
		public static string ChangeLvl(int lvl)
		{
			if (lvl < 1000)
				return lvl + LanUtil.getValue("100363");

			// Example: 2030 fills the format with 2 and 30.
			return string.Format(LanUtil.getValue("107538"), lvl/1000, lvl%1000) + LanUtil.getValue("100363");
		}
	}
