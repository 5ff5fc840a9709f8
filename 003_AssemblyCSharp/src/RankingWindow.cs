/*
 * Builds and runs the ranking window. OnStart lays out the widgets, then after 0.1 s fills the
 * horizontal list of rank categories from the rank config. OnLaterStart registers a
 * RankingMediator and asks for the first rank list. setDatas then fills or extends the paged rank
 * list and the player's own row. setModel shows the 3D model for the chosen entry and sets
 * currRoleId, which the send-flower and befriend buttons act on. destroy tears down the lists and
 * buttons, resets the shared selection state in RankDataCenter and removes the mediator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;
using UnityEngine;



public class RankingWindow : Window
{
    /// <summary>
    /// Each new window overwrites the static instance, so outside code reaches whichever window was
    /// built last.
    /// </summary>
    public RankingWindow()
    {
        instance = this;
    }

    // Instance
    private RankingMediator mediator;
    private DragList dragList;
    private DragList titleDragList;

    // Define
    private bool isCreate = false;
    /// <summary>
    /// Set when show() runs before initUI has built the widgets; initUI then replays show() once
    /// and clears the flag.
    /// </summary>
    private bool isWaiting = false;
	
    /// <summary>
    /// Rank config read by string keys: "type" lists the categories, and "&lt;rankType&gt;.name",
    /// ".proName" and ".modelPath" give per-type values.
    /// </summary>
    Dictionary<string,object> configData; 
	
    // Widget
	private UILabel titleLal;
	private UILabel lbl_couple;
	private UISprite rightBgImage;
	
	/// <summary>
	/// Row that shows the player's own ranking; it is filled through mySelfSetData and cleaned in
	/// destroy.
	/// </summary>
	private RankingListCell myHangInfo;

    public RankModelPanel modelPanel;
	
    /// <summary>
    /// True from OnStart until destroy, so other code can tell whether the ranking window is open.
    /// </summary>
    public static bool IsRanking = false;

    public static GameObject rankWindow;

    UISprite modelBg;
    UISprite titleBg;
    UISprite bgSprite;
    UISprite myrankBg;
    /// <summary>
    /// Role id of the last entry shown with a "roles" model. It is set only in setModel and read by
    /// both buttons; it keeps its default of 0 until a roles model is shown.
    /// </summary>
    private long currRoleId;
    UIAtlasSimpleBg sendFlower;
    UIAtlasSimpleBg beFriend;
    /// <summary>
    /// initUI must run before the delayed delaySetImageList, because that method reads configData
    /// and titleDragList, which initUI creates.
    /// </summary>
    protected override void OnStart()
    {
        isModel = true;
        setSize(974, 535);
        initUI();
        RankingWindow.IsRanking = true;
        gameObject.transform.localScale = Vector3.one;
        Invoke("delaySetImageList", 0.1f);
    }
    public void SetCoupleName(string name)
    {
        lbl_couple.text = name;
    }

    /// <summary>
    /// The first request uses rankType 1 with isFirstTime 0; later pages sent from newDataCallBack
    /// use isFirstTime 1 instead.
    /// </summary>
    protected override void OnLaterStart()
    {
        base.OnLaterStart();
        Hashtable rankHash = new Hashtable();
        rankHash.Add("rankType", 1);
        rankHash.Add("isFirstTime", 0);
        mediator = new RankingMediator(this);
        AppFacade.getInstance().RegisterMediator(mediator);
        AppFacade.getInstance().SendNotification("sGetRankList", rankHash);
    }

    /// <summary>
    /// Looks up a cell of the rank list by position. The id must be within cellList. A cell that is
    /// not a RankingListCell turns into null through "as", and then null is returned instead of a
    /// name.
    /// </summary>
    public string GetName(int id)
    {
        RankingListCell current = dragList.getTileList.cellList[id] as RankingListCell;
        if (!current) return null;
        return current.nameLabel.text;
    }

    /// <summary>
    /// Creates every widget under content; positions and sizes are fixed pixel values for the
    /// 974x535 window set in OnStart.
    /// </summary>
    protected void initUI()
    {
        configData = RankDataCenter.getConfig();
        gameObject.name = "ranking";

        //创建游戏物体ButtonList
        GameObject buttonList = new GameObject("ButtonList");
        buttonList.layer = content.layer;
        buttonList.transform.parent = content.transform;

        // The player's own row sits below the scrolling list at (559, -474) and is not part of it.
        GameObject go = UICreate.createGameObject(content);
        myHangInfo = go.AddComponent<RankingListCell>();
        myHangInfo.transform.localPosition = new Vector3(559, -474, -2);

        modelBg = UICreate.createUISprite(content, "defaultBaseboard1", 273, -325);
        modelBg.depth = 1;
        modelBg.SetDimensions(457, 363);
        modelBg.name = "ModelBg";
        bgSprite = UICreate.createUISprite(content, "defaultBaseboard2", 500, -324);
        bgSprite.SetDimensions(929, 382);
        bgSprite.name = "BgSprite";
        titleBg = UICreate.createUISprite(content, "titleBg2", 732, -157);
        titleBg.SetDimensions(458, 33);
        titleBg.depth = 1;
        titleBg.name = "TitleBg";
        rightBgImage = UICreate.createUISprite(content, "defaultBaseboard6", 732, -342);
        rightBgImage.name = "rightBg";
        rightBgImage.SetDimensions(442, 330);
        titleLal = UICreate.createLabel(content, LanUtil.getValue("100381"), 0, 0, 100, 30, 20);
        titleLal.transform.localPosition = new Vector3(521f, -157f, 0f);
        titleLal.name = "TitleLabel";
        // Couple label starts hidden; set_lbl_couple and ShowCoupleName switch it on or off.
        lbl_couple = UICreate.createLabel(content, "label", 0, 0, 100, 30, 20);
        lbl_couple.pivot = UIWidget.Pivot.Center;
        lbl_couple.transform.localPosition = new Vector3(250, -488, 0);
        lbl_couple.name = "lbl_couple";
        lbl_couple.depth = 2;
        lbl_couple.gameObject.SetActive(false);


        // Each icon button gets a BoxCollider matching its sprite size so it can receive clicks,
        // plus a UIButtonScale for press feedback.
        sendFlower = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("ranking", "send_flower", "uiatlas"), 102, -445, 80, 80, 0);
        sendFlower.depth = 2;
        UIButtonScale sendScale = sendFlower.gameObject.AddComponent<UIButtonScale>();
        BoxCollider sendBox = sendFlower.gameObject.AddComponent<BoxCollider>();
        sendBox.size = new Vector3(sendFlower.width, sendFlower.height);
        UIEventListener.Get(sendBox.gameObject).onClick = SendFlower;


        beFriend = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("ranking", "be_friend", "uiatlas"), 440, -445, 80, 80, 0);
        beFriend.depth = 2;
        UIButtonScale friendScale = beFriend.gameObject.AddComponent<UIButtonScale>();
        BoxCollider beFriendBox = beFriend.gameObject.AddComponent<BoxCollider>();
        beFriendBox.size = new Vector3(beFriend.width, beFriend.height);
        UIEventListener.Get(beFriendBox.gameObject).onClick = BeFriend;

        // Scrolling list of rank rows (RankingListCell); OnDragFinish pulls it back when it is
        // dragged too far.
        dragList = new DragList(content, new Vector4(172, -106, 436, 287), DragList.Horizontal, "dragList");
        dragList.setCell<RankingListCell>(54, 436, 1, 1, 170, 0);
        dragList.setLocation(558, -218, -1);
        dragList.setBarVisible(false);
        dragList.uiDPanel.onDragFinished += OnDragFinish;

      
        // When the list reaches its end it calls newDataCallBack to fetch the next page;
        // onComplete later starts the couple-name update.
        dragList.isNeedToLoadNextData = true;
        dragList.autoRefreshNextPageCallBack = newDataCallBack;
        dragList.onComplete = onDragComplete;
        // Category tab list of RankImageCell entries, filled once by delaySetImageList.
        titleDragList = new DragList(content, new Vector4(401, -6, 920, 106), DragList.Vertical, "titleDragList");
        titleDragList.setCell<RankImageCell>(99, 106, 1, 1, 0, -4);//title图片
        titleDragList.setLocation(98, -76, -1);
        titleDragList.setBarLocation(769, -100, -2);
        titleDragList.setBarVisible(false);


        modelPanel = content.AddComponent<RankModelPanel>();
        modelPanel.name = "Model";

        // isCreate is set before the isWaiting check so that the replayed show() takes its created
        // branch and resets the scale.
        isCreate = true;

        if (isWaiting)
        {
            isWaiting = false;
            show();
        }
        // The depths are set relative to the parent so the lists and title draw above the window's
        // own background.
        dragList.depth = getParentDepth() + 1;
        titleDragList.depth = getParentDepth() + 1;
        titleLal.depth = getParentDepth() + 1;
    }

    /// <summary>
    /// Adds the role from the last roles model as a good friend, but only when the player's level
    /// is at least 2; otherwise the click does nothing.
    /// </summary>
    private void BeFriend(GameObject go)
    {
        if (PlayerData.getInstance().data.lvl >= 2)
        {
            FriendUtil.addTo(currRoleId, FriendUtil.TYPE_GOODFRIEND);
        }
    }

    /// <summary>
    /// Picking yourself shows an alert. Otherwise it hides the ranking model and stores the target
    /// in MarryUtil.selectedUserId, then opens the flower window through "menuOpen".
    /// </summary>
    private void SendFlower(GameObject go)
    {
        //送花
        if (currRoleId == PlayerData.getInstance().data.roleId)
        {
            OperateAlert.getInstance().show(LanUtil.getValue(110077));
        }
        else
        {
            if (RankModelPanel.instance != null)
            {
                RankModelPanel.instance.SetModelVisible(false);
            }
            MarryUtil.selectedUserId = currRoleId;
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("chooseFlowerWindow", 0, 0, null));
            
        }
    }

    /// <summary>
    /// The coroutine is started by name so that destroy can stop it with the same string.
    /// </summary>
    private void onDragComplete(GameObject obj)
    {
        StartCoroutine("set_lbl_couple");
    }

    /// <summary>
    /// Waits 1 s, then for rank type 14 fills the couple label with the name in the list's second
    /// cell (index 1) through a localized format string. For every other type it hides the label.
    /// </summary>
    private IEnumerator set_lbl_couple()
    {
        yield return new WaitForSeconds(1.0f);

        if (type == 14)
        {
            lbl_couple.text = string.Format(LanUtil.getValue(110594), GetName(1));
            lbl_couple.gameObject.SetActive(true);

        }
        else
        {
            lbl_couple.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// When the list panel has been dragged down to y ≤ -250 (for example -300), SpringPanel pulls
    /// it back to (1, 1, 1) with strength 15.
    /// </summary>
    private void OnDragFinish()
    {
        if (dragList.uiPanel.transform.localPosition.y <= -250)
            SpringPanel.Begin(dragList.uiPanel.gameObject, Vector3.one, 15f);

    }
    /// <summary>
    /// Turns each entry of the config's "type" list into a Hashtable holding its display name and
    /// integer index. For example, entry "3" takes its name from key "3.name" and gets index 3. The
    /// config must contain a "type" list, because Count is read without a null check.
    /// </summary>
    private void delaySetImageList()
    {
        List<object> imageArr = JsonUtil.getMiniObject(configData, "type") as List<object>;
        List<object> StaArr = new List<object>();

        int sum = imageArr.Count;
        for (int i = 0; i < sum; i++)
        {
            Hashtable ht = new Hashtable();
            ht.Add("name", JsonUtil.getString(configData, imageArr[i] + ".name"));
            ht.Add("index", Convert.ToInt32(imageArr[i]));
            StaArr.Add(ht);
        }
        titleDragList.setListData(StaArr);
        StaArr = null;
    }

    /// <summary>
    /// Requests the next page for the category stored in RankDataCenter.currentSelectedImage;
    /// isFirstTime 1 marks it as a follow-up request.
    /// </summary>
    private void newDataCallBack()
    {
        Hashtable rankHash = new Hashtable();
        rankHash.Add("rankType", RankDataCenter.currentSelectedImage);
        rankHash.Add("isFirstTime", 1);
        AppFacade.getInstance().SendNotification("sGetRankList", rankHash);
    }

    /// <summary>
    /// Before initUI has run only the request is recorded; the scale reset happens once the widgets
    /// exist.
    /// </summary>
    public override void show()
    {
        base.show();
        isHaveModel = true;
        if (isCreate == false)
        {
            isWaiting = true;
        }
        else
        {
            gameObject.transform.localScale = Vector3.one;
        }
    }

    public void ShowCoupleName(bool isShow)
    {
        lbl_couple.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Cleans up the lists, model panel, own row and buttons before base.destroy. It also resets
    /// the RankDataCenter selection to null/-1, so the next window starts with no selected category
    /// or cell.
    /// </summary>
    public override void destroy()
    {
        rankWindow = null;
        dragList.dispose();
        dragList = null;
        titleDragList.dispose();
        titleDragList = null;
        IsRanking = false;
        modelPanel.disposeAll();
        myHangInfo.clean();
        titleBg = null;
        bgSprite = null;
        myrankBg = null;
        if (modelBg != null)
        {
            modelBg = null;
        }

        if(beFriend != null)
        {
            beFriend.Clean();
            beFriend = null;
        }
        if (sendFlower != null)
        {
            sendFlower.Clean();
            sendFlower = null;
        }

        // Stops the couple-label coroutine by the same name used in onDragComplete, so it cannot
        // run after the label is gone.
        StopCoroutine("set_lbl_couple");
        RankDataCenter.currentSelectedIndexCell = null;
        RankDataCenter.currentSelectedImageCell = null;
        RankDataCenter.currentSelectedImage = -1;
        RankDataCenter.currentSelectedIndex = -1;
        // The mediator is removed by name and the ranking atlas resource is unloaded.
        AppFacade.getInstance().RemoveMediator("RankingMediator");
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("ranking", "uiatlas"));
        base.destroy();
    }

    /// <summary>
    /// Rank type of the last non-empty result. setDatas compares new results against it, and
    /// set_lbl_couple tests it for type 14.
    /// </summary>
    int type;

    public static RankingWindow instance;

    /// <summary>
    /// Expects a Hashtable with "list", "rankType", "dataType" and "rankRecord". An empty list
    /// shows an alert. If its rankType differs from type, it also clears the list, the model and
    /// the own row, but type itself is not updated. For example, with type 2, an empty result for
    /// type 5 clears the view, while an empty result for type 2 only shows the alert.
    /// </summary>
    public void setDatas(object obj)
    {
        Hashtable rankDatas = obj as Hashtable;
        if (((List<object>)rankDatas["list"]).Count <= 0 || ((List<object>)rankDatas["list"]) == null)
        {
            OperateAlert.getInstance().show(LanUtil.getValue("100382"));
            if (type != (int)rankDatas["rankType"])
            {
                dragList.setListData((List<object>)rankDatas["list"]);
                modelPanel.setMountOrPetModel("", "");
                myHangInfo.mySelfSetData(null, (int)rankDatas["rankType"]);
            }
        }
        else
        {
            // Only a non-empty result updates type, the own row and the title, which comes from
            // "<rankType>.proName".
            type = (int)rankDatas["rankType"];
            int dataType = (int)rankDatas["dataType"];
            myHangInfo.mySelfSetData((Proto.ProtoRankRecord)rankDatas["rankRecord"], (int)rankDatas["rankType"]);
            titleLal.text = JsonUtil.getString(configData, (int)rankDatas["rankType"] + ".proName");

            // dataType 1 appends a page to the list; any other value replaces the whole list,
            // which is first reset with an empty list.
            if (dataType == 1)
            {
                AddNewDatas((List<object>)rankDatas["list"]);
            }
            else
            {
                dragList.setListData(new List<object>());
                dragList.setListData((List<object>)rankDatas["list"]);
            }
           
        }
    }

    /// <summary>
    /// Null or empty pages are ignored; otherwise the scale is reset and the rows are appended to
    /// the end of the list.
    /// </summary>
    public void AddNewDatas(List<object> arr)
    {
        if (arr != null && arr.Count > 0)
        {
            gameObject.transform.localScale = Vector3.one;
            dragList.addNewData(arr);
        }
    }

    /// <summary>
    /// The config key "&lt;rank_type&gt;.modelPath" chooses the model kind. The flower and friend
    /// buttons show only for "roles", any other value leaves the current model unchanged.
    /// </summary>
    public void setModel(Proto50100702 vo)
    {
        string modeType = JsonUtil.getString(configData, vo.rank_type + ".modelPath");
        sendFlower.gameObject.SetActive(modeType == "roles");
        beFriend.gameObject.SetActive(modeType == "roles");
        switch (modeType)
        {
            case "roles":
                // Builds a UI-only character from the record. Equipment and fashion items are
                // added only for non-zero ids, and only the weapon takes a refine level.
                currRoleId = vo.role_id;
                UsData usData = new UsData();
                usData.gender = vo.sex;
                usData.career = vo.career;
                usData.srcCid = AnUtil.getUserCId(vo.career, vo.sex);
                usData.category = "roles";
                usData.nickname = "";
                usData.hp = 1;
                usData.kind = AnKind.USER;
                usData.wingId = vo.top_wing_id;
                usData.wingLvl = vo.top_wing_level;
                usData.allIntensifyLvl = vo.equip_refine_view_index;
                usData.IsUI = true;
                if (vo.clothes != 0)
                {
                    EquipVO equipVoContainer = new EquipVO();
                    equipVoContainer = equipVoContainer.getInstanceEquipVo(equipVoContainer, vo.clothes.ToString());
                    usData.equipList.Add(ToolUtil.PART_CLOTH, equipVoContainer);

                }
                if (vo.weapon != 0)
                {
                    EquipVO equipVoContainer = new EquipVO();
                    equipVoContainer = equipVoContainer.getInstanceEquipVo(equipVoContainer, vo.weapon.ToString());
                    equipVoContainer.intensifyLevel = vo.weapon_refine_lvl;
                    usData.equipList.Add(ToolUtil.PART_WEAPON, equipVoContainer);
                }

                if (vo.fashion_clothes != 0)//有衣服数据
                {
                    EquipVO equipVoContainer = new EquipVO();
                    equipVoContainer = equipVoContainer.getInstanceEquipVo(equipVoContainer, vo.fashion_clothes.ToString());
                    usData.fashionList.Add(ToolUtil.PART_CLOTH, equipVoContainer);
                }
                if (vo.fashion_weapon != 0)
                {
                    EquipVO equipVoContainer = new EquipVO();
                    equipVoContainer = equipVoContainer.getInstanceEquipVo(equipVoContainer, vo.fashion_weapon.ToString());
                    usData.fashionList.Add(ToolUtil.PART_WEAPON, equipVoContainer);
                }

                modelPanel.setPeopleModel(usData);

                break;
            case "mounts":
                // Rank type 4 shows the record's mounter id; every other "mounts" type shows its
                // pet_sort id.
                if (vo.rank_type == 4)
                {
                    modelPanel.setMountOrPetModel("mounts", vo.mounter.ToString());
                }
                else
                {
                    modelPanel.setMountOrPetModel("mounts", vo.pet_sort.ToString());
                }

                break;
            default:
                break;
        }
    }
}
