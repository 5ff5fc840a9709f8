// Scene-side launcher of the GameLogin start panel: holds the labels and button StartPanel reads, and adds StartPanel once ServerProxy enables it.
using UnityEngine;

public class GameStartPanelDll : MonoBehaviour
{
    public UILabel lblVersion;
    public UISprite btnStart;

    void Awake()
    {
        SceneDll.child<UILabel>(gameObject, "lblTip");
        lblVersion = SceneDll.child<UILabel>(gameObject, "lblVersion");
        btnStart = SceneDll.button(gameObject, "btnStart");
    }

    void Start()
    {
        gameObject.AddComponent<StartPanel>();
    }
}
