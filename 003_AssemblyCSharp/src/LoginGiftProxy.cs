/*
 * Handles the login-gift server messages: each s-method sends a request, and the listeners
 * registered in the constructor handle the replies, ignoring any with a nonzero error code. On the
 * first status reply only, if both flags are 1, it queues a data request and marks the window to
 * open. The data reply stores the gift state in LoginGiftDataCenter and opens the window if
 * marked. The claim reply is republished as rGetLoginGift for the mediator.
 */
using System.Collections;
using PureMVC.Patterns;
using AssemblyCSharp;
using Proto;

public class LoginGiftProxy : Proxy
{
	public static new string NAME = "LoginGiftProxy";
	IConnection con;
	private bool isFirstSend = true;
	public LoginGiftProxy():base(NAME)
	{
		con=ConnectionManager.getConnection();
		MsgUtil.addEventListener("51400117",rObtainLoginGift);
		MsgUtil.addEventListener("51400118",rGetLoginGift);
		MsgUtil.addEventListener("51400119",rIsHaveLoginGift);
	}

	public void sIsHaveLoginGift()
	{
		BaseCmd cmd=new BaseCmd(11400119);
		con.sendMsg(cmd);
	}

	private void rIsHaveLoginGift(object evt)
	{
		if(((ByteCode)evt).getErrorCode()==0)
		{

			Proto51400119 rInfo=MsgUtil.unSerialize(((ByteCode)evt).getBody(),typeof(Proto51400119)) as Proto51400119;
		  Hashtable ht=new Hashtable();
			// updateType is 0 when reward_flag is 1 and 1 otherwise; isActive is true only when
			// draw_flag is 1.
			ht.Add("updateType",rInfo.reward_flag == 1 ? 0 : 1);
		 ht.Add("isActive",rInfo.draw_flag == 1 ? true : false);
			SendNotification("updateLoginGift",ht);

			LoginGiftDataCenter.showIcon = rInfo.reward_flag == 1;

			// isFirstSend limits the automatic open to the first status reply this proxy receives.
			if(isFirstSend)
			{
				isFirstSend = false;
				if(rInfo.draw_flag == 1 && rInfo.reward_flag == 1)
				{
					LoginGiftDataCenter.showWin = true;
					FrameTimerManager.getInstance().add(10,1,sObtainLoginGift);
				}
			}
		}
	}

	public void sObtainLoginGift()
	{
		BaseCmd cmd=new BaseCmd(11400117);
		con.sendMsg(cmd);
	}

	private void rObtainLoginGift(object evt)
	{
		if(((ByteCode)evt).getErrorCode()==0)
		{
		
			Proto51400117 rInfo=MsgUtil.unSerialize(((ByteCode)evt).getBody(),typeof(Proto51400117)) as Proto51400117;
			LoginGiftDataCenter.loginDays = rInfo.login_days;
			// The window and its cells read these four fields when building and updating rows.
			LoginGiftDataCenter.drawDays = rInfo.draw_days;
			LoginGiftDataCenter.giftList = rInfo.login_reward;
			LoginGiftDataCenter.drawVips = rInfo.draw_vips;
			if(LoginGiftDataCenter.showWin)
			{
				// showWin is cleared before opening, so later data replies do not open the window
				// again.
				LoginGiftDataCenter.showWin = false;
				AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("LoginGiftWindow",0,1,new MyVector(UnityEngine.Vector3.zero)));
			}
		}
	}

	public void sGetLoginGift(int day)
	{
		Proto11400118 cmd=new Proto11400118();
		cmd.draw_day = day;
		con.sendMsg(cmd);
	}

	private void rGetLoginGift(object evt)
	{
		if(((ByteCode)evt).getErrorCode()==0)
		{
			Proto51400118 rInfo=MsgUtil.unSerialize(((ByteCode)evt).getBody(),typeof(Proto51400118)) as Proto51400118;
			SendNotification("rGetLoginGift",rInfo.draw_day);
		}
	}
}
