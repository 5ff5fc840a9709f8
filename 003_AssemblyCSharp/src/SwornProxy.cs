/*
 * Sends the sworn feature's requests to the server over the "default" connection and turns the
 * server's replies into UI notifications or shared state. The constructor fetches the connection
 * and binds each reply handler to its string code through MsgUtil. Each send method fills a proto
 * object or a bare BaseCmd and passes it to the connection. Each reply handler first ignores any
 * ByteCode whose error code is non-zero. It then either forwards the unserialized body as a facade
 * notification or writes the static SwornUtil fields that SwornWindow reads when it opens.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using AssemblyCSharp;
using Proto;
using System.Collections;
using System;
using UnityEngine;

public class SwornProxy : Proxy 
{
	public static string NAME = "SwornProxy";
	/// <summary>
	/// Fetched once in the constructor and used by every send method.
	/// </summary>
	private IConnection con;
	
	public SwornProxy() : base(NAME)
	{
		con = ConnectionManager.getConnection("default");

		// Each handler receives the raw ByteCode as an object, so every handler casts it back
		// before reading the error code or body.
		MsgUtil.addEventListener("50101702", rOpenSwornPanel);
		MsgUtil.addEventListener("50101703", rChangeOath);
		MsgUtil.addEventListener("50101705", rPartCompany);
		MsgUtil.addEventListener("50101707", rOpenSwornMissionPanel);//返回义兄信息
		MsgUtil.addEventListener("80100104", aSwornID);
		MsgUtil.addEventListener("80100105", aSwornIsRejected);
		MsgUtil.addEventListener("80100106", aPopSwornConfirmPanel);
		MsgUtil.addEventListener("80100107", aMissionComplete);
		MsgUtil.addEventListener("80100108", aPartCompany);
	}
	
	#region send
	/// <summary>
	/// 是否同意结拜
	/// </summary>
	internal void sSworn(bool agree)
	{
		Proto10101701 msg = new Proto10101701();
		// The flag is inverted on the wire: sSworn(true) sends will = 0, and sSworn(false) sends
		// will = 1.
		msg.will = agree ? (byte)0 : (byte)1;
		con.sendMsg(msg);
	}

	/// <summary>
	/// 打开结拜界面
	/// </summary>
	internal void sOpenSwornPanel()
	{
		BaseCmd msg = new BaseCmd(10101702);
		con.sendMsg(msg);
	}

	/// <summary>
	/// 更改誓言
	/// </summary>
	internal void sChangeOath(string oath)
	{
		Proto10101703 msg = new Proto10101703();
		msg.new_promise = oath;
		con.sendMsg(msg);
	}

	/// <summary>
	/// 请求义兄能量
	/// </summary>
	/// <param name="data"></param>
	internal void sGiveWine(object data)
	{
		// The caller must pass a Hashtable with "id" and "count" keys; a missing key reads as
		// null, which Convert turns into 0.
		Hashtable px = data as Hashtable;
		Proto11402303 msg = new Proto11402303();
		msg.role_id = Convert.ToInt64(px["id"]);
		msg.amount = Convert.ToInt32(px["count"]);
		con.sendMsg(msg);
	}

	/// <summary>
	/// 拆伙
	/// </summary>
	internal void sPartCompany()
	{
		BaseCmd msg = new BaseCmd(10101705);
		con.sendMsg(msg);
	}

	/// <summary>
	/// 组队
	/// </summary>
	internal void sEasyFormTeam()
	{
		BaseCmd msg = new BaseCmd(10101706);
		con.sendMsg(msg);
	}

	/// <summary>
	/// 请求打开义兄任务界面
	/// </summary>
	internal void sOpenSwornMissionPanel()
	{
		BaseCmd msg = new BaseCmd(10101707);
		con.sendMsg(msg);
	}

	/// <summary>
	/// 领取宝箱(义兄任务)
	/// </summary>
	/// <param name="index"></param>
	internal void sDrawSwornMissionAward(int index)
	{
		Proto10101708 msg = new Proto10101708();
		msg.index = index;
		con.sendMsg(msg);
	}
	#endregion

	#region recv
	private void rOpenSwornPanel(object evt)
	{
		// On a non-zero error code no notification is sent, so the open panel keeps its old data.
		if (((ByteCode)evt).getErrorCode() != 0) return;
		Proto50101702 msg = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto50101702)) as Proto50101702;
		AppFacade.getInstance().SendNotification("rOpenSwornPanel", msg);
	}

	private void rChangeOath(object evt)
	{
		if (((ByteCode)evt).getErrorCode() != 0)
		{
		}
	}
	
	private void rPartCompany(object evt)
	{
		if (((ByteCode)evt).getErrorCode() != 0) return;
		// Clearing the flag makes setTabBtnGray grey out the mission tab the next time SwornWindow
		// is built.
		SwornUtil.isSworned = false;
	}

	private void rOpenSwornMissionPanel(object evt)
	{
		if (((ByteCode)evt).getErrorCode() != 0) return;
		Proto50101707 msg = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto50101707)) as Proto50101707;
		AppFacade.getInstance().SendNotification("rOpenSwornMissionPanel", msg);
	}

	private void aSwornID(object evt)
	{
		if (((ByteCode)evt).getErrorCode() != 0) return;
		Proto80100104 msg = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto80100104)) as Proto80100104;
		// Any non-zero brother_id counts as sworn; for example, brother_id 0 gives false.
		SwornUtil.isSworned = msg.brother_id == 0 ? false : true;
	}

	private void aSwornIsRejected(object evt)
	{
		if (((ByteCode)evt).getErrorCode() != 0) return;
		Proto80100105 msg = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto80100105)) as Proto80100105;
		// The localized text is a format string, and the rejecting player's role_name fills its
		// first placeholder.
		OperateAlert.getInstance().show(String.Format(LanUtil.getValue(110703), msg.role_name));
	}

	private void aPopSwornConfirmPanel(object evt)
	{
		if (((ByteCode)evt).getErrorCode() != 0) return;
		// All popups are closed before the drama plays, and the instance check stops a repeated
		// message from creating a second confirm panel.
		PopupUtil.closeAllWin();
		DramaPopup.play("10010");
		if (SwornConfirmPanel.instance == null) 
		UICreate.create<SwornConfirmPanel>(DataUtils.getMainUIGo, 0, 0, 0);
	}

	private void aMissionComplete(object evt)
	{
		if (((ByteCode)evt).getErrorCode() != 0) return;
		Proto80100107 msg = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto80100107)) as Proto80100107;
		HookControl.Instance.Stop();
		// SwornWindow.initUI reads this to select tab 1, and SwornWindow.destroy resets it to 0.
		SwornUtil.openIndex = 1;//跳转至义兄任务界面
		AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("Sworn", 0, 1, null));
	}

	private void aPartCompany(object evt)
	{
		if (((ByteCode)evt).getErrorCode() != 0) return;
		Proto80100108 msg = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto80100108)) as Proto80100108;
		OperateAlert.getInstance().show(String.Format(LanUtil.getValue(110740), msg.leaver_name));

		// A still-sworn group with at least three members refreshes its panel; otherwise the Sworn
		// module is reopened. For example, memberCount 2 takes the else branch.
		if (SwornUtil.isSworned && SwornUtil.memberCount >= 3) AppFacade.getInstance().SendNotification("sOpenSwornPanel");//更新组队状态
		else AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("Sworn", 0, 2, null));
	}
	#endregion
}
