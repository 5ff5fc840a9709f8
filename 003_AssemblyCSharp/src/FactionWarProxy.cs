using PureMVC.Patterns;
using Proto;

using AssemblyCSharp;
/// <summary>
/// Proxy for the faction war (玄器争夺), ids 104030xx.
/// </summary>
public class FactionWarProxy : Proxy
{
	public static string NAME = "FactionWarProxy";
	private IConnection con;

	public FactionWarProxy() : base(NAME)
	{
		con = ConnectionManager.getConnection("default");
	}

	//参加: the scene change follows as the usual scene pushes
	public void sJoinFactionWar()
	{
		con.sendMsg(new BaseCmd(10403001));
	}

	public void sExitFactionWar()
	{
		con.sendMsg(new BaseCmd(10403002));
	}

	//帮派排行
	public void sGetFactionWarRank()
	{
		con.sendMsg(new BaseCmd(10403003));
	}

	//副本内排行
	public void sGetInstanceRankingData()
	{
		con.sendMsg(new Proto10403004());
	}

	public void sRequestInfoFirstTime()
	{
		con.sendMsg(new BaseCmd(10403005));
	}
}
