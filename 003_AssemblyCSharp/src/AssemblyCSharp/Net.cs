/*
 * Creates the main connection and drives login through MsgUtil events. When the main connection
 * raises its connected event, onMainConnected sends a Proto10600101 built from ServerConfig and
 * SDKInfo. The 50600101 reply fills the scene address table, and 80400101 stores the selected
 * role's raw body. A 50999999 message either resyncs the server tick or, with a negative code,
 * tears down and offers a relogin. As IConnectionManager it hands out the main connection or new
 * unconnected Connection objects.
 */
using UnityEngine;
using System;
using Object=System.Object;
using Proto;
using System.Net;
using System.Net.Sockets;

namespace AssemblyCSharp {
class Net : IConnectionManager {
	public IMainConnection _mainConnection;
	
	bool _isAddress = false;
	byte[] _selectedRole;
	public Net() {
		createMainConnection();
	}

	//创建主连接
	private void createMainConnection(){
		// Event names match Connection's dispatch: its own name on connect, and the decimal type
		// id of each received packet.
		MsgUtil.addEventListener("MainConnection",onMainConnected);
		MsgUtil.addEventListener("50600101",onAddress);
		MsgUtil.addEventListener("80400101",onRoleEnterScene);
		MsgUtil.addEventListener("50999999",onConnectClose);

		_mainConnection = new MainConnection(null,0,"MainConnection");
	}

	//清理消息监听
	public void removeListener(){
		// Only these two listeners are removed; the address and role-enter listeners stay
		// registered.
		MsgUtil.removeEventListener("MainConnection");
		MsgUtil.removeEventListener("50999999");
	}

	//主连接成功返回初始化
	private void onMainConnected(System.Object obj){
		Proto10600101 msg = new Proto10600101();
		msg.account = ServerConfig.userID;
		msg.session = ServerConfig.flag;
		msg.tick = ServerConfig.time;
		msg.platform = ServerConfig.paltform;
		//渠道
		msg.agent = ServerConfig.channel;
		//网络类型
		msg.net_type = SDKInfo.NetState;
		//操作系统类型
		msg.sys_version = SDKInfo.SystemVersion;
		//手机型号
		msg.sys_model = SDKInfo.PhoneModel;
		//手机码
		msg.mac = SDKInfo.MACAddress;
		//serverId character_id
		msg.c_sid = ServerConfig.sId;
		
		msg.server_flag = ServerConfig.sign;

        msg.market = ServerConfig.market;


        //发送初始化配置
		_mainConnection.sendMsg<Proto10600101>(msg);
	}

	//分配场景 先解析 然后 添加场景地址到主连接
	private void onAddress(Object bc){
		// Error code 0 means success; any other code is passed on through "connectError".
		if(((ByteCode)bc).getErrorCode () == 0){
			_isAddress = true;
			Proto50600101 msg = MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto50600101)) as Proto50600101;
			//角色
			long roleId = msg.role_id;
			//场景迭代事例
            int len = msg.scene_addrs.Count ;
			//根据配置创建连接
			for (int i = 0; i < len; i++) {
				//不修改配置
				ProtoSceneAddress vo = new ProtoSceneAddress ();
				string domain = msg.scene_addrs [i].domain;
				// A non-empty domain is resolved synchronously and its first address used, because
				// Connection parses the address with IPAddress.Parse and needs a literal IP. A
				// failed or empty lookup falls back to the literal address from the reply.
				if(domain != ""){
					IPAddress[] hostAddresses;
					try{
						hostAddresses = Dns.GetHostAddresses(domain);
					}catch(SocketException){
						hostAddresses = null;
					}
					if (hostAddresses == null || hostAddresses.Length == 0) {
						vo.address = msg.scene_addrs [i].address;
					} else {
						vo.address = hostAddresses [0].ToString();
					}


				}else{
					vo.address = msg.scene_addrs [i].address;
				}
				vo.scene_id = msg.scene_addrs [i].scene_id;
				vo.port = msg.scene_addrs [i].port;
				//场景列表
				_mainConnection.addScene (vo);
			}
			// A role id of 0 means the account has no role yet.
			if(msg.role_id == 0)
			{
				MsgUtil.callFunc("needToCreateRole",null);
			}
			
		}else {
			MsgUtil.callFunc("connectError",((ByteCode)bc).getErrorCode ());
		}
	}

	private void onLogin(Object bc){
		MsgUtil.callFunc("gatewayAdderssSuccess",null);
	}

	private void onRoleEnterScene(Object bc){
		// The body is stored undecoded; from here on isSelectRole() returns true.
		_selectedRole = ((ByteCode)bc).getBody();
		
		MsgUtil.callFunc("userInfoComplete",null);
	}
	public byte[] getSelectedRole(){
		return _selectedRole;
	}
	
	//共通的连接断开情报
	private void onConnectClose(Object e)
	{
		int errorCode = ((ByteCode)e).getErrorCode();
		
		// A non-negative code is treated as a server tick and is applied only once the game world
		// is initialized; otherwise the message is ignored.
		if(errorCode >= 0)
		{

			if(GlobalVar.gameWorld !=null && GlobalVar.gameWorld.isInitialize){
				Proto50999999 msg = MsgUtil.unSerialize(((ByteCode)e).getBody(),typeof(Proto50999999)) as Proto50999999;

				GlobalVar.gameWorld.testChangeTime(errorCode,msg.msec);
				GlobalVar.server_tick = errorCode;
				GlobalVar.cur_tick = errorCode;
				TimeUtil.refreshServerTime();
			}
			return;
		}
		
		// Negative codes close the connection and remove listeners first, so no further packets
		// are dispatched while the dialog is open.
		beforeReLogin();
		TipDialog.Show(Lang.getValue("10003")+ errorCode,reLogin,null,Lang.getValue("10002"),"Cancel");
	}
	
	private void beforeReLogin()
	{
		//连接中断
		_mainConnection.close ();
		FrameTimerManager.getInstance ("default").dispose ();
		FrameTimerManager.getTimer ("default").dispose ();
		FrameTimerManager.getTimer ("audioManager").dispose ();
		MsgUtil.removeAllEventListener();
	}
	
	private void reLogin()
	{
		FrameTimerManager.getInstance ("default").dispose ();
		FrameTimerManager.getTimer ("default").dispose ();
		FrameTimerManager.getTimer ("audioManager").dispose ();
		FrameTimerManager.clear();
		TimeManager.dispose ();
		MsgUtil.removeAllEventListener();
		if(GlobalVar.gameWorld!=null){
			GlobalVar.gameWorld.destroy();
		}
		Application.LoadLevel("GameLogin");
	}
	
	public IConnection getConnection()
	{
		// Each call returns a new, unconnected Connection with an empty name, which puts its
		// errorAlert on the non-chat path; ConnectionManager caches the result per id.
		return new Connection(null,0,"");
	}
	
	public IConnection getMainConnection()
	{
		return _mainConnection;
	}

	public void connect(string server, int port)
	{
		// The result of connect is discarded; it is always false.
		_mainConnection.connect(server, port);
	}

	public bool isAddress()
	{
		return _isAddress;
	}
	public bool isSelectRole()
	{
		return _selectedRole != null;
	}
}
}
