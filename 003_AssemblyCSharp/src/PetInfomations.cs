/*
 * Builds and runs a pet detail tab. Start creates two child containers, one for buttons, labels,
 * stars and the name input and one for background art, then lays out every widget and fills it
 * from a PetDetailInfoVO through setData. Player actions leave as AppFacade notifications
 * ("sGetPetInfo", "sChangePetName", "sFreePetLife", "sFightOrSitePet"), and enableNameBtn
 * re-enables renaming from outside. The pet's 3D model is loaded asynchronously by a model ID read
 * from the pet config; its callback places the model and then loads the attachment effects listed
 * under the config's petPoint entry. init may run before Start has built anything, so isWaiting
 * and a stored thispetinfo let createUI replay the pending request or display afterwards, and
 * dispose releases widgets, the model and the resources tracked in the static skillList.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;

/// <summary>
/// Implements ITabbed through getTitle, getEnglishTitle and isCreated; the constructor publishes
/// the newest instance in the static instance field, and dispose clears it.
/// </summary>
public class PetInfomations : MonoBehaviour, ITabbed {

	// Use this for initialization
	void Start () {
        gameObject.name = "PetInfomations";
        transform.localScale = Vector3.one;
        // content holds the interactive widgets and is shifted up 10.6 units; imgConteng holds the
        // backgrounds and column headers at z 0.1, kept apart from content.
        content = UICreate.createGameObject(gameObject, 0, 0, 0);
        content.transform.localPosition = new Vector3(0, 10.6f, 0);
        // skillList is static, so each new instance replaces the list; it must exist before
        // setData adds to it and before dispose reads it.
        skillList = new List<int>(); 
        imgConteng = UICreate.createGameObject(gameObject, 0, 0, 0);
        imgConteng.transform.localPosition = new Vector3(0, 0, 0.1f);
        // petData is the config that setData reads modelID from; setData reloads it if it is still
        // null.
        growUpData = MountEvolutionConfig.getGrowUpConfig();
        petSoulData = MountEvolutionConfig.getSoulConfig();
        petData = MountEvolutionConfig.getPetConfig();
        
        // createUI may call setData itself when data arrived before Start, so the configs are read
        // first.
        createUI();
        // The guide targets restOrfightBtn, which exists only after createUI has run, so this
        // check has to follow it.
        if (NewBieUtil.IsGuiding("cutePet"))
        {
            NewBieUtil.ShowGuiding(restOrfightBtn, NewBieUtil.GuideCloseWindow, 1);
        }
    }
    /// <summary>
    /// Builds every widget at fixed local coordinates, with y growing more negative downward, then
    /// replays any request or data that arrived from init or setData before the widgets existed.
    /// </summary>
    void createUI()
    {
        #region 按钮
        changeNameBtn = UICreate.createCustomInlayButton(content,
            "Button_defaultImage",
            "Button_defaultImage",
            "Button_pressedImage",
            "Button_defaultImage",
            645, -40,
            onChangeNameHandler, "iconantlas1", true);//更名
        changeNameBtn.setText(LanUtil.getValue("105453"), true);
        changeNameBtn.setSize(80,38);
        changeNameBtn.setTextlabelPosition(new Vector3(0, 0, 0));
        changeNameBtn.name = "changeNameBtn";
        changeNameBtn.setEnable(true);

        freelifeBtn = UICreate.createCustomInlayButton(content,
            "Button_defaultImage",
            "Button_defaultImage",
            "Button_pressedImage",
            "Button_defaultImage",
            70, -265,
            onFreeLifeHandler, "iconantlas1", true);//放生
        freelifeBtn.setTextlabelColor(Color.white);
        freelifeBtn.setTextlabelPosition(Vector3.zero);
        freelifeBtn.setText(LanUtil.getValue("105454"), true);
        freelifeBtn.setDepth(1);
		freelifeBtn.setSize(86,52);
        freelifeBtn.name = "freelifeBtn";

        // restOrfightBtn starts with the "105455" text and Selected true; setData later sets both
        // from the pet's actionState.
        restOrfightBtn = UICreate.createCustomInlayButton(content,
            "Button_defaultImage",
            "Button_defaultImage",
            "Button_defaultImage",
            "Button_defaultImage",
            220, -265,
            onrestOrfightHandler, "iconantlas1", true);
        restOrfightBtn.setTextlabelColor(Color.white);
        restOrfightBtn.setTextlabelPosition(Vector3.zero);
        restOrfightBtn.setText(LanUtil.getValue("105455"), true);//出战
        restOrfightBtn.setDepth(1);
		restOrfightBtn.setSize(86,52);
        restOrfightBtn.name = "restOrfightBtn";
        restOrfightBtn.Selected = true;
        #endregion

        #region 标签
        aptitudeLab = UICreate.createLabel(content, 
            LanUtil.getValue("105456"), 0, 0, 100, 30);
        aptitudeLab.transform.localPosition = new Vector3(25, -50, 0);
        aptitudeLab.name = "aptitudeLab";

        growUpLab = UICreate.createLabel(content, 
            LanUtil.getValue("105457"), 0, 0, 100, 30);
        growUpLab.transform.localPosition = new Vector3(25, -75, 0);
        growUpLab.name = "growUpLab";

        lvlLab = UICreate.createLabel(content, 
            LanUtil.getValue("105458"), 0, 0, 100, 30);
        lvlLab.transform.localPosition = new Vector3(230, -50, 0);
        lvlLab.name = "lvlLab";

        // The input is limited to 6 characters and 12 bytes, the same byte limit checkLength warns
        // about.
        nameInput = UICreate.createInput(content, 327, -20, 265, 33);
        nameInput.chatLabelPivot(UIWidget.Pivot.Top);
        nameInput.maxChars = 6;
        nameInput.maxBytes = 12;
        nameInput.setText("");
        
        skySoulText = UICreate.createLabel(content, LanUtil.getValue("105310"), 0, 0, 100, 30);
        skySoulText.name = "skySoulText";
        skySoulText.transform.localPosition = new Vector3(315, -224);

        landSoulText = UICreate.createLabel(content, LanUtil.getValue("105310"), 0, 0, 100, 30);
        landSoulText.transform.localPosition = new Vector3(315, -246);
        landSoulText.name = "landSoulText";

        lifeSoulText = UICreate.createLabel(content, LanUtil.getValue("105310"), 0, 0, 100, 30);
        lifeSoulText.transform.localPosition = new Vector3(315, -270);
        lifeSoulText.name = "lifeSoulText";

        skySoulText.gameObject.SetActive(false);
        landSoulText.gameObject.SetActive(false);
        lifeSoulText.gameObject.SetActive(false);
        #endregion

        //属性标题
        var labelProBg = UICreate.createUISprite(content, "titleBg2", 345, -(325), null);
        labelProBg.SetDimensions(314, 33);
        labelProBg.name = "labelProBg";
        labelPro = UICreate.createColorLabel(content, LanUtil.getValue("105459"), 15, -(345), 100, 30);
        labelPro.spacingY = 5;
        labelPro.SetDimensions(20, 92);
        labelPro.transform.localPosition = new Vector3(305, -327);
        labelPro.name = "labelPro";

        //属性条底
        for (int i = 0; i < 6; i++)
        {
            UIAtlasSimpleBg textbg = UICreate.createUIAtlasSimpleBg(imgConteng, UrlManager.ModuleAtlasPath("pet", "textbg", "uiatlas"),
                            507, -103 - 33 * i, 330, 29);
            textbg.type = UISprite.Type.Sliced;
            textbg.alpha = 0.6784314f;
            textbg.depth = 1;
            textbgs.Add(textbg);
        }
        //横线
        line1 = UICreate.createUIAtlasSimpleBg(imgConteng, UrlManager.ModuleAtlasPath("pet", "textbg", "uiatlas"),
                            507, -(82), 330, 2);
        line1.type = UISprite.Type.Sliced;
        line1.depth = 1;

        gongjiLab = UICreate.createLabel(content, "0", 0, 0, 100, 30);
        gongjiLab.transform.localPosition = new Vector3(455, -115, 0);
        gongjiLab.name = "gongjiLab";
        mingzhongLab = UICreate.createLabel(content, "0", 0, 0, 100, 30);
        mingzhongLab.transform.localPosition = new Vector3(455, -148, 0);
        mingzhongLab.name = "mingzhongLab";
        baojiLab = UICreate.createLabel(content, "0", 0, 0, 100, 30);
        baojiLab.transform.localPosition = new Vector3(455, -181, 0);
        baojiLab.name = "baojiLab";

        gongjiGrowAdd = UICreate.createLabel(content, "+0", 0, 0, 100, 30);
        gongjiGrowAdd.transform.localPosition = new Vector3(535, -115, 0);
        gongjiGrowAdd.name = "gongjiGrowAdd";
        mingzhongGrowAdd = UICreate.createLabel(content, "+0", 0, 0, 100, 30);
        mingzhongGrowAdd.transform.localPosition = new Vector3(535, -148, 0);
        mingzhongGrowAdd.name = "mingzhongGrowAdd";
        baojiGrowAdd = UICreate.createLabel(content, "+0", 0, 0, 100, 30);
        baojiGrowAdd.transform.localPosition = new Vector3(535, -181, 0);
        baojiGrowAdd.name = "baojiGrowAdd";

        gongjiSoulAdd = UICreate.createLabel(content, "+0", 0, 0, 100, 30);
        gongjiSoulAdd.transform.localPosition = new Vector3(615, -115, 0);
        gongjiSoulAdd.name = "gongjiSoulAdd";
        mingzhongSoulAdd = UICreate.createLabel(content, "+0", 0, 0, 100, 30);
        mingzhongSoulAdd.transform.localPosition = new Vector3(615, -148, 0);
        mingzhongSoulAdd.name = "mingzhongSoulAdd";
        baojiSoulAdd = UICreate.createLabel(content, "+0", 0, 0, 100, 30);
        baojiSoulAdd.transform.localPosition = new Vector3(615, -181, 0);
        baojiSoulAdd.name = "baojiSoulAdd";
        //创建灵魂展示图
        skyStarList = new List<UISprite>();
        landStarList = new List<UISprite>();
        lifeStarList = new List<UISprite>();
        // 24 star sprites split into three rows of eight: indices 0-7 go to the sky row at y -199,
        // 8-15 to the land row at -232 and 16-23 to the life row at -265; x is 29*column + 440, so
        // column 7 sits at 643.
        for (int i = 0; i < 24; i++)
        {
            UISlicedSprite tempfeather = NGUITools.AddWidget<UISlicedSprite>(content);
            tempfeather.pivot = UIWidget.Pivot.TopLeft;
            tempfeather.name = "Tempfeather" + i;
            tempfeather.atlas = MyUISettings.atlas;
            tempfeather.spriteName = "petSoulStar0";
            tempfeather.SetDimensions(28, 28);
            tempfeather.transform.localScale = Vector3.one;
            if (i < 8)
            {
                tempfeather.transform.localPosition = new Vector3(29 * i + 440, -(199), -0.01f);
                skyStarList.Add(tempfeather);
            }
            if (i >= 8 && i < 16)
            {
                tempfeather.transform.localPosition = new Vector3(29 * (i - 8) + 440, -(232), -0.01f);
                landStarList.Add(tempfeather);
            }
            if (i >= 16)
            {
                tempfeather.transform.localPosition = new Vector3(29 * (i - 16) + 440, -(265), -0.01f);
                lifeStarList.Add(tempfeather);
            }
        }

        bgs = UICreate.createUISprite(imgConteng, "defaultBaseboard1", 145f, -151, null);
        bgs.SetDimensions(284, 280);
        bgs.name = "bgs";
        bgs1 = UICreate.createUISprite(imgConteng, "petBg", 145, -184, null);
        bgs1.SetDimensions(296, 168);
        bgs1.depth = 1;
        bgs1.name = "bgs1";

        UISprite scroll = UICreate.createUISprite(imgConteng, "scroll", 315, -(170), null);
        scroll.SetDimensions(40, 247);
        scroll.name = "scroll";

        bgs2 = UICreate.createUIAtlasSimpleBg(imgConteng, UrlManager.ModuleAtlasPath("pet", "petInfoPro", "uiatlas"), 505, -170, 360, 240);
        
        bgs3 = UICreate.createUISprite(imgConteng, "defaultBaseboard6", 345, -360, null);
        bgs3.SetDimensions(680, 125);
        bgs3.name = "bgs3";
        
        // The same DragList setup is repeated in setData, so whichever of the two runs first
        // creates the list; its viewport is 525 wide, the width jumpToPage scrolls by per page.
        if (petsskilldraglist == null)
        {
            petsskilldraglist = new DragList(gameObject, new Vector4(210, 0, 525, 105), DragList.Vertical, "dragList");
            petsskilldraglist.setCell<PetSkillCell2>(100, 105, 1, 1, 83, 0);
            petsskilldraglist.setLocation(130, -375, 0);
            petsskilldraglist.setBarVisible(false);
            petsskilldraglist.depth = PopupUtil.getNewDepth();
            petsskilldraglist.autoShowAndHideEffect(50, 40);
        }
        leftfigure = UICreate.createUIAtlasSimpleBg(imgConteng, UrlManager.ModuleAtlasPath("pet", "leftFigure", "uiatlas"), 40, -360, 1, 1);
        leftfigure.name = "leftfigure";
        rightfigure = UICreate.createUIAtlasSimpleBg(imgConteng, UrlManager.ModuleAtlasPath("pet", "rightFigure", "uiatlas"), 650, -360, 1, 1);
        rightfigure.name = "rightfigure";
        // isHaveCreated marks that the widgets exist; init and resetData check it before touching
        // them.
        isHaveCreated = true;


        // isWaiting is set by init when it ran before the UI existed; the deferred info request is
        // sent now, but only when a pet is selected.
        if (isWaiting)
        {
            if (MountAndPetDataCenter.currentSelectPet != 0)
            {
                AppFacade.getInstance().SendNotification("sGetPetInfo");
            }
        }
        // thispetinfo is already set when setData ran earlier and returned before filling labels
        // because aptitudeLab was still null, so the display is replayed here.
        if (thispetinfo != null)
        {
            setData(thispetinfo);
        }

        UILabel labelPro1 = UICreate.createColorLabel(imgConteng, LanUtil.getValue("104919"), 347, (-(70)), 100, 30);
        labelPro1.spacingY = 5;
        labelPro1.SetDimensions(20, 92);
        labelPro1.transform.localPosition = new Vector3(347, -70);
        labelPro1.name = "labelPro";

        UILabel shuxing = UICreate.createLabel(imgConteng, LanUtil.getValue("110519"), 455, -(70), 100, 30);
        shuxing.name = "shuxing";

        UILabel chengzhang = UICreate.createLabel(imgConteng, LanUtil.getValue("110520"), 535, -(70), 100, 30);
        chengzhang.name = "chengzhang";

        UILabel jinghun = UICreate.createLabel(imgConteng, LanUtil.getValue("110521"), 615, -(70), 100, 30);
        jinghun.name = "jinghun";

        UILabel gongji = UICreate.createLabel(imgConteng, LanUtil.getValue("110522"), 350, -(105), 100, 30);
        gongji.name = "gongji";

        UILabel mingzhong = UICreate.createLabel(imgConteng, LanUtil.getValue("110523"), 350, -(138), 100, 30);
        mingzhong.name = "mingzhong";

        UILabel baoji = UICreate.createLabel(imgConteng, LanUtil.getValue("110524"), 350, -(171), 100, 30);
        baoji.name = "baoji";

        UILabel tianhun = UICreate.createLabel(imgConteng, LanUtil.getValue("110525"), 350, -(204), 100, 30);
        tianhun.name = "tianhun";

        UILabel dihun = UICreate.createLabel(imgConteng, LanUtil.getValue("110526"), 350, -(237), 100, 30);
        dihun.name = "dihun";

        UILabel minghun = UICreate.createLabel(imgConteng, LanUtil.getValue("110527"), 350, -(270), 100, 30);
        minghun.name = "minghun";

        // Both arrows share OnLeftRightClick, which tells them apart by the clicked GameObject's
        // name.
        CustomInlayButton leftPolygon = UICreate.createCustomInlayButton(content, 
			"leftArrow", "leftArrow", "leftArrow", "", 57, -390,
            OnLeftRightClick, "commonEquip", true);
        leftPolygon.setDepth(2);
		leftPolygon.setSize(50,56);
		
        CustomInlayButton rightPolygon = UICreate.createCustomInlayButton(content, 
			"rightArrow", "rightArrow", "rightArrow", "", 630, -390,
            OnLeftRightClick, "commonEquip", true);
        rightPolygon.setDepth(2);
		rightPolygon.setSize(50,56);
    }

    /// <summary>
    /// Pages hold five skills each: 12 skills give ceil(2.4) = 3 pages, indices 0 to 2. With no
    /// skills totalPage is 0 and the right arrow cannot advance, since 0 &lt; -1 is false. Any
    /// other name leaves pageIndex unchanged, but the list still springs to it. The count comes
    /// from MountAndPetDataCenter.currentVO, not from thispetinfo.
    /// </summary>
    void OnLeftRightClick(GameObject go) {
        int totalPage = Mathf.CeilToInt(MountAndPetDataCenter.currentVO.skillList.Count / 5f);

        switch (go.name) {
            case "leftArrow":
                if (pageIndex > 0) {
                    pageIndex--;
                }
                break;
            case "rightArrow":
                if (pageIndex < totalPage - 1) {
                    pageIndex++;
                }
                break;
        }

        jumpToPage();
    }

    /// <summary>
    /// Springs the skill list's panel to x = -525 * pageIndex at strength 15, so page 2 moves to
    /// -1050; 525 is the viewport width set on the DragList.
    /// </summary>
    private void jumpToPage() {
        SpringPanel.Begin(petsskilldraglist.uiPanel.gameObject, new Vector3(-525 * pageIndex, 0, 0), 15f);
    }
    /// <summary>
    /// The instantiated pet model, a child of this object; replaced or destroyed by setData,
    /// resetData, loadMountsComplete and dispose.
    /// </summary>
    [HideInInspector]
    public GameObject petModel = null;
    List<UIAtlasSimpleBg> textbgs = new List<UIAtlasSimpleBg>();
    private int pageIndex = 0;
    /// <summary>
    /// Runs when the tab opens. It clears isSetDataYet so the fight button ignores clicks until
    /// fresh data arrives. Before createUI it only flags isWaiting; afterwards it requests pet info
    /// and restarts the model's idle animation at speed 0.8.
    /// </summary>
    public void init()
    {
        isSetDataYet = false;
        if (!isHaveCreated)
        {
            isWaiting = true;    
        }
        else
        {
            if (MountAndPetDataCenter.currentSelectPet != 0)
            {
                // With a pet selected, the first call only sets PetsPanel.isSecond; requests are
                // sent from the second call on.
                if (PetsPanel.isSecond) AppFacade.getInstance().SendNotification("sGetPetInfo");
                PetsPanel.isSecond = true;
            }
            if(petModel != null)
            {
                Animator animator = petModel.GetComponent<Animator>();
                animator.SetInteger("action", 0);
                animator.speed = 0.8f;
            }
        }
    }
    /// <summary>
    /// Releases the widgets, the model, the model bundle and every effect resource recorded in
    /// skillList, and clears the static instance.
    /// </summary>
    public void dispose()
    {
        instance = null;

        if (bgs2 != null)
            bgs2.Clean();

        if(petModel != null)
        {
            GameObject.Destroy(petModel);
            petModel = null;
        }
        if (leftfigure != null)
        {
            leftfigure.Clean();
        }
        if (rightfigure != null)
        {
            rightfigure.Clean();
        }
        if (changeNameBtn != null)
        {
            changeNameBtn.dispose();
            changeNameBtn = null;
        }
        if (freelifeBtn != null)
        {
            freelifeBtn.dispose();
            freelifeBtn = null;
        }
        if (restOrfightBtn != null)
        {
            restOrfightBtn.dispose();
            restOrfightBtn = null;
        }
        if (textbgs.Count > 0)
        {
            foreach (UIAtlasSimpleBg item in textbgs)
            {
                item.Clean();
            }
            textbgs.Clear();
        }
        if (line1 != null)
        {
            line1.Clean();
            line1 = null;
        }

        if (petsskilldraglist != null)
        {
            petsskilldraglist.dispose();
            petsskilldraglist = null;
        }
        effectGo1 = null;
        effectGo2 = null;
        effectGo3 = null;
        effectGo4 = null;
        effectGo5 = null;
        effectGo6 = null;
        // The model bundle is released by the current petModelName, which is then cleared so a
        // later setData sees a changed name and loads again.
        LoadManager.getInstance().removeResource(UrlManager.ModelPath(petModelName, "mounts"));
        petModelName = "";
        //移除坐骑特效
        int i2 = 0;
        int count = skillList.Count;
        for (i2 = 0; i2 < count; i2++)
        {
            LoadManager.getInstance().removeResource(UrlManager.ModelPath(skillList[i2].ToString(), "effects/petMount"));
        }
        skillList.Clear();
    }


    //出战状态
    private void onrestOrfightHandler(GameObject go)
    {
        if (!isSetDataYet)
        {
            return;
        }
        if (thispetinfo == null || thispetinfo.petName == "")
        {
            OperateAlert.getInstance().show(LanUtil.getValue("105460"));
            return;
        }
        AppFacade.getInstance().SendNotification("sFightOrSitePet");
    }

    //输入名称
    private void checkLength(GameObject go)
    {
        int byteLength = System.Text.Encoding.Default.GetBytes(nameInput.getText()).Length; 
        if (byteLength > 12)
        {
            OperateAlert.getInstance().show( LanUtil.getValue("105461"));//名称超长
        }
    }
    //改名
    void onChangeNameHandler(GameObject go)
    {
        if (nameInput.getText() == "")
        {
            OperateAlert.getInstance().show(LanUtil.getValue("105462"));//输入的名称不能为空
            return;
        }
        if (FilterText.GetInstance().IsInvalid(nameInput.getText(), true, 0))
        {
            OperateAlert.getInstance().show(LanUtil.getValue("105463"));//名称里包含敏感词汇
            return;
        }
        changeNameBtn.setEnable(false);
        AppFacade.getInstance().SendNotification("sChangePetName", nameInput.getText());
    }
    public void enableNameBtn()
    {
        changeNameBtn.setEnable(true);
    }
    //放生
    void onFreeLifeHandler(GameObject go)
    {
        if (nameInput.getText() == "")
        {
            OperateAlert.getInstance().show(LanUtil.getValue("105464"));//请先选择一只萌宠
            return;
        }
        MyAlert.getInstance().showWindow(LanUtil.getValue("105465") + thispetinfo.petName + LanUtil.getValue("105466"),
            yesCallBack,
            LanUtil.getValue("105454") + thispetinfo.petName, null, 0, false, 24, 400, 250);
    }
    void yesCallBack()
    {
        AppFacade.getInstance().SendNotification("sFreePetLife");
    }
    public void CleanData()
    {

    }
    //显示萌宠数据
    public void setData(PetDetailInfoVO petinfo)
    {
        if (petsskilldraglist == null)
        {
            petsskilldraglist = new DragList(gameObject, new Vector4(210, 0, 525, 105), DragList.Vertical, "dragList");
            petsskilldraglist.setCell<PetSkillCell2>(100, 105, 1, 1, 83, 0);
            petsskilldraglist.setLocation(130, -375, 0);
            petsskilldraglist.setBarVisible(false);
            petsskilldraglist.depth = PopupUtil.getNewDepth();
            petsskilldraglist.autoShowAndHideEffect(50, 40);
        }
        if (changeNameBtn != null)
        {
            changeNameBtn.setEnable(true);
        }
        if (petData == null)
        {
            petData = MountEvolutionConfig.getPetConfig();
            
        }

        // The data and flag are stored before the early return, so createUI can replay them once
        // the labels exist.
        thispetinfo = petinfo;
        isSetDataYet = true;
        if (aptitudeLab == null) return;

        // The model is reloaded only when the modelID changes, so two pets of the same type keep
        // the loaded model. petModelName is updated before the load starts; loadMountsComplete
        // compares against it and drops an older load that finishes late.
        oldModelName = petModelName;
        petModelName = JsonUtil.getString( petData, petinfo.petTypeID + ".modelID");
        if (oldModelName != petModelName)
        {
            if (petModel != null)
            {
                GameObject.Destroy(petModel);
            petModel = null;
            }
            if (!string.IsNullOrEmpty(petModelName))
            {
                LoadManager.getInstance().removeResource(UrlManager.ModelPath(petModelName, "mounts"));
            }
            LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(petModelName, "mounts"), loadMountsComplete, petModelName);
        
        }
        
        aptitudeLab.text = LanUtil.getValue("105467") + petinfo.beastAbility;
        growUpLab.text = LanUtil.getValue("105468") + petinfo.beastGrowth;
        lvlLab.text = petinfo.beastLevel + LanUtil.getValue("105469");
        nameInput.setText(petinfo.petName);
        // actionState 0 gives the "105470" text and Selected false; any other value gives "105455"
        // and Selected true.
        string labelText = petinfo.actionState == 0 ? LanUtil.getValue("105470") : LanUtil.getValue("105455");
        restOrfightBtn.setText(labelText,true);
        if (petinfo.actionState == 0)
		{
            restOrfightBtn.Selected = false;
        }
        else
        {
            restOrfightBtn.Selected = true;
		}
        // Each skill is wrapped in a Hashtable with listdata, beastLvl and currentIndex for the
        // list cells; skillList keeps each skill ID once, through the IndexOf check, so dispose
        // releases each once.
        List<object> temp = new List<object>();
        for (int i = 0; i < thispetinfo.skillList.Count; i++) {
            Hashtable ht = new Hashtable();
            ht["listdata"] = thispetinfo.skillList[i];
            ht["beastLvl"] = petinfo.beastLevel;
            ht["currentIndex"] = i;
            temp.Add(ht);
            if (skillList.IndexOf(thispetinfo.skillList[i].skill_id) == -1)
            {
                skillList.Add(thispetinfo.skillList[i].skill_id);
            }
        }
        petsskilldraglist.setListData(temp);

        // Each row shows value/8 as the base tier on all eight stars, and the first value%8 stars
        // get one tier higher. For skySoul 19: 19/8 = 2 and 19%8 = 3, so stars 0-2 use
        // "petSoulStar3" and stars 3-7 use "petSoulStar2"; 0 gives "petSoulStar0" everywhere, as
        // resetData does.
        for (int i = 0; i < 8; i++)
        {
            if (i < petinfo.skySoul % 8)
            {
                skyStarList[i].spriteName = "petSoulStar" + ((petinfo.skySoul / 8) + 1);
            }
            else
            {
                skyStarList[i].spriteName = "petSoulStar" + ((petinfo.skySoul / 8)); 
            }
            if (i < petinfo.earthSoul % 8)
            {
                landStarList[i].spriteName = "petSoulStar" + ((petinfo.earthSoul / 8) + 1);
            }
            else
            {
                landStarList[i].spriteName = "petSoulStar" + ((petinfo.earthSoul / 8)); 
            }
            if (i < petinfo.liftSoul % 8)
            {
                lifeStarList[i].spriteName = "petSoulStar" + ((petinfo.liftSoul / 8) + 1);
            }
            else
            {
                lifeStarList[i].spriteName = "petSoulStar" + ((petinfo.liftSoul / 8));
            }
        }

        gongjiLab.text = petinfo.attack.ToString();
        mingzhongLab.text = petinfo.hit.ToString();
        baojiLab.text = petinfo.crite.ToString();
        gongjiGrowAdd.text = petinfo.growgrowth_attack.ToString();
        mingzhongGrowAdd.text =petinfo.growth_hit.ToString();
        baojiGrowAdd.text = petinfo.growth_crit.ToString();
        // The soul column takes skySoulValue, lifeSoulValue and earthSoulValue in row order.
        gongjiSoulAdd.text = petinfo.skySoulValue.ToString();
        mingzhongSoulAdd.text = petinfo.lifeSoulValue.ToString();
        baojiSoulAdd.text = petinfo.earthSoulValue.ToString();
    }






    /// <summary>
    /// Does nothing before createUI; otherwise zeros every value, restores the captions with the
    /// "[72edff]" color prefix, resets each skill cell and every star, and drops the model.
    /// </summary>
    public void resetData()
    {
        if (!isHaveCreated)
        {
            return ;
        }
        gongjiLab.text = "0";
        mingzhongLab.text = "0";
        baojiLab.text = "0";
        gongjiGrowAdd.text = "0";
        mingzhongGrowAdd.text ="0";
        baojiGrowAdd.text = "0";
        gongjiSoulAdd.text ="0";
        mingzhongSoulAdd.text ="0";
        baojiSoulAdd.text = "0";
        aptitudeLab.text = "[72edff]" + LanUtil.getValue("105456");
        growUpLab.text = "[72edff]" + LanUtil.getValue("105457");
        lvlLab.text = "0" + LanUtil.getValue("105469");
        nameInput.setText("");
        if (petsskilldraglist != null)
        {
            foreach (ListCell item in petsskilldraglist.getTileList.cellList)
            {
                ((PetSkillCell2)item).resetData("hangBtnNormal");
            }
        }

        string spriteName = "petSoulStar0";
        for (int i = 0;i<8;i++)
        {
            skyStarList[i].spriteName = spriteName;
            landStarList[i].spriteName = spriteName;
            lifeStarList[i].spriteName = spriteName;
        }
        // petModelName is cleared here, so a later setData for the same pet type reloads the
        // model.
        if(petModel != null)
        {
            GameObject.Destroy(petModel);
            petModel = null;
        }
        petModelName = "";
    }

    /// <summary>
    /// Shows or hides the current model; with no model loaded the call has no effect.
    /// </summary>
    public void SetPetEnable(bool isShow)
    {
        if (petModel != null) petModel.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Load callback for the model bundle. It returns early when MountWindow.instance exists, the
    /// object is gone or the load is stale; otherwise it replaces the old model, places the new
    /// one, starts its effects and releases the bundle.
    /// </summary>
    private void loadMountsComplete(LoadParam param)
    {
        if (MountWindow.instance != null)
        {
            return;
        }
        if(gameObject == null)
        {
            return;
        }
        // Stale-load check: if pet A's model was requested and pet B selected before it arrived,
        // A's callback carries A's name, which differs from petModelName, so its resource is
        // released and nothing is shown.
        if ((param.customParam as string) != petModelName)
        {
            LoadManager.getInstance().removeResource(param.url);
            return;
        }
        if(petModel != null)
        {
            GameObject.Destroy(petModel);
        }
        UnityEngine.Object[] all = param.assetbundle.LoadAll();
        // The spawn position is overwritten after parenting by the local position set below.
        petModel = GameObject.Instantiate(param.assetbundle.Load(petModelName, typeof(GameObject)), transform.localPosition, Quaternion.identity) as GameObject;
        petModel.transform.parent = gameObject.transform;
        petModel.transform.localScale = new Vector3(1, 1, 1);
        petModel.transform.localPosition = new Vector3(145, -215, -40);
        petModel.transform.eulerAngles = new Vector3(0, 120, 0);
        petModel.GetComponent<Animator>().SetInteger("action",0);

        if (effectGo1 != null)
        {
            GameObject.Destroy(effectGo1);
            effectGo1 = null;
        }
        if (effectGo2 != null)
        {
            GameObject.Destroy(effectGo1);
            effectGo2 = null;
        }
        if (effectGo3 != null)
        {
            GameObject.Destroy(effectGo1);
            effectGo3 = null;
        }
        if (effectGo4 != null)
        {
            GameObject.Destroy(effectGo1);
            effectGo4 = null;
        }
        if (effectGo5 != null)
        {
            GameObject.Destroy(effectGo1);
            effectGo5 = null;
        }
        if (effectGo6 != null)
        {
            GameObject.Destroy(effectGo1);
            effectGo6 = null;
        }

        // Certain model IDs override the default scale, position and rotation; the first two
        // checks are independent and the rest form one if-else chain, so any other ID keeps the
        // defaults.
        if (petModelName == "70000003")
        {
            petModel.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            petModel.transform.localPosition = new Vector3(142, -226, -40);
            petModel.transform.eulerAngles = new Vector3(0, -180, 0);
        }
        if (petModelName == "70000005")
        {
            petModel.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            petModel.transform.localPosition = new Vector3(135, -229, -104);
            petModel.transform.eulerAngles = new Vector3(0, 180, 0);
        }
        if (petModelName == "70000004")
        {
            petModel.transform.localPosition = new Vector3(143, -263, -95);
            petModel.transform.localEulerAngles = new Vector3(0, -180, 0);
            petModel.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        }
        else if (petModelName == "70000002")
        {
            petModel.transform.localPosition = new Vector3(149, -224, -40);
            petModel.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
            petModel.transform.eulerAngles = new Vector3(0, 150, 0);
        }
        else if (petModelName == "70000001")
        {
            petModel.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            petModel.transform.localPosition = new Vector3(145, -223, -200);
            petModel.transform.eulerAngles = new Vector3(0, 120, 0);
        }
        else if (petModelName == "70000006")
        {
            petModel.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            petModel.transform.localPosition = new Vector3(137, -227, -200);
            petModel.transform.eulerAngles = new Vector3(10, 180, 0);
        }
        // Effects load only after the model is placed, because their callback attaches them to
        // bones under petModel.
        LoadMountEffects(petModelName);
        
        // The bundle is released once the model has been instantiated from it.
        LoadManager.getInstance().removeResource(param.url);
    }
    
    //加载坐骑特效
    private void LoadMountEffects(string petModelName)
    {
        Dictionary<string, object> tdic = MountEvolutionConfig.getPetConfig();
        if (tdic == null) return;
        List<object> temp = JsonUtil.getMiniObject(tdic, petModelName + ".petPoint") as List<object>;
        // temp is null when the config has no petPoint for this model, and no effects are loaded then.
        if (temp == null) return;
        for (int i = 0; i < temp.Count; i++)
        {
            var temp2 = temp[i] as List<object>;
            EffectVO ev = new EffectVO();
			ev.point = temp2[0].ToString();
            ev.effect = "GUI_" + temp2[1].ToString();
            LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(ev.effect, "mounts/effects"), LoadMountEffectsCompelete, ev);
        }
    }
    /// <summary>
    /// Carries the bone name and effect asset name through the asynchronous load.
    /// </summary>
    private class EffectVO
    {
        public string point;
        public string effect;
    }
    /// <summary>
    /// Looks up the bone "root/root_renwu/" + point, or "root/" for "rootLayer"; when no bone is
    /// found it returns without instantiating. The effect is placed at zero local position and
    /// rotation and unit scale so it sits on the bone, then its shaders are reset.
    /// </summary>
    private void LoadMountEffectsCompelete(LoadParam param)
    {
		string point;
		string effect;
		
		EffectVO ev =param.customParam as EffectVO;
		point = ev.point;
        effect = ev.effect;
		
        Transform effcetGo = petModel.transform.FindChild("root/root_renwu/" + ev.point);
        if (ev.point == "rootLayer")
        {
            effcetGo = petModel.transform.FindChild("root/");
        }
        if (effcetGo == null)
        {
            return;
        }

        GameObject texiao = GameObject.Instantiate(param.assetbundle.Load(ev.effect, typeof(GameObject))) as GameObject;
        texiao.transform.parent = effcetGo;
        texiao.transform.localPosition = Vector3.zero;
        texiao.transform.localEulerAngles = Vector3.zero;
        texiao.transform.localScale = Vector3.one;

        EffectUitl.resetShader(texiao.transform);
    }

    /// <summary>
    /// Returns true whether or not the widgets exist; the actual creation state is isHaveCreated.
    /// </summary>
    public bool isCreated()
    {

        return true;
    }

    /// <summary>
    /// Localized tab title; getEnglishTitle returns the fixed key "PetInfomations".
    /// </summary>
    public string getTitle()
    {
        return LanUtil.getValue("105471");
    }
    public string getEnglishTitle()
    {
        return "PetInfomations";
    }
    /// <summary>
    /// Latest instance, set by the constructor and cleared by dispose.
    /// </summary>
    public static PetInfomations instance;

    public PetInfomations()
    {
        instance = this;
    }
    
    /// <summary>
    /// Distinct skill IDs whose effect resources dispose releases; shared by all instances.
    /// </summary>
    private static List<int> skillList;

    private GameObject effectGo1 = null;
    private GameObject effectGo2 = null;
    private GameObject effectGo3 = null;
    private GameObject effectGo4 = null;
    private GameObject effectGo5 = null;
    private GameObject effectGo6 = null;

    /// <summary>
    /// Model ID of the current or last requested model; empty after dispose or resetData.
    /// </summary>
    public string petModelName;
    private string oldModelName;
    private List<UISprite> skyStarList;
    private List<UISprite> landStarList;
    private List<UISprite> lifeStarList;
    private TextInput nameInput;
    private UILabel skySoulText;
    private UILabel landSoulText;
    private UILabel lifeSoulText;

    private UILabel aptitudeLab;
    private UILabel growUpLab;
    private UILabel lvlLab;
    private UILabel gongjiLab;
    private UILabel mingzhongLab;
    private UILabel baojiLab;
    private UILabel gongjiGrowAdd;
    private UILabel mingzhongGrowAdd;
    private UILabel baojiGrowAdd;
    private UILabel gongjiSoulAdd;
    private UILabel mingzhongSoulAdd;
    private UILabel baojiSoulAdd;



    private CustomInlayButton changeNameBtn;
    private CustomInlayButton freelifeBtn;
    private CustomInlayButton restOrfightBtn;

    /// <summary>
    /// Last record passed to setData; read by the fight and release handlers and replayed by
    /// createUI.
    /// </summary>
    private PetDetailInfoVO thispetinfo;
    private GameObject content;
    private GameObject imgConteng;
    private Dictionary<string, object> growUpData;
    private Dictionary<string, object> petSoulData;
    private Dictionary<string, object> petData;
    private DragList petsskilldraglist;
    /// <summary>
    /// Set at the end of createUI; until then init defers through isWaiting and resetData does
    /// nothing.
    /// </summary>
    private bool isHaveCreated = false;
    /// <summary>
    /// Set by init before creation so createUI sends the pet-info request it skipped.
    /// </summary>
    private bool isWaiting = false;
    private UISprite bgs;
    private UISprite bgs1;
    private UIAtlasSimpleBg bgs2;
    private UISprite bgs3;
    private UIAtlasSimpleBg leftfigure;
    private UIAtlasSimpleBg rightfigure;
    private UIAtlasSimpleBg line1;
    private UILabel labelPro;

    /// <summary>
    /// True once setData has run since the last init; gates the fight button.
    /// </summary>
    private bool isSetDataYet = false;
}
