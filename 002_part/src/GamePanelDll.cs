// Scene-side launcher of the "GameLogin" scene: sits on "Panel" beside ServerProxy, makes the scene's blank objects (start panel, server list, role panel) with their scene-side classes.
using UnityEngine;
using AssemblyCSharp;

public class GamePanelDll : MonoBehaviour
{
    public GameObject serverlistPanel;
    public GameObject rolePanel;

    void Awake()
    {
        // "UI Root (2D)/Camera/Anchor" is where LoadingScreen and the dialogs hang themselves.
        GameObject root = SceneDll.child(null, "UI Root (2D)");
        GameObject cam = SceneDll.child(root, "Camera");
        cam.AddComponent<Camera>();
        GameObject anchor = SceneDll.child(cam, "Anchor");
        transform.parent = anchor.transform;

        // ServerProxy enables it (GameObject.Find("StartPanel")).
        GameObject startPanel = SceneDll.child(gameObject, "StartPanel");
        startPanel.AddComponent<GameStartPanelDll>().enabled = false;

        // Loginregister enables it (GameObject.Find("serverListpanel2")); ServerList and CreateRole look up ServerProxy on their parent.
        serverlistPanel = SceneDll.child(gameObject, "serverListpanel2");
        GameServerDll server = serverlistPanel.AddComponent<GameServerDll>();
        server.enabled = false;

        rolePanel = SceneDll.child(gameObject, "rolePanel");
        GameRoleDll role = rolePanel.AddComponent<GameRoleDll>();
        role.serverListPanel = serverlistPanel;
        rolePanel.SetActive(false);

        server.loginPanel = startPanel;
        server.rolePanel = rolePanel;
        server.tipLbl = startPanel.transform.Find("lblTip").gameObject;

        gameObject.AddComponent<ServerProxy>();
    }

    void Update()
    {
        // The login scene's loads (start atlas, server list, configs) complete only through this.
        LoadManager.getInstance().OnFrame();
        // The frame timers (ServerProxy's heartbeat) step here too while no login-scene script does (role creation); frameHandle steps once a frame.
        FrameTimerManager.frameHandle();
    }
}
