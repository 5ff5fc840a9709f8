/*
 * Builds and drives the per-floor boss panel: a horizontal list of the floor's bosses, a 3D model
 * of the selected boss, labels read from the "boss" config, a 2x3 grid of reward icons, a respawn
 * countdown and a challenge button. rEnterBossPage fills all of these from InfoVO.Instance.AllList
 * for one floor and selects the first boss, and rBossData switches the labels, model and rewards
 * when another boss is picked. Models load asynchronously through LoadBoss and OnLoadedBoss and
 * are cached in boss_hs by BossSort. createChildren must run before the rest, because the other
 * methods write to the widgets it creates. One OnSecondTimer callback ticks the countdown, and it
 * is removed before each restart.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Proto;
using AssemblyCSharp;

using UnityEngine;

/**
 * 各楼层BOSS基础面板
 */
public class BossBasePanel : MonoBehaviour, ITabbed
{

    public UILabel my_label;
    public DragList dragList;

    /// <summary>
    /// Paging state read only by callBack; currentPage starts at 1 and goes up on each call.
    /// </summary>
    private int totalPages;
    private int currentPage = 1;

    public bool isInitOver = false;

    /// <summary>
    /// Becomes true once the first boss model finishes loading; from then on init restarts the
    /// countdown for the current boss.
    /// </summary>
    private bool is_load = false;
    /// <summary>
    /// Set at the end of createChildren; rEnterBossPage stops before writing labels while this is
    /// false.
    /// </summary>
    private bool is_init = false;
    private UISprite bottomBg;
    private UISprite bottomBg1;
    private UISprite rightBg;
    protected Button m_button;

    private int te = 0;

    private List<int> is_true_point = new List<int>();

    private UILabel lbl_location;
    private UILabel lbl_tip;
    private UILabel lbl_boss_level;
    private UILabel lbl_boss_need;
    private UILabel lbl_boss_time;
    private UILabel lbl_time;
    private UILabel lbl_shutdown;

    private UIAtlasSimpleBg line;
    private UIAtlasSimpleBg line1;
    private UIAtlasSimpleBg left;
    private UIAtlasSimpleBg title;
    private UIAtlasSimpleBg title2;
    private UISprite back1;
    private UISprite back2;
    private int m_id;
    protected int chooseid = 0;

    protected List<int> id_list;

    /// <summary>
    /// Cache of instantiated boss models, keyed by BossSort as a long; Refresh destroys every entry
    /// and replaces the table.
    /// </summary>
    private List<GameObject> boss_list = new List<GameObject>();
    private Hashtable boss_hs = new Hashtable();

    // 配置文件路径
    private object configRoot;

    // 素材工厂数据
    private ThingData[] thingData;

    /// <summary>
    /// Holds the model most recently instantiated by OnLoadedBoss.
    /// </summary>
    private GameObject boss;

    /// <summary>
    /// Order matters: position i here pairs with column i of the active table. The order is level,
    /// boss need, boss time, time, need, times left, countdown.
    /// </summary>
    private List<UILabel> lbl_list = new List<UILabel>();

    private UILabel nextrewardTimeText;

    private UILabel lbl_need;
    private UILabel lbl_cishu;

    /// <summary>
    /// Six reward slots, two rows of three, matching the k index used when the reward grid is built
    /// and updated.
    /// </summary>
    private int[] tool = new int[6];
    private ToolImage[] toolimage = new ToolImage[6];
    /// <summary>
    /// Rows are indexed by a boss's color (0 to 4), and columns follow lbl_list. For example, color
    /// 2 shows boss level, need, times left and the countdown, while colors 1, 3 and 4 show only
    /// boss level and the countdown.
    /// </summary>
    private bool[,] active = new bool[,] { { true, true, true, true, false, false, false }, { true, false, false, false, false, false, true }, { true, false, false, false, true, true, true }, { true, false, false, false, false, false, true }, { true, false, false, false, false, false, true } };

    private Hashtable enterdata;

    /// <summary>
    /// Same entries as proto_boss_list, boxed for the drag list; GetNowIndex positions index into
    /// it.
    /// </summary>
    public List<object> object_list;

    /// <summary>
    /// The current floor's bosses, taken by reference from InfoVO.Instance.AllList[floor].
    /// </summary>
    private List<ProtoBossVO> proto_boss_list;

    private TileList tempTileList;

    /// <summary>
    /// now_id is the BossSort of the selected boss, and now_index is its position as last found by
    /// GetNowIndex.
    /// </summary>
    public int now_index;
    public long now_id;

    /// <summary>
    /// Map pixel target stored when the player is sent toward a color-3 boss.
    /// </summary>
    public static Vector2 Target = new Vector2(0, 0);

    /// <summary>
    /// Seconds left on the countdown; OnSecondTimer counts it down.
    /// </summary>
    int time;

    private UILabel noBossTip;

    private int scene_id = -1;

    /// <summary>
    /// Enter request built by OnClickHandler and sent later by the open and buy alert callbacks.
    /// </summary>
    private Hashtable hs;

    /// <summary>
    /// Becomes true after the first delayed retry. Once set, an empty floor no longer schedules
    /// another retry.
    /// </summary>
    private bool isInit = false;

    /// <summary>
    /// BossSort of the boss whose details are shown; rBossData compares against it to skip a
    /// repeated selection.
    /// </summary>
    private int bossSingle = 0;

    /** 初始化面板 */
    public virtual void init()
    {
        // Widgets are built only once; later calls go straight to the refresh logic.
        if (!is_init) {
            createChildren();
        }
        if (is_load) {
            GameObject boss = boss_hs [now_id] as GameObject;
            
            ProtoBossVO bossVo = object_list [GetNowIndex(now_id)] as ProtoBossVO;
            
            // Removing the callback first keeps a single tick running when SetCountDown adds it
            // again.
            FrameTimerManager.getTimer ().remove (OnSecondTimer);
            // Seconds until respawn. For example, time_tick 1000, born_time 300 and cur_tick 1200
            // give 100; zero or less shows the spawned or empty text.
            int cur_time = InfoVO.Instance.time_tick + bossVo.born_time - GlobalVar.cur_tick;
            SetCountDown (cur_time, bossVo.BossId);

            // getRefresh and SetRefresh are hooks that return false and do nothing here, so only
            // subclasses trigger a reload of the floor given by getIndex.
            if (getRefresh ()) {
                SetRefresh (false);
                Refresh (getIndex ());
            }
        }
    }


    /// <summary>
    /// Creates every child widget at fixed local positions and registers the click handlers. It
    /// ends by collecting the labels whose visibility LabelActive toggles.
    /// </summary>
    protected virtual void createChildren()
    {
        gameObject.transform.localScale = Vector3.one;

        my_label = UICreate.createLabel(gameObject,"a",318,-163,100,30,20);
        my_label.name = "a";

        // The list scrolls horizontally with one row of 65x156 DragItem cells.
        dragList = new DragList(gameObject, new Vector4(0, -194, 183, 470), DragList.Horizontal, "dragList");
        dragList.setCell<DragItem>(65, 156, 1, 1);
        dragList.setLocation(90, -56, -1);
        dragList.setBarVisible(false);
        dragList.depth = BossMainWindow.depth;

        // 倒计时
        nextrewardTimeText = UICreate.createNormalLabel(gameObject, "label",
                                             0, 0, 100, 30, 20, 1); 
        nextrewardTimeText.name = "nextrewardTimeText";
        nextrewardTimeText.pivot = UIWidget.Pivot.TopLeft;
        nextrewardTimeText.transform.localPosition = new Vector3(753, -67, 0);
        nextrewardTimeText.depth = 3;
        nextrewardTimeText.overflowMethod = UILabel.Overflow.ResizeFreely;
        nextrewardTimeText.text = "";

        bottomBg = UICreate.createUISprite(gameObject, "defaultBaseboard3", 443, -258, null, null, 0);
        bottomBg.name = "bottomBg";
        bottomBg.SetDimensions(508, 470);
        bottomBg.depth = 1;

        bottomBg1 = UICreate.createUISprite(gameObject, 
                                            "defaultBaseboard1", 442, -204, null, null, 0);
        bottomBg1.name = "bottomBg1";
        bottomBg1.SetDimensions(490, 348);
        bottomBg1.depth = 2;

        rightBg = UICreate.createUISprite(gameObject, 
                                          "defaultBaseboard3", 862, -256, null, null, 0);
        rightBg.name = "rightBg";
        rightBg.SetDimensions(300, 470);
        rightBg.depth = 2;

        // 挑战按钮
        m_button = UICreate.createButton(gameObject, LanUtil.getValue(107813), 0, 0, 103, 60, 22);
        m_button.gameObject.name = "m_button";
        m_button.transform.localPosition = new Vector3(628, -423);
        m_button.onClick = this.OnClickHandler;
        m_button.effectStyle(UILabel.Effect.None, new Color(0.0f, 0.0f, 0.0f, 0.0f));
        m_button.setDepth(1);
        
        lbl_need = UICreate.createLabel(gameObject, 
                                        "", 0, 0, 100, 30, 20);
        lbl_need.name = "lbl_need";
        lbl_need.transform.localPosition = new Vector3(753, -108);
        lbl_need.effectStyle = UILabel.Effect.None;
        lbl_need.depth = 3;
        
        lbl_cishu = UICreate.createLabel(gameObject, 
                                         "", 0, 0, 100, 30, 20);
        lbl_cishu.name = "lbl_cishu";
        lbl_cishu.transform.localPosition = new Vector3(753, -139);
        lbl_cishu.effectStyle = UILabel.Effect.None;
        lbl_cishu.depth = 3;
        
        lbl_boss_level = UICreate.createLabel(gameObject, 
                                              "", 0, 0, 100, 30, 20);
        lbl_boss_level.name = "lbl_boss_level";
        lbl_boss_level.transform.localPosition = new Vector3(753, -46);
        lbl_boss_level.effectStyle = UILabel.Effect.None;
        lbl_boss_level.depth = 3;
        
        lbl_boss_need = UICreate.createLabel(gameObject, 
                                             "", 0, 0, 100, 30, 20);
        lbl_boss_need.name = "lbl_boss_need";
        lbl_boss_need.transform.localPosition = new Vector3(753, -135);
        lbl_boss_need.effectStyle = UILabel.Effect.None;
        lbl_boss_need.depth = 3;
        
		// A 138x40 collider, shifted right by 70, makes the requirement label clickable; it opens
		// the item detail through ClickDetail.
		lbl_boss_need.gameObject.AddComponent<BoxCollider>().size=new Vector3(138,40,0);
		lbl_boss_need.gameObject.GetComponent<BoxCollider>().center=new Vector3(70,0,0);
		lbl_boss_need.gameObject.AddComponent<UIEventListener>().onClick = this.ClickDetail;
        
        lbl_boss_time = UICreate.createLabel(gameObject, 
                                             "", 0, 0, 100, 30, 20);
        lbl_boss_time.name = "lbl_boss_time";
        lbl_boss_time.transform.localPosition = new Vector3(753, -77);
        lbl_boss_time.effectStyle = UILabel.Effect.None;
        lbl_boss_time.overflowMethod = UILabel.Overflow.ResizeHeight;
        lbl_boss_time.SetDimensions(251, 40);
        lbl_boss_time.depth = 3;

        
        lbl_time = UICreate.createLabel(gameObject, 
                                        "", 0, 0, 100, 30, 20);
        lbl_time.name = "lbl_time";
        lbl_time.pivot = UIWidget.Pivot.TopLeft;
        lbl_time.transform.localPosition = new Vector3(857, -67);
        lbl_time.effectStyle = UILabel.Effect.None;
        lbl_time.overflowMethod = UILabel.Overflow.ResizeHeight;
        lbl_time.SetDimensions(134, 40);
        lbl_time.depth = 3;

        noBossTip = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
        noBossTip.name = "noBossTip";
        noBossTip.pivot = UIWidget.Pivot.Center;
        noBossTip.transform.localPosition = new Vector3(447, -201);
        noBossTip.effectStyle = UILabel.Effect.None;
        noBossTip.overflowMethod = UILabel.Overflow.ResizeFreely;
        noBossTip.depth = 3;
        noBossTip.gameObject.SetActive(false);

        lbl_shutdown = UICreate.createLabel(gameObject, 
                                            "", 0, 0, 100, 30, 20);
        lbl_shutdown.name = "lbl_shutdown";
        lbl_shutdown.transform.localPosition = new Vector3(844, -227);
        lbl_shutdown.effectStyle = UILabel.Effect.None;
        lbl_shutdown.depth = 3;

        // The collider lets a click on the last-killer name open that player's info.
        BoxCollider collider = lbl_shutdown.gameObject.AddComponent<BoxCollider>();
        collider.size = new Vector3(200,30,0);
        UIEventListener.Get(lbl_shutdown.gameObject).onClick = ShowWinerInfo;
        
        lbl_location = UICreate.createLabel(gameObject, 
                                            "", 0, 0, 100, 30, 20);
        lbl_location.name = "lbl_location";
        lbl_location.transform.localPosition = new Vector3(348, -420);
        lbl_location.effectStyle = UILabel.Effect.None;
        lbl_location.depth = 3;

        lbl_tip = UICreate.createLabel(gameObject, 
                                       "", 0, 0, 100, 30, 20);
        lbl_tip.name = "lbl_tip";
        lbl_tip.transform.localPosition = new Vector3(193, -473);
        lbl_tip.effectStyle = UILabel.Effect.None;
        lbl_tip.depth = 3;
        lbl_tip.fontSize = 18;

        line = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("BossSystem","line"), 875, -153, 239, 4);
        line.depth = 3;

        
        line1 = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("BossSystem","line"), 875, -249, 239, 4);
        line1.depth = 3;

        left = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("BossSystem","left"), 721, -255, 40, 476);
        left.depth = 3;

        title = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("BossSystem","good"), 872, -273, 84, 24);
        title.depth = 3;

        title2 = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("BossSystem","shutdown"), 872, -180, 104, 24);
        title2.depth = 3;

        back1 = UICreate.createUISprite(gameObject, "titleBg2", 872, -273, null, null, 0);
        back1.name = "back1";
        back1.SetDimensions(195, 32);
        back1.depth = 2;

        back2 = UICreate.createUISprite(gameObject, "titleBg2", 872, -179, null, null, 0);
        back2.name = "back2";
        back2.SetDimensions(195, 32);
        back2.depth = 2;

        // This add order defines the columns of the active table; reordering it changes which
        // labels each color shows.
        lbl_list.Add(lbl_boss_level);
        lbl_list.Add(lbl_boss_need);
        lbl_list.Add(lbl_boss_time);
        lbl_list.Add(lbl_time);
        lbl_list.Add(lbl_need);
        lbl_list.Add(lbl_cishu);
        lbl_list.Add(nextrewardTimeText);

        is_init = true;
    }

    
    /// <summary>
    /// Acts only when the current boss records a last killer id other than 0. It hides the 3D model
    /// so it does not cover the player-info window, which is opened through the "menuOpen"
    /// notification; showBossModel makes the model visible again.
    /// </summary>
    void ShowWinerInfo(GameObject go)
    {
        ProtoBossVO bossVo = object_list[GetNowIndex(now_id)] as ProtoBossVO;
        if (bossVo.last_role_id != 0)
        {
            OtherPlayerData.currentWantLookRoleID = bossVo.last_role_id;
            OtherPlayerData.lookType = 2;
            (boss_hs[now_id] as GameObject).gameObject.SetActive(false);
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("otherPlayerInfo", 0, 0, null));
        }
    }

    public void showBossModel()
    {
        // A missing entry yields null, so a boss whose model is still loading only produces a log
        // line.
        if (boss_hs[now_id] as GameObject != null)
            (boss_hs[now_id] as GameObject).gameObject.SetActive(true);
        else
            DebugManager.Log("Boss model is null");
    }
    /// <summary>
    /// Each load fills thingData[0], and that entry travels with the load request, so OnLoadedBoss
    /// reads the data of the model it was started for.
    /// </summary>
    public void LoadBoss(long id)
    {
        // Config values for a model are looked up under the boss id, followed by ".material" or
        // ".model_src".
        configRoot = ConfigManager.getInstance().getMiniJson("robot");
        
        thingData = new ThingData[1];
        LoadBossId(0, id);
    }

    /// <summary>
    /// Fills slot i of thingData for the boss and starts the asset load. The boss id and the
    /// ThingData go along as the custom parameter, so the callback does not read the shared field.
    /// </summary>
    void LoadBossId(int i, long bossID)
    {
        thingData[i] = new ThingData();
        thingData[i].cid = bossID.ToString();
        object material = JsonUtil.getMiniObject(configRoot, thingData[i].cid + ".material");
        if (material != null)
        {
            thingData[i].material = material.ToString();
        }
        object modelSrc = JsonUtil.getMiniObject(configRoot, thingData[i].cid + ".model_src");
        // Without a model_src entry, the model name falls back to srcCid.
        thingData[i].modelSrc = modelSrc != null ? modelSrc.ToString() : thingData[i].srcCid;
        LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(thingData[i].srcCid, thingData[i].category),
                                OnLoadedBoss, new object[] { bossID, thingData[i] }, null, null, 2);
    }

    /// <summary>
    /// Instantiates the loaded model under the panel and places it with values from the BossTransVO
    /// config, keyed by model name (posX/Y/Z, rotateX/Y/Z, scale). It then caches the model and
    /// makes it the only one visible.
    /// </summary>
    void OnLoadedBoss(LoadParam param)
    {
        object[] loadParam = (object[])param.customParam;
        long boss_id = (long)loadParam[0];
        ThingData[] thingData = new ThingData[] { (ThingData)loadParam[1] };
        int[] loc = new int[3];
        loc[0] = 70;
        loc[1] = 50;
        loc[2] = 60;
        boss = UnityEngine.Object.Instantiate(param.assetbundle.Load(thingData[0].modelSrc, typeof(GameObject))) as GameObject;
        boss.transform.parent = gameObject.transform;
        boss.transform.localScale = new Vector3(1, 1, 1);
        boss.transform.localEulerAngles = new Vector3(15, 180, 0);
        boss.transform.localPosition = new Vector3(444, -364, -213);

        float x = JsonUtil.getFloat(BossTransVO.getConfig(), thingData[0].modelSrc + ".posX");
        float y = JsonUtil.getFloat(BossTransVO.getConfig(), thingData[0].modelSrc + ".posY");
        float z = JsonUtil.getFloat(BossTransVO.getConfig(), thingData[0].modelSrc + ".posZ");

        float rotationX = JsonUtil.getFloat(BossTransVO.getConfig(), thingData[0].modelSrc + ".rotateX");
        float rotationY = JsonUtil.getFloat(BossTransVO.getConfig(), thingData[0].modelSrc + ".rotateY");
        float rotationZ = JsonUtil.getFloat(BossTransVO.getConfig(), thingData[0].modelSrc + ".rotateZ");

        float scale = JsonUtil.getFloat(BossTransVO.getConfig(), thingData[0].modelSrc + ".scale");

        // The config transform replaces the defaults set just above; a key missing from the config
        // gives whatever JsonUtil.getFloat returns for it.
        boss.transform.localPosition = new Vector3(x, y, z);
        boss.transform.localEulerAngles = new Vector3(rotationX, rotationY, rotationZ);
        boss.transform.localScale = new Vector3(scale, scale, scale);

        boss_hs.Add(boss_id, boss);

        is_load = true;

        // Hides every cached model so the new one is the only one showing.
        foreach (GameObject v in  boss_hs.Values)
        {
            v.SetActive(false);
        }
        GameObject new_boss = boss_hs[boss_id] as GameObject;
        new_boss.SetActive(true);
    }

    /// <summary>
    /// A cached boss is shown right away. An uncached one starts a load, and OnLoadedBoss shows it
    /// when the load finishes.
    /// </summary>
    public void SelectBoss(long id)
    {
        if (!boss_hs.ContainsKey(id))
        {
            LoadBoss(id);
        }
        else
        {
            foreach (GameObject v in boss_hs.Values)
            {
                v.SetActive(false);
            }
            GameObject new_boss = boss_hs[id] as GameObject;
            new_boss.SetActive(true);
        }
    }

    /** 点击方法 */
    private void OnClickHandler(GameObject go)
    {   
        // bossVo.color selects the entry path: 0 altar, 1 and 3 walk to a map point, 2 palace, 4 rank.
        // floor is sent one-based while the color is zero-based, so color 2 sends floor 3.
        ProtoBossVO bossVo = object_list[GetNowIndex(now_id)] as ProtoBossVO;

        // The color is saved both in memory and in PlayerPrefs under "floor".
        InfoVO.now_floor = bossVo.color;
        PlayerPrefs.SetInt("floor", bossVo.color);
        hs = new Hashtable();
        hs.Add("boss_sort", bossVo.BossSort);
        hs.Add("floor", bossVo.color + 1);

        Dictionary<string, object> bossConfig = ConfigManager.getInstance().getMiniJson("boss") as Dictionary<string, object>;

        if (bossVo.color == 0)
        {
            // With none of that item in the pack, the confirm alert leads to buy; otherwise it
            // leads to open, and both send the enter request built above.
            if (PackListUtil.getInstance().getDragInfoVO("204000001").counts == 0)
            {
                MyAlert.getInstance().showWindow(LanUtil.getValue("107802"), buy, "");
            }
            else
            {
                MyAlert.getInstance().showWindow(LanUtil.getValue("107800"), open, ""); 	
            }
        }

        if (bossVo.color == 1)
        { // 直接传送

            AutoRouteVO route = new AutoRouteVO();
            route.action = RolePlayer.SCENE;
            route.sceneId = bossVo.scene_id;
            route.absolute = new Vector2(bossVo.vec2pos.pixel_x, bossVo.vec2pos.pixel_y);
            WorldMapUtil.endPoint = route;
            WorldMapUtil.moveTo(WorldMapUtil.endPoint);
        }
        if (bossVo.color == 2)
        { // 天道宫
            // Entry needs three things in order: State other than 2, at least one try left
            // (lefttime > 0), and packenough equal to 0. Each failed check shows its own message.
            if (bossVo.State != 2)
            {
                if (bossVo.lefttime > 0)
                {
                    if (bossVo.packenough == 0)
                    {
                    string needLevel = JsonUtil.getString(bossConfig, string.Format("{0}.needLevel",bossVo.BossSort));
						AppFacade.getInstance().SendNotification("sEnterScene", hs);
                    }
                    else
                    {
						OperateAlert.getInstance().show(LanUtil.getValue(110510));
                    }
                }
                else
                {
					OperateAlert.getInstance().show(LanUtil.getValue(110511));
                }
            }
            else
            {
				OperateAlert.getInstance().show(LanUtil.getValue(110512));
            }
          
        }
        if (bossVo.color == 3)
        { // 天庭花园
            AutoRouteVO route = new AutoRouteVO();
            route.action = RolePlayer.SCENE;
            route.sceneId = bossVo.scene_id;
            route.absolute = new Vector2(bossVo.vec2pos.pixel_x, bossVo.vec2pos.pixel_y);
            Target = new Vector2(bossVo.vec2pos.pixel_x, bossVo.vec2pos.pixel_y);
            WorldMapUtil.endPoint = route;
            WorldMapUtil.moveTo(WorldMapUtil.endPoint);
        }

        if (bossVo.color == 4)
        {
            // A vipType of 101 or more sends the enter request and reopens BossMainWindow; lower
            // values only show a message.
            if (PlayerData.getInstance().data.vipType >= 101)
            {  // 神。。。
                AppFacade.getInstance().SendNotification("sEnterScene", hs);
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("BossMainWindow", -1, 2, null));
            }
            else
            {
				OperateAlert.getInstance().show(LanUtil.getValue(110513));
            }
        }

    }

    private void open()
    {
        AppFacade.getInstance().SendNotification("sEnterScene", hs);
    }

    /// <summary>
    /// Sends the enter request only when gold is at least 10; otherwise it shows a message.
    /// </summary>
    private void buy()
    {//购买血符
        if (PlayerData.getInstance().data.moneyData.gold >= 10)
        {
            AppFacade.getInstance().SendNotification("sEnterScene", hs);
        }
        else
        {
			OperateAlert.getInstance().show(LanUtil.getValue(110514));
        }
    }
    
    private void close()
    { }
    /**
* 刷新面板 
*/
    public void Refresh(int floor)
    { // 每次刷新前需清空boss
        
        // Destroys the cached models before reloading, so the new floor starts with no models.
        foreach (UnityEngine.Object v in boss_hs.Values)
        {
            UnityEngine.Object.Destroy(v);
        }

        boss_hs = new Hashtable();
  
        Hashtable hs = new Hashtable();

        // Reloads through the same path used on first entry, with the floor passed in.
        hs.Add("floor", floor);
        rEnterBossPage(hs);
    }

    /// <summary>
    /// Called once through Invoke, 0.5 seconds after a floor came back empty. It retries the same
    /// floor, and isInit stops any further retry.
    /// </summary>
    public void DelaySetAgain()
    {
        isInit = true;
        noBossTip.gameObject.SetActive(false);
        Hashtable hs = new Hashtable();

        hs.Add("floor", floor);
        rEnterBossPage(hs);
    }

    /// <summary>
    /// Floor shown most recently, kept so DelaySetAgain can retry it.
    /// </summary>
    private int floor;
    /**
     * 进入boss面板
     * @param hash
     */
    public  void rEnterBossPage(Hashtable hs)
    { 
        // 一个层有几个boss
        floor = (int)hs["floor"];
        // An empty floor shows the no-boss tip, hides BossMainWindow's point_list[3] and returns
        // before the list or model is touched.
        proto_boss_list = InfoVO.Instance.AllList[floor];
        if (proto_boss_list.Count == 0)
        {
            noBossTip.gameObject.SetActive(true);
            noBossTip.text = LanUtil.getValue(110515);
            BossMainWindow.instance.point_list[3].gameObject.SetActive(false);
            if (isInit)
                return;
            Invoke("DelaySetAgain", 0.5f);
            return;
        }
        Dictionary<string, object> bossConfig = ConfigManager.getInstance().getMiniJson("boss") as Dictionary<string, object>;
        for (int i = 0; i < proto_boss_list.Count; i++)
        {
            ProtoBossVO data = proto_boss_list[i];
            // Each boss gets its reward list from config, cached on the VO so rBossData can reuse
            // it without another lookup.
            List<object> award = JsonUtil.getMiniObject(bossConfig, string.Format("{0}.award",data.BossSort)) as List<object>;
            data.PresentList = award;

            // 右边的文本
            if (i == 0)
            {
                string needLv = "";
                if (JsonUtil.getString(bossConfig, string.Format("{0}.needLevel", data.BossSort)) != "")
                {
                    int needLevel = Convert.ToInt32(JsonUtil.getString(bossConfig, string.Format("{0}.needLevel", data.BossSort)));
                    // needLevel packs a tier and a level. For example, 3045 gives tier 3 and level
                    // 45, shown with the tier format; 80 gives tier 0 and shows "80".
                    int tier = needLevel / 1000;
                    int level = needLevel % 1000;
                    if (tier == 0)
                        needLv = level.ToString();
                    else
                        needLv = string.Format(LanUtil.getValue(110516), tier, level);
                }
                else
                {
                    needLv = "0";
                }

                // If the widgets are not created yet, the whole method ends here, leaving the
                // list, model and rewards unset.
                if (!is_init)
                    return;
                lbl_location.text = string.Format(LanUtil.getValue(107803), JsonUtil.getString(bossConfig, string.Format("{0}.location", data.BossSort)));
                lbl_boss_level.text = string.Format(LanUtil.getValue(107804), JsonUtil.getString(bossConfig, string.Format("{0}.level", data.BossSort)));
                lbl_time.text = JsonUtil.getString(bossConfig, string.Format("{0}.time", data.BossSort));
                lbl_boss_need.text = string.Format(LanUtil.getValue(107805), JsonUtil.getString(bossConfig, string.Format("{0}.need", data.BossSort)));
                lbl_need.text = string.Format(LanUtil.getValue(107806), needLv);
                // A State of 2 turns the requirement text red; any other State shows it in white.
                if (data.State == 2)
                    lbl_need.color = Color.red;
                else
                    lbl_need.color = Color.white;
                lbl_cishu.text = string.Format(LanUtil.getValue(107807), data.lefttime, JsonUtil.getString(bossConfig, string.Format("{0}.leftTime", data.BossSort)));
                lbl_shutdown.text = data.last_role_name;
            }

        }

        ProtoBossVO firstBoss = proto_boss_list[0];
        // The first boss is selected by default, and every list entry's now_id is set to its
        // BossSort.
        now_id = firstBoss.BossSort;
        bossSingle = firstBoss.BossSort;
        SetLabel(firstBoss.color);

        this.object_list = new List<object>();
        for (int i = 0; i < proto_boss_list.Count; i ++)
        {
            ProtoBossVO data = proto_boss_list[i];
            data.now_id = firstBoss.BossSort;
            this.object_list.Add(data);
        }

        // 动态绑定
        dragList.setListData(this.object_list);
        dragList.refresh();
        // Seven or fewer bosses fit without scrolling, so dragging is turned off; more than seven
        // turns it on.
        if(proto_boss_list.Count<=7){
		dragList.dragable(false);
		}
		else{
		dragList.dragable(true);
		}
        SelectBoss(firstBoss.BossSort);

        List<object> award_lt = JsonUtil.getMiniObject(bossConfig, string.Format("{0}.award", firstBoss.BossSort)) as List<object>;

        // Builds a new ToolImage for each of six slots, with k = m*3 + i. For example, k = 4 is m
        // = 1, i = 1, placed at (874, -431). The award list must hold at least six entries.
        int k = 0;
        for (int m = 0; m < 2; m++)
        {
            for (int i = 0; i < 3; i++)
            {
                ToolVO tool = new ToolVO();
                tool = MoreUtil.PackVo(JsonUtil.getString(award_lt[k], "id"));
                tool.packType = 4;
                ProtoSuit data = new ProtoSuit();
                data.color = tool.color;
                data.count = 1;
                data.is_active = 0;
                data.level = tool.use_lvl;
				data.suit_type = IntensifyUtil.GetPropertyType(tool.id.ToString());
                tool.suitInfo = data;
                // New images are created on each call, and rBossData only replaces their values.
                toolimage[k] = UICreate.create<ToolImage>(gameObject,0,0,0);
                toolimage[k].Value = tool;
                toolimage[k].cellType = 12;
                toolimage[k].setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
                toolimage[k].setLocation((788+86*i), (-345-86*m), 0);
                toolimage[k].setPackImageDepth(3);
                k++;
            }
        }

        FrameTimerManager.getTimer ().remove (OnSecondTimer);
        int cur_time = InfoVO.Instance.time_tick + firstBoss.born_time - GlobalVar.cur_tick;
        SetCountDown (cur_time, firstBoss.BossId);
    }

    /// <summary>
    /// Opens the detail view for one fixed item, as pack type 4.
    /// </summary>
    public void ClickDetail(GameObject go)
    {
        ToolVO item = new ToolVO();
        item = MoreUtil.PackVo("204000001");
        item.packType = 4;
        ItemDetailUtil.openDetail(12, item);
    }

    /** 刷新挑战列表 */
    public  void rBossData(int id)
    {
        if (bossSingle != id)
            bossSingle = id;
        else
            return;
        now_id = id;
        SelectBoss(id);
        tempTileList = dragList.getTileList;
        // Only the cell whose id matches gets the highlight; all others are cleared.
        for (int i = 0; i < tempTileList.cellList.Count; i++)
        {
            DragItem cell = tempTileList.cellList[i] as DragItem;
            if (id != cell.id)
            {
                cell.ShowLight(false);
            }
            else
            {
                cell.ShowLight(true);
            }
        }

        ProtoBossVO bossVo = object_list[GetNowIndex(id)] as ProtoBossVO;
        Dictionary<string, object> bossConfig = ConfigManager.getInstance().getMiniJson("boss") as Dictionary<string, object>;
        string needLv = "";
        if (JsonUtil.getString(bossConfig, string.Format("{0}.needLevel", bossVo.BossSort)) != "")
        {
            int needLevel = Convert.ToInt32(JsonUtil.getString(bossConfig, string.Format("{0}.needLevel", bossVo.BossSort)));
            int tier = needLevel / 1000;
            int level = needLevel % 1000;
            if (tier == 0)
                needLv = level.ToString();
            else
                needLv = string.Format(LanUtil.getValue("110516"), tier, level);
        }
        else
        {
            needLv = "0";
        }
        
        lbl_location.text = string.Format(LanUtil.getValue(107803), JsonUtil.getString(bossConfig, string.Format("{0}.location", bossVo.BossSort)));
        lbl_boss_level.text = string.Format(LanUtil.getValue(107804), JsonUtil.getString(bossConfig, string.Format("{0}.level", bossVo.BossSort)));
        lbl_time.text = JsonUtil.getString(bossConfig, string.Format("{0}.time", bossVo.BossSort));
        lbl_boss_need.text = string.Format(LanUtil.getValue(107805), JsonUtil.getString(bossConfig, string.Format("{0}.need", bossVo.BossSort)));
        lbl_need.text = string.Format(LanUtil.getValue(107806), needLv);
        if (bossVo.State == 2)
            lbl_need.color = Color.red;
        else
            lbl_need.color = Color.white;
        lbl_cishu.text = string.Format(LanUtil.getValue(107807), bossVo.lefttime, JsonUtil.getString(bossConfig, string.Format("{0}.leftTime", bossVo.BossSort)));
        lbl_shutdown.text = bossVo.last_role_name;
        SetLabel(bossVo.color);

        FrameTimerManager.getTimer ().remove (OnSecondTimer);
        int cur_time = InfoVO.Instance.time_tick + bossVo.born_time - GlobalVar.cur_tick;
        SetCountDown (cur_time, bossVo.BossId);


        
        // Uses the award list cached by rEnterBossPage. The toolimage slots must already exist, so
        // rEnterBossPage has to run first.
        List<object> award_lt = bossVo.PresentList;
        int k=0;
        for (int m = 0; m < 2; m++)
        {
            for (int i = 0; i < 3; i++)
            {
                string itemId = JsonUtil.getString(award_lt[k], "id");
                ToolVO tool = new ToolVO();
                tool = MoreUtil.PackVo(itemId);
                tool.packType = 4;
                ProtoSuit data = new ProtoSuit();
                data.color = tool.color;
                data.count = 1;
                data.is_active = 0;
                data.level = tool.use_lvl;
				data.suit_type = IntensifyUtil.GetPropertyType(tool.id.ToString());
                tool.suitInfo = data;
                toolimage[k].Value = tool;
                k++;
            }
        }
    }

    /// <summary>
    /// Sets the tip text and button caption by the boss's color, after LabelActive picks which
    /// detail labels are visible. Colors outside 0 to 4 change neither.
    /// </summary>
    private void SetLabel(int index)
    {

        LabelActive(index);

        lbl_boss_time.text = LanUtil.getValue(110517);
        // 根据index进行场景判断
        switch (index)
        { // 天道祭坛
            case 0:
                lbl_tip.text = LanUtil.getValue(107808);
                m_button.setText(LanUtil.getValue(107813));
                break;
           
          
            // 地图传送
            case 1:
                lbl_tip.text = LanUtil.getValue(107809);
                m_button.setText(LanUtil.getValue(107814));
                break;
                
            // 天道宫
            case 2:
                lbl_tip.text = LanUtil.getValue(107810);
                m_button.setText(LanUtil.getValue(107815));
                break;
            // 天庭花园
            case 3:
                lbl_tip.text = LanUtil.getValue(107811);
                m_button.setText(LanUtil.getValue(107814));
                break;
            // 神格
            case 4:
                lbl_tip.text = LanUtil.getValue(107812);
                m_button.setText(LanUtil.getValue(107813));
                break;
        }
    }
           
    private void LabelActive(int scene_id)
    {
        // Looks up row scene_id of the active table, which has five rows, so the value must be
        // between 0 and 4.
        for (int i = 0; i < lbl_list.Count; i++)
        {
            lbl_list[i].gameObject.SetActive(active[scene_id, i]);
        }
    }
    
    
    /// <summary>
    /// Starts the per-second tick only when time is positive. Otherwise the final text depends on
    /// bossId: a non-zero id gets the "107801" text, and 0 gets the other one.
    /// </summary>
    private void SetCountDown(int seconds, long bossId)
    {
        time = seconds;
        if (time > 0)
        {
            nextrewardTimeText.text = string.Format(LanUtil.getValue("106104"), TimeTransform.getInstance().transSeconds6(time));
			FrameTimerManager.getTimer().add(1,0,OnSecondTimer);
		}
        else
        {
            if (bossId != 0)
                nextrewardTimeText.text = LanUtil.getValue("107801");
            else
                nextrewardTimeText.text = LanUtil.getValue(110518);
        }
    }

    private void OnSecondTimer()
    {
        // Decrements first. For example, starting at 3 it shows 2, 1 and 0, and on the next tick
        // it reaches -1, shows the final text and removes itself.
        if ((time = time - 1) < 0)
        {
            nextrewardTimeText.text = LanUtil.getValue("107801");
            FrameTimerManager.getTimer ().remove (OnSecondTimer);
        }
        else
            nextrewardTimeText.text = string.Format(LanUtil.getValue("106104"), TimeTransform.getInstance().transSeconds6(time));
    }

    /// <summary>
    /// Linear search by BossSort; it updates now_index on a match. An id that is not found returns
    /// 0, so callers silently use the first boss.
    /// </summary>
    public int GetNowIndex(long now_id)
    {
        for (int i = 0; i < proto_boss_list.Count; i++)
        {
            ProtoBossVO bossVo = proto_boss_list[i];
            if (bossVo.BossSort == now_id)
            {
                this.now_index = i;
                return i;
            }
        }

        return 0;
    }

    // 翻页功能
    private void callBack()
    {
        // The page count rises even past totalPages, so further calls keep showing the message.
        currentPage++;
        if (currentPage <= totalPages)
        {
            AppFacade.getInstance().SendNotification("sMemberManager", currentPage);
        }
        else
        {
            OperateAlert.getInstance().show(LanUtil.getValue(100715));
        }
    }


	/// <summary>
	/// Returns null here; subclasses override it to supply their own list.
	/// </summary>
	public virtual List<int> getBossIDList(){


		return null;
	}


    /**
     * 当分页面板被销毁时执行。
     */
    public virtual void dispose()
    {
        // Stops the countdown so the shared timer stops calling into this panel.
        FrameTimerManager.getTimer ().remove (OnSecondTimer);
    }


    // ITabbed 接口实现
    public virtual bool isCreated()
    {
        return true;
    }

    public virtual string getTitle()
    {
        return "";
    }


    public virtual string getEnglishTitle()
    {
        return "";
    }


    /// <summary>
    /// Disposes the drag list, cleans the atlas backgrounds that were created, and releases the
    /// BossSystem atlas resource.
    /// </summary>
    public virtual void clean()
    {
        if (dragList != null)
            dragList.dispose();

        if (line != null)
            line.Clean();

        if (line1 != null)
            line1.Clean();

        if (title != null)
            title.Clean();

        if (title2 != null)
            title2.Clean();

        if (left != null)
            left.Clean();

        LoadManager.getInstance().removeResource(UrlManager.ModelPath("BossSystem", "uiatlas"));
        
    }

    public void Start()
    { }

    // 该界面被选中时执行
	public virtual int getIndex()
	{
        return -1;
    }

	public virtual bool getRefresh(){
		return false;
	}

	protected virtual void SetRefresh(bool fresh){
		
	}
}
