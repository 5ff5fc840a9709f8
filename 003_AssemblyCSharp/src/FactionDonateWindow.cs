/*
 * Window for donating copper and gold to the player's faction. OnStart registers a
 * FactionDonateMediaor and builds the UI, and initUI ends by sending sDonateLeft to ask for the
 * remaining donation quota. rDonateLeft reads the remaining and total amounts from FactionUtil,
 * clamps both inputs and shows donated/total progress. Confirm (copper) and Confirm1 (gold) are
 * the inputs' confirm callbacks: they validate the amount, then send sFactionDonate followed by
 * another sDonateLeft. destroy sends sMyFactionInfo, removes the mediator by name and cleans the
 * atlas backgrounds.
 */
using System;
using System.Collections;
using AssemblyCSharp;
using UnityEngine;
using ProtoBuf;
using Proto;

public class FactionDonateWindow : Window
{
    private NumTextInput copperInput;
    private NumTextInput glodInput;
    private UILabel descLabel;
    private CheckBox checkBox;

    private UILabel moneyLabel;

    private UILabel goldLabel;

    private UILabel copperNumTips;

    private UIAtlasSimpleBg donateMoney;

    private UIAtlasSimpleBg donateSycee;

    private UISprite bg1;
    private UISprite tipsbg;
    private UISprite moneyIcon;
    private UISprite syceeIcon;
    private UISprite moneyIconBg;
    private UISprite syceeIconBg;
    private UISprite titleBg;
    private UIAtlasSimpleBg titleLabel1;
    private UILabel copperLabel;//银币捐献进度
    private UILabel mygoldLabel;//金币捐献进度
    /// <summary>
    /// Running totals that grow on each sent donation in Confirm1 and Confirm. The value added is
    /// the input text, not the count sent after clamping to the remaining quota.
    /// </summary>
    public int allgold;
    public int allcopper = 0;
    private bool is_first = true;

    protected override void OnStart()
    {
        updateReaderQ(3400);
        AppFacade.getInstance().RegisterMediator(new FactionDonateMediaor(this));
        setSize(370, 405);
        initUI();
        setBGStyle("defaultBaseboard7");
    }

    protected void initUI()
    {
        titleBg = UICreate.createUISprite(content, "titleBg2", 190, 12.5f, null, null, 0);
        titleBg.SetDimensions(210, 34);
        titleBg.name = "titleBg";
        titleBg.depth = 1;


        titleLabel1 = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("faction", "donateTitle", "uiatlas"), 185, 12, 124, 30, 0);
        titleLabel1.setDepth(2);
        bg1 = UICreate.createUISprite(imageContain.gameObject, "defaultBaseboard2", 186, -204, null, null, 0);
        bg1.SetDimensions(332, 370);
        bg1.depth = 0;
        tipsbg = UICreate.createUISprite(imageContain.gameObject, "defaultBaseboard3", 189, -130, null, null, 0);
        tipsbg.SetDimensions(310, 150);
        tipsbg.depth = 1;
        moneyIconBg = UICreate.createUISprite(imageContain.gameObject, "ComboBox_defaultImage", 110, -364, null, null, 0);
        moneyIconBg.SetDimensions(145, 25);
        moneyIcon = UICreate.createUISprite(moneyIconBg.gameObject, "money_0", -55, 0, null, null, 0);
        syceeIconBg = UICreate.createUISprite(imageContain.gameObject, "ComboBox_defaultImage", 270, -364, null, null, 0);
        syceeIconBg.SetDimensions(145, 25);
        syceeIcon = UICreate.createUISprite(syceeIconBg.gameObject, "money_3", -55, 0, null, null, 0);
        donateMoney = UICreate.createUIAtlasSimpleBg(imageContain.gameObject, UrlManager.ModuleAtlasPath("faction", "donateMoney", "uiatlas"), 79, -239, 1, 1, 0);
        donateMoney.setDepth(1);
        donateSycee = UICreate.createUIAtlasSimpleBg(imageContain.gameObject, UrlManager.ModuleAtlasPath("faction", "donateSycee", "uiatlas"), 79, -289, 1, 1, 0);
        donateSycee.setDepth(1);
        descLabel = UICreate.createLabel(content, "label", 0, 0, 100, 30, 20);
        descLabel.depth = NGUITools.CalculateNextDepth(content);
        descLabel.name = "descLabel";
        // The tip text comes from FactionUtil.config, so the factionDonateTips entry must be
        // present there when the window opens.
        descLabel.text = FactionUtil.config["factionDonateTips"].ToString();
        descLabel.lineWidth = 300;
		descLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
        descLabel.SetDimensions(295, 140);
        descLabel.transform.localPosition = new Vector3(40, -75, 0);
        descLabel.spacingY = 5;
        descLabel.effectStyle = UILabel.Effect.None;
        copperNumTips = UICreate.createLabel(content, "label", 0, 0, 100, 30, 20);
        copperNumTips.depth = NGUITools.CalculateNextDepth(content);
        copperNumTips.name = "copperNumTips";
        copperNumTips.text = "X10";
        copperNumTips.transform.localPosition = new Vector3(210, -150, 0);
        copperNumTips.gameObject.SetActive(false);
        copperInput = UICreate.CreateNumTextInput(content, "copperInput", 120, 30, 120, -191, null);
        // Copper accepts up to 100000 and starts at 100, the same bounds Confirm rounds into.
        copperInput.setMax(100000);
        copperInput.text = 100;
        // confirmCallBack triggers the donation, while onComplete only moves the number text (see
        // Complete).
        copperInput.confirmCallBack = Confirm;
        copperInput.onComplete = this.Complete;
        copperLabel = UICreate.createLabel(content, "", 180, -191, 100, 30, 20);
        copperLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
        copperLabel.pivot = UIWidget.Pivot.Center;
        copperLabel.gameObject.transform.localPosition = new Vector3(180, -191, 0);
        copperLabel.SetDimensions(111, 20);
        copperLabel.depth = 10;
        // Shown until rDonateLeft replaces it with the donated/total counts from FactionUtil.
        copperLabel.text = "0/100000";
        mygoldLabel = UICreate.createLabel(content, "", 180, -240, 100, 30, 20);
        mygoldLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
        mygoldLabel.pivot = UIWidget.Pivot.Center;
        mygoldLabel.gameObject.transform.localPosition = new Vector3(180, -239, 0);
        mygoldLabel.SetDimensions(111, 20);
        mygoldLabel.depth = 10;
        mygoldLabel.text = "0/100";
        glodInput = UICreate.CreateNumTextInput(content, "glodInput", 120, 30, 120, -240, null);
        // Gold input is capped at 50 per entry and starts at 1.
        glodInput.setMax(50);
        glodInput.text = 1;
        glodInput.onComplete = this.Complete1;
        glodInput.confirmCallBack = Confirm1;
        Button copperBtn = UICreate.createButton(content, "button", 0, 0, 125, 60, 24);
        copperBtn.name = "copperDonateTipsBtn";
        copperBtn.setText(LanUtil.getValue("100619"));
        copperBtn.setLocation(294, -190, -10);
        copperBtn.setSize(80, 47);
        copperBtn.onClick = oncopperDonateTipsBtnClick;
        copperBtn.effectStyle(UILabel.Effect.None, new Color(96 / 255f, 36 / 255f, 0 / 255f));
        Button glodBtn = UICreate.createButton(content, "button", 0, 0, 125, 60, 24);
        glodBtn.name = "goldDonateBtn";
        glodBtn.setText(LanUtil.getValue("100619"));
        glodBtn.setLocation(294, -239, -10);
        glodBtn.setSize(80, 47);
        glodBtn.onClick = ongoldDonateBtnClick;
        glodBtn.effectStyle(UILabel.Effect.None, new Color(96 / 255f, 36 / 255f, 0 / 255f));


        moneyLabel = UICreate.createLabel(content, "label", 0, 0, 100, 30, 20);
        moneyLabel.depth = NGUITools.CalculateNextDepth(content);
        moneyLabel.name = "moneyLabel";
        moneyLabel.transform.localPosition = new Vector3(73, -315, 0);

        goldLabel = UICreate.createLabel(content, "label", 0, 0, 100, 30, 20);
        goldLabel.depth = NGUITools.CalculateNextDepth(content);
        goldLabel.name = "goldLabel";
        goldLabel.transform.localPosition = new Vector3(232, -315, 0);
        checkBox = UICreate.createCheckBox(content, "checkbox", 0, 0);
        checkBox.setLocation(50, -279, 0);
        checkBox.setText(LanUtil.getValue("100621"));


        // refresh fills the balance labels from PlayerData. The progress labels change only when
        // rDonateLeft runs.
        refresh();
        AppFacade.getInstance().SendNotification("sDonateLeft");
    }

    public void Confirm1()
    {
        // Clamps the entry to the total gold quota first, then realCount takes the smaller of the
        // entry and the remaining quota. For example, toalGlod 50, donateGlodLeft 20 and an entry
        // of 30 give realCount 20.
        if (glodInput.text >= FactionUtil.toalGlod)
        {
            glodInput.text = FactionUtil.toalGlod;
        }
        int realCount = 0;
        if (glodInput.text >= FactionUtil.donateGlodLeft)
        {
            realCount = FactionUtil.donateGlodLeft;
        }
        else
        {
            realCount = glodInput.text;
        }
        // Checks run in order: no quota left, then a non-positive entry, then the player's gold
        // against the entry. The donation is sent only if all of them pass.
        if (FactionUtil.donateGlodLeft <= 0)
        {
            OperateAlert.getInstance().show(LanUtil.getValue("100675"));
        }
        else if (glodInput.text <= 0)
        {
            OperateAlert.getInstance().show(LanUtil.getValue("100616"));
        }
        else if (PlayerData.getInstance().data.moneyData.gold < glodInput.text)
        {
            OperateAlert.getInstance().show(LanUtil.getValue("100614"));
        }
        else
        {
            Hashtable arr = new Hashtable();
            arr.Add("count", realCount);
            // type 1 marks a gold donation (Confirm sends 0 for copper), and isBroadcast follows
            // the checkbox.
            arr.Add("isBroadcast", checkBox.Selected ? 1 : 0);
            arr.Add("type", 1);
            AppFacade.getInstance().SendNotification("sFactionDonate", arr);
			// Asks for the quota again right after donating, so rDonateLeft can update the inputs
			// and progress.
			AppFacade.getInstance().SendNotification("sDonateLeft");
            allgold = allgold + glodInput.text;
        }
    }

    public void Complete()
    {
        // Once entry completes, moves the input's number text to x -800 in its parent, far outside
        // this 370-wide window.
        copperInput.numTxt.gameObject.transform.localPosition = new Vector3(-800, 0, 0);
    }

    public void Complete1()
    {
        glodInput.numTxt.gameObject.transform.localPosition = new Vector3(-800, 0, 0);
    }

    private void Confirm()
    {
        // Rounds the entry to the nearest hundred, with halves going up. For example, 1260 gives
        // 12, the remainder 60 >= 50 makes it 13, so the result is 1300; 1249 gives 1200.
        int goldNum = Convert.ToInt32(copperInput.text) / 100;

        if (copperInput.text % 100 >= 50)
            goldNum = goldNum + 1;

        goldNum = goldNum * 100;

        copperInput.text = goldNum;

        // Then clamps into 100..100000 by testing goldNum. For example, 40 rounds to 0 and becomes
        // 100.
        if (goldNum <= 100)
        {
            copperInput.text = 100;
        }

        if (goldNum >= 100000)
        {
            copperInput.text = 100000;
        }
        // Same check order as Confirm1: no copper quota left, then a non-positive entry, then
        // bound plus unbound copper against the entry.
        if (FactionUtil.donateCopperLeft <= 0)
        {
            OperateAlert.getInstance().show(LanUtil.getValue("100674"));	
        }
        else if (copperInput.text <= 0)
        {
            OperateAlert.getInstance().show(LanUtil.getValue("100615"));
        }
        else if (PlayerData.getInstance().data.moneyData.bind_coppper + PlayerData.getInstance().data.moneyData.copper < copperInput.text)
        {
            OperateAlert.getInstance().show(LanUtil.getValue("100613"));
       }
        else
        {
            int realCount = 0;
            // Sends at most the remaining copper quota; for example, an entry of 5000 with 3000
            // left sends 3000.
            if (copperInput.text >= FactionUtil.donateCopperLeft)
            {
                realCount = FactionUtil.donateCopperLeft;
            }
            else
            {
                realCount = copperInput.text;
            }
            Hashtable arr = new Hashtable();
            arr.Add("count", realCount);
            arr.Add("isBroadcast", checkBox.Selected ? 1 : 0);
            // type 0 marks a copper donation.
            arr.Add("type", 0);
            AppFacade.getInstance().SendNotification("sFactionDonate", arr);
			AppFacade.getInstance().SendNotification("sDonateLeft");
            allcopper = allcopper + copperInput.text;
        }
    }

    public void rDonateLeft()
    {
        // Lowers each entry to what the faction can still accept, so the next confirm starts from
        // an amount within the quota.
        if (copperInput.text > FactionUtil.donateCopperLeft)
        {
            copperInput.text = FactionUtil.donateCopperLeft;
        }
        if (glodInput.text > FactionUtil.donateGlodLeft)
        {
            glodInput.text = FactionUtil.donateGlodLeft;
        }
        // Progress is total minus remaining; for example, a total of 100000 with 40000 left shows
        // 60000/100000.
        copperLabel.text = string.Format("{0}/{1}", FactionUtil.toalCopper - FactionUtil.donateCopperLeft, FactionUtil.toalCopper);
        mygoldLabel.text = string.Format("{0}/{1}", FactionUtil.toalGlod - FactionUtil.donateGlodLeft, FactionUtil.toalGlod);
    }

    public void refresh()
    {
        // The labels exist only after initUI, so before that refresh does nothing. The money label
        // shows only bound copper.
        if (moneyLabel != null)
        {
            moneyLabel.text = PlayerData.getInstance().data.moneyData.bind_coppper.ToString();

            goldLabel.text = PlayerData.getInstance().data.moneyData.gold.ToString();
        }
    }

    private void oncopperDonateTipsBtnClick(GameObject gameObject)
    {
        // The button doesn't donate by itself. It forwards to the input's numClick, and the
        // donation is sent only from the confirm callbacks.
        copperInput.numClick(null);
    }

    private void ongoldDonateBtnClick(GameObject gameObject)
    { 
        glodInput.numClick(null);
    }

    public void dispose()
    {    
        destroy();
    }

    public override void destroy()
    {
        // Before tearing down, asks for faction info again and removes the mediator registered
        // under the name FactionDonateMediaor, so it no longer reaches this window.
        AppFacade.getInstance().SendNotification("sMyFactionInfo");
        AppFacade.getInstance().RemoveMediator("FactionDonateMediaor");
        base.destroy();

        // The atlas backgrounds are cleaned after base.destroy and nulled, so a second destroy
        // skips them.
        if(donateMoney != null)
        {
            donateMoney.Clean();
            donateMoney = null;
        }

        if(donateSycee != null)
        {
            donateSycee.Clean();
            donateSycee = null;
        }

        if(titleLabel1 != null)
        {
            titleLabel1.Clean();
            titleLabel1 = null;
        }
    }
}
