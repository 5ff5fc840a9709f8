/*
 * Connects the marriage feature's server messages to the client's UI and scene. The constructor
 * takes the "default" connection and registers one MsgUtil handler per message code. The public
 * send methods fill a request proto and push it through that connection. Handlers for the 501…
 * codes check getErrorCode before acting, while those for the 801… and 804… codes unserialize the
 * body directly. Handlers write shared static state in MarryUtil (partnerId, partnerName,
 * isMarried, othersData), send PureMVC notifications that open or close windows, play effects and
 * move or hide player objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;
using PureMVC.Patterns;
using UnityEngine;

public class MarryProxy : Proxy
{
	/// <summary>
	/// Registration key passed to the Proxy base constructor.
	/// </summary>
	public static string NAME = "MarryProxy";
	
	
	
	/// <summary>
	/// Shared by every send method; it is set once, in the constructor, before any request can be
	/// sent.
	/// </summary>
	private IConnection con;
	
	
	
	/// <summary>
	/// Handlers are wired once here, so they start receiving messages as soon as the proxy exists.
	/// </summary>
	public MarryProxy() : base(NAME){
		con = ConnectionManager.getConnection("default");
		
		MsgUtil.addEventListener("50101401",new MsgUtil.funcDelegate(onRequestMarry));
		MsgUtil.addEventListener("50101406",new MsgUtil.funcDelegate(onGiveFlower));
		MsgUtil.addEventListener("50101408",new MsgUtil.funcDelegate(onResponseMarry));
		
		MsgUtil.addEventListener("80101404",new MsgUtil.funcDelegate(onResponseResult));
		
		MsgUtil.addEventListener("80101401",new MsgUtil.funcDelegate(onPlayEffect));
		
		MsgUtil.addEventListener("80101402",new MsgUtil.funcDelegate(onStopEffect));
		
		MsgUtil.addEventListener("80400226",new MsgUtil.funcDelegate(onStartCruise));
		
		MsgUtil.addEventListener("80400227",new MsgUtil.funcDelegate(onCruiseMove));
		
		MsgUtil.addEventListener("80400228",new MsgUtil.funcDelegate(onStopCruise));
		
		MsgUtil.addEventListener("80101403",new MsgUtil.funcDelegate(onUpdateIcon));
		
		MsgUtil.addEventListener("80101405",new MsgUtil.funcDelegate(onPlayRose));
		
		MsgUtil.addEventListener("80101407", new MsgUtil.funcDelegate(aSetMarryStatus));
		
		MsgUtil.addEventListener("80101408",new MsgUtil.funcDelegate(aShowFlower));
		
		MsgUtil.addEventListener("80101409",new MsgUtil.funcDelegate(aOthersMarryData));
		
		MsgUtil.addEventListener("50101410",new MsgUtil.funcDelegate(rRequestPrayer));
		
		MsgUtil.addEventListener("50101409", new MsgUtil.funcDelegate(rMemoryInfo));

		MsgUtil.addEventListener("50101411", new MsgUtil.funcDelegate(rWishInfo));
		
		MsgUtil.addEventListener("50101412", new MsgUtil.funcDelegate(rEditWish));
		
	}


	/// <summary>
	/// 广播
	/// </summary>
	/// <param name="evt"></param>
	private void aSetMarryStatus(object evt){
		Proto80101407 info = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto80101407)) as Proto80101407;
		// Only the value 1 marks the player as married; any other value, such as 0, clears the
		// flag.
		MarryUtil.isMarried=info.is_has_wedding == 1;
	}


	/// <summary>
	/// Packs receiver, item and count into one request; nothing is checked locally before sending.
	/// </summary>
	public void giveFlower(long userId,int toolId,int count){
		Proto10101406 vo=new Proto10101406();
		vo.item_id=toolId;
		vo.receiver_id=userId;
		vo.item_num=count;
		con.sendMsg<Proto10101406>(vo);
	}


	/// <summary>
	/// 请求结婚
	/// </summary>
	public void requestMarry(){
		// The command carries only its id, with no payload.
		BaseCmd vo=new BaseCmd(10101401);
		con.sendMsg<BaseCmd>(vo);
	}
	
	/// <summary>
	/// The reply value is forwarded unchanged.
	/// </summary>
	public void responeMarry(int type){
		Proto10101408 vo=new Proto10101408();
		vo.reply=type;
		con.sendMsg<Proto10101408>(vo);
	}

	/// <summary>
	/// The type argument is copied into the request as is.
	/// </summary>
	public void sRequestMarryType(int type){
		Proto10101402 vo=new Proto10101402();
		vo.type=type;
		con.sendMsg<Proto10101402>(vo);
	}
	
	public void sRequestPrayer(){
		BaseCmd vo=new BaseCmd(10101410);
		con.sendMsg<BaseCmd>(vo);
	}
	/// <summary>
	/// Shows an alert only on success; a failed reply is dropped silently.
	/// </summary>
	private void rRequestPrayer(object evt){
		if(((ByteCode)evt).getErrorCode()==0)
			OperateAlert.getInstance().show(LanUtil.getValue(110576));
	}

	private void onPlayRose(object evt){
		Proto80101405 info = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto80101405)) as Proto80101405;
		// wedding_type 1, 2 or 3 picks one of three rose effects; any other value leaves the
		// EffectAlert created with no effect started.
		EffectAlert a=new EffectAlert();
		a.y=0;
		if(info.wedding_type==1) a.create("GUI_roseHuaBan_pinkGRP");
		if(info.wedding_type==2) a.create("GUI_rose_pinkGRP");
		if(info.wedding_type==3) a.create("GUI_rose_redGRP");
	}

	public void sMemoryInfo (){
		BaseCmd cmd = new BaseCmd(10101409);
		con.sendMsg<BaseCmd>(cmd);
	}

	/// <summary>
	/// On success it copies each wedding_info entry into a List&lt;object&gt; for the panel's
	/// DragList. It packs that list with times and total_times under the keys list, time and
	/// total_time, which MemorialDayPanel.setData reads. An empty wedding_info returns before any
	/// notification, so the panel keeps whatever it last showed.
	/// </summary>
	public void rMemoryInfo (object evt){
		if(((ByteCode)evt).getErrorCode()==0){
			Proto50101409 info = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto50101409)) as Proto50101409;
			List<object> a = new List<object>();
			if(info.wedding_info.Count == 0) return;
			for (int i = 0; i < info.wedding_info.Count; i++) {
				ProtoWeddingDetail w = new ProtoWeddingDetail();
				w = info.wedding_info[i];
				a.Add(w);
			}
			Hashtable data = new Hashtable();
			data.Add("list",a);
			data.Add("time",info.times);
			data.Add("total_time",info.total_times);
			AppFacade.getInstance().SendNotification("rMemoryInfo",data);
		}
	}
	
	public void sWishInfo (long id) {
		Proto10101411 cmd = new Proto10101411();
		cmd.wedding_id = id;
		con.sendMsg<Proto10101411>(cmd);
	}

	/// <summary>
	/// name, level, wishes and role_id are parallel lists read at the same index, with name.Count
	/// as the loop bound. For example, two names give two WishVO entries. If name, level or wishes
	/// is empty, it returns without a notification.
	/// </summary>
	public void rWishInfo (object evt) {
		if(((ByteCode)evt).getErrorCode()==0){
			Proto50101411 info = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto50101411)) as Proto50101411;
			List<object> a = new List<object>();
			if(info.name.Count == 0 || info.level.Count == 0 || info.wishes.Count == 0)	return;	

			for (int i = 0; i < info.name.Count; i++) {
				WishVO w = new WishVO();
				w.name = info.name[i];
				w.level = info.level[i];
				w.wish = info.wishes[i];
				w.role_id = info.role_id[i];
				a.Add(w);
			}
			AppFacade.getInstance().SendNotification("rWishInfo", a);
		}
	}

	public void sEditWish (Hashtable data) {
		Proto10101412 cmd = new Proto10101412();
		// A missing id key converts to 0.
		cmd.wedding_id = Convert.ToInt64(data["id"]);
		cmd.wishes = Convert.ToString(data["wish"]);
		con.sendMsg<Proto10101412>(cmd);
	}

	/// <summary>
	/// On success it alerts and sends menuOpen for EditWishWindow.
	/// </summary>
	private void rEditWish(object evt) {
		if(((ByteCode)evt).getErrorCode()==0){
			OperateAlert.getInstance().show(LanUtil.getValue(110578));
			AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("EditWishWindow",0,2));
		}
	}
	
	
	/// <summary>
	/// 显示送花效果
	/// </summary>
	/// <param name="evt"></param>
	private void aShowFlower(object evt){
		Proto80101408 info = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto80101408)) as Proto80101408;
		// If the local player sent the item, the effect and alert are skipped unless the item is
		// 200001006. For example, the sender giving 200001004 returns here, while a receiver sees
		// the effect and the alert.
		if(info.sender_id==PlayerData.getInstance().data.roleId && info.item_id!=200001006) return;
		EffectAlert a=new EffectAlert();
		a.y=0;
		if(info.item_id==200001004) a.create("GUI_flower_rose01");
		else if(info.item_id==200001005) a.create("GUI_flower_rose02");
		else if(info.item_id==200001006) a.create("GUI_flower_rose03");
		// The format string is read from the text key.
		if(PlayerData.getInstance().data.roleId==info.receiver_id)
			OperateAlert.getInstance().show(String.Format(LanUtil.getValue(110398),info.sender_name,MoreUtil.getVoById(info.item_id+"").name));
	}
	
	
	/// <summary>
	/// 播放结婚场景
	/// </summary>
	/// <param name="evt"></param>
	private void onPlayEffect(object evt){
		// The two windows open and isMarried is set before CoupleRide plays the ride with this
		// broadcast's data.
		Proto80101401 info = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto80101401)) as Proto80101401;
		AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("GodsentMarriageWindow",0,2));
		AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("marriage",0,2));
		MarryUtil.isMarried = true;
		new CoupleRide().playEffect(info);
	}
	
	private void aOthersMarryData(object evt){
		Proto80101409 info = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto80101409)) as Proto80101409;
		// getHubandSrc falls back to this value when selfData is null.
		MarryUtil.othersData = info;
	}
	
	///<summary>
	///停止结婚场景
	/// </summary>
	private void onStopEffect(object evt){
		// Dispose runs only if a ride instance exists; otherwise the message is ignored.
		if((CoupleRide.instance != null)) CoupleRide.instance.dispose();
	}
	
	/// <summary>
	/// 送花
	/// </summary>
	/// <param name="evt"></param>
	private void onGiveFlower(object evt){
		if(((ByteCode)evt).getErrorCode()==0)
			OperateAlert.getInstance().show(LanUtil.getValue(110399));
	}
	
	/// <summary>
	/// 更新婚礼图标
	/// </summary>
	/// <param name="evt"></param>
	private void onUpdateIcon(object evt){
		Proto80101403 info = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto80101403)) as Proto80101403;
		// All five removals are sent before any sShowIcon, so they never touch the icons added
		// below.
		for (int i = 0; i < 5; i++) {
			SendNotification("sRemoveIcon", IconPanel.ICON_WEDDING);
		}
		foreach (ProtoWeddingIcon wi in info.wedding_icon_list) {
			IconVo icon = new IconVo();
			icon.type = IconPanel.ICON_WEDDING;
			icon.isRemove = false;
			icon.data = wi;
			long id =PlayerData.getInstance().data.roleId;
			// An icon appears only for weddings in which the local player is neither requester nor
			// partner. For example, id 7 with requester 7 shows nothing.
			if(wi.wedding_req_id!=id && wi.wedding_partner_id!=id)
				SendNotification("sShowIcon",icon);
		}
	}
	
	/// <summary>
	/// 开始巡游
	/// </summary>
	/// <param name="evt"></param>
	private void onStartCruise(object evt){
		Proto80400226 info = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto80400226)) as Proto80400226;
		// Movement stays locked until onStopCruise arrives for the same id.
		if (info.fighter_id==PlayerData.getInstance().data.roleId) {
			DramaControl.getInstance().canMove=false;
		}
		ThingPlayer t = ThingUtil.getThingById(info.fighter_id);
		if(t!=null && t.avatar!=null) t.avatar.SetActive(false);

		// t is null-checked first because the object may not be in the scene. The main panels
		// hide, with argument 2, only when the cruising object is the partner or the player.
		if(t!=null && (System.Convert.ToInt64(t.data.roleId)==MarryUtil.partnerId || System.Convert.ToInt64(t.data.roleId)==PlayerData.getInstance().data.roleId))
			AppFacade.getInstance().SendNotification("hideAllMainPanel",2);
	}

	/// <summary>
	/// 结束巡游
	/// </summary>
	/// <param name="evt"></param>
	private void onStopCruise(object evt){
		Proto80400228 info = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto80400228)) as Proto80400228;
		// Mirrors onStartCruise: it restores movement, shows the avatar again and sends
		// hideAllMainPanel with 1.
		if (info.mover_id==PlayerData.getInstance().data.roleId) {
			DramaControl.getInstance().canMove=true;
		}
		ThingPlayer t = ThingUtil.getThingById(info.mover_id);
		if(t!=null && t.avatar!=null) t.avatar.SetActive(true);

		if(t!=null && (System.Convert.ToInt64(t.data.roleId)==MarryUtil.partnerId || System.Convert.ToInt64(t.data.roleId)==PlayerData.getInstance().data.roleId))
			AppFacade.getInstance().SendNotification("hideAllMainPanel",1);
	}
	
	/// <summary>
	/// 同意或不同意返回
	/// </summary>
	/// <param name="evt"></param>
	private void onResponseResult(object evt){
		Proto80101404 info = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto80101404)) as Proto80101404;
		// A reply of 0 alerts, destroys any confirm panel and returns to npcTalk; every other
		// value opens GodsentMarriageWindow with mode 1.
		if((int)info.reply==0){
			OperateAlert.getInstance().show(LanUtil.getValue(110400));
			if(MarryConfirmPanel.instance!=null) GameObject.Destroy(MarryConfirmPanel.instance.gameObject);
			SendNotification("menuOpen",new ModuleParam("npcTalk",-1,2));
		}else{
			SendNotification("menuOpen",new ModuleParam("GodsentMarriageWindow",0,1));
		}
	}
	
	/// <summary>
	/// 接受邀请
	/// </summary>
	/// <param name="evt"></param>
	private void onResponseMarry(object evt){
		if(((ByteCode)evt).getErrorCode()==0){
			// Destroys the confirm panel only if one is open, then returns to npcTalk.
			if(MarryConfirmPanel.instance!=null) GameObject.Destroy(MarryConfirmPanel.instance.gameObject);
			SendNotification("menuOpen",new ModuleParam("npcTalk",-1,2));
		}
	}
	
	/// <summary>
	/// 接受结婚请求
	/// </summary>
	/// <param name="evt"></param>
	private void onRequestMarry(object evt){
		if(((ByteCode)evt).getErrorCode()==0){
			Proto50101401 info = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto50101401)) as Proto50101401;
			// The partner id and name update even when a confirm panel already exists; only panel
			// creation is guarded. An error reply just reopens npcTalk.
			MarryUtil.partnerId = info.partner_id;
			MarryUtil.partnerName = info.partnet_name;
			if(MarryConfirmPanel.instance==null){
				PopupUtil.closeAllWin();
				DramaPopup.play("10007");
				UICreate.create<MarryConfirmPanel>(DataUtils.getMainUIGo);
			}
		}else{
			SendNotification("menuOpen",new ModuleParam("npcTalk",-1,2));
		}
	}
	
	/// <summary>
	/// 巡航
	/// </summary>
	/// <param name="bc"></param>
	private void onCruiseMove(object bc){
		Proto80400227 info = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto80400227)) as Proto80400227;
		long id = info.mover_id;
		List<ProtoCoord> pl = info.step_list;
		ArrayList al = new ArrayList();
		// Each step becomes one Vector2 in pixel coordinates, so three steps give a three-point
		// path; an empty step_list passes an empty path.
		for (int i = 0; i < pl.Count; i++) {
			Vector2 v = new Vector2();
			v.x = pl[i].pixel_x;
			v.y = pl[i].pixel_y;
			al.Add(v);
		}
		ThingUtil.thingMove(id,al,1);

		ThingPlayer t = ThingUtil.getThingById(id);
		// The avatar is hidden again on every move message, not only at cruise start.
		if(t!=null && t.avatar!=null) t.avatar.SetActive(false);
	}
}
