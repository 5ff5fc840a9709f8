/*
 * Builds and refreshes the marriage keepsake tab, and shows an instruction page instead when the
 * player is not married. `init` starts loading the wedding atlas, and its callback builds one of
 * two layouts depending on `MarryUtil.isMarried`. The married layout is built once, flags
 * `IsCreated` and sends "sJieYuanInfo". `SetData` stores the incoming proto and only redraws the
 * widgets once `IsCreated` is true, so data that arrives before the UI exists is replayed at the
 * end of `CreateUI`. Button handlers read that stored proto and send their requests through
 * `AppFacade` notifications or open alerts and other modules.
 */
using AssemblyCSharp;
using Proto;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MarriageKeepsakePanel : MonoBehaviour,ITabbed
{
    /// <summary>
    /// Latest marriage proto passed to SetData; the click handlers and tooltips read it, and it
    /// stays null until the first SetData call.
    /// </summary>
    private Proto50101407 data = null;
    /// <summary>
    /// Set only at the end of CreateUI; SetData returns before touching any widget while this is
    /// false, and init uses it to avoid loading the atlas twice.
    /// </summary>
    private bool IsCreated = false;

    /// <summary>
    /// Wedding atlas from the loader callback; sprites created with it must wait until
    /// LoadAtlasSuccess has run.
    /// </summary>
    private UIAtlas uiAtlas = null;
    private UISprite bg1 = null; //左侧底板
    private UISprite bg2 = null; //右侧底板
    private UILabel xijielianliLabel = null;//婚姻结缘恋历标签
    private UISprite leftSprite = null;
    private UISprite rightSprite = null;

    private UISprite intimacyImage = null; //亲密度图标
    private UILabel intimacyLabel = null; //亲密度数值标签

    private UIAtlasSimpleBg currentNameSprite = null; //称号底板
    private UISprite currentSprite = null; //当前称号图标
    private UISprite nextSprite = null; //下一个称号提示图标
    private UILabel nonLabel = null; //当前没有称号
    private UILabel currentNameLabel = null; //当前称号
    private UIAtlasSimpleBg canObtainNameSprite = null;//可获得称号底板
    private UILabel canObtainNameLabel = null; //可获得称号

    private Button divorceButton = null; //离婚按钮
    private Button mendMarriageButton = null; //补办婚礼按钮
    private Button upgradeMarriageKeepsakeButton = null; //升级按钮
    private Button obtainIngredientButton = null; //获取材料按钮
    /// <summary>
    /// Only used for the obtain button's first caption; SetData replaces that caption with the
    /// server's left_script_times.
    /// </summary>
    private int obtainIngredientTimes = 1; //获取配方次数

    private UISprite sweetHeartBigBg = null; //甜心之心背景图
    private ToolImage keepsakeSprite = null; //伴侣信物图标
    private UILabel keepsakeNameLabel = null; //伴侣信物名称标签
    private UILabel lvlLabel = null; //伴侣信物等级
    /// <summary>
    /// Filled-type "pink" sprites in creation order; index i sits at sweetHeartPositionList[i].
    /// </summary>
    private List<UISprite> sweetHeartList = null; //10颗甜心列表
    private List<Vector2> sweetHeartPositionList = null; //10颗甜心位置坐标
    private ProgressBar progressBar = null; //升级进度条
    private UILabel consumeProp = null;  //进阶消耗道具
    private MoneyLabel moneyLabel = null;  //消耗铜钱
    private int moneyType = 0; //2-绑定铜钱 3-铜钱
    /// <summary>
    /// Item shown in the consume-prop text; set by SetData and read by the text's click handler.
    /// </summary>
    private ToolVO toolVo = null;
    private UILabel keepsakelevellbl = null;

    /// <summary>
    /// Fixes the object name and resets scale to one when Unity starts the component.
    /// </summary>
    void Start()
    {
        gameObject.name = "MarriageKeepsakePanel";
        transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Builds the married layout; every cached widget is created only when its field is still null,
    /// so a repeated call keeps those widgets, while the two "defaultBaseboard11" backdrops are not
    /// cached and are created on every call. It ends by requesting marriage info and replaying any
    /// data already received.
    /// </summary>
    protected void CreateUI()
    {
        if (bg1 == null)
        {
            bg1 = UICreate.createUISprite(gameObject, "defaultBaseboard3", 204, -222);
            bg1.SetDimensions(Mathf.RoundToInt(101 * 2 + 200), Mathf.RoundToInt(101 * 2 + 212));
            bg1.name = "bg1";
            bg1.depth = -1;
        }

        if (bg2 == null)
        {
            bg2 = UICreate.createUISprite(gameObject, "defaultBaseboard3", 665, -195);
            bg2.name = "bg2";
            bg2.SetDimensions(Mathf.RoundToInt(252 * 2), Mathf.RoundToInt(180 * 2));
            bg2.depth = -1;
        }

        if (xijielianliLabel == null)
        {
            xijielianliLabel = UICreate.createLabel(gameObject, "", 14, -45, 100, 30);
            xijielianliLabel.name ="xijielianliLabel";
            xijielianliLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
            xijielianliLabel.alignment = NGUIText.Alignment.Center;
            xijielianliLabel.SetDimensions(380, 24);
        }
        if (leftSprite == null)
        {
            leftSprite = UICreate.createUISprite(gameObject, "u0_f", 82, -107);
            leftSprite.name = "leftSprite";
            leftSprite.SetDimensions(80, 80);
            leftSprite.gameObject.SetActive(false);
            BoxCollider box = leftSprite.gameObject.AddComponent<BoxCollider>();
            box.size = new Vector3(80, 80);
            // The left avatar is the local player, so the info panel is opened for the player's
            // own role id.
            UIEventListener.Get(leftSprite.gameObject).onClick = delegate (GameObject g)
            {
                OtherPlayerData.currentWantLookRoleID = PlayerData.getInstance().data.roleId;
                OtherPlayerData.lookType = 2;//OtherPlayer info panel
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("otherPlayerInfo", 0, 0));
            };
        }
        if (rightSprite == null)
        {
            rightSprite = UICreate.createUISprite(gameObject, "u0_f", 306, -107);
            rightSprite.name = "rightSprite";
            rightSprite.SetDimensions(80, 80);
            rightSprite.gameObject.SetActive(false);
            BoxCollider box = rightSprite.gameObject.AddComponent<BoxCollider>();
            box.size = new Vector3(80, 80);
            UIEventListener.Get(rightSprite.gameObject).onClick = delegate (GameObject g)
            {
                // The partner id comes from the proto, so clicks before any data arrives do
                // nothing.
                if (this.data == null) return;
                OtherPlayerData.currentWantLookRoleID = this.data.partner_id;
                OtherPlayerData.lookType = 2;//OtherPlayer info panel
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("otherPlayerInfo", 0, 0));
            };
        }

        if (intimacyImage == null)
        {
            intimacyImage = UICreate.createUISprite(gameObject, "red", 198, -107, null, uiAtlas);
            intimacyImage.name = "intimacyImage";
            BoxCollider box = intimacyImage.gameObject.AddComponent<BoxCollider>();
            box.size = new Vector3(80, 80);
            UIEventListener.Get(intimacyImage.gameObject).onClick = delegate (GameObject g)
            {
                // Stores the partner as the target, then opens the flower-choosing window.
                MarryUtil.selectedUserId = this.data.partner_id;
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("chooseFlowerWindow", 0, 0));
            };
        }

        if (intimacyLabel == null)
        {
            intimacyLabel = UICreate.createLabel(gameObject, "0", 167, -109, 100, 30);
            intimacyLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
            intimacyLabel.alignment = NGUIText.Alignment.Center;
            intimacyLabel.SetDimensions(60, 18);
            intimacyLabel.name = "intimacyLabel";
        }
        //底
        UISprite baoKuang1 = UICreate.createUISprite(gameObject, "defaultBaseboard11", 204, -202);
        baoKuang1.SetDimensions(372, 100);

       
        //当前称号底
        if (currentSprite == null)
        {
            #region 当前称号
            // Clicking calls onTips, which parses this sprite's name as a title id; SetData
            // renames the sprite to the current label id.
            currentSprite = UICreate.createUISprite(gameObject, "1000050", 185, -211, onTips);
            currentSprite.transform.localScale = new Vector3(1.2f, 1.2f, 1);
            currentSprite.depth = 1;
            #endregion
        }
       
        //下一个称号图标
        if (nextSprite == null)
        {
            #region 可获得称号
            // Shows the next title to earn; SetData changes its sprite and name to that title's
            // id, which onTips then reads.
            nextSprite = UICreate.createUISprite(gameObject, "1000050", 185, -317, onTips);
            nextSprite.transform.localScale = new Vector3(1.2f, 1.2f, 1);
            nextSprite.depth = 1;
            #endregion
        }

        //无称号标签
        if (nonLabel == null)
        {
            nonLabel = UICreate.createLabel(gameObject, LanUtil.getValue(110384), 165, -210, 100, 30);
            nonLabel.fontSize = 24;
            nonLabel.name = "nonLabel";
            nonLabel.gameObject.SetActive(false);
        }

        //当前称号名称
        if (currentNameLabel == null)
        {
            currentNameLabel = UICreate.createNormalLabel(gameObject, LanUtil.getValue(110385), 50, -163, 100, 30, 20, 1);
            currentNameLabel.SetDimensions(265, 18);
            currentNameLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
            currentNameLabel.alignment = NGUIText.Alignment.Center;
            currentNameLabel.name = "currentName";
        }

        //底
        UISprite baoKuang2 = UICreate.createUISprite(gameObject, "defaultBaseboard11", 204, -310);
        baoKuang2.SetDimensions(372, 100);
        //称号名称
        if (canObtainNameLabel == null)
        {
            canObtainNameLabel = UICreate.createNormalLabel(gameObject, "", 50, -273, 100, 30, 20, 1);
            canObtainNameLabel.SetDimensions(270, 18);
            canObtainNameLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
            canObtainNameLabel.alignment = NGUIText.Alignment.Center;
            canObtainNameLabel.name = "ObtainName";
        }

        if (divorceButton == null)
        {
            divorceButton = UICreate.createButton(gameObject, LanUtil.getValue(110386), 84, -393, 125, 60);
            divorceButton.FontSize = 20;
            divorceButton.setSize(105, 48);
            divorceButton.name = "divorceButton";
            divorceButton.onClick = OnDivorceButton;
        }

        if (mendMarriageButton == null)
        {
            mendMarriageButton = UICreate.createButton(gameObject, LanUtil.getValue(110387), 310, -393, 125, 60);
            mendMarriageButton.FontSize = 20;
            mendMarriageButton.setSize(105, 48);
            mendMarriageButton.onClick = OnMendMarriageButton;
        }

        if (upgradeMarriageKeepsakeButton == null)
        {
            upgradeMarriageKeepsakeButton = UICreate.createButton(gameObject, LanUtil.getValue(110388), 527, -406, 125, 60);
            upgradeMarriageKeepsakeButton.setSize(105, 48);
            upgradeMarriageKeepsakeButton.FontSize = 20;
            upgradeMarriageKeepsakeButton.name = "upgradeMarriageKeepsakeButton";
            upgradeMarriageKeepsakeButton.onClick = OnUpgradeKeepsakeButton;
            // The plus icon beside the upgrade button buys extra attempts through onPlus.
            UICreate.createUISprite(gameObject, "plus", 725, -407, onPlus);
        }

        if (obtainIngredientButton == null)
        {
            // Placeholder caption built from obtainIngredientTimes; SetData overwrites it with the
            // remaining count.
            obtainIngredientButton = UICreate.createButton(gameObject, LanUtil.getValue(110389) + obtainIngredientTimes.ToString(), 799, -406, 125, 60);
            obtainIngredientButton.setSize(105, 50);
            obtainIngredientButton.FontSize = 18;
            obtainIngredientButton.name = "obtainIngredientButton";
            obtainIngredientButton.onClick = OnObtainIngredientButton;
        }

        //甜心之心背景图片
        if (sweetHeartBigBg == null)
        {
            sweetHeartBigBg = UICreate.createUISprite(gameObject, "foreground",649, -168, null, uiAtlas);
            sweetHeartBigBg.name = "sweetHeartBig";
        }
        //伴侣信物图标
        if (keepsakeSprite == null)
        {
            // Item cell for the keepsake itself; its Value is replaced by a KeepsakeVO on every
            // SetData.
            keepsakeSprite = UICreate.create<ToolImage>(gameObject, 0, 0, 0);
            keepsakeSprite.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
            keepsakeSprite.name = "keepsakeSprite";
            keepsakeSprite.showBind = true;
            keepsakeSprite.showItemCount = false;
            keepsakeSprite.cellType = 12;
            keepsakeSprite.setLocation(656, -198);

            keepsakeSprite.setPackImageDepth(3);

        }

        if (keepsakelevellbl == null)
        {
            keepsakelevellbl = UICreate.createLabel(gameObject, "", 643, -215, 100, 30);
            keepsakelevellbl.SetDimensions(30, 18);
            keepsakelevellbl.depth = 3;
            keepsakelevellbl.overflowMethod = UILabel.Overflow.ShrinkContent;
            keepsakelevellbl.alignment = NGUIText.Alignment.Center;
            keepsakelevellbl.name = "keepsakelevellbl";
        }
        //伴侣信物名称
        if (keepsakeNameLabel == null)
        {
            keepsakeNameLabel = UICreate.createLabel(gameObject, LanUtil.getValue(110390), 605, -145, 100, 30);
            keepsakeNameLabel.SetDimensions(100, 18);
            keepsakeNameLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
            keepsakeNameLabel.alignment = NGUIText.Alignment.Center;
            keepsakeNameLabel.name = "keepsakeNameLabel";
        }

        if (lvlLabel == null)
        {
            // Shows the capped heart level; the literal "+" label beside it is drawn separately.
            lvlLabel = UICreate.createLabel(gameObject, "", 0, 0);
            lvlLabel.pivot = UIWidget.Pivot.Center;
            lvlLabel.depth = 6;
            lvlLabel.fontSize = 18;
            lvlLabel.color = Color.yellow;
            lvlLabel.transform.localPosition = new Vector3(683, -174, 0);
           
            UILabel tempLabel = UICreate.createLabel(gameObject, "[ffff00]+[-]", 666, -173);
            tempLabel.depth = 6;
        }

        //10颗甜心后的底色位置
        if (sweetHeartPositionList == null)
        {
            sweetHeartPositionList = new List<Vector2>();
            Vector3 temp = new Vector3(653, -100);
            sweetHeartPositionList.Add(temp);
            temp = new Vector3(729, -56);
            sweetHeartPositionList.Add(temp);
            temp = new Vector3(806, -100);
            sweetHeartPositionList.Add(temp);
            temp = new Vector3(797, -177);
            sweetHeartPositionList.Add(temp);
            temp = new Vector3(726, -232);
            sweetHeartPositionList.Add(temp);
            temp = new Vector3(652, -278);
            sweetHeartPositionList.Add(temp);
            temp = new Vector3(578, -228);
            sweetHeartPositionList.Add(temp);
            temp = new Vector3(503, -178);
            sweetHeartPositionList.Add(temp);
            temp = new Vector3(491, -98);
            sweetHeartPositionList.Add(temp);
            temp = new Vector3(563, -55);
            sweetHeartPositionList.Add(temp);
        }

        //10颗甜心后的底色
        if (sweetHeartList == null)
        {
            sweetHeartList = new List<UISprite>();
            // The loop runs exactly ten times and reads sweetHeartPositionList[i], so that list
            // must hold at least ten entries.
            for (int i = 0; i < 10; i++)
            {
                var go = UICreate.createGameObject(gameObject, sweetHeartPositionList[i].x, sweetHeartPositionList[i].y, 0);
                go.name = "sweetheart" + i;

                // Each background sprite is named with its 1-based index, and onTips2 parses that
                // name; heart 0 gets the name "1".
                var background = UICreate.createUISprite(go, "background", 0, 0,onTips2,uiAtlas);
                background.name = (i + 1).ToString();
                //10颗甜心
                var sweetHeartSprite = UICreate.createUISprite(go, "pink", 0, 0, null, uiAtlas);
                sweetHeartSprite.type = UISprite.Type.Filled;
                sweetHeartSprite.fillDirection = UISprite.FillDirection.Vertical;
                // Hearts start empty; SetData sets fillAmount to 1 only for hearts below the
                // current level.
                sweetHeartSprite.fillAmount = 0.0f;
                sweetHeartList.Add(sweetHeartSprite);
            }
        }
        if (progressBar == null)
        {
            progressBar = UICreate.createProgressBar(gameObject);
            progressBar.name = "progressbar";
            progressBar.setSize (450, 25);
            progressBar.setLocation(442, -319);
            progressBar.styleName = "ProgressBarGreen";
            // The bar is out of 100, matching SetData, which writes keepsake_progress and the text
            // "progress/100".
            progressBar.setMax(100);
            progressBar.setValue(0);
            progressBar.setText("0/100");
        }
        if (consumeProp == null)
        {
            consumeProp = UICreate.createLabel(gameObject, LanUtil.getValue(110391), 484, -350, 100, 30);
            consumeProp.SetDimensions(180, 18);
            // Collider with a 90-unit width whose centre is 90 units along x, so only that part of
            // the 180-wide label is clickable and opens the item details.
            var collider = consumeProp.gameObject.AddComponent<BoxCollider>();
            collider.size = new Vector3(90, 18, 0);
            collider.center = new Vector3(90, 0, 0);
            consumeProp.gameObject.AddComponent<UIEventListener>().onClick = OnConsumePropTextClick;           
            consumeProp.overflowMethod = UILabel.Overflow.ShrinkContent;
            consumeProp.alignment = NGUIText.Alignment.Left;
            consumeProp.name = "consumeProp";
        }
        if (moneyLabel == null)
        {
            moneyLabel = UICreate.createMoneyLabel(gameObject, moneyType, 699, -348, -0.01F);
            moneyLabel.name = "moneylabel"; 
        }

        // Asks for marriage data; the answer is expected to arrive through SetData.
        AppFacade.getInstance().SendNotification("sJieYuanInfo");

        IsCreated = true;
        // Replays data that arrived before the widgets existed, since SetData returned early then.
        if (this.data != null) SetData(this.data);
    }

    /// <summary>
    /// Layout for an unmarried player: a large backdrop and one instruction label with a clickable
    /// HreflLabel component.
    /// </summary>
    void initAnotherUI()
    {
        //底
        UISprite baoKuang1 = UICreate.createUISprite(gameObject, "defaultBaseboard3", 461, -221);
        baoKuang1.SetDimensions(902, 406);
        baoKuang1.depth = 0;

        UILabel instructionLabel = UICreate.createLabel(gameObject, LanUtil.getValue(107918), 73, -149, 100, 30);
        instructionLabel.effectStyle = UILabel.Effect.None;
        instructionLabel.spacingY = 10;
        instructionLabel.fontSize = 24;
        instructionLabel.name = "instruction";
        BoxCollider collider = instructionLabel.gameObject.AddComponent<BoxCollider>();
        // Sizes the collider to the label's measured width and height and shifts its centre right
        // by half the width, so the box spans that width rightward from the label's origin.
        collider.size = new Vector3(instructionLabel.width, instructionLabel.height);
        collider.center = new Vector3(instructionLabel.width / 2f, 0, 0);
        HreflLabel tempHreflLabel = instructionLabel.gameObject.AddComponent<HreflLabel>();

    }

    /// <summary>
    /// Asks LoadManager to load the wedding atlas, with the "?" removed from the path, and hands
    /// the result to LoadAtlasSuccess; the coroutine only yields once and does not wait for the
    /// load.
    /// </summary>
    private IEnumerator LoadAtlas()
    {
        LoadManager.getInstance().LoadModuleResource(UrlManager.ModuleAtlasPath("wedding", "", "uiatlas").Replace("?", ""), LoadAtlasSuccess, null, null, null, 2);
        yield return 0;
    }

    /// <summary>
    /// Keeps the loaded atlas before building, because the layout code passes uiAtlas into sprite
    /// creation.
    /// </summary>
    private void LoadAtlasSuccess(LoadParam param)
    {
        uiAtlas = param.uiatlas;
        
        if (MarryUtil.isMarried) CreateUI();
        else initAnotherUI();
    }

    /// <summary>
    /// Heart tooltip: the clicked sprite's name is its 1-based index and one more is added, so
    /// heart 0 (name "1") reads the keys "2.defence", "2.tenacity" and "2.dodge" of this keepsake's
    /// properties. It needs data to be set already.
    /// </summary>
    private void onTips2(GameObject g)
    {
        Dictionary<string, object> properties = ConfigManager.getInstance().getMiniJson("keepsakeproperties") as Dictionary<string, object>;
        Dictionary<string, object> keepsake = JsonUtil.getMiniObject(properties, data.keepsake_id.ToString()) as Dictionary<string, object>;
        String def = JsonUtil.getString(keepsake, (int.Parse(g.name) + 1) + ".defence");
        String tenacity = JsonUtil.getString(keepsake, (int.Parse(g.name) + 1) + ".tenacity");
        String dodeg = JsonUtil.getString(keepsake, (int.Parse(g.name) + 1) + ".dodge");
        // Template shared by the three lines; each line fills in the stat name from LanUtil and
        // its value from the config.
        string header = "增加角色{0}{1}点\n";
        string message = string.Format("1、" + header, LanUtil.getValue(100511), def) +
                         string.Format("2、" + header, LanUtil.getValue(100514), tenacity) +
                         string.Format("3、" + header, LanUtil.getValue(100516), dodeg);
        TipsPanel.getInstance().ShowWindow(message,"属性加成",300,200,20);
    }

    /// <summary>
    /// Title tooltip; parses the sprite's name as the title id and shows that title's description.
    /// </summary>
    private void onTips(GameObject g)
    {
        TipsPanel.getInstance().ShowWindow(FashionUtil.getTitleInfo(int.Parse(g.name)).desc,"属性加成",300,200,20);
    }

    /// <summary>
    /// Buys an extra attempt when purchases remain: it sends "sFubenAddTimes" for id 21201 with the
    /// player's gold, then asks for confirmation using buy_time_cost.
    /// </summary>
    private void onPlus(GameObject go)
    {
        if (data.left_buy_time == 0)
            OperateAlert.getInstance().show("当日可购买次数已用完");
        else
        {
            Hashtable table = new Hashtable();
            table.Add("id", 21201);
            table.Add("num", 1);
            table.Add("gold", PlayerData.getInstance().data.moneyData.gold);
            AppFacade.getInstance().SendNotification("sFubenAddTimes", table);
            string msg = string.Format("是否消耗{0}元宝购买次数？", data.buy_time_cost);
            MyAlert.getInstance().showWindow(msg, confirm, "", null, 0, false, 24, 400, 250);
        }
    }
    /// <summary>
    /// Sends the actual purchase of one attempt after the player confirms.
    /// </summary>
    private void confirm()
    {
        AppFacade.getInstance().SendNotification("sBuyFubenTime", 1);
    }
    /// <summary>
    /// Sends only the upgrade request; the refreshed state comes back through SetData.
    /// </summary>
    private void OnUpgradeKeepsakeButton(GameObject go)
    {
        AppFacade.getInstance().SendNotification("sUpgradeKeepsake");
    }
    /// <summary>
    /// When attempts remain, it sends "sExchallengeFuben" with a three-item list: instance 21201,
    /// guild id 0 and difficulty 1, in that order.
    /// </summary>
    private void OnObtainIngredientButton(GameObject go)
    {
        if (data.left_script_times == 0)
        {
            OperateAlert.getInstance().show(LanUtil.getValue(108207));
        }
        else
        {
            List<int> value = new List<int>();
            value.Add(21201); //副本Id
            value.Add(0);//帮派Id 现在传0即可
            value.Add(1); //difficulty
            AppFacade.getInstance().SendNotification("sExchallengeFuben",value);
        }
    }

    /// <summary>
    /// MyAlert's layout is set through static fields, so they must be assigned before showWindow;
    /// the dialog calls ConfirmDivorce on confirm.
    /// </summary>
    private void OnDivorceButton(GameObject go)
    {
        MyAlert.align = NGUIText.Alignment.Left;
        MyAlert.cancelEnable = true;
        MyAlert.txtHeight = 150;
        MyAlert.txtYOffset = 30;
        MyAlert.spaceY = 15;
        MyAlert.cancelEnable = true;
        MyAlert.getInstance().showWindow(LanUtil.getValue(107912), ConfirmDivorce, "", null, 0, true, 30, 500, 250);
    }

    /// <summary>
    /// Sends the divorce request, then opens GodsentMarriageWindow with 2 as the third ModuleParam
    /// argument.
    /// </summary>
    void ConfirmDivorce()
    {
        int total = PlayerData.getInstance().data.moneyData.copper + PlayerData.getInstance().data.moneyData.bind_coppper;
        AppFacade.getInstance().SendNotification("sDivorce");
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("GodsentMarriageWindow", 0, 2));
    }

    /// <summary>
    /// The static isMendMarry flag is set before opening GodsentMarriageWindow with 1 as the third
    /// argument, so the window can read it when it opens.
    /// </summary>
    private void OnMendMarriageButton(GameObject go)
    {
        GodsentMarriageWindow.isMendMarry = true;
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("GodsentMarriageWindow", 0, 1));
    }


    /// <summary>
    /// Opens item details for the consume item; nothing happens until SetData has filled toolVo.
    /// </summary>
    private void OnConsumePropTextClick(GameObject go)
    {
        if (toolVo == null) return;
        AudioUtil.playClickBtnSound();
        ItemDetailUtil.openDetail(12,toolVo);
    }

    /// <summary>
    /// 刷新伴侣信物界面
    /// </summary>
    public void SetData(System.Object d)
    {
        // Store and publish the keepsake id first, even when the UI is not built yet, so the
        // replay in CreateUI and other readers see it.
        this.data = d as Proto50101407;
        MarryUtil.keepsakeId = this.data.keepsake_id;//获取信物 Id
        if (!IsCreated) return;

        Dictionary<string, object> marryconsumetool = ConfigManager.getInstance().getMiniJson("marryconsumetool") as Dictionary<string, object>;
        // Cost of the next upgrade, capped at row 10; for example level 3 reads the keys "4.id",
        // "4.num" and "4.copper", while levels 9 and above all read row 10.
        int level = Math.Min(data.keepsake_level + 1, 10);
        string consumeId = JsonUtil.getString(marryconsumetool, level + ".id");
        int consumeNum = JsonUtil.getInt(marryconsumetool, level + ".num");
        int needCopper = JsonUtil.getInt(marryconsumetool, level + ".copper");
        // Bound and unbound copper are added together, and the total is compared with needCopper
        // below.
        int hasMoney = PlayerData.getInstance().data.moneyData.copper + PlayerData.getInstance().data.moneyData.bind_coppper;
        long value = data.keepsake_progress;
        
        Dictionary<string, object> properties = ConfigManager.getInstance().getMiniJson("keepsakeproperties") as Dictionary<string, object>;
        Dictionary<string, object> keepsake = JsonUtil.getMiniObject(properties, data.keepsake_id.ToString()) as Dictionary<string, object>;
        // Stats for the next level of this keepsake, shown in the keepsake cell's KeepsakeVO.
        String def = JsonUtil.getString(keepsake, (data.keepsake_level + 1) + ".defence");
        String tenacity = JsonUtil.getString(keepsake, (data.keepsake_level + 1) + ".tenacity");
        String dodeg = JsonUtil.getString(keepsake, (data.keepsake_level + 1) + ".dodge");

        ToolVO _temp = MoreUtil.PackVo(data.keepsake_id.ToString());
        // The player's stack of the consume item; its count is compared with consumeNum below.
        PackInfoVO current = PackListUtil.getInstance().getDragInfoVO(consumeId);
        toolVo = MoreUtil.PackVo(consumeId);

        KeepsakeVO k = new KeepsakeVO(def, tenacity, dodeg, _temp);
        keepsakeSprite.Value = k;
        keepsakeNameLabel.text = _temp.name;
        keepsakelevellbl.text = "+" + data.keepsake_level.ToString();
        intimacyLabel.text = data.intimacy.ToString();
        obtainIngredientButton.setText(LanUtil.getValue(110389) + data.left_script_times);

        //显示对应级别称号
        #region 对应级别称号
        //如果是无称号
        if (data.label_id <= 0)
        {
            currentSprite.gameObject.SetActive(false);
            nonLabel.gameObject.SetActive(true);
        }
        else
        {
            nonLabel.gameObject.SetActive(false);
            currentSprite.gameObject.SetActive(true);
            currentSprite.spriteName = data.label_id.ToString();
            // Renames the sprite to the title id so onTips can parse it on click.
            currentSprite.name = currentSprite.spriteName;
            currentSprite.MakePixelPerfect();
        }
        #endregion

        //显示升级提示
        #region 升级提示
        Dictionary<string, object> obj = ConfigManager.getInstance().getMiniJson("marryconsumetool") as Dictionary<string, object>;      
        List<object> levels = JsonUtil.getMiniObject(obj, "titles") as List<object>;
        // Finds the current title among the ordered "titles" list; if the id's string is not in
        // the list, IndexOf returns -1, so titleIndex + 1 points at the first title.
        int titleIndex = levels.IndexOf(data.label_id.ToString());
        // At the last title there is nothing left to earn, so the next-title icon is hidden and
        // the label is moved and enlarged.
        if (titleIndex == levels.Count - 1)
        {
            canObtainNameLabel.text = LanUtil.getValue(110392);
            canObtainNameLabel.fontSize = 24;
            canObtainNameLabel.transform.localPosition = new Vector3(50, -300, 0);

            nextSprite.gameObject.SetActive(false);
        }
        else
        {
            nextSprite.spriteName = string.Concat(levels[titleIndex + 1]);
            nextSprite.name = nextSprite.spriteName;
            // Shows the intimacy needed for the next title, read from "intimacy.<next index>".
            canObtainNameLabel.text = string.Format(LanUtil.getValue(110393), JsonUtil.getMiniObject(obj, "intimacy." + (titleIndex + 1)));
        }
        #endregion
        #region 甜心之心
        // The heart count is capped at 10 to match the ten heart sprites.
        int sweetHeartLevel = data.keepsake_level > 10 ? 10 : data.keepsake_level;
        // Each heart with an index below the capped level is filled completely; for example level
        // 4 fills hearts 0 to 3.
        for (int i = 0; i < sweetHeartLevel; i++)
        {
            if (i < sweetHeartLevel)
            {
                sweetHeartList[i].fillAmount = 1.0f;
            }
            else
            {
                sweetHeartList[i].fillAmount = data.keepsake_progress / 100.0f;
            }
        }
        lvlLabel.text = sweetHeartLevel.ToString();
        #endregion

        #region 亲密度显示
        // Zero or more intimacy shows the red icon; only negative values show green.
        if (data.intimacy >= 0)
        {
            intimacyImage.spriteName = "red";
        }
        else
        {
            intimacyImage.spriteName = "green";
        }
        #endregion

        #region 头像
        // The avatar sprite name comes from career minus one; career 2 gives "u1_f". Both avatars
        // become visible only once data is present.
        leftSprite.spriteName = "u" + (PlayerData.getInstance().data.career - 1) + "_f";
        rightSprite.spriteName = "u" + (data.partner_career - 1) + "_f";
        leftSprite.gameObject.SetActive(true);
        rightSprite.gameObject.SetActive(true);
        #endregion
        // Fills the localized template with the wedding time from TimeTransform.transSeconds9 and
        // the partner's name.
        xijielianliLabel.text = string.Format(LanUtil.getValue(107905), TimeTransform.transSeconds9(data.wedding_tick), data.partner_name);

        #region 补办婚礼按钮是否可点击
        // The mend-wedding button is enabled only while left_day_times is above zero.
        if (data.left_day_times>0)
        {
            mendMarriageButton.enable = true;
        }
        else
        {
            mendMarriageButton.enable = false;
        }
        #endregion

        // Below level 10 the upgrade cost and progress are shown; at 10 the money label and
        // progress bar are hidden.
        if (sweetHeartLevel < 10)
        {
            // The count is wrapped in red markup when the player holds fewer items than needed,
            // shown as "needed/held".
            if (consumeNum > current.counts)//道具数量不够
            {
                consumeProp.text = string.Format(LanUtil.getValue(107914), toolVo.name) + string.Format(" [FF0000]{0}/{1}[-]", consumeNum, current.counts);
            }else
            {
                consumeProp.text = string.Format(LanUtil.getValue(107914), toolVo.name) + string.Format(" {0}/{1}", consumeNum, current.counts);
            }

            // Money is shown as "needed/held" and turns red when the combined copper is short.
            if (needCopper > hasMoney)  //玩家铜钱不够
            {
                moneyLabel.setLabelColor(Color.red);
                moneyLabel.setText(needCopper.ToString() + "/" + hasMoney.ToString());
            }
            else
            {
                moneyLabel.setLabelColor(Color.white);
                moneyLabel.setText(needCopper.ToString() + "/" + hasMoney.ToString());
            }

            progressBar.setValue(value);
            progressBar.setText(value.ToString() + "/100");
        }
        else
        {
            consumeProp.text = LanUtil.getValue(110393);
            consumeProp.SetDimensions(460, -300);
            moneyLabel.gameObject.SetActive(false);
            progressBar.gameObject.SetActive(false);
        }
    }

    #region ITabbed

    /// <summary>
    /// Starts the atlas load only while the UI has not been built; later calls do nothing.
    /// </summary>
    public void init()
    {
        if (!IsCreated)
        {
            StartCoroutine(LoadAtlas());
        }
    }

    /// <summary>
    /// Releases the wedding atlas resource from the LoadManager.
    /// </summary>
    public void dispose()
    {
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("wedding", "uiatlas"));
    }

    /// <summary>
    /// Always reports true, whatever IsCreated holds.
    /// </summary>
    public bool isCreated()
    {
        return true;
    }

    public string getTitle()
    {
        return LanUtil.getValue(107904);
    }

    public string getEnglishTitle()
    {
        return "GoodMarriageKeepsake";
    }
    #endregion
}
