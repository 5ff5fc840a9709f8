/*
 * Builds and runs the character-creation screen. Start takes widget references from the
 * GameRoleDll component on the same object and lays out the background, a description image and
 * three career icons relative to the screen edges. It then wires the button handlers, picks a
 * random career and asks for a random name. Clicking an icon runs careerChange, which highlights
 * that icon, swaps the description image and switches the preview model when the career changes.
 * The shared career field is what onStart and EnterGame send to the ServerProxy on the parent
 * object.
 */
using UnityEngine;
using AssemblyCSharp;

public class CreateRole : MonoBehaviour {

    public GameObject serverListPanel;
	public GameObject model;
	public UIInput txtInput;
	public UISprite btnRandom;
	public UISprite btnBack;
	public UISprite btnStart;
    public UISprite roleImg;
    public SimpleBg careerDesc;
    public UISprite desc2;
    public UISprite careerData;

	private UISprite dataBg;
	private RoleName randomName;
    private UIAtlas atlas;
    private System.Collections.Generic.List<UISprite> careerList;
    /// <summary>
    /// 1-based career index into careerList (1 to 3). The starting value 2 only picks the first
    /// description image, before Start replaces it with a random career.
    /// </summary>
    private int career = 2;

    /// <summary>
    /// Starts at 0, so the first careerChange always counts as a new career and loads the model.
    /// </summary>
    private int LastCareer = 0;

    private bool isInit = false;
    private string lastName;
    private float scale;
    private float left;
    private float top;
    private ModelControl mcScript;

    /// <summary>
    /// Set by careerChange; when true, the preview model is not reloaded.
    /// </summary>
    private bool isTheSameMusic = false;

	// Use this for initialization
	void Start () 
    {
        QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
        QualitySettings.blendWeights = BlendWeights.FourBones;
        // -1 is Unity's SleepTimeout.NeverSleep, so the screen never dims while this scene is
        // open.
        Screen.sleepTimeout = -1;
        Application.runInBackground = true;

        ActivityIndicatorPrefab.Hide();

		// Every public widget field below is overwritten from this component, so GameRoleDll must
		// sit on the same GameObject.
		GameRoleDll roleDllScript = GetComponent<GameRoleDll>();
		serverListPanel = roleDllScript.serverListPanel;
		model = roleDllScript.model;
		txtInput = roleDllScript.txtInput;
		btnRandom = roleDllScript.btnRandom;
        btnRandom.transform.localPosition = new Vector3(138, 0, 0);
		btnBack = roleDllScript.btnBack;
		btnStart = roleDllScript.btnStart;

        // ResetBtnStart runs half a second later and resizes the start button to 196x60.
        this.Invoke("ResetBtnStart", 0.5F);        
		roleImg = roleDllScript.roleImg;
        this.desc2 = roleDllScript.careerDesc;
        this.scale = GlobalVar.scaleRatio;
		// Half-screen extents in UI units; with a 1136-pixel width and scale 1, left is -568.
		// Later positions are offsets from these edges.
		this.left = -Screen.width / this.scale / 2;
        this.top = Screen.height / this.scale / 2;

        float right = Screen.width / this.scale / 2f;
        float bottom = -Screen.height / this.scale / 2f;

        this.atlas = Loginregister.atlas;
        this.randomName = new RoleName();
        SimpleBg bg = null;
        UIEffect effect = null;

        // Below a 1.5 aspect (4:3 is about 1.33), the background keeps its 1136 width but its
        // height stretches to the full screen height (top - bottom). Wider screens use a fixed
        // 1136x640.
        if (((float)Screen.width / Screen.height) < 1.5f)
        {
            //UI背景图
            bg = UICreate.createSimpleBg(gameObject, UrlManager.GetImagesPath("loading/role_bg.jpg"), 0, 0, 1136, (int)(this.top - bottom), 0);
            bg.depth = -1;
            effect = UICreate.createEffect(gameObject, UrlManager.ModelPath("GUI_loadingPlane00", "effects/loading"), 0, 0, 0);
            
        }
        else
        {
            //UI背景图
            bg = UICreate.createSimpleBg(gameObject, UrlManager.GetImagesPath("loading/role_bg.jpg"), 0, 0, 1136, 640, 0);
            bg.depth = -1;
            effect = UICreate.createEffect(gameObject, UrlManager.ModelPath("GUI_loadingPlane00", "effects/loading"), 0, 0, 0);
        }
        
        // Built with the starting career, then refreshed by careerChange on every selection.
        careerDesc = UICreate.createSimpleBg(gameObject, UrlManager.GetImagesPath("loading/career_desc_" + career + ".png"), (int)(this.left + 125), (int)(this.top - 314), 0, 0, 0);
        careerDesc.name = "careerDesc";
        careerDesc.transform.localEulerAngles = new Vector3(0, 0, 1.5F);
        this.careerDesc.depth = 1;

        careerList = new System.Collections.Generic.List<UISprite>();
        UISprite careerSprite;
        for (int i = 1; i <= 3; i++)
        {
            // Icons career_1 to career_3 are stacked 80 units in from the right edge, with icon i
            // at top - 155*i. For example, top 320 gives 165, 10 and -145. Each click calls
            // careerChange.
            careerSprite = UICreate.createUISprite(gameObject, "career_" + i, right - 80, (int)(i * -155 + this.top), careerChange, atlas, 0);
            careerSprite.depth = 3;
            careerList.Add(careerSprite);
        }

		txtInput.characterLimit = 12;
        // Names are capped at 12 characters and also at 12 bytes.
        txtInput.maxBytes = 12;
		txtInput.GetComponent<UILabel>().bitmapFont = MyUISettings.font;
		txtInput.transform.parent.localScale = new Vector3(this.scale, this.scale, this.scale);
		txtInput.transform.parent.localPosition = new Vector3(0, (int)(bottom + 60));
		// The collider is scaled by the same factor as the input's parent, so the tap area matches
		// the scaled field.
		txtInput.gameObject.GetComponent<BoxCollider>().size = new Vector3((int)(130 * this.scale), (int)(50 * this.scale));
	
        // Layer 8 is set on this object and its direct children only, not on deeper descendants.
        gameObject.layer = 8;
        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).gameObject.layer = 8;
        
        model.SetActive(true);

        
        //修改左下角按钮图片
        btnBack.SetDimensions(102, 66);
        btnBack.spriteName = "back_btn";

        btnBack.transform.localPosition = new Vector3((int)(this.left + 80), (int)(this.top - 35), 0);

        UIEventListener.Get(btnRandom.gameObject).onClick = this.onRandom;
        UIEventListener.Get(btnRandom.gameObject).onPress = this.onRandomPress;
        UIEventListener.Get(btnBack.gameObject).onClick = this.onBack;
        UIEventListener.Get(btnBack.gameObject).onPress = this.onBackPress;
		UIEventListener.Get(btnStart.gameObject).onClick = this.onStart;
        UIEventListener.Get(btnStart.gameObject).onPress = this.onStartPress;

        txtInput.onValidate = this.OnRoleNameValidate;
        UIEffect btnGlow = UICreate.createEffect(btnStart.gameObject, UrlManager.ModelPath("GUI_CJ_buttonGlow", "effects"), 0, 0, 0);

        // Random.Range with int arguments excludes the maximum, so this gives 1 to 3. The choice
        // is saved and applied as if that icon had been clicked.
        career = UnityEngine.Random.Range(1, 4);
        PlayerPrefs.SetInt("career", career);
        this.careerChange(careerList[career-1].gameObject);
        this.transform.parent.gameObject.GetComponent<ServerProxy>().getRandomName(1);
        
        if (!isInit)
        {
            // Recursively gives every UISprite under this object the login atlas.
            this.setAtlas(transform);
            isInit = true;
        }

        btnStart.transform.localPosition = new Vector3((int)(right - 130), (int)(bottom + 60), 0);
        ConfigManager.getInstance().init();
	}

    private void ResetBtnStart()
    {
        btnStart.SetDimensions(196, 60);   
    }

    void Update()
    {
        ConfigManager.getInstance().OnFrame();
    }
	
    /// <summary>
    /// Accepts CJK ideographs U+4E00 to U+9FA5, ASCII letters and digits. Returning '\0' tells the
    /// input to drop the typed character.
    /// </summary>
    private char OnRoleNameValidate(string text, int charIndex, char addedChar)
    {
        if (addedChar >= 0x4e00 && addedChar <= 0x9fa5) return addedChar;
		if(addedChar >= 'A' && addedChar <= 'Z') return addedChar;
		if(addedChar >= 'a' && addedChar <= 'z') return addedChar;
		if(addedChar >= '0' && addedChar <= '9') return addedChar;	
		return '\0';
    }

    /// <summary>
    /// Depth-first walk over all descendants; children without a UISprite are skipped, but their
    /// own children are still visited.
    /// </summary>
    private void setAtlas(Transform t)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            UISprite sprite = child.GetComponent<UISprite>();
            if (sprite != null)
                sprite.atlas = atlas;
            if (child.childCount > 0)
                this.setAtlas(child);
        }
    }

    void careerChange(GameObject go)
    {
        // Clicks from an object named career_4 are ignored.
        if (go.name == "career_4") { return; }
        // Fetched on each call; if the model has no ModelControl, the highlight still changes but
        // the model does not.
        mcScript  = model.GetComponent<ModelControl>();
        AudioUtil.playBeginClickBtnSound("btn_1");
        // The selected icon gets its plain sprite and the others get the "_2" variant. All stay
        // 112x112.
        for (int i = 0; i < careerList.Count; i++)
        {
            if (careerList[i].gameObject == go)
            {
                career = i + 1;
                careerList[i].spriteName = "career_" + (i + 1);
                careerList[i].SetDimensions(112, 112);
                // Clicking the already-selected career again sets isTheSameMusic, so setModel
                // below is skipped.
                if (this.LastCareer == career)
                {
                    this.isTheSameMusic = true;
                }
                else
                {
                    this.LastCareer = career;
                    this.isTheSameMusic = false;
                }
            }
            else
            {
                careerList[i].spriteName = "career_" + (i + 1) + "_2";
                careerList[i].SetDimensions(112, 112);
            }
        }
        
        // The description image is swapped by URL; all three careers use the same 218x338 size.
        careerDesc.Url = UrlManager.GetImagesPath("loading/career_desc_" + career + ".png");
        if (career == 1)
        {
            careerDesc.setSize(218, 338);
        }
        else if (career == 2)
        {
            careerDesc.setSize(218, 338);
        }
        else if (career == 3)
        {
            careerDesc.setSize(218, 338);
        }
        if (mcScript != null && !this.isTheSameMusic)
            mcScript.setModel(this.career);
    }
    public void onRandom(GameObject g)
    {
        // Careers 1 and 2 request a name with argument 1, career 3 with argument 2.
        if (career == 1 || career == 2)
            this.transform.parent.gameObject.GetComponent<ServerProxy>().getRandomName(1);
        else
            this.transform.parent.gameObject.GetComponent<ServerProxy>().getRandomName(2);
    }

    /// <summary>
    /// Overwrites whatever the player typed.
    /// </summary>
    public void setRandomName(string name)
    {
        txtInput.value = name;
    }

    private float lastTime = -5f;
    public void onStart(GameObject g)
    {
        mcScript = model.GetComponent<ModelControl>();
        // The space-stripped copy is used only for the checks below; the create request sends
        // txtInput.value as typed.
        string name = txtInput.value.Replace(" ", "");
        if (name.Length == 0)
        {
            OperateAlert.getInstance().show(Lang.getValue("107478"));
            return;
        }
        else if (FilterText.GetInstance().IsInvalid(name, true) || name.Contains("\\"))
        {
            OperateAlert.getInstance().show(Lang.getValue("100686"));
            return;
        }
        // Requests are throttled to one per 3 seconds. lastTime starts at -5, so the first press
        // always passes. After a press at 10.0, a press at 11.5 is ignored and one at 13.1 is
        // sent. Validation alerts still show during the wait.
        if ((Time.realtimeSinceStartup - lastTime) < 3) return;
        lastTime = Time.realtimeSinceStartup;
        AudioUtil.playBeginClickBtnSound("btn_1");
        ActivityIndicatorPrefab.Show(gameObject);
        this.transform.parent.gameObject.GetComponent<ServerProxy>().createRole(RoleUtil.gatewayIP, RoleUtil.gatewayPort, txtInput.value, career);
    }

    void onStartPress(GameObject go, bool state)
    {
        btnStart.spriteName = state ? "createRoleSelect" : "createRole"; 
    }

    /// <summary>
    /// Removes itself from the "default" frame timer so it fires only once, then creates a role on
    /// the single-server address with an empty name.
    /// </summary>
    public void EnterGame()
    {
        FrameTimerManager.getInstance("default").remove(EnterGame);
        this.transform.parent.gameObject.GetComponent<ServerProxy>().createRole(ServerConfig.single_server, ServerConfig.single_port, "", career);
    }

    /// <summary>
    /// Hides the preview model and this panel, shows the server list again and drops the validation
    /// connection.
    /// </summary>
    void onBack(GameObject g)
    {
        model.GetComponent<ModelControl>().setVisible(false);
        gameObject.SetActive(false);
        serverListPanel.SetActive(true);
        this.transform.parent.gameObject.GetComponent<ServerProxy>().breakValidationCon();
        AudioUtil.playBeginClickBtnSound("btn_1");
    }
    void onBackPress(GameObject go, bool state)
    {
        btnBack.spriteName = state ? "backSelect" : "back";
    }
    void onRandomPress(GameObject go, bool state)
    {        
        btnRandom.spriteName = state ? "random_select" : "random_bg2";
    }

    private void OnDestroy()
    {        
    }
}
