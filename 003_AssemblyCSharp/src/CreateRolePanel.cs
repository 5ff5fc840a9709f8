/*
 * A popup for choosing a role name. Start builds the background, a random-name button, a confirm
 * button and a name input limited to 6 characters, then requests a random name by notification.
 * SetRoleName puts a given name into the input, or requests another random one when the filter
 * rejects it. Confirm strips color markup and spaces from the label text and sends
 * "sChangeRoleName" when the name passes the filter and has no backslash. show darkens the scene
 * object "transparentBg" to alpha 0.8, and destroy sets it back to 0.5 after storing the name.
 */
using System;
using System.Linq;
using UnityEngine;
using AssemblyCSharp;

public class CreateRolePanel : Popup {
    private static CreateRolePanel instance;
    private UISprite transparentBg;
    private UIAtlasSimpleBg createRoleBG;
    private UISprite randomNameBtn;
    private UISprite nameBG;
    private UIInput nameInput;
    private string roleName;
    private int gender;

    /// <summary>
    /// Unity runs this before the component's first frame, so the widgets, including nameInput,
    /// exist only after that; SetRoleName and OnClick rely on them.
    /// </summary>
    private void Start() {
        transform.localPosition = new Vector3(0, 50, 0);
        transform.localScale = Vector3.one;

        createRoleBG = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("taskTrackingAtlas", "createRoleBG", "uiatlas"), 0, 0, 489, 388);
        nameBG = UICreate.createUISprite(gameObject, "select_role_bg", 0, -210);
        // OnClick tells the buttons apart by GameObject name, so the names assigned here must
        // match its switch cases.
        randomNameBtn = UICreate.createUISprite(gameObject, "random_bg1", 170, -210, OnClick);
        UIButton UIbtn = randomNameBtn.gameObject.AddComponent<UIButton>();
        UIbtn.hoverSprite = "random_bg2";
        
        randomNameBtn.name = "RandoomButton";
        randomNameBtn.depth = MainWinUtil.getMainPanelNextDepth();


        GameObject obj1 = UICreate.createGameObject(gameObject, 0, -280, 0);
        obj1.name = "Button";

        UISprite confirmButton = UICreate.createUISprite(obj1, "ConfirmButton", 0, 0, OnClick, null);
        confirmButton.name = "ConfirmButton";
        confirmButton.depth = 1;
        confirmButton.gameObject.AddComponent<UIButtonColor>();

        UILabel label1 = UICreate.createLabel(obj1, LanUtil.getValue("22"), 0, 0, 100, 30);
        label1.pivot = UIWidget.Pivot.Center;
        label1.transform.localPosition = Vector3.zero;
        label1.depth = 2;
        
        int width = 200;
        int height = 30;
        nameInput = UICreate.create<UIInput>(gameObject, -70, -210, 0);
        nameInput.name = "roleNameInput";
        nameInput.characterLimit = 6;
        UILabel nameLabel = UICreate.create<UILabel>(nameInput.gameObject, 0, 0, 0);
        nameLabel.name = "label";
        nameLabel.transform.localPosition = Vector3.one;
        nameLabel.maxLineCount = 1;

        nameInput.label = nameLabel;
        // The input needs this collider to receive clicks. The label is left-pivoted, so the box
        // center is shifted by half the width (100) to cover the 200x30 area right of the pivot.
        BoxCollider box = nameInput.gameObject.AddComponent<BoxCollider>();
        box.center = new Vector3(width / 2, 0, 1);
        box.size = new Vector3(width, height, 1);
        nameLabel.font = MyUISettings.font;
        nameLabel.pivot = UIWidget.Pivot.Left;
        nameLabel.SetDimensions(width, height);
        nameLabel.transform.localPosition = Vector3.zero;
        nameLabel.transform.localScale = Vector3.one;
        nameLabel.transform.localEulerAngles = Vector3.zero;
        nameLabel.depth = MainWinUtil.getMainPanelNextDepth();
        gender = PlayerData.getInstance().data.gender;
        // Fills the input with a random name right away; the random button sends the same
        // notification.
        AppFacade.getInstance().SendNotification("sGetPlayerRandomName");
        nameInput.onValidate = OnRoleNameValidate;
    }

    /// <summary>
    /// Accepts only characters in U+4E00..U+9FA5, ASCII letters and digits. Returning '\0' drops
    /// the typed character, so '_' or a space cannot be entered.
    /// </summary>
    private char OnRoleNameValidate(string text, int charIndex, char addedChar) {
        //如果是汉字      
        if (addedChar >= 0x4E00 && addedChar <= 0x9FA5) return addedChar;
        //如果为A-Z  
        else if (addedChar >= 65 && addedChar <= 90) return addedChar;
        //如果为a-z  
        else if (addedChar >= 97 && addedChar <= 122) return addedChar;
        //如果为0-9  
        else if (addedChar >= 48 && addedChar <= 57) return addedChar;

        // Otherwise it's an unsupported character, don't return it.    
        return '\0';
    }
    public void OnClick(GameObject go) {
        switch (go.name) {
            case "RandoomButton":
                AppFacade.getInstance().SendNotification("sGetPlayerRandomName");
                break;
            case "ConfirmButton":
                // Uses the visible label text with color tags removed, then removes every space,
                // so "Ab c" becomes "Abc".
                roleName = ChatUtil.filterColor(nameInput.label.text);
                roleName = roleName.Replace(" ", "");
                // A name that fails the filter or contains a backslash shows an alert and is not
                // sent.
                if (!FilterText.GetInstance().IsInvalid(roleName)&&!roleName.Contains("\\")) {
                    AppFacade.getInstance().SendNotification("sChangeRoleName", roleName);
                } else {
                    OperateAlert.getInstance().show(LanUtil.getValue(100686));
                }
                break;
        }
    }

    /// <summary>
    /// The nickname gets roleName, the value set by the last confirm click, while the display name
    /// takes the label text directly.
    /// </summary>
    public override void destroy() {
        PlayerData.getInstance().data.nickname = roleName;
        AppFacade.getInstance().SendNotification("refreshRoleData");
        GlobalVar.player.updateDisplayName(nameInput.label.text);
        if (transparentBg != null) {
            transparentBg.color = new Color(0, 0, 0, 0.5f);
        }
        base.destroy();     
    }

    public override void show() {
        // Prevents a second show, so the background lookup and darkening run once per opening.
        if (isShow) return;
        base.show();
        // GameObject.Find returns only active objects; when nothing matches, the background color
        // is left unchanged.
        GameObject transparentBgGo = GameObject.Find("transparentBg");
        if (transparentBgGo != null) {
            transparentBg = transparentBgGo.GetComponent<UISprite>();
            transparentBg.color = new Color(0, 0, 0, 0.8f);
        }

    }

    public void SetRoleName(string roleName) {
        if (FilterText.GetInstance().IsInvalid(roleName))
            AppFacade.getInstance().SendNotification("sGetPlayerRandomName");
        else
            nameInput.label.text = roleName;
    }
    /// <summary>
    /// The first call creates a new GameObject holding the component; its widgets are built later,
    /// in Start.
    /// </summary>
    public static CreateRolePanel getInstance() {
        if (instance == null) {
            GameObject go = new GameObject();
            instance = go.AddComponent<CreateRolePanel>();
            go.name = "CreateRolePanel";
        }
        return instance;
    }

}
