using PureMVC.Patterns;
using Proto;

using AssemblyCSharp;
/// <summary>
/// Scene change and transfer requests. The server answers by moving the role: the new scene
/// arrives with the 80400101 push that Net handles.
/// </summary>
public class MapWorldProxy : Proxy
{
	public static string NAME = "MapWorldProxy";
	private IConnection con;

	public MapWorldProxy() : base(NAME)
	{
		con = ConnectionManager.getConnection("default");
	}

	//切换场景 (through an exit)
	public void sSceneChange(int sceneId)
	{
		Proto10400111 msg = new Proto10400111();
		msg.scene_id = sceneId;
		con.sendMsg(msg);
	}

	//传送到指定位置
	public void sTransferToSpecialPosition(BaseVo vo)
	{
		Proto10400118 msg = new Proto10400118();
		msg.scene_id = vo.sceneId;
		msg.pixel_x = vo.posX;
		msg.pixel_y = vo.posY;
		con.sendMsg(msg);
	}

	//新手传送 (guide and drama moves)
	public void sTransferNewBie(BaseVo vo)
	{
		Proto10400116 msg = new Proto10400116();
		msg.scene_id = vo.sceneId;
		msg.pixel_x = vo.posX;
		msg.pixel_y = vo.posY;
		con.sendMsg(msg);
	}

	//回主城
	public void sEnterMainCity()
	{
		con.sendMsg(new BaseCmd(10400119));
	}
}
