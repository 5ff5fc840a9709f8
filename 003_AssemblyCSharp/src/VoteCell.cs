/*
 * Shows one betting entry: the attacker's rotating model, name and power on the left, and a VS
 * image with watch and ranking buttons in the middle. Defenders are listed in a grid on the right,
 * and each side gets a bet dropdown, a bet button and a total-stakes label. createChildren reads
 * the towardsWelkin config and turns its voteMoney array into dropdown choices, then InitUI builds
 * every widget once. setData refills the widgets from a VoteData body, rebuilds the model and
 * defender labels, and starts a once-per-second countdown in the title. Clicks send notifications
 * through AppFacade, and clean stops the timer and releases images and the model.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;


/**
* 投票列表中创建世界boss单一玩家面板
*/
public class VoteCell : DragListCell
{
    /// <summary>
    /// Parsed towardsWelkin config; it supplies the voteMoney choices, the lines text and the fight
    /// name keyed by the current vote count.
    /// </summary>
    private Dictionary<string,object> config;
    /// <summary>
    /// Localized format used while the countdown runs; it takes three arguments: fight name,
    /// seconds left and the lines text.
    /// </summary>
    private string title;// 标题

    private UILabel titleLabel; // 上方标题标签
    private UISprite modelBg;   // 底板
    private UISprite playerBg;  // 玩家形象底板
    private RotationPlayer rotationPlayer;

    private VoteData voteData;  // 投票信息

    private UILabel playerName; // 玩家姓名

    private UISprite nameBg;    // 姓名底板
    private UIAtlasSimpleBg playerAttack;   // 战力 

    private UILabel forceText;  // 战力数字文本
    private UIAtlasSimpleBg vsSprite;   // vs图片

    private Button watchBtn;    // 观战按钮
    private Button rankBtn; // 排行榜按钮
    private UISprite listBg;    // 底板

    private UISprite copper;    // 铜钱图标
    private Button voteBtn1;   // 下注1按钮
    private UILabel totalMoney1;    // 总筹码文本
    private PopupList p1;   // 下拉列表
    private PopupList p2;
    private Button voteBtn2;   // 下注2按钮
    private UILabel totalMoney2;    // 总筹码文本

    private UISprite blackBg;
    private UIAtlasSimpleBg win;

    /// <summary>
    /// Request payload built by OnVoteClick; each valid click replaces it, and it is kept between
    /// clicks.
    /// </summary>
    private Hashtable table;

    private UIGrid grid;

    /// <summary>
    /// Kept index-aligned with labelList, so the index of a clicked defender label selects its menu
    /// data.
    /// </summary>
    private List<MenuListVO> defencerVoList;    // 防御玩家列表菜单数据
    private List<UILabel> labelList;    // 防御玩家label集合
    private List<UILabel> forceList;    // 战力label集合

    /// <summary>
    /// Bet amounts as strings; the same list is the option source for both dropdowns.
    /// </summary>
    private List<object> strList;

    private string fightName;
    /// <summary>
    /// Seconds remaining, copied from VoteData in setData and decremented by OnFrame once per call.
    /// </summary>
    private int leftTime;

    protected override void createChildren()
    {
        config = ConfigManager.getInstance().getMiniJson("towardsWelkin") as Dictionary<string,object>;

        labelList = new List<UILabel>();
        forceList = new List<UILabel>();

        strList = new List<object>();
        // voteMoney must be a JSON array, and each entry becomes one option through ToString; for
        // example, [100, 500] yields "100" and "500".
        List<object> cashArr =JsonUtil.getMiniObject(config,"voteMoney") as List<object> ;

        for(int c = 0,len = cashArr.Count;c<len;c++)
        {
            strList.Add(cashArr[c].ToString());
        }

        title = LanUtil.getValue(107592);
        // config, strList and title must be set before InitUI runs, because the dropdowns receive
        // strList when they are created.
        InitUI();
    }

    private void InitUI()
    {
        // 标题
        titleLabel = UICreate.createLabel(this.gameObject, "",
                     0, 0, 100, 30);
        titleLabel.depth = 2;
        titleLabel.pivot = UIWidget.Pivot.Center;
        titleLabel.fontSize = 22;
        titleLabel.transform.localPosition = new Vector3(95, 33);
        titleLabel.name = "titleLabel";

        // 像框底板
        modelBg = UICreate.createUISprite(this.gameObject, "defaultBaseboard1",
                  -148, -177);
        modelBg.type = UISprite.Type.Sliced;
        modelBg.depth = 1;
        modelBg.SetDimensions(304, 366);
        modelBg.name = "modelBg";

        // 姓名底板
        nameBg = UICreate.createUISprite(this.gameObject, "titleBg2",
                 -150, -20);
        nameBg.type = UISprite.Type.Sliced;
        nameBg.depth = 2;
        nameBg.SetDimensions(240, 35);
        nameBg.name = "nameBg";

        // 玩家姓名
        playerName = UICreate.createColorLabel(this.gameObject, "",
                     0, 0, 100, 30);
        playerName.name = "playerName";
        playerName.depth = 3;
        playerName.pivot = UIWidget.Pivot.Center;
        playerName.transform.localPosition = new Vector3(-155, -20);
        // The collider and event listener make the attacker's name clickable. The 150 by 30 box is
        // centered on the label, and a click opens the player menu through OnAttackClick.
        BoxCollider playerNameCollider = playerName.gameObject.AddComponent<BoxCollider>();
        playerNameCollider.center = Vector3.zero;
        playerNameCollider.size = new Vector3(150, 30); ;
        UIEventListener playerNameListener = playerName.gameObject.AddComponent<UIEventListener>();
        playerNameListener.onClick = OnAttackClick;

        // 战力图标
        playerAttack = UICreate.createUIAtlasSimpleBg(this.gameObject,
                       UrlManager.ModuleAtlasPath(
                       "pack", "playerAttack", "uiatlas"), -225, -60,
                       70, 35);
        playerAttack.setDepth(2);
        // 战力数字label
        forceText = UICreate.createLabel(this.gameObject, "34234",
                    0, 0, 100, 30);
        forceText.name = "forceText";
        forceText.bitmapFont = MyUISettings.font;
        forceText.pivot = UIWidget.Pivot.TopLeft;
        forceText.effectStyle = UILabel.Effect.None;
        forceText.fontSize = 28;
        forceText.depth = 3;
        forceText.transform.localPosition = new Vector3(-180, -45, 0);

        // vs
        vsSprite = UICreate.createUIAtlasSimpleBg(this.gameObject,
                     UrlManager.ModuleAtlasPath(
                                "TowardsWelkin", "vs", "uiatlas"),
                   100, -140, 158, 158);
        vsSprite.setDepth(2);

        // 观战按钮
        watchBtn = UICreate.createButton(this.gameObject, LanUtil.getValue(107597),
                   100, -265, 104, 50);
        watchBtn.name = "watchBtn";
        watchBtn.onClick = OnWatchClick;
        // The watch button starts greyed; setData un-greys and enables it only when isCanWatch is
        // true.
        watchBtn.SetBtnGray(true);
        watchBtn.setDepth(3);

        // 排行榜按钮
        rankBtn = UICreate.createButton(this.gameObject, LanUtil.getValue(107598),
                  100, -335, 104, 50);
        rankBtn.name = "rankBtn";
        rankBtn.onClick = OnRankClick;
        rankBtn.setDepth(3);

        // 相框底板
        listBg = UICreate.createUISprite(this.gameObject, "defaultBaseboard3",
                  345, -177);
        listBg.type = UISprite.Type.Sliced;
        listBg.depth = 1;
        listBg.SetDimensions(300, 366);
        listBg.name = "listBg";


        // Each dropdown takes a fresh depth from PopupUtil.getNewDepth and is sized to 175 by 30.
        p1 = UICreate.CreatePopupList(this.gameObject,strList,
                        -215,-385,-400);
        p1.SetDepth(PopupUtil.getNewDepth());
        p1.SetSize(175,30);
        p1.name = "numInput1";

        // 下注1按钮
        voteBtn1 = UICreate.createButton(this.gameObject, LanUtil.getValue(107593),
                   -45, -395, 104, 50);
        // OnVoteClick matches on the names voteBtn1 and voteBtn2 to pick the side, so renaming
        // either button changes which bet is sent.
        voteBtn1.name = "voteBtn1";
        voteBtn1.onClick = OnVoteClick;
        voteBtn1.setDepth(3);
        // 总筹码文本
        totalMoney1 = UICreate.createBlackLabel(this.gameObject, LanUtil.getValue(107594),
                      -300, -420, 100, 30);
        totalMoney1.depth = 2;
        totalMoney1.fontSize = 20;
        totalMoney1.name = "totalMoney1";
        // The coin icon is parented to the total label at x = 60, so it moves with that label. The
        // copper field is reassigned for the second side, so afterwards it refers only to the
        // second icon.
        copper = UICreate.createUISprite(totalMoney1.gameObject, "money_0",
                 60, 0);
        copper.depth = 2;
        copper.SetDimensions(25, 25);

        p2 = UICreate.CreatePopupList(this.gameObject, strList,
                        275, -385, -200);
        p2.SetDepth(PopupUtil.getNewDepth());
        p2.SetSize(175,30);
        p2.name = "numInput2";


        // 下注按钮
        voteBtn2 = UICreate.createButton(this.gameObject, LanUtil.getValue(107593), 445,
                   -395, 104, 50);
        voteBtn2.name = "voteBtn2";
        voteBtn2.onClick = OnVoteClick;
        voteBtn2.setDepth(3);

        // 总筹码文本
        totalMoney2 = UICreate.createBlackLabel(this.gameObject, LanUtil.getValue(107594),
                      190, -420, 100, 30);
        totalMoney2.depth = 2;
        totalMoney2.fontSize = 20;
        totalMoney2.name = "totalMoney2";
        copper = UICreate.createUISprite(totalMoney2.gameObject, "money_0",
                 60, 0);
        copper.depth = 2;
        copper.SetDimensions(25, 25);

        // A half-transparent 805 by 445 overlay with a collider the same size, so clicks over that
        // area hit it. setData shows it, together with the win image, when VoteData.state is 1.
        blackBg = UICreate.createUISprite(this.gameObject.gameObject, "black_bg",
                                              0, 0);
        blackBg.type = UISprite.Type.Sliced;
        blackBg.depth = 70;
        blackBg.alpha = 0.5f;
        blackBg.SetDimensions(805, 445);
        blackBg.transform.localPosition = new Vector3(100, -210, -500);
        blackBg.name = "blackBg";
        BoxCollider blackBoxCollider = blackBg.gameObject.AddComponent<BoxCollider>();
        blackBoxCollider.size = new Vector3(blackBg.width, blackBg.height, 0);
        blackBg.gameObject.SetActive(false);

        // 胜负
        win = UICreate.createUIAtlasSimpleBg(this.gameObject,
              UrlManager.ModuleAtlasPath("TowardsWelkin", "eliminate", "uiatlas"),
              223, 75, 1, 1);
        win.gameObject.SetActive(false);
        win.setDepth(80);
        win.transform.localPosition = new Vector3(-160, -185, -300);

        // Defender labels are created under this grid, which stacks them vertically 30 units apart
        // from (210, -15).
        grid = UICreate.createGameObject(gameObject, 210, -15).AddComponent<UIGrid>();
        grid.cellHeight = 30;
        grid.cellWidth = 200;
        grid.arrangement = UIGrid.Arrangement.Vertical;
        grid.name = "grid";
    }

    /**
    * 点击打开排行榜
    */
    private void OnRankClick(GameObject go)
    {
        // The current TowardsWelkinWindow instance is destroyed before the ranking window is
        // requested via menuOpen.
        TowardsWelkinWindow.instance.destroy();
        AppFacade.getInstance().SendNotification(
            "menuOpen", new ModuleParam(
            "TowardsWelkinRankWin", 0, (int)EffectType.SCALE, null));
    }

    /**
    * 点击战力图标
    */
    private void OnAttackClick(GameObject go)
    {
        // Builds menu data from the attacker's role id, nickname and level, then shows the default
        // player menu at a fixed position. voteData must already be set by setData.
        MenuListVO vo = new MenuListVO();
        vo.roleID = voteData.attackData.roleId;
        vo.roleName = voteData.attackData.nickname;
        vo.roleLevel = voteData.attackData.lvl;
        MenuPopUpList.getInstance().showWindow(
            MenuPopUpList.T_DEFAULT, vo);
        MenuPopUpList.getInstance().gameObject.transform.localPosition
               = new Vector3(-320, 65, 0);
    }

    /**
    * 投票
    */
    private void OnVoteClick(GameObject go)
    {
        // The clicked button's name decides the side: voteBtn1 bets side 1 with p1's amount, and
        // voteBtn2 bets side 2 with p2's amount; both carry the attacker id. For example, choosing
        // "500" in p2 and pressing voteBtn2 sends attacker, whichSide 2 and money 500 as s_Vote.
        if (go.name == "voteBtn1")
        {
            // A nonpositive amount shows an alert and sends nothing. Convert.ToInt32 throws if the
            // value is not numeric text.
            if (Convert.ToInt32(p1.Value) <= 0)
            {
                OperateAlert.getInstance().show(LanUtil.getValue(107595));
                return;
            }
            table = new Hashtable();
            table["attacker"] = voteData.attackId;
            table["whichSide"] = 1;
            table["money"] = Convert.ToInt32(p1.Value);
        }
        else if (go.name == "voteBtn2")
        {
            if (Convert.ToInt32(p2.Value) <= 0)
            {
                OperateAlert.getInstance().show(LanUtil.getValue(107595));
                return;
            }
            table = new Hashtable();
            table["attacker"] = voteData.attackId;
            table["whichSide"] = 2;
            table["money"] = Convert.ToInt32(p2.Value);
        }
        AppFacade.getInstance().SendNotification("s_Vote", table);
    }

    /**
    * 点击观战
    */
    private void OnWatchClick(GameObject go)
    {
        // Without vote data there is no attacker id, so nothing is sent.
        if (voteData == null)
            return;
        // The watch request carries the attacker id with type 1 and is sent before the request to
        // open TowardsWelkinWindow.
        Hashtable wTable = new Hashtable();
        wTable["id"] = voteData.attackId;
        wTable["type"] = 1;
        // 发送打开请求

        //请求观战   通知龙城争霸界面创建本场对战的两个玩家   
        AppFacade.getInstance().SendNotification("s_AskWatch", wTable);

        AppFacade.getInstance().SendNotification(
            "menuOpen", new ModuleParam(
            "TowardsWelkinWindow", 0, (int)EffectType.NONE, null));
    }

    protected override void setData(object body)
    {
        // Any countdown left from earlier data is stopped first, because the cell can be refilled.
        this.CancelInvoke();
        this.voteData = body as VoteData;
        if (this.voteData == null)
            return;

        // The previous model is destroyed before a RotationPlayer is built for the new attacker.
        if (this.rotationPlayer != null)
        {
            this.rotationPlayer.destroy();
            this.rotationPlayer = null;
        }
        // The attacker data is modified in place, with hp set to 2 and IsUI set to true, before it
        // is handed to RotationPlayer.
        this.voteData.attackData.hp = 2;
        voteData.attackData.IsUI = true;
        this.rotationPlayer = new RotationPlayer(this.gameObject, "", this.voteData.attackData);
        this.rotationPlayer.setLocation(-170, -335, -250);
        this.rotationPlayer.changeBody();

        //我下过注的时候
        if (this.voteData.myMoney > 0)
            p2.Value = DataUtils.absInt(this.voteData.myMoney);
        else if (voteData.myMoney < 0)
            p1.Value = DataUtils.absInt(this.voteData.myMoney);// 投票金额


        playerName.text = this.voteData.attackData.nickname;
        forceText.text = this.voteData.attackData.attack.ToString();

        // State 1 shows both the dark overlay and the eliminated image; any other state hides
        // both.
        this.blackBg.gameObject.SetActive(this.voteData.state == 1);
        this.win.gameObject.SetActive(this.voteData.state == 1);

        // isCanWatch both un-greys and enables the watch button; isCanVote enables both bet
        // buttons together.
        this.watchBtn.SetBtnGray(!this.voteData.isCanWatch);
        this.watchBtn.enable = this.voteData.isCanWatch;

        this.voteBtn1.enable = this.voteData.isCanVote;

        this.voteBtn2.enable = this.voteData.isCanVote;

        // Each total label shows the localized prefix, some padding spaces, then that side's stake
        // total from VoteData.
        this.totalMoney1.text = LanUtil.getValue(107594) + "      " + this.voteData.attackMoney;
        this.totalMoney2.text = LanUtil.getValue(107594) + "     " + this.voteData.defenceMoney;

        // The fight name is read from config using the vote count as a string key; a count of 3
        // reads key "3".
        fightName=JsonUtil.getString(config,TowardsWelkinVO.voteCount.ToString());
        this.leftTime = this.voteData.leftTime;
        // With time left, the title uses the countdown format and the live seconds; a vote count
        // of 3 appends "(1V3)" to the fight name. With no time left, a second localized format is
        // used with 0 seconds.
        if (this.leftTime > 0)
            this.titleLabel.text = string.Format(this.title, this.fightName+
                            "(1V"+TowardsWelkinVO.voteCount+")", this.voteData.leftTime,
                            JsonUtil.getString(config,"lines"));
        else
            this.titleLabel.text = string.Format(LanUtil.getValue(107596), this.fightName+
                              "(1V"+TowardsWelkinVO.voteCount+")",
                              0,JsonUtil.getString(config,"lines"));

        this.CreateDefences();

        // The repeat starts after 1 second and then runs every second; the IsInvoking check stops
        // a second schedule from being added.
        if (this.leftTime > 0 && !this.IsInvoking("OnFrame"))
            this.InvokeRepeating("OnFrame", 1, 1);
    }

    /// <summary>
    /// Shows the current leftTime and then decrements it. Once the value drops below zero, the
    /// title switches to the ended format and the timer is cancelled. Starting from 2, the first
    /// two calls show 2 and 1; the third call shows 0 and then replaces it with the ended text in
    /// the same call.
    /// </summary>
    private void OnFrame()
    {
        this.titleLabel.text = string.Format(this.title, this.fightName+
                               "(1V"+TowardsWelkinVO.voteCount+")", 
                               this.leftTime,
                               JsonUtil.getString(config,"lines"));
        if (--this.leftTime < 0)
        {
            this.titleLabel.text = string.Format(LanUtil.getValue(107596), this.fightName+
                                 "(1V"+TowardsWelkinVO.voteCount+")", 
                                 0, JsonUtil.getString(config,"lines"));
            this.CancelInvoke();
        }
    }

    /**
    * 创建防御玩家
    */
    private void CreateDefences()
    {
        // Old defender labels are destroyed first, so repeated setData calls rebuild the list
        // instead of stacking rows.
        this.DestroyLabel();

        defencerVoList = new List<MenuListVO>();

        UsData usd;
        // Defenders come from the shared TowardsWelkinVO.data, not from this cell's VoteData.
        List<UsData> defencerList = TowardsWelkinVO.data.defenceDataList;
        int defenceLength = defencerList.Count;
        for (int i = 0; i < defenceLength; ++i)
        {
            usd = defencerList[i];
            // 防御玩家姓名label
            UILabel defenceLabel = UICreate.createLabel(grid.gameObject,
                                    usd.nickname, 0, 0, 100, 30);
            defenceLabel.depth = 3;
            defenceLabel.fontSize = 20;
            defenceLabel.name = "defenceLabel_" + i;
            // The collider is centered 130 units right of the label and is 270 wide, so the click
            // area also covers the power text placed at x = 135.
            BoxCollider defenceLabelCollider = defenceLabel.gameObject.AddComponent<BoxCollider>();
            defenceLabelCollider.center = new Vector3(130, 0);
            defenceLabelCollider.size = new Vector3(270, 25);
            UIEventListener defenceLabelListener = defenceLabel.gameObject.AddComponent<UIEventListener>();
            defenceLabelListener.onClick = OnDefencerClick;
            this.labelList.Add(defenceLabel);


            // 战力文本
            UILabel att = UICreate.createLabel(defenceLabel.gameObject,
                          LanUtil.getValue(105452) + usd.attack,
                          135, 0, 100, 30);
            att.depth = 3;
            att.fontSize = 20;
            att.name = "label_" + i;
            this.forceList.Add(att);

            // 菜单玩家数据
            MenuListVO mvo = new MenuListVO();
            mvo.roleID = usd.roleId;
            mvo.roleName = usd.nickname;
            mvo.roleLevel = usd.lvl;
            this.defencerVoList.Add(mvo);
        }
        // Asks the grid to lay out the newly added labels.
        grid.repositionNow = true;
    }

    /**
    * 销毁label
    */
    private void DestroyLabel()
    {
        // 销毁防御方文本
        int size;
        // Destroys each label's GameObject and clears both lists, so labelList starts empty again
        // before CreateDefences rebuilds it and defencerVoList.
        if (this.labelList.Count > 0 && this.labelList != null)
        {
            size = this.labelList.Count;
            for (int j = 0; j < size; j++)
            {
                UnityEngine.Object.Destroy(this.labelList[j].gameObject);
            }
            this.labelList.Clear();
        }

        // 销毁战力label
        if (this.forceList.Count > 0 && this.forceList != null)
        {
            size = this.forceList.Count;
            for (int j = 0; j < size; j++)
            {
                UnityEngine.Object.Destroy(this.forceList[j].gameObject);
            }
            this.forceList.Clear();;
        }
    }

    private void OnDefencerClick(GameObject go)
    {
        // The label's position in labelList is its index into defencerVoList. The menu moves down
        // 30 units per row to match the grid spacing, so index 2 places it at y = 0.
        int index = this.labelList.IndexOf(go.GetComponent<UILabel>());
        MenuPopUpList.getInstance().showWindow(
            MenuPopUpList.T_DEFAULT, this.defencerVoList[index]);
        MenuPopUpList.getInstance().gameObject.transform.localPosition
               = new Vector3(-30, 60 - index * 30, 0);
    }

    /**
    * 清除ui对象
    */
    public override void clean()
    {
        // Stops the countdown; releases the power and VS images, the watch button, the model and
        // the win image; destroys the defender labels; then removes the pack uiatlas resource from
        // LoadManager.
        base.clean();

        this.CancelInvoke();

        if (this.playerAttack != null)
        {
            this.playerAttack.Clean();
            this.playerAttack = null;
        }
        if (this.vsSprite != null)
        {
            this.vsSprite.Clean();
            this.vsSprite = null;
        }
        if (this.watchBtn != null)
        {
            this.watchBtn.Clean();
            this.watchBtn = null;
        }
        if (this.rotationPlayer != null)
        {
            this.rotationPlayer.destroy();
            this.rotationPlayer = null;
        }
        if (this.win != null)
        {
            this.win.Clean();
            this.win = null;
        }
        this.DestroyLabel();

        LoadManager.getInstance().removeResource(
                    UrlManager.ModelPath("pack","uiatlas"));
    }
}
