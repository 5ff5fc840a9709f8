/*
 * Plays the chest-opening animation for a treasure draw, then lays out the drawn items with
 * buttons for drawing again. showWindow stores the item list and a draw type, then calls show().
 * OnStart builds the UI in initUI, which starts two coroutines. openChest stages the box effects
 * and launches showMovingEffect, whose flying effects land on the grid cells that setImage creates
 * before its first wait. setImage fills the cells and reveals the buttons and balance after fixed
 * delays; for type 3 it swaps the grid for a paged drag list. Each draw button sends a
 * notification and calls destroy(), while onClose also clears the shared instance so getInstance
 * builds a new window next time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;

public class ChestOpenWindow : Window
{
    /// <summary>
    /// Each draw button sets this to true just before sending its notification, and destroy() sets
    /// it back to false, so handlers that run during that notification see it as true.
    /// </summary>
    public static bool inwindow = false;
    /// <summary>
    /// Draw mode set by showWindow: 1 shows one item at a fixed spot, 3 pages fifty results in the
    /// drag list, and any other value uses the ten-cell grid animation.
    /// </summary>
    private int type;
    private UILabel lblRecord;
    private UISprite fillBlackBg;
    private UILabel lblBtnOnce;
    private UILabel lblFree;
    private GameObject moneyGroup;
    private UILabel lblOwnGold;
    private UILabel lblOwnKey;
    private UILabel lblCostOnce;
    private UILabel lblCostTenTimes;
    private UILabel lblCostFiftyTimes;
    private Button btnDrawOnce;
    private Button btnDrawTenTimes;
    private Button btnDrawFiftyTimes;
    private UISprite leftMoneyIcon;
    private UISprite rightMoneyIcon;    
    private UIEffect getObj;
    private UIEffect goldBox;
    private List<UIEffect> moveEffectList;
    private UIEffect goldBoxOpening;
    private UIEffect ringLight;

    private ToolImage image;

    /// <summary>
    /// Grid cells for at most the first ten results; showMovingEffect and setImageValue index it
    /// with 0..9.
    /// </summary>
    private List<ToolImage> imageList;
    /// <summary>
    /// One VO per entry of item_list, in the same order; type 3 reads the first fifty.
    /// </summary>
    private List<ToolVO> voList;

    private List<ProtoItem> item_list;
    private DragList dragList;
    public static ChestOpenWindow instance;
    private bool isCreated = false;
    /// <summary>
    /// Sends "sTreasurePanelInfo" now and "sOpenTreasure" 0.1 s later through freshTime, and hides
    /// the treasure window's centre effect, which destroy() turns back on.
    /// </summary>
    protected override void OnStart()
    {
        NewBieEquip.disposeAll();
        initUI();
        Invoke("freshTime", 0.1f);
        AppFacade.getInstance().SendNotification("sTreasurePanelInfo");
        if (TreasureWindow.centerFrameEffect != null)
            TreasureWindow.centerFrameEffect.gameObject.SetActive(false);
    }
    protected override void OnLaterStart()
    {
        base.OnLaterStart();
        // The close button stays hidden until setImage reveals the results, so it cannot be
        // clicked during the animation.
        this.btnClose.transform.localPosition = new Vector3(481, 230);
        this.btnClose.gameObject.SetActive(false);
    }

    void ShowNewbie()
    {
        // Acts only while a guide is running and points the guide at the close button's collider;
        // setImage calls this last, after that button is active.
        if (NewBieUtil.IsGuiding())
        {
            NewBieUtil.ShowGuiding(this.btnClose.GetComponent<BoxCollider>(), null, 1, 0.01f);
        }
    }

    private void initUI()
    {
        eo.gameObject.SetActive(false);
        // Paged list used only by type 3; its scroll object and bar stay hidden until setImage
        // turns them on.
        dragList = new DragList(this.gameObject, new Vector4(26f, -66f, 480f, 250f), DragList.Vertical);
        dragList.isHorizontalPage = true;
        dragList.setCell<ChestListItem>(190, 470, 1, 1, 25f, -63);
        dragList.setLocation(1, -49);
        dragList.showPageDot(new Vector3(-64, -215, 0), 30);
        dragList.depth = PopupUtil.getNewDepth();
        dragList.setBarVisible(false);
        dragList.myDragScrollList.SetActive(false);
        lblRecord = UICreate.createLabel(content, "", 28, -90, 100, 30, 20);
        lblRecord.name = "lblRecord";
        lblRecord.fontSize = 24;
        lblRecord.effectStyle = UILabel.Effect.None;
        lblRecord.pivot = UIWidget.Pivot.Left;

        moneyGroup = UICreate.createGameObject(content, 70f, 0f, 0f);
        moneyGroup.name = "moneyGroup";
        moneyGroup.SetActive(false);
        lblOwnGold = UICreate.createLabel(moneyGroup, "", 0, 0, 100, 30, 20);
        lblOwnGold.pivot = UIWidget.Pivot.Right;
        lblOwnGold.transform.localPosition = new Vector3(416f, -198f);
        lblOwnGold.fontSize = 20;
        lblOwnGold.effectStyle = UILabel.Effect.None;

        lblOwnKey = UICreate.createLabel(moneyGroup, "", 0, 0, 100, 30, 20);
        lblOwnKey.pivot = UIWidget.Pivot.Right;
        lblOwnKey.transform.localPosition = new Vector3(416f, -226f);
        lblOwnKey.fontSize = 20;
        lblOwnKey.effectStyle = UILabel.Effect.None;

        // Both balance labels are filled once here, from the pack count of item "204000004" and
        // the player's gold; nothing in this class updates them later.
        lblOwnKey.text = PackListUtil.getInstance().getDragInfoVO("204000004").counts.ToString();
        lblOwnGold.text = PlayerData.getInstance().data.moneyData.gold.ToString();
        UISprite moneyIcon = UICreate.createMoneyIcon(moneyGroup, 3, 293f, -196f);
        moneyIcon.depth = 2;
        moneyIcon.name = "moneyIcon";
        moneyBg1 = UICreate.createUIAtlasSimpleBg(moneyGroup, UrlManager.ModuleAtlasPath("treasure", "bb1", "uiatlas"), 348, -196, 146, 26);
        moneyBg2 = UICreate.createUIAtlasSimpleBg(moneyGroup, UrlManager.ModuleAtlasPath("treasure", "bb1", "uiatlas"), 348, -226, 146, 26);
        key = UICreate.createUIAtlasSimpleBg(moneyGroup, UrlManager.ModuleAtlasPath("treasure", "mini_key", "uiatlas"), 289, -226, 1, 1);
        key.depth = 1;
        // A 2000x1000 black sprite at half alpha and depth -1 dims everything behind the window.
        fillBlackBg = UICreate.createUISprite(imageContain, "black_bg", 0, 0);
        fillBlackBg.SetDimensions(2000, 1000);
        fillBlackBg.alpha = 0.5f;
        fillBlackBg.depth = -1;

        btnDrawOnce = UICreate.createButton(content, "", -188, -206, 125, 60, 24);
        btnDrawOnce.gameObject.AddComponent<ButtonAvailableUtil>();
        btnDrawOnce.name = "btnDrawOnce";
        btnDrawOnce.setSize(152, 58);
        btnDrawOnce.setDepth(1);
        btnDrawOnce.styleName = "Button_yellow";
        btnDrawOnce.onClick = delegate(GameObject go)
        {
            inwindow = true;
            // A pending free draw takes priority, and its flag is cleared before "sFreeDraw" is
            // sent so that it is used only once.
            if (TreasureWindow.freeDraw)
            {
                TreasureWindow.freeDraw = false;
                AppFacade.getInstance().SendNotification("sFreeDraw");
            }
            else
                AppFacade.getInstance().SendNotification("sDrawOnce");
            // Every draw button closes this window right after sending its request.
            destroy();
        };
        btnDrawOnce.gameObject.SetActive(false);
        lblBtnOnce = UICreate.createLabel(btnDrawOnce.gameObject, LanUtil.getValue(110414), -64, 0, 100, 30, 20);
        lblBtnOnce.effectStyle = UILabel.Effect.None;
        lblBtnOnce.depth = 2;
        lblFree = UICreate.createLabel(btnDrawOnce.gameObject, LanUtil.getValue(101202), -26, 0, 100, 30, 20);
        lblFree.name = "lblFree";
        lblFree.effectStyle = UILabel.Effect.None;
        lblFree.depth = 4;
        lblFree.fontSize = 24;
        lblFree.gameObject.SetActive(false);
        btnDrawTenTimes = UICreate.createButton(content, "", 144, -206, 125, 60, 24);
        btnDrawTenTimes.gameObject.AddComponent<ButtonAvailableUtil>();
        btnDrawTenTimes.setSize(152, 58);
        btnDrawTenTimes.name = "btnDrawTenTimes";
        btnDrawTenTimes.setDepth(1);
        btnDrawTenTimes.styleName = "Button_yellow";
        btnDrawTenTimes.onClick = delegate(GameObject go)
        {
            inwindow = true;
            AppFacade.getInstance().SendNotification("sDrawTenTimes");
            destroy();
        };
        btnDrawTenTimes.gameObject.SetActive(false);
        btnDrawFiftyTimes = UICreate.createButton(content, "", 224, -206, 125, 60, 24);
        btnDrawFiftyTimes.gameObject.AddComponent<ButtonAvailableUtil>();
        btnDrawFiftyTimes.setSize(152, 58);
        btnDrawFiftyTimes.name = "btnDrawFiftyTimes";
        btnDrawFiftyTimes.setDepth(1);
        btnDrawFiftyTimes.styleName = "Button_yellow";
        btnDrawFiftyTimes.onClick = delegate(GameObject go)
        {
            inwindow = true;
            AppFacade.getInstance().SendNotification("sDrawFiftyTimes");
            destroy();
        };
        btnDrawFiftyTimes.gameObject.SetActive(false);
        UILabel label = UICreate.createLabel(btnDrawTenTimes.gameObject, LanUtil.getValue(110415), -64, 0, 100, 30, 20);
        label.effectStyle = UILabel.Effect.None;
        label.depth = 2;
        label = UICreate.createLabel(btnDrawFiftyTimes.gameObject, LanUtil.getValue(110416), -64, 0, 100, 30, 20);
        label.effectStyle = UILabel.Effect.None;
        label.depth = 2;

        lblCostOnce = UICreate.createLabel(btnDrawOnce.gameObject, "", 0, 0, 100, 30, 20);
        lblCostOnce.depth = 2;
        lblCostOnce.name = "lblMoneyOnce";
        lblCostOnce.effectStyle = UILabel.Effect.None;
        lblCostOnce.pivot = UIWidget.Pivot.Right;
        lblCostOnce.transform.localPosition = new Vector3(33f, 0f);
        // Each cost is element 0 of a cost array on TreasureWindow.msg, so that message must be
        // set and each array must be non-empty before OnStart.
        lblCostOnce.text = TreasureWindow.msg.cost_one[0].ToString();

        lblCostTenTimes = UICreate.createLabel(btnDrawTenTimes.gameObject, "", 0, 0, 100, 30, 20);
        lblCostTenTimes.depth = 2;
        lblCostTenTimes.name = "lblMoneyTentimes";
        lblCostTenTimes.effectStyle = UILabel.Effect.None;
        lblCostTenTimes.text = TreasureWindow.msg.cost_ten[0].ToString();
        lblCostTenTimes.pivot = UIWidget.Pivot.Right;
        lblCostTenTimes.transform.localPosition = new Vector3(33f, 0f);

        lblCostFiftyTimes = UICreate.createLabel(btnDrawFiftyTimes.gameObject, "", 0, 0, 100, 30, 20);
        lblCostFiftyTimes.depth = 2;
        lblCostFiftyTimes.name = "lblMoneyFiftytimes";
        lblCostFiftyTimes.effectStyle = UILabel.Effect.None;
        lblCostFiftyTimes.text = TreasureWindow.msg.cost_fifty[0].ToString();
        lblCostFiftyTimes.pivot = UIWidget.Pivot.Right;
        lblCostFiftyTimes.transform.localPosition = new Vector3(33f, 0f);

        leftMoneyIcon = UICreate.createMoneyIcon(btnDrawOnce.gameObject, 3, 53f, 3f);
        leftMoneyIcon.depth = 2;
        leftMoneyIcon.SetDimensions(28, 22);
        leftMoneyIcon.name = "leftMoneyIcon";

        rightMoneyIcon = UICreate.createMoneyIcon(btnDrawTenTimes.gameObject, 3, 53f, 3f);
        rightMoneyIcon.depth = 2;
        rightMoneyIcon.SetDimensions(28, 22);
        rightMoneyIcon.name = "rightMoneyIcon";

        // The field is reused here, so rightMoneyIcon ends up referring to the fifty-times icon,
        // and the ten-times icon remains only in the hierarchy.
        rightMoneyIcon = UICreate.createMoneyIcon(btnDrawFiftyTimes.gameObject, 3, 53f, 3f);
        rightMoneyIcon.depth = 2;
        rightMoneyIcon.SetDimensions(28, 22);
        rightMoneyIcon.name = "rightMoneyIcon2";

        // setImage builds imageList and voList before its first yield, so both exist when
        // showMovingEffect starts 1.1 s later.
        StartCoroutine(openChest());
        StartCoroutine(setImage());
        this.isCreated = true;
    }

    public void freshTime()
    {
        AppFacade.getInstance().SendNotification("sOpenTreasure");
    }
    /// <summary>
    /// item_list and type must be set before OnStart, because initUI starts setImage, which reads
    /// them at once.
    /// </summary>
    public void showWindow(List<ProtoItem> item_list, int type)
    {
        this.item_list = item_list;
        this.type = type;
        show();
    }
    /// <summary>
    /// Timeline from the start: the opening effect appears at 0.7 s, the flying effects begin at
    /// 1.1 s, and the gold box and ring light appear at 1.5 s.
    /// </summary>
    private IEnumerator openChest()
    {
        yield return new WaitForSeconds(0.7f);
        goldBoxOpening = UICreate.createEffect(content, UrlManager.ModelPath("GUI_baoXiangOpening", "effects/treasureEffect"), 38f, 185f, -1F);
        yield return new WaitForSeconds(0.4f);
        StartCoroutine(showMovingEffect());
        yield return new WaitForSeconds(0.4f);
        goldBox = UICreate.createEffect(content, UrlManager.ModelPath("GUI_GoldBox", "effects/treasureEffect"), 38f, 207f, 0.0f);
        ringLight = UICreate.createEffect(content, UrlManager.ModelPath("GUI_RingLight", "effects/treasureEffect"), 38f, 207f, -3f);
    }
    private IEnumerator showMovingEffect()
    {
        moveEffectList = new List<UIEffect>();
        // Type 1 sends one effect along a three-point local path ending at (28,-7), where setImage
        // places the single cell; with value 2 the path is (40,260), (34,320), (28,-7).
        if (type == 1)
        {
            int value = Random.Range(0, 5);
            List<Vector3> point = new List<Vector3>();
            point.Add(new Vector3((value % 5) * 20, (240 + (value % 5) * 10), -4));
            point.Add(new Vector3((14 + (value % 5) * 10), 320f, -4));
            point.Add(new Vector3(28f, -7f, -4));
            UIEffect moveingEffect = UICreate.createEffect(content, UrlManager.ModelPath("GUI_GoldBoxMoving", "effects/treasureEffect"), 38f, 207f, -4f);
            moveingEffect.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.1f);
            moveingEffect.gameObject.SetActive(true);
            iTween.MoveTo(moveingEffect.gameObject, iTween.Hash("path", point.ToArray(), "time", 0.8f, "islocal", true, "easeType", iTween.EaseType.easeInSine, "movetopath", false));
            moveEffectList.Add(moveingEffect);
            // Each effect is destroyed 1.7 s after it is created, which is 0.9 s after its 0.8 s
            // tween ends.
            Destroy(moveingEffect.gameObject, 1.7f);
        }
        else
        {
            int num1 = 0;
            List<int> num = new List<int>();            
            // Picks slots 1..10 without repeats. Find returns 0 when nothing matches, and tmp is
            // never 0, so a nonzero result means the slot was already used and the loop draws
            // again without yielding.
            while (true)
            {
                int tmp = Random.Range(1, 11);
                int finded = num.Find(delegate(int t) { return t == tmp; });
                if (finded != 0)
                    continue;
                num.Add(tmp);                
                UIEffect moveingEffect = UICreate.createEffect(content, UrlManager.ModelPath("GUI_GoldBoxMoving", "effects/treasureEffect"), 38f, 207f, -4f);
                List<Vector3> point = new List<Vector3>();
                // The path for slot tmp ends on grid cell tmp-1 as setImage places it; tmp 7 gives
                // (20,250), (-23,320), (-67,-110), which is the cell for index 6.
                point.Add(new Vector3(((tmp - 1) % 5) * 20, 320 - 10 * tmp, -4));
                point.Add(new Vector3((((tmp - 1) % 5) * 115 - 162) / 2, 320, -4));
                point.Add(new Vector3(-162 + ((tmp - 1) % 5) * 95, -15 - ((tmp - 1) / 5) * 95, -4));
                moveingEffect.gameObject.SetActive(false);
                yield return new WaitForSeconds(0.1f);
                moveingEffect.gameObject.SetActive(true);
                iTween.MoveTo(moveingEffect.gameObject, iTween.Hash("path", point.ToArray(), "time", 0.8f, "islocal", true, "easeType", iTween.EaseType.easeInSine, "movetopath", false));
                moveEffectList.Add(moveingEffect);
                // setImageValue waits 0.8 s, the same as the tween time, so the item appears when
                // its effect arrives.
                StartCoroutine(setImageValue(tmp-1));
                Destroy(moveingEffect.gameObject, 1.7f);
                // Stops once all ten slots have been used.
                if (num.Count > 9)
                    break;
                // A roll of 0.7 or more gives a 0.03 s gap and raises num1; once num1 exceeds 2,
                // every later gap is also 0.03 s instead of 0.3 s.
                float random=Random.Range(0f, 1f);
                if (random >= 0.7f)
                    num1++;
                yield return num1 > 2 || random >= 0.7f ? new WaitForSeconds(0.03f) : new WaitForSeconds(0.3f);
                
            }

        }

    }
    private IEnumerator setImage()
    {
        voList = new List<ToolVO>();
        imageList = new List<ToolImage>();
        // Every result gets a VO, but only the first ten get a cell.
        for (int i = 0; i < item_list.Count; i++)
        {
            ToolVO item = MoreUtil.getVoById(item_list[i].id.ToString());
            item.bind = item_list[i].bind;
            if (item as EquipVO != null)
            {
                setSuperInfo(item as EquipVO, item_list[i].equipment);
            }
            voList.Add(item);
            if (i < 10)
            {
                GameObject itemGO = new GameObject("item" + i.ToString("D2"));
                itemGO.transform.parent = content.transform;
                ToolImage newImage = itemGO.AddComponent<ToolImage>();
                newImage.cellType = CellType.PACK;
                newImage.showItemCount = false;
                newImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
                // Five columns 95 apart, starting at (-162,-15): index 4 lands at (218,-15), and
                // index 5 starts the second row at (-162,-110).
                newImage.setLocation(-162 + (i % 5) * 95, -15 - (i / 5) * 95, 0);
                newImage.setDepth(3);
                imageList.Add(newImage);
            }
		}
        if (type == 1)
            imageList[0].setLocation(28f, -7f, 0);
        // Type 3 splits voList into five pages of ten for the drag list, so it needs at least
        // fifty results.
        if (type == 3)
        {
            List<object> tmpList = new List<object>();
            for (int i = 0; i < 5; i++)
            {
                List<ToolVO> subList = new List<ToolVO>();
                for (int j = i * 10; j < i * 10 + 10; j++)
                    subList.Add(voList[j]);
                tmpList.Add(subList);
                
            }
            dragList.setListData(tmpList);
        }


            // Counted from the start, the record label is set at 1.5 s; type 1 shows its item and
            // the buttons at 1.7 s, and other types show the buttons at 2.9 s.
            yield return new WaitForSeconds(1.5f);
        if (type == 1)
        {
            int color = int.Parse(JsonUtil.getString(PackConfig.getConfig(), voList[0].id + ".color"));
            string name = JsonUtil.getString(PackConfig.getConfig(), voList[0].id + ".name");
            // The item's color from the pack config picks a QuasInt entry that, together with "]",
            // opens an NGUI color tag; "[-]" closes it after the name.
            lblRecord.text = LanUtil.getValue(110417) + ToolUtil.QuasInt[color] + "]" + name + "[-]";
        }
        yield return new WaitForSeconds(0.2f);
        if (type == 1)
        {
            imageList[0].Value = voList[0];
            btnClose.gameObject.SetActive(true);
            btnDrawOnce.gameObject.SetActive(true);
            btnDrawTenTimes.gameObject.SetActive(true);
            // Type 1 places the buttons at y -150, while the other types place them at y -215.
            btnDrawOnce.transform.localPosition = new Vector3(-188f, -150f);
            btnDrawTenTimes.transform.localPosition = new Vector3(17f, -150f);            
            btnDrawFiftyTimes.gameObject.SetActive(true);
            btnDrawFiftyTimes.transform.localPosition = new Vector3(224f, -150f);
            moneyGroup.SetActive(true);

        }
        else
        {
            yield return new WaitForSeconds(1.2f);

            btnClose.gameObject.SetActive(true);
            btnDrawOnce.gameObject.SetActive(true);
            btnDrawTenTimes.gameObject.SetActive(true);
            btnDrawOnce.transform.localPosition = new Vector3(-188f, -215f);
            btnDrawTenTimes.transform.localPosition = new Vector3(17f, -215f);

            btnDrawFiftyTimes.gameObject.SetActive(true);
            btnDrawFiftyTimes.transform.localPosition = new Vector3(224f, -215f);
            moneyGroup.SetActive(true);

            if (type == 3)
            {
                dragList.myDragScrollList.SetActive(true);
                yield return new WaitForSeconds(0.2f);
                // Once the paged list is visible, the ten grid cells are hidden, so only the drag
                // list shows the results.
                for (int i = 0; i < imageList.Count; i++)
                {
                    imageList[i].gameObject.SetActive(false);
                }
            }
        }

        ShowNewbie();
    }

    /// <summary>
    /// Replaces superInfo with one entry per polish record of the proto equipment. minPro comes
    /// from the first element of config entry "13.ex_proper_data.&lt;attr_type&gt;" when that entry
    /// is a list; otherwise it keeps its default. Empty polish data gives an empty list.
    /// </summary>
    void setSuperInfo(EquipVO equip, ProtoEquip data)
    {
        equip.superInfo = new List<EquipWashGroupVO>();
        for(int i=0;i<data.extras_attr.equip_polish_info.Count;i++)
        {
            EquipWashGroupVO vo=new EquipWashGroupVO();
            vo.attribute_type=data.extras_attr.equip_polish_info[i].attr_type;
            vo.color=data.extras_attr.equip_polish_info[i].color;
            vo.currPro=data.extras_attr.equip_polish_info[i].cur_value;
            vo.index=data.extras_attr.equip_polish_info[i].lock_index;
            List<object> t=AssemblyCSharp.JsonUtil.getMiniObject(IntensifyConfig.getConfig(),"13.ex_proper_data."+vo.attribute_type) as List<object>;
            if(t!=null)
            {
                vo.minPro=System.Convert.ToInt32(t[0]);
            }

            equip.superInfo.Add(vo);
        }
    }
    /// <summary>
    /// index comes from showMovingEffect and runs from 0 to 9, so imageList must hold ten cells.
    /// </summary>
    private IEnumerator setImageValue(int index)
    {
        yield return new WaitForSeconds(0.8f);
        imageList[index].Value = voList[index];
    }
    /// <summary>
    /// Turns the centre effect back on, clears inwindow and releases the three atlas backgrounds.
    /// Each is set to null after Clean, so a second call skips them. instance is left as it is;
    /// only onClose clears it.
    /// </summary>
    public override void destroy()
    {
        if (TreasureWindow.centerFrameEffect != null)
            TreasureWindow.centerFrameEffect.gameObject.SetActive(true);
        inwindow = false;
        if (key != null)
        {
            key.Clean();
            key = null;
        }
        if (moneyBg1 != null)
        {
            moneyBg1.Clean();
            moneyBg1 = null;
        }
        if (moneyBg2 != null)
        {
            moneyBg2.Clean();
            moneyBg2 = null;
        }
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("treasure", "uiatlas"));
        base.destroy();
        this.isCreated = false;
    }
    /// <summary>
    /// Creates a host GameObject with this component on first use; after onClose clears instance,
    /// the next call builds a new one.
    /// </summary>
    public static ChestOpenWindow getInstance()
    {
        if (instance == null)
        {
            GameObject pObj = new GameObject();
            instance = pObj.AddComponent<ChestOpenWindow>();
            pObj.name = "ChestOpenWindow";
        }
        return instance;
    }
    UIAtlasSimpleBg key;
    UIAtlasSimpleBg moneyBg1;
    UIAtlasSimpleBg moneyBg2;

    public override void onClose(GameObject gameobject)
    {
        // A pending guide callback runs once and is then cleared.
        if (NewBieUtil.IsGuiding()&& NewBieUtil.callBack != null)
        {
            NewBieUtil.callBack();
            NewBieUtil.callBack = null;
        }
        // When instance is already null, the method returns without sending the notification or
        // calling destroy() again.
        if (instance == null)
            return;
        AppFacade.getInstance().SendNotification("sOpenTreasure");
        // instance is cleared before destroy() runs, so the next getInstance call creates a fresh
        // window.
        instance = null;
        destroy();
    }
}
