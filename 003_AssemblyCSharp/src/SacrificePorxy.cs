/*
 * Sends the ball-info and sacrifice requests on the "default" connection and listens for both
 * replies. The ball-info reply copies costs, tries left and the reward into SacrificeUtil, then
 * posts "rSacrificeBallInfo". The sacrifice reply posts the effect notifications and then
 * "rSacrificeResultInfo".
 */
using Proto;
using UnityEngine;
using AssemblyCSharp;
using PureMVC.Patterns;

public class SacrificePorxy : Proxy
{
	public SacrificePorxy() : base(SacrificePorxy.NAME)
	{
		this.connection = ConnectionManager.getConnection("default");
		MsgUtil.addEventListener("51400357", new MsgUtil.funcDelegate(this.rBallInfo));
		MsgUtil.addEventListener("51400358", new MsgUtil.funcDelegate(this.rBallSacrifice));
	}

	public void sBallInfo(int index)
	{
		Proto11400357 proto = new Proto11400357();
		proto.index = index;
		this.connection.sendMsg<Proto11400357>(proto);
	}

	private void rBallInfo(object obj)
	{
		if ((obj as ByteCode).getErrorCode() == 0)
		{
			Proto51400357 proto = MsgUtil.unSerialize((obj as ByteCode).getBody(), typeof(Proto51400357)) as Proto51400357;
			SacrificeUtil.normal_consume = proto.n_consume;
			SacrificeUtil.senior_consume = proto.s_consume;
			SacrificeUtil.normal_left_times = proto.n_left_times;
			SacrificeUtil.senior_left_times = proto.s_left_times;
			SacrificeUtil.money_amount = proto.money_amount;
			ToolVO toolVO;
			// A money_amount of 0 means the reward is an item built from its id; otherwise a
			// currency icon is shown with color 4 and a count of money_amount.
			if (proto.money_amount == 0)
			{
				toolVO = MoreUtil.PackVo(proto.item.id.ToString());
				toolVO.bind = proto.item.bind;
				toolVO.counts = proto.item.amount;
			}
			else
			{
				toolVO = new ToolVO();
				toolVO.url = UrlManager.ModuleAtlasPath("toolIcon", proto.item.id.ToString(), "uiatlas");
				toolVO.color = 4;
				toolVO.counts = SacrificeUtil.money_amount;
			}
			SacrificeUtil.toolVO = toolVO;
			AppFacade.getInstance().SendNotification("rSacrificeBallInfo");
			return;
		}
		int errorCode = (obj as ByteCode).getErrorCode();
		// On error the code is only logged; SacrificeUtil keeps its old values and no notification
		// is sent.
		Debug.Log(errorCode);
	}

	public void sBallSacrifice(SacrificeSendVO vo)
	{
		Proto11400358 proto = new Proto11400358();
		proto.index = vo.index;
		proto.type = vo.type;
		this.connection.sendMsg<Proto11400358>(proto);
	}

	private void rBallSacrifice(object obj)
	{
		if ((obj as ByteCode).getErrorCode() == 0)
		{
			Proto51400358 proto = MsgUtil.unSerialize((obj as ByteCode).getBody(), typeof(Proto51400358)) as Proto51400358;
			// Any crit_times other than 1, e.g. 2, plays the "baoji" effect before the type
			// effect.
			if (proto.crit_times != 1)
			{
				AppFacade.getInstance().SendNotification("lSacrificeShowUIEffect", "baoji");
			}
			if (SacrificeUtil.sacrificeType == 0)
			{
				AppFacade.getInstance().SendNotification("lSacrificeShowUIEffect", "normal");
			}
			else if (SacrificeUtil.sacrificeType == 1)
			{
				AppFacade.getInstance().SendNotification("lSacrificeShowUIEffect", "advance");
			}
			// Reset to -1 so a later reply with no click pending plays no type effect.
			SacrificeUtil.sacrificeType = -1;
			AppFacade.getInstance().SendNotification("rSacrificeResultInfo");
		}
	}

	public static string NAME = "SacrificeProxy";

	private IConnection connection;
}
