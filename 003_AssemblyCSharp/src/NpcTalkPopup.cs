/*
 * Runs the NPC dialogue bar: a bottom strip with a speaker title, a typewriter text line, a click
 * hint, and 3D models of the player and the speaking NPC. Dialogue lines come either from a
 * running DramaPopup in show, or from a task list passed to setTaskList, which turns the first
 * task's config talk into a DramaVO array. Playback starts only once both initUI has set instance
 * and data has arrived; whichever happens second calls PlayNextTalking. Clicks, the label's onOver
 * callback and frame timers then step dramaIndex forward, swapping and shading models per speaker.
 * EndTalking reports the task result, may show an award row first, and then destroys the popup or
 * hands control back to the drama.
 */
using AssemblyCSharp;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NpcTalkPopup : Popup
{
    /// <summary>
    /// Height of the dialogue strip in design pixels; it sets both the background height and the
    /// vertical placement in Start.
    /// </summary>
    private const int BG_HEIGHT = 145;
    /// <summary>
    /// Z depths for child objects: LAYER_1 is used for the click hint, LAYER_2 for text and awards,
    /// LAYER_3 for the 3D models and LAYER_4 for the background.
    /// </summary>
    private const int LAYER_1 = -470;
    private const int LAYER_2 = -450;
    private const int LAYER_3 = -100;
    private const int LAYER_4 = 200;
    public static NpcTalkPopup instance;
    /// <summary>
    /// Cached from the UI root camera in LaterLoad so destroy can briefly disable it and
    /// ActiveClick can re-enable it.
    /// </summary>
    private static UICamera uiCamera;
    private NpcTalkMediator mediator;
    private UISprite talkBg;
    private UILabel talkTitle;
    private TypeWord lblNpcSpeak;
    private GameObject dragon;
    private GameObject mouse;
    private UsData modelData;
    public static bool isOpen = false;
    private GameObject lastModel;
    private GameObject player;
    private GameObject npcPlayer;
    private bool isGotData = false;
    private TaskVO curTask;
    private DramaVO[] speakList;
    private GameObject award;
    private ThingData thingData;
    /// <summary>
    /// Index of the line currently shown; -1 means nothing has played yet, so the first
    /// PlayNextTalking shows entry 0.
    /// </summary>
    private int dramaIndex = -1;
    private bool isShowAward = false;
    /// <summary>
    /// Drama callback copied from DramaPopup; it is called and cleared either in EndTalking or in
    /// destroy, whichever runs first.
    /// </summary>
    private UIEventListener.VoidDelegate onPlayEnd;
    private bool isShowUI = true;
    /// <summary>
    /// NPC id of the model currently shown on the left, compared in SwitchModel to decide whether
    /// to reuse or reload the model.
    /// </summary>
    private string lastNpcID = "";
    private ModelPlayer playerModel;
    /// <summary>
    /// Time.time of the last reset, used by Click to ignore closing clicks within 2 seconds.
    /// </summary>
    private float time;
    private string lastPlayerID;
    private GameObject modelParent;
    private Shader lightShader;

    void Awake()
    {
        // Set in Awake as well as Start so the open flag is visible to other code before the first
        // frame's Start.
        NpcTalkPopup.isOpen = true;
    }


    protected new void Start()
    {
        NpcTalkPopup.isOpen = true;
        StartCoroutine(initUI());

        mediator = new NpcTalkMediator("NpcTalkMediator", this);
        AppFacade.getInstance().RegisterMediator(mediator);

        AppFacade.getInstance().SendNotification("hideAllMainPanel", 2);
        this.OnLaterStart();
        this.transform.localScale = Vector3.one;

        // Places the strip at the bottom of the screen. Example: fullScreenHeight 640 with a
        // parent scale of 1 gives y = (-640 + 145) / 2 = -247.5, so the 145-high strip spans -320
        // to -175.
        this.transform.localPosition = new Vector3(0, (-GlobalVar.fullScreenHeight + BG_HEIGHT) / getParent().transform.localScale.y / 2, 0);

        // In drama mode the popup inherits the drama's UI and end-callback settings, and gets its
        // own panel under the anchor root with render order starting at 3100.
        if (DramaPopup.instance != null)
        {
            isShowUI = DramaPopup.instance.isShowUI;
            onPlayEnd = DramaPopup.instance.onPlayEnd;

            //-500为了截取不然UI悬浮

            UIPanel panel = this.getParent().GetComponent<UIPanel>();
            if (panel == null)
                panel = NGUITools.AddChild<UIPanel>(this.getParent().gameObject);
            panel.transform.parent = DataUtils.getAnchorUIGo.transform;
            panel.renderQueue = UIPanel.RenderQueue.StartAt;
            panel.startingRenderQueue = 3100;

            // Pushes the popup 500 units toward the camera on top of the z set above.
            transform.localPosition += new Vector3(0, 0, -500);
        }
        // Camera setup and the click-hint asset load run in a separate coroutine so they do not
        // wait on initUI.
        StartCoroutine(LaterLoad());
    }

    /// <summary>
    /// Builds the background, title and typewriter label one per frame, then marks the popup ready
    /// by setting instance.
    /// </summary>
    protected IEnumerator initUI()
    {
        talkBg = UICreate.createUISprite(gameObject, "black_bg", 0, 0);
        talkBg.transform.localPosition = new Vector3(0, -2, LAYER_4);
        talkBg.SetDimensions((int)(GlobalVar.fullScreenWidth / GlobalVar.winScale + 10), (int)(BG_HEIGHT / GlobalVar.winScale));
        // About 66% opaque black (168 of 255).
        talkBg.color = new Color(1, 1, 1, 168 / 255f);
        talkBg.depth = 1;

        yield return 0;
        talkTitle = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
        talkTitle.transform.localPosition = new Vector3(-160, 45, LAYER_2);
        talkTitle.fontSize = 20;
        talkTitle.color = new Color(1, 1, 0);
        talkTitle.depth = 2;

        yield return 0;
        lblNpcSpeak = UICreate.create<TypeWord>(gameObject);
        lblNpcSpeak.name = "TalkContent";
        lblNpcSpeak.transform.localPosition = new Vector3(-160, 10, LAYER_2);
        // The label reports a finished line through OnOver, which queues the next line.
        lblNpcSpeak.onOver = OnOver;
        lblNpcSpeak.setType("horizontal");

        yield return 0;
        time = Time.time;
        // instance is assigned only after lblNpcSpeak exists, so setTaskList, which checks
        // instance, never starts playback before the label is created.
        instance = this;

        lightShader = Shader.Find("Custom/TaskModel");
        // Handles data that arrived before the UI was ready: no lines means close at once,
        // otherwise start the first line.
        if (isGotData)
        {
            if (speakList == null)
                destroy();
            else
                PlayNextTalking();
        }

        // In scene 60100 the click handler is attached half a second late through delay; elsewhere
        // it is attached immediately to the parent.
        if (MapConfig.currSceneId == "60100")
            Invoke("delay", 0.5f);
        else
            UIEventListener.Get(getParent().gameObject).onClick = Click;

        yield return 0;
    }

    private void delay()
    {
        UIEventListener.Get(getParent().gameObject).onClick = Click;
    }

    private void AddButton()
    {
        if (FuBenUtil.isInSelfDelivery())
        {
        }
    }

    /// <summary>
    /// Called by the typewriter label when a line finishes, or with null when a click has skipped
    /// the typing. A null argument advances after 70 seconds. A non-null argument goes through
    /// check, which waits until the label has stopped playing.
    /// </summary>
    public void OnOver(GameObject g)
    {
        if (mouse != null)
            mouse.SetActive(true);

        if (g == null)
            FrameTimerManager.getTimer().add(70, 1, PlayNextTalking);
        else
            FrameTimerManager.getTimer().add(70, 1, check);
    }

    /// <summary>
    /// Polls once per second while the label is still typing. CancelInvoke clears every pending
    /// Invoke on this component first, so only one poll is queued at a time.
    /// </summary>
    private void check()
    {
        if (lblNpcSpeak.isPlaying())
        {
            base.CancelInvoke();
            base.Invoke("check", 1);
        }
        else
            PlayNextTalking();
    }

    /// <summary>
    /// Clicks mean: close when there are no lines (after at least 2 seconds since time was set),
    /// advance at once when the line is fully shown, or finish the typing instantly when it is
    /// still in progress.
    /// </summary>
    public void Click(GameObject go)
    {
        if (instance == null)
            return;

        if (speakList == null)
        {
            if (Time.time - time > 2)
                destroy();
        }
        else if (lblNpcSpeak.isEnd)
        {
            FrameTimerManager.getTimer().remove(PlayNextTalking);
            FrameTimerManager.getTimer().remove(check);
            PlayNextTalking();
        }
        else
        {
            // Shows the whole line at once and marks it finished; OnOver(null) then schedules the
            // advance without polling.
            lblNpcSpeak.setText(speakList[dramaIndex].speak);
            lblNpcSpeak.isEnd = true;
            OnOver(null);
        }
    }

    /// <summary>
    /// Advances to the next entry or ends the dialogue. Example: with 3 lines and dramaIndex 2, 2 +
    /// 1 == 3 so EndTalking runs.
    /// </summary>
    private void PlayNextTalking()
    {
        if (dramaIndex + 1 == speakList.Length)
        {
            EndTalking();
        }
        else if (speakList[dramaIndex + 1].speak == "" && DramaPopup.instance != null)
        {
            dramaIndex++;
            SwitchModel();
            PlayNextTalking();
        }
        else
        {
            // Pre-increment: dramaIndex moves to the new entry before both setData and SwitchModel
            // read it.
            lblNpcSpeak.setData(speakList[++dramaIndex], true);
            SwitchModel();
            if (mouse != null)
                mouse.SetActive(false);
        }
    }

    /// <summary>
    /// Reacts to the end of the lines based on the current task's state, then either hands control
    /// back to the drama or destroys the popup.
    /// </summary>
    private void EndTalking()
    {
        if (curTask != null)
        {
            switch (curTask.state)
            {
                case TaskState.COMPLETE:
                    AppFacade.getInstance().SendNotification("sAcceptTask", curTask.id);
                    AudioUtil.playFinishTask(false);
                    EffectAlert.show("System_TaskAccepted001");
                    break;

                // Reached twice for this state. The first time the award row is shown and the
                // method returns; the next time, with isShowAward set, delivery is sent and
                // speakList is cleared so the next Click closes the popup after 2 seconds.
                case TaskState.LONG_TERM:
                    if (isShowAward)
                    {
                        time = Time.time;
                        speakList = null;
                        AppFacade.getInstance().SendNotification("sDeliverTask", curTask.id);
                        AudioUtil.playFinishTask(true);
                    }
                    else
                    {
                        // When the last speaker differs from lastNpcID, both are set to "", so
                        // SwitchModel sees equal ids and only re-lights the model already shown
                        // instead of loading a new one.
                        if (!speakList[dramaIndex].npcId.Equals(lastNpcID))
                            lastNpcID = speakList[dramaIndex].npcId = "";

                        SwitchModel();
                        ShowAward();
                    }
                    return;

                case TaskState.COMPLETE_MAIN:
                    AppFacade.getInstance().SendNotification("dramaTaskFinish", curTask.id);
                    break;
            }
        }

        // A drama whose final entry is empty keeps the popup open: text and hint are cleared and
        // the drama's callback runs once, instead of destroying the popup.
        if (speakList[speakList.Length - 1].speak == "" && DramaPopup.instance != null && DramaPopup.instance.onPlayEnd != null)
        {
            lblNpcSpeak.label.text = "";
            talkTitle.text = "";
            if (mouse != null)
                mouse.SetActive(false);

            if (onPlayEnd != null)
            {
                onPlayEnd(null);
                onPlayEnd = null;
            }
        }
        else
        {
            destroy();
        }
    }

    /// <summary>
    /// Takes the first task only. Its talk config is looked up with sub-key 1 for COMPLETE and 2
    /// for every other state, falling back to the task's npcTalkText; with no tasks the selected
    /// NPC's desc from the scene's NPC data is used.
    /// </summary>
    public void setTaskList(List<TaskVO> list)
    {
        isGotData = true;
        if (list.Count != 0)
        {
            curTask = list[0];
            TaskUtil.autoFill(curTask);
            if (null == fillData(curTask.id.ToString(), curTask.state == TaskState.COMPLETE ? 1 : 2))
                SetSingleSpeak(curTask.npcTalkText);
        }
        else
        {
            Dictionary<string, object> originalData = MapUtil.getNpcs(PlayerData.getInstance().data.sceneId) as Dictionary<string, object>;
            SetSingleSpeak(JsonUtil.getString(originalData, NpcTalkConfig.selectNpcId + ".desc"));
        }

        // Only starts playback when initUI has already finished; otherwise initUI starts it
        // because isGotData is now true.
        if (NpcTalkPopup.instance != null)
        {
            PlayNextTalking();
        }
    }

    /// <summary>
    /// Wraps one text in a one-entry speak list for the selected NPC, using a fixed robot id when
    /// none is selected; the name comes from the robot config.
    /// </summary>
    private void SetSingleSpeak(string speakText)
    {
        int NpcID = NpcTalkConfig.selectNpcId;
        if (NpcID == 0)
            NpcID = 801010006;

        speakList = new DramaVO[1];
        speakList[0] = new DramaVO();
        speakList[0].npcId = NpcID.ToString();
        speakList[0].speak = speakText;
        speakList[0].npcName = JsonUtil.getString(ConfigManager.getInstance().getMiniJson("robot"), NpcID + ".name");
    }

    /// <summary>
    /// Replaces the text line with a horizontal row of reward icons; the award guard makes it run
    /// once per popup. The title uses a localized string.
    /// </summary>
    private void ShowAward()
    {
        if (award != null)
            return;

        isShowAward = true;
        talkTitle.text = LanUtil.getValue("101904");
        lblNpcSpeak.gameObject.SetActive(false);
        award = UICreate.createGameObject(gameObject, -130, -10, LAYER_2);
        award.name = "award";
        award.AddComponent<UIPanel>().depth = getParentDepth() + 2;

        int indexNum = 0;
        ToolImage image;
        TaskGoodVO task;
        // One icon per goods entry, carrying its bind flag and count.
        for (int i = 0, j = curTask.award.goods.Count; i < j; i++)
        {
            task = curTask.award.goods[i];
            ToolVO _tooltipsvo = new ToolVO();
            _tooltipsvo = MoreUtil.PackVo(task.cid.ToString());
            _tooltipsvo.bind = task.bind;

            image = UICreate.create<ToolImage>(award, 0, 0, 0);
            image.Value = _tooltipsvo;
            image.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
            image.counts = task.count;
            image.cellType = CellType.TYPE_NPCTALK;
            image.ShowSingleGrid = true;
            indexNum++;
        }

        // Each nonzero currency or experience field adds one more icon with a fixed item id and
        // its amount as the count.
        if (curTask.award.gold != 0)
        {
            image = UICreate.create<ToolImage>(award, 0, 0, 0);
            image.Value = MoreUtil.PackVo("205910004");
            image.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
            image.counts = curTask.award.gold;
            image.ShowSingleGrid = true;
            indexNum++;
        }
        if (curTask.award.gift != 0)
        {
            image = UICreate.create<ToolImage>(award, 0, 0, 0);
            image.Value = MoreUtil.PackVo("205910003");
            image.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
            image.counts = curTask.award.gift;
            image.ShowSingleGrid = true;
            indexNum++;
        }
        if (curTask.award.copper != 0)
        {
            image = UICreate.create<ToolImage>(award, 0, 0, 0);
            image.Value = MoreUtil.PackVo("207000002");
            image.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
            image.counts = curTask.award.copper;
            image.ShowSingleGrid = true;
            indexNum++;
        }
        if (curTask.award.b_copper != 0)
        {
            image = UICreate.create<ToolImage>(award, 0, 0, 0);
            image.Value = MoreUtil.PackVo("207000001");
            image.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
            image.counts = curTask.award.b_copper;
            image.ShowSingleGrid = true;
            indexNum++;
        }
        if (curTask.award.experience != 0)
        {
            image = UICreate.create<ToolImage>(award, 0, 0, 0);
            image.Value = MoreUtil.PackVo("207000006");
            image.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
            image.counts = curTask.award.experience;
            image.ShowSingleGrid = true;
            indexNum++;
        }
        if (curTask.award.anima != 0)
        {
            image = UICreate.create<ToolImage>(award, 0, 0, 0);
            image.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
            image.counts = curTask.award.anima;
            image.ShowSingleGrid = true;
            indexNum++;
        }

        // The grid is added after the icons so it lays out all of them in one row, 90 units apart.
        UIGrid grid = award.AddComponent<UIGrid>();
        grid.arrangement = UIGrid.Arrangement.Horizontal;
        grid.cellWidth = 90;
    }

    /// <summary>
    /// When isFly is true the award row moves to the window root and each icon is tweened to a
    /// point near the top-left main panel; in both cases the popup is then destroyed.
    /// </summary>
    public static void FlyGift(bool isFly)
    {
        if (instance == null || instance.award == null)
            return;

        if (isFly)
        {
            instance.award.name = "GiftsPanel";
            instance.award.transform.parent = DataUtils.getWindowUIGo.transform;
            instance.award.transform.localScale = Vector3.one;
            instance.award.transform.localPosition = Vector3.zero;
            Transform toolImage;
            for (int i = 0; i < instance.award.transform.childCount; ++i)
            {
                toolImage = instance.award.transform.GetChild(i);
                toolImage.gameObject.AddComponent<VipItemFly>();
                iTween.MoveTo(toolImage.gameObject, iTween.Hash("position", MainPanel.topLeft.transform.localPosition + new Vector3(55, -50, -1), "time", 1.6, "islocal", true, "oncomplete", "SwithOutEnd"));
            }
            EffectAlert.show("System_Taskfinished001");
        }
        instance.destroy();
    }

    /// <summary>
    /// Besides showing the popup, this chooses the data source: the running drama's lines, an
    /// immediate close when no NPC is selected, or a task list request for the selected NPC.
    /// </summary>
    public override void show()
    {
        isOpen = true;
        base.show();

        BoxCollider boxCollider = getParent().GetComponent<BoxCollider>();
        // Enlarges the parent's collider to 2000 by 2000 so clicks over a large area reach Click.
        boxCollider.size = new Vector3(2000, 2000);

        // mediator is null on the first show because Start creates and registers it; on later
        // shows it is registered again here.
        if (mediator != null)
            AppFacade.getInstance().RegisterMediator(mediator);
        if (DramaPopup.instance != null)
        {
            isShowUI = DramaPopup.instance.isShowUI;
            isGotData = true;
            speakList = DramaPopup.instance.getData();
        }
        else if (NpcTalkConfig.selectNpcId == 0)
        {
            destroy();
        }
        else
        {
            AppFacade.getInstance().SendNotification("sNpcTaskList", NpcTalkConfig.selectNpcId);
        }
    }


    /// <summary>
    /// Tears down in order: side views, flags and lines, the drama callback, then pending timers so
    /// no queued advance runs on the closed popup, then the parent's click listener and the base
    /// popup.
    /// </summary>
    public override void destroy()
    {
        FECarChooseView.GetInstance().DistroySubviews();
        DeliveryNPCTalk.GetInstance().DistroySubviews();
        isOpen = false;
        instance = null;
        speakList = null;
        if (onPlayEnd != null)
        {
            onPlayEnd(null);
            DramaPopup.Destory();
            onPlayEnd = null;
        }
        DramaPopup.instance = null;

        FrameTimerManager.getTimer().remove(PlayNextTalking);
        FrameTimerManager.getTimer().remove(check);


        if (transform.parent != null)
        {
            GameObject.Destroy(getParent().GetComponent<UIEventListener>());
        }

        base.destroy();

        // Main panels are restored only when the drama or default setting allows UI to show.
        if (isShowUI)
            AppFacade.getInstance().SendNotification("hideAllMainPanel", 1);
        AppFacade.getInstance().RemoveMediator("NpcTalkMediator");

        // UI camera input stays off until ActiveClick runs 20 ticks later on the frame timer.
        if (uiCamera != null)
        {
            uiCamera.enabled = false;
            FrameTimerManager.getInstance().add(20, 1, ActiveClick);
        }
    }

    public static void ActiveClick()
    {
        if (uiCamera != null)
            uiCamera.enabled = true;
    }

    /// <summary>
    /// Asset callback for the click hint. The Unity null check stops work when the popup was
    /// destroyed before the load finished.
    /// </summary>
    private void LoadedMouse(LoadParam param)
    {
        if (this == null)
            return;

        if (mouse == null)
        {
            mouse = GameObject.Instantiate(param.assetbundle.Load("GUI_xinshou_zhiyin")) as GameObject;
        }

        mouse.transform.parent = this.gameObject.transform;
        mouse.name = "direction";
        mouse.transform.localScale = Vector3.one;
        mouse.transform.localPosition = new Vector3(245, 2, LAYER_1);
        // Render queue 3800 is above the 3100 start used for the drama panel.
        mouse.transform.GetChild(0).renderer.material.renderQueue = 3800;

        EffectUitl.resetShader(mouse.transform);
        LoadManager.getInstance().removeResource(param.url);
        // The hint stays hidden until a line finishes; OnOver shows it and PlayNextTalking hides
        // it.
        mouse.SetActive(false);
    }

    IEnumerator LaterLoad()
    {
        GameObject cameraGo = DataUtils.getUIRootCamera;
        if (cameraGo != null)
        {
            uiCamera = cameraGo.GetComponent<UICamera>();
            Camera camera = cameraGo.GetComponent<Camera>();
            // Negative near clip plane on the UI root camera.
            camera.nearClipPlane = -5;
        }

        yield return 0;

        LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_xinshou_zhiyin", "effects"), LoadedMouse);

        yield return 1;
    }

    /// <summary>
    /// Builds a UI-only copy of a player's appearance (no name, hp 1, facing 0) so the model shows
    /// body, fashion, equipment and wings. For "u2" it uses the first other user whose nickname
    /// matches the line's npcName, otherwise the local player.
    /// </summary>
    private GameObject LoadPlayer()
    {
        UsData data = PlayerData.getInstance().data;
        DramaVO drama = speakList[dramaIndex];
        if (drama.npcId == "u2")
        {
            Dictionary<string, ThingPlayer> dic = ThingUtil.things();
            foreach (KeyValuePair<string, ThingPlayer> kvp in dic)
            {
                UserPlayer player = kvp.Value as UserPlayer;
                if (player != null && player.data.nickname == drama.npcName)
                {
                    data = player.usData;
                    break;
                }
            }
        }
        UsData usData2 = new UsData();
        usData2.career = data.career;
        usData2.cid = data.cid;
        usData2.srcCid = data.srcCid;
        usData2.category = data.category;
        usData2.nickname = "";
        usData2.hp = 1;
        usData2.kind = AnKind.USER;
        usData2.fashionList = data.fashionList;
        usData2.equipList = data.equipList;
        usData2.wingId = data.wingId;
        usData2.wingLvl = data.wingLvl;
        usData2.IsUI = true;
        usData2.dir = 0;
        playerModel = new ModelPlayer();
        Vector3 vector = new Vector3(350f, -172f, LAYER_3);
        // Position depends on the local player's career: careers 1 to 3 have their own offsets,
        // any other value keeps the default.
        switch (PlayerData.getInstance().data.career)
        {
            case 1:
                vector = new Vector3(344f, -120f, LAYER_3);
                break;
            case 2:
                vector = new Vector3(339f, -121f, LAYER_3);
                break;
            case 3:
                vector = new Vector3(344f, -148f, LAYER_3);
                break;
        }
        playerModel.init(base.gameObject, vector, new Vector3(10f, 180f, 0f), usData2, null, 2f);
        playerModel.updateBody(usData2);
        return playerModel.Avatar.gameObject;
    }

    /// <summary>
    /// Reads optional material and model_src for this id from the robot config; modelSrc falls back
    /// to srcCid when model_src is absent. The model is created later in loadNpcComplete.
    /// </summary>
    private void loadNpc(string npcId)
    {
        thingData = new ThingData();
        thingData.cid = npcId;
        object v = JsonUtil.getMiniObject(ConfigManager.getInstance().getMiniJson("robot"), thingData.cid + ".material");
        if (v != null)
            thingData.material = v.ToString();

        v = JsonUtil.getMiniObject(ConfigManager.getInstance().getMiniJson("robot"), thingData.cid + ".model_src");
        thingData.modelSrc = (v != null ? v.ToString() : thingData.srcCid);
        LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(thingData.srcCid, thingData.category), loadNpcComplete);
    }

    private void loadEffect(string effectSrc)
    {
        if (string.IsNullOrEmpty(effectSrc))
            return;

        // Splits at the last slash. Example: "fx/npc/glow" gives resName "glow" and category
        // "fx/npc"; "glow" alone gives category "".
        string resName = effectSrc.Substring(effectSrc.LastIndexOf("/") + 1);
        string category = effectSrc.LastIndexOf("/") < 0 ? "" : effectSrc.Substring(0, effectSrc.LastIndexOf("/"));
        this.npcPlayer = UICreate.createEffect(this.gameObject, UrlManager.ModelPath(resName, category), 0, 0, 0).gameObject;
        this.npcPlayer.transform.localPosition = this.modelOffset(resName);
    }

    private void loadNpcComplete(LoadParam param)
    {
        // The load can finish after the popup closed; the resource is then released and nothing is
        // created.
        if (instance == null || thingData == null || thingData.modelSrc == null)
        {
            LoadManager.Instance.RemoveResource(param.url, loadNpcComplete);
            return;
        }

        npcPlayer = GameObject.Instantiate(param.assetbundle.Load(thingData.modelSrc, typeof(GameObject))) as GameObject;
        if (thingData.material != null)
        {
            npcPlayer.transform.GetChild(0).renderer.material.mainTexture = param.assetbundle.Load(thingData.material, typeof(Texture)) as Texture;
        }

        npcPlayer.transform.parent = this.transform;
        // Scale, rotation and offset all come from the taskModel config keyed by model name, each
        // with its own default.
        npcPlayer.transform.localScale = Vector3.one * modelScale(thingData.modelSrc);
        npcPlayer.transform.localEulerAngles = modelRotate(thingData.modelSrc);
        npcPlayer.transform.localPosition = modelOffset(thingData.modelSrc);
        LoadManager.Instance.RemoveResource(param.url, loadNpcComplete);
    }

    /// <summary>
    /// Returns the configured scale, or 2 when the model has no entry or its scale reads as 0.
    /// </summary>
    private float modelScale(string name)
    {
        Dictionary<string, object> dic = ConfigManager.getInstance().getMiniJson("taskModel") as Dictionary<string, object>;
        if (dic.ContainsKey(name) && JsonUtil.getFloat(dic, name + ".scale") != 0)
            return JsonUtil.getFloat(dic, name + ".scale");
        else
            return 2;
    }

    /// <summary>
    /// Default position is on the left, (-388, -200) at LAYER_3, used when the model has no
    /// taskModel entry.
    /// </summary>
    private Vector3 modelOffset(string name)
    {
        Dictionary<string, object> dic = ConfigManager.getInstance().getMiniJson("taskModel") as Dictionary<string, object>;
        Vector3 vec = new Vector3(-388, -200, LAYER_3);
        if (dic.ContainsKey(name))
            vec = new Vector3(JsonUtil.getInt(dic, name + ".x"), JsonUtil.getInt(dic, name + ".y"), JsonUtil.getInt(dic, name + ".z"));

        return vec;
    }

    /// <summary>
    /// The configured rotation is used only when the name and all three literal keys name.rx,
    /// name.ry and name.rz exist in the dictionary; otherwise (15, 180, 0).
    /// </summary>
    private Vector3 modelRotate(string name)
    {
        Dictionary<string, object> dic = ConfigManager.getInstance().getMiniJson("taskModel") as Dictionary<string, object>;
        Vector3 vec = new Vector3(15, 180, 0);
        if (dic.ContainsKey(name) && dic.ContainsKey(name + ".rx") && dic.ContainsKey(name + ".ry") && dic.ContainsKey(name + ".rz"))
            vec = new Vector3(JsonUtil.getInt(dic, name + ".rx"), JsonUtil.getInt(dic, name + ".ry"), JsonUtil.getInt(dic, name + ".rz"));

        return vec;
    }

    /// <summary>
    /// Builds speakList from the taskTalk config key "id.index" only when it is still null; an
    /// existing list is returned unchanged, and a missing key returns null.
    /// </summary>
    private DramaVO[] fillData(string id, int index)
    {
        if (speakList == null)
        {
            List<object> arr = JsonUtil.getMiniObject(ConfigManager.getInstance().getMiniJson("taskTalk"), id + "." + index) as List<object>;
            if (arr == null)
                return null;

            speakList = new DramaVO[arr.Count];
            for (int i = 0; i < arr.Count; i++)
            {
                speakList[i] = new DramaVO();
                speakList[i].npcId = JsonUtil.getString(arr, i + ".npcId");

                speakList[i].npcName = JsonUtil.getString(ConfigManager.getInstance().getMiniJson("robot"), speakList[i].npcId + ".name");

                speakList[i].speak = JsonUtil.getString(arr, i + ".speak.0");
                // "(u)" in the text is replaced by the player's nickname.
                speakList[i].speak = speakList[i].speak.Replace("(u)", PlayerData.getInstance().data.nickname);

                List<object> audio = JsonUtil.getMiniObject(arr, i + ".audio") as List<object>;
                if (audio != null)
                {
                    // Two audio entries are picked by gender: gender 1 takes index 0, gender 2
                    // takes index 1; any other count takes the first.
                    if (audio.Count == 2)
                        speakList[i].audio = audio[PlayerData.getInstance().data.gender - 1].ToString();
                    else
                        speakList[i].audio = audio[0].ToString();
                }
            }
        }

        return speakList;
    }

    public DramaVO[] getSpeakList()
    {
        return speakList;
    }

    /// <summary>
    /// Shows and shades the models for the current line: the player model (id "u") sits on the
    /// right and every other speaker on the left, and whoever is not speaking is darkened. Skipped
    /// when the drama hides models.
    /// </summary>
    private void SwitchModel()
    {
        if (DramaPopup.instance != null && !DramaPopup.instance.isShowModel)
            return;

        DramaVO drama = speakList[dramaIndex];
        if (drama.npcId.Equals("u"))
        {
            talkTitle.text = PlayerData.getInstance().data.nickname;
            if (player == null)
            {
                player = LoadPlayer();
            }
            else
            {
                Darken(player, false);
            }

            if (npcPlayer != null)
            {
                Darken(npcPlayer, true);
            }
        }
        else
        {
            talkTitle.text = drama.npcName;
            // A different speaker replaces the left model; the same speaker keeps it and only
            // re-lights it.
            if (npcPlayer != null && drama.npcId != lastNpcID)
            {
                GameObject.Destroy(npcPlayer);
                npcPlayer = null;
            }

            if (drama.npcId == lastNpcID)
            {
                Darken(npcPlayer, false);
            }
            else if (drama.npcId == "u2")
            {
                npcPlayer = LoadPlayer();

                npcPlayer.transform.localPosition = new Vector3(-388, -172, LAYER_3);

            }
            else if (drama.effectSrc != null)
            {
                loadEffect(drama.effectSrc);
            }
            else
            {
                loadNpc(drama.npcId);
            }

            if (player != null)
            {
                Darken(player, true);
            }

            // Recorded after loading so the next line can compare speakers.
            lastNpcID = drama.npcId;
        }
    }

    /// <summary>
    /// Names the render target: a model named "0" goes through GetMainRender, any other uses its
    /// first child. Then the first weapon hand path, starting at the local player's career minus
    /// one, that has a child is shaded too.
    /// </summary>
    private void Darken(GameObject model, bool isDark)
    {
        if (model == null)
            return;

        if (model.name == "0")
            SetShader(GetMainRender(model), isDark);
        else
            SetShader(model.transform.GetChild(0), isDark);

        //武器
        string[] paths = GlobalVar.player._weapon_hand_path;
        for (int i = PlayerData.getInstance().data.career - 1; i < paths.Length; i++)
        {
            Transform hand = model.transform.Find("avatar/" + paths[i]);
            if (hand != null && hand.transform.childCount != 0)
            {
                SetShader(hand.transform.GetChild(0), isDark);
                break;
            }
        }
    }

    /// <summary>
    /// Darkening tints the material to 50% grey and swaps in the TaskModel shader, putting the
    /// texture back after the swap. Lighting only resets the colour to white and keeps the swapped
    /// shader.
    /// </summary>
    private void SetShader(Transform t, bool isDark)
    {
        if (t.renderer != null && t.renderer.material != null)
        {
            Material m = t.renderer.material;
            if (isDark)
            {
                m.color = new Color(0.5f, 0.5f, 0.5f, 1);
                Texture texture = m.mainTexture;
                m.shader = lightShader;
                m.mainTexture = texture;
            }
            else
            {
                m.color = Color.white;
            }
        }
    }

    /// <summary>
    /// Returns the first child of "avatar" not named "root", the object itself when there is no
    /// avatar, or null when every avatar child is named "root".
    /// </summary>
    public Transform GetMainRender(GameObject obj)
    {
        Transform modelAvatar = obj.transform.FindChild("avatar");
        if (modelAvatar == null)
            return obj.transform;

        for (int i = 0; i < modelAvatar.childCount; i++)
        {
            if (modelAvatar.GetChild(i).name != "root")
                return modelAvatar.GetChild(i);
        }
        return null;
    }
}
