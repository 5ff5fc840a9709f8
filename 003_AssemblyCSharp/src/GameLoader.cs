// The world scene's ("test") script.
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Parses the selected role, waits for the configs, starts the facade and the game world, and
/// pumps the main connection, the frame timers and the loads each frame.
/// </summary>
public class GameLoader : MonoBehaviour
{
    public static GameLoader Instance;

    private bool isStarted = false;

    void Awake()
    {
        Instance = this;
        // The scene's blank objects that the world looks up by name (DataUtils, GameWorld.layoutUI).
        GameObject root = blank(null, "UI Root (2D)");
        GameObject uiCamera = blank(root, "Camera");
        uiCamera.AddComponent<Camera>();
        GameObject anchor = blank(uiCamera, "Anchor");
        GameObject mainUI = blank(anchor, "mainUI");
        blank(mainUI, "topLeft");
        blank(mainUI, "topRight");
        blank(mainUI, "topMiddle");
        blank(mainUI, "bottomLeft");
        blank(mainUI, "bottomRight");
        blank(mainUI, "bottomMiddle");
        blank(anchor, "window");
        blank(anchor, "mapClick");
        GameObject mainCamera = blank(null, "Main Camera");
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        blank(null, "Thing");
    }

    private GameObject blank(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    void Start()
    {
        PlayerData.getInstance().parsePlayerData(ConnectionManager.getManager().getSelectedRole());
        MsgUtil.addEventListener("50999999", onHeartBack);
        LoadingScreen.getInstance().show(LoadingScreen.ENTER_LOAD, 0);
        // Configs started loading in role creation; an existing role starts them here.
        ConfigManager.getInstance().init();
    }

    void Update()
    {
        if (!isStarted)
        {
            ConfigManager.getInstance().OnFrame();
            if (ConfigManager.getInstance().inited)
            {
                isStarted = true;
                AppFacade.getInstance().startUp();
                new GameWorld().init();
            }
        }
        IConnection con = ConnectionManager.getConnection(ConnectionManager.DEFAULT);
        if (con.isConnect()) con.onBagTimer();
        FrameTimerManager.frameHandle();
        LoadManager.getInstance().OnFrame();
    }

    /// <summary>
    /// PingTips sends the heartbeat through here; its answer (50999999) comes back to onHeartBack.
    /// </summary>
    public void onHeart()
    {
        ConnectionManager.getConnection(ConnectionManager.DEFAULT).sendMsg(new BaseCmd(10999999));
    }

    private void onHeartBack(object bc)
    {
        int tick = (bc as ByteCode).getErrorCode();
        if (tick < 0) return;
        if (PingTips.instance != null) PingTips.instance.onHert();
        if (GlobalVar.gameWorld != null && GlobalVar.gameWorld.isInitialize)
        {
            Proto.Proto50999999 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto.Proto50999999)) as Proto.Proto50999999;
            GlobalVar.gameWorld.testChangeTime(tick, msg.msec);
            GlobalVar.server_tick = tick;
            GlobalVar.cur_tick = tick;
            TimeUtil.refreshServerTime();
        }
    }

    /// <summary>
    /// Before going back to the login scene (logout, change of account): closes the main connection
    /// and drops the timers, listeners and world, as Net does before a relogin.
    /// </summary>
    public void preDestroy()
    {
        IConnectionManager net = ConnectionManager.getManager();
        if (net != null && net.getMainConnection() != null) net.getMainConnection().close();
        FrameTimerManager.getInstance("default").dispose();
        FrameTimerManager.getTimer("default").dispose();
        FrameTimerManager.getTimer("audioManager").dispose();
        FrameTimerManager.clear();
        TimeManager.dispose();
        MsgUtil.removeAllEventListener();
        if (GlobalVar.gameWorld != null) GlobalVar.gameWorld.destroy();
    }

    void OnDestroy()
    {
        if (Instance == this) Instance = null;
    }
}
