using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Helpers of the faction hegemony battle (scene 30201).
	/// </summary>
	public class HegemontUtil
	{
		private static int rankPage = 1;

		public static void enterHegemont()
		{
			AppFacade.getInstance().SendNotification(NotiConst.S_ENTER_HEGEMONT);
		}

		/// <summary>The rank page to ask for: 0 the first, 1 the next, -1 the previous.</summary>
		public static int getfubenRankNextPage(int pageType)
		{
			rankPage = pageType == 0 ? 1 : Mathf.Max(1, rankPage + pageType);
			return rankPage;
		}

		/// <summary>Title colour of a player: green for the own faction, red for the others.</summary>
		public static Color getColorByFactionId(long factionId)
		{
			return factionId == PlayerData.getInstance().data.factionVo.index ? Color.green : Color.red;
		}

		/// <summary>The dead revive at the altar, on the scene's base tiles.</summary>
		public static void deadHandler()
		{
			changeMpt(false);
		}

		/// <summary>Loads the scene's tiles: set 1 while jumping, else the base set.</summary>
		public static void changeMpt(bool isJump)
		{
			int src = MapUtil.getSceneSrc(FuBenUtil.XIAN_YU_ZHENG_BA);
			LoadManager.getInstance().LoadMpt(UrlManager.GetMptPath("/maps/s" + src + "/s" + src + (isJump ? "_1" : "") + ".mpt"), mptComplete);
		}

		private static void mptComplete(LoadParam param)
		{
			MapData mapData = new MapData();
			mapData.mapId = MapUtil.mapData.mapId;
			mapData.read(param.byteArr, true);
			MapResource.getInstace().addMapData(mapData);
			MapUtil.mapData = mapData;
		}
	}
}
