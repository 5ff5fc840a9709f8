/*
 * Talks to the server for the self-delivery feature over the default connection. The s-prefixed
 * methods send requests, and the constructor registers one handler per reply or push message. Most
 * handlers act only on error code 0: entering opens the activity menu, the start reply records
 * ai_id and calls HookChange, and progress pushes feed FactionExpressTipPanel. Completion or
 * failure calls HookControl.Stop and resets DeliveryData.myCar to 0.
 */
using PureMVC.Patterns;
using Proto;
using AssemblyCSharp;

public class DeliveryProxy:Proxy {
	public static new string NAME = "DeliveryProxy";
	private IConnection con;
	public DeliveryProxy():base(NAME){
		con = ConnectionManager.getConnection("default");
		MsgUtil.addEventListener("50401521",rEnterSelfDelivery);
		MsgUtil.addEventListener("50401523",rOpenCarChoose);
		MsgUtil.addEventListener("50401522",rStartDelivery);
		MsgUtil.addEventListener("80400373",UpdateInfo);
		MsgUtil.addEventListener("80400374",PlayCompleteEffect);
		MsgUtil.addEventListener("80400377",deliveryFail);
		MsgUtil.addEventListener("80400378",deliveryCount);
	}

	public void sEnterSelfDelivery(){
		BaseCmd temp = new BaseCmd (10401521);
		con.sendMsg(temp);
	}

	private void rEnterSelfDelivery(object bc){
		ByteCode evt = (ByteCode)bc;	
		if(evt.getErrorCode() == 0){
			AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("activity",-1,2));
		}
	}

	public void sStartDelivery(int type){
		Proto10401522 at = new Proto10401522();
		at.type = type;
		con.sendMsg(at);
	}

	private void rStartDelivery(object bc){
		ByteCode evt = (ByteCode)bc;
		if (evt.getErrorCode() == 0) {
			// The reply's ai_id is kept in DeliveryData.myCar until completion or failure resets
			// it to 0.
			Proto50401522 data = MsgUtil.unSerialize(evt.getBody(),typeof(Proto50401522)) as Proto50401522;
			HookControl.Instance.HookChange();
			//保存正在开车的人
			DeliveryData.myCar = data.ai_id;
		}

	}

	public void sOpenCarChoose(){
		BaseCmd temp = new BaseCmd (10401523);
		con.sendMsg(temp);
	}

	private void rOpenCarChoose(object evt){
		ByteCode msg = (ByteCode)evt;
		if (msg.getErrorCode () == 0) {
			Proto50401523 data = MsgUtil.unSerialize(msg.getBody(),typeof(Proto50401523)) as Proto50401523;
			// left_times reaches the car window through DeliveryMediator.
			AppFacade.getInstance().SendNotification("r_OpenCarChooseWin",data.left_times);
		}
	}

	private void UpdateInfo(object bc){
		if (((ByteCode)bc).getErrorCode () == 0) {;
			Proto80400373 data = MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto80400373)) as Proto80400373;
			FactionExpressTipPanel.GetInstance().SetData(data.left_time,data.cur_progress);
		}
	}

	private void PlayCompleteEffect(object bc){
		if (((ByteCode)bc).getErrorCode () == 0) {
			AppFacade.getInstance().SendNotification("EndingDelivery");
			HookControl.Instance.Stop();
			//清除正在开车的状态
			DeliveryData.myCar = 0;
		}
	}
	/// <summary>
	/// Runs on any failure message, without checking the error code.
	/// </summary>
	private void deliveryFail(object bc){
		//清除正在开车的状态
		DeliveryData.myCar = 0;
		HookControl.Instance.Stop();
		OperateAlert.getInstance().show(LanUtil.getValue("107312"));
	}
	private void deliveryCount(object bc){
		Proto80400378 data = MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto80400378)) as Proto80400378;
		int left = data.left_times;
		// The dialog appears only when runs remain, and confirming calls onConfirm.
		if(left>0)
			TipDialog.Show(LanUtil.getValue("107313"),onConfirm,onCancel,LanUtil.getValue("107314"),LanUtil.getValue("107315"));
	}
	private void onConfirm(){
		//目前传送的是镖师所在中立区的位置
		ThingPlayer npc = ThingUtil.getThingById(803040101);
		// If the NPC is not found, no request is sent. Otherwise the target is the NPC's pixel
		// position in the player's current scene.
		if(npc != null){
			Proto10400118 data = new Proto10400118();
			data.scene_id = GlobalVar.player.data.scene_id;
			data.pixel_x = npc.data.px;
			data.pixel_y = npc.data.py;
			con.sendMsg(data);
		}
	}
	private void onCancel(){}
}
