/*
 * Static helpers and shared state for the activity list: they map day numbers and condition names
 * to localized text, check level ranges, and route an activity id to the window or server
 * notification that opens it. The proxy fills actList and isSelfDouble from server replies, and
 * openActivity is called once the server confirms a click.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;

public class ActivityUtil
{
	/// <summary>
	/// Set by the proxy: true while the activity with id 100000031 reports state 2.
	/// </summary>
	public static bool isSelfDouble = false;// 自助双倍
	/// <summary>
	/// Activity entries keyed by activity id; a full list reply replaces it and single updates
	/// overwrite entries.
	/// </summary>
	public static Dictionary<int, ActivityListVO> actList = new Dictionary<int, ActivityListVO>();
	public static bool isFirstOpen = false;
	public ActivityUtil ()
	{
	}
	/// <summary>
	/// Day 7 and day 0 both map to key 101105; any other day adds its number, so 1 becomes
	/// "101106".
	/// </summary>
	public static string switchNumToDay(int num){
		if (num == 7) {
			return LanUtil.getValue(101105.ToString());
		}
		return LanUtil.getValue((101105 + num).ToString());
	}

	/// <summary>
	/// Unknown conditions return an empty string.
	/// </summary>
	public static string switchConditionToString(string condition){
		string str = "";
		switch (condition) {
		case "level":
			str = LanUtil.getValue("101116");
			break;
		case "team":
			str = LanUtil.getValue("101117");
			break;
		}
		return str;
	}

	/// <summary>
	/// Bounds are inclusive: level 20 with min 20 and max 40 passes. Only "level" can return true;
	/// every other condition returns false.
	/// </summary>
	public static bool switchConditionEnough(string condition,int min,int max){
		bool flag = false;
		switch (condition) {
		case "level":
			if(PlayerData.getInstance().data.lvl >= min && PlayerData.getInstance().data.lvl <= max)
				flag = true;
			break;
		case "team":
			
			break;
		}
		return flag;
	}

	/// <summary>
	/// Ids with no case do nothing.
	/// </summary>
	public static void openActivity(string actId)
	{

		switch (actId) {
			case "100000004"://行会保卫战
			// Inside scene 30101 the window is shown directly; elsewhere the player is first sent
			// toward the fight and the faction menu is opened.
			if (PlayerData.getInstance ().data.sceneId == 30101) {
				FactionFightingWindow.getInstance ().showWindow ();
			} else {
				AppFacade.getInstance().SendNotification("sEnterFactionFighting");
				AppFacade.getInstance ().SendNotification ("menuOpen", new ModuleParam ("faction", 0, 2));
			}

				break;
			case "100000007":// 霸主转盘
				HegemontUtil.enterHegemont();
				break;
			case "100000005":// 行会护送
				AppFacade.getInstance().SendNotification("sEnterFactionProtect");
				break;
			case "100000006":
				AppFacade.getInstance().SendNotification("sEnterFactionBorFire");
				break;
			case "100000001":// 军团宝箱
				AppFacade.getInstance().SendNotification("sEnterWorldBoss");
				break;
			case "100000002":// 玄器争夺
				AppFacade.getInstance().SendNotification("sJoinFactionWar");
				break;
			case "100000022":// 竞价 远征
				openBoxPanel(100000022);
				break;
			case "100000032":// 竞价 追寻
				openBoxPanel(100000032);
				break;
			case "100000040":// 购买跨服boss门票
				// Refused in the main city with an alert; otherwise the player is transferred to
				// scene 10400 at (2620, 4200).
				if (FuBenUtil.isMainCity()){
					OperateAlert.getInstance().show(LanUtil.getValue("110557"));
					return;
				}
				
				BaseVo mbv = new BaseVo();
				mbv.sceneId = 10400;
				mbv.posX = 2620;
				mbv.posY = 4200;
				AppFacade.getInstance().SendNotification("sTransferNewBie",mbv);

				break;
			case "100000038": // bossActicevity

				BossMainWindow.currentSelect = 4;
				AppFacade.getInstance ().SendNotification ("menuOpen", new ModuleParam ("BossMainWindow", 0, 0));
				break;
			case "100000035": // goods acticevity
				BossMainWindow.currentSelect = 1;
				AppFacade.getInstance ().SendNotification ("menuOpen", new ModuleParam ("BossMainWindow", 0, 0));
				break;
		}
	}

	public static bool canJumpToActivityWindow(int act_id){
		// Reads the key "<id>.display_lvl_low", for example "100000022.display_lvl_low"; the
		// player qualifies at that level or above.
		int low = JsonUtil.getInt(ActivityConfig.getConfig(),act_id+".display_lvl_low");
		if(PlayerData.getInstance().data.lvl >= low)
			return true;
		return false;
	}

	public static void openBoxPanel(int activity_id){
		// Set before the menu opens so the box window can read which activity it belongs to.
		OpenBoxWindow.activity_id = activity_id;
		AppFacade.getInstance().SendNotification("menuOpen",  new ModuleParam("OPENBOX",0,0));

	}
}
