using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// Applies the system settings and reads the "setting" config.
	/// </summary>
	public class SettingUtil
	{
		private static Dictionary<string, object> config = null;
		public static Dictionary<string, object> getConfig()
		{
			if (config == null)
			{
				config = ConfigManager.getInstance().getMiniJson("setting") as Dictionary<string, object>;
			}
			return config;
		}

		/// <summary>
		/// Applies SettingData's values: sound, and the wing, talisman, ring, title and name display
		/// of every thing in the scene (the role's own follow isShieldSelfEffect).
		/// </summary>
		public static void rSetting()
		{
			AudioUtil.updateMusic();
			SettingVO vo = SettingData.getInstance().VoData;
			long roleId = PlayerData.getInstance().data.roleId;
			foreach (ThingPlayer thing in ThingUtil.things().Values)
			{
				if (thing == null)
					continue;
				bool self = thing.data.roleId == roleId;
				thing.shieldWing(self ? !vo.isShieldSelfEffect : !vo.isShieldWing);
				thing.shieldTalisman(self ? !vo.isShieldSelfEffect : !vo.isShieldTalisman);
				thing.shieldIntensifyRing(self ? !vo.isShieldSelfEffect : !vo.isShieldIntensifyRing);
				thing.shieldRoleTitle(self ? !vo.isShieldSelfEffect : !vo.isShieldRoleTitle);
				thing.shieldMonsterName(!(thing is DropItemThing ? vo.isShieldToolName : vo.isShieldMonsterName));
			}
		}

		public static void showAnnounceIcon(bool isShow)
		{
			AppFacade.getInstance().SendNotification(NotiConst.SHOW_MINI_ANNNOUNCE, isShow);
		}
	}
}
