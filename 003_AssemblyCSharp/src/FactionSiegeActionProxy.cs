using PureMVC.Patterns;

using AssemblyCSharp;
/// <summary>
/// Proxy for the faction siege, ids 1010160x (the siege store beside it uses 10101606 and
/// 10101607).
/// </summary>
public class FactionSiegeActionProxy : Proxy
{
	public static string NAME = "FactionSiegeActionProxy";
	private IConnection con;

	public FactionSiegeActionProxy() : base(NAME)
	{
		con = ConnectionManager.getConnection("default");
	}

	//进入攻城: the scene change follows as the usual scene pushes
	public void sEnterFactionSiege()
	{
		con.sendMsg(new BaseCmd(10101601));
	}

	//宣战
	public void sProclaimSiege()
	{
		con.sendMsg(new BaseCmd(10101602));
	}

	public void sGetFactionSiegeActiveInfo()
	{
		con.sendMsg(new BaseCmd(10101603));
	}

	public void sGetFactionSiegeApply()
	{
		con.sendMsg(new BaseCmd(10101604));
	}

	//膜拜雕像
	public void sRespectStatue()
	{
		con.sendMsg(new BaseCmd(10101605));
	}
}
