// Scene-side launcher of the GameLogin server list: holds what ServerList reads, and adds ServerList once Loginregister enables it.
using UnityEngine;

public class GameServerDll : MonoBehaviour
{
    public GameObject loginPanel;
    public GameObject rolePanel;
    public GameObject tipLbl;
    public UISprite btnStart;
    public UISprite btnBack;
    public string agent = "test";
    public string account = "acc";
    public string key = "";

    void Awake()
    {
        // ServerList takes its first child as the server list body.
        SceneDll.child(gameObject, "serverList");
        btnStart = SceneDll.button(gameObject, "btnStart");
        btnBack = SceneDll.button(gameObject, "btnBack");
    }

    void Start()
    {
        // ServerProxy.paltformLoginBack may have added it already.
        if (GetComponent<ServerList>() == null)
            gameObject.AddComponent<ServerList>();
    }
}
