/*
 * Decodes native messages of the form "type;body", where type is the integer of an SDKMessageType.
 * Network loss starts a reconnect prompt, login completes server login, logout and account switch
 * return to the GameLogin scene, and phone info is stored in SDKInfo. HandleMessage returns true
 * for handled types and false for malformed or unknown ones.
 */
using UnityEngine;
using System;
using AssemblyCSharp;
using System.Reflection;

/** 
 * 执行SDK传递给Unity的信息
 */
public class SDKMessageHandle
{
	/** 处理信息入口 */
	public static bool HandleMessage(string msg)
	{
		string[] head_Msg = msg.Split(';');
		// Exactly one ';' is required, so "3;a;b" is rejected; a non-numeric type makes int.Parse
		// throw.
		if (head_Msg.Length != 2)
		{
			return false;
		}
		SDKMessageType msgType = (SDKMessageType)int.Parse(head_Msg[0]);
		string msgBody = head_Msg[1];

		switch (msgType)
		{
			/**网络状态改变 */
			case SDKMessageType.ON_CHANGE_NET_STATE:
				SDKInfo.NetState = msgBody;

				//如果断网
				if (msgBody == "null")
				{
					/** 断网重连 */
					beforeReLogin();
					// reLogin is passed as the dialog's callback.
					TipDialog.Show(Lang.getValue("10015"), reLogin, null, Lang.getValue("10002"), "Cancel", 0, 0);
				}
				return true;
			/**登录 */
			case SDKMessageType.ON_LOGIN:
				// Runs only when no user ID is set yet and SDKPlatform.analytical accepts the
				// body.
				if (string.IsNullOrEmpty(ServerConfig.userID) && SDKPlatform.analytical(msgBody))
				{


					string myClassName = "ServerProxy";
					System.Type classType = null;
					// On iPhone, ServerProxy is looked up by name in SceneData.assembly and
					// paltformLoginBack is invoked by reflection. If the type or component is
					// missing, control falls through to the direct call below.
					if (Application.platform == RuntimePlatform.IPhonePlayer)
					{
						if (SceneData.assembly != null)
						{
							classType = SceneData.assembly.GetType(myClassName);

							if (classType != null && GameObject.Find("Panel").GetComponent(classType) != null)
							{

								MethodInfo methodInfo = classType.GetMethod("paltformLoginBack", BindingFlags.Public | BindingFlags.Instance);
								methodInfo.Invoke(GameObject.Find("Panel").GetComponent(classType), null);
								return true;
							}
						}
					}
					ServerProxy server = GameObject.Find("Panel").GetComponent<ServerProxy>();
					server.paltformLoginBack();
				}
				return true;
			/**Android中央推送消息 */
			case SDKMessageType.ON_NOTIFICATION:
				return true;
			/**unity --- android 手机信息数据 */
			case SDKMessageType.ON_GET_PHONE_INFO:
				SDKInfo.SetPhoneInfo(msgBody);
				return true;
			/**退出登录 */
			case SDKMessageType.ON_LOGOUT:
				if (GameLoader.Instance != null) GameLoader.Instance.preDestroy();
				Application.LoadLevel("GameLogin");
				return true;
			/**切换账户 */
			case SDKMessageType.ON_CHANGE_USER:
				ServerConfig.userID = "";
				// userID is cleared first, and the new account's body is stored prefixed with
				// "2;".
				ServerConfig.switchingUserInfo = 2 + ";" + msgBody;
				if (GameLoader.Instance != null) GameLoader.Instance.preDestroy();
				Application.LoadLevel("GameLogin");
				return true;
			case SDKMessageType.ON_CLICK_RETRY:
				return true;
            default:
                break;
		}
		return false;
	}

	/**断线重连前释放工作 */
	private static void beforeReLogin()
	{
		// Closes the main connection if one exists, then disposes the timers and drops all event
		// listeners.
		if (ConnectionManager.getManager() != null && ConnectionManager.getManager().getMainConnection() != null)
		{
			ConnectionManager.getManager().getMainConnection().close();
		}

		FrameTimerManager.getInstance("default").dispose();
		FrameTimerManager.getTimer("default").dispose();
		FrameTimerManager.getTimer("audioManager").dispose();

		MsgUtil.removeAllEventListener();
	}

	/**断线重连 */
	private static void reLogin()
	{
        FrameTimerManager.getInstance("default").dispose();
        FrameTimerManager.getTimer("default").dispose();
        FrameTimerManager.getTimer("audioManager").dispose();
        FrameTimerManager.clear();
        TimeManager.dispose();

		MsgUtil.removeAllEventListener();
		if (GlobalVar.gameWorld != null)
		{
			GlobalVar.gameWorld.destroy();
		}

		Application.LoadLevel("AutoUpdate");

		// If the network is still down, the same dialog appears again, so each confirm retries
		// until NetState changes.
		if (SDKInfo.NetState == "null")
		{
			TipDialog.Show(Lang.getValue("10015"), reLogin, null, Lang.getValue("10002"), "Cancel", 0, 0);
		}
	}
}
