/*
 * Drives login from the chosen server into the game. Start registers message handlers by key and
 * creates validationCon; connect opens it, valiConnected sends the account, session and tick, and
 * gatewayValReturn resolves the gateway address and opens a Net connection there. That main
 * connection carries the login, role-creation and random-name requests, and their replies arrive
 * through the same handlers. enterNext runs from both the login reply and the user-info event and
 * moves on only when the login reply has succeeded and _net reports role selection; it then hands
 * the connection to ConnectionManager and loads the test scene. FixedUpdate pumps every open
 * connection, and OnDestroy removes handlers, timers and shared state.
 */
using UnityEngine;
using System;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Runtime;
using System.Net;
using AssemblyCSharp;

public class ServerProxy : MonoBehaviour
{
    public GameObject serverlistPanel;
    public GameObject rolePanel;

    private Connection validationCon;
    private Connection roleNameCon;
    private String roleName;
    private int career;
    private IConnectionManager _net;

    private GameObject tStartPanel;
    /// <summary>
    /// 登陆是否完成
    /// </summary>
    private bool _isReturnLogin = false;

    void Start()
    {
        GamePanelDll panel = GetComponent<GamePanelDll>();
        this.serverlistPanel = panel.serverlistPanel;
        this.rolePanel = panel.rolePanel;

        // Each key registered here is removed again in OnDestroy.
        MsgUtil.addEventListener("validationCon", valiConnected);
        MsgUtil.addEventListener("roleNameCon", roleConnected);

        MsgUtil.addEventListener("50700101", gatewayValReturn);
        MsgUtil.addEventListener("50600101", onRoleBack);
        MsgUtil.addEventListener("50600102", onCreateRoleBack);
        MsgUtil.addEventListener("50600103", onLogin);
        MsgUtil.addEventListener("50600105", onRandom);
        MsgUtil.addEventListener("gatewayAdderssSuccess", onGateWayGetSuccess);
        MsgUtil.addEventListener("needToCreateRole", onCreateRole);
        MsgUtil.addEventListener("userInfoComplete", onUserInfoComplete);

        // No address yet; connect supplies the host and port.
        validationCon = new Connection(null, 0, "validationCon");

        GameStartPanelDll startPanel = getStartPanel().GetComponent<GameStartPanelDll>();
        startPanel.enabled = true;
    }
    private GameObject getStartPanel()
    {
        if (tStartPanel == null)
        {
            tStartPanel = GameObject.Find("StartPanel");
        }
        return tStartPanel;
    }

    public void connect(string ip, int port)
    {
        // An open connection is closed first, so calling connect again reconnects to the new
        // address.
        if (validationCon.isConnect()) validationCon.close();
        validationCon.connect(ip, port);
    }

    /// <summary>
    /// Raised under the validationCon key once that connection is up; the credentials come from
    /// ServerConfig.
    /// </summary>
    private void valiConnected(object bc)
    {
        Proto.Proto10700101 msg = new Proto.Proto10700101();
        msg.account = ServerConfig.userID;
        msg.session = ServerConfig.flag;
        msg.tick = ServerConfig.time;
        validationCon.sendMsg(msg);
    }

    /// <summary>
    /// The request goes over the main Net connection, so gatewayValReturn must have created _net
    /// before this is called.
    /// </summary>
    public void createRole(string ip, int port, string roleName, int career)
    {
        this.roleName = roleName;
        this.career = career;
        sendRoleName(roleName, career);
    }

    /// <summary>
    /// 网关验证返回
    /// </summary>
    /// <param name="bc"></param>
    private void gatewayValReturn(object bc)
    {
        // The heartbeat is added to the default timer before the error code is checked;
        // breakValidationCon and OnDestroy remove it.
        FrameTimerManager.getTimer("default").add(2, 0, onHeart);
        if ((bc as ByteCode).getErrorCode() == 0)
        {
            Proto.Proto50700101 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto.Proto50700101)) as Proto.Proto50700101;
            string domain = msg.domain;
            // A non-empty domain is resolved by DNS and its first address is used; a DNS failure
            // or an empty result falls back to gate_ip, as does an empty domain.
            if (domain != "")
            {
                IPAddress[] useIps;
                try
                {
                    useIps = Dns.GetHostAddresses(domain);
                }
                catch (SocketException)
                {
                    useIps = null;
                }

                if (useIps == null || useIps.Length == 0)
                {
                    ServerConfig.single_server = msg.gate_ip;
                }
                else
                {
                    ServerConfig.single_server = useIps[0].ToString();
                }
            }
            else
            {
                ServerConfig.single_server = msg.gate_ip;
            }
            ServerConfig.single_port = msg.gate_port;
            _net = new Net();
            _net.connect(ServerConfig.single_server, ServerConfig.single_port);
        }
        else
        {
            // On failure the error code is broadcast as connectError and the server list is
            // reloaded.
            MsgUtil.callFunc("connectError", (bc as ByteCode).getErrorCode());
            ServerList sl = serverlistPanel.GetComponent<ServerList>();
            sl.loadServerList();
        }
    }

    /// <summary>
    /// 网关和连接验证服务器成功
    /// </summary>
    /// <param name="bc"></param>
    private void onGateWayGetSuccess(object bc)
    {
        login();
    }

	/// <summary>
    /// 所有角色信息都接收完毕,开始验证后发现没有创角,开始创角
    /// </summary>
    /// <param name="bc"></param>
    private void onCreateRole(object bc)
    {
        // Switches from the server list to role creation and shows the model if a CreateRole
        // component is present.
        serverlistPanel.SetActive(false);
        rolePanel.SetActive(true);
        if (rolePanel.GetComponent<CreateRole>() != null)
            rolePanel.GetComponent<CreateRole>().model.GetComponent<ModelControl>().setVisible(true);
    }


    private void onHeart()
    {
        // Heartbeats go over validationCon, not over the main connection.
        BaseCmd cmd = new BaseCmd(10999999);
        validationCon.sendMsg(cmd);
    }

    /// <summary>
    /// 创建数据角色连接
    /// </summary>
    public void createRoleCon()
    {
        // roleNameCon is created on first use without an address; connect() below supplies it.
        if (roleNameCon == null) roleNameCon = new Connection(null, 0, "roleNameCon");
        if (roleNameCon.isConnect()) roleNameCon.close();
        roleNameCon.connect(ServerConfig.single_server, ServerConfig.single_port);
    }

    /// <summary>
    /// 角色数据连接网关成功时发出，用于检查角色数据
    /// </summary>
    private void roleConnected(object evt)
    {
        // Sent when roleNameCon connects: account and session plus platform, channel and device
        // details from ServerConfig and SDKInfo.
        Proto.Proto10600101 msg = new Proto.Proto10600101();
        msg.account = ServerConfig.userID;
        msg.session = ServerConfig.flag;
        msg.tick = ServerConfig.time;
        msg.platform = ServerConfig.paltform;
        msg.agent = ServerConfig.channel;
        msg.net_type = SDKInfo.NetState;
        msg.sys_version = SDKInfo.SystemVersion;
        msg.sys_model = SDKInfo.PhoneModel;
        msg.mac = SDKInfo.MACAddress;
        msg.c_sid = ServerConfig.sId;
        msg.server_flag = ServerConfig.sign;
        msg.market = ServerConfig.market;
        roleNameCon.sendMsg(msg);
    }

    /// <summary>
    /// 角色数据连接到网关之后返回，被禁时提示剩余的禁止时间
    /// left_ban_sec 表示角色剩余的禁止的秒数，换算为分钟数显示
    /// </summary>
    private void onRoleBack(object bc)
    {
        Proto.Proto50600101 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto.Proto50600101)) as Proto.Proto50600101;
        if ((bc as ByteCode).getErrorCode() == -1031)
        {
            // Adding 59 before the integer division rounds up: 61 seconds shows 2 minutes, 60
            // shows 1, and 0 shows 0.
            TipDialog.Show(string.Format(Lang.getValue("10014"), ((msg.left_ban_sec + 59) / 60)), null, null, Lang.getValue("10008"), "Cancel");
        }
    }

    private void onRandom(object bc)
    {
        Proto.Proto50600105 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto.Proto50600105)) as Proto.Proto50600105;
        // Requires a CreateRole component on rolePanel.
        rolePanel.GetComponent<CreateRole>().setRandomName(msg.name);
    }

    /// <summary>
    /// 角色名字创建返回
    /// </summary>
    /// <param name="bc"></param>
    private void onCreateRoleBack(object bc)
    {
        // A successful creation goes straight on to login over the main connection.
        if ((bc as ByteCode).getErrorCode() == 0)
        {
            login();
            SDKInterface.IsCreateRole = true;
        }
        else
        {
            // On failure the error code is appended to the localized text in the label found by
            // name.
            GameObject.Find("lblErrorMsg").GetComponent<UILabel>().text = LanUtil.getValue(105733) + (bc as ByteCode).getErrorCode();
        }

    }

    /// <summary>
    /// 所有角色信息都接收完毕,开始给服务器确认收到协议,开始登陆
    /// </summary>
    private void enterNext()
    {

        // Both the successful login reply, which sets _isReturnLogin, and role selection on _net
        // must be in place; whichever of onLogin or onUserInfoComplete comes second gets past this
        // check.
        if (!_net.isSelectRole() || !_isReturnLogin) return;

        SDKInterface.ServerLogin();
        //所有角色协议收取完毕
        ConnectionManager.setManager(_net);//记录连接管理
        // The static selections are cleared so they no longer point at cells of the scene being
        // left.
        ServerList.selectCell = null;
        ServerLIstCell.selectedCell = null;
        AudioManager.removeAllSound();

        LoadingScreen.getInstance().dispose();
		
        // The listener on _net is removed before the scene change, while the connection itself is
        // kept in ConnectionManager.
        _net.removeListener();
        Application.LoadLevel("test");
		
        // Background resource updating resumes on every platform except the Windows web player.
        if (Application.platform != RuntimePlatform.WindowsWebPlayer)
        {
            UpdateResourceBackground.continueToUpdate(false);
        }
    }

    /// <summary>
    /// 发送角色名字
    /// </summary>
    /// <param name="rolename"></param>
    /// <param name="career"></param>
    public void sendRoleName(String rolename, int career)
    {
        Proto.Proto10600102 msg = new Proto.Proto10600102();
        msg.name = rolename;
        // sex is always sent as 1 here.
        msg.sex = 1;
        msg.career = career;
        msg.account = ServerConfig.userID;
        msg.session = ServerConfig.flag;
        msg.agent = ServerConfig.channel;
        msg.platform = ServerConfig.paltform;
        msg.market = ServerConfig.market;
        // Like login and getRandomName, this uses _net and needs gatewayValReturn to have run.
        _net.getMainConnection().sendMsg(msg);
    }

    public void getRandomName(int sex)
    {
        Proto.Proto10600105 msg = new Proto.Proto10600105();
        msg.sex = sex;
        _net.getMainConnection().sendMsg(msg);
    }

    public void login()
    {
        // Login is a bare command with no body; its reply is handled by onLogin.
        BaseCmd cmd = new BaseCmd(10600103);
        _net.getMainConnection().sendMsg(cmd);
    }

    private void onLogin(object bc)
    {
        if ((bc as ByteCode).getErrorCode() == 0)
        {
            _isReturnLogin = true;
            enterNext();
        }
    }

    /// <summary>
    /// 用户数据加载完毕
    /// </summary>
    /// <param name="e"></param>
    private void onUserInfoComplete(object e)
    {
        enterNext();
    }

    /// <summary>
    /// 平台登陆成功时返回
    /// </summary>
    public void paltformLoginBack()
    {
        // Hides the start panel and shows the server list, adding a ServerList component if none
        // exists, then loads the list.
        getStartPanel().SetActive(false);
        serverlistPanel.SetActive(true);
        ServerList sl = serverlistPanel.GetComponent<ServerList>();
        if (sl == null) sl = serverlistPanel.AddComponent<ServerList>();
        else sl.enabled = true;
        sl.loadServerList();
    }

	/// <summary>
	/// 断开验证连接和角色创建连接
	/// </summary>
    public void breakValidationCon()
    {
        // Each connection is closed only if it exists and is open; the heartbeat is removed as
        // well.
        if (validationCon != null && validationCon.isConnect())
        {
            validationCon.close();
        }
        if (roleNameCon != null && roleNameCon.isConnect())
        {
            roleNameCon.close();
        }
        if (_net != null)
        {
            _net.getMainConnection().close();
            _net.removeListener();
        }

        FrameTimerManager.getTimer("default").remove(onHeart);
    }

    void OnDestroy()
    {
        // Releases the start_eft1 effect resource, the login atlas texture and the loaded font
        // before the handlers are cleared.
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("start_eft1", "effects"));
        if (Loginregister.atlas != null && Loginregister.atlas.texture != null)
        {
            Resources.UnloadAsset(Loginregister.atlas.texture);
        }
        MyUISettings.unloadAssetFont();

        MsgUtil.removeEventListener("validationCon");
        MsgUtil.removeEventListener("roleNameCon");
        MsgUtil.removeEventListener("50700101");
        MsgUtil.removeEventListener("50600101");
        MsgUtil.removeEventListener("50600102");
        MsgUtil.removeEventListener("50600103");
        MsgUtil.removeEventListener("50600105");
        MsgUtil.removeEventListener("gatewayAdderssSuccess");
        MsgUtil.removeEventListener("needToCreateRole");
        MsgUtil.removeEventListener("userInfoComplete");

        FrameTimerManager.getTimer("default").remove(onHeart);
        FrameTimerManager.getInstance("default").dispose();
        FrameTimerManager.getTimer("default").dispose();
        // After the named removals, every remaining listener is cleared too, along with the app
        // facade and time manager state.
        MsgUtil.removeAllEventListener();
        AppFacade.reset();
        TimeManager.dispose();

        FrameTimerManager.clear();

       _isReturnLogin = false;
        if (validationCon != null) validationCon.close();
        if (roleNameCon != null) roleNameCon.close();
    }


    void FixedUpdate()
    {
        // Each connection's onBagTimer runs once per fixed step, and only while it is connected;
        // the main connection is also checked for null.
        if (validationCon != null && validationCon.isConnect())
        {
            validationCon.onBagTimer();
        }
        if (roleNameCon != null && roleNameCon.isConnect())
        {
            roleNameCon.onBagTimer();
        }
        if (_net != null && _net.getMainConnection() != null && _net.getMainConnection().isConnect())
        {
            _net.getMainConnection().onBagTimer();
        }
    }
}
