/*
 * Shows the gift items for one VIP level in a three-column scrolling grid, with a claim button
 * that sends sGetGifts for that level. Start builds the button, scroll container and background;
 * the grid exists only after the container calls addChildSkillList, so a setData call made earlier
 * is stored and replayed then. Each setData destroys the previous cells and schedules AddComponent
 * through FrameTimerManager, which reads VipDataCenter.vipInfo, creates one image cell per item
 * and sets the button from the gift's isHasGift flag. flyGift and flyGift2 switch the button
 * between the claimed and claimable look.
 */
using System;
using System.Collections.Generic;
using Proto;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// VIP礼包项目类
/// </summary>
public class VipGiftItem : MonoBehaviour
{

    private ScrollContainer skillListContainer;

    /// <summary>
    /// The VIP level last given to setData; AddComponent and the claim button both use it.
    /// </summary>
    private int currentVIP;
    private Button getGiftBtn;
    private Dictionary<string, object> vipData;
    private UIGrid girdList;
    /// <summary>
    /// Cells created by AddComponent, kept so the next setData can destroy them.
    /// </summary>
    private List<GameObject> tempObjects;
    private GameObject tempContent;
    private Transform UIScrollBar;
    private UIAtlasSimpleBg giftBg;  //bg背景
    private void Start()
    {
        createChildren();
    }

    //析构方法
    public void Dispose()
    {
        // Each field is nulled after Clean, so a second Dispose skips it.
        if (getGiftBtn != null)
        {
            getGiftBtn.Clean();
            getGiftBtn = null;
        }
        if (giftBg != null)
        {
            giftBg.Clean();
            giftBg = null;
        }
    }
    protected void createChildren()
    {
        tempObjects = new List<GameObject>();
        vipData = VipConfig.getConfig();
        getGiftBtn = UICreate.createButton(gameObject, LanUtil.getValue(110426), 96, -200, 155, 58, 24);
        getGiftBtn.effectStyle(UILabel.Effect.None, Color.white);
        getGiftBtn.name = "getGiftBtn";
        getGiftBtn.onClick = buyHandler;
        getGiftBtn.setDepth(2);
        getGiftBtn.styleName = "Button_yellow";        

        skillListContainer = UICreate.createScrollContainer(gameObject);
        skillListContainer.setSize(300, 190);
        skillListContainer.depth = PopupUtil.getNewDepth();
        skillListContainer.transform.localPosition = new Vector3(0, -10, 0);
        skillListContainer.name = "skillListContainer";
        // Grid setup waits for this callback, since the container's content is not ready before
        // it.
        skillListContainer.onComplete = addChildSkillList;

        giftBg = UICreate.createUIAtlasSimpleBg(this.gameObject, UrlManager.ModuleAtlasPath("vip", "redpanel", "uiatlas"), 90, -80, 1, 1);
        giftBg.type = UISprite.Type.Sliced;
		giftBg.SetDimensions(375,342);
        giftBg.name = "giftBg";
        giftBg.depth = 1;
    }

    /// <summary>
    /// isCreated turns true in addChildSkillList; isWaiting marks a setData call that came before
    /// that and must be replayed.
    /// </summary>
    private bool isCreated = false;
    private bool isWaiting = false;

    private void addChildSkillList(GameObject gameobject)
    {
        skillListContainer.content.baseClipRegion = new Vector4(89, -45, 300, 190);
        tempContent = skillListContainer.content.gameObject;
        skillListContainer.dragPanel.disableDragIfFits = true;
        this.girdList = skillListContainer.content.gameObject.AddComponent<UIGrid>();
        girdList.cellHeight = 90;
        girdList.cellWidth = 100;
        // Three cells of 100 by 90 per row: five items fill one row of three and a second row of
        // two.
        girdList.maxPerLine = 3;
        girdList.arrangement = UIGrid.Arrangement.Horizontal;
        girdList.transform.localPosition = new Vector3(0, 0, 0);
        // The scrollbar is found by child name, so it must stay named "scrollbar" in the
        // container.
        this.UIScrollBar = skillListContainer.transform.FindChild("scrollbar");
        this.UIScrollBar.localPosition = new Vector3(218, 0, 0);
        isCreated = true;
        if (isWaiting)
        {
            // Replays the deferred setData with the stored level, now that the grid and scrollbar
            // exist.
            setData(currentVIP);
            isWaiting = false;

        }

    }

    private void buyHandler(GameObject go)
    {
        // VipCommand turns this into proxy.sGetlift with the same level.
        AppFacade.getInstance().SendNotification("sGetGifts", currentVIP);
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="vipType">VIP类型</param>
    public void setData(int vipType)
    {
        currentVIP = vipType;
        if (!isCreated)
        {
            isWaiting = true;
            return;
        }
        else
        {
            // Old cells go first, then the scrollbar is reset to the start and hidden.
            recycleImage();
            UIScrollBar progressBar = UIScrollBar.gameObject.GetComponent<UIScrollBar>();
            progressBar.value = 0;
            progressBar.gameObject.SetActive(false);
        }

    }
    private bool isButtonEnable = true;
    private void recycleImage()
    {

        // Walking from the end leaves the indices still to visit unchanged; the list is cleared
        // afterwards because Destroy does not remove entries from it.
        for (int i = tempObjects.Count - 1; i >= 0; i--)
        {
            GameObject.Destroy(tempObjects[i]);
        }
        tempObjects.Clear();
        // The new cells are built by AddComponent through the frame timer rather than in this
        // call.
        FrameTimerManager.getInstance().add(5, 1, AddComponent);
    }

    private void AddComponent()
    {
      
        // Reads gifts from VipDataCenter.vipInfo, which must be set before this runs.
        List<ProtoVipGift> vipGiftList = VipDataCenter.vipInfo.vip_gift;

        foreach (ProtoVipGift vipGift in vipGiftList)
        {
            // Only the first gift entry whose vip_type equals currentVIP is used; the break below
            // ends the search.
            if (vipGift.vip_type == currentVIP)
            {
                foreach (ProtoItem protoItem in vipGift.item_list)
                {
                    // With no grid the method returns at once, skipping the button update and the
                    // reposition.
                    if (girdList == null) return;
                    GameObject go = UICreate.createGameObject(girdList.gameObject, 0, 0, 0);
                    ToolImage giftImage = go.AddComponent<ToolImage>();
                    UIDragPanelContents uiGiftContent = go.AddComponent<UIDragPanelContents>();
                    // Count and bind from the gift entry are written onto the ToolVO from MoreUtil
                    // before it is shown.
                    ToolVO tool = MoreUtil.getVoById(protoItem.id.ToString());
                    tool.counts = protoItem.amount;
                    tool.bind = protoItem.bind;
                    giftImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
                    // Each cell drives the container's drag panel, so dragging an item image
                    // scrolls the list.
                    uiGiftContent.draggablePanel = skillListContainer.GetComponent<UIDraggablePanel>();
                    go.name = "items";
                    giftImage.setPackImageDepth(5);
                    giftImage.setLocation(0, 0, -1.5f);
                    giftImage.Value = tool;
                    giftImage.cellType = 12;
                    tempObjects.Add(go);
                }

                // isHasGift 0 greys and disables the button with text 110427; any other value
                // enables it with text 110428. If no entry matches the level, the button keeps its
                // previous state.
                if (vipGift.isHasGift == 0)
                {
                    isButtonEnable = false;
                    getGiftBtn.setText(LanUtil.getValue(110427));
                    getGiftBtn.SetBtnGray(!isButtonEnable);
                    getGiftBtn.enable = false;
                }
                else
                {
                    isButtonEnable = true;
                    getGiftBtn.setText(LanUtil.getValue(110428));
                    getGiftBtn.enable = true;
                    getGiftBtn.SetBtnGray(!isButtonEnable);

                }
                break;
            }
        }

        // Asks the grid to lay out the new cells and restores the clip region set in
        // addChildSkillList.
        girdList.repositionNow = true;
        skillListContainer.content.baseClipRegion = new Vector4(89, -45, 300, 190);

    }
    /// <summary>
    /// Sets the claimed look; unlike AddComponent it leaves getGiftBtn.enable as it is.
    /// </summary>
    public void flyGift()
    {
        isButtonEnable = false;
        getGiftBtn.setText(LanUtil.getValue(110427));
        getGiftBtn.SetBtnGray(!isButtonEnable);
    }

    /// <summary>
    /// Restores the claimable look, again leaving getGiftBtn.enable untouched.
    /// </summary>
    public void flyGift2()
    {
        isButtonEnable = true;
        getGiftBtn.setText(LanUtil.getValue(110428));
        getGiftBtn.SetBtnGray(!isButtonEnable);
    }
}
