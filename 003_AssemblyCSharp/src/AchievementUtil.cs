/*
 * Turns reward entries into display text and holds static lists and flags shared by achievement
 * popups. switchAwardStringToName dispatches on kind, and each helper ends its text with a comma
 * so several rewards can be joined.
 */
using System.Collections;
using System.Collections.Generic;
//奖励种类表：id：物品表 money：货币（P.S.MoneyConfig.MONEY_TYPE_ARR）
//property：提升属性


public class AchievementUtil
{
		public static Dictionary<UIPanel, float> uiPanelDic = new Dictionary<UIPanel, float> ();//任务中的ui层级管理
		public static List<AchievementPopup> objList = new List<AchievementPopup> ();		//任务中的object管理
		public static bool isRunning = false;
		public static List<Hashtable> dataList = new List<Hashtable> ();
		public static int currType = -1;
		
		public AchievementUtil ()
		{
		}
		
		/// <summary>
		/// An unknown kind returns an empty string; for example kind "money", type "0", num 50
		/// gives MONEY_TYPE_ARR[0] + "x50,".
		/// </summary>
		public static string switchAwardStringToName (string kind, string type, int num, UILabel label)
		{
				string str = "";
				
				switch (kind) {
				case "money":
						str = makeMoney (type, num);
						break;
				case "id":
						str = makeItem (type, num, label);
						break;
				case "property":
						str = makeProperty (type, num);
						break;
				}
				
				return str;
		}
		
		private static string makeMoney (string moneyType, int num)
		{
				string str = "";
				// int.Parse throws on non-numeric moneyType, and the parsed value must be a valid
				// index into MONEY_TYPE_ARR.
				str = MoneyConfig.MONEY_TYPE_ARR [int.Parse (moneyType)] + "x" + num + ",";
				return str;
		}
		
		private static string makeItem (string id, int num, UILabel label)
		{
				string str = "";
				str = ToolUtil.makeMaterialString (id, num, label, 1, false) + ",";
				return str;
		}
		
		private static string makeProperty (string proType, int num)
		{
				string str = "";
				str = IntensifyUtil.switchProStringToName (proType) + "+" + num + ",";
				return str;
		}
}
