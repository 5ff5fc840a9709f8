/*
 * Reads the fuben config once when created and answers questions about the entry with id 28100,
 * indexed by floor. GetInfo stores the chosen floor and packs power, formatted level and awards
 * into a TowerVO. FubenTeam then uses that stored floor to check the player's level and, if high
 * enough, fills FuBenTeamWindow's static fields before the team window opens. Clean drops the
 * single instance, so the next access reads the config again.
 */
using System;
using System.Collections.Generic;

using AssemblyCSharp;

	/// <summary>
	/// Magic info control.电梯数据的控制器
	/// </summary>
	public class MagicInfoControl
	{
		private static MagicInfoControl instance;

		public static MagicInfoControl Instance {
			get{
				if(instance == null) {
					instance = new MagicInfoControl();
				}
				return instance;
			}
		}

		private int configId = 28100;
		private Dictionary<string, object> config; //电梯配置表


		public MagicInfoControl(){
			GetConfig();
		}

		/// <summary>
		/// Set only by GetInfo and 0 until then; FubenTeam uses the last value stored.
		/// </summary>
		private int select; //当前选择的电梯是那一层

		public bool FubenTeam(){
			if(PlayerData.getInstance().data.lvl >= GetLevel(select)){
				FuBenTeamWindow.grade = select;
				FuBenTeamWindow.myData = JsonUtil.getMiniObject(config,configId.ToString ()) as Dictionary<string, object>;
				
				List<object> grades=GetFubenGrade ();
				// selectedId is the entry at the selected floor's index in the grade list.
				FuBenTeamWindow.selectedId=System.Convert.ToInt32(grades[select].ToString ());
				return true;
			}else{
				OperateAlert.getInstance ().show ("等级不足");
				return false;
			}

			
			}

		public TowerVO GetInfo(int _select)
		{
			select = _select;
			return new TowerVO
			{
				select = select,				
				power = GetPower(select),				
				needLevel = ChangeTxtLvl(GetLevel(select)),				
				awardList = GetAward(select),
			};
		}

	private void GetConfig(){
		config=ConfigManager.getInstance().getMiniJson("fuben")as Dictionary<string,object>;
	}

	private List<object> GetFubenGrade(){
		return JsonUtil.getMiniObject(config,string.Format("{0}.grade",configId)) as List<object>;
	}
	/// <summary>
	/// 需要战力
	/// </summary>
	/// <returns></returns>
	private int GetPower(int level)
	{
		// For floor 2 the key is "28100.power.2.0", the first value under that floor.
		return JsonUtil.getInt(config, string.Format("{0}.power.{1}.0", configId,level));
	}

	/// <summary>
	/// 奖励列表
	/// </summary>
	/// <returns></returns>
	private List<object> GetAward(int level)
	{
		return JsonUtil.getMiniObject(config, string.Format("{0}.awardUI.{1}", configId,level))as List<object>;
	}
	
	/// <summary>
	/// 需要等级
	/// </summary>
	/// <returns></returns>
	private int GetLevel(int level)
	{
		return JsonUtil.getInt(config, string.Format("{0}.level.{1}.0", configId,level));
	}	
	
	/// <summary>
	/// 换算txt的等级显示
	/// </summary>
	/// <returns></returns>
	private string ChangeTxtLvl(int lvl)
	{
		// Thousands count the 转 stages and the remainder is the level: 2050 → "2转50级", 80 → "80级".
		int part1 = lvl / 1000;
		int part2 = lvl % 1000;

		if (part1 == 0) return string.Format("{0}级", part2);
		else return string.Format("{0}转{1}级", part1, part2);
	}	
	
	public void Clean()
	{
		instance = null;
	}
}
