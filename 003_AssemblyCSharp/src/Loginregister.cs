/*
 * Builds and runs a login panel. CreateLoginPanel makes one shared instance under "Panel", with a
 * clickable background sprite, ID and password inputs, an error label and a loading effect, and
 * sets a global scale ratio from the screen shape. Start fills the ID and password labels, marks
 * the panel connected, hooks the sprite click to onLogin and applies the static atlas to every
 * sprite below the panel. onLogin checks the input and the isConnect flag, saves the credentials,
 * then swaps this panel for the server list panel and passes it the account name.
 */
using UnityEngine;
using AssemblyCSharp;

public class Loginregister : MonoBehaviour {

    public GameObject serverlistPanel;
    /// <summary>
    /// Created once by CreateLoginPanel; later calls only reactivate it.
    /// </summary>
    private static Loginregister login = null;
    public UISprite loginSprite;
    public UILabel versionLabel;
    public UICheckbox chkBox;

    public UILabel lblLoginId;
    public UILabel lblPwd;
    public UILabel errorLabel;
    /// <summary>
    /// onLogin and registerFun only proceed when this is true; otherwise they show an error.
    /// </summary>
    private bool isConnect=false;
    
    private string userId = ServerConfig.userID;
    /// <summary>
    /// Static, so every instance shares it; setAtlas copies it to each sprite under the panel.
    /// </summary>
    public static UIAtlas atlas;
    private static UIInput serverText = null;
    private static UIInput portText = null;
    private static UIInput chatServerText = null;
    private static UIInput chatPortText = null;
    private static UIInput accountText = null;
    private static UIInput flagText = null;
    private static UIInput tickText = null;
    private static UIEffect login_effect;
    
    void Start() {
        // With no panel assigned, it is found by name, its GameServerDll is enabled, and it stays
        // hidden until login; if the lookup fails, GetComponent on null throws.
        if (serverlistPanel == null) {
            serverlistPanel = GameObject.Find("serverListpanel2");
            GameServerDll gds = serverlistPanel.GetComponent<GameServerDll>();
            gds.enabled = true;
            serverlistPanel.SetActive(false);
        }
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // In the Windows editor the ID comes from ServerConfig and the password is left as is;
        // elsewhere both come from PlayerPrefs, which onLogin writes.
        if (Application.platform == RuntimePlatform.WindowsEditor) {
            if (userId != null) {
                lblLoginId.text = ServerConfig.userID;
            }else {
                lblLoginId.text = Lang.getValue("107484");
            }
        } else {
            if(PlayerPrefs.HasKey("userId")){
                lblLoginId.text = PlayerPrefs.GetString("userId");
            }else {
                lblLoginId.text = Lang.getValue("107484");
            }

            if (PlayerPrefs.HasKey("password"))
            {
                lblPwd.text = PlayerPrefs.GetString("password");
            }
            else
            {
                lblPwd.text = "";
            }
        }
        UIEventListener uiel = UIEventListener.Get(loginSprite.gameObject);
        // Sets isConnect to true straight away, so onLogin's connection check passes.
        onConnected(null);
        uiel.onClick = onLogin;
        Style.init();

        setAtlas(this.transform);
    }

    /// <summary>
    /// Depth-first recursion over children only; the root transform's own sprite is not changed.
    /// </summary>
    private void setAtlas(Transform t) {
        for (int i = 0; i < t.childCount; ++i) {
            Transform temp = t.GetChild(i);
            UISprite us = temp.GetComponent<UISprite>();
            if (us != null) us.atlas = atlas;
            if (temp.childCount > 0) setAtlas(temp);
        }
    }

    private void initNet() {
        MsgUtil.addEventListener("loginConnection", onConnected);
        MsgUtil.addEventListener("connectError", onConnectionError);
        MsgUtil.addEventListener("50800101", loginBack);
        MsgUtil.addEventListener("50800102", registerBack);

    }

    //已经连接上服务器回调
    void onConnected(System.Object bc)
    {
        isConnect = true;
    }

    //无法连接上服务器
    void onConnectionError(System.Object evt) {
        isConnect = false;
        // The confirm button runs reLogin, which quits the application.
        TipDialog.Show(Lang.getValue("10003"), reLogin, null, Lang.getValue("10002"), "Cancel"); 
        MsgUtil.removeEventListener("connectError");
    }
    
    //游戏重新登录
    private void reLogin() {
        Application.Quit();
    }
    //登陆成功或者失败后的回掉
    void loginBack(System.Object bc) {
    }
    //注册成功或者失败后的回掉
    void registerBack(System.Object bc) {
    }
    public void onLogin(GameObject g) {
        AudioUtil.playBeginClickBtnSound("btn_1");
        if (lblLoginId.text == "") {
            errorLabel.text = Lang.getValue("107484");
        }
        else if (!isConnect)
        {
            errorLabel.text = Lang.getValue("107485");
        }
        else {
            //玩家重新登陆时  将需要重新加载服务器列表
            if(lblLoginId.text!= PlayerPrefs.GetString("userId"))ServerList.isNeedLoadServerList = true; 

            PlayerPrefs.SetString("userId", lblLoginId.text);
            PlayerPrefs.SetString("password", lblPwd.text);

            ServerConfig.userID = lblLoginId.text;
            gameObject.SetActive(false);
            serverlistPanel.SetActive(true);
            SDKPlatform.analytical("");
            ServerList serverList = serverlistPanel.GetComponent<ServerList>();
            // If ServerList is not on the panel yet, the account is set after a 0.2 s delay;
            // delayGetScript has no null check.
            if (serverList == null)
            {
                Invoke("delayGetScript", 0.2f);
            }
            else
            {
                delayGetScript();
            }
        }
    }

    private void delayGetScript()
    {
        ServerList serverList = serverlistPanel.GetComponent<ServerList>();
        serverList.account = ServerConfig.userID;
    }
    
    public void registerFun() {
        // Checks the same things as onLogin but does nothing when they pass.
        if (lblLoginId.text == "") {
            errorLabel.text = Lang.getValue("107484");
        }
        else if (!isConnect)
        {
            errorLabel.text = Lang.getValue("107485");
        }
        else {
        }
    }

    public static void CreateLoginPanel() {
        if (login == null) {
            login = UICreate.create<Loginregister>(GameObject.Find("Panel"));
            login.name = "LoginPanel";

            // Background sprite at offset (8, -68), 512x96; the BoxCollider (140x68, centred 128
            // units to the right) is what takes the click.
            login.loginSprite = UICreate.create<UISprite>(login.gameObject,8,-68);
            login.loginSprite.name = "LoginBg";
            login.loginSprite.spriteName = "login_bg0";
            login.loginSprite.SetDimensions(512, 96);
            BoxCollider bc = login.loginSprite.gameObject.AddComponent<BoxCollider>();
            bc.center = new Vector3(128, 5, 0);
            bc.size = new Vector3(140, 68, 0);
 
            UIInput lblUserId = UICreate.createUIInput(login.gameObject, false, -125, -48, 200, 30);
            lblUserId.name = "LoginID";
			lblUserId.maxBytes = 1000;

            UIInput lblLoginPwd = UICreate.createUIInput(login.gameObject, false, -125, -82, 200, 30);
            lblLoginPwd.name = "LoginPwd";
            lblLoginPwd.inputType = UIInput.InputType.Password;

            login.lblLoginId = lblUserId.label;
            login.lblPwd = lblLoginPwd.label;
            login.errorLabel = UICreate.createLabel(login.gameObject, "", -125, -116);
			login_effect = UICreate.createEffect(login.gameObject, UrlManager.ModelPath("GUI_loadingPlane01", "effects/loading"));
			// Ratio 1.5 or wider scales by height: 1920x1080 gives 1.78, so 1080/640 = 1.6875.
			// Narrower screens scale by width: 1024x768 gives 1.33, so 1024/960 ≈ 1.067.
			if(((double)Screen.width)/Screen.height >=1.5)
				GlobalVar.scaleRatio = Screen.height/640f;
			else
				GlobalVar.scaleRatio = Screen.width/960f;
        }
        else login.gameObject.SetActive(true);
    }
}
