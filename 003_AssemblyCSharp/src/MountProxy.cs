/*
 * Bridges the mount feature and the server connection. Public and internal s-methods build a
 * request from a numeric command id and send it on the "default" connection. Private r-handlers,
 * registered with MsgUtil in the constructor under string message ids, read each incoming ByteCode
 * and turn it into a PureMVC notification through AppFacade for mediators to act on. The proxy
 * keeps no mount state of its own, apart from pushing the mount grade to MountEquipUtil.
 */
using PureMVC.Patterns;
using Proto;
using AssemblyCSharp;

public class MountProxy : Proxy
{
	public static string NAME="MountProxy";
	private IConnection con;
	
	/// <summary>
	/// Listeners are registered once, here, so every handler is live as soon as the proxy is
	/// constructed.
	/// </summary>
	public MountProxy():base(NAME)
	{
		// The connection is fetched once and reused by every send method.
		this.con=ConnectionManager.getConnection("default");
		
		MsgUtil.addEventListener( "51400401", rMountInfo);
		MsgUtil.addEventListener( "51400402", rMountEvolution);
		MsgUtil.addEventListener( "51400403", rSitonMount);
		MsgUtil.addEventListener( "51400404", rGetoffMount);
		MsgUtil.addEventListener( "51400405", rChooseMount);
		MsgUtil.addEventListener( "51400152", panelMoney);
		MsgUtil.addEventListener("51400406", rMountIllusionInfo);
		MsgUtil.addEventListener("51400409", rSelectMountIllusion);
		MsgUtil.addEventListener("80400604", rRefreshMountIllusionData);
		MsgUtil.addEventListener("80400605", rOpenMountIllusionWindow);
		
	}
	private void rRefreshMountIllusionData(object bc)
	{
		ByteCode b = (ByteCode)bc;
		// A nonzero error code drops the message without any notification, so listeners hear
		// nothing on failure.
		if (b.getErrorCode() != 0) {
			return;
		}
		Proto80400604 pData = MsgUtil.unSerialize(b.getBody(), typeof(Proto80400604)) as Proto80400604;
		AppFacade.getInstance().SendNotification("refreshMountIllusiondata", pData);
	}
	private void rOpenMountIllusionWindow(object bc)
	{
		ByteCode b = (ByteCode)bc;
		if (b.getErrorCode() != 0) {
			return;
		}
		// No body is read; a successful message only asks the menu to open the MountIllusion
		// module.
		AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("MountIllusion",0,0));
	}
	private void rSelectMountIllusion(object bc)
	{
		ByteCode b = (ByteCode)bc;
		if (b.getErrorCode() != 0) {
			return;
		}
		Proto51400409 pData = MsgUtil.unSerialize(b.getBody(), typeof(Proto51400409)) as Proto51400409;
		// Only the selected id is forwarded, not the whole message.
		AppFacade.getInstance().SendNotification("rSelectMountIllusion", pData.id);

	}
	private void rMountIllusionInfo(object bc)
	{
		ByteCode b = (ByteCode)bc;
		
		if (b.getErrorCode() != 0) {
			return;
		}
		Proto51400406 pData = MsgUtil.unSerialize(b.getBody(), typeof(Proto51400406)) as Proto51400406;
		AppFacade.getInstance().SendNotification("rGetMounIllusion", pData);
	}
	public void sMountInfo()
	{
		BaseCmd d = new BaseCmd(11400401);
		con.sendMsg<BaseCmd>(d);
	}
	private void rMountInfo(object bc)
	{
		ByteCode b = (ByteCode) bc;
		
		if (b.getErrorCode() == 0) {
			Proto51400401 pData = MsgUtil.unSerialize(b.getBody(), typeof(Proto51400401)) as Proto51400401;
			// The reply is copied field by field into a MountInfoVO, so listeners of
			// "rGetMountInfo" get the VO rather than the raw proto.
			MountInfoVO vo = new MountInfoVO();
			vo.item_money = pData.item_money;
			vo.mount_grade = pData.mount_grade;
			vo.mount_prop = pData.mount_prop;
			vo.mount_shape = pData.mount_shape;
			AppFacade.getInstance().SendNotification("rGetMountInfo", vo);
			// MountEquip is enabled only when the grade is at least 19, so grade 18 passes false
			// and grade 19 passes true.
			MainWinUtil.OpenFunction("MountEquip", (pData.mount_grade >= 19));
			MountEquipUtil.mountLvl = pData.mount_grade;
		}		
	}
	public void sMountEvolution(int tAutoBuy)
	{
		Proto11400402 d = new Proto11400402();
		// The caller's tAutoBuy value is sent unchanged as auto_buy.
		d.auto_buy = tAutoBuy;
		con.sendMsg<Proto11400402>(d);
	}
	public void sPanelMoney(Proto11400152 data)
	{
		// The caller builds the whole request, and it is sent as given.
		con.sendMsg<Proto11400152>(data);
	}
	private void rMountEvolution(object bc)
	{
		ByteCode b = (ByteCode) bc;
		if (b.getErrorCode() == 0) {
			Proto51400402 pData = MsgUtil.unSerialize(b.getBody(), typeof(Proto51400402)) as Proto51400402;
			AppFacade.getInstance().SendNotification("rMountEvolution", pData);
		}		
	}
	
	public void sSitonMount()
	{
		BaseCmd d = new BaseCmd(11400403);
		con.sendMsg<BaseCmd>(d);
	}
	private void rSitonMount(object bc)
	{
		ByteCode b = (ByteCode) bc;
		if (b.getErrorCode() == 0) {
			AppFacade.getInstance().SendNotification("rSitonMount");
		}else{
		}		
	}
	
	public void sGetoffMount()
	{
		BaseCmd d = new BaseCmd(11400404);
		con.sendMsg<BaseCmd>(d);
	}
	private void rGetoffMount(object bc)
	{
		ByteCode b = (ByteCode) bc;
		if (b.getErrorCode() == 0) {
			AppFacade.getInstance().SendNotification("rGetOffMount");
		}else{
		}		
	}
	
	public void sChooseMount(int mountID)
	{
		Proto11400405 d = new Proto11400405();
		d.mount_type = mountID;
		con.sendMsg<Proto11400405>(d);
	}
	private void rChooseMount(object bc)
	{
		ByteCode b = (ByteCode) bc;
		if (b.getErrorCode() == 0) {
			AppFacade.getInstance().SendNotification("rChooseMount");
		}
	}

	public void panelMoney(object bc)
	{
		// Unlike the other handlers, this one has no error-code check, so the body is unpacked and
		// forwarded whatever the code.
		ByteCode b = (ByteCode) bc;
		Proto51400152 data = MsgUtil.unSerialize(b.getBody(), typeof(Proto51400152)) as Proto51400152;
		AppFacade.getInstance().SendNotification("R_PANEL_MONEY", data);
	}
	internal void sGetMountIllusionInfo()
	{
		BaseCmd cmd = new BaseCmd(11400406);
		con.sendMsg(cmd);
	}
	internal void sSelectMountIllusion(int p)
	{
		Proto11400409 cmd = new Proto11400409();
		cmd.id = p;
		con.sendMsg(cmd);
	}
	internal void sRelieveMountIllusion()
	{
		BaseCmd cmd = new BaseCmd(11400410);
		con.sendMsg(cmd);
	}

}
