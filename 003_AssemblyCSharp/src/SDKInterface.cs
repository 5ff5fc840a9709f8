/*
 * Bridges the game to a native Android layer. Every request to the SDK ends in CallSDKInterface,
 * which calls a named Java method on Unity's current activity. Native callbacks arrive as strings
 * on public instance methods such as OnMessage, OnMove, OnPress and the Check methods. Create must
 * run first: it builds the single persistent object, calls the native Init and reads the
 * space-separated sdkConfig resource. Pay turns a gold amount into money and builds a per-platform
 * argument string. It either hands that string straight to the native Pay or first fetches an
 * order ID over HTTP. Static flags and a server.data file in persistent storage carry state
 * between calls.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using AssemblyCSharp;
using MiniJSON;
using System.IO;

/**集成SDK接口调用 */
public class SDKInterface : MonoBehaviour
{
	/// <summary>
	/// Gold per unit of money: Pay divides goldNum by this, so 1000 gold becomes 100 and, by
	/// integer division, 15 gold becomes 1.
	/// </summary>
	private const int EXCHANGE_RATE = 10; //充值折扣
	/// <summary>
	/// Set only by Create, so Instance returns null until Create has run.
	/// </summary>
	private static SDKInterface instance;

	/// <summary>
	/// When true, the next UpdatePlayerInfo also sends CreateRole, which resets this to false.
	/// </summary>
	public static bool IsCreateRole = false;//创角标识
	/// <summary>
	/// This flag and the next two are set by the matching Check methods, and only the exact string
	/// "true" sets them to true.
	/// </summary>
	public static bool IsYYBLogin = false;//应用宝登录标识  是否自动登录QQ
	public static bool IsNeedLoginOut = false;//是否需要显示退出游戏提示
	public static bool IsNeedShowCenter = false;//打开用户中心即可登录
	/// <summary>
	/// Taken from the sixth space-separated sdkConfig token; Create forces it to false when the
	/// config resource is missing.
	/// </summary>
	public static bool IsDontNeedEffect = true;//是否需要加载特效和声音 在sdkConfig配置 
	/// <summary>
	/// Taken from the fifth space-separated sdkConfig token; it stays null if the config has five
	/// or fewer tokens.
	/// </summary>
	public static string sdkConfigVersion;//通过sdkConfig文件改变VERSION版本号
	/// <summary>
	/// Captured when the static fields initialize and sent as the ninth field of UpdatePlayerInfo's
	/// role string.
	/// </summary>
	public static string CreateRoleTime = TimeTransform.GetUnix();//首次创角时间

	/// <summary>
	/// Holds the last URL sent by SendMsgToPhp.
	/// </summary>
	private static string yybUrl;

	/// <summary>
	/// The static constructor fills this with market IDs, and IsAppStoreRate tests
	/// ServerConfig.market against it.
	/// </summary>
	private static List<int> appStorePayRate;

	public static bool IsAppStoreRate//判断是否走苹果支付
	{ get { if (appStorePayRate.Contains(ServerConfig.market))return true; return false; } }

	/**入口 开始 */
	public static SDKInterface Instance
	{
		get { return instance; }
	}

	/// <summary>
	/// Only the first call does anything. The GameObject survives scene loads, and the native Init
	/// runs before the config is read.
	/// </summary>
	public static void Create()
	{
		if (instance == null)
		{
			GameObject go = new GameObject("SDKInterface");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<SDKInterface>();
			Init();

			TextAsset configFile = Resources.Load<TextAsset>("loading/sdkConfig");
			if (configFile == null || configFile.text == null)
			{
				Print("未读取到sdkConfig配置文件");
				IsDontNeedEffect = false;
			}
			else
			{
				// For example, with tokens "a b c d 1.2 true", sdkConfigVersion becomes "1.2" and
				// IsDontNeedEffect becomes true. A sixth token other than true or false makes
				// bool.Parse throw.
				string[] config = configFile.text.Split(new char[] { ' ' });
				if (config.Length > 4)
					sdkConfigVersion = config[4];
				if (config.Length > 5)
					IsDontNeedEffect = bool.Parse(config[5]);
				Print("IsDontNeedEffect=" + IsDontNeedEffect);
			}
		}
	}


	/**
	 * goldNum 显示元宝数量
	 * waresid 计费点(部分平台用到由运营配置)
	 */

	//openType ：
	//signcode | market_id
	//玩家id | 玩家昵称 | 玩家等级 | 服务器id | 服务器名 | 玩家蓝钻等级 | 玩家vip等级 | 所属帮派 | 创建角色时间 | userid（账号于中央服务器的标识）
	/**调用支付窗口 */
	public void Pay(int goldNum, int waresid = 0)
	{
		// Integer division drops the remainder. The result is stored in the money field and reused
		// by every platform branch below.
		money = goldNum / EXCHANGE_RATE;
		RoleData data = RolePlayer.getInstance().roleData;
		// Sign and market joined by '|' form the common tail of most argument strings below.
		string param = ServerConfig.sign + "|" + ServerConfig.market;
		//支付回调地址
		string payBack = "http://" + ServerConfig.center_server + "/hhsy/api/pay_callback.php?r=";

		string productName = LanUtil.getValue("100211");
		string factionName = RolePlayer.getInstance().roleData.factionVo.name;
		if (string.IsNullOrEmpty(factionName)) factionName = LanUtil.getValue("105310");
		string serverName = ServerConfig.serverName;
		// Only the first two space-separated parts survive, so "S1 East Zone" becomes "S1-East"
		// and the name stays one token in the space-separated arguments.
		if (serverName.Split(' ').Length > 1)
		{
			serverName = ServerConfig.serverName.Split(' ')[0] + "-" + ServerConfig.serverName.Split(' ')[1];
		}

		string pay_param;
		// Each case builds one string in its own field order, and a platform with no case sends
		// nothing. Cases that call GetOrderId hold back the native Pay until the HTTP order
		// request returns.
		switch (SDKPlatform.CUR_PLATFORM)
		{
			case SDKPlatformType.yijie:
				payBack += "1sdk";
				Pay(string.Format("{0} {1} {2} {3}", money, productName, ServerConfig.sign, payBack));
				break;
			case SDKPlatformType.uc:
				Pay(money + " " + data.roleId + " " + data.nickname + " " + data.lvl + " " + param);
				Print("UC支付参数=" + money + " " + data.roleId + " " + data.nickname + " " + data.lvl + " " + param);
				break;
			case SDKPlatformType.huawei:
				Pay(money + " 元宝 可购买游戏中道具 " + data.roleId + "|" + param);
				Print("华为支付参数=" + money + " 元宝 可购买游戏中道具 " + data.roleId + "|" + param);
				break;
			case SDKPlatformType.Vivo:
				// ServerConfig.userID must contain '_', or Split('_')[1] throws.
				payBack += string.Format("vivo&type=PUSH&money={0}&ext={1}", money, param + "|" + ServerConfig.userID.Split('_')[1]);
				GetOrderId("元宝 可购买游戏中道具 " + money + " " + data.vipType + " " + data.lvl + " " + factionName + " " + data.roleId + " " + data.nickname + " " + serverName, payBack);
				break;
			case SDKPlatformType.baidu:
				Pay(productName + " " + money + " " + param);
				break;
			case SDKPlatformType.ljapp:
				// The amount is scaled by 100 here, so 1000 gold (100 money) is sent as 10000.
				Pay((money * 100) + " 元宝 " + goldNum + " " + param);
				break;
			case SDKPlatformType.syg:
				Pay(money + " " + param);
				break;
			case SDKPlatformType.TanWan:
				// DateTime.Now.Ticks makes the extension differ on each call.
				Pay((money * 100) + " " + param + "|" + DateTime.Now.Ticks + " " + ServerConfig.serverId);
				break;
			case SDKPlatformType.LeWan:
				Pay(data.nickname + " " + ServerConfig.serverId + " " + param + "|" + data.roleId + " " + money + " " + goldNum + " 207000010");
				// Saves the current server sign to server.data, where SendMsgToPhp later reads it.
				writeServerSignToLog();
				break;
			case SDKPlatformType.mi:
				Pay(money + " " + data.moneyData.gold + " " + data.vipType + " " + data.lvl + " " + factionName + " " + data.nickname + " " + data.roleId + " " + ServerConfig.serverId + " " + param);
				Print("小米支付参数=" + money + " " + data.moneyData.gold + " " + data.vipType + " " + data.lvl + " " + factionName + " " + data.nickname + " " + data.roleId + " " + ServerConfig.serverId + " " + param);
				break;
			case SDKPlatformType.qihoo:
				Pay(money + " " + EXCHANGE_RATE + " " + productName + " 207000010 灵域戮仙 " + data.nickname + " " + data.roleId + " " + param);
				Print("360支付参数=" + money + " " + EXCHANGE_RATE + " " + productName + " 207000010 灵域戮仙 " + data.nickname + " " + data.roleId + " " + param);
				break;
			case SDKPlatformType.YSDK:
				Pay(goldNum + " 207000010 " + param + "|" + DateTime.Now.Ticks + " " + money);
				writeServerSignToLog();
				break;
			case SDKPlatformType.OPPO:
				Pay(param + " " + money + " " + goldNum + "元宝 元宝");
				break;
			case SDKPlatformType.mumayi:
				Pay(ServerConfig.serverId + " " + data.nickname + " " + data.lvl + " 元宝 " + money + " " + param);
				break;
			case SDKPlatformType.WeiUU:
				// Product name and description are URL-encoded because they go into the query
				// string. The same fields go to GetOrderId as the string the order ID is later
				// appended to.
				payBack += string.Format("wyhui&getOrderId=1&userID={0}&productID={1}&productName={2}&productDesc={3}&money={4}&extension={5}", openId, "207000010", DataUtils.UrlEncode(productName), DataUtils.UrlEncode(goldNum + productName), money, param + "|" + DateTime.Now.Ticks);
				GetOrderId("207000010 " + productName + " " + goldNum + productName + " " + money + " " + param + "|" + DateTime.Now.Ticks, payBack);
				break;
			case SDKPlatformType.youai:
				Pay(money + " " + ServerConfig.serverId + " " + serverName + " " + data.roleId + " " + data.nickname + " " + data.lvl + " 207000010 " + productName + " 游戏货币,充值获得 " + EXCHANGE_RATE + " " + param);
				break;
			case SDKPlatformType.lying://乐影  
				// waresid is 0 when the caller gives none.
				Pay(param + "|" + openId + "|" + DateTime.Now.Ticks + " " + money + " " + waresid);
				break;
			case SDKPlatformType.kuaifa:
				Pay(money + " " + param);
				break;
			case SDKPlatformType.ymfx:
				Pay((money * 100) + " " + param + " " + goldNum);
				break;
			case SDKPlatformType.YY:
				Pay(ServerConfig.serverId + " 207000010 " + goldNum + " 0.1 元宝 " + data.roleId + " " + data.nickname + " " + param);
				break;
			case SDKPlatformType.dkm://动卡
				Pay(goldNum + " " + money + " " + param + "|" + ServerConfig.userID);
				break;
			case SDKPlatformType.yinhu:
				Pay(param + " " + money + " " + goldNum);
				break;
			case SDKPlatformType.quick:
				Pay(goldNum + " " + money + " " + param + " " + EXCHANGE_RATE);
				break;
			case SDKPlatformType.east2d:
				Pay(money + " " + ServerConfig.sign + "_" + ServerConfig.market + "_" + DateTime.Now.Ticks);
				break;
		}
	}

	/**init */
	private static void Init()
	{
		CallSDKInterface("Init");
	}

	/**login */
	public static void Login(string platform = null)
	{
		// A null platform calls the native Login with no argument.
		CallSDKInterface("Login", platform);
	}

	/**login out */
	public static void LoginOut()
	{
		CallSDKInterface("LoginOut");
	}

	/**show center */
	public static void ShowCenter()
	{
		CallSDKInterface("ShowCenter");
	}

	/**exit */
	public static void Exit()
	{
		// The popup is shown only when no exit popup is open, next-day gifts remain and the loaded
		// scene is "test". Exit called again while the popup is showing goes straight to the
		// native Exit.
		if (ExitTipsPopup.instance == null && LoginGiftDataCenter.HasNextDayGifts() && Application.loadedLevelName == "test")//如果有下一天的奖励 提示再来看看  
			ExitTipsPopup.getInstance().show();
		else
			CallSDKInterface("Exit");
	}

	/**退游戏 */
	int count = 0;
	/// <summary>
	/// count debounces exit: after a press it climbs each fixed step and resets once it passes 10,
	/// so the next 10 fixed steps ignore Escape and Home.
	/// </summary>
	void FixedUpdate()
	{
		if (count > 0)
		{
			if ((++count) > 10) count = 0;
		}
		else if (Input.GetKeyDown(KeyCode.Escape) || (Input.GetKeyDown(KeyCode.Home) && count == 0))
		{
			count++;
			Exit();
		}
	}

	/**sdk消息转发 收到sdk回调或推送消息 */
	public string message = "";
	public void OnMessage(string msg)
	{
		// Empty messages are dropped before parsing; all others go to SDKMessageHandle, whose
		// boolean result is ignored.
		if (string.IsNullOrEmpty(msg)) return;

		SDKMessageHandle.HandleMessage(msg);
		Print(msg);
	}

	/**显示系统小弹窗 */
	public static void PopupDialog(string title, string content)
	{
		// Title and content travel as one string joined by a space.
		CallSDKInterface("PopupDialog", title + " " + content);
	}

	/**是否屏蔽推送 */
	public static void ShieldPush(bool isShield)
	{
		// Sent as "True" or "False", the form bool.ToString gives.
		CallSDKInterface("ShieldPush", isShield.ToString());
	}

	private static void Pay(string param)
	{
		// This static overload takes the finished argument string that the instance Pay builds.
		CallSDKInterface("Pay", param);
	}
	public static void Print(string msg)
	{
	} 

	/**剪贴板 */
	public static void copyToClipboard(string text)
	{
		CallSDKInterface("setClipboard", text);
	}

	/// <summary>
	/// Wraps UnityPlayer and its currentActivity in using blocks so the Java references are
	/// released after the call. It calls methodName with no argument when param is null, otherwise
	/// with param as the single argument.
	/// </summary>
	private static void CallSDKInterface(string methodName, object param = null)//
	{
		using (AndroidJavaClass currentPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject currentActivity = currentPlayer.GetStatic<AndroidJavaObject>("currentActivity"))//UnityPlayer.currentActivity
		{
			if (param == null)
				currentActivity.Call(methodName);
			else
				currentActivity.Call(methodName, param);
		}
	}

	//获取支付订单号
	private void GetOrderId(string str, string url)
	{
		RoleData data = RolePlayer.getInstance().roleData;
		// Appends role and server fields to the caller's URL, with the names URL-encoded.
		url += string.Format("&roleID={0}&roleName={1}&serverID={2}&serverName={3}", data.roleId, DataUtils.UrlEncode(data.nickname), ServerConfig.serverId, DataUtils.UrlEncode(ServerConfig.serverName));

		// str rides along as customParam and comes back in loadServerComplete.
		LoadManager.getInstance().LoadJson(url, loadServerComplete, str, loadServerError);
	}

	//订单返回
	private void loadServerComplete(LoadParam param)
	{
		string json = "";
		// The response is parsed as a JSON object; a body that is not an object leaves dict null.
		Dictionary<string, object> dict = Json.Deserialize(param.text) as Dictionary<string, object>;

		switch (SDKPlatform.CUR_PLATFORM)
		{
			case SDKPlatformType.Vivo:
				Print(param.text);
				string orderNumber = JsonUtil.getString(dict, "orderNumber");
				string accessKey = JsonUtil.getString(dict, "accessKey");
				string info = param.customParam as string;

				// The native Pay receives the order number, the access key and then the original
				// argument string, separated by spaces.
				json = orderNumber + " " + accessKey + " " + info;
				break;
			case SDKPlatformType.WeiUU:
				string state = JsonUtil.getString(dict, "state");
				Print("state=" + state);
				// Only state "1" goes on to payment; any other state returns without calling the
				// native side.
				if (state == "1")
				{
					string data = JsonUtil.getString(dict, "data.orderID");
					// The server's order ID is appended after the original argument string.
					json = param.customParam + " " + data;
				}
				else return;
				break;

		}
		Print(json);
		CallSDKInterface("Pay", json);
	}

	//订单失败
	private void loadServerError(LoadRequest error)
	{
		Print("请求订单错误--" + error.requestURl);
	}

	//获取当前使用的支付方式
	private void GetPayType(string url, string info)
	{
		// info comes back as customParam and is sent after the status in GetPayTypeComplete.
		LoadManager.getInstance().LoadJson(url, GetPayTypeComplete, info, GetPayTypeError);
	}

	//订单返回
	private void GetPayTypeComplete(LoadParam param)
	{
		Dictionary<string, object> dict = Json.Deserialize(param.text) as Dictionary<string, object>;
		string status = JsonUtil.getString(dict, "status");

		// The status from the response goes first, so status "2" with info "x y" becomes "2 x y".
		Pay(status + " " + param.customParam);
	}

	//买单失败
	private void GetPayTypeError(LoadRequest request)
	{

	}

	/// <summary>
	/// Set by Pay and read by its branches; it keeps the value from the last Pay call.
	/// </summary>
	int money;//充值显示金额

	#region 新游SDK
	/**混合事件 */
	public void OnMove(string direction)
	{
		if (MoveUtil.canMove())
		{
			// direction must be "x y" with two floats, so "0.5 -1" sets x to 0.5 and y to -1.
			// Fewer parts or bad numbers throw, and nothing changes while MoveUtil.canMove() is
			// false.
			string[] values = direction.Split(' ');
			Joystick.position.x = float.Parse(values[0]);
			Joystick.position.y = float.Parse(values[1]);
		}
	}

	/**混合事件 */
	public void OnPress(string attackType)
	{
		Print("新游按键事件:" + attackType);
		// Below 5, only code 0 acts, by clicking the open NPC talk popup. Code 5 toggles the
		// experience panel and the bottom bar, but only while MainPanel.isShowIconState is set.
		// Code 6 sends change_monster, 7 does nothing and 8 clicks the task cell. A non-numeric
		// code makes int.Parse throw.
		int type = int.Parse(attackType);
		if (type < 5)
		{
			if (type == 0 && NpcTalkPopup.instance != null)
			{
				if (NpcTalkPopup.instance != null)
				{
					NpcTalkPopup.instance.Click(null);
				}
			}
		}
		else
		{
			switch (type)
			{
				case 5:
					if (MainPanel.isShowIconState)
					{
						if (ExpPanel.isShow)
						{
							AppFacade.getInstance().SendNotification("hideExpPanel");
							AppFacade.getInstance().SendNotification("hideOrShowBottom", true);
						}
						else
						{
							AppFacade.getInstance().SendNotification("showExpPanel", 10);
							AppFacade.getInstance().SendNotification("hideOrShowBottom", false);
						}
					}
					break;
				case 6://换怪
					AppFacade.getInstance().SendNotification("change_monster");
					break;
				case 7:
					break;

				case 8://打开任务界面
					if (TaskCell.Instance != null) TaskCell.Instance.onClick(null);
					break;
			}
		}
	}
	#endregion

	#region SDK数据传递
	/**QQ平台登录*/
	public static void ServerLogin()
	{
		int serverId = ServerConfig.serverId;
		int platformType = (int)SDKPlatform.CUR_PLATFORM;
	}

	/**创角请求 */
	public static void CreateRole(string roleInfo)
	{
		// Clearing IsCreateRole here means UpdatePlayerInfo sends the creation event once each
		// time the flag is set.
		CallSDKInterface("CreateRole", roleInfo);
		IsCreateRole = false;
	}
	/**
	 * 更新玩家信息
	 */
	public static void UpdatePlayerInfo()
	{
		RoleData role = PlayerData.getInstance().data;
		string roleInfo = null;
		string roleName = role.nickname;
		string factionName = role.factionVo.name;
		// A nickname equal to localized text "19" is replaced by localized text "105310", the same
		// fallback used for an empty faction name.
		if (roleName.Equals(LanUtil.getValue("19")))
			roleName = LanUtil.getValue("105310");//显示未创建 
		if (string.IsNullOrEmpty(factionName)) factionName = LanUtil.getValue("105310");
		string serverName = ServerConfig.serverName;
		if (serverName.Split(' ').Length>1)
		{
			serverName = serverName.Split(' ')[0]+"-"+serverName.Split(' ')[1];
		}	
		int level = role.lvl;
		// Scene 60100 reports level 1 whatever the stored level is.
		if (role.sceneId == 60100) level = 1;
		int vipType = 0;
		// A positive vipType is sent as vipType % 100 + 1, so 203 becomes 4; 0 stays 0.
		if (role.vipType > 0)
		{
			vipType = (role.vipType % 100) + 1;
		}

		// Ten space-separated fields in a fixed order. serverName had its first space replaced
		// above so it stays one token.
		roleInfo = string.Format("{0} {1} {2} {3} {4} {5} {6} {7} {8} {9}"
			, role.roleId, roleName, level, ServerConfig.serverId
			, serverName, role.moneyData.gold, vipType, factionName
			, CreateRoleTime, ServerConfig.center_server);
		if (roleInfo != null)
		{
			Print("更新玩家信息-" + roleInfo);
			// When the flag is set, CreateRole is sent before UpdatePlayerInfo.
			if(IsCreateRole)CreateRole(roleInfo);
			CallSDKInterface("UpdatePlayerInfo", roleInfo);
			
		}
	}
	/**更新玩家等级 */
	public static void UpdateLevel(int level)
	{
		// The level is passed as a boxed int through the object parameter.
		CallSDKInterface("UpdateLevel", level);
	}

	//向php发送消息 
	public void SendMsgToPhp(string msg)
	{
		// serverSign reads the sign that writeServerSignToLog saved, falling back to the current
		// sign.
		yybUrl = msg + "&serverFlag=" + serverSign + "&market=" + ServerConfig.market;
		LoadManager.getInstance().LoadJson(yybUrl, SendComplete);
	}




	void SendComplete(LoadParam param)
	{
		Print(param.text);
		// Deletes the saved sign once the request returns, so the next SendMsgToPhp uses
		// ServerConfig.sign unless a later Pay writes the file again.
		RemoveServerLog();
	}


	#endregion


	#region 特殊处理

	/**获取当前游戏渠道 */
	public static void GetChannelID()
	{
		CallSDKInterface("GetChannelID");
	}

	//应用宝登录判断标识
	public void CheckYYBLogin(string check)
	{
		if (check == "true") IsYYBLogin = true;
		else IsYYBLogin = false;
	}

	//是否需要退出游戏提示
	public void CheckLoginOut(string check)
	{
		if (check == "true") IsNeedLoginOut = true;
		else IsNeedLoginOut = false;
	}

	//打开小窗口
	public void CheckShowCenter(string check)
	{
		if (check == "true") IsNeedShowCenter = true;
		else IsNeedShowCenter = false;
	}

	private string serverSign
	{
		get
		{
			// Returns the first line of server.data, or ServerConfig.sign when the file is
			// missing, its first line is empty or reading throws.
			serverLogPath = Application.persistentDataPath + "/server.data";
            if (File.Exists(serverLogPath))
			{
				try
				{
					using (StreamReader sr = new StreamReader(serverLogPath))
					{
						string server = sr.ReadLine();
						if (string.IsNullOrEmpty(server)) return ServerConfig.sign;
						return server;
					}
				}
				catch (Exception)
				{
					return ServerConfig.sign;
				}
			}
			return ServerConfig.sign;
		}
	}


	private static string serverLogPath;
	public static void writeServerSignToLog()
	{
		serverLogPath = Application.persistentDataPath + "/server.data";
		// append is false, so each call replaces the file with the current sign in UTF-8.
		using (StreamWriter sw = new StreamWriter(serverLogPath, false, System.Text.UTF8Encoding.UTF8))
		{
			sw.WriteLine(ServerConfig.sign);
		}
	}

	public static void RemoveServerLog()
	{
		serverLogPath = Application.persistentDataPath + "/server.data";
        if (File.Exists(serverLogPath))
        {
            File.Delete(serverLogPath);
        }
	}
	#endregion

	#region 苹果充值处理
	/// <summary>
	/// Used in two platforms' pay arguments. Nothing in this class assigns it, so it stays empty
	/// unless set from outside.
	/// </summary>
	public static string openId = "";

	/// <summary>
	/// The static constructor fills the market list before any static member is used, so
	/// IsAppStoreRate never sees a null list.
	/// </summary>
	static SDKInterface()
	{
		List<int> sellerIds = new List<int>();
		sellerIds.Add(1520001);
		sellerIds.Add(1520002);
		sellerIds.Add(1520003);
		sellerIds.Add(2440001);
		sellerIds.Add(2900001);
		sellerIds.Add(2900002);
		sellerIds.Add(2960001);
		sellerIds.Add(2980001);
		sellerIds.Add(3000001);
		sellerIds.Add(3020001);
		appStorePayRate = sellerIds;
	}

	/**
	 * 苹果充值渠道进入AppStore更新游戏
	 */
	internal static void TurnToAppStore()
	{

	}
	#endregion


}
