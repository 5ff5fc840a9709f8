/*
 * Builds the faction-protect window, where a difficulty is chosen and the event is opened or
 * entered, and talks to the rest of the game through AppFacade notifications. OnStart registers a
 * FactionProtectMediaor for this window and starts the initUI coroutine, which builds widgets over
 * several frames and ends by sending sFactionProtectWinInfo. rInfo takes a Hashtable with state
 * and mode, sets the state text, enables openBtn or enterBtn, and selects the difficulty button
 * for that mode. diffLevel holds the selection as 1 to 3, and onBtnClick turns it into mode 0 to 2
 * when sending sOpenFactionProtect. destroy disposes the inlay buttons, unloads the faction atlas
 * and removes the mediator.
 */
using System.Collections;
using UnityEngine;
using AssemblyCSharp;

public class FactionProtectWindow : Window
{

    /// <summary>
    /// The selected difficulty: 1 for normalBtn, 2 for diffBtn and 3 for hellBtn. onChooseClick
    /// sets it and onBtnClick maps it to a mode number.
    /// </summary>
    private int diffLevel = 1;  //难度level

    private AppFacade appFacade;

    private SimpleBg mapImage;
    private UILabel descLabel;
    private CustomInlayButton normalBtn;
    private CustomInlayButton diffBtn;
    private CustomInlayButton hellBtn;
    private Button openBtn;
    private Button enterBtn;
    private UILabel stateLabel;
    private ScrollContainer scontainer;

    private UISprite itemImage1;
    private UISprite itemImage2;
    private UISprite itemImage3;
    private UISprite itemImage4;
    private UISprite bg1;
    private UISprite bg2;
    private CustomInlayButton tipsIcon;
    protected override void OnStart()
    {
        updateReaderQ(3400);
        this.gameObject.name = "factionProtect";

        setSize(974, 535);

        appFacade = AppFacade.getInstance();

        // The mediator is registered before initUI starts; destroy later removes a mediator by the
        // name FactionProtectMediaor.
        AppFacade.getInstance().RegisterMediator(new FactionProtectMediaor(this));
        // The UI is built in a coroutine, so the widget fields stay null until the frames that
        // create them have passed.
        StartCoroutine(initUI());
    }

    IEnumerator initUI()
    {
        this.mapImage = UICreate.createSimpleBg(content, UrlManager.GetImagesPath("faction/factionProtectBg.png"), 268, -184, 450, 270, 0);
        this.mapImage.depth = 1;

        this.scontainer = UICreate.createScrollContainer(content);
        this.scontainer.dragable = true;
        this.scontainer.setLocation(551, -52, 0);
        this.scontainer.setSize(387, 270);
        // addDetail is assigned as the container's onComplete callback and parents the description
        // label to scontainer.content.
        this.scontainer.onComplete = addDetail;
        this.scontainer.setDepth(getParentDepth() + 1);

        this.itemImage2 = UICreate.createUISprite(content, "defaultBaseboard3", 737, -186, null, null, 0);
        this.itemImage2.name = "itemImage2";
        this.itemImage2.SetDimensions(450, 285);
        this.itemImage2.depth = 1;

        this.itemImage3 = UICreate.createUISprite(content, "defaultBaseboard2", 497, -275, null, null, 0);
        this.itemImage3.name = "itemImage3";
        this.itemImage3.SetDimensions(940, 476);
        this.itemImage3.depth = 0;

        this.itemImage4 = UICreate.createUISprite(content, "defaultBaseboard6", 737, -419, null, null, 0);
        this.itemImage4.name = "itemImage4";
        this.itemImage4.SetDimensions(448, 162);
        this.itemImage4.depth = 1;

        // bg1 and bg2 are parented to the window's own GameObject rather than to content, unlike
        // the other widgets here.
        this.bg1 = UICreate.createUISprite(this.gameObject, "scroll", 519, -237, null, null, 0);
        this.bg1.SetDimensions(38, 294);
        this.bg1.depth = 3;
        this.bg1.type = UISprite.Type.Sliced;

        this.bg2 = UICreate.createUISprite(this.gameObject, "titleBg2", 259, -403, null, null, 0);
        this.bg2.depth = 1;
        this.bg2.type = UISprite.Type.Sliced;
        this.bg2.SetDimensions(298, 35);


        // Clicking this icon sends menuOpen for the factionProtectRank module through
        // onClickIntroduceHandler.
        tipsIcon = UICreate.createCustomInlayButton(this.content, "factionProtectTipBg", "factionProtectTipBg", "click_Mask", "", 263, -469, onClickIntroduceHandler, "faction", true);
        tipsIcon.setDepth(1);
        // Each yield return 0 waits one frame. rInfo and onChooseClick dereference stateLabel and
        // the buttons, so those fields must exist before either runs.
        yield return 0;

        this.stateLabel = UICreate.createLabel(content, "label", 0, 0, 100, 30, 20);
        this.stateLabel.depth = 1;
        this.stateLabel.name = "stateLabel";
        this.stateLabel.text = "";
        this.stateLabel.alignment = NGUIText.Alignment.Center;
        this.stateLabel.pivot = UIWidget.Pivot.Center;
        this.stateLabel.transform.localPosition = new Vector3(263, -355, 0);
        this.stateLabel.depth = 3;
        this.stateLabel.fontSize = 24;


        // normalBtn starts in its click state at size 102, since normal is the default difficulty;
        // the other two buttons use 92.
        this.normalBtn = UICreate.createCustomInlayButton(content, "normalBtn", "btnnormal", "btnnormalselect", "", 568, -417, onChooseClick, "faction", true);
        this.normalBtn.initState = "click";
        this.normalBtn.setDepth(2);
        this.normalBtn.setSize(102, 102);
        yield return 0;

        this.diffBtn = UICreate.createCustomInlayButton(content, "diffBtn", "btnhard", "btnhardselect", "", 675, -417, onChooseClick, "faction", true);
        this.diffBtn.setDepth(2);
        this.diffBtn.setSize(92, 92);
        yield return 0;

        this.hellBtn = UICreate.createCustomInlayButton(content, "hellBtn", "btnveryhard", "btnveryhardselect", "", 780, -417, onChooseClick, "faction", true);
        this.hellBtn.setDepth(2);
        this.hellBtn.setSize(92, 92);

        if (openBtn == null)
        {
            openBtn = UICreate.createButton(content, "button", 0, 0, 125, 60, 24);
            openBtn.setText(LanUtil.getValue("104812"));
            openBtn.name = "openBtn";
            openBtn.setSize(110, 50);
            openBtn.setLocation(889, -384, -10);
            openBtn.onClick = onBtnClick;
            openBtn.setDepth(2);
            openBtn.effectStyle(UILabel.Effect.None, new Color(0.3764706f, 0.14117648f, 0f, 1f));
            // Both action buttons start disabled, and rInfo enables at most one of them from the
            // reported state.
            openBtn.enable = false;
        }

        if (enterBtn == null)
        {
            enterBtn = UICreate.createButton(content, "button", 0, 0, 125, 60, 24);
            enterBtn.setText(LanUtil.getValue("104813"));
            enterBtn.name = "enterBtn";
            enterBtn.setSize(110, 50);
            enterBtn.setLocation(889, -449, -10);
            enterBtn.onClick = onBtnClick;
            enterBtn.setDepth(2);
            enterBtn.effectStyle(UILabel.Effect.None, new Color(0.3764706f, 0.14117648f, 0f, 1f));
            enterBtn.enable = false;
        }

        yield return 0;

        // The selection is reset to normal before window info is requested, so the buttons match
        // diffLevel 1 until rInfo applies the reported mode.
        this.normalBtn.showClickState();
        this.diffBtn.showNormalState();
        this.hellBtn.showNormalState();
        diffLevel = 1;

        AppFacade.getInstance().SendNotification("sFactionProtectWinInfo");
    }

    void addDetail(GameObject gameobject)
    {
        // The description text comes from FactionUtil.config["factionProtectTips"]. ResizeHeight
        // with a lineWidth of 387 lets the label grow downward to fit the 387-wide scroll area.
        this.descLabel = UICreate.createLabel(scontainer.content.gameObject, "label", 0, 0, 100, 30, 20);
        this.descLabel.depth = 1;
        this.descLabel.name = "descLabel";
        this.descLabel.text = FactionUtil.config["factionProtectTips"].ToString();
        this.descLabel.pivot = UIWidget.Pivot.TopLeft;
        this.descLabel.lineWidth = 387;
        this.descLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
        this.descLabel.transform.localPosition = new Vector3(0f, 0, 0);
        this.descLabel.SetDimensions(387, 306);
        this.descLabel.spacingY = 8;
    }

    /// <summary>
    /// Compares the clicked object with each button. The matching one shows its click state at size
    /// 102, the others show their normal state at 92, and diffLevel becomes 1, 2 or 3. An object
    /// that matches none changes nothing. rInfo also calls this to apply a reported mode.
    /// </summary>
    void onChooseClick(GameObject go)
    {
        if (go == normalBtn.gameObject)
        {
            this.normalBtn.showClickState();
            this.diffBtn.showNormalState();
            this.hellBtn.showNormalState();
            normalBtn.setSize(102, 102);
            diffBtn.setSize(92, 92);
            hellBtn.setSize(92, 92);
            diffLevel = 1;
        }

        if (go == diffBtn.gameObject)
        {
            this.normalBtn.showNormalState();
            this.diffBtn.showClickState();
            this.hellBtn.showNormalState();
            normalBtn.setSize(92, 92);
            diffBtn.setSize(102, 102);
            hellBtn.setSize(92, 92);
            diffLevel = 2;
        }

        if (go == hellBtn.gameObject)
        {
            this.normalBtn.showNormalState();
            this.diffBtn.showNormalState();
            this.hellBtn.showClickState();
            normalBtn.setSize(92, 92);
            diffBtn.setSize(92, 92);
            hellBtn.setSize(102, 102);
            diffLevel = 3;
        }
    }

    void onBtnClick(GameObject go)
    {
        if (go == openBtn.gameObject)
        {
            // diffLevel 1 gives mode 0, 2 gives mode 1, and any other value gives mode 2.
            int mode = 0;
            if (diffLevel == 1)
                mode = 0;
            else if (diffLevel == 2)
                mode = 1;
            else
                mode = 2;
            AppFacade.getInstance().SendNotification("sOpenFactionProtect", mode);
            // This uses the Unity enabled property of each button component, unlike the enable
            // property set on openBtn and enterBtn.
            diffBtn.enabled = false;
            normalBtn.enabled = false;
            hellBtn.enabled = false;
        }
        else
        {
            // Any click that is not openBtn is handled as enterBtn: it sends the enter request and
            // then two menuOpen notifications, for faction and for factionProtect.
            AppFacade.getInstance().SendNotification("sEnterFactionProtect");
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("faction", -1, 2));
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("factionProtect", -1, 2));
        }
    }

    private void onClickIntroduceHandler(GameObject go) 
    { 
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("factionProtectRank",0,1));
    }

    /// <summary>
    /// State 0 shows one text and enables openBtn only for a faction leader. State 1 enables only
    /// enterBtn, and any other state disables both. Mode 0 selects normal, mode 1 selects hard, and
    /// any other value selects hell. Both keys must hold boxed ints, or the casts throw.
    /// </summary>
    public void rInfo(Hashtable data)
    {
        if ((int)data["state"] == 0)
        {
            stateLabel.text = LanUtil.getValue("104814");
            openBtn.enable = FactionUtil.isLeader();
            enterBtn.enable = false;
        }
        else if ((int)data["state"] == 1)
        {
            stateLabel.text = LanUtil.getValue("104815");
            openBtn.enable = false;
            enterBtn.enable = true;
        }
        else
        {
            stateLabel.text = LanUtil.getValue("104816");
            openBtn.enable = false;
            enterBtn.enable = false;
        }

        if ((int)data["mode"] == 0)
        {
            onChooseClick(normalBtn.gameObject);
        }
        else if ((int)data["mode"] == 1)
        {
            onChooseClick(diffBtn.gameObject);
        }
        else
        {
            onChooseClick(hellBtn.gameObject);
        }
    }



    /// <summary>
    /// Each inlay button is disposed and set to null, so a repeated call skips it. The atlas is
    /// unloaded before the mediator is removed and base.destroy runs.
    /// </summary>
    override public void destroy()
    {
        if (tipsIcon != null)
        {
            tipsIcon.dispose();
            tipsIcon = null;
        }
        if (normalBtn != null)
        {
            normalBtn.dispose();
            normalBtn = null;
        }
        if (diffBtn != null)
        {
            diffBtn.dispose();
            diffBtn = null;
        }
        if (hellBtn != null)
        {
            hellBtn.dispose();
            hellBtn = null;
        }
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("faction", "uiatlas"));
        AppFacade.getInstance().RemoveMediator("FactionProtectMediaor");
        base.destroy();
    }
}
