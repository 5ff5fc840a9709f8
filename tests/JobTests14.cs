using System.Collections.Generic;
using AssemblyCSharp;
using Proto;
using Xunit;
using static Jobs;

// Jobs driven as the player does, against a loopback socket of the test standing for the game server.
public class JobTests14
{
	// J45: in the faction war's dungeon the panel beside the task panel (shown as MainPanel.showFactionWarInfo shows
	// it) asks for the dungeon's first info and its ranking, and lists the factions each reply sends.
	[Fact]
	public void TheFactionWarDungeonPanelListsTheFactions()
	{
		using (ConnectionTests.Link link = Start())
		{
			FubenRankUtil.showFactionWarPanel(true);
			Sent(link, 10403005);
			Sent(link, 10403004);
			FactionWarInfoPanel panel = FactionWarInfoPanel.thisInstance;
			Proto50403005 first = new Proto50403005();
			first.rank_list = new List<ProtoLWarItem> {
				new ProtoLWarItem { item_rank = 1, item_name = "Azure Clan", item_resource = 30 },
				new ProtoLWarItem { item_rank = 2, item_name = "Red Clan", item_resource = 20 } };
			link.Write(50403005, 0, first);
			link.PollUntil(() => Shows(panel, "Azure Clan") && Shows(panel, "Red Clan") && Shows(panel, "30"));
			Proto50403004 ranking = new Proto50403004();
			ranking.rank_list = new List<ProtoLWarItem> {
				new ProtoLWarItem { item_rank = 1, item_name = "Red Clan", item_resource = 45 },
				new ProtoLWarItem { item_rank = 2, item_name = "Azure Clan", item_resource = 40 } };
			link.Write(50403004, 0, ranking);
			link.PollUntil(() => Shows(panel, "45") && Shows(panel, "40"));
			FubenRankUtil.showFactionWarPanel(false);
		}
	}
}
