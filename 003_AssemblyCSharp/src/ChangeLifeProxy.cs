/*
 * Sends the change-life, exchange and quick-buy requests over the "default" connection and turns
 * the server replies into notifications. The constructor registers one reply handler per message
 * code. Each handler drops replies that carry an error code, deserializes the body into its Proto
 * type, and sends a notification for the mediator. Request and reply are not linked in code: a
 * request method only sends, and the result arrives later through its handler.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

using UnityEngine;
using AssemblyCSharp;
using Proto;

public class ChangeLifeProxy : Proxy
    {
		public new static string NAME = "ChangeLifeProxy";

		private IConnection con;
		/// <summary>
		/// The listeners are registered here, so replies are handled only once the proxy has been
		/// constructed. The connection is also taken here, once, and reused by every send.
		/// </summary>
		public ChangeLifeProxy() : base(NAME)
		{
			con = ConnectionManager.getConnection("default");
			MsgUtil.addEventListener("51402701", rEnterChangeLife);
		   MsgUtil.addEventListener("51402702", rDoChangeLife);
		   MsgUtil.addEventListener("51402704", rEnterExchange);
		   MsgUtil.addEventListener("51402703", rDoExchange);
		   MsgUtil.addEventListener("51402705", rQuickBuy);
		}
		
		//请求进入技能转换状态
		public void sEnterChangeLife()
		{
			// Each request except quick buy is a bare BaseCmd carrying only its command code.
			BaseCmd baseCmd = new BaseCmd(11402701);
			con.sendMsg<BaseCmd>(baseCmd);
		}
		//请求进行技能转换
		public void sDoChangeLife()
		{
			BaseCmd baseCmd = new BaseCmd(11402702);
			con.sendMsg<BaseCmd>(baseCmd);
		}
		//进入兑换状态，返回的数据相同
		public void sEnterExchange()
		{
			BaseCmd baseCmd = new BaseCmd(11402704);
			con.sendMsg<BaseCmd>(baseCmd);
		}
		//技能兑换
		public void sDoExchange()
		{
			BaseCmd baseCmd = new BaseCmd(11402703);
			con.sendMsg<BaseCmd>(baseCmd);
		}
		//快速购买道具
		public void sQuickBuy(int item)
		{
			// Quick buy is the only request with a payload: the item id passed in from the
			// command.
			Proto11402705 proto = new Proto11402705();
			proto.item_id = item;
			con.sendMsg<Proto11402705>(proto);
		}
		
		private void rEnterChangeLife(object evt)
		{
			// A nonzero error code makes the handler return without a notification, so the window
			// is never told about the failed request.
			if(((ByteCode)evt).getErrorCode() != 0)return;
			// The as-cast yields null if the deserializer returns another type, and that null is
			// still sent on.
			Proto51402701 proto = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto51402701)) as Proto51402701;
			SendNotification("rEnterChangeLife", proto);
		}
		private void rDoChangeLife(object evt)
		{
			if(((ByteCode)evt).getErrorCode() != 0)return;
			Proto51402702 proto = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto51402702)) as Proto51402702;
			SendNotification("rDoChangeLife", proto);
		}
		private void rEnterExchange(object evt)
		{
			if(((ByteCode)evt).getErrorCode() != 0)return;
			Proto51402704 proto = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto51402704)) as Proto51402704;
			SendNotification("rEnterExchange", proto);
		}
		private void rDoExchange(object evt)
		{
			if(((ByteCode)evt).getErrorCode() != 0)return;
			Proto51402703 proto = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto51402703)) as Proto51402703;
			SendNotification("rDoExchange", proto);
		}
			/// <summary>
			/// Same pattern as the handlers above, for the quick-buy reply.
			/// </summary>
			private void rQuickBuy(object evt)
		{
			if(((ByteCode)evt).getErrorCode() != 0)return;
			Proto51402705 proto = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto51402705)) as Proto51402705;
			SendNotification("rQuickBuy", proto);
		}
	}
