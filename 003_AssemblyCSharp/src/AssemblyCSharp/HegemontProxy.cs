using System.Collections.Generic;
using PureMVC.Patterns;
using Proto;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Proxy for the faction hegemony battle (scene 30201), ids 101018xx: entering it, the player's
	/// rank and the whole ranking.
	/// </summary>
	public class HegemontProxy : Proxy
	{
		public static string NAME = "HegemontProxy";
		private IConnection con;

		public HegemontProxy() : base(NAME)
		{
			con = ConnectionManager.getConnection("default");
			MsgUtil.addEventListener("50101802", rHegemontAllRank);
		}

		//我的霸主排名
		public void sRankHegemont()
		{
			con.sendMsg(new Proto10101801());
		}

		//进入仙峪争霸
		public void sEnterHegemont()
		{
			con.sendMsg(new BaseCmd(10101803));
		}

		//霸主总排名, page from 1
		public void sHegemontAllRank(int page)
		{
			Proto10101802 msg = new Proto10101802();
			msg.page = page;
			con.sendMsg(msg);
		}

		/// <summary>
		/// Hands the rows to the open FactionHegemontRankWindow as RankInfoVO rows (as
		/// FactionWarProxy hands its ranking on), and fills the dungeon's rank panel; the player's own
		/// row is green and repeated on its bottom line. The panel's part is dropped when it is not open.
		/// </summary>
		private void rHegemontAllRank(object bc)
		{
			if ((bc as ByteCode).getErrorCode() != 0) return;
			Proto50101802 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto50101802)) as Proto50101802;
			if (FactionHegemontRankWindow.instance != null)
				FactionHegemontRankWindow.instance.setRankingData(FactionWarProxy.rankRows(msg.rank_list));
			if (FubenRankPanel.instance == null) return;
			FubenRankPanel.instance.setRankType("all_data");
			List<object> list = new List<object>();
			for (int i = 0; i < msg.rank_list.Count; i++)
			{
				ProtoLWarItem item = msg.rank_list[i];
				FubenRankVo vo = new FubenRankVo();
				vo.index = item.item_rank;
				vo.name = item.item_name;
				vo.value = item.item_resource.ToString();
				vo.px = item.pixel_x;
				vo.py = item.pixel_y;
				vo.factionId = item.league_id;
				if (vo.name == PlayerData.getInstance().data.nickname)
				{
					vo.indexColor = vo.nameColor = vo.valueColor = Color.green;
					FubenRankPanel.instance.setBottomText("[00ff00]" + vo.index + "[-]", "[00ff00]" + vo.name + "[-]", "[00ff00]" + vo.value + "[-]");
				}
				list.Add(vo);
			}
			FubenRankPanel.instance.setData(list);
		}
	}
}
