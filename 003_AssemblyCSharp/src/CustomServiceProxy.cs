using System;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using Proto;

using AssemblyCSharp;
/// <summary>
/// Proxy for the customer-service feedback, ids 101009xx; FeedBackPanel and ReplyPanel take its
/// replies.
/// </summary>
public class CustomServiceProxy : Proxy
{
	public static string NAME = "CustomServiceProxy";
	private IConnection con;
	// The rating waiting for its reply; ReplyPanel.rAssess records it.
	private Hashtable assess;
	// is_submit of the ticket waiting for its reply; FeedBackPanel.rSubmit takes it (1: submitted).
	private int submit;

	public CustomServiceProxy() : base(NAME)
	{
		con = ConnectionManager.getConnection("default");
		MsgUtil.addEventListener("50100901", rOpenFeedBack);
		MsgUtil.addEventListener("50100902", rOpenReply);
		MsgUtil.addEventListener("50100903", rSubmitFb);
		MsgUtil.addEventListener("50100905", rDelReply);
		MsgUtil.addEventListener("50100906", rAssess);
	}

	//打开反馈: asks for the saved draft
	public void sOpenFeedBack()
	{
		con.sendMsg(new BaseCmd(10100901));
	}

	private void rOpenFeedBack(object bc)
	{
		if ((bc as ByteCode).getErrorCode() == 0)
		{
			Proto50100901 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto50100901)) as Proto50100901;
			// The open customer-service tab's form (CustomServiceWin holds it in its TabbedPane).
			UnityEngine.Object[] panels = UnityEngine.Object.FindObjectsOfType(typeof(FeedBackPanel));
			if (panels.Length == 0) return;
			Hashtable data = new Hashtable();
			data["type"] = msg.type;
			data["title"] = msg.title ?? "";
			data["content"] = msg.content ?? "";
			data["contact"] = ""; // setData reads it; none in the message, so the sdkContact config's text shows
			(panels[0] as FeedBackPanel).setData(data);
		}
	}

	//打开回复: the list of the player's tickets with their replies
	public void sOpenReply()
	{
		con.sendMsg(new BaseCmd(10100902));
	}

	private void rOpenReply(object bc)
	{
		if ((bc as ByteCode).getErrorCode() == 0 && ReplyPanel.instance != null)
		{
			Proto50100902 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto50100902)) as Proto50100902;
			List<object> list = new List<object>();
			for (int i = 0; i < msg.record_list.Count; i++)
			{
				list.Add(msg.record_list[i]);
			}
			ReplyPanel.instance.setData(list);
		}
	}

	/// <summary>isSubmit 1 sends the ticket, 0 keeps it as the draft.</summary>
	public void sSubmitFb(Hashtable data)
	{
		Proto10100903 msg = new Proto10100903();
		msg.type = Convert.ToInt32(data["type"]);
		msg.title = data["title"] as string;
		msg.content = data["content"] as string;
		msg.is_submit = Convert.ToInt32(data["isSubmit"]);
		submit = msg.is_submit;
		con.sendMsg(msg);
	}

	private void rSubmitFb(object bc)
	{
		UnityEngine.Object[] panels = UnityEngine.Object.FindObjectsOfType(typeof(FeedBackPanel));
		if ((bc as ByteCode).getErrorCode() == 0 && panels.Length > 0)
			(panels[0] as FeedBackPanel).rSubmit(submit);
	}

	public void sReadReply(long id)
	{
		Proto10100904 msg = new Proto10100904();
		msg.record_id = id;
		con.sendMsg(msg);
	}

	public void sDelReply(long id)
	{
		Proto10100905 msg = new Proto10100905();
		msg.record_id = id;
		con.sendMsg(msg);
	}

	/// <summary>The ticket is gone: the detail view is cleared and the list asked for again.</summary>
	private void rDelReply(object bc)
	{
		if ((bc as ByteCode).getErrorCode() == 0 && ReplyPanel.instance != null)
		{
			ReplyPanel.instance.rDelReply();
			sOpenReply();
		}
	}

	/// <summary>data: "id" the record id, "score" 1 to 5.</summary>
	public void sAssess(Hashtable data)
	{
		assess = data;
		Proto10100906 msg = new Proto10100906();
		msg.record_id = Convert.ToInt64(data["id"]);
		msg.score = Convert.ToInt32(data["score"]);
		con.sendMsg(msg);
	}

	private void rAssess(object bc)
	{
		if ((bc as ByteCode).getErrorCode() == 0 && assess != null && ReplyPanel.instance != null)
		{
			ReplyPanel.instance.rAssess(assess);
		}
		assess = null;
	}
}
