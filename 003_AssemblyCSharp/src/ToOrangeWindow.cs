/*
 * Turns a piece of equipment into its next tier, showing the current and resulting item side by
 * side with their stats, the material and copper cost from the intensify config, and a button that
 * requests the change. An equipment panel in to-orange mode supplies the selection. setEquipData
 * fills the comparison and calls updateMaterial, whose resultBind becomes the preview's bind
 * state. The button sends s_ToOrange; rToOrange then plays a success effect, and a timer runs
 * PlayEffectEnd, which clears the view and refreshes the panel.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using AssemblyCSharp;
using UnityEngine;

public class ToOrangeWindow : Window
{
    ToOrangeMediator mediator;

    /// <summary>
    /// Section "13" of the intensify config, loaded in initUI; updateMaterial reads its
    /// uprising_cost table.
    /// </summary>
    public static Dictionary<string, object> objData;
    public PlayerEquipPanel equipPanel;

    EquipVO currEquip;   //强化选中装备数据
    EquipVO newEquip;   //升级后装备的数据信息

    Hashtable currData;
    EquipImage currentEquip;      //强化前装备
    UILabel currProText;        //当前强化前属性
    UILabel nextProText;        //当前强化后属性
    EquipImage nextEquip;         //强化后装备

    UILabel materialText;       //物品1
    UILabel getMaterial;       //如何获取
    Button oneBtn;             //当前强化按钮

    CheckBox autoUseBox;   //自动添加钻石checkbox
    MoneyLabel moneyLabel;
    MoneyLabel goldlabel;
    UISprite bgSprite;
    UISprite rightArrow;
    string materialId;
    /// <summary>
    /// Set by updateMaterial; false when the player lacks the required material count.
    /// </summary>
    bool isEnough = false;
    UILabel label;
    /// <summary>
    /// Bind state the upgraded item will have. updateMaterial resets it to 2, then sets 0 if an
    /// unbound material is used, otherwise the current item's bind.
    /// </summary>
    int resultBind = 2;  //强化后绑定状态
    ButtonList buttonList;

    UIEffect upGradeEffect;
    UIEffect upgradeSuccessEffect;

    protected override void OnStart()
    {
        isHaveModel = true;
        initUI();
        eo.depth = -2;
        mediator = new ToOrangeMediator(this);
        AppFacade.getInstance().RegisterMediator(mediator);
    }

    public override void destroy()
    {
        if (equipPanel != null)
        {
            equipPanel.dispose();
            equipPanel = null;
        }
        RemoveEffect();
        // The pending PlayEffectEnd callback is removed so it cannot run against widgets of a
        // destroyed window.
        FrameTimerManager.getInstance("default").remove(PlayEffectEnd);
        LoadManager.UnloadUnusedAssets();
        AppFacade.getInstance().RemoveMediator(mediator.MediatorName);
        base.destroy();
    }

    private void initUI()
    {
        setSize(974, 535);
        this.gameObject.name = "EquipToOrange";
        // Without the intensify config none of the widgets below are built.
        if (IntensifyConfig.getConfig() == null) return;
        objData = JsonUtil.getMiniObject(IntensifyConfig.getConfig(), "13") as Dictionary<string, object>;
        bgSprite = UICreate.createUISprite(imageContain.gameObject, "defaultBaseboard1", 350, -332);
        bgSprite.SetDimensions(615, 460);
        bgSprite.name = "bgSprite";
        bgSprite.depth = 0;
        UISprite sprite = UICreate.createUISprite(imageContain.gameObject, "defaultBaseboard2", 350, -330);
        sprite.SetDimensions(636, 480);
        sprite.depth = -1;
        rightArrow = UICreate.createUISprite(imageContain.gameObject, "rightArrow", 360, -185);
        rightArrow.SetDimensions(105, 60);
        rightArrow.name = "rightArrow";
        rightArrow.depth = 1;

        GameObject go = new GameObject();
        currentEquip = go.AddComponent<EquipImage>();
        go.name = "currentEquip";
        go.layer = content.layer;
        go.transform.parent = content.transform;
        currentEquip.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
        currentEquip.setLocation(190, -137, 0);
        currentEquip.cellType = ItemCell.EQUIP;
        currentEquip.setPackImageDepth(3);
        currentEquip.showItemCount = false;
        label = UICreate.createLabel(content, LanUtil.getValue(100571), 150, -190);
        label.depth = 3;
        label.name = "currentLabel";
        currProText = UICreate.createLabel(content, "");
        currProText.name = "currProText";
        currProText.spacingY = 5;
        currProText.pivot = UIWidget.Pivot.TopLeft;
        currProText.transform.localPosition = new Vector3(150, -210);
        currProText.depth = 2;

        label = UICreate.createLabel(content, LanUtil.getValue(100572), 460, -190);
        label.depth = 3;
        label.name = "nextLabel";
        nextProText = UICreate.createLabel(content, "");
        nextProText.name = "nextProText";
        nextProText.spacingY = 5;
        nextProText.alignment = NGUIText.Alignment.Left;
        nextProText.pivot = UIWidget.Pivot.TopLeft;
        nextProText.transform.localPosition = new Vector3(460, -210);
        nextProText.depth = 2;
        go = new GameObject();
        nextEquip = go.AddComponent<EquipImage>();
        go.name = "nextEquip";
        go.layer = content.layer;
        go.transform.parent = content.transform;
        nextEquip.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
        nextEquip.setLocation(500, -137, 0);
        nextEquip.setPackImageDepth(3);
        nextEquip.cellType = ItemCell.EQUIP;
        nextEquip.showItemCount = false;
        materialText = UICreate.createLabel(content, "");
        materialText.name = "materialText";
        materialText.fontSize = 22;
        materialText.pivot = UIWidget.Pivot.Center;
        materialText.transform.localPosition = new Vector3(355, -330, 0);
        materialText.gameObject.SetActive(false);
        // Clicking this link shows how to obtain the material chosen by the last updateMaterial
        // call.
        getMaterial = UICreate.CreateUnderlineLabel(content, LanUtil.getValue(100574), 550, -490, OnTipsClick);
        getMaterial.name = "getMaterial";
        getMaterial.depth = 3;
        getMaterial.gameObject.SetActive(false);

        moneyLabel = UICreate.createMoneyLabel(content, 0, 286, -365);
        moneyLabel.setDepth(1);
        moneyLabel.gameObject.SetActive(false);
        oneBtn = UICreate.createButton(content, "button", 0, 0, 125, 60);
        oneBtn.setText(LanUtil.getValue("100520"));
        oneBtn.name = "oneBtn";
        oneBtn.setSize(125, 60);
        oneBtn.setLocation(355, -430, -10);
        oneBtn.onClick = onOneBtnClick;
        oneBtn.setDepth(2);
        // The button, material text, money label and obtain link stay hidden until setEquipData
        // accepts an item, and PlayEffectEnd hides them again.
        oneBtn.gameObject.SetActive(false);

        autoUseBox = UICreate.createCheckBox(content, "checkbox");
        autoUseBox.name = "autoUseBox";
        autoUseBox.setLocation(85, -490);
        autoUseBox.setText(LanUtil.getValue("108153"));
        autoUseBox.onStateChange = onBoxChange;

        // Shown only while auto-buy is ticked; updateMaterial sets it to the gold needed for the
        // copper shortfall.
        goldlabel = UICreate.createMoneyLabel(content, MoneyType.GOLD_EQUIP_UPGRADE, 380, -490);
        goldlabel.setDepth(1);
        goldlabel.gameObject.SetActive(false);

        go = new GameObject();
        buttonList = go.AddComponent<ButtonList>();
        go.name = "ButtonList";
        go.layer = content.layer;
        go.transform.parent = content.transform;
        buttonList.setType(4, "EquipToOrange");

        go = new GameObject();
        equipPanel = go.AddComponent<PlayerEquipPanel>();
        go.name = "PlayerequipPanel";
        equipPanel.showType = 3;
        // 0 when any slot holds equipment that can be upgraded now, otherwise 1.
        equipPanel.selectIndex = CheckIsHasCanHandle();
        PlayerEquipPanel.type = HandleType.ToOrange;
        go.transform.parent = content.transform;
        equipPanel.transform.localPosition = new Vector3(680, -55, 0);
    }
    /// <summary>
    /// 绑定钻石提示
    /// </summary>
    /// <param name="state"></param>
    void onBoxChange(bool state)
    {
        goldlabel.gameObject.SetActive(autoUseBox.Selected);
    }

    /// <summary>
    /// Scans equipment slots 1 through 12 and returns 0 at the first one isCanToOrange accepts, or
    /// 1 if none does or the slots are empty.
    /// </summary>
    int CheckIsHasCanHandle()
    {
        for (int i = 1; i <= 12; i++)
        {
            if (PlayerInfoUtil.equipList.ContainsKey(i))
            {
                if (PlayerEquipPanel.isCanToOrange(PlayerInfoUtil.equipList[i]))
                {
                    return 0;
                }
            }
        }
        return 1;
    }
    private void OnTipsClick(GameObject go)
    {
        string title = MoreUtil.getVoById(materialId).outputDes;
        TipsPanel.getInstance().ShowWindow(title, "", 170, 150, 22, 20, -40);
    }

    public void setEquipData(object body)
    {
        // An item that fails isCanToOrange only raises an alert, and the current view is left
        // unchanged.
        if (!PlayerEquipPanel.isCanToOrange(body as EquipVO))
        {
            OperateAlert.getInstance().show(LanUtil.getValue("100564"));
            return;
        }
        oneBtn.gameObject.SetActive(true);
        getMaterial.gameObject.SetActive(true);
        currEquip = body as EquipVO;
        // The upgraded item is found by adding 100 to the numeric id; id "30205" previews item
        // "30305". A non-numeric id makes int.Parse throw.
        newEquip = MoreUtil.PackVo((int.Parse(currEquip.id) + 100).ToString()) as EquipVO;
        string first = "";
        string second = "";
        // Each stat above zero adds one line to both texts: the current value on the left and the
        // upgraded item's value in green on the right. Attack and defence also appear as min-max
        // ranges when their _min values are positive.
        if (currEquip.attack > 0)
        {
            first += IntensifyUtil.switchProStringToName("attack") + "：" + currEquip.attack + "\n";
            second += IntensifyUtil.switchProStringToName("attack") + "：" + "[00ff00]" + newEquip.attack + "[-]" + "\n";
        }
        if (currEquip.defence > 0)
        {
            first += IntensifyUtil.switchProStringToName("defence") + "：" + currEquip.defence + "\n";
            second += IntensifyUtil.switchProStringToName("defence") + "：" + "[00ff00]" + newEquip.defence + "[-]" + "\n";
        }
        if (currEquip.hp > 0)
        {
            first += IntensifyUtil.switchProStringToName("health") + "：" + currEquip.hp + "\n";
            second += IntensifyUtil.switchProStringToName("health") + "：" + "[00ff00]" + newEquip.hp + "[-]" + "\n";
        }
        if (currEquip.hit > 0)
        {
            first += IntensifyUtil.switchProStringToName("hit") + "：" + currEquip.hit + "\n";
            second += IntensifyUtil.switchProStringToName("hit") + "：" + "[00ff00]" + newEquip.hit + "[-]" + "\n";
        }
        if (currEquip.dodge > 0)
        {
            first += IntensifyUtil.switchProStringToName("dodge") + "：" + currEquip.dodge + "\n";
            second += IntensifyUtil.switchProStringToName("dodge") + "：" + "[00ff00]" + newEquip.dodge + "[-]" + "\n";
        }
        if (currEquip.crit > 0)
        {
            first += IntensifyUtil.switchProStringToName("crit") + "：" + currEquip.crit + "\n";
            second += IntensifyUtil.switchProStringToName("crit") + "：" + "[00ff00]" + newEquip.crit + "[-]" + "\n";
        }
        if (currEquip.toughness > 0)
        {
            first += IntensifyUtil.switchProStringToName("toughness") + "：" + currEquip.toughness + "\n";
            second += IntensifyUtil.switchProStringToName("toughness") + "：" + "[00ff00]" + newEquip.toughness + "[-]" + "\n";
        }
        if (currEquip.attack_min>0)
        {
            first += IntensifyUtil.switchProStringToName("attack") + "：" + currEquip.attack_min + "-" + currEquip.attack_max + "\n";
            second += IntensifyUtil.switchProStringToName("attack") + "：" + "[00ff00]" + newEquip.attack_min + "-" + newEquip.attack_max+"[-]"+"\n";

        }
        if (currEquip.defence_min>0 )
        {
            first += IntensifyUtil.switchProStringToName("defence") + "：" + currEquip.defence_min + "-" + currEquip.defence_max + "\n";
            second += IntensifyUtil.switchProStringToName("defence") + "：" + "[00ff00]" + newEquip.defence_min + "-" + newEquip.defence_max+"[-]" + "\n";
        }
        currProText.text = first;
        nextProText.text = second;
        currentEquip.gameObject.SetActive(true);
        // updateMaterial runs before newEquip.bind is assigned, so the preview uses the resultBind
        // computed for this item.
        updateMaterial();
        currentEquip.Value = currEquip;
        // The preview takes the current item's intensify level, wash, jewel, special jewel and
        // super info, so only id and base stats differ.
        newEquip.intensifyLevel = currEquip.intensifyLevel;
        newEquip.bind = resultBind;
        newEquip.washInfo = currEquip.washInfo;
        newEquip.jewel_list = currEquip.jewel_list;
        newEquip.specialJewel = currEquip.specialJewel;
        newEquip.superInfo = currEquip.superInfo;
        nextEquip.Value = newEquip;
    }


    public void updateMaterial()
    {
        // Does nothing until an item is selected.
        if (currEquip == null) return;
        materialText.text = "";
        materialText.gameObject.SetActive(true);
        moneyLabel.gameObject.SetActive(true);

        List<object> listObj = JsonUtil.getMiniObject(objData, "uprising_cost") as List<object>;
        isEnough = true;
        resultBind = 2;
        materialText.text += LanUtil.getValue(100505);
        int colour = currEquip.color;
        int copper = 0;
        // Only the first cost entry whose equip_lvl equals the item's use_lvl is used. Its item
        // and cost_money tables are indexed by colour minus 4, then part minus 1; colour 6 and
        // part 2 give item.2.1. If no entry matches, copper stays 0 and isEnough stays true.
        for (int i = 0; i < listObj.Count; i++)
        {
            if (JsonUtil.getInt(listObj, i + ".equip_lvl") == currEquip.use_lvl)
            {
                List<object> oneData = JsonUtil.getMiniObject(listObj, i + ".item." + (colour-4) + "." + (currEquip.part-1)) as List<object>;
                // oneData holds the material id at index 0 and the required count at index 1.
                materialId = JsonUtil.getInt(oneData, "0").ToString();
                materialText.text += ToolUtil.makeMaterialString(materialId, JsonUtil.getInt(oneData, "1"), materialText, 2);
                copper = JsonUtil.getInt(listObj, i + ".cost_money." + (colour-4) + "." + (currEquip.part-1));
                moneyLabel.setText(MoneyConfig.makeMoneyString(copper, 4));
                if (!ToolUtil.isEnoughMaterial(JsonUtil.getInt(oneData, "0").ToString(), JsonUtil.getInt(oneData, "1"))) isEnough = false;
                // Any unbound material makes the result bind 0; otherwise the item keeps its own
                // bind value.
                if (ToolUtil.IsHasUnBindMaterial(materialId)) resultBind = 0;
                else resultBind = currEquip.bind;
                break;
            }
        }
        goldlabel.setText(MoneyConfig.makeMoneyString(PackListUtil.GetLackCopperGold(copper), MoneyType.GOLD_EQUIP_UPGRADE));
    }

    private void onOneBtnClick(GameObject gameObject)
    {
        // When the item's bind is 2 and the result would be 0, a confirmation (text 108151) must
        // be accepted before SendOneMsg runs.
        if (currEquip.bind == 2 && resultBind == 0)
        {
            MyAlert.getInstance().showWindow(LanUtil.getValue("108151"), SendOneMsg);
        }
        else SendOneMsg();
    }
    private void SendOneMsg()
    {
        currData = new Hashtable();
        currData.Add("id", currEquip.id);
        currData.Add("packType", currEquip.packType);
        currData.Add("index", currEquip.index);
        // The checkbox state is sent as 1 or 0.
        currData.Add("autoBuy", Convert.ToInt32(autoUseBox.Selected));
        AppFacade.getInstance().SendNotification("s_ToOrange", currData);
    }

    /// <summary>
    /// 强化后接受服务器数据
    /// </summary>
    /// <param name="newId"></param>
    internal void rToOrange(int newId)
    {
        // newId is the resulting item id; the alert names that item.
        newEquip = MoreUtil.PackVo(newId.ToString()) as EquipVO;
        OperateAlert.getInstance().show(LanUtil.getValue("100565") + newEquip.name);
        // Old effects are removed first so repeated successes do not stack.
        RemoveEffect();
        upgradeSuccessEffect = UICreate.createEffect(content, UrlManager.ModelPath("GUI_shengJie", "effects/equipEffect"), 345, -140, 0, null);
        upgradeSuccessEffect.SetScale(0.9f, 1f, 1f);
        // PlayEffectEnd is scheduled on the default frame timer with 65 and 1, and destroy removes
        // it if the window closes first.
        FrameTimerManager.getInstance("default").add(65, 1, PlayEffectEnd);
    }


    /// <summary>
    /// 升级特效结束时
    /// </summary>
    private void PlayEffectEnd()
    {
        // Resets the window to its no-selection state once the success effect has played.
        if (currentEquip != null) currentEquip.Value = null;
        if (nextEquip != null) nextEquip.Value = null;
        currEquip = null;
        materialText.gameObject.SetActive(false);
        getMaterial.gameObject.SetActive(false);
        moneyLabel.gameObject.SetActive(false);
        oneBtn.gameObject.SetActive(false);
        currProText.text = "";
        nextProText.text = "";
        // Clearing the static selection lets EquipListCell.setData's default rule, which needs
        // selectCell to be null, choose a row again.
        if (PlayerEquipBase.selectCell != null)
        {
            PlayerEquipBase.selectCell.selected(false);
            PlayerEquipBase.selectCell = null;
        }
        updateMaterial();
        equipPanel.RefreshData();
        RemoveEffect();
    }
    private void RemoveEffect()
    {
        // Destroys whichever effect objects exist and nulls their fields, so a second call does
        // nothing more.
        if (upGradeEffect != null)
        {
            GameObject.Destroy(upGradeEffect.gameObject);
            upGradeEffect = null;
        }
        if (upgradeSuccessEffect != null)
        {
            GameObject.Destroy(upgradeSuccessEffect.gameObject);
            upgradeSuccessEffect = null;
        }
    }
}
