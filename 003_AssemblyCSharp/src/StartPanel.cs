/*
 * Runs the start screen. Start attaches LoadResource to the parent, sizes a background to the
 * screen, adds loading effects, starts loading a scene bundle, and runs init once
 * MyUISettings.atlas3 is ready. init sets up either the normal start button or two SDK login
 * buttons, then starts the loadAtlas coroutine. Until that coroutine sets the login atlas, clicks
 * do nothing. After it loads, the panel either replays a stored switching-user message or starts a
 * login itself. ToLoginPanel hides this panel and moves its background under the new LoginPanel;
 * OnEnable moves it back.
 */
using UnityEngine;
using System;
using System.Collections;
using Ionic.Zlib;
using ICSharpCode.SharpZipLib.Zip;
using AssemblyCSharp;

public class StartPanel : MonoBehaviour
{
    /// <summary>
    /// Stays null until loadAtlas succeeds. Both click handlers check it, so early clicks do
    /// nothing except OnLoginClick's sound.
    /// </summary>
    private UIAtlas atlas = null;
	
	public UILabel lblVersion;
	
	public UISprite btnStart;
	
	private SimpleBg bg;
	
	private UIEffect loadEffect = null;
	
	private CustomInlayButton qqBtn;
	
	private CustomInlayButton wxBtn;

	// Use this for initialization
	void Start () {
	    transform.parent.gameObject.AddComponent<LoadResource>();
		
		// init cannot run without atlas3, so it is polled every 0.01 s until it gets past its own
		// null check.
		if (MyUISettings.atlas3 == null)
		{
			InvokeRepeating ("init", 0.01f, 0.01f);
		}
		else
		{
			init ();
		}

        // Example: 1920x1080 has aspect 1.78 ≥ 1.5, so the ratio is 1080/640 = 1.6875. 1024x768
        // has aspect 1.33, so the ratio is 1024/960 ≈ 1.067.
        if (((float)Screen.width / Screen.height) >= 1.5f)
            GlobalVar.scaleRatio = Screen.height / 640.0f;
        else
		    GlobalVar.scaleRatio = Screen.width / 960.0f;
		
		// For 1920x1080, fRatio = 1080/1.6875/640 = 1.0, giving a 1140x640 background. For
		// 1024x768, fRatio ≈ 1.125, giving about 1013x720.
		float fRatio = Screen.height/GlobalVar.scaleRatio/640.0f;
		bg = UICreate.createSimpleBg(gameObject, "", 0, 0, (int)(1140.0f / fRatio), (int)(Screen.height / GlobalVar.scaleRatio), 0);
		bg.Url = UrlManager.GetImagesPath("loading/login_bg.jpg");
		bg.depth = -1;
		UIEffect effect = UICreate.createEffect(gameObject, UrlManager.ModelPath("GUI_loadingPlane01", "effects/loading"), 0, 0, -50);
		if (!SDKInterface.IsDontNeedEffect)
		loadEffect= UICreate.createEffect(gameObject, UrlManager.ModelPath("GUI_DLJM_04", "effects/loading"), 0, 0, -30);

		// OnDestroy releases this same CJ_all path.
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("CJ_all", "roles"), loadBody, null, null, null, LoadRequest.DownCompleteType.PRESENT);
	}
	
	private void loadBody(LoadParam param){
	}

    /// <summary>
    /// 创建看管完成后初始化
    /// </summary>

    void init()
    {
		// Returning here leaves the repeat running. CancelInvoke then stops every pending Invoke
		// on this behaviour, so init runs its body once.
		if (MyUISettings.atlas3 == null)
			return;
	    CancelInvoke();
		
		// Requires a GameStartPanelDll on this object. Its label and sprite replace whatever was
		// set in the inspector.
		GameStartPanelDll gameStartDll = GetComponent<GameStartPanelDll>();
		lblVersion = gameStartDll.lblVersion;
		btnStart = gameStartDll.btnStart;
		
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.runInBackground = true;
		// Both buttons call OnYYBClick. The handler passes the clicked object's name ("qqLogin" or
		// "wxLogin") to SDKInterface.Login to tell them apart.
		if(SDKInterface.IsYYBLogin)
		{
			btnStart.gameObject.SetActive(false);
			qqBtn = UICreate.createCustomInlayButton(gameObject, "qqLogin", "qqLogin", "qqLogin", "", -135, -90, OnYYBClick
				, "iconantlas2", true);
			qqBtn.setDepth(30);
			qqBtn.setSize(215, 60);
			
			wxBtn = UICreate.createCustomInlayButton(gameObject, "wxLogin", "wxLogin", "wxLogin", "", 185, -90, OnYYBClick
				, "iconantlas2", true);
			wxBtn.setDepth(30);
			wxBtn.setSize(215, 60);
		}
		else
		{
			UIImageButton btn = btnStart.gameObject.AddComponent<UIImageButton>();
			btn.normalSprite = "start_btn";
			btn.hoverSprite = "start_btn_click";
			UIEventListener uiHandler = UIEventListener.Get (btnStart.gameObject);
			uiHandler.onClick = this.OnLoginClick;
		}

        lblVersion.text = Lang.getValue("107415") + AssemblyCSharp.Version.SHOW_VERSION;

        // Requires children named exactly lblTip and lblVersion, or Find returns null and this
        // line throws.
        transform.Find("lblTip").GetComponent<UILabel>().bitmapFont = MyUISettings.font;
        transform.Find("lblVersion").GetComponent<UILabel>().bitmapFont = MyUISettings.font;
        StartCoroutine(loadAtlas());

        Style.init();
    }
	
	private void OnYYBClick(GameObject go)
	{
		if (atlas != null)
        {
            AudioUtil.playBeginClickBtnSound("btn_1");
			ServerConfig.userID = "";
			SDKInterface.Login(go.name);

            // The WWW request is only started. It is never yielded and its response is not read
            // here.
            string location = "http://" + ServerConfig.center_server + "/hhsy/center/api.php?r=regstat&mac=" + SDKInfo.MACAddress + "&type=1"
				+ "&channel="  + ServerConfig.channel + "&package=" + ServerConfig.market
				+ "&imei=" + ServerConfig.IMEI;
            WWW requset = new WWW(location);
            requset.threadPriority = ThreadPriority.Normal;
		}
	}

    public void OnLoginClick(GameObject go)
    {
        if (atlas != null)
        {
            if (SDKPlatform.CUR_PLATFORM == SDKPlatformType.nosdk)
                ToLoginPanel();
			else
			{
				// Allows one SDK login per five seconds. Because time starts at 0, calls in the
				// first five seconds after launch are also skipped.
				if (Time.realtimeSinceStartup - time > 5.0f)
				{
					time = Time.realtimeSinceStartup;
					ServerConfig.userID = "";
					SDKInterface.Login();
	
					string location = "http://" + ServerConfig.center_server + "/hhsy/center/api.php?r=regstat&mac=" + SDKInfo.MACAddress + "&type=1"
						+ "&channel="  + ServerConfig.channel + "&package=" + ServerConfig.market
						+ "&imei=" + ServerConfig.IMEI;
		            WWW requset = new WWW(location);
		            requset.threadPriority = ThreadPriority.Normal;
				}
			}
				
        }

        // loadAtlas passes null when it triggers login itself, so only real clicks play a sound.
        if (go != null) AudioUtil.playBeginClickBtnSound("btn_1");
    }
	
	private float time = 0;

    IEnumerator loadAtlas()
    {
        WWW www = new WWW(UrlManager.ModuleAtlasPath("loginAntlas", "", "uiatlas").Replace("?", ""));
        yield return www;
        // On error or a missing bundle, the coroutine disposes the request and starts itself
        // again, with no retry limit.
        if (!string.IsNullOrEmpty(www.error) || www.assetBundle == null)
        {
            www.Dispose();
            StartCoroutine(loadAtlas());
            yield break;
        }
        GameObject prefab = www.assetBundle.Load("loginAntlas", typeof(GameObject)) as GameObject;
        atlas = prefab.GetComponent<UIAtlas>();

        // Unload(false) frees the bundle but keeps objects already loaded from it, so atlas stays
        // usable.
        www.assetBundle.Unload(false);
        SetSprite();

        // A pending switching-user message is handled once and cleared. Otherwise non-YYB builds
        // start the login flow at once.
        if (ServerConfig.switchingUserInfo != null)
        {
            SDKMessageHandle.HandleMessage(ServerConfig.switchingUserInfo);
            ServerConfig.switchingUserInfo = null;
        }
        else
        {
			if(!SDKInterface.IsYYBLogin)
            	OnLoginClick(null);
        }
    }
	
	void OnEnable()
	{
		// bg is null before Start runs. After ToLoginPanel has moved it, this brings it back under
		// this panel and resets its position and scale.
		if (bg != null)
		{
			bg.transform.parent = this.transform;
			bg.transform.localPosition = Vector3.zero;
			bg.transform.localScale = Vector3.one;
		}
	}

    void OnDestroy()
    {
        LoadManager.getInstance().RemoveResourceNow(UrlManager.ModelPath("CJ_all", "roles"));
    }

    void SetSprite()
    {
        btnStart.atlas = atlas;
        btnStart.spriteName = "start_btn";

        // Loginregister.atlas is set here. ToLoginPanel is only reachable after this, because
        // clicks are gated on atlas.
        Loginregister.atlas = atlas;
    }

    void ToLoginPanel()
    {
        gameObject.SetActive(false);
        Loginregister.CreateLoginPanel();

        // Depends on CreateLoginPanel having made an active object named LoginPanel; Find ignores
        // inactive objects.
        bg.transform.parent = GameObject.Find("LoginPanel").transform;
        bg.transform.localPosition = Vector3.zero;
        bg.transform.localScale = Vector3.one;
		if (!SDKInterface.IsDontNeedEffect)
        loadEffect = UICreate.createEffect(GameObject.Find("LoginPanel").gameObject, UrlManager.ModelPath("GUI_DLJM_04", "effects/loading"), 0, 0, -30);
    }
}
