/*
 * Drives the equipment upgrade window: it lays out a side-by-side view of the selected item and
 * the item it becomes, the material and coin costs, and an upgrade button, and registers an
 * UpgradeEquipMediator to talk to the rest of the game. The mediator is expected to feed data back
 * through setEquipData, setMoney and rUpgradeEquip. Cost rules come from the static objData, which
 * initUI reads from the intensify config under key "2" and which the static isCanUpgrade also
 * reads. updateMaterial works out resultBind from the materials held, and both onOneBtnClick and
 * rUpgradeEquip use that value, so it must run for the current item before either of them.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using AssemblyCSharp;

/// <summary>
/// Window that previews and sends one equipment upgrade; the single live window is kept in the
/// static instance.
/// </summary>
public class UpgradeEquipWindow : Window
{
    private UpgradeEquipMediator mediator;
    /// <summary>
    /// Upgrade rule block from the intensify config, holding uprising_lvl, uprising_color and
    /// uprising_cost; it is static so isCanUpgrade can use it without a window reference.
    /// </summary>
    private static Dictionary<String, object> objData;

    public PlayerEquipPanel equipPanel;
    /// <summary>
    /// Item currently shown on the left; null until setEquipData accepts one, and updateMaterial
    /// does nothing while it is null.
    /// </summary>
    private EquipVO currEquip = null;
    private EquipImage currentEquip;
    private UILabel currProText;
    private UILabel nextProText;
    private EquipImage nextEquip;
    /// <summary>
    /// Holds the item built from the server's new id in rUpgradeEquip before it becomes currEquip.
    /// </summary>
    private EquipVO tempVO = null;
    private bool isEnough = false;
    private UILabel materialText;
    private UILabel materialText1;
    private UILabel getMaterial;
    private Button oneBtn;
    private CheckBox autoUseBox;
    private MoneyLabel moneyLabel;
    private MoneyLabel goldlabel;
    private UIEffect upGradeEffect;
    private UIEffect upgradeSuccessEffect;
    /// <summary>
    /// Bind value the upgraded item will get; updateMaterial resets it to 2, then sets it to 0 when
    /// an unbound material is held or otherwise copies currEquip.bind.
    /// </summary>
    private int resultBind = 2;

    private UISprite bgSprite;
    private UISprite rightArrow;

    private List<string> materialIdList;//记录当前显示的材料ID

    /// <summary>
    /// Reused for both the "current" and "next" heading labels; once built they are only reached by
    /// their object names.
    /// </summary>
    UILabel label;
    public static UpgradeEquipWindow instance;

    ButtonList buttonList;


    /// <summary>
    /// Publishes this object through the static instance as soon as it is built.
    /// </summary>
    public UpgradeEquipWindow()
    {
        instance = this;
    }

    protected override void OnStart()
    {
        // Created before initUI because updateMaterial, reached later through setEquipData, clears
        // and fills this list.
        materialIdList = new  List<string>();
        isHaveModel = true; 
        initUI();
        eo.depth = -2;

        // The mediator is registered before the info request goes out, so it is already listening
        // when the reply arrives.
        mediator = new UpgradeEquipMediator(this);
        AppFacade.getInstance().RegisterMediator(mediator);

        AppFacade.getInstance().SendNotification("sGetUpgradeEquipInfo");
    }

    /// <summary>
    /// Tears down in dependency order: the child panel, any pending guide check, live effects and
    /// their timer, the atlas, and finally the mediator, before the base window is destroyed.
    /// </summary>
    public override void destroy()
    {
        if (equipPanel != null)
        {
            equipPanel.dispose();
            equipPanel = null;
        }

        // checkNewBie is queued 0.5 s after initUI, so closing the window quickly would otherwise
        // still run it.
        CancelInvoke("checkNewBie");
        RemoveEffect();
        

        // Drops the delayed RemoveEffect queued by rUpgradeEquip so it cannot fire after the
        // window is gone.
        FrameTimerManager.getInstance("default").remove(RemoveEffect);

        LoadManager.getInstance().removeResource(UrlManager.ModelPath("upgrade", "uiatlas"));

        LoadManager.UnloadUnusedAssets();

        AppFacade.getInstance().RemoveMediator(mediator.MediatorName);

        base.destroy();
    }

    /** 绘制UI **/
    protected void initUI()
    {
        setSize(974,535);
        
        gameObject.name = "equipupgrade";//装备界面的升级UI称谓equipupgrade
        // With no config, the method returns before any widget is built, and objData keeps
        // whatever value it held before.
        if (IntensifyConfig.getConfig() == null) return;
        // Loaded before the equipment panel is set up, because CheckIsHasCanHandle below reads
        // objData through isCanUpgrade.
        objData = JsonUtil.getMiniObject(IntensifyConfig.getConfig(), "2") as Dictionary<String, object>;

        //中间背景部分
        bgSprite = UICreate.createUISprite(imageContain.gameObject,"defaultBaseboard1", 350,-332, null, null, 0);
        bgSprite.SetDimensions(615, 460);
        bgSprite.name = "bgSprite";
        bgSprite.depth = 0;

        UISprite bgSprite2 = UICreate.createUISprite(imageContain.gameObject,"defaultBaseboard2", 350, -330, null, null, 0);
        bgSprite2.SetDimensions(636, 480);
        bgSprite2.depth = -1;

        rightArrow = UICreate.createUISprite(imageContain.gameObject, "rightArrow", 360, -185, null, null, 0);
        rightArrow.SetDimensions(105, 60);
        rightArrow.name = "rightArrow";
        rightArrow.depth = 1;

        GameObject equipObj = new GameObject();
        currentEquip = equipObj.AddComponent<EquipImage>();
        equipObj.name = "currentEquip";
        equipObj.layer = content.layer;
        equipObj.transform.parent = content.transform;
        currentEquip.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
        currentEquip.setLocation(190, -137, 0);
        currentEquip.cellType = 12;
        currentEquip.setPackImageDepth(3);
        currentEquip.showItemCount = false;

        label = UICreate.createLabel(content, LanUtil.getValue(100571), 150, -190, 100, 30, 20);
        label.depth = 3;
        label.name = "currentLabel";

        currProText = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
        currProText.name = "currProText";
        currProText.spacingY = 5;
        currProText.pivot = UIWidget.Pivot.TopLeft;
        currProText.transform.localPosition = new Vector3(150, -210);
        currProText.depth = 2;

        label = UICreate.createLabel(content, LanUtil.getValue(100572), 460, -190, 100, 30, 20);
        label.depth = 3;
        label.name = "nextLabel";

        nextProText = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
        nextProText.name = "nextProText";
        nextProText.spacingY = 5;
		nextProText.alignment = NGUIText.Alignment.Left;
        nextProText.pivot = UIWidget.Pivot.TopLeft;
        nextProText.transform.localPosition = new Vector3(460, -210);
        nextProText.depth = 2;

        equipObj = new GameObject();
        nextEquip = equipObj.AddComponent<EquipImage>();
        equipObj.name = "nextEquip";
        equipObj.layer = content.layer;
        equipObj.transform.parent = content.transform;
        nextEquip.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
        nextEquip.setLocation(500, -137, 0);
        nextEquip.setPackImageDepth(3);
        nextEquip.cellType = 12;
        nextEquip.showItemCount = false;

        materialText = UICreate.createLabel(content, "",0, 0, 100, 30, 20);
        materialText.name = "materialText";
        materialText.fontSize = 22;
        materialText.transform.localPosition = new Vector3(220, -315, 0);
        // The material, money, tip and button widgets start hidden; updateMaterial and
        // setEquipData turn them on once an item is picked.
        materialText.gameObject.SetActive(false);

		materialText1 = UICreate.createLabel(content, "",0, 0, 100, 30, 20);
		materialText1.name = "materialText1";
		materialText1.fontSize = 22;
		materialText1.transform.localPosition = new Vector3(315, -345, 0);
		materialText1.gameObject.SetActive(false);
            
        getMaterial = UICreate.CreateUnderlineLabel(content, LanUtil.getValue(100574), 550, -490, OnTipsClick, 100,30,20);
        getMaterial.name = "getMaterial";
        getMaterial.depth = 3;
        getMaterial.gameObject.SetActive(false);

        moneyLabel = UICreate.createMoneyLabel(content, 0, 286, -375 ,-0.01f);
        moneyLabel.setDepth(1);
        moneyLabel.gameObject.SetActive(false);

        oneBtn = UICreate.createButton(content, "button", 0, 0, 125, 60, 24);
        oneBtn.setText(LanUtil.getValue("100502"));
        oneBtn.name = "oneBtn";
        oneBtn.setSize(125, 60);
        oneBtn.setLocation(355, -430, -10);
        oneBtn.onClick = onOneBtnClick;
        oneBtn.setDepth(2);
        oneBtn.gameObject.SetActive(false);

        autoUseBox = UICreate.createCheckBox(content, "checkbox", 0,0);
        autoUseBox.name = "autoUseBox";
        autoUseBox.setLocation(85, -490, 0);
        autoUseBox.setText(LanUtil.getValue("108153"));
        autoUseBox.onStateChange = onBoxChange;

        // Coin shortfall for auto-buy; only shown while the auto-use box is ticked.
        goldlabel = UICreate.createMoneyLabel(content, 3, 380, -490 ,-0.01f);
        goldlabel.setDepth(1);
        goldlabel.gameObject.SetActive(false);

        equipObj = new GameObject();
        buttonList = equipObj.AddComponent<ButtonList>();
        equipObj.name = "ButtonList";
        equipObj.layer = content.layer;
        equipObj.transform.parent = content.transform;
        buttonList.setType(4, "equipupgrade");//装备生产界面的升级UI称谓equipupgrade

        //右侧穿在身上的装备格子
        equipObj = new GameObject();
        equipPanel = equipObj.AddComponent<PlayerEquipPanel>();
        equipObj.name = "PlayerequipPanel";
        equipPanel.showType = 3;
        // This is a static field, so it sets the handling mode for PlayerEquipPanel as a whole,
        // not just this instance.
        PlayerEquipPanel.type = HandleType.Upgrade;
        // Index 0 when some worn item can be upgraded, otherwise 1; see CheckIsHasCanHandle.
        equipPanel.selectIndex = CheckIsHasCanHandle();
        equipObj.transform.parent = content.transform;
        equipPanel.transform.localPosition = new Vector3(680, -55, 0);

        Invoke("checkNewBie", 0.5f);
    }

    /// <summary>
    /// Reads autoUseBox.Selected rather than the state argument to decide whether the coin
    /// shortfall shows.
    /// </summary>
    private void onBoxChange(bool state)
    {
        goldlabel.gameObject.SetActive(autoUseBox.Selected);
    }

    /// <summary>
    /// Runs only while a beginner guide is active: it ends the guide when no item is selected or
    /// the item's use level is above 20, otherwise it points the guide at the upgrade button.
    /// </summary>
    private void checkNewBie()
    {
        if(NewBieUtil.IsGuiding())
        {
            if(currEquip == null || (currEquip != null && currEquip.use_lvl > 20))
                NewBieUtil.GuideOver();
            else
				NewBieUtil.ShowGuiding(oneBtn, NewBieUtil.GuideOver, 1);
        }
    }

    //判断右侧物品列表第一件装备是否有可供强化的装备 
    private int CheckIsHasCanHandle()
    {
        // Checks worn slots 1 to 12 and skips empty ones; it returns 0 as soon as any worn item
        // qualifies, not only the first slot.
        for (int i = 1; i <= 12; i++)
        {
            if (PlayerInfoUtil.equipList.ContainsKey(i))
            {
                if (isCanUpgrade(PlayerInfoUtil.equipList[i]))
                {
                    return 0;
                }
            }
        }

        return 1;
    }


    /// <summary>
    /// An item qualifies when its use level is at least uprising_lvl, its color is at least
    /// uprising_color, and its use level is below 100, so a level 100 item is never offered.
    /// </summary>
    public static bool isCanUpgrade(EquipVO vo)
    {
        return vo.use_lvl >= JsonUtil.getInt(objData, "uprising_lvl") && vo.color >= JsonUtil.getInt(objData, "uprising_color") && vo.use_lvl < 100;
    }

    /// <summary>
    /// Builds the "where to get" tip from the output descriptions of the materials now shown;
    /// Distinct removes repeats while keeping first-seen order, and lines are joined with newlines
    /// and no trailing break.
    /// </summary>
    private void OnTipsClick(GameObject go)
    {
        string str = "";
        List<string> outStrList = new List<string>();
        for (int i = 0; i < materialIdList.Count; i++)
        {
            outStrList.Add(MoreUtil.getVoById(materialIdList[i] ).outputDes);
        }
        outStrList = outStrList.Distinct().ToList<string>();
        for (int i = 0; i < outStrList.Count; i++)
        {
            str += outStrList[i];
            if(i < outStrList.Count - 1)
                str += "\n";
        }
        TipsPanel.getInstance().ShowWindow(str, "", 170, 150, 22, 20, -40, true);
    }

    /// <summary>
    /// Recomputes the whole cost block, which refreshes both the money label and the coin
    /// shortfall.
    /// </summary>
    public void setMoney()
    {
        updateMaterial();
    }

    //设置装备的详细信息以及升级材料，提取状态信息
    public void setEquipData(object body)
    {
        // An item that fails the rule is rejected with an alert, and the previous selection stays
        // on screen.
        if (!isCanUpgrade(body as EquipVO))
        {
            OperateAlert.getInstance().show(LanUtil.getValue("100519"));//请选择高一级的装备
            return;
        }
        else
        {

            currEquip = body as EquipVO;
            if (currEquip == null) return;

            oneBtn.gameObject.SetActive(true);

            // The next-level item is assumed to have the next integer id, so "10230" looks up
            // "10231"; if no such item exists, the right side shows no stats or icon.
            EquipVO nextVO = MoreUtil.PackVo((int.Parse(currEquip.id) + 1).ToString()) as EquipVO;

            string str = "";
            string nextStr = "";
            // Cleared up front so a stale preview does not stay when nextVO is null; nextEquip's
            // icon is only replaced when nextVO exists.
            nextProText.text = "";
            // Each stat appears only when the current item has a positive value; the next value
            // uses the same label wrapped in the [00ff00]…[-] color tags, so the lists on both
            // sides stay aligned line by line.
            if (currEquip.attack > 0)
            {
                str += IntensifyUtil.switchProStringToName("attack") + "：" + currEquip.attack + "\n";
                if (nextVO != null)
                {
                    nextStr += IntensifyUtil.switchProStringToName("attack") + "：[00ff00]" + nextVO.attack + "[-]\n";
                }
            }
            if (currEquip.defence > 0)
            {
                str += IntensifyUtil.switchProStringToName("defence") + "：" + currEquip.defence + "\n";
                if (nextVO != null)
                {
                    nextStr += IntensifyUtil.switchProStringToName("defence") + "：[00ff00]" + nextVO.defence + "[-]\n";
                }
            }
            if (currEquip.hp > 0)
            {
                str += IntensifyUtil.switchProStringToName("health") + "：" + currEquip.hp + "\n";
                if (nextVO != null)
                {
                    nextStr += IntensifyUtil.switchProStringToName("health") + "：[00ff00]" + nextVO.hp + "[-]\n";
                }
            }
            if (currEquip.hit > 0)
            {
                str += IntensifyUtil.switchProStringToName("hit") + "：" + currEquip.hit + "\n";
                if (nextVO != null)
                {
                    nextStr += IntensifyUtil.switchProStringToName("hit") + "：[00ff00]" + nextVO.hit + "[-]\n";
                }
            }
            if (currEquip.dodge > 0)
            {
                str += IntensifyUtil.switchProStringToName("dodge") + "：" + currEquip.dodge + "\n";
                if (nextVO != null)
                {
                    nextStr += IntensifyUtil.switchProStringToName("dodge") + "：[00ff00]" + nextVO.dodge + "[-]\n";
                }
            }
            if (currEquip.crit > 0)
            {
                str += IntensifyUtil.switchProStringToName("crit") + "：" + currEquip.crit + "\n";
                if (nextVO != null)
                {
                    nextStr += IntensifyUtil.switchProStringToName("crit") + "：[00ff00]" + nextVO.crit + "[-]\n";
                }
            }
            if (currEquip.toughness > 0)
            {
                str += IntensifyUtil.switchProStringToName("toughness") + "：" + currEquip.toughness + "\n";
                if (nextVO != null)
                {
                    nextStr += IntensifyUtil.switchProStringToName("toughness") + "：[00ff00]" + nextVO.toughness + "[-]\n";
                }
            }
            // Range stats print as min-max; the row is chosen by whether the minimum is positive.
            if (currEquip.attack_min > 0)
            {
                str += IntensifyUtil.switchProStringToName("attack") + "：" + currEquip.attack_min + "-" + currEquip.attack_max + "\n";
                if (nextVO != null)
                {
                    nextStr += IntensifyUtil.switchProStringToName("attack") + "：[00ff00]" + nextVO.attack_min + "-" + nextVO.attack_max + "[-]\n";
                }
            }
            if (currEquip.defence_min > 0)
            {
                str += IntensifyUtil.switchProStringToName("defence") + "：" + currEquip.defence_min + "-" + currEquip.defence_max + "\n";
                if (nextVO != null)
                {
                    nextStr += IntensifyUtil.switchProStringToName("defence") + "：[00ff00]" + nextVO.defence_min + "-" + nextVO.defence_max + "[-]\n";
                }
            }

            
            // Must run before the preview below, because it sets resultBind, which becomes the
            // preview item's bind value.
            updateMaterial();

            if (nextVO != null)
            {
                nextProText.text = nextStr;
                // The preview copies enhancement, wash, jewel and super data from the current
                // item, so the icon shows what the player keeps after the upgrade.
                nextVO.intensifyLevel = currEquip.intensifyLevel;
                nextVO.bind = resultBind;
                nextVO.washInfo = currEquip.washInfo;
                nextVO.jewel_list = currEquip.jewel_list;
                nextVO.specialJewel = currEquip.specialJewel;
                nextVO.superInfo = currEquip.superInfo;
                nextEquip.Value = nextVO;
            }

            currProText.text = str;
            currentEquip.Value = currEquip;
        }
    }

    /// <summary>
    /// Handles the upgrade reply: it builds the new item from newId and carries over slot, bind and
    /// enhancement data, then either shows the next step or, at level 100, clears the panel, and
    /// finally plays the success effects.
    /// </summary>
    public void rUpgradeEquip(int newId)
    {
        // Both icons are emptied first so neither shows the old item while the panel is rebuilt.
        currentEquip.Value = null;
        nextEquip.Value = null;
		tempVO = MoreUtil.PackVo(newId.ToString()) as EquipVO;
        OperateAlert.getInstance().show(LanUtil.getValue("100518") + tempVO.name);
        tempVO.packType = currEquip.packType;
        tempVO.index = currEquip.index;
        // Uses the resultBind worked out by the last updateMaterial for the item that was just
        // upgraded.
        tempVO.bind = resultBind;
        tempVO.intensifyLevel = currEquip.intensifyLevel;

        tempVO.washInfo = currEquip.washInfo;
        tempVO.jewel_list = currEquip.jewel_list;
        tempVO.specialJewel = currEquip.specialJewel;
        tempVO.suitInfo = currEquip.suitInfo;//剑骨信息
        // Super data is read again from wherever the item lives (the worn equip list, or the bag
        // slot at the same index) rather than copied from currEquip.
        if(tempVO.packType == PackCategory.EQUIP_PACK){
            if (PlayerInfoUtil.equipList.ContainsKey(tempVO.index)) //升级的是人物身上的装备
                tempVO.superInfo = PlayerInfoUtil.equipList[tempVO.index].superInfo;
        }else if(tempVO.packType == PackCategory.BAG_PACK)
            if(PackListUtil.getInstance().getData(tempVO.index) as EquipVO != null) //升级的是背包里的装备
                tempVO.superInfo = (PackListUtil.getInstance().getData(tempVO.index) as EquipVO).superInfo;
        currEquip = tempVO;
        // Level 100 is the cap that isCanUpgrade rejects, so instead of calling setEquipData,
        // which would show the "choose another item" alert, the selection and the cost widgets are
        // cleared.
        if (currEquip.use_lvl == 100)
        {
            if(PlayerEquipBase.selectCell != null)
            {
                PlayerEquipBase.selectCell.selected(false);
                PlayerEquipBase.selectCell = null;
            }
            currProText.text = "";
            nextProText.text = "";
            materialText.gameObject.SetActive(false);
            materialText1.gameObject.SetActive(false);
            moneyLabel.gameObject.SetActive(false);
            oneBtn.gameObject.SetActive(false);
        }
        else
            setEquipData(currEquip);

        equipPanel.RefreshData();

        // Clears any effects still playing from an earlier upgrade so they do not stack.
        RemoveEffect();
        upgradeSuccessEffect = UICreate.createEffect(content, UrlManager.ModelPath("GUI_shengJie","effects/equipEffect"), 345, -140, 0);
        upgradeSuccessEffect.SetScale(0.9f, 1.0f, 1.0f);
        upGradeEffect = UICreate.createEffect(content, UrlManager.ModelPath("GUI_shengJie_chenggongZITI","effects/equipEffect"), 357, -240, 0);
        // Queues RemoveEffect on the default frame timer so both effects are removed later;
        // destroy takes the callback off again.
        FrameTimerManager.getInstance("default").add(110, 1, RemoveEffect);
    }

    /// <summary>
    /// Safe to call repeatedly; each effect is destroyed only if present and its field is then
    /// nulled.
    /// </summary>
    private void RemoveEffect()
    {
        if (upGradeEffect != null)
        {
            UnityEngine.Object.Destroy(upGradeEffect.gameObject);
            upGradeEffect = null;
        }

        if (upgradeSuccessEffect != null)
        {
            UnityEngine.Object.Destroy(upgradeSuccessEffect.gameObject);
            upgradeSuccessEffect = null;
        }
    }

    //更新升级的材料
    public void updateMaterial()
    {
        // Fills the cost block for currEquip from uprising_cost: it finds the first row whose
        // equip_lvl equals the item's use level and reads the materials and coins at index
        // [color-4][part-1]; for example, color 5 and part 3 read item.1.2 and cost_money.1.2.
        if (currEquip == null) return;
        materialText.text = "";
        materialText1.text = "";
        string materialId = "";
        materialText.gameObject.SetActive(true);
        materialText1.gameObject.SetActive(true);
        moneyLabel.gameObject.SetActive(true);
        getMaterial.gameObject.SetActive(true);
        materialIdList.Clear();//清除原来显示的材料
        List<object> objList = JsonUtil.getMiniObject(objData, "uprising_cost") as List<object>;
        // isEnough and resultBind are reset on every call, so only the matched row's materials
        // decide them.
        isEnough = true;//临时记录
        resultBind = 2;//临时记录
        int countCount = objList.Count;
        materialText.text = LanUtil.getValue(100505);
        int color = currEquip.color;
        // Stays 0 when no row matches the use level, so the shortfall label is then computed for a
        // cost of 0.
        int currency_num = 0;
        for (int i = 0; i < objList.Count; i++)
        {
            if (JsonUtil.getInt(objList, i + ".equip_lvl") == currEquip.use_lvl)
            {
                List<object> currObjList = JsonUtil.getMiniObject(objList, i + ".item." + (color - 4) + "." + (currEquip.part - 1)) as List<object>;
                materialId = JsonUtil.getInt(currObjList[0], "0").ToString();
                materialIdList.Add(materialId);
                // The first material is appended after the heading text in materialText; a second
                // one, if any, replaces materialText1.
                materialText.text += ToolUtil.makeMaterialString(materialId,  JsonUtil.getInt(currObjList[0], "1"), materialText,2);
                // Each pass checks the held stock of this material against the amount in cost
                // entry j; any shortfall clears isEnough, and holding an unbound copy sets
                // resultBind to 0.
                for (int j = 0; j < currObjList.Count; j++)
                {
                    if (!ToolUtil.isEnoughMaterial(materialId,  JsonUtil.getInt(currObjList[j], "1")))
                        isEnough = false;
                    if(ToolUtil.IsHasUnBindMaterial(materialId))
                        resultBind = 0;
                    else
                        resultBind = currEquip.bind;
                }
                if (currObjList.Count > 1)
                {
					materialId = JsonUtil.getInt(currObjList[1], "0").ToString();
					materialIdList.Add(materialId);
					materialText1.text = ToolUtil.makeMaterialString(materialId,  JsonUtil.getInt(currObjList[1], "1"), materialText1,2);
                    // Here, once resultBind has reached 0 it is kept, so an unbound first material
                    // is not undone by a bound second one.
                    for (int j = 0; j < currObjList.Count; j++)
                    {
                    	if (!ToolUtil.isEnoughMaterial(materialId,  JsonUtil.getInt(currObjList[j], "1")))
                        	isEnough = false;
                        if(ToolUtil.IsHasUnBindMaterial(materialId))
                        	resultBind = 0;
                        else if (resultBind != 0)
                            resultBind = currEquip.bind;
                    }
                }

                currency_num = JsonUtil.getInt(objList, i + ".cost_money." + (color - 4) + "." + (currEquip.part - 1));
                moneyLabel.setText(MoneyConfig.makeMoneyString(currency_num, 4, true));
                // Only the first matching level row is used.
                break;
            }
        }

        goldlabel.setText(MoneyConfig.makeMoneyString(PackListUtil.GetLackCopperGold(currency_num), 3, true));

    }

    /// <summary>
    /// When the item's bind value is 2 and resultBind is 0, the player confirms through an alert
    /// first; otherwise the request is sent at once.
    /// </summary>
    private void onOneBtnClick(GameObject gameObject)
    {
        if(currEquip.bind == 2 && resultBind == 0)
        {
            MyAlert.getInstance().showWindow(LanUtil.getValue("108150"), SendOneMsg);
        }else
            SendOneMsg();
    }

    /// <summary>
    /// Sends the upgrade request for currEquip's id and slot; autoBuy is 1 when the auto-use box is
    /// ticked and 0 otherwise.
    /// </summary>
    void SendOneMsg()
    {
        Hashtable ht = new Hashtable();
        ht.Add("id", currEquip.id);
        ht.Add("packType", currEquip.packType);
        ht.Add("index", currEquip.index);
        ht.Add("autoBuy", Convert.ToInt32(autoUseBox.Selected));
        AppFacade.getInstance().SendNotification("sUpgradeEquip", ht);
    }

}
