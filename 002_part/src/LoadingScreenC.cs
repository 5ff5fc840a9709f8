/*
 * Shows a full-screen NGUI loading overlay as a lazily created singleton, with a background image,
 * a black backing sprite, a progress bar, a rotating tip line and a collider that catches input.
 * getInstance creates the object, and Unity runs Start afterwards, so any show or setPrgress call
 * made before then only stores values (_type, barStr, barValue, isBarVisible) that Start applies.
 * show picks the background, moves the main UI away and starts timers for tips, the minimum
 * display time and, for some types, an automatic hide. hide fades out only once the minimum time
 * has passed, and changeScene re-parents the overlay and destroys the previous scene's root
 * objects.
 */
using UnityEngine;

/// <summary>
/// 加载和进度条界面
/// </summary>
public class LoadingScreenC : MonoBehaviour
{
    /// <summary>
    /// Seconds after show before hide runs on its own; this is only scheduled for types other than
    /// 0 and 2.
    /// </summary>
    private const float MAXDELAY_TIME = 13;
    /// <summary>
    /// Seconds the overlay must stay up; a hide requested earlier is held back until canHideFunc
    /// runs.
    /// </summary>
    private const float MINDELAY_TIME = 1;

    /// <summary>
    /// Type values passed to show and changeScene; show also treats 0 and 2 as the types without an
    /// auto-hide.
    /// </summary>
    public const int BEGIN_LOAD = 0;

    public const int ENTER_LOAD = 1;

    public const int CODE_UPDATE = 2;

    public const int LOGIN = 3;
    private int msgIndex;

    /// <summary>
    /// Tips shown under the bar; onFrame picks one at random, so the same tip can come up twice in
    /// a row.
    /// </summary>
    private string[] msgArr = new string[]{
		"无尽试炼副本产出悟性可用于提升技能",
		"参加无量圣地副本可获得丰厚的铜钱奖励",
		"宠物提升材料可在灵兽岛副本中获得",
		"参加断魂桥副本可获得大量的强化石",
		"死亡荒漠副本产出大量的洗练石",
		"寒冰炼狱副本产出各种珍贵的宝石",
		"装备升阶所需的升阶石可以通过分解装备和藏宝库获得",
		"每天的副本购买次数有限，不容错过",
		"提升VIP等级可增加副本购买次数",
		"武器强化到+8，+16和+24会有超炫特效",
		"藏宝库可获得大量的装备和珍贵的炼晶石",
		"分解紫装和橙装可获得珍贵的升阶石和炼晶石",
		"可在奖励-商店中花费铜币购买药品、卷轴和装备等",
		"橙色装备是最强的装备",
		"强化装备可获得大量属性",
		"装备继承可将强化、洗练、幸运属性转移到新装备上",
		"幸运值可以提高出最大攻击的概率",
		"悟性可通过无尽试炼和竞技场获得",
		"坐骑进化可获得大量属性和超炫外形",
		"宠物融合可提升主宠的资质",
		"积极参加仙盟活动可获得大量仙盟贡献",
		"仙盟贡献可用于学习仙盟技能和购买仙盟商店的物品",
		"每天20：30的武道会，可与各路高手一较高下",
		"每周二，四，六21点的仙域争霸，第一仙盟的荣誉之战",
		"竞技场每天结算一次，根据排名可获得大量的悟性和铜钱奖励",
		"游戏比较卡的时候可在“性能设置”处对显示进行屏蔽",
		"完成每天的环式和试炼任务可获得大量经验",
		"挑战boss可获得大量的珍稀装备",
		"提升VIP等级可领取丰厚奖励和永久享受各种特权",
		"切换PK模式可攻击相应的玩家",
		"恶意杀人会增加杀戮值",
		"击杀其他玩家有几率爆出其身上装备和背包物品"
	};
    private string barStr = string.Empty;
    #region 静态成员

    private static LoadingScreenC instance;
    private UILabel tipsLabel;
    private BoxCollider panelCollider;
    #endregion
    #region 成员
    public static bool isShow;
    private UIPanel txtContain;
    private UIPanel effectContain;
    private UISprite transparentBg;
    private LoadProgressBarC loadBar;
    public static bool isChangeScene = false;
    public static Color bgColor = new Color(0f, 0f, 0f, 1f);
    private int bgWidth = 1136;
    private int bgHeight = 640;
    /// <summary>
    /// 0 during the update check and 50 for other types, set in show; the effect panel and bar sit
    /// 1 and 3 above it.
    /// </summary>
    private int uiPanelDepth = 0;
    private GameObject go;
    public int barValue;
    private bool isBarVisible;
    /// <summary>
    /// Last type given to show; Start reads it to choose background images, so calling show before
    /// Start runs affects the first build.
    /// </summary>
    private int _type;
    /// <summary>
    /// Set by canHideFunc once MINDELAY_TIME has passed since show; hide fades out only while this
    /// is true.
    /// </summary>
    private bool canHide = false;
    /// <summary>
    /// Set by every hide call, even one that cannot fade yet, so canHideFunc knows a hide is
    /// pending and replays it.
    /// </summary>
    private bool isForBidden = false;
    /// <summary>
    /// Panel alpha during the fade; show resets it to 1 and downAlpla lowers it.
    /// </summary>
    private float currentAlpla = 1;


    private SimpleBg bgs;
    private SimpleBg bgs2;

    private UITexture bgLoading;
    private bool hasBg = false;
    #endregion

    private static GameObject login_bgPanel;
    private static GameObject login_cam;
    private static GameObject login_model;
    private static GameObject login_Root;

    private GameObject mainUI;
    private Vector3 pos;

    void Start()
    {
        #region
        txtContain = NGUITools.AddChild<UIPanel>(gameObject);
        txtContain.name = "mcContain";
        txtContain.transform.localPosition = new Vector3(0, 0, 0);
        txtContain.transform.localScale = Vector3.one;
        txtContain.depth = uiPanelDepth;
        txtContain.renderQueue = UIPanel.RenderQueue.StartAt;
        // StartAt with 3500 gives this panel a fixed render queue of its own.
        txtContain.startingRenderQueue = 3500;
        txtContain.transform.localPosition = new Vector3(0, 0, 0);

        tipsLabel = UICreateC.createLabel(txtContain.gameObject, string.Empty, 0, -Screen.height / 2, 100, 30);
        tipsLabel.pivot = UIWidget.Pivot.Center;
        tipsLabel.alignment = NGUIText.Alignment.Center;
        tipsLabel.effectStyle = UILabel.Effect.None;
        tipsLabel.color = Color.green;
        tipsLabel.depth = 2;
        tipsLabel.fontSize = 25;
        tipsLabel.bitmapFont = MyUISettings.assetFont;

        // bgs2 only gets an image for type 1; randomBgPic later chooses between it and bgs.
        bgs2 = UICreateC.createSimpleBgC(txtContain.gameObject, string.Empty, 0, 0, Screen.width, Screen.height);
        bgs2.loadOverFun = this.loadBgComplete;
        bgs2.depth = 0;
        bgs2.transform.localPosition = Vector3.zero;
        if (_type == 1)
        {
            bgs2.Url = "loading/loading3.jpg";
        }
        bgs2.gameObject.SetActive(false);
        bgs = UICreateC.createSimpleBgC(txtContain.gameObject, string.Empty, 0, 0, Screen.width, Screen.height);
        bgs.loadOverFun = this.loadBgComplete;
        bgs.depth = 0;
        bgs.transform.localPosition = Vector3.zero;
        // Types 0 and 2 use loading1 on bgs; any other type, including 1, uses loading2.
        if (_type == 0)
        {
            bgs.Url = "loading/loading1.jpg";
        }
        else if (_type == 2)
        {
            bgs.Url = "loading/loading1.jpg";
        }
        else
        {
            bgs.Url = "loading/loading2.jpg";
        }
        if (_type != 1)
        {
            bgs.gameObject.SetActive(true);
        }
        // Has no effect unless _type is 1, and then picks which of the two backgrounds is visible.
        randomBgPic();
        effectContain = NGUITools.AddChild<UIPanel>(gameObject);
        effectContain.name = "effectContain";
        effectContain.transform.localPosition = new Vector3(0, 0, 0);
        effectContain.transform.localScale = Vector3.one;
        effectContain.depth = uiPanelDepth + 1;
        #endregion
        // The black backing sprite is only made when the shared atlas is loaded.
        if (MyUISettings.atlas != null)
        {
            transparentBg = UICreateC.createUISprite(txtContain.gameObject, "black_bg", 480f, -320f);
            transparentBg.name = "transparentBg";
            transparentBg.atlas = MyUISettings.atlas;
            transparentBg.type = UISprite.Type.Sliced;
            transparentBg.spriteName = "black_bg";
            transparentBg.pivot = UIWidget.Pivot.TopLeft;
            transparentBg.color = bgColor;
            transparentBg.depth = 0;
            // Sized 10 larger than the screen and placed with a top-left pivot at minus 5, so it
            // overhangs every edge by 5 units.
            transparentBg.SetDimensions(Screen.width + 10, Screen.height + 10);
            transparentBg.transform.localPosition = new Vector3(-(5 + Screen.width / 2), (5 + Screen.height / 2), 0);
        }
       
        // Scale of a 1136x640 layout fitted to the current screen; it sets the bar and tip
        // positions below.
        float scale = MainWinUtil.calWinScale(1136, 640, true, Screen.width, Screen.height);
        float posY = -Screen.height / 2 + 55 * scale;
        // The bar sits 55 scaled units above the bottom edge, with x offset left by half of 605
        // scaled units.
        loadBar = UICreateC.create<LoadProgressBarC>(txtContain.gameObject, (int)(-605 * scale / 2f), posY);
        loadBar.name = "loadBar";
        loadBar.setDepth(uiPanelDepth + 3);
        loadBar.setText(barStr);
        loadBar.setValue(barValue);
        loadBar.gameObject.SetActive(isBarVisible);

        // Full-screen collider on the root object so taps do not reach the UI behind the overlay.
        panelCollider = NGUITools.AddWidgetCollider(gameObject);

        panelCollider.center = new Vector3(0, 0, 0);
        panelCollider.size = new Vector3(Screen.width, Screen.height, 0);

        bgWidth = (int)(1136f * scale);
        bgHeight = (int)(640 * scale);
        bgs.setSize(bgWidth, Screen.height);
        bgs2.setSize(bgWidth, Screen.height);
        // Tip label goes 30 scaled units above the bar; the scale is only clamped to at least 1
        // afterwards, for the label's size.
        tipsLabel.transform.localPosition = new Vector3(0f, posY + 30 * scale, 0);
        if (scale < 1f) scale = 1.0f;
        tipsLabel.transform.localScale = Vector3.one * scale;
        onFrame();
    }
    void onFrame()
    {
        // Random.Range with ints excludes the upper bound, so every index in msgArr can be chosen.
        msgIndex = UnityEngine.Random.Range(0, msgArr.Length);
        if (tipsLabel != null)
        {
            tipsLabel.text = msgArr[msgIndex].ToString();
        }
    }
    void randomBgPic()
    {
        if (bgs2 == null || bgs == null) return;
        // Only type 1 swaps backgrounds at random.
        if (_type != 1) return;
        // Values 0 to 9: 6 to 9 (four in ten) show bgs, 0 to 5 (six in ten) show bgs2.
        int a = UnityEngine.Random.Range(0, 10);
        if (a > 5)
        {
            bgs2.gameObject.SetActive(false);
            bgs.gameObject.SetActive(true);
        }
        else
        {
            bgs2.gameObject.SetActive(true);
            bgs.gameObject.SetActive(false);
        }
    }
    void loadBgComplete(string path)
    {
    }
    /// <summary>
    /// Builds the overlay on first use under the object named "Anchor"; if no such object exists,
    /// reading its layer throws.
    /// </summary>
    public static LoadingScreenC getInstance()
    {
        if (instance == null)
        {
            GameObject go;
            go = new GameObject();
            instance = go.AddComponent<LoadingScreenC>();
            go.name = "LoadingScreenC";
            go.transform.localScale = new Vector3(1, 1, 1);
            instance.go = go;
            instance.go.transform.localScale = Vector3.one;
            GameObject anchorGo = GameObject.Find("Anchor");
            instance.go.layer = anchorGo.layer;
            instance.go.transform.parent = anchorGo.transform;
            // Set after parenting, so the position is relative to the anchor.
            go.transform.localPosition = new Vector3(0, 0, -200);
        }
        return instance;
    }

    public void setPrgress(string str, int value)
    {
        isBarVisible = true;
        barStr = str;
        // Only the upper bound is clamped, so 150 becomes 100 while negative values pass through.
        if (value > 100) value = 100;
        barValue = value;
        // Before Start builds loadBar, the values stored above are applied by Start instead.
        if (loadBar)
        {
            loadBar.gameObject.SetActive(true);
            loadBar.setText(str);
            loadBar.setValue(value);
        }
    }

    public void show(int type = 1, int pro = 100)
    {
        // While already showing, every type except 0 is ignored; type 0 (update check) always
        // re-applies.
        if (isShow && type != 0)
        {
            return;
        }
        // Restarts the tip rotation so tips change every 3 seconds from this call, and one is
        // shown at once.
        CancelInvoke("onFrame");
        InvokeRepeating("onFrame", 3f, 3f);
        onFrame();

        if (type == 1)
        {
            randomBgPic();
        }
        else if (type == 0 || type == 2)
        {
            if (bgs2 != null)
            {
                bgs2.gameObject.SetActive(false);
            }
            if (bgs != null)
            {
                bgs.gameObject.SetActive(true);
            }
        }
        else
        {
            if (bgs2 != null)
            {
                bgs2.gameObject.SetActive(false);
            }
            if (bgs != null)
            {
                bgs.gameObject.SetActive(false);
            }
        }
        SetIsHideMainUI(true);
        gameObject.SetActive(true);
        isShow = true;
        currentAlpla = 1;
        _type = type;
        float s;
        // Fits a 960x640 design. Example: 1920x1080 has a ratio of about 1.78, at least 1.5, so s
        // = 1080 / 640 = 1.6875 and the root is scaled by about 0.59.
        if ((double)Screen.width / Screen.height >= 3.0 / 2.0)
        {
            s = Screen.height / 640f;
        }
        else
        {
            s = Screen.width / 960f;
        }
        if (type == 0)
        {
            uiPanelDepth = 0;
            setPrgress("正在检查更新.....", pro);
        }
        else
        {
            uiPanelDepth = 50;
            setPrgress("加载中.....", pro);
        }


        instance.go.transform.localScale = new Vector3(1f / s, 1f / s, 1f / s);
        // Panels only exist after Start, so the first show before Start skips this and Start uses
        // the stored depth.
        if (txtContain != null)
        {
            txtContain.alpha = currentAlpla;
            txtContain.depth = uiPanelDepth;
            effectContain.depth = uiPanelDepth + 1;
            if (loadBar != null)
            {
                loadBar.setDepth(uiPanelDepth + 3);
            }
        }
        canHide = false;
        isForBidden = false;
        // Old hide timers are cancelled so a previous show cannot hide this one early.
        CancelInvoke("canHideFunc");
        CancelInvoke("hide");
        if (type == 0 || type == 2)
        {

        }
        else
        {
            Invoke("hide", MAXDELAY_TIME);
        }
        // The minimum-time timer runs for every type, including 0 and 2, which have no auto-hide.
        Invoke("canHideFunc", MINDELAY_TIME);
    }
    #region Change Scene
    /// <summary>
    /// Each branch moves the overlay under the anchor of the scene being entered and then removes
    /// the old scene's objects.
    /// </summary>
    public void changeScene(int oldType, int newType)
    {
        GameObject anchorGo;

        if (oldType == LoadingScreenC.CODE_UPDATE)
        {
            anchorGo = GameObject.Find("AutoUpdate/Camera/Anchor");
            if (anchorGo != null && instance != null)
            {
                instance.go.layer = anchorGo.layer;
                instance.go.transform.parent = anchorGo.transform;
                instance.go.transform.localScale = Vector3.one;
                instance.go.transform.localPosition = new Vector3(0, 0, -200);
            }
            // Type 0 passes the isShow guard, so the update-check screen is always applied here.
            getInstance().show(LoadingScreenC.BEGIN_LOAD, 100);

            GameObject atlasGo = GameObject.Find("codeUpdate");
            GameObject rootGo = GameObject.Find("CodeUpdate");
            if (atlasGo != null)
            {
                UnityEngine.GameObject.Destroy(atlasGo);
            }
            if (rootGo != null)
            {
                UnityEngine.GameObject.Destroy(rootGo);
            }
        }
        // Leaving the update check hides the overlay; the hide waits for canHideFunc if the
        // minimum time has not passed.
        if (oldType == LoadingScreenC.BEGIN_LOAD)
        {
            anchorGo = GameObject.Find("UI Root (2D)/Camera/Anchor");
            if (anchorGo != null && instance != null)
            {
                instance.go.layer = anchorGo.layer;
                instance.go.transform.parent = anchorGo.transform;
                instance.go.transform.localScale = Vector3.one;
                instance.go.transform.localPosition = new Vector3(0, 0, -200);
            }
            getInstance().hide();

            GameObject atlasGo = GameObject.Find("autoUpdate");
            GameObject rootGo = GameObject.Find("AutoUpdate");

            if (atlasGo != null)
            {
                UnityEngine.GameObject.Destroy(atlasGo);
            }
            if (rootGo != null)
            {
                UnityEngine.GameObject.Destroy(rootGo);
            }
        }



        if (oldType == LoadingScreenC.LOGIN)
        {
            anchorGo = GameObject.Find("UI Root (2D)/Camera/Anchor");
            if (anchorGo != null && instance != null)
            {
                instance.go.layer = anchorGo.layer;
                instance.go.transform.parent = anchorGo.transform;
                instance.go.transform.localScale = Vector3.one;
                instance.go.transform.localPosition = new Vector3(0, 0, -200);
            }
            // Entering the game shows type 1 with progress 0, which also starts the 13-second
            // auto-hide.
            getInstance().show(LoadingScreenC.ENTER_LOAD, 0);

            if (login_bgPanel != null)
            {
                UnityEngine.GameObject.Destroy(login_bgPanel);
            }
            if (login_cam != null)
            {
                UnityEngine.GameObject.Destroy(login_cam);
            }
            if (login_model != null)
            {
                UnityEngine.GameObject.Destroy(login_model);
            }
            if (login_Root != null)
            {
                UnityEngine.GameObject.Destroy(login_Root);
            }
        }
    }
    #endregion
    /// <summary>
    /// Marks the minimum time as passed and runs a hide that was asked for earlier.
    /// </summary>
    void canHideFunc()
    {
        CancelInvoke("canHideFunc");
        canHide = true;
        if (isForBidden)
        {
            hide();
        }
    }

    public void hide()
    {
        // The main UI comes back at once, before the fade starts or even when the fade is held
        // back.
        SetIsHideMainUI(false);
        isForBidden = true;

        isBarVisible = false;
        // When isShow is false this does nothing, and when canHide is false the hide waits for
        // canHideFunc.
        if (canHide && isShow)
        {
            isShow = false;
            CancelInvoke("hide");
            CancelInvoke("downAlpla");
            // Each 0.1 s tick lowers alpha by 0.2, so the fade lasts roughly half a second.
            InvokeRepeating("downAlpla", 0.1f, 0.1f);
        }
    }
    void downAlpla()
    {
        currentAlpla = currentAlpla - 0.2f;
        // At zero the whole object is switched off and the timer stops; the alpha is still written
        // below.
        if (currentAlpla <= 0)
        {
            gameObject.SetActive(false);
            currentAlpla = 0;
            CancelInvoke("downAlpla");
        }
        txtContain.alpha = currentAlpla;
    }


    private void SetIsHideMainUI(bool isHide)
    {
        // Looks the main UI up by name once and saves its position as the place to return it to.
        if (mainUI == null)
        {
            mainUI = GameObject.Find("mainUI");
            if (mainUI != null)
            {
                pos = mainUI.transform.localPosition;
            }
        }


        if (mainUI != null)
        {
            if (isHide)
            {
                // Hides the main UI by moving it to x 1500 rather than deactivating it.
                mainUI.transform.localPosition = new Vector3(1500f, 0f, 0f);
            }
            else
            {
                mainUI.transform.localPosition = pos;
            }
        }
    }

    /// <summary>
    /// Tears down the overlay; clearing instance makes the next getInstance build a new one.
    /// </summary>
    public void dispose()
    {
        // Restores the main UI; the fade timers it may start are cancelled just below.
        hide();
        isShow = false;
        CancelInvoke("hide");
        CancelInvoke("downAlpla");
        CancelInvoke("onFrame");
        if (loadBar != null)
        {
            loadBar.dispose();
            loadBar = null;
        }
        if (transparentBg != null)
        {
            UnityEngine.Object.Destroy(transparentBg);
            transparentBg = null;
        }
        if (loadBar != null)
        {
            UnityEngine.Object.Destroy(loadBar);
            loadBar = null;
        }
        if (bgs != null)
        {
            // The background is unloaded before its component is destroyed.
            bgs.Unload();
            UnityEngine.Object.Destroy(bgs);
            bgs = null;
        }
        if (bgLoading != null)
        {
            UnityEngine.Object.Destroy(bgLoading);
            bgLoading = null;
        }
        LoadingScreenC.instance = null;
        UnityEngine.Object.Destroy(gameObject);
    }
}
