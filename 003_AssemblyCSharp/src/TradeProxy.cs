/*
 * Carries the trade between the server and the PureMVC layer. The s methods build request messages
 * and send them over the "default" connection. The constructor subscribes response handlers (r)
 * and push handlers (a) to server message ids. Each handler returns at once on a nonzero error
 * code; otherwise it deserializes the body and republishes it as a notification. Along the way the
 * handlers keep the shared TradeUtil state (traderId, traderName, isLock) current.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
using PureMVC.Patterns;
using Proto;

public class TradeProxy : Proxy
{
	private IConnection con;
	public new static string NAME="TradeProxy";
	public TradeProxy():base(NAME)
	{
		con=ConnectionManager.getConnection ("default");
		MsgUtil.addEventListener("51402402",new MsgUtil.funcDelegate(rInviteeOpenTrade));
		MsgUtil.addEventListener("51402403",new MsgUtil.funcDelegate(rPutInTrade));
		MsgUtil.addEventListener("51402404",new MsgUtil.funcDelegate(rTakeOutTrade));
		MsgUtil.addEventListener("51402405",new MsgUtil.funcDelegate(rLockTrade));
		
		MsgUtil.addEventListener("80400241",new MsgUtil.funcDelegate(aNoticeTradeInvitee));
		MsgUtil.addEventListener("80400242",new MsgUtil.funcDelegate(aNoticeTradeInviter));
		MsgUtil.addEventListener("80400243",new MsgUtil.funcDelegate(aTradeRequestIsRejected));
		MsgUtil.addEventListener("80400244",new MsgUtil.funcDelegate(aDisappearTradeIcon));
		MsgUtil.addEventListener("80400245",new MsgUtil.funcDelegate(aCancelTrade));
		MsgUtil.addEventListener("80400246",new MsgUtil.funcDelegate(aPutInTrade));
		MsgUtil.addEventListener("80400247",new MsgUtil.funcDelegate(aTakeOutTrade));
		MsgUtil.addEventListener("80400249",new MsgUtil.funcDelegate(aAtivateTradeButton));
		MsgUtil.addEventListener("80400250",new MsgUtil.funcDelegate(aTradeSuccess));	
		MsgUtil.addEventListener("80400251",new MsgUtil.funcDelegate(aOppositeLock));
	}
	
		
	
	internal void sRequestTrade(long id)
	{
		Proto11402401 p=new Proto11402401();
		p.role_id=id;
		con.sendMsg(p);
	}
	
	internal void sRespondTradeRequest(int op)
	{
		Proto11402402 p=new Proto11402402();
		p.respone_type=op;
		// traderId is whatever aNoticeTradeInvitee last stored, so the reply goes to the most
		// recent inviter.
		p.role_id=TradeUtil.traderId;
		con.sendMsg(p);
	}
	
	
	internal void sPutInTrade(object body)
	{
		Hashtable data=body as Hashtable;
		Proto11402403 p=new Proto11402403();
		// The id goes through Convert.ToInt32, so any convertible type works. Index and count are
		// unboxed directly and must be boxed ints, or an InvalidCastException is thrown.
		p.item_id=Convert.ToInt32(data["id"]);
		p.pack_index=(int)data["index"];
		p.item_amount=(int)data["count"];
		con.sendMsg(p);
	}
	
	internal void sTakeOutTrade(object body)
	{
		Hashtable data=body as Hashtable;
		Proto11402404 p=new Proto11402404();
		p.item_id=Convert.ToInt32(data["id"]);
		p.pack_index=(int)data["index"];
		p.item_amount=(int)data["count"];
		con.sendMsg(p);
	}
	
	internal void sLockTrade()
	{
		// Lock, apply and cancel carry no payload, only the command id.
		BaseCmd comp=new BaseCmd(11402405);
		con.sendMsg(comp);
	}
	
	internal void sApplyTrade()
	{
		BaseCmd comp=new BaseCmd(11402406);
		con.sendMsg(comp);
	}
	
	internal void sCancelTrade()
	{
		BaseCmd comp=new BaseCmd(11402407);
		con.sendMsg(comp);
	}

		
	private void rInviteeOpenTrade(Object evt)
	{
		if (((ByteCode)evt).getErrorCode()!=0) return;			
		var p=MsgUtil.unSerialize(((ByteCode)evt).getBody(),typeof(Proto51402402))as Proto51402402;
		// The trade window opens only for a nonzero condition, and all other windows close first.
		// The third ModuleParam argument here is 1, while the inviter path uses 0.
		if (p.condition!=0)
		{
			PopupUtil.closeAllWin();
			AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("Trade",0,1,null));
		}
	}
	
	private void rPutInTrade(Object evt)
	{
		if (((ByteCode)evt).getErrorCode()!=0) return;			
		var p=MsgUtil.unSerialize(((ByteCode)evt).getBody(),typeof(Proto51402403))as Proto51402403;
		AppFacade.getInstance().SendNotification("rPutInTrade",getVoListFromProtoItemList(p.item_list));
	}
	
	private void rTakeOutTrade(Object evt)
	{
		if (((ByteCode)evt).getErrorCode()!=0) return;			
		var p=MsgUtil.unSerialize(((ByteCode)evt).getBody(),typeof(Proto51402404))as Proto51402404;
		AppFacade.getInstance().SendNotification("rTakeOutTrade",getVoListFromProtoItemList(p.item_list));
	}
	
	private void rLockTrade(Object evt)
	{
		if (((ByteCode)evt).getErrorCode()==0)
		{
			AppFacade.getInstance().SendNotification("rLockTrade");
			// isLock is set only when the lock reply has no error.
			TradeUtil.isLock=true;
		}			
	}
	
	
	//通知需要邀请交易的玩家
	private void aNoticeTradeInvitee(Object evt)
	{
		if (((ByteCode)evt).getErrorCode()!=0) return;
		var p=MsgUtil.unSerialize(((ByteCode)evt).getBody(),typeof(Proto80400241))as Proto80400241;
		// The invitee gets a removable trade icon carrying the inviter's name. The inviter's id is
		// stored so that sRespondTradeRequest can address the reply.
		IconVo svo=new IconVo();
		svo.type=IconPanel.ICON_TRADE;
		svo.isRemove=true;
		svo.data=p.role_name;
		TradeUtil.traderId=p.role_id;
		TradeUtil.traderName=p.role_name;
		AppFacade.getInstance().SendNotification("sShowIcon",svo);
	}
	
	//通知交易发起人
	private void aNoticeTradeInviter(Object evt)
	{
		if (((ByteCode)evt).getErrorCode()!=0) return;
		var p=MsgUtil.unSerialize(((ByteCode)evt).getBody(),typeof(Proto80400242))as Proto80400242;			
		// A respone_type of 0 clears the partner. Any other value closes all windows, opens the
		// trade window and records the partner.
		if (p.respone_type==0)
		{
			TradeUtil.traderId=0;
			TradeUtil.traderName="";					
		}
		else 
		{
			PopupUtil.closeAllWin();
			AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("Trade",0,0,null));
			TradeUtil.traderId=p.role_id;
			TradeUtil.traderName=p.role_name;
			
		}		
	}
	
	//被邀请者是否拒绝交易
	private void aTradeRequestIsRejected(Object evt)
	{
		if (((ByteCode)evt).getErrorCode()!=0)
		{
		}
	}
	
	//通知玩家 图标消失
	private void aDisappearTradeIcon(Object evt)
	{
		if (((ByteCode)evt).getErrorCode()!=0) return;
		AppFacade.getInstance().SendNotification("sRemoveIcon",IconPanel.ICON_TRADE);
	}
	
	//取消交易
	private void aCancelTrade(Object evt)
	{
		if (((ByteCode)evt).getErrorCode()!=0) return;
		// Sends the same menuOpen parameters that aTradeSuccess sends.
		AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("Trade",0,2,null));
	}
	
	//放入交易物品
	private void aPutInTrade(Object evt)
	{
		if (((ByteCode)evt).getErrorCode()!=0) return;			
		var p=MsgUtil.unSerialize(((ByteCode)evt).getBody(),typeof(Proto80400246))as Proto80400246;
		AppFacade.getInstance().SendNotification("aPutInTrade",getVoListFromProtoItemList(p.item_list));
	}
	
	
	//从交易中取出物品
	private void aTakeOutTrade(Object evt)
	{
		if (((ByteCode)evt).getErrorCode()!=0) return;			
		var p=MsgUtil.unSerialize(((ByteCode)evt).getBody(),typeof(Proto80400247))as Proto80400247;
		AppFacade.getInstance().SendNotification("aTakeOutTrade",getVoListFromProtoItemList(p.item_list));
	}
	
	//激活交易按钮
	private void aAtivateTradeButton(Object evt)
	{
		if (((ByteCode)evt).getErrorCode()!=0) return;				
		AppFacade.getInstance().SendNotification("aAtivateTradeButton");
	}
	
	//交易成功
	private void aTradeSuccess(Object evt)
	{
		if (((ByteCode)evt).getErrorCode()!=0) return;				
		// Asks for fresh pack info with argument 2 before announcing success.
		AppFacade.getInstance().SendNotification("sGetPackInfo",2);
		AppFacade.getInstance().SendNotification("aTradeSuccess");
		AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("Trade",0,2,null));
		
	}
	
	//对方已锁交易
	private void aOppositeLock(Object evt)
	{
		if (((ByteCode)evt).getErrorCode()!=0) return;
		AppFacade.getInstance().SendNotification("aOppositeLock");
	}
	
	/// <summary>
	/// Each item is converted in order. Items of an unhandled type come back as null and stay in
	/// the list, so the count matches the proto list. A null itemList throws.
	/// </summary>
	public List<ToolVO> getVoListFromProtoItemList(List<ProtoItem> itemList)
	{
		List<ToolVO> list=new List<ToolVO>();
		for (int i=0;i<itemList.Count;i++)
		{
			list.Add(getVoFromProtoItem(itemList[i]));
		}
		return list;
	}
	
	
	public ToolVO getVoFromProtoItem(ProtoItem item)
	{
		// For type 1 (equipment), a per-item instance is made from the PackVo template, then slot,
		// amount, bind and wash info are copied onto it. For type 2, the object PackVo returns is
		// written to directly, without that instance step. Any other type returns null.
		switch (ToolUtil.getType(item.id.ToString()))
		{
			case 1:			
				var equipForge=MoreUtil.PackVo(item.id.ToString())as EquipVO;
				equipForge=equipForge.getInstanceEquipVo(equipForge,item.id.ToString());							
				equipForge.packType=6;
				equipForge.index=item.index;
				equipForge.counts=item.amount;
				equipForge.bind=item.bind;
				PackUtil.SetEquipWashInfo(equipForge,item.equipment);
				return equipForge;
								
			case 2:		
				var props=MoreUtil.PackVo(item.id.ToString())as PropsVO;			
				props.packType=6;
				props.index=item.index;
				props.counts=item.amount;
				props.bind=item.bind;
				return props;
		}
		return null;
	}
}
