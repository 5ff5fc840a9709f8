/*
 * Sends each training request over the default connection, and registers one listener per reply id
 * in the constructor. Each listener drops replies with a non-zero error code, unpacks the body
 * into its reply type and forwards it as the matching r-notification for TrainingMediator. The
 * direct-training reply has no body, so it calls sTrainingInfo, and the window is refreshed
 * through rTrainingInfo instead. Request ids 114022xx pair with reply ids 514022xx by their last
 * two digits.
 */
using PureMVC.Patterns;
using Proto;

using AssemblyCSharp;
/// <summary>
/// Proxy for the training (cultivation) requests, ids 114022xx.
/// </summary>
public class TrainingProxy : Proxy
{
	public static string NAME = "TrainingProxy";
	private IConnection con;

	public TrainingProxy() : base(NAME)
	{
		con = ConnectionManager.getConnection("default");
		MsgUtil.addEventListener("51402201", rYungong);
		MsgUtil.addEventListener("51402202", rDirect);
		MsgUtil.addEventListener("51402203", rShougong);
		MsgUtil.addEventListener("51402204", rXianqiExchange);
		MsgUtil.addEventListener("51402205", rTrainingInfo);
	}

	//运功 (0 copper, 1 gold): spreads new clouds
	public void sYungong(int type)
	{
		Proto11402201 msg = new Proto11402201();
		msg.type = type;
		con.sendMsg(msg);
	}

	private void rYungong(object bc)
	{
		// A failed request sends no notification, so the window keeps what it last showed.
		if ((bc as ByteCode).getErrorCode() == 0)
		{
			Proto51402201 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51402201)) as Proto51402201;
			SendNotification("rYungong", msg);
		}
	}

	//直接修炼 (0 talent, 1 immortal)
	public void sDirect(int type)
	{
		Proto11402202 msg = new Proto11402202();
		msg.type = type;
		con.sendMsg(msg);
	}

	/// <summary>The reply has no body: the new totals are asked for again.</summary>
	private void rDirect(object bc)
	{
		if ((bc as ByteCode).getErrorCode() == 0)
		{
			sTrainingInfo();
		}
	}

	//收功: collects the clouds
	public void sShougong()
	{
		// A request with no fields is sent as a bare BaseCmd that carries only its id.
		con.sendMsg(new BaseCmd(11402203));
	}

	private void rShougong(object bc)
	{
		if ((bc as ByteCode).getErrorCode() == 0)
		{
			Proto51402203 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51402203)) as Proto51402203;
			SendNotification("rShougong", msg);
		}
	}

	//灵气换仙气
	public void sXianqiExchange(int num)
	{
		Proto11402204 msg = new Proto11402204();
		msg.nimbus_num = num;
		con.sendMsg(msg);
	}

	private void rXianqiExchange(object bc)
	{
		if ((bc as ByteCode).getErrorCode() == 0)
		{
			Proto51402204 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51402204)) as Proto51402204;
			SendNotification("rXianqiExchange", msg);
		}
	}

	public void sTrainingInfo()
	{
		con.sendMsg(new BaseCmd(11402205));
	}

	private void rTrainingInfo(object bc)
	{
		if ((bc as ByteCode).getErrorCode() == 0)
		{
			Proto51402205 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51402205)) as Proto51402205;
			SendNotification("rTrainingInfo", msg);
		}
	}
}
