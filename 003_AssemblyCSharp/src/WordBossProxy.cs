using PureMVC.Patterns;

using AssemblyCSharp;
/// <summary>
/// Proxy for the world boss, ids 104010xx. InitProxyCommand registers it under this spelling.
/// </summary>
public class WordBossProxy : Proxy
{
	public static string NAME = "WordBossProxy";
	private IConnection con;

	public WordBossProxy() : base(NAME)
	{
		con = ConnectionManager.getConnection("default");
	}

	//进入世界BOSS: the scene change follows as the usual scene pushes
	public void sEnterWorldBoss()
	{
		con.sendMsg(new BaseCmd(10401010));
	}
}
