using PureMVC.Patterns;
using Proto;

using AssemblyCSharp;
/// <summary>
/// Scene change and transfer requests. The server answers by moving the role: the new scene
/// arrives with the role's 80400101 push, and the world loads it.
/// </summary>
public class MapWorldProxy : Proxy
{
	public static string NAME = "MapWorldProxy";
	private IConnection con;

	public MapWorldProxy() : base(NAME)
	{
		con = ConnectionManager.getConnection("default");
		MsgUtil.addEventListener("80400101", rSceneChange);
	}

	// The role entering a scene (after an exit or a transfer): its scene, point and space as the server
	// placed it; the world loads that scene
	private void rSceneChange(object bc)
	{
		Proto80400101 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto80400101)) as Proto80400101;
		PlayerData.getInstance().data.sceneId = msg.scene_id;
		PlayerData.getInstance().data.px = msg.pixel_x;
		PlayerData.getInstance().data.py = msg.pixel_y;
		PlayerData.getInstance().data.space_id = msg.space_id;
		GlobalVar.gameWorld.sceneChange(msg.scene_id);
		SendNotification("rSceneChanged");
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
