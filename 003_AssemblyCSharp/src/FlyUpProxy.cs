/*
 * Sends the 11402301 info request and the 11402302 action request over the default connection and
 * handles their replies. A successful 51402302 reply triggers a fresh info request. A successful
 * 51402301 reply is decoded into Proto51402301 and broadcast as rFlyUpInfo, which FlyUpMediator
 * passes to the window. Replies with non-zero error codes are dropped.
 */
using PureMVC.Patterns;
using AssemblyCSharp;
using Proto;

public class FlyUpProxy : Proxy
{
	public new static string NAME = "FlyUpProxy";
	private IConnection con;
	
	public FlyUpProxy():base(NAME)
	{
		con = ConnectionManager.getConnection("default");
		MsgUtil.addEventListener("51402301",onFlyUpInfo);
		MsgUtil.addEventListener("51402302",onFlyUp);
	}
	
	/// <summary>
	/// 获取信息
	/// </summary>
	public void getFlyUpInfo()
	{
		BaseCmd cmd = new BaseCmd(11402301);
		con.sendMsg<BaseCmd>(cmd);
	}
	
	/// <summary>
	/// 飞升
	/// </summary>
	public void flyUp()
	{
		BaseCmd cmd = new BaseCmd(11402302);
		con.sendMsg<BaseCmd>(cmd);
	}
	
	private void onFlyUp(object evt)
	{
		if((evt as ByteCode).getErrorCode() == 0)
			this.getFlyUpInfo();
	}
	
	private void onFlyUpInfo(object evt)
	{
		if((evt as ByteCode).getErrorCode() == 0)
		{
			Proto51402301 proto = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto51402301)) as Proto51402301;
			SendNotification("rFlyUpInfo", proto);
		}
	}
}
