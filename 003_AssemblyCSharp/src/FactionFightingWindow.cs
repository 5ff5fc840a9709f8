/*
 * Builds and runs the faction fighting signup window: a result feed, a paged player ranking, an
 * enter button, a countdown and help links. On start it registers FactionFightingMediator and asks
 * for the window data. setUIData takes that data as the proxy packs it, then shows or hides the
 * enter button, starts the countdown and asks for the current player page. Paging goes out as
 * notifications, and rGetFactionFightingPlayerList stores the page numbers the server returns.
 * destroy undoes the setup and sends the close request.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using AssemblyCSharp;

public class FactionFightingWindow : Window
{
    public static FactionFightingWindow instance;

    private FactionFightingMediator mediator;
    private DragList personList;
    private DragList factionList;
    private DragList infoList;
    private Button enterBtn;
    private UILabel countdownText;
    private FactionFightingItemCell cell;
    /// <summary>
    /// Static, so the value outlives a single window; destroy sets it back to 0.
    /// </summary>
    public static int beginingLeftTime = 0;
    private UILabel beginingLeftTimeLbl;
    /// <summary>
    /// Both start at 1 and are overwritten by each player list reply.
    /// </summary>
    private int personCurrentPage = 1;
    private int personTotalPage = 1;
    private GameObject freeEffect;
    private int time;

    protected override void OnStart()
    {   
        initUI();
        mediator = new FactionFightingMediator(this);
        AppFacade.getInstance().RegisterMediator(mediator);
        // initUI runs first, so the controls that setUIData and the list handlers write to exist
        // before the open request goes out.
        AppFacade.getInstance().SendNotification("sOpenFactionFightingWindow");
    }

    public override void destroy()
    {
        // Stops the start countdown before the lists are disposed. It then tells the server the
        // window closed and removes the mediator by the name FactionFightingMediator.
        beginingLeftTime = 0;
        FrameTimerManager.getTimer("default").remove(beginingCountDown);
        if (factionList != null)
        {
            factionList.dispose();
            factionList = null;
        }

        personList.dispose();
        personList = null;

        infoList.dispose();
        infoList = null;

        base.destroy();

        AppFacade.getInstance().SendNotification("sCloseFactionFightingWindow");
        AppFacade.getInstance().RemoveMediator("FactionFightingMediator");

        LoadManager.getInstance().removeResource(UrlManager.ModelPath("factionfighting", "uiatlas"));
    }

    private void initUI()
    {
        setSize(974, 535);

        UISprite bg = UICreate.createUISprite(content, "defaultBaseboard2", 0, 0);
        bg.name = "bg";
        bg.transform.localPosition = new Vector3(500, -280);
        bg.SetDimensions(930,482);
        bg.depth = -1;

        bg = UICreate.createUISprite(content, "defaultBaseboard6", 0, 0);
        bg.name = "bgImage1";
        bg.pivot = UIWidget.Pivot.Top;
        bg.transform.localPosition = new Vector3(268, -88);
        bg.SetDimensions(447, 335);
        bg.depth = 0;

        UISprite titleBg = UICreate.createUISprite(bg.gameObject, "titleBg2", 0, 24);
        titleBg.SetDimensions(370, 36);
        titleBg.depth = 1;
        titleBg.name = "titleBg1";

        UILabel titleLabel = UICreate.createLabel(titleBg.gameObject, LanUtil.getValue(100815), 0, 0, 100, 30, 20);
        titleLabel.pivot = UIWidget.Pivot.Center;
        titleLabel.transform.localPosition = Vector3.zero;
        titleLabel.depth = 2;
        titleLabel.fontSize = 24;
        
        infoList = new DragList(bg.gameObject, new Vector4(150, -143, 350, 310), DragList.Horizontal, "dragList");
        infoList.setCell<FactionFightingInfoListItem>(50, 310, 1, 1, 175, -20);
        infoList.setBarVisible(false);
        infoList.setLocation(-150, -19, -1);
        infoList.isHorizontalPage = false;
        infoList.depth = getParentDepth() + 1;

        enterBtn = UICreate.createButton(bg.gameObject, "button", 0, 0, 125, 60, 24);
        enterBtn.setText(LanUtil.getValue("100803"));
        enterBtn.name = "enterBtn";
        enterBtn.setSize(100, 40);
        enterBtn.setLocation(120, -365, -10);
        enterBtn.onClick = onEnterClick;
        enterBtn.effectStyle(UILabel.Effect.Outline, new Color(0.3764706f, 0.14117648f, 0f, 1f));

        bg = UICreate.createUISprite(content, "defaultBaseboard6", 0, 0);
        bg.name = "bgImage2";
        bg.SetDimensions(457, 425);
        bg.pivot = UIWidget.Pivot.Top;
        bg.transform.localPosition = new Vector3(727, -88);
        bg.depth = 0;

        titleBg = UICreate.createUISprite(bg.gameObject, "titleBg2", 0, 24);
        titleBg.SetDimensions(400, 36);
        titleBg.depth = 1;
        titleBg.name = "titleBg2";

        titleLabel = UICreate.createLabel(titleBg.gameObject, LanUtil.getValue(100690), 0, 0, 100, 30, 20);
        titleLabel.pivot = UIWidget.Pivot.Center;
        titleLabel.transform.localPosition = Vector3.zero;
        titleLabel.depth = 2;
        titleLabel.fontSize = 24;
        
        titleLabel = UICreate.createLabel(bg.gameObject, LanUtil.getValue(100813), -210, -25, 100, 30, 20);
        titleLabel.depth = 1;
        titleLabel.name = "titleLabel1";

        personList = new DragList(bg.gameObject, new Vector4(210, -175, 460, 350), DragList.Horizontal, "dragList");
        personList.setCell<FactionFightingPersonListItem>(25, 450, 1, 1, 210, -10);
        personList.setLocation(-210, -39, -1);
        personList.setBarVisible(false);
        personList.isHorizontalPage = false;
        personList.depth = getParentDepth() + 1;

        // These flags and callbacks hook the list's paging to nextPagepersonListCallBack and
        // lastPagepersonListCallBack.
        personList.isNeedToLoadNextData = true;
        personList.isNeedToLoadLastData = true;
        personList.autoRefreshNextPageCallBack = nextPagepersonListCallBack;
        personList.autoRefreshLastPageCallBack = lastPagepersonListCallBack;

        countdownText = UICreate.createLabel(content, "", 40, -400, 100, 30, 20);
        countdownText.name = "countdownText";
        countdownText.pivot = UIWidget.Pivot.TopLeft;
        countdownText.transform.localPosition = new Vector3(45, -400, 0);
        countdownText.color = HtmlUtil.fontBule;

        UICreate.createHyLabel(content, LanUtil.getValue("100811"), 117, -496f, onRoleTipClick);
        UICreate.createHyLabel(content, LanUtil.getValue("100812"), 206, -496f, onRewardTipClick);

        // The start countdown label is made only when ImageOperaAlert still has more than one unit
        // of _time left; with _time 6 it starts from 5.
        if (ImageOperaAlert.instance != null && (ImageOperaAlert.instance._time-1) > 0)
        {
            beginingLeftTimeLbl = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
            beginingLeftTimeLbl.fontSize = 25;
            beginingLeftTimeLbl.pivot = UIWidget.Pivot.Center;
            beginingLeftTimeLbl.color = new Color(1, 0.8235294f, 0.09019608f);
            beginingLeftTimeLbl.effectStyle = UILabel.Effect.None;
            beginingLeftTimeLbl.spacingY = 10;
            beginingLeftTimeLbl.transform.localPosition = new Vector3(200, -200);
            beginingLeftTime = ImageOperaAlert.instance._time-1;
            FrameTimerManager.getTimer().add(1, 0, beginingCountDown);
        }

        GameObject obj = UICreate.createGameObject(content,0,0,0);
        obj.transform.localPosition = new Vector3(519f, -480f,0f);
        cell = obj.AddComponent<FactionFightingItemCell>();

        // Fills the result feed at once from results gathered while the window was closed.
        onFactionFightingResultListNoti();
    }
    /// <summary>
    /// Shows the value, then decrements it. Starting from 5 it shows 5, 4, 3, 2 and 1; after
    /// showing 1 it reaches 0, removes the label and stops its own timer.
    /// </summary>
    private void beginingCountDown()
    {
        beginingLeftTimeLbl.text = string.Format(LanUtil.getValue(100814), beginingLeftTime + "\n");
        beginingLeftTime--;
        if (beginingLeftTime <= 0)
        {
            beginingLeftTime = 0;
            GameObject.Destroy(beginingLeftTimeLbl.gameObject);
            beginingLeftTimeLbl = null;
            FrameTimerManager.getTimer().remove(beginingCountDown);
        }
    }
    /// <summary>
    /// The counter moves first. With page 3 of 3 it becomes 4, and only the alert shows, with no
    /// request.
    /// </summary>
    private void nextPagepersonListCallBack()
    {
        personCurrentPage++;
        if (personCurrentPage <= personTotalPage)
        {
            AppFacade.getInstance().SendNotification("sGetFactionFightingPlayerList", personCurrentPage);
        }
        else
        {
            OperateAlert.getInstance().show(LanUtil.getValue(100715));
        }
    }

    /// <summary>
    /// Does nothing on page 1; from page 2 it asks for page 1.
    /// </summary>
    private void lastPagepersonListCallBack()
    {
        if (personCurrentPage <= 1) return;

        personCurrentPage--;

        if (personCurrentPage <= 1)
            personCurrentPage = 1;

        AppFacade.getInstance().SendNotification("sGetFactionFightingPlayerList", personCurrentPage);
    }
    private void onRoleTipClick(GameObject go)
    {
        IntroduceWindow.getInstance(FactionUtil.config["factionFightingRuleDesc"].ToString()).show();
    }
    private void onRewardTipClick(GameObject go)
    {
        IntroduceWindow.getInstance(FactionUtil.config["factionFightingRewardDesc"].ToString()).show();
    }

    private void sendNoti()
    {
        AppFacade.getInstance().SendNotification("sGetFactionFightingPlayerList", personCurrentPage);
    }

    private void delaySet()
    {
        List<object> list = new List<object>();

        for (int i = 0; i < 10; ++i)
        {
            list.Add(i);
        }

        personList.setListData(list);
        factionList.setListData(list);
        infoList.setListData(list);
    }

    /// <summary>
    /// Sends the signup request and removes the effect that setUIData loaded. The button itself is
    /// disabled only when rRegisterFactionFighting is called.
    /// </summary>
    private void onEnterClick(GameObject gameObject)
    {
        AppFacade.getInstance().SendNotification("sRegisterFactionFighting");
        if (freeEffect != null)
        {
            GameObject.Destroy(freeEffect);
            freeEffect = null;
        }
    }

    private void onAwardClick(GameObject gameObject)
    {
        AppFacade.getInstance().SendNotification("sGetFactionFightingAward");
    }

    public void rRegisterFactionFighting()
    {
        enterBtn.enable = false;
    }

    public void rGetFactionFightingAward()
    {
        OperateAlert.getInstance().show(LanUtil.getValue("100810"));
    }

    /// <summary>
    /// Expects the Hashtable built by the proxy, with currPage and totalPage cast to int. The
    /// own-row cell shows only when myInfo exists with a non-empty playerName.
    /// </summary>
    public void rGetFactionFightingPlayerList(object data)
    {
        if (data == null) return;

        Hashtable item = data as Hashtable;
        personCurrentPage = (int)item["currPage"];
        personTotalPage = (int)item["totalPage"];

        personList.setListData(item["itemList"] as List<object>);
        personList.refresh();

        FactionFightingPersonListItemVO myInfo = item["myInfo"] as FactionFightingPersonListItemVO;
        if (myInfo != null && myInfo.playerName != "")
        {
            cell.gameObject.SetActive(true);
            cell.setData(item["myInfo"]);
        }
        else
            cell.gameObject.SetActive(false);
    }

    public void rGetFactionFightingFactionList(object data)
    {
    }

    public void onFactionFightingResultListNoti()
    {
        // Uses the shared static list, newest first. Dragging is on from 7 entries up, so 6
        // results stay fixed and 7 can scroll.
        infoList.setListData(FactionFightingUtil.resultList);
        if (FactionFightingUtil.resultList.Count > 6)
        {
            infoList.dragable(true);
        }
        else
        {
            infoList.dragable(false);
        }
        infoList.setBarValue(1);
    }

    /// <summary>
    /// hadSign 0 hides the enter button; any other value shows it and loads the effect that
    /// freeLoad places. It then starts the countdown and requests the player page held in
    /// personCurrentPage, which is 1 on a fresh window.
    /// </summary>
    public void setUIData(object data)
    {
        Hashtable item = data as Hashtable;
        if ((int)item["hadSign"] == 0)
        {
            enterBtn.gameObject.SetActive(false);
        }
        else
        {
            enterBtn.gameObject.SetActive(true);
            LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_tianDiBaoKu", "effects"), freeLoad, null, null, null, 2);
        }

        setCountDown((int)item["leftTime"]);
        sendNoti();
    }

    /// <summary>
    /// Runs when the effect bundle has loaded. Every direct child gets render queue 3400, and the
    /// first child is moved and scaled, so the prefab must have at least one child with a renderer.
    /// The loaded resource is released only after the instance is made.
    /// </summary>
    public void freeLoad(LoadParam param)
    {
        freeEffect = GameObject.Instantiate(param.assetbundle.Load("GUI_tianDiBaoKu")) as GameObject;
        freeEffect.transform.parent = gameObject.transform;
        freeEffect.transform.localPosition = new Vector3(425, -493.5f, -10);
        freeEffect.transform.localScale = new Vector3(0.21f, 0.06f, 1);
        EffectUitl.resetShader(freeEffect.transform);
        int childNum = freeEffect.transform.childCount;
        for (int i = 0; i < childNum; i++)
        {
            freeEffect.transform.GetChild(i).renderer.material.renderQueue = 3400;
        }
        Transform obj = freeEffect.transform.GetChild(0);
        obj.localPosition = new Vector3(-180, -114, 0);
        obj.localScale = new Vector3(130, 100, 100);

        LoadManager.getInstance().removeResource(param.url);
    }


    /// <summary>
    /// If a tick is already running, only time changes. A value of 0 or less neither updates the
    /// text nor starts a tick.
    /// </summary>
    public void setCountDown(int sec)
    {
        time = sec;
        if (time > 0)
            setText(TimeTransform.getInstance().transSeconds6(time));
        if (time > 0 && !IsInvoking("countDown"))
        {
            InvokeRepeating("countDown", 1, 1);
        }
    }
    
    /// <summary>
    /// Counts down once per second and formats the value with transSeconds6. Once time is 0, the
    /// next tick cancels all invokes on this component and shows 0 again.
    /// </summary>
    private void countDown()
    {
        if (time <= 0)
            stopCountDown();
        else
            time--;

        setText(TimeTransform.getInstance().transSeconds6(time));
    }

    private void stopCountDown()
    {
        CancelInvoke();
    }

    /// <summary>
    /// Writes countdownText directly, so initUI must have run first.
    /// </summary>
    public void setText(string str)
    {
        countdownText.text = str;
    }

    public void showWindow()
    {
        show();
    }

    /// <summary>
    /// Creates the window on a new GameObject on first use and keeps it in the static instance.
    /// </summary>
    public static FactionFightingWindow getInstance()
    {
        if (instance == null)
        {
            GameObject gameObj = new GameObject();
            instance = gameObj.AddComponent<FactionFightingWindow>();
            gameObj.name = "FactionFightingWindow";
        }
        return instance;
    }
}
