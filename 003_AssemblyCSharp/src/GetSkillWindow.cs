/*
 * Runs the pet skill-book copying window. It shows the bag count of one material item against the
 * 1 or 10 a copy needs, sends a single or batch copy request, lays out the returned books as one
 * item or a 2×5 grid, and lets the player pick one of them. A click goes through ClickSingle or
 * ClickMany, then an overwrite confirmation when an unchosen book of color 4 or higher is on show,
 * then a judge step that either sends at once or first asks to spend currency, and finally
 * SendToServer. Server replies come back through SetData and SetLuckData. A pick comes back from
 * GetSkillWindowItem through the static instance into SetDisableBtn.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
using Proto;

public class GetSkillWindow : Window
{


    /// <summary>
    /// Window width and height, passed to setSize. The content root is placed at half the width so
    /// its children can be laid out around a centre x of 0.
    /// </summary>
    private int w = 552;private int h = 514;
    private GameObject myContent;
    private GameObject moneyGroup;
    private GameObject starObj;
    private GameObject manyGroup;
    private GameObject singleGroup;

    private ProgressBar luckProgress;
    private UISprite spriteName;
    private UISprite spriteBg1;
    private UISprite spriteBg2;
    private UISprite spriteMoneyIcon;
    private Button btnCopy;
    private Button btnManyCopy;
    private UILabel lblCopy;
    private UILabel lblManyCopy;
    public UILabel lblMoneyText;
    private UILabel lblContent;
    private UILabel lblTips;
    private UIAtlasSimpleBg spriteCopy;
    private UIAtlasSimpleBg spriteManyCopy;

    private CustomInlayButton btnMany;
    private CustomInlayButton btnSingle;

    /// <summary>
    /// Currency cost per missing page, used in the purchase prompts. For example, 3 pages in the
    /// bag and a batch of 10 gives a prompt of 10 × 7 = 70.
    /// </summary>
    private int singlePrice = 10;
    /// <summary>
    /// Id of the material item whose bag count decides whether a copy can go ahead without buying.
    /// InitUI and SetData look up the same item by a string literal rather than through this field.
    /// </summary>
    private int needID = 200001019;
    public static GetSkillWindow instance;

    /// <summary>
    /// Copied into each item's VO so that newly shown books load their effect only after this
    /// window has sent a copy request. OnStart sets it to false, and SendToServer sets it to true.
    /// </summary>
    private bool isEffect=true;

    private List<GetSkillWindowItem> itemList;
    /// <summary>
    /// Set to false by SendToServer so that further copy clicks are ignored. Nothing in this class
    /// sets it back to true, so it is public to let other code re-enable it.
    /// </summary>
    public bool canSend=true;
    /// <summary>
    /// Set to true once a book has been picked, after which HasUnchosenRareBook reports false and
    /// no overwrite warning is shown.
    /// </summary>
    public bool isChoose=false;
    /// <summary>
    /// Lucky value read by SetDisableBtn to decide whether a pick needs confirming. It is public
    /// and is not assigned in this class.
    /// </summary>
    public int luckNum = 0;
    private List<UISlicedSprite> starList;
    /// <summary>
    /// Hex colour codes indexed by a book's color value and wrapped in NGUI [rrggbb]…[-] tags in
    /// the pick confirmation. A color outside 0–6 would fall outside the array.
    /// </summary>
    private string[] QuasInt = new string[] {
        "000000","ffffff", "169a25", "0066ff",
        "cc00ff", "ff7e00","FF0000"
    };
    private CheckBox autoBuyLab;
    /// <summary>
    /// Stores itself in the static instance so that items and other panels can reach the open
    /// window. destroy sets it back to null.
    /// </summary>
    public GetSkillWindow()
    {
        instance = this;
    }

    protected override void OnStart()
    {
        base.OnStart();
        setSize(w, h);
        setBGStyle("defaultBaseboard7");
        myContent = UICreate.createGameObject(gameObject, 0, 0, 0);
        myContent.transform.localPosition = new Vector3(w / 2, -242);
        myContent.name = "myContent";

        itemList = new List<GetSkillWindowItem>();
        // Turns off PetSkillPanel's effect while this window is open, and destroy turns it back
        // on. Clearing isEffect afterwards means books shown before any request here load no
        // effect.
        if (PetSkillPanel.instance != null)
            PetSkillPanel.instance.SetEffect(false);
        isEffect = false;
        InitUI();
    }

    private void InitUI()
    {
        starList = new List<UISlicedSprite>();
        autoBuyLab = UICreate.createCheckBox(myContent, "checkbox", 0, 0);
        autoBuyLab.setText("材料不足时使用元宝");
        autoBuyLab.transform.localPosition = new Vector3(-110, -246, 0);
        // The checkbox only shows or hides the money readout. The judge methods read its Selected
        // state separately to skip the purchase prompt.
        autoBuyLab.onStateChange = onBoxChange;
        autoBuyLab.name = "autoBuyLab";
        autoBuyLab.setLabelEffect(UILabel.Effect.None);
        
        lblCopy = UICreate.createLabel(myContent, "label", 0, 0, 100, 30);
        lblCopy.name = "lblCopy";
        lblCopy.transform.localPosition = new Vector3(96, -217);
        lblCopy.effectStyle = UILabel.Effect.None;
        lblCopy.color = Color.black;
        lblManyCopy = UICreate.createLabel(myContent, "label", 0, 0, 100, 30);
        lblManyCopy.name = "lblManyCopy";
        lblManyCopy.transform.localPosition = new Vector3(-103, -217);
        lblManyCopy.effectStyle = UILabel.Effect.None;
        lblManyCopy.color = Color.black;
        spriteCopy = UICreate.createUIAtlasSimpleBg(myContent, UrlManager.ModuleAtlasPath("pet", "petSkillBook", "uiatlas"), -129, -217, 34, 30, 0);
        spriteCopy.gameObject.name = "spriteCopy";
        spriteManyCopy = UICreate.createUIAtlasSimpleBg(myContent, UrlManager.ModuleAtlasPath("pet", "petSkillBook", "uiatlas"), 71, -217, 34, 30, 0);
        spriteManyCopy.gameObject.name = "spriteManyCopy";
        
        lblContent = UICreate.createLabel(myContent, "label", 0, 0, 100, 30);
        lblContent.pivot = UIWidget.Pivot.Center;
        lblContent.text = "请选择抄写方式";
        lblContent.transform.localPosition = Vector3.zero;
        lblContent.depth=5;
        starObj = UICreate.createGameObject(myContent, 13, -129, 0);
        // Builds 9 stars in a row 50 units apart, starting at x = -225. SetStar assumes exactly
        // these 9 entries.
        for (int i = 0; i < 9; i++)
        {
            UISlicedSprite item = NGUITools.AddWidget<UISlicedSprite>(starObj);
            item.depth = 1;
            item.pivot = UIWidget.Pivot.TopLeft;
            item.name = "Tempfeather" + i;
            item.atlas = MyUISettings.atlas;
            item.spriteName = "petSoulStar0";
            item.transform.localScale = new Vector3(28, 28, -0.01f);
            item.transform.localPosition = new Vector3(-225 + 50 * i, 0, -0.01f); ;
            starList.Add(item);
        }
        btnMany = UICreate.createCustomInlayButton(myContent, "batchAdd", "batchAdd", "click_Mask", "", -100, -180, new UIEventListener.VoidDelegate(ClickMany), "mall", false);
        btnMany.setText("批量抄写", true);
        btnMany.setSize(90, 35);
        btnMany.setTextlabelPosition(Vector3.zero);
        btnMany.setTextlabelColor(Color.white);
        btnMany.setDepth(3);
        btnSingle = UICreate.createCustomInlayButton(myContent, "batchAdd", "batchAdd", "click_Mask", "", 100, -180, new UIEventListener.VoidDelegate(ClickSingle), "mall", false);
        btnSingle.setText("抄写", true);
        btnSingle.setSize(90, 35);
        btnSingle.setTextlabelPosition(Vector3.zero);
        btnSingle.setTextlabelColor(Color.white);
        btnSingle.setDepth(3);

        spriteBg2 = UICreate.createUISprite(myContent, "defaultBaseboard6", 0, 30, null, null, 0);
        spriteBg2.SetDimensions(500, 294);
        spriteBg2.depth = 2;
        spriteBg1 = UICreate.createUISprite(myContent, "defaultBaseboard2", 0, 50, null, null, 0);
        spriteBg1.SetDimensions(522, 354);
        spriteBg1.depth = 1;
        spriteName = UICreate.createUISprite(myContent, "titleBg2", 0, 200, null, null, 0);
        spriteName.SetDimensions(285, 38);
        spriteName.name = "labelProBg1";
        spriteName.depth = 3;
        lblTips = UICreate.createColorLabel(myContent, "获得技能书", 0, 0, 100, 30);
        lblTips.pivot = UIWidget.Pivot.Center;
        lblTips.transform.localPosition=new Vector3(0, 198, 0);
        lblTips.depth=4;
        moneyGroup = UICreate.createGameObject(gameObject, 435, -489, 0);
        spriteMoneyIcon = UICreate.createUISprite(moneyGroup, "money_3", -48, 0, null, null, 0);
        lblMoneyText = UICreate.createLabel(moneyGroup, "", 0, 0, 100, 30);
        lblMoneyText.name = "bindGoldText";
        lblMoneyText.pivot = UIWidget.Pivot.Left;
        lblMoneyText.transform.localPosition = new Vector3(-24, -2, 0);
        lblMoneyText.effectStyle = UILabel.Effect.None;
        lblMoneyText.color = Color.black;
        lblMoneyText.text = PlayerData.getInstance().data.moneyData.gold.ToString();
        moneyGroup.gameObject.SetActive(false);

        // Both labels show "needed/owned" from the same bag count, for example "1/4" and "10/4".
        var num = PackListUtil.getInstance().getVoInBag("200001019").counts;
        lblCopy.text = string.Format("1/{0}", num);
        lblManyCopy.text = string.Format("10/{0}", num);
        // Asks for the current lucky value. The reply is expected to arrive through SetLuckData to
        // light the stars.
        AppFacade.getInstance().SendNotification("sGetLuck");

        if (NewBieUtil.IsGuiding("PetSkillPanel"))
        {
            newBieStep = 0;
            checkNewBie();
        }
    }
    public void SetLuckData(Proto51400513 vo)
    {
        SetStar(GetStarNum(vo.lucky));
    }
    public void SetData(Proto51400510 vo)
    {
        // A reply with exactly one book id builds the single layout, and any other count builds
        // the 10-slot grid. The list must have no more entries than the items just built, because
        // itemList[i] is indexed directly.
        if (vo.skill_book_id.Count == 1)
            GetSingle();
        else
            GetMany();

        var num = PackListUtil.getInstance().getVoInBag("200001019").counts;
        lblCopy.text = string.Format("1/{0}",num);
        lblManyCopy.text = string.Format("10/{0}", num);
       
        List<int> skillList=vo.skill_book_id;
        for(int i=0;i<skillList.Count;i++)
        {
            GetSkillWindowVO _vo = new GetSkillWindowVO();
            _vo.id=skillList[i].ToString();
            _vo.index=i;
            _vo.isEffect=isEffect;
            itemList[i].SetData(_vo);
        }

        SetStar(GetStarNum(vo.lucky));
    }
    /// <summary>
    /// Lights the first num stars and dims the rest, so num must be between 0 and 9. For example,
    /// num = 3 lights stars 0–2 and dims stars 3–8.
    /// </summary>
    public void SetStar(int num)
    {
        for (int i = 0; i < num; i++)
        {
            var item = starList[i];
            item.spriteName = "petSoulStar5";
        }
        for (int i = num; i < 9; i++)
        {
            var item = starList[i];
            item.spriteName = "petSoulStar0";
        }
    }
    /// <summary>
    /// Scans the ascending thresholds in the pet config's "star.each" and returns the index of the
    /// first one that is strictly greater than lucky, or 9 if lucky reaches them all. With
    /// thresholds 10, 20, 30…, a lucky of 15 gives 1 and a lucky of 20 gives 2.
    /// </summary>
    public int GetStarNum(int lucky)
    {
        Dictionary<string, object> json = ConfigManager.getInstance().getMiniJson("pet") as Dictionary<string, object>;
        List<object> starNumGenre = JsonUtil.getMiniObject(json, "star.each") as List<object>;
        for (int i = 0; i < starNumGenre.Count; i++)
        {
            if (lucky <System.Convert.ToInt32(starNumGenre[i].ToString()))
            {
                return i;
            }
        }
        return 9;
    }

    /// <summary>
    /// Walks the newbie guide from step 0 to step 3: the single-copy button, the first item's
    /// choose button, the close button, and then PetSkillPanel. Each guide calls this method back
    /// to advance. Step 1 polls every 0.3 s until the items exist. Invoke finds the method by name,
    /// so renaming it breaks the polling.
    /// </summary>
    void checkNewBie()
    {
        if (newBieStep == 0)
        {
            NewBieUtil.ShowGuiding(btnSingle, checkNewBie, 1, 0.01f);
            newBieStep++;
        }
        else if (newBieStep == 1)
        {
            if (itemList.Count == 0)
            {
                Invoke("checkNewBie", 0.3f);
            }
            else
            {
                itemList[0].showGuide();
                newBieStep++;
            }
        }
        else if (newBieStep == 2)
        {
            NewBieUtil.ShowGuiding(btnClose.gameObject.GetComponent<BoxCollider>(), checkNewBie, 1, 0.01f);
            newBieStep++;
        }
        else if (newBieStep == 3)
        {
            PetSkillPanel.instance.showGuide();
            newBieStep++;
        }
    }
    private void ClickMany(GameObject go)
    {
        if (!canSend) return;
        var num = PackListUtil.getInstance().getVoInBag(needID.ToString()).counts;
        // An overwrite warning is shown only while an unchosen book of color 4 or higher is on
        // show. Otherwise the batch request goes straight to the judge step.
        if (!HasUnchosenRareBook())
        {
            ManyNoDelay();
        }
        else
        {
            MyAlert.getInstance().showWindow("抄写出稀有的技能书\n确定要覆盖？", ManyNeedDelay, "", null, 0, false, 24, 400, 250);
        }
    }
    private void ManyNeedDelay()
    {
        JudgeMany(true);
    }
    private void ManyNoDelay()
    {
        JudgeMany(false);
    }

    /// <summary>
    /// Sends at once when the count is at least 10 or auto-buy is ticked. Otherwise it asks before
    /// buying. When isDelay is true the call came from the overwrite alert, so that alert is
    /// destroyed first and the purchase prompt opens 0.5 s later through Invoke by name.
    /// </summary>
    void JudgeMany(bool isDelay)
    {
        var num = PackListUtil.getInstance().getVoInBag(needID.ToString()).counts;
        // This check reads getDragInfoVO while the prompt amount reads getVoInBag, so the two
        // counts come from different lookups.
        if (PackListUtil.getInstance().getDragInfoVO(needID.ToString()).counts < 10)
        {
            if (autoBuyLab.Selected)
                BuyMany();
            else
            {
                if (isDelay)
                {
                    MyAlert.getInstance().destroy();
                    Invoke("ManyDelay", 0.5f);
                }
                else
                {
                    ManyDelay();
                }
            }
        
        }
        else
            BuyMany();
    }

    private void ManyDelay()
    {
        var num = PackListUtil.getInstance().getVoInBag(needID.ToString()).counts;
        MyAlert.getInstance().showWindow(string.Format("是否花费{0}元宝购买{1}", singlePrice * (10 - num), "技能书页*" + (10 - num)),
            BuyMany, "", null, 0, false, 24, 400, 250);
    }
    private void BuyMany()
    {
        SendToServer(1);
    }
    
    private void ClickSingle(GameObject go)
    {
        if (!canSend) return;
        if (!HasUnchosenRareBook())
        {
            SingleNoDelay();
        }
        else
        {
            MyAlert.getInstance().showWindow("抄写出稀有的技能书\n确定要覆盖？", SingleNeedDelay, "", null, 0, false, 24, 400, 250);
        }
    }
    private void SingleNeedDelay()
    {
        JugdgeSingle(true);
    }
    private void SingleNoDelay()
    {
        JugdgeSingle(false);
    }

    void JugdgeSingle(bool isDelay)
    {
        if (PackListUtil.getInstance().getDragInfoVO(needID.ToString()).counts == 0)
        {
            if (autoBuyLab.Selected)
                BuySingle();
            else
            {
                if (isDelay)
                {
                    MyAlert.getInstance().destroy();
                    Invoke("SingleUseMoney", 0.5f);
                }
                else
                {
                    SingleUseMoney();
                }
            }
        }
        else
            BuySingle();
    }
    private void SingleUseMoney()
    {
        MyAlert.getInstance().showWindow(string.Format("是否花费{0}元宝购买{1}", singlePrice, "技能书页"), BuySingle, "", null, 0, false, 24, 400, 250);
    }
    private void BuySingle()
    {
        SendToServer(0);
    }

    /// <summary>
    /// The argument becomes the request's acton: 0 for a single copy and 1 for a batch.
    /// </summary>
    private void SendToServer(int single)
    {
            canSend=false;
            Proto11400510 _data = new Proto11400510();
            _data.acton = single;
            AppFacade.getInstance().SendNotification("sCreateSkill", _data);
            isEffect = true;
    }

    
    private void GetSingle()
    {
        lblContent.gameObject.SetActive(false);
        // Destroys the previous layout, whichever kind it was, and clears itemList so that indices
        // in SetData match only the new items.
        if (manyGroup != null) Destroy(manyGroup);
        manyGroup = UICreate.createGameObject(myContent, 0, 54, 0);
        itemList.Clear();
        int index = 0;
        for (int j = 0; j < 1; j++)
        {
            GameObject item = UICreate.createGameObject(manyGroup, 0, 0, 0);
            GetSkillWindowItem itemScript = item.AddComponent<GetSkillWindowItem>();
            itemList.Add(itemScript);
            itemScript.Init();
            item.name = "item_" + index;
            index++;
        }
    }
    private void GetMany()
    {
        lblContent.gameObject.SetActive(false);
        if (manyGroup != null) Destroy(manyGroup);
        manyGroup = UICreate.createGameObject(myContent, 0, 130, 0);
        itemList.Clear();
        int index = 0;
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                // Lays out 2 rows of 5 at x = -200 + 100·j and y = -144·i, naming them item_0 to
                // item_9 in row order.
                GameObject item = UICreate.createGameObject(manyGroup, -200 + j * 100, -i * 144, 0);
                GetSkillWindowItem itemScript = item.AddComponent<GetSkillWindowItem>();
                itemList.Add(itemScript);
                itemScript.Init();
                item.name = "item_" + index;
                index++;
            }
        }

    }

    /// <summary>
    /// Scans the items in order and stops at the first null item or first item with no toolVO, so
    /// books after that point are not checked. Returns false when the list is null or a book has
    /// already been chosen.
    /// </summary>
    public bool HasUnchosenRareBook()
    {
        bool tempB=false;
        if (itemList == null) return false;
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i] == null || itemList[i].toolVO == null)
            {
                break;
            }
            if (itemList[i].toolVO.color >= 4) tempB = true;
        }
        if (isChoose) return false;
        return tempB;
    }
    private void onBoxChange(bool isCheck)
    {
       moneyGroup.SetActive(isCheck);

    }
    public void RefreshMoney()
    {
        lblMoneyText.text = PlayerData.getInstance().data.moneyData.gold.ToString();
    }

    /// <summary>
    /// Advances the newbie guide, which does nothing unless a guide step is pending. It asks for
    /// confirmation only when the luck gives 5 or more stars and the picked book's color is below
    /// 4. Otherwise it marks the pick and notifies the server immediately.
    /// </summary>
    public void SetDisableBtn(int index,string id)
    {
        checkNewBie();
        if (GetStarNum(luckNum) >= 5 && MoreUtil.getVoById(id).color<4)
        {
            MyAlert.getInstance().showWindow(string.Format("[000000]确定选择{0}技能书吗？[-]", "[" + QuasInt[MoreUtil.getVoById(id).color] + "]" + MoreUtil.getVoById(id).name + "[-]")
            , () =>
            {
                SetBtn(index);
                SendChooseToServer(index);
            }, "", null, 0, true, 24, 400, 250);
        }
        else
        {
            SetBtn(index);
            SendChooseToServer(index);
        }
    }
    /// <summary>
    /// Marks the picked item as chosen and disables every other item's button. Setting isChoose
    /// also suppresses later overwrite warnings.
    /// </summary>
    public void SetBtn(int index)
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            if (i == index)
                itemList[i].SetChoose();
            else
                itemList[i].SetBtnDisable();
        }
        isChoose = true;
    }


    /// <summary>
    /// Guide step counter: -1 means no guide is running, and InitUI sets it to 0 only while the
    /// PetSkillPanel guide is active.
    /// </summary>
    int newBieStep = -1;
    public void SendChooseToServer(int index)
    {
        Proto11400511 proto11400511 = new Proto11400511();
        proto11400511.skill_index = index;
        AppFacade.getInstance().SendNotification("sChoosePetSkill", proto11400511);
    }

    /// <summary>
    /// Clears the static instance first, and refreshes PetSkillPanel's data before base teardown.
    /// Its effect is re-enabled only after base.destroy.
    /// </summary>
    public override void destroy()
    {
        instance = null;
        if (PetSkillPanel.instance != null)
            PetSkillPanel.instance.setData();
        base.destroy();
        if (PetSkillPanel.instance != null)
            PetSkillPanel.instance.SetEffect(true);
    }
}
