/*
 * Talks to the server for the main window over the "default" connection. The constructor registers
 * handlers for five reply ids, and each handler returns silently when the reply carries a nonzero
 * error code. An opened-modules reply sets up the newbie and function state and then asks for the
 * tip icons. Each tip state is written into TipsIconVo.tipsStatue and announced by module id. Buff
 * replies become a BuffVo list broadcast as "r_buff", and both resource-reward replies broadcast
 * "rResourceRewardState".
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;
using AssemblyCSharp;

/// <summary>
/// Server side of the main window: opened modules, tip-icon states, the player's buffs and the
/// background-download reward. Request ids are the reply ids with the leading 5 replaced by 1.
/// </summary>
public class MainWinProxy : Proxy
{
	public static string NAME = "MainWinProxy";
	private IConnection con;

	public MainWinProxy() : base(NAME)
	{
		// The connection is fetched once, at construction, and reused for every request.
		con = ConnectionManager.getConnection("default");
		MsgUtil.addEventListener("50400110", rGetOpenedModules);
		MsgUtil.addEventListener("50400204", rBuff);
		MsgUtil.addEventListener("50400316", rTipIconInfo);
		MsgUtil.addEventListener("50400710", rResourceRewardState);
		MsgUtil.addEventListener("50400932", rResourceRewardGet);
	}

	//请求开启的模块
	public void sGetOpenedModules()
	{
		con.sendMsg(new BaseCmd(10400110));
	}

	private void rGetOpenedModules(object bc)
	{
		if ((bc as ByteCode).getErrorCode() != 0) return;
		Proto50400110 pro = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto50400110)) as Proto50400110;
		NewBieUtil.InitNewBie();
		NewBieUtil.InitFunction(pro.module_list);
		// The tip-icon request is chained here, so tips are fetched only after the opened
		// functions are known.
		sTipIconinfo();
	}

	//请求buff
	public void sBuff()
	{
		con.sendMsg(new BaseCmd(10400204));
	}

	private void rBuff(object bc)
	{
		if ((bc as ByteCode).getErrorCode() != 0) return;
		Proto50400204 pro = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto50400204)) as Proto50400204;
		List<BuffVo> list = new List<BuffVo>();
		for (int i = 0; i < pro.buff_list.Count; i++)
		{
			BuffVo vo = new BuffVo();
			vo.buffId = pro.buff_list[i].buff_id;
			// left_time is copied as is into endTime, with no conversion.
			vo.endTime = pro.buff_list[i].left_time;
			vo.valueList.AddRange(pro.buff_list[i].values);
			list.Add(vo);
		}
		AppFacade.getInstance().SendNotification("r_buff", list);
	}

	//请求主界面图标提示
	public void sTipIconinfo()
	{
		con.sendMsg(new BaseCmd(10400316));
	}

	private void rTipIconInfo(object bc)
	{
		if ((bc as ByteCode).getErrorCode() != 0) return;
		Proto50400316 pro = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto50400316)) as Proto50400316;
		TipsIconVo.InitStatues();
		for (int i = 0; i < pro.tips_list.Count; i++)
		{
			setTipState(pro.tips_list[i].obj_id, pro.tips_list[i].obj_value);
		}
	}

	private void setTipState(int moduleId, int state)
	{
		TipsIconVo.InitStatues();
		TipsIconVo.tipsStatue[moduleId] = state;
		AppFacade.getInstance().SendNotification("rUpdateSingleIconTips", moduleId);
	}

	//点击了有提示的图标: 提示消失
	public void sClickTipIcon(int moduleId)
	{
		// Module id 0 is ignored, and nothing is sent.
		if (moduleId == 0) return;
		Proto10400318 pro = new Proto10400318();
		pro.module_id = moduleId;
		con.sendMsg(pro);
		// The tip is cleared locally right after sending, without waiting for a reply; the icon
		// refreshes through "rUpdateSingleIconTips".
		setTipState(moduleId, 0);
	}

	//不再提示
	public void ignoreTipsItem()
	{
		con.sendMsg(new BaseCmd(10400708));
	}

	//后台下载资源奖励状态
	public void sResourceRewardState()
	{
		con.sendMsg(new BaseCmd(10400710));
	}

	//领取后台下载资源奖励
	public void sResourceRewardGet()
	{
		con.sendMsg(new BaseCmd(10400932));
	}

	private void rResourceRewardState(object bc)
	{
		if ((bc as ByteCode).getErrorCode() != 0) return;
		Proto50400710 pro = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto50400710)) as Proto50400710;
		AppFacade.getInstance().SendNotification("rResourceRewardState", pro.state);
	}

	private void rResourceRewardGet(object bc)
	{
		if ((bc as ByteCode).getErrorCode() != 0) return;
		Proto50400932 pro = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto50400932)) as Proto50400932;
		// A claim reply sends the same notification as a state reply, so listeners handle both in
		// one place.
		AppFacade.getInstance().SendNotification("rResourceRewardState", pro.state);
	}
}
