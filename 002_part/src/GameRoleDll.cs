// Scene-side launcher of the GameLogin role creation panel: holds what CreateRole reads, and adds CreateRole when the panel is first shown.
using UnityEngine;

public class GameRoleDll : MonoBehaviour
{
    public GameObject serverListPanel;
    public GameObject model;
    public UIInput txtInput;
    public UISprite btnRandom;
    public UISprite btnBack;
    public UISprite btnStart;
    public UISprite roleImg;
    public UISprite careerDesc;

    void Awake()
    {
        model = SceneDll.child(gameObject, "model");
        model.AddComponent<ModelControl>();
        model.SetActive(false);
        // CreateRole scales and places the input's parent.
        GameObject nameBg = SceneDll.child(gameObject, "nameBg");
        GameObject input = SceneDll.child(nameBg, "txtInput");
        UILabel label = input.AddComponent<UILabel>();
        input.AddComponent<BoxCollider>();
        txtInput = input.AddComponent<UIInput>();
        txtInput.label = label;
        btnRandom = SceneDll.button(nameBg, "btnRandom");
        btnBack = SceneDll.button(gameObject, "btnBack");
        btnStart = SceneDll.button(gameObject, "btnStart");
        roleImg = SceneDll.child<UISprite>(gameObject, "roleImg");
        careerDesc = SceneDll.child<UISprite>(gameObject, "careerDesc");
        // ServerProxy shows a failed creation here (GameObject.Find("lblErrorMsg")).
        SceneDll.child<UILabel>(gameObject, "lblErrorMsg");
    }

    void Start()
    {
        gameObject.AddComponent<CreateRole>();
    }
}
