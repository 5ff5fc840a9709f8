/*
 * Runs the crafting window: type tabs on the left, a preview of the chosen item with its materials
 * in the middle, and a scrolling list of items on the right. OnStart registers CompoundMediator
 * and asks for the default type's list. The reply reaches rGetCompoundInfo, which builds
 * CompoundData rows with craftable counts taken from the bag. Row clicks arrive in UpdateItems,
 * which lays out the material icons. The craft buttons send "sCompoundItem", and the reply in
 * rCompoundItem refreshes counts and tab tips and plays effects. The static selectCell and
 * defaultType are shared with the list cells and across window instances.
 */
using System.Collections;
using System.Collections.Generic;
using Proto;
using System;
using System.Linq;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// 合成窗口
/// </summary>
public class CompoundWindow : Window
{

    public static int openLevel = 30;

    private ButtonList buttonList;

    private UISprite bgSprite;

    private UISprite middleBg;

    private UISprite rightBg;

    /// <summary>
    /// Holds only the last tab button created in InitUI; every tab button is also kept in btnList.
    /// </summary>
    private CustomInlayButton btn;

    private List<CustomInlayButton> btnList;

    private ToolImage previewImage;

    /// <summary>
    /// Section "4" of the intensify config. It holds a "type" list plus one entry per type with its
    /// name and item entries.
    /// </summary>
    private Dictionary<string, object> config;

    /// <summary>
    /// The tab currently shown as clicked. OnTypeBtnClick ignores clicks on it, and defalutClick
    /// acts only while it is null.
    /// </summary>
    private CustomInlayButton lastTypeBtn;

    private UIAtlasSimpleBg itemsBg;

    private UILabel previewLabel;

    private UILabel nameLabel;

    private UILabel materialLabel;

    private Button compoundBtn;
    
    private Button oneKeyBtn;

    private DragList dragList;
    
    /// <summary>
    /// Every row from the last server reply, in reply order. Its order matches the drag list's
    /// cells only while the checkbox is off.
    /// </summary>
    private List<object> listData;

    /// <summary>
    /// Refilled in place by GetCanHandleList and handed to the drag list, so each call also changes
    /// the rows already shown.
    /// </summary>
    private List<object> canHandleList;
    
    private CheckBox checkBox;

    #region 界面变量

    /// <summary>
    /// Shared with CompoundItemCell. It is set to null on a tab change or a checkbox change, so the
    /// next cell filled becomes selected.
    /// </summary>
    public static CompoundItemCell selectCell;

    /// <summary>
    /// 所需材料图标
    /// </summary>
    private ToolImage needImage;

    /// <summary>
    /// 所需材料列表
    /// </summary>
    private List<ToolImage> needList;

    /// <summary>
    /// 四个图标的位置
    /// </summary>
    private int[,] posArray1 = new int[,] { { 318, -345 }, { 318, -118 }, { 570, -118 }, { 570, -345 } };
    /// <summary>
    /// 三个图标的位置
    /// </summary>
    private int[,] posArray2 = new int[,] { { 327, -345 }, { 440, -105 }, { 562, -345 } };
    /// <summary>
    /// 两个图标的位置
    /// </summary>
    private int[,] posArray3 = new int[,] { { 280, -245 }, { 600, -245 } };
    /// <summary>
    /// 当前选中类型
    /// </summary>
    private int type;

    /// <summary>
    /// 关闭窗口时选择的分类类型状态
    /// </summary>
    public static int defaultType = 0;

    #endregion

    /// <summary>
    /// 当前选中的物品
    /// </summary>
    private CompoundData clickData;

    /// <summary>
    /// The craft effect and the success text effect are made in rCompoundItem and destroyed by
    /// RemoveEffect.
    /// </summary>
    private UIEffect compEffect;

    private UIEffect chenggongEffect;

    private List<object> typeList;

    /// <summary>
    /// Type strings whose tab should show a tip, rebuilt by SetTypeTips.
    /// </summary>
    private List<string> showTipsList;

    private UILabel goForge;

    /// <summary>
    /// Set by the material layout in UpdateItems and read by rCompoundItem to pick the effect. It
    /// stays null until UpdateItems has drawn a row.
    /// </summary>
    private string effectName;

    protected override void OnStart()
    {
        base.OnStart();
        // Registered before the first request is sent, so the mediator is already listening when
        // the reply notification arrives.
        AppFacade.getInstance().RegisterMediator(new CompoundMediator(this));
        config = JsonUtil.getMiniObject(IntensifyConfig.getConfig(), "4") as Dictionary<string, object>;
        typeList = JsonUtil.getMiniObject(config, "type") as List<object>;
        // type starts as the config's type for the tab at index defaultType, while the request
        // below uses typeList[defaultType].
        type = JsonUtil.getInt(config, defaultType + ".type");
        setSize(974, 535);
        btnList = new List<CustomInlayButton>();
        listData = new List<object>();
        needList = new List<ToolImage>();
        canHandleList = new List<object>();
        InitUI();
        
        // The body is the default tab's type number; the reply comes back through CompoundMediator
        // to rGetCompoundInfo.
        AppFacade.getInstance().SendNotification("sGetCompoundInfo", Convert.ToInt32(typeList[defaultType]));
	}

    private void InitUI()
    {
        GameObject buttonListObj = new GameObject();
        this.buttonList = buttonListObj.AddComponent<ButtonList>();
        buttonListObj.name = "ButtonList";
        buttonListObj.layer = content.layer;
        buttonListObj.transform.parent = content.transform;
        buttonList.setType(3, "CompoundWindow");

        bgSprite = UICreate.createUISprite(content, "defaultBaseboard2", 500, -274);
        bgSprite.SetDimensions(945, 480);
        bgSprite.name = "bgSprite";
        bgSprite.depth = 0;

        middleBg = UICreate.createUISprite(content, "defaultBaseboard1", 435, -280);
        middleBg.SetDimensions(455, 450);
        middleBg.name = "middleBg";
        middleBg.depth = 1;

        rightBg = UICreate.createUISprite(content, "defaultBaseboard3", 820, -280);
        rightBg.SetDimensions(290, 450);
        rightBg.name = "rightBg";
        rightBg.depth = 1;

        // Tabs are stacked 70 units apart from y -80. OnTypeBtnClick, defalutClick and SetTypeTips
        // read each button's name as its type number, and btnList must stay in typeList order.
        int count = typeList.Count;
        for (int i = 0; i < count; i++)
        {
            int type = Convert.ToInt32(typeList[i]);
            btn = UICreate.createCustomInlayButton(content, type.ToString(), "btnNormal", "btnSelect", "", 115, -80 - 70 * i, this.OnTypeBtnClick, "compound", false);
            btn.fontSize = 24;
            btn.setText(JsonUtil.getString(config, type + ".name"), true);
            btn.setSize(155, 60);
            btn.setDepth(5);
            btn.setTextlabelColor(Color.white);
            btn.isChangeState = true;
            btn.setTextlabelPosition(new Vector3(-1, -1));
            btnList.Add(btn);
        }
        goForge = UICreate.createLabel(content, LanUtil.getValue(107409), 0, 0, 100, 30, 20);
        goForge.name = "goForge";
        goForge.pivot = UIWidget.Pivot.Center;
        goForge.effectStyle = UILabel.Effect.Outline;
        goForge.transform.localPosition = new Vector3(96, -493);
        goForge.gameObject.AddComponent<HreflLabel>();
        goForge.depth = 3;

        // Four material slots are made once and reused. UpdateItems moves them into the two-,
        // three- or four-icon layout and shows only the ones in use.
        for (int i = 0; i < 4; i++)
        {
            GameObject toolImageObj = new GameObject();
            needImage = toolImageObj.AddComponent<ToolImage>();
            toolImageObj.name = "need_" + i;
            toolImageObj.transform.parent = content.transform;
            needImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
            needImage.setPackImageDepth(4);
            needImage.isCountLabelShow = false;
            needImage.cellType = CellType.BAG_CELL;
            needImage.setLocation(posArray1[i, 0], posArray1[i, 1], 0);
            needList.Add(needImage);
        }

        itemsBg = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("compound", "itemsBg", "uiatlas"), 440, -235, 320, 320);
        itemsBg.setDepth(2);

        previewLabel = UICreate.createLabel(content, LanUtil.getValue(100504), 415, -195, 100, 30, 20);
        previewLabel.depth = 3;
        previewLabel.fontSize = 24;
        previewLabel.name = "previewLabel";
        GameObject toolImageObj1 = new GameObject();
        previewImage = toolImageObj1.AddComponent<ToolImage>();
        toolImageObj1.name = "toolImage";
        toolImageObj1.transform.parent = content.transform;
        previewImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
        previewImage.setLocation(440, -245, 0);
        previewImage.setPackImageDepth(4);
        previewImage.cellType = CellType.BAG_CELL;
        previewImage.showItemCount = false;

        nameLabel = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
        nameLabel.depth = 3;
        nameLabel.pivot = UIWidget.Pivot.Center;
        nameLabel.name = "nameLabel";
        nameLabel.fontSize = 22;
        nameLabel.transform.localPosition = new Vector3(440, -305);

        materialLabel = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
        materialLabel.depth = 3;
        materialLabel.fontSize = 22;
        materialLabel.pivot = UIWidget.Pivot.Center;
        materialLabel.name = "materialLabel";
        materialLabel.transform.localPosition = new Vector3(440, -412);

        compoundBtn = UICreate.createButton(content, LanUtil.getValue(107400), 340, -465, 120, 60, 24);
        compoundBtn.setDepth(3);
        compoundBtn.name = "compoundBtn";
        // Both craft buttons share OnCompoundClick, which tells them apart by GameObject name, so
        // these names must stay as they are.
        compoundBtn.onClick = OnCompoundClick;

        oneKeyBtn = UICreate.createButton(content, LanUtil.getValue(107408), 555, -465, 120, 60, 24);
        oneKeyBtn.setDepth(3);
        oneKeyBtn.name = "oneKeyBtn";
        oneKeyBtn.onClick = OnCompoundClick;
        
        dragList = new DragList(content, new Vector4(81, -153, 280, 404), DragList.Horizontal, "dragList");
        dragList.setCell<CompoundItemCell>(100, 275, 1, 1, 83, 0);
        dragList.setLocation(737, -108, 0);
        dragList.setBarVisible(false);	//隐藏滚动条
        dragList.depth = getParentDepth() + 1;
        checkBox = UICreate.createCheckBox(content, LanUtil.getValue(107405), 695, -480);
        checkBox.name = "checkBox";
        // The checkbox switches the list between every item and only the craftable ones.
        checkBox.onStateChange += onBoxChange;
        // Tab tips are set once from the bag before any server data arrives.
        SetTypeTips();
    }

    private void onBoxChange(bool state)
    {
        // Clearing the selection and emptying the list first lets the first cell of the new list
        // take the selection when it is filled.
        selectCell = null;
        dragList.setListData(new List<object>());
        if (state)
        {
            dragList.setListData(GetCanHandleList());
        }
        else
        {
            dragList.setListData(listData);
        }
    }

    private void OnCompoundClick(GameObject go)
    {
        // Nothing is sent until a row has been shown through UpdateItems.
        if (clickData == null) return;
        Hashtable hash = new Hashtable();
        hash["type"] = clickData.type;
        hash["id"] = clickData.id;
        hash["payType"] = 2;
        // The one-key button asks for as many as the bag allows. When that count is 0, the amount
        // is raised to 1, so the request is never for zero.
        if (go.name == "oneKeyBtn")
            hash["amount"] = clickData.count;
        else
            hash["amount"] = 1;
        if (Convert.ToInt32(hash["amount"]) < 1) hash["amount"] = 1;
        // The keys are the ones CompoundProxy.sCompoundItem reads.
        AppFacade.getInstance().SendNotification("sCompoundItem", hash);
    }

    private void OnTypeBtnClick(GameObject go)
    {
        // A click on the tab already selected is ignored, so the list is not requested again.
        if (go.GetComponent<CustomInlayButton>() != null && this.lastTypeBtn == go.GetComponent<CustomInlayButton>()) return;
        selectCell = null;
        if (this.lastTypeBtn != null)
        {
            this.lastTypeBtn.showNormalState();
        }
        
        if (go.GetComponent<CustomInlayButton>() != null)
        {
            go.GetComponent<CustomInlayButton>().showClickState();
            this.lastTypeBtn = go.GetComponent<CustomInlayButton>();
        }
        
        // The button name is parsed as the type and kept, so rCompoundItem can ignore replies for
        // other tabs.
        type = int.Parse(go.name);
        AppFacade.getInstance().SendNotification("sGetCompoundInfo", type);
    }


    //************************** 更新UI

    #region 更新UI

    /// <summary>
    /// 接收打造数据,服务端已做有请求打造，没成功则返回的数据也是空
    /// </summary>
    /// <param name="msg">Message message.</param>
    internal void rGetCompoundInfo(Proto51401601 msg)
    {
        // Highlights the default tab shortly after a reply; defalutClick does nothing once a tab
        // has been clicked.
        Invoke("defalutClick", 0.15f);
        listData.Clear();
        // The preview and material panel are cleared before the new rows are filled in.
        for (int i = 0; i < needList.Count; i++)
        {
            needList[i].Value = null;
        }
        previewImage.Value = null;
        materialLabel.text = "";
        nameLabel.text = "";
        dragList.setListData(new List<object>());
        for (int i = 0; i < msg.item_list.Count; i++)
        {
            CompoundData cData = new CompoundData();
            cData.id = msg.item_list[i].item_id;
            cData.bind = msg.item_list[i].bind_status;
            // Each row keeps the reply's type, so a craft request made from it names the right
            // tab.
            cData.type = msg.shop_type;
            //needItem需要多个道具的处理
            for (int j = 0; j < msg.item_list[i].need_item.Count; j++)
            {
                cData.needItem.Add(msg.item_list[i].need_item[j]);
            }


            cData.count = GetCompoundCounts(cData.needItem);

            listData.Add(cData);
        }

        // The checkbox state decides whether all of listData or only the craftable subset is
        // shown.
        if (checkBox.Selected)
        {
            dragList.setListData(GetCanHandleList());
        }
        else
        {
            dragList.setListData(listData);
        }

        // The newcomer guide is pointed at the craft button only while a guide for this window is
        // active.
        if (NewBieUtil.IsGuiding(this.GetType().Name))
        {
            NewBieUtil.ShowGuiding(compoundBtn, NewBieUtil.GuideOver, 1, 0.01f);
        }
    }

    /// <summary>
    /// Recounts every row against the current bag and writes count back into listData. It keeps
    /// rows whose count is above 0, so counts of 3, 0 and 1 leave two rows.
    /// </summary>
    private List<object> GetCanHandleList()
    {
        canHandleList.Clear();
        for (int i = 0; i < listData.Count; i++)
        {
            CompoundData cData = listData[i] as CompoundData;
            cData.count = GetCompoundCounts(cData.needItem);
            if (cData.count > 0) canHandleList.Add(cData);
        }
        return canHandleList;
    }

    private void defalutClick()
    {
        // Acts only before any tab has been marked. btnList[defaultType] lines up with
        // typeList[defaultType] because InitUI adds the buttons in typeList order.
        if (lastTypeBtn == null)
        {
            lastTypeBtn = btnList[defaultType];
            type = int.Parse(lastTypeBtn.name);
            lastTypeBtn.showClickState();
        }
    }

    /// <summary>
    /// 更新选中格子信息
    /// </summary>
    /// <param name="body">Body.</param>
    internal void UpdateItems(object body)
    {
        int i;
        // A null body clears the panel; rCompoundItem passes null when the craftable-only list
        // becomes empty.
        if (body == null)
        {
            for (i = 0; i < needList.Count; i++)
            {
                needList[i].Value = null;
            }
            previewImage.Value = null;
            materialLabel.text = "";
            nameLabel.text = "";
        }
        else
        {
            for (i = 0; i < needList.Count; i++)
            {
                // All slots are hidden first, and only those filled below are shown again.
                needList[i].gameObject.SetActive(false);
            }
            materialLabel.text = "";
            clickData = body as CompoundData;
            ToolVO vo = MoreUtil.getVoById(clickData.id.ToString());
            vo.bind = clickData.bind;
            previewImage.Value = vo;
            nameLabel.text = ToolUtil.getItemNameWithColor(vo);
            //needItem需要多个道具的处理
            int totalCount = clickData.needItem.Count;
            materialLabel.text += LanUtil.getValue(107407);
            for (i = 0; i < totalCount; i++)
            {
                int voCount = 0;
                ToolVO nvo = PackListUtil.getInstance().getVoInBag(clickData.needItem[i].obj_id.ToString());
                // voCount starts at the bag count and is drawn down as each icon's share is
                // covered.
                voCount = nvo.counts;
                if (totalCount == 1)
                {
                    // A single material's need is spread evenly over the icons. The code tries
                    // divisible by 3 first, then divisible by 4, then exactly 2, so a need of 12
                    // becomes three icons of 4. For a need of 6 with 5 in the bag, each icon wants
                    // 2. The first two icons cover 2 each and get the full bag count, leaving
                    // voCount at 1, so the third shows 1 against 2.
                    for (int j = 0; j < clickData.needItem[i].obj_value; j++)
                    {
                        if (clickData.needItem[i].obj_value == 3 || clickData.needItem[i].obj_value % 3 == 0)
                        {
                            needList[j % 3].setLocation(posArray2[j % 3, 0], posArray2[j % 3, 1], 0);
                            needList[j % 3].Value = nvo;
                            if (voCount < clickData.needItem[i].obj_value / 3)
                                needList[j % 3].SetNeedCount(voCount, clickData.needItem[i].obj_value / 3);
                            else
                            {
                                needList[j % 3].SetNeedCount(nvo.counts, clickData.needItem[i].obj_value / 3);
                                voCount -= clickData.needItem[i].obj_value / 3;
                            }
                            effectName = "GUI_comp_3pic";
							needList[j].gameObject.SetActive(true);
							// The loop can run obj_value times but stops after the third icon,
							// since only three positions exist.
							if (j >= 2)
							{
								break;
							}
                        }
                        else if (clickData.needItem[i].obj_value == 4 || clickData.needItem[i].obj_value % 4 == 0)
                        {
                            needList[j % 4].setLocation(posArray1[j % 4, 0], posArray1[j % 4, 1], 0);
                            needList[j % 4].Value = nvo;
                            if (voCount < clickData.needItem[i].obj_value / 4)
                                needList[j % 4].SetNeedCount(voCount, clickData.needItem[i].obj_value / 4);
                            else
                            {
                                needList[j % 4].SetNeedCount(nvo.counts, clickData.needItem[i].obj_value / 4);
                                voCount -= clickData.needItem[i].obj_value / 4;
                            }
                            effectName = "GUI_comp";
							needList[j].gameObject.SetActive(true);
							// Stops after the fourth icon, the last of the four positions.
							if (j >= 3)
							{
								break;
							}
                        }
                        else if (clickData.needItem[i].obj_value == 2)
                        {
                            needList[j % 2].setLocation(posArray3[j % 2, 0], posArray3[j % 2, 1], 0);
                            needList[j % 2].Value = nvo;
                            if (voCount < clickData.needItem[i].obj_value / 2)
                                needList[j % 2].SetNeedCount(voCount, clickData.needItem[i].obj_value / 2);
                            else
                            {
                                needList[j % 2].SetNeedCount(nvo.counts, clickData.needItem[i].obj_value / 2);
                                voCount -= clickData.needItem[i].obj_value / 2;
                            }
                            effectName = "GUI_comp_2pic";
							needList[j].gameObject.SetActive(true);
							// Stops after the second icon, the last of the two positions.
							if (j >= 1)
							{
								break;
							}
                        }
                    }
                }
                else if (totalCount == 3)
                {
                    // With three or four materials, icon i shows material i at its own position,
                    // with the bag count against the full need.
                    effectName = "GUI_comp_3pic";
                    needList[i].setLocation(posArray2[i, 0], posArray2[i, 1], 0);
                    needList[i].Value = nvo;
                    needList[i].SetNeedCount(nvo.counts, clickData.needItem[i].obj_value);
                    needList[i].gameObject.SetActive(true);
                }
                else if (totalCount == 4)
                {
                    effectName = "GUI_comp";
                    needList[i].setLocation(posArray1[i, 0], posArray1[i, 1], 0);
                    needList[i].Value = nvo;
                    needList[i].SetNeedCount(nvo.counts, clickData.needItem[i].obj_value);
                    needList[i].gameObject.SetActive(true);
                }
                // Each material adds "name x need" to the label, with a line break after the
                // second one.
                materialLabel.text += LanUtil.StringProfile(new string[] { ToolUtil.getItemNameWithColor(nvo), "x", clickData.needItem[i].obj_value.ToString(), "  " });
                if (i == 1) materialLabel.text += "\n";
            }
        }
    }


    /// <summary>
    /// 收到合成的结果信息，更新界面
    /// </summary>
    /// <param name="body">监听传来的格子物品数据</param>
    internal void rCompoundItem(object body)
    {
        Hashtable hs = body as Hashtable;
        // Rows are refreshed only if the reply is for the tab now shown; tips and effects follow
        // in every case.
        if (type == Convert.ToInt32(hs["type"]))
        {
            if (checkBox.Selected)
            {
                dragList.setListData(GetCanHandleList());
                // The panel is cleared when the craftable list has become empty.
                if (GetCanHandleList().Count == 0) UpdateItems(null);
            }
            else
            {
                // Counts are recomputed in place and pushed to the existing cells by index. This
                // assumes cell i shows listData[i], as it does in the unfiltered list.
                for (int i = 0; i < listData.Count; i++)
                {
                    CompoundData cData = listData[i] as CompoundData;
                    cData.count = GetCompoundCounts(cData.needItem);
                    dragList.getTileList.cellList[i].setValue(cData);
                }
            }
        }
        SetTypeTips();
        // Any effect still playing is removed first, so at most one pair exists.
        RemoveEffect();
        // effectName comes from the layout UpdateItems last drew; the position and scale below fit
        // the effect to that layout.
        if (!string.IsNullOrEmpty(effectName))
        {
            compEffect = UICreate.createEffect(content, UrlManager.ModelPath(effectName, "effects/equipEffect"), 445, -235, 0);
            if (effectName == "GUI_comp_2pic")
            {
                compEffect.transform.localPosition = new Vector3(440, -247);
                compEffect.transform.localScale = new Vector3(1.1f, 1, 1);
            }
            else if (effectName == "GUI_comp_3pic")
            {
                compEffect.transform.localPosition = new Vector3(442, -238);
                compEffect.transform.localScale = new Vector3(0.92f, 0.97f, 1);
            }
            else
            {
                compEffect.transform.localPosition = new Vector3(445, -230);
                compEffect.transform.localScale = Vector3.one;
            }
        }
        
        chenggongEffect = UICreate.createEffect(content, UrlManager.ModelPath("GUI_heCheng_chenggongZITI", "effects/equipEffect"), 440, -240, 0);
        // RemoveEffect is scheduled through FrameTimerManager so the effects clear themselves;
        // destroy removes this timer.
        FrameTimerManager.getInstance().add(125, 1, RemoveEffect);
    }

    private void RemoveEffect()
    {
        // Destroys whichever effects exist and nulls them, so repeated calls do nothing more.
        if (compEffect != null)
        {
            Destroy(compEffect.gameObject);
            compEffect = null;
        }
        if (chenggongEffect != null)
        {
            Destroy(chenggongEffect.gameObject);
            chenggongEffect = null;
        }
    }



    //获取当前可合成道具数量
    private int GetCompoundCounts(List<ProtoPairObj> needItem)
    {
        // The craftable count is the smallest bag/need quotient over all materials, using integer
        // division. Needing 2 of A and 3 of B with 7 A and 5 B gives min(3, 1) = 1. An empty
        // material list returns 999999, and obj_value must be non-zero since it is the divisor.
        int num = 999999;
        for (int i = 0, count = needItem.Count; i < count; i++)
        {
            int n = PackListUtil.getInstance().getVoInBag(needItem[i].obj_id.ToString()).counts / needItem[i].obj_value;
            if (n < num) num = n;
        }
        return num;
    }

    private void SetTypeTips()
    {
        // Lights a tip on each tab whose config lists at least one item the bag can pay for.
        showTipsList = new List<string>();
        Dictionary<string, object> temp;
        List<ProtoPairObj> needItem;
        for (int i = 0; i < typeList.Count; i++)
        {
            needItem = new List<ProtoPairObj>();
            temp = JsonUtil.getMiniObject(config, typeList[i].ToString()) as Dictionary<string, object>;
            for (int j = 0; j < temp.Count; j++)
            {
                // Every key other than "name" is an item entry. Only element 0 of each entry, an
                // [id, count] pair, is read as that item's material.
                if (temp.Keys.ToArray()[j] == "name")
                    continue;
                List<object> needList = JsonUtil.getMiniObject(temp, temp.Keys.ToArray()[j] + ".0") as List<object>;
                ProtoPairObj tempNeed = new ProtoPairObj();
                tempNeed.obj_id = Convert.ToInt32(needList[0]);
                tempNeed.obj_value = Convert.ToInt32(needList[1]);
                needItem.Add(tempNeed);
            }
            if (IsHasCanHandle(needItem)) showTipsList.Add(typeList[i].ToString());
        }
        for (int i = 0; i < btnList.Count; i++)
        {
            // Tabs are matched to types by button name.
            btnList[i].ShowTips(showTipsList.Contains(btnList[i].name));
        }
    }
    private bool IsHasCanHandle(List<ProtoPairObj> needItem)
    {
        // Returns true as soon as one entry's bag count covers its need; for example, 4 held
        // against 3 needed gives 4/3 = 1.
        for (int i = 0; i < needItem.Count; i++)
        {
            int n = PackListUtil.getInstance().getVoInBag(needItem[i].obj_id.ToString()).counts / needItem[i].obj_value;
            if (n > 0) return true;
        }
        return false;
    }
    #endregion

    public override void destroy()
    {
        // Resets the remembered tab so the next window opens on the first type.
        defaultType = 0;
        if (btn != null)
        {
            btn.dispose();
            btn = null;
        }
        if (btnList != null)
        {
            int count = btnList.Count;
            for (int i = 0; i < count; i++)
            {
                btnList[i].dispose();
                btnList[i] = null;
            }
            btnList.Clear();
            btnList = null;
        }
        if (previewImage != null)
        {
            previewImage.Clean();
            previewImage = null;
        }
        if (lastTypeBtn)
        {
            lastTypeBtn.dispose();
            lastTypeBtn = null;
        }
        if (itemsBg != null)
        {
            itemsBg.Clean();
            itemsBg = null;
        }
        if (dragList != null)
        {
            dragList.dispose();
            dragList = null;
        }
        // The shared selection is cleaned and cleared, so the next window instance starts with
        // none.
        if (selectCell != null)
        {
            selectCell.clean();
            selectCell = null;
        }
        if (needImage != null)
        {
            needImage.Clean();
            needImage = null;
        }
        if (needList != null)
        {
            int count = needList.Count;
            for (int i = 0; i < count; i++)
            {
                needList[i].Clean();
                needList[i] = null;
            }
            needList.Clear();
            needList = null;
        }
        // The effect timer is removed and the effects destroyed, so nothing fires on the destroyed
        // window.
        FrameTimerManager.getInstance().remove(RemoveEffect);
        CancelInvoke("AutoSelect");
        RemoveEffect();
        base.destroy();
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("compound", "uiatlas"));
        // Removing the mediator stops notifications from reaching the destroyed window.
        AppFacade.getInstance().RemoveMediator("CompoundMediator");
    }
}
