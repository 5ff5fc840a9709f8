/*
 * Lets the player pick one of three wedding tiers and request a marriage. InitUI hides the default
 * background, then builds the board images, three WeddingCostItem cards with Index 1, 2 and 3 and
 * texts from LanUtil, the confirm and close buttons, and a description label; it finishes by
 * preselecting tier 1. SetCurrentSelected keeps selectIndex and the gray state of the cards in
 * step. OnConfirmBtn checks team leadership, the selection and, for tier 1, copper. It then either
 * sends "sRequestMarryType" or, when MarryUtil.keepsakeId is nonzero, asks for confirmation and
 * sends "sMendMarry". destroy releases the widgets and the two atlas resources.
 */
using System;
using UnityEngine;
using AssemblyCSharp;

public class GodsentMarriageWindow:Window

{
    private SimpleBg titleImage = null;
    private UIAtlasSimpleBg titleImage2 = null;
    private UISprite itemBgImage = null;
    private CustomInlayButton confirmBnt = null;
    private CustomInlayButton closeBtn = null;
    private UILabel lblText = null;
    private System.Object data = null;
    /// <summary>
    /// Set by the constructor and cleared in destroy.
    /// </summary>
    private static GodsentMarriageWindow instance = null;
    private WeddingCostItem item1 = null;
    private WeddingCostItem item2 = null;
    private WeddingCostItem item3 = null;
    public static bool isMendMarry = false;
    /// <summary>
    /// A value of -1 means nothing is selected; the values 1–3 match the cards' Index values.
    /// </summary>
    private int selectIndex = -1;


    public GodsentMarriageWindow()
    {
        instance = this;

    }
    protected override void OnStart()
    {
        setSize(944, 535);
        InitUI();
    }
   

    private void  InitUI()
    {
        if (eo != null)  //删除背景
            eo.gameObject.SetActive(false);
        if (titleImage == null)
        {
            titleImage = UICreate.createSimpleBg(this.gameObject, UrlManager.GetImagesPath("vip/vip_board.png"), 486, -245,0,0,0);
            titleImage.setSize(1026, 616);
            // A depth of -1 keeps the board behind itemBgImage, which has depth 0.
            titleImage.depth = -1;
        }

		if (titleImage2 == null)
		{
			titleImage2 = UICreate.createUIAtlasSimpleBg(this.gameObject, UrlManager.ModuleAtlasPath("wedding", "title2", "uiatlas"), 483, -8,154,44,0);
			titleImage2.depth = NGUITools.CalculateNextDepth(this.gameObject);
        }
        if (itemBgImage == null)
        {
            itemBgImage = UICreate.createUISprite(this.gameObject, "defaultBaseboard_vip", 478, -280);
            itemBgImage.SetDimensions(932, 493);
            itemBgImage.depth = 0;
        }

        // The three cards share y = -280 and sit 300 apart in x (175, 475, 775).
        GameObject it1 = new GameObject();
        item1 = it1.AddComponent<WeddingCostItem>();
        it1.transform.transform.parent = this.transform;
        it1.transform.localPosition = Vector3.zero;
        it1.transform.localScale = Vector3.one;
        item1.SetLocation(175, -280);
        // Index is what SetCurrentSelected compares against selectIndex, and what OnConfirmBtn
        // uses to pick the card.
        item1.Index = 1;
        WeddingCostVO cd1 = new WeddingCostVO();
        cd1.weddingType = "xingfumantang";
        cd1.weddingCost =LanUtil.getValue(107906);
        // propId comes from a LanUtil text; OnConfirmBtn later passes it to MoreUtil.PackVo to get
        // the name shown in the confirmation message.
        cd1.propId = LanUtil.getValue(107909);
        item1.setData(cd1);

        GameObject it2 = new GameObject();
        item2 = it2.AddComponent<WeddingCostItem>();
        it2.transform.transform.parent = this.transform;
        it2.transform.localPosition = Vector3.zero;
        it2.transform.localScale = Vector3.one;
        item2.SetLocation(475, -280);
        item2.Index = 2;
        WeddingCostVO cd2 = new WeddingCostVO();
        cd2.weddingType = "tianmishengdian";
        cd2.weddingCost = LanUtil.getValue(107907);
        cd2.propId = LanUtil.getValue(107910);
        item2.setData(cd2);

        GameObject it3 = new GameObject();
        item3 = it3.AddComponent<WeddingCostItem>();
        it3.transform.transform.parent = this.transform;
        it3.transform.localPosition = Vector3.zero;
        it3.transform.localScale = Vector3.one;
        item3.SetLocation(775, -280);
        item3.Index = 3;
        WeddingCostVO cd3 = new WeddingCostVO();
        cd3.weddingType = "putiantongqing";
        cd3.weddingCost = LanUtil.getValue(107908);
        cd3.propId = LanUtil.getValue(107911);
        item3.setData(cd3);

        
        if (confirmBnt == null)
        {
            // Unlike the other widgets, the confirm button is parented to content rather than
            // gameObject.
            confirmBnt = UICreate.createCustomInlayButton(content, "chargeBtn", "chargeBtn", "btn_select", "btn_enabled", 468, -440, OnConfirmBtn, "firstCharge", false);
            confirmBnt.fontSize = 24;
            confirmBnt.setText(LanUtil.getValue(105702), true);
            confirmBnt.setTextlabelColor(Color.white);
            confirmBnt.setTextlabelPosition(Vector3.zero);
            confirmBnt.setDepth(1);
            confirmBnt.name = "confirmbutton";
        }
        if (closeBtn == null)
        {

            closeBtn = UICreate.createCustomInlayButton(gameObject, "closeBtn", "closebtn_up", "closebtn_press", "", 940, 5, OnCloseBtn, "MyUISettings", true);
            closeBtn.setDepth (10);
        }
        if (lblText == null)
        {
            lblText = UICreate.createNormalLabel(this.gameObject, LanUtil.getValue(107901), 35, -47, 835, 50, 20);
            lblText.name = "lblText";
            lblText.color = new Color(0.2f, 0.2f, 0.2f);
            lblText.overflowMethod = UILabel.Overflow.ShrinkContent;
            lblText.spacingY = 5;
            lblText.depth = PopupUtil.getNewDepth();
        }
        // The window's own close button is hidden; the closeBtn built above, which calls
        // OnCloseBtn, takes its place.
        btnClose.gameObject.SetActive(false);
        // Because selectIndex starts at -1, this call selects tier 1 instead of toggling it off.
        SetCurrentSelected(1);
    }
    /// <summary>
    /// Calling with the index already selected clears the selection: for example, with 1 selected,
    /// SetCurrentSelected(1) ungrays all cards and sets -1. Any other index selects that card and
    /// grays it alone. An index outside 1–3 is stored but grays nothing.
    /// </summary>
    public void SetCurrentSelected(int index)
    {
        if (selectIndex == index)
        {
            item1.SetGray(false);
            item2.SetGray(false);
            item3.SetGray(false);
            selectIndex = -1;
        }
        else
        {
            selectIndex = index;
            if (selectIndex == item1.Index)
            {
                item1.SetGray(true);
                item2.SetGray(false);
                item3.SetGray(false);
            }
            else if (selectIndex == item2.Index)
            {
                item1.SetGray(false);
                item2.SetGray(true);
                item3.SetGray(false);
            }
            else if (selectIndex == item3.Index)
            {
                item1.SetGray(false);
                item2.SetGray(false);
                item3.SetGray(true);
            }
            else
            {
                item1.SetGray(false);
                item2.SetGray(false);
                item3.SetGray(false);
            }
        }
        
    }
    private void OnCloseBtn(GameObject go)
    {
        // Closing sends a "menuOpen" notification for this window instead of calling destroy
        // directly.
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("GodsentMarriageWindow", 0, 2));
    }

    private void OnConfirmBtn(GameObject go)
    {
        // Only the team leader may confirm; anyone else gets an alert and nothing is sent.
        if (!PlayerData.getInstance().data.teamVo.isLeager)
        {
            OperateAlert.getInstance().show(LanUtil.getValue(110291));
            return;
        }
        // This also catches -1, left after the player clicks the selected card again to deselect
        // it.
        if (selectIndex < 1)
        {
            OperateAlert.getInstance().show(LanUtil.getValue(110292));
            return;
        }
        if (selectIndex == 1)
        {
            // Only tier 1 checks money here, on copper plus bind_coppper: for example, 30000 +
            // 15000 = 45000 is under 50000, so an alert is shown.
            if (PlayerData.getInstance().data.moneyData.copper + PlayerData.getInstance().data.moneyData.bind_coppper < 50000)
            {
                OperateAlert.getInstance().show(LanUtil.getValue(110293));
                return;
            }
        }
        // The card defaults to item1 and is only replaced for selections 2 and 3.
        WeddingCostItem targetItem = item1;
        if (selectIndex == 2) targetItem = item2;
        if (selectIndex == 3) targetItem = item3;
        if (MarryUtil.keepsakeId != 0)
        {


            // These static alert settings are set before showWindow so that this dialog has cancel
            // enabled and left-aligned text.
            MyAlert.cancelEnable = true;
            MyAlert.align = NGUIText.Alignment.Left;
            // The tier text key is 107914 + selectIndex, so tier 1 reads key 107915. The request
            // is only sent if the player accepts, through confirm.
            MyAlert.getInstance().showWindow(String.Format(LanUtil.getValue(110294), LanUtil.getValue(107914 + selectIndex), MoreUtil.PackVo(targetItem.data.propId).name), confirm);

        }
        else
        {
            // Without a keepsake, the request is sent at once and the window is torn down.
            AppFacade.getInstance().SendNotification("sRequestMarryType", selectIndex);
            destroy();
        }

        
        

        
    }

    private void confirm()
    {
        // Reached only from the confirmation dialog; the still-stored selectIndex is sent as the
        // tier.
        AppFacade.getInstance().SendNotification("sMendMarry", selectIndex);
        destroy();
    }

    public override void destroy()
    {

        if (titleImage != null)
        {
            titleImage.Unload();
            // Only titleImage is unloaded and has its GameObject destroyed here; the other images
            // are just dereferenced, and the buttons are disposed.
            UnityEngine.GameObject.Destroy(titleImage.gameObject);
            titleImage = null;

        }
        if (itemBgImage != null)
        {
            itemBgImage = null;

        }
        if (titleImage2 != null)
        {
            titleImage2 = null;

        }
        if (closeBtn != null)
        {
            closeBtn.dispose();
            closeBtn = null;

        }
        if (confirmBnt != null)
        {
            confirmBnt.dispose();
            confirmBnt = null;

        }

        instance = null;
        // The atlas resources are removed before the base teardown runs.
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("firstCharge", "uiatlas"));
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("wedding", "uiatlas"));
        
        base.destroy();
    }



 
}
