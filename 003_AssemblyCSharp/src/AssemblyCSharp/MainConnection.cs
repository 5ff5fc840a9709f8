/*
 * Main game connection that reuses Connection for its socket, framing and dispatch. It adds a
 * table of scene server addresses keyed by scene id, which Net fills one entry at a time from
 * address replies. The role id, account and session values are stored through setters. SocketVO
 * bundles one server's address, socket and its own message sequence counter.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Collections;
using System.Threading;
using Proto;

namespace AssemblyCSharp {
class MainConnection : Connection,IMainConnection {



	private Dictionary<int,ProtoSceneAddress> scenes;
	//运行主连接列表
	private Dictionary<string,SocketVO> mainDic;
	//上一次添加的对象
	private string lastId;
	//上一次的socket对象
	private Socket lastSocket;
	//上一次添加的连接对象
	private SocketVO lastSocketVO;

	private long _roleId;
	private string _account;
	private string _session;

    //开启写消息线程
    private Thread thread;
    //写入消息队列
    ByteArrayBuffer buffer;
    //消息回复队列
    ArrayList bagArray = new ArrayList();

    public MainConnection(string server,int port,string conName) : base(server,port,conName) {
		scenes = new Dictionary<int, ProtoSceneAddress>();
		mainDic = new Dictionary<string, SocketVO>();
		buffer = new ByteArrayBuffer();
	}
	
	public void addScene(ProtoSceneAddress vo){
		// A later address for the same scene id replaces the earlier one.
		scenes[vo.scene_id] = vo;
	}
	
	//连接主服务器
	public bool mainConnect(string server,int port){
		return true;
	}
	//检查连接是否已连接
	public bool checkMainConnect(int id){
		return false;
	}
	
	//socket中断后重连主连接服务器
	public void mainReConnect(){

	}

	protected void mainSend(object msg ,Socket socket){

	}
	//切换场景连接场景服服务器
	public bool changeConnect(int sceneId){
		return true;
	}
	
	//是否连接中
	public bool isMainConnect(){
		return false;
	}
	
	//获取场景数据
	public ProtoSceneAddress getSceneVO(int sceneId){
		// An unknown scene id throws KeyNotFoundException from the dictionary.
		return scenes[sceneId];
	}


	//用于 重新连接验证
	public void setRoleId(long id){
		this._roleId = id;
	}
	public void setAccount(string str){
		this._account = str;
	}
	public void setSession(string str){
		this._session = str;
	}

}

class SocketVO
{	
    //是否初始化
    public bool init;
	public string server;
	public int port;
    //socket连接
	public Socket socket;
    //用于维护消息序列 连到场景时，从0开始递增
    public uint serialNumber
    {
        get
        {
            return _serialNumber++;
        }
    }

    private uint _serialNumber = 0;
    //关闭连接
    public void close()
    {
        socket.Close();
        _serialNumber = 0;
    }
}
}
