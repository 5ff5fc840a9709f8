/*
 * Runs the server-selection screen. Start scales and loads the background, whose load callback
 * InitUI builds the panels, and the server container's completion callback initUI creates
 * lstServer and calls loadServerList. The downloaded JSON reaches SetServerListData, which groups
 * servers by zone into zoneDic, builds zone buttons and server cells and picks a server into the
 * static selectCell. onSelect rebuilds the cells for another zone, and onStart checks the chosen
 * server and connects through the parent's ServerProxy; lstServer stays null until initUI runs,
 * which holds back loading and parsing.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using MiniJSON;
using System.Net;
using AssemblyCSharp;
public class ServerList  : MonoBehaviour
{
	const string KEY_ZONE = "zone";
	const string KEY_SERVER = "server";

	public GameObject loginPanel;
	public GameObject rolePanel;
	public GameObject tipLbl;
	public UISprite btnStart;
	public UISprite btnBack;
	UISprite bg6;
	
	/// <summary>
	/// Zone id to its server objects; key 0 collects servers whose entry has a role_name and is
	/// shown as the first zone button.
	/// </summary>
	Dictionary<int, ArrayList> zoneDic = new Dictionary<int, ArrayList>();
	/// <summary>
	/// Zone buttons in display order, matching zList, so onSelect can restyle all of them.
	/// </summary>
	List<UISprite> zoneBg = new List<UISprite>();
	UIAtlas atlas;
	TileList lstServer;
	GameObject buttonGameobject;
	GameObject buttonEffect;
	GameObject serverPanel;
	UILabel lblServerName;
	/// <summary>
	/// The chosen server; its data is null until a list has been parsed, which onStart checks.
	/// </summary>
	public static ServerLIstCell selectCell;
	ScrollContainer serverContainer;
	ScrollContainer zoneContainer;
	
	SimpleBg bg;
	UIEffect login_effect;
	public string agent = "test";
	public string account = "acc";
	private string type = "0";
	public string key = "YOUR_KEY_HERE";
	bool isInit = false;
	bool isStart = false;
	/// <summary>
	/// When true, the next OnEnable clears it and reloads the list.
	/// </summary>
	public static bool isNeedLoadServerList = false;
	/// <summary>
	/// Starts at -10 so the first click passes the 3-second throttle in onStart.
	/// </summary>
	float lastTime = - 10;
	/// <summary>
	/// Index of the highlighted zone button, used by setClip to scroll it into view.
	/// </summary>
	int selectZoneIndex;
	
	// Use this for initialization
	void Start ()
	{
		GameServerDll gsd = GetComponent<GameServerDll>();
		loginPanel = gsd.loginPanel;
		rolePanel = gsd.rolePanel;
		tipLbl = gsd.tipLbl;
		btnStart = gsd.btnStart;
		btnBack = gsd.btnBack;
		btnBack.spriteName = "close_up";
		btnBack.SetDimensions(84,128);
		btnBack.transform.localPosition = new Vector3(480,243);
		agent = gsd.agent;
		account = gsd.account;
		key = gsd.key;

		Application.runInBackground = true;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// Fits a 960x640 layout: wide screens scale by height, others by width. For 1024x768 the
		// aspect is 1.33, so scaleRatio is 1024/960 = 1.067, heightRatio 768/1.067/640 = 1.125,
		// and the background gets 1140/1.125 = 1013 by 720.
		if((float) Screen.width / (float)Screen.height >=1.5f) {
			AssemblyCSharp.GlobalVar.scaleRatio = Screen.height / 640f;
		} else {
			AssemblyCSharp.GlobalVar.scaleRatio =  Screen.width / 960f;	
		}
		float heightRatio =Screen.height/AssemblyCSharp.GlobalVar.scaleRatio/640;
		bg = UICreate.createSimpleBg(this.gameObject,UrlManager.GetImagesPath("loading/login_bg.jpg"),0,0,(int)(1140f/heightRatio),(int)(Screen.height/AssemblyCSharp.GlobalVar.scaleRatio),0f);
		// The rest of the UI is built only after the background image has loaded.
		bg.loadOverFun = InitUI;
		bg.depth = -1;
		login_effect = UICreate.createEffect(gameObject,UrlManager.ModelPath("GUI_loadingPlane04","effects/loading"),0f,0f,0f);
	}

	string jsonServerList;	//key:服务器列表回调接口数据；
	void InitUI(object obj){
		gameObject.layer = 8;
		atlas = Loginregister.atlas;
		
		selectCell = new ServerLIstCell ();
		UIEventListener.Get (btnStart.gameObject).onClick = onStart;
		UIEventListener.Get (btnBack.gameObject).onClick = onBack;
		// The first child holds the server list; it is parked off screen at (2000, 2000) until
		// showList moves it into view.
		serverListObject = transform.GetChild(0).gameObject;
		serverListObject.transform.localPosition = new Vector3 (2000, 2000, 0);
		loginContainerObject = UICreate.createGameObject(gameObject,0,0,0);
		loginContainerObject.AddComponent<UIPanel>();
		serverListObject.AddComponent<UIPanel>();
		bg.gameObject.AddComponent<UIPanel>();
		// Must follow the AddComponent<UIPanel> calls and the assignment of loginContainerObject,
		// since setRederQueue reads each panel and compares against those fields.
		setRederQueue(serverListObject);
		setRederQueue(bg.gameObject);
		setRederQueue(loginContainerObject);
		bg6 = UICreate.createUISprite(serverListObject, "bg6", 183, 3.4f, null, Loginregister.atlas,0);
		bg6.SetDimensions(578,502);
		bg6.depth = 0;//makesure bg-effect can see
		bg6.name = "bg6";
		//服务器列表
		zoneContainer = UICreate.createScrollContainer(serverListObject);
		zoneContainer.setSize(286, 433);
		zoneContainer.setLocation(- 407f, 215f, 0f);
		zoneContainer.dragable = true;
		serverContainer = UICreate.createScrollContainer(serverListObject);
		serverContainer.setSize (560, 380);
		serverContainer.setLocation(122f, 186f, 0);
		serverContainer.dragable = true;
		serverContainer.setDepth (0);
		// initUI runs when this container is ready, and only then does loading the list start.
		serverContainer.onComplete = initUI;

		GameObject g = UICreate.createGameObject (loginContainerObject, 0, 30f, 0);
		g.name = "loginContainerObject";
		//服务器显示

		UISprite serverNameBgSprite = UICreate.createUISprite (g, "serverName_bg", 0, -53, showList, Loginregister.atlas,0);
		serverNameBgSprite.SetDimensions (490, 55);
		serverNameBgSprite.GetComponent<BoxCollider> ().size = new Vector3 (serverNameBgSprite.width, serverNameBgSprite.height, 0);
		//返回

		UICreate.createUISprite (loginContainerObject, "back", 465, 282f, onBack, Loginregister.atlas,0);
		//公告

		UICreate.createUISprite (loginContainerObject, "announcement", - 220, -123f, onAnnounce, Loginregister.atlas,0);
		//开始游戏
		UISprite startButtonSprite = UICreate.createUISprite (g, "start", 0, -156.8f, onStart, Loginregister.atlas,0);
		startButtonSprite.SetDimensions (225, 69);

		UICreate.createNormalLabel (g, Lang.getValue("107483"), 90, -40, 100, 30, 20).transform.localScale = Vector3.one * 1.2f;
		lblServerName = UICreate.createNormalLabel(g, "", - 166, -40, 200, 30, 20);
		lblServerName.transform.localScale = Vector3.one * 1.2f;

		UICreate.createEffect(g, UrlManager.ModelPath("GUI_constituency", "effects"), 0f, -48, 0);
		UICreate.createEffect(g, UrlManager.ModelPath("GUI_logIn", "effects"), 0f, -154, 0);
		if (!SDKInterface.IsDontNeedEffect){
		}

		//创建按钮
		AutoUpdateUtil.isInitServerList = true;
		// When SDKInfo.isWifi() is false and AutoUpdateUtil.isUpdatingBgOver is not set, a dialog
		// asks about downloading; the answer goes to AutoUpdateUtil.isClickLoad.
		if (!SDKInfo.isWifi() && !AutoUpdateUtil.isUpdatingBgOver) 
		{
				TipDialog.Show(Lang.getValue("10004"), onConfirmDoload, onCancelDownload, Lang.getValue("10005"), Lang.getValue("10006"), 2, 1);
		}
	}
	/// <summary>
	/// Gives each panel a fixed starting render queue: background 50, login container 100, server
	/// list 200, so higher ones draw on top.
	/// </summary>
	void setRederQueue(GameObject g){
		g.GetComponent<UIPanel>().renderQueue = UIPanel.RenderQueue.StartAt;
		if (g == bg.gameObject)g.GetComponent<UIPanel>().startingRenderQueue = 50;
		if (g == loginContainerObject)loginContainerObject.GetComponent<UIPanel>().startingRenderQueue = 100;
		if (g == serverListObject)g.GetComponent<UIPanel>().startingRenderQueue = 200;
	}
	/// <summary>
	/// 确定下载更新
	/// </summary>
	void onConfirmDoload()
	{
		AutoUpdateUtil.isClickLoad = true;
		UpdateResourceBackground.onConfirm();

	}
	
	/// <summary>
	/// 取消下载更新，并不再询问。
	/// </summary>
	void onCancelDownload()
	{
		AutoUpdateUtil.isClickLoad = false;
	}
	
	/// <summary>
	/// Recursively assigns atlas to every UISprite under t; the start button block sits outside the
	/// loop, so each recursion level applies it again.
	/// </summary>
	void setAtlas(Transform t){
		for (int i=0;i<t.childCount;i++) {
			Transform ct = t.GetChild(i);
			UISprite sp =ct.GetComponent<UISprite>();
			if (sp != null)sp.atlas = atlas ;
			if (ct.childCount > 0)setAtlas(ct);
		}
		if (btnStart != null) {
			btnStart.atlas = Loginregister.atlas ;
			btnStart.spriteName = "start_game";
			btnStart.GetComponent<BoxCollider>().size = new Vector3 (btnStart.width, btnStart.height);
		}
	}
	/// <summary>
	/// Opens the server list by moving it on screen and hiding the login container; onBack undoes
	/// this.
	/// </summary>
	void showList(GameObject g) {
		serverListObject.transform.localPosition = new Vector3 (-15, 0, 0);
		loginContainerObject.SetActive(false);
	}
	GameObject loginContainerObject;
	GameObject serverListObject;
	void OnEnable(){
		if (isNeedLoadServerList){
			isNeedLoadServerList = false;
			loadServerList();
		}
	}
	public void loadServerList () {
		// Does nothing until initUI has created lstServer.
		if (lstServer == null)return;
		tipLbl.SetActive(false);
		if (!isInit){
			setAtlas(this.transform);
			isInit = true;
		}
		// A shorter timeout while fetching the list; SetServerListData sets 300 frames once data
		// arrives.
		AssemblyCSharp.LoadRequest.TIME_OUT_FRAMES = 100;
		if(Application.platform != RuntimePlatform.WindowsWebPlayer)
		{
			UpdateResourceBackground.pauseToUpdate();
		}
		// The tick value makes every request URL different; failures retry after one second
		// through loadServerError.
		LoadManager.getInstance().LoadJson(ServerConfig.serverURL + "&tick=" + System.DateTime.Now.Ticks, loadServerComplete, null, loadServerError,null,2);
		
	}
	/// <summary>
	/// Hashes the string's bytes in the system default encoding with MD5 and returns 32 lowercase
	/// hex characters without dashes.
	/// </summary>
	public static string convertToMd5(string sourceStr) 
	{
		System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider(); 
		byte[] source = System.Text.Encoding.Default.GetBytes(sourceStr);//如果传入的是utf8，这块的编码需要修改，or something else
		byte[] md5Data = md5.ComputeHash(source); 
		string target = System.BitConverter.ToString(md5Data).Replace("-", "");
		return target.ToLower ();
	} 

	/// <summary>
	/// Creates the tile list whose cell size (280 by 78) the server grids copy, disables the
	/// content collider and starts the first load.
	/// </summary>
	void initUI(GameObject go)
	{
		lstServer = UICreate.createTileList(serverContainer.content.gameObject, 0, 0);
		lstServer.setCell<ServerLIstCell>();
		lstServer.maxPerLine = 2;
		lstServer.delay =1;
		lstServer.cellWidth = 280;
		lstServer.cellHeight = 78;

		serverContainer.content.GetComponent<BoxCollider>().enabled = false;
		loadServerList();

	}

	void loadServerError (AssemblyCSharp.LoadRequest error)
	{
		// Cancelling first keeps only one retry pending when failures repeat.
		CancelInvoke("loadServerList");
		Invoke("loadServerList", 1.0f);
	}

	void loadServerComplete (AssemblyCSharp.LoadParam param)
	{
		SetServerListData(param.text);
	}
	
	/// <summary>
	/// Expects a JSON object with a zone map from id string to name and a server array whose
	/// entries carry zone, status, open_time, flag, online, default and the other fields read here.
	/// </summary>
	public void SetServerListData(string jsonData)
	{
		jsonServerList = jsonData;
		// Before initUI the data is only stored and nothing is built.
		if(lstServer == null)
		{
			return;
		}
		AssemblyCSharp.LoadRequest.TIME_OUT_FRAMES = 300;
		Dictionary<string,object> dic = Json.Deserialize(jsonData) as Dictionary<string,object>;
		ArrayList zList = new ArrayList();
		
		Dictionary<string, object> dic_zone = dic[KEY_ZONE] as Dictionary<string, object>;
		zoneDic[0] = new ArrayList();
		//服务器处理
		long maxTime = 0;
		int selectZone = -1;
		string defaultSign = "";
		// The inner loop visits every server once per zone, so its checks repeat, and the IndexOf
		// test keeps zone 0 free of duplicates.
		foreach(string zone in dic_zone.Keys)
		{
			int myZone = int.Parse(zone);
			zList.Add(myZone);
			zoneDic[myZone] = new ArrayList();
			List<object> list = dic[KEY_SERVER] as List<object>;
			for (int i=0; i<list.Count; i++)
			{
				if (JsonUtil.getString(list, LanUtil.StringProfile(new string[] { i.ToString(), ".zone" })) == myZone.ToString())
					zoneDic[myZone].Add(list[i]);
				if(JsonUtil.getMiniObject(list, LanUtil.StringProfile(new string[] { i.ToString(), ".role_name" })) != null)
				{
					if(zoneDic[0].IndexOf(list[i]) == -1)
						zoneDic[0].Add(list[i]);
				}
				// Among servers with status 1, the one with the latest open_time sets selectZone,
				// the fallback zone to highlight.
				if (JsonUtil.getInt (list[i], "status") == 1)
				{
					string open_time = JsonUtil.getString (list[i], "open_time");
					if (open_time != null)
					{
						if (System.DateTime.ParseExact(open_time, "yyyy-MM-dd HH:mm:ss", null).Ticks > maxTime)
						{
							maxTime = System.DateTime.ParseExact(open_time, "yyyy-MM-dd HH:mm:ss", null).Ticks;

							selectZone = JsonUtil.getInt(list[i], KEY_ZONE);
						}
					}
				}
				if (JsonUtil.getString(list[i], "flag") == PlayerPrefs.GetString("selectServer"))
				{
					defaultSign = JsonUtil.getString(list[i], KEY_ZONE);
				}
			}
		}
		// Zones show highest id first after the role zone: ids 1, 3, 2 become 0, 3, 2, 1.
		zList.Sort ();
		zList.Reverse ();
		zList.Insert (0, 0);
		// Gives zone 0 a display name so the button loop can look every zone up in dic_zone.
		dic_zone["0"] = Lang.getValue("107488"); //所属区服
		if(buttonGameobject != null) GameObject.Destroy(buttonGameobject);
		// More than eight zones, counting zone 0, go inside the scrolling zone container; fewer
		// sit at a fixed spot.
		if (dic_zone.Keys.Count > 8)
			buttonGameobject = UICreate.createGameObject (zoneContainer.content.gameObject, 0, 0, 0);
		else
			buttonGameobject = UICreate.createGameObject (serverListObject, - 278, 181.0f, 0);
		UIGrid grid = buttonGameobject.AddComponent<UIGrid>();
		grid.maxPerLine = 1;
		grid.cellWidth = 280;
		grid.cellHeight = 58;

		// hasDefaultSelect is fixed here, so a saved zone choice of 0 only counts when the saved
		// server was also found.
		bool hasDefaultSelect = defaultSign != "";
		if (PlayerPrefs.GetString("selectZone") == "0")
		{
			defaultSign = "0";
		}

		if (defaultSign == "0" && zoneDic[0].Count == 0)
		{
			hasDefaultSelect = false;
			defaultSign = "";
		}
		// Falls back to the first real zone after zone 0 when no button matches.
		int selectIndex = 1;

		zoneBg.Clear();	
		for (int i=0; i<zList.Count; i++)
		{
			UISprite sp = UICreate.createUISprite (buttonGameobject, "zone_default", 0, 0, onSelect, atlas,0);
			sp.SetDimensions (266, 41);
			// The button name holds the zone id, which onSelect parses back.
			sp.gameObject.name = zList [i].ToString();
			UILabel lbl = UICreate.createNormalLabel (sp.gameObject, dic_zone [zList [i].ToString ()].ToString (), 0, 0, 260, 30, 20, 1);
			lbl.name = "label";
			lbl.color = new Color32 (130, 196, 255, 255);
			lbl.effectStyle = UILabel.Effect.None;
			lbl.pivot = UIWidget.Pivot.Center;
			lbl.transform.localPosition = Vector3.zero;
			zoneBg.Add (sp);
			// With a saved server its zone is highlighted; otherwise the zone of the latest open
			// server, or the last button (lowest id) when selectZone stayed -1.
			if (hasDefaultSelect)
			{
				if (defaultSign == zList[i].ToString())
				{
					sp.spriteName = "zone_select";
					lbl.color = Color.white;
					sp.MakePixelPerfect ();
					selectIndex = i;
				}
			}else
			{
				if ((int)zList[i] == selectZone)
				{
					sp.spriteName = "zone_select";
					lbl.color = Color.white;
					sp.MakePixelPerfect ();
					selectIndex = i;
				}else
				{
					if (i == zList.Count-1 && selectZone == -1)
					{
						sp.spriteName = "zone_select";
						lbl.color = Color.white;
						sp.MakePixelPerfect ();
						selectIndex = i;
					}
				}
			}

		}

		int select = int.Parse(zList[selectIndex].ToString());
		selectZoneIndex = selectIndex;
		if (serverPanel != null)GameObject.Destroy(serverPanel);
		// More than ten servers go inside the scrolling container, otherwise in a fixed panel;
		// cells sit two per line and even indices get the alternate background.
		if (zoneDic[select].Count > 10)
			serverPanel = UICreate.createGameObject (serverContainer.content.gameObject, 0, 0, 0);
		else
			serverPanel = UICreate.createGameObject (serverListObject, 117.0f, 206.0f, 0);
		UIGrid grid2 = serverPanel.AddComponent<UIGrid>();
		grid2.maxPerLine = 2;
		grid2.cellWidth = lstServer.cellWidth;
		grid2.cellHeight = lstServer.cellHeight;
		for (int j=0; j<zoneDic[select].Count; j++)
		{
			ServerLIstCell cell = UICreate.create<ServerLIstCell>(serverPanel, 0, 0, 0);
			cell.setValue(zoneDic[select][j]);
			if (j % 2 == 0)cell.showBg0 = true;
		}
		buttonGameobject.GetComponent<UIGrid>().repositionNow = true;
		setClip();
		Invoke("setClip",0.1f);
		Invoke("setClip",0.5f);
		//默认选择第一个正常状态的服务器
		int firstNormalIndex = 0;
		for (; firstNormalIndex < zoneDic [select].Count; firstNormalIndex++) {
			if (JsonUtil.getInt (zoneDic [select] [firstNormalIndex], "status") == 1) {
				selectCell.setValue (zoneDic [select] [firstNormalIndex]);
				break;
			}
		}

		//同开服时间中选择在线人数最少的，或者默认服
		int min_value = 99999;
		object defaultConfig = null;
		for (int j = 0; j < zoneDic[select].Count; j++)
		{
			if (JsonUtil.getInt (zoneDic[select][j], "status") == 1)
			{
				// This lookup is only reached for an open server, so firstNormalIndex is then
				// inside the list.
				if (JsonUtil.getString (zoneDic[select][j], "open_time") == JsonUtil.getString (zoneDic[select][firstNormalIndex], "open_time"))
				{
					if (JsonUtil.getInt (zoneDic[select][j], "online") < min_value)
					{
						min_value = JsonUtil.getInt (zoneDic[select][j], "online");
						selectCell.setValue (zoneDic[select][j]);
					}
				}
			}
			if (JsonUtil.getInt (zoneDic[select][j], "default") == 1)
			{
				defaultConfig = zoneDic[select][j];
				// A default server ends the scan, including the fewest-online search.
				break;
			}
		}

		if (firstNormalIndex == zoneDic[select].Count && firstNormalIndex != 0)
		{
			selectCell.setValue (zoneDic[select][0]);
		}

		if (defaultConfig != null)selectCell.setValue (defaultConfig);	
		string flag = "flag";
		string sign = PlayerPrefs.GetString ("selectServer");
		for (int j = 0; j < zoneDic[select].Count; j++)
		{
			if(sign == JsonUtil.getString (zoneDic[select][j], flag))
			{
				selectCell.setValue(zoneDic[select][j]);
				break;
			}
		}
		// Server name plus state, the state in red through NGUI color markup.
		lblServerName.text = string.Format("{0}   [ff0000]{1}[-]", JsonUtil.getString (selectCell.data, "name"), selectCell.getState ());
		ServerConfig.userID = JsonUtil.getString(dic, "user.openId");
		// A start click that came before any server was chosen is replayed now.
		if(isStart)
		{
			onStart(null);
		}
		jsonServerList = null;
	}

	/// <summary>
	/// Scrolls the zone list so the highlighted button stays visible: each index beyond 7 shifts it
	/// by 52, e.g. index 10 moves the panel to y = -27 + 3 * 52 = 129 and the clip centre to -170 -
	/// 156 = -326. The server container returns to its top.
	/// </summary>
	void setClip(){
		zoneContainer.dragPanel.transform.localPosition = new Vector3 (130, -27 + Math.Max(selectZoneIndex-7,0) * 52, 0); 
		zoneContainer.content.clipOffset = new Vector2 (-130, -27);
		zoneContainer.content.clipRange = new Vector4 (130, - 170 - Math.Max(selectZoneIndex-7,0) * 52,zoneContainer.w , zoneContainer.h);

		serverContainer.content.clipOffset = new Vector2(5, -77);
		serverContainer.content.clipRange = new Vector4 (62, -80, serverContainer.w, serverContainer.h);
		serverContainer.dragPanel.transform.localPosition = new Vector3 (-5, 21, 0);
	}
	void onStart(GameObject g)
	{
		AudioUtil.playBeginClickBtnSound("btn_1");
		// No server chosen yet: remember the click so SetServerListData starts once data is set.
		if(selectCell.data == null)
		{
			isStart = true;
			return;
		}
		// Ignores clicks within 3 seconds of the last accepted one.
		if (UnityEngine.Time.realtimeSinceStartup - lastTime < 3) {
			return;
		}
		// Status -1, a full server (online at or over a non-zero max_online) and status 0 each
		// show a dialog and stop; status 0 shows the server's own text.
		if (JsonUtil.getInt (selectCell.data, "status") == -1) {
            
			TipDialog.Show(Lang.getValue("10007"), null, null, Lang.getValue("10008"), "Cancel", 0, 0);
			return;
		}
		int max = JsonUtil.getInt (selectCell.data, "max_online");
		if (JsonUtil.getInt (selectCell.data, "online") >= max  && max != 0) {

			TipDialog.Show(Lang.getValue("10009"), null, null, Lang.getValue("10008"), "Cancel", 0, 0);
			return;
		}
		if (JsonUtil.getInt (selectCell.data, "status") == 0) {

			TipDialog.Show (JsonUtil.getString (selectCell.data, "text"), null, null, Lang.getValue("10008"), "Cancel", 0, 0);
			return;
		}

		// The throttle time is recorded only after all checks pass.
		lastTime = UnityEngine.Time.realtimeSinceStartup;
		isStart = false;
		object config = selectCell.data;
		string domain = JsonUtil.getString (config,"domain");
		// A domain is resolved by DNS and its first address used; a SocketException or empty
		// result falls back to server_addr.
		if (domain != null && domain !="") {
			IPAddress[] ip=null;
			try{
				ip = Dns.GetHostAddresses(domain);
			}catch(SocketException){
				ip = null;	
			}

			if((ip==null)||(ip.Length==0)){
				RoleUtil.gatewayIP = JsonUtil.getString (config,"server_addr");
			}else{
				RoleUtil.gatewayIP = ip[0].ToString();
			}
		} else {
			RoleUtil.gatewayIP = JsonUtil.getString (config,"server_addr");
		}
		RoleUtil.gatewayPort = JsonUtil.getInt (config,"server_port");
		ServerConfig.flag = JsonUtil.getString (config,"sign");
		ServerConfig.time = JsonUtil.getString (config,"tick");
		// ServerConfig.sign receives the server's flag value, which is saved as selectServer and
		// compared with each server's flag on the next parse.
		ServerConfig.sign = JsonUtil.getString (config,"flag");
		ServerConfig.serverId = JsonUtil.getInt (config,"sort");
		ServerConfig.serverName= JsonUtil.getString (config,"name");
		PlayerPrefs.SetString("selectServer", ServerConfig.sign.ToString());
		string tempsign = PlayerPrefs.GetString ("selectServer");
		// Connects through the ServerProxy on the parent object and shows a busy indicator.
		this.transform.parent.gameObject.GetComponent<ServerProxy> ().connect (RoleUtil.gatewayIP, RoleUtil.gatewayPort);
		ActivityIndicatorPrefab.Show(gameObject);
	}

	/// <summary>
	/// Connects to the given gateway directly, without the server checks in onStart.
	/// </summary>
	public void web_login(string gatewayIP, int gatewayPort){
		this.transform.parent.gameObject.GetComponent<ServerProxy> ().connect (gatewayIP, gatewayPort);
	}
	void onBack(GameObject g) {
		// With the login container showing, back leaves this screen for the login panel and may
		// log out of the SDK; with the server list open, it returns to the login container and
		// refreshes the label.
		if (loginContainerObject.activeSelf)
		{
			this.gameObject.SetActive (false);
			loginPanel.SetActive(true);
			tipLbl.SetActive(true);
			if (SDKInterface.IsNeedLoginOut){
				PopupUtil.z = 15;
				SDKInterface.LoginOut();
			}
		} else
		{
			serverListObject.transform.localPosition = new Vector3 (2000, 2000, 0);
			loginContainerObject.SetActive(true);
			lblServerName.text = string.Format("{0}   [ff0000]{1}[-]", JsonUtil.getString (selectCell.data, "name"), selectCell.getState ());
		}
		AudioUtil.playBeginClickBtnSound("btn_1");
	}
	void onAnnounce(GameObject g) {
		UICreate.create<AnnouncementPanel> (this.transform.parent.gameObject, 0, 0, 0);
	}
	/// <summary>
	/// Highlights the clicked zone button, restores the others, then rebuilds the server cells for
	/// that zone.
	/// </summary>
	void onSelect(GameObject g) {
		for (int i=0; i<zoneBg.Count; i++) {
			if (zoneBg[i].gameObject == g)
			{
				zoneBg[i].spriteName = "zone_select";
				zoneBg[i].transform.FindChild("label").GetComponent<UILabel>().color = Color.white;
			}else
			{
				zoneBg[i].spriteName = "zone_default";
				zoneBg[i].transform.FindChild("label").GetComponent<UILabel>().color = new Color32(130, 196, 255, 255);
			}
			zoneBg[i].MakePixelPerfect();
		}

		int zone = int.Parse(g.name);
		// An empty zone keeps the current server and saved zone.
		if (zoneDic[zone].Count > 0)
		{
			selectCell.setValue(zoneDic[zone][0]);
			PlayerPrefs.SetString("selectZone",g.name);
			string is_default = PlayerPrefs.GetString("selectZone");
		}

		serverContainer.content.clipOffset = new Vector2(5, -77);
		serverContainer.content.clipRange = new Vector4 (62, -80, serverContainer.w, serverContainer.h);
		serverContainer.dragPanel.transform.localPosition = new Vector3 (-5, 21, 0);
		serverContainer.content.GetComponent<BoxCollider>().enabled = false;		//不关闭的时候，点中心区域，会导致服务器列表移动
		// Dragging is enabled only above ten servers, the same limit that puts cells inside the
		// scrolling container.
		serverContainer.enabled = zoneDic[zone].Count > 10;

		AudioUtil.playBeginClickBtnSound("btn_1");
		if (serverPanel != null)GameObject.Destroy(serverPanel);
		if (zoneDic[zone].Count > 10)
			serverPanel = UICreate.createGameObject (serverContainer.content.gameObject, 0, 0, 0);
		else
			serverPanel = UICreate.createGameObject (serverListObject, 117.0f, 206.0f, 0);
		serverPanel.name = "serverPanel";
		UIGrid grid = serverPanel.AddComponent<UIGrid>();
		grid.maxPerLine = 2;
		grid.cellWidth = lstServer.cellWidth;
		grid.cellHeight = lstServer.cellHeight;
		for (int i=0; i<zoneDic[zone].Count; i++)
		{
			ServerLIstCell cell = UICreate.create<ServerLIstCell>(serverPanel, 0, 0, 0);
			cell.setValue(zoneDic[zone][i]);
			if (i % 2 == 0)cell.showBg0 = true;
		}
		// setBox re-enables the content collider half a second after the rebuild.
		Invoke("setBox",0.5f);


	}
	void setBox(){
		serverContainer.content.GetComponent<BoxCollider>().enabled = true;
	}
	void Update() {
		// FrameTimerManager advances once per frame while this component is active.
		FrameTimerManager.frameHandle();
	}
}
