/*
 * Wraps one TCP socket to a game server, writes outgoing messages behind a 16-byte header and
 * polls for incoming bytes once per frame instead of on a socket thread. connect starts an
 * asynchronous connect and blocks for up to 8 seconds on its wait handle. When the wait succeeds,
 * it raises an MsgUtil event named after the connection. Each onBagTimer call reads the available
 * bytes into a ByteArrayBuffer, queues the whole packets it splits out in bagArray, and dispatches
 * up to bagMax of them as events named by their type id. Send and receive failures go to
 * errorAlert, which either drops the chat link or tears down timers and listeners and offers a
 * relogin.
 */
using UnityEngine;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Timers;
using Proto;
using Object = System.Object;

namespace AssemblyCSharp {
class Connection : IConnection {
	public string connerctionName;
	public string server;
	public int port;
	private Socket socket = null;
	private ByteArrayBuffer buffer;
	public int bagMax = 30;//每帧处理最大值
	/// <summary>
	/// Whole packets split from the stream, oldest first; ReceiveSorket appends to the end and
	/// onBagTimer takes from the front.
	/// </summary>
	private List<byte[]> bagArray = new List<byte[]>();
	private System.Timers.Timer bagTimer = null;
	/// <summary>
	/// Sequence number written into each outgoing header; connectCallback resets it to 0 and
	/// serialNumber() advances it.
	/// </summary>
	private int _serialNumber = 0;
	//是否中断连接	 
	private bool is_abort = false;

	/// <summary>
	/// A null server or a port of 0 or less leaves that field at its default, so the address can be
	/// supplied later through connect.
	/// </summary>
	public Connection(string server,int port,string name) {
		buffer = new ByteArrayBuffer();
		setServerInfo(server,port);
		connerctionName = name;
	}
	//初始化服务器数据
	private void setServerInfo(string server,int port){
		// Only meaningful values overwrite, so connect(null, 0) reuses the address and port stored
		// earlier.
		if(server != null){
			this.server = server;
		}
		if(port > 0){
			this.port = port;
		}
	}
	/// <summary>
	/// Every path returns false, so callers learn of success only through the event raised by
	/// connectCallback.
	/// </summary>
	public bool connect(string server,int port){
		
		//重新定义服务器地址
		setServerInfo(server,port);
		if(socket == null){
			// close() sets the socket to null, so the first connect after a close builds a new
			// Socket here.
			socket = new Socket(AddressFamily.InterNetwork,SocketType.Stream,ProtocolType.Tcp);		
		}
		socket.SetSocketOption(SocketOptionLevel.Socket,SocketOptionName.ReuseAddress,1);
		if(socket.Connected ){
			return false;
		}
		 
		// The server string must be a literal IP address; Parse sits outside the try blocks, so a
		// malformed string throws to the caller.
		IPAddress ipAddress = IPAddress.Parse( this.server );
		IPEndPoint remoteEP = new IPEndPoint( ipAddress, this.port);
		IAsyncResult actions;
		// On the web player the real connect callback runs when the connect completes, and this
		// method returns without waiting.
		if(UnityEngine.Application.platform == RuntimePlatform.WindowsWebPlayer){
			actions = socket.BeginConnect(remoteEP,new AsyncCallback(connectCallback),socket);
			return false;
		}
		try{
			// The callback passed here is empty; completion is handled by the blocking wait below.
			actions = socket.BeginConnect(remoteEP,new AsyncCallback(connectCallbackLog),socket);
		} catch(ArgumentNullException) {
			errorAlert(Lang.getValue("10001"));
			return false;
		} catch(SocketException e) {
			errorAlert(Lang.getValue("10001"));
			return false;
		} catch(ObjectDisposedException) {
			errorAlert(Lang.getValue("10001"));
			return false;
		} catch(System.Security.SecurityException) {
			errorAlert(Lang.getValue("10001"));
			return false;
		} catch(InvalidOperationException) {
			errorAlert(Lang.getValue("10001"));
			return false;
        }
		bool wait = false;
		try
		{
			//			等待连接 最多8秒
			wait = actions.AsyncWaitHandle.WaitOne( 8000, true );
		}
		catch (SocketException e)
		{
		}

		if(socket == null || (socket != null && !socket.Connected)) {
			errorAlert(Lang.getValue("10001"));
		}
		
		// A timeout closes and drops the socket; otherwise the connected event is raised
		// synchronously on this thread with a null result.
		if(!wait)
		{
			close();
		}
		else
		{
			connectCallback( null );
		}
		return false;
	}

	public void reconnect() {
		// Does nothing after close() (socket is null) or while already connected; otherwise it
		// connects again to the stored server and port.
		if(socket == null || socket.Connected) {
			return;
		}
		IPAddress ipAddress = IPAddress.Parse( server );
		IPEndPoint remoteEP = new IPEndPoint( ipAddress, port);
		IAsyncResult actions = socket.BeginConnect(remoteEP,new AsyncCallback(connectCallback),socket);
	}

	private void connectCallbackLog(IAsyncResult asyncConnect) {
		
	}

	/// <summary>
	/// Starts a session with sequence 0, then raises the event named after this connection with a
	/// null payload; Net listens for "MainConnection".
	/// </summary>
	private void connectCallback(IAsyncResult asyncConnect) {
		is_abort = false;
		_serialNumber = 0;
		MsgUtil.callFunc(connerctionName,null);
	}
	//定时器执行,改为帧执行
	public virtual void onBagTimer() {
		ReceiveSorket();
		for(int i = 0; i < bagMax; i ++) {
			if(bagArray.Count == 0) {
				return;
			}
			byte[] ba  = bagArray[0];
			bagArray.RemoveAt(0);
			handler(ba);
		}
	}

	//消息分析
	protected void handler(byte[] ba) {
		ByteCode bc = decodeSocketByteArray(ba);
		if(bc == null) {
			return;
		}
		//分发消息

		if(DebugConfig.isDebug && DebugConfig.msgFun!=null) DebugConfig.msgFun.Invoke(bc,"receive",System.BitConverter.ToString(ba));
		string get = bc.getTypeId().ToString();
		MsgUtil.callFunc(bc.getTypeId().ToString(),bc);
		showErrorMsg(bc);
	}
	private void showErrorMsg(ByteCode bc){
		int errorCode = bc.getErrorCode();
		// Negative codes not listed in the filter raise an alert; these two codes instead ask for
		// confirmation, with the OK action going to ShowRechargeWindow.
		if(errorCode<0 && !ErrorUtil.filterErrorCode.Contains(errorCode)){
			petUtils.isPlayingSoulEffect = false;
			if(errorCode == -1308
				 || errorCode == -1304)
			{
				MyAlert.cancelEnable = true;
				MyAlert.OK_STR = LanUtil.getValue(101909);
				MyAlert.CANCEL_STR = LanUtil.getValue(101910);
				MyAlert.getInstance().showWindow(LanUtil.getValue(101908) , ShowRechargeWindow);
				
				return;
			}
			OperateAlert.getInstance().show(ErrorUtil.getValue(errorCode));
		}
	}
	
	private void ShowRechargeWindow()
	{
		
		if(MainWinUtil.isOpenCharge){
			AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("PayWindow",0,0,null));
		}else{
			OperateAlert.getInstance().show(LanUtil.getValue(105709));
		}
	}

	
	//解析头部数据
	private ByteCode decodeSocketByteArray(byte[] ba) {
		if(ba == null || ba.Length <= 0) {
			return null;
		}
		ByteCode bc = new ByteCode(ba.Length-8);
		
		byte[] h = new byte[8];
		Array.Copy(ba,0,h,0,8);
		bc.setHead(h);
		if(ba.Length > 8) {
			byte[] body = new byte[ba.Length - 8];
			Array.Copy(ba,8,body,0,ba.Length-8);
			bc.setBody(body);
		}
		return bc;
	}
	
	private void ReceiveSorket() {
		if(UnityEngine.Application.platform != RuntimePlatform.WindowsWebPlayer ){
			if(socket == null) {
				errorAlert(Lang.getValue("10001"));
				return ;
			}
		}
		if(!socket.Connected ){
			errorAlert(Lang.getValue("10003"));
			return ;
		} 
		
		try {
			byte[] receiveBuffer = new byte[4096];
			
			// Reading only when Available > 0 keeps the per-frame call from blocking. Each call
			// takes at most 4096 bytes.
			if(socket.Connected && socket.Available > 0){
				int dataLength = socket.Receive(receiveBuffer,4096,SocketFlags.None);
				// A read of 0 bytes or less closes the socket without an alert.
				if(dataLength <= 0){
					socket.Close ();
					return;
				}
				byte[] receivedBytes = new byte[dataLength];
				Array.Copy(receiveBuffer,0,receivedBytes,0,dataLength);
				buffer.pushByteArray(receivedBytes);
				List<byte[]> barray = buffer.split();
				// A null from split means there is nothing to queue yet.
				if(barray == null){
					return ;
				}
				bagArray.AddRange(barray);
			}
			
		} catch (SocketException) {
			errorAlert(Lang.getValue("10001"));
        } catch(ArgumentNullException) {
        	errorAlert(Lang.getValue("10001"));
		} catch(ObjectDisposedException) {
			errorAlert(Lang.getValue("10001"));
		} catch(System.Security.SecurityException) {
			errorAlert(Lang.getValue("10001"));
        } 
	}
	//发送数据
	public void sendMsg<T>(T msg) {
		// Any call made before connecting or after a close only raises the alert.
		if(socket == null || !socket.Connected) {
			errorAlert(Lang.getValue("10001"));
			return;
		}
		// The sequence number is used up even if the send then fails. If framing fails and returns
		// null, Send throws ArgumentNullException, which is caught below.
		byte[] bs = toSocketByteArrayMsg(msg,serialNumber());
		if(DebugConfig.isDebug && DebugConfig.msgFun!=null) DebugConfig.msgFun.Invoke(msg,"send",System.BitConverter.ToString(bs));
		try {
			socket.Send(bs, 0, bs.Length, SocketFlags.None);
		} catch(SocketException) {
			errorAlert(Lang.getValue("10003"));
		} catch(ArgumentNullException) {
			errorAlert(Lang.getValue("10003"));
		} catch(ArgumentOutOfRangeException ) {
			errorAlert(Lang.getValue("10003")); 
		} catch(ObjectDisposedException) {
			errorAlert(Lang.getValue("10003"));
		}
	}
	
	/// <summary>
	/// A connection named "chatConnection" only asks ChatProxy to disconnect. Any other name gets a
	/// dialog whose confirm runs reLogin, and it is closed at once with its timers and all MsgUtil
	/// listeners removed.
	/// </summary>
	private void errorAlert(string msg){
		if(connerctionName=="chatConnection"){
			if(ChatProxy.instances!=null) ChatProxy.instances.disconnect();	
		}else{
			TipDialog.Show(msg,reLogin,null,Lang.getValue("10002"),"Cancel");
			close();
			FrameTimerManager.getInstance ("default").dispose ();
			FrameTimerManager.getTimer ("default").dispose ();
			FrameTimerManager.getTimer ("audioManager").dispose();
			MsgUtil.removeAllEventListener();
		}
		
	}
	
	/// <summary>
	/// Full teardown of timers, time manager, listeners and the game world before returning to the
	/// login scene.
	/// </summary>
	private void reLogin(){
		FrameTimerManager.getInstance ("default").dispose ();
		FrameTimerManager.getTimer ("default").dispose ();
		FrameTimerManager.getTimer ("audioManager").dispose();
		FrameTimerManager.clear();
		TimeManager.dispose ();
		MsgUtil.removeAllEventListener();
		if(GlobalVar.gameWorld!=null){
			GlobalVar.gameWorld.destroy();
		}
		Application.LoadLevel("GameLogin");
	}

	/// <summary>
	/// Header is four ints in the machine's byte order: length (body + 12, the bytes after the
	/// length field), sequence, type id, and 0. A 20-byte protobuf body gives length 32 in a
	/// 36-byte array, and a BaseCmd with no body gives length 12 in 16 bytes.
	/// </summary>
	protected byte[] toSocketByteArrayMsg<T>(T msg,int seq) {
		if(msg is BaseCmd){
			byte[] byte_msg = BitConverter.GetBytes(12); // 包长
			byte[] seqBytes = BitConverter.GetBytes(seq);
			
			byte[] bytes = new byte[16];
			Array.Copy(byte_msg, 0, bytes, 0, 4);
			Array.Copy(seqBytes, 0, bytes, 4, 4);
			
			int type_id = (msg as ICmd).getTypeId();
			
			byte[] b = BitConverter.GetBytes(type_id);
			Array.Copy(b, 0, bytes, 8, 4);
			
			b = BitConverter.GetBytes(0);
			Array.Copy(b, 0, bytes, 12, 4);
			
			return bytes;
		}else{
			try{
				byte[] protobytes = ProtobufNet.Serialize((msg as ProtoMessage));
				while(protobytes == null){
					protobytes = ProtobufNet.Serialize((msg as ProtoMessage));
				}
				
				byte[] byte_msg = BitConverter.GetBytes( protobytes.Length + 12); // 包长
				byte[] seqBytes = BitConverter.GetBytes(seq);
				
				byte[] bytes = new byte[16 + protobytes.Length ];
				Array.Copy(byte_msg, 0, bytes, 0, 4);
				Array.Copy(seqBytes, 0, bytes, 4, 4);
				
				
				// The type id is read by parsing whatever msg.ToString() returns after its first
				// 11 characters as a decimal int; any parse failure lands in the catch below.
				int type_id = int.Parse(msg.ToString().Substring(11, msg.ToString().Length - 11));
				
				byte[] b = BitConverter.GetBytes(type_id);
				Array.Copy(b, 0, bytes, 8, 4);
				
				b = BitConverter.GetBytes(0);
				Array.Copy(b, 0, bytes, 12, 4);
				
				Array.Copy(protobytes, 0, bytes, 16, protobytes.Length);
				
				
				return bytes;
			} catch(Exception e){
				errorAlert(Lang.getValue("10003"));
			}
			
			return null;
		}
	}
	
	private void sendCallback(IAsyncResult asyncSend) {
	}
	
	//消息响应包数
	protected int serialNumber() {
		// Post-increment: the first message after a connect carries 0, the next 1.
		return _serialNumber++;
	}
	
	public bool isConnect() {
		return (socket != null && socket.Connected);
	}
	
	/// <summary>
	/// The socket is always set to null at the end, so isConnect() reports false and the next
	/// connect builds a fresh socket.
	/// </summary>
	public virtual void close () {
		//清理缓存
		buffer.clear();

		if(socket != null && socket.Connected){
			//关闭socket之前关闭接字
			socket.Shutdown(SocketShutdown.Both);
			if(socket.Connected) {
				socket.Close();
			}
		}
		socket = null;
	}
}
}
