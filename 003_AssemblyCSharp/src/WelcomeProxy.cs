/*
 * Listens for message 80400109. On error code zero it deserializes the body, opens WelcomeWindow
 * through menuOpen, then passes the message's last value to SetTime.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;
using AssemblyCSharp;

public class WelcomeProxy : Proxy
{
	public static string NAME = "WelcomeProxy";
	private IConnection con;
	
	public WelcomeProxy():base(NAME)
	{
		con = ConnectionManager.getConnection();
		MsgUtil.addEventListener("80400109", onOpenWelcome);
	}

	private void onOpenWelcome(object evt)
	{

		if(((ByteCode)evt).getErrorCode() == 0)
		{
			Proto80400109 data = MsgUtil.unSerialize(((ByteCode)evt).getBody(),typeof(Proto80400109)) as Proto80400109;
			AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("WelcomeWindow",0,0,null));
			WelcomeWindow.instance.SetTime(data.last);
		}
	}
}
