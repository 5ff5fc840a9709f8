/*
 * The shop screen: a DragList of ShopListItem cells, a ButtonList of shop tabs, a
 * PackListContainer for the player's bag, and money and tip labels for the exploit, reputation and
 * points shops. OnStart registers a ShopMediator and builds the UI; destroy tears it down and
 * resets the static state. Selecting a tab goes through setShopType, which posts a request
 * notification. The reply comes back through the mediator to setListData or rBuyBackList. currType
 * and isZhenMo are static, so they outlive a single window.
 */
using AssemblyCSharp;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopWindow : Window
{
    private ShopMediator mediator;
    private DragList dragList;
    private Dictionary<string, object> objData;
    /// <summary>
    /// Current tab id as a string, compared with the ShopConfig constants and with the shop type of
    /// a finished purchase.
    /// </summary>
    public static string currType;
    private PackViewWindow pack;
    private ButtonList buttonList;
    private UISprite bgImage;
    private UISlicedSprite moneyIcon;
    private UILabel moneyLab;
    private UILabel tipLabel;
    private PackListContainer listContainer;
    public float StartPositionX = -0.44f;
    public float EndPositionX = 1.5f;
    /// <summary>
    /// Passed to the bag container; the values 13 and 14 switch off selling everything in
    /// checkSaleState.
    /// </summary>
    private int windowType = 5;
    /// <summary>
    /// When true at opening, the window starts on the points tab; destroy sets it back to false.
    /// </summary>
    public static bool isZhenMo = false;

    public ShopWindow()
    {
    }

    protected override void OnStart()
    {
        base.transform.localScale = Vector3.one;
        this.mediator = new ShopMediator(this);
        // Registered before initUI, because setShopType in initUI posts requests whose replies are
        // delivered through this mediator.
        AppFacade.getInstance().RegisterMediator(this.mediator);
        this.initUI();
        if (MagicTowerWindow.Instance != null)
        {
            MagicTowerWindow.Instance.magicLeftPanel.SetEffect(false);
        }
    }

    /// <summary>
    /// Resets the statics so the next opening starts on the drug tab unless isZhenMo or PackUtil
    /// says otherwise. The mediator is removed last.
    /// </summary>
    public override void destroy()
    {
        isZhenMo = false;
        if (MagicTowerWindow.Instance != null)
        {
            MagicTowerWindow.Instance.magicLeftPanel.SetEffect(true);
        }
        currType = ShopConfig.DRUG;
        PackUtil.isPackUse = false;
        if (this.dragList != null)
        {
            this.dragList.dispose();
            this.dragList = null;
        }
        if (this.listContainer != null)
        {
            this.listContainer.dispose();
            this.listContainer = null;
        }
        if (this.moneyIcon != null)
        {
            UnityEngine.Object.Destroy(this.moneyIcon);
            this.moneyIcon = null;
        }
        if (this.moneyLab != null)
        {
            UnityEngine.Object.Destroy(this.moneyLab);
            this.moneyLab = null;
        }
        LoadManager.UnloadUnusedAssets();
        base.destroy();
        AppFacade.getInstance().RemoveMediator(this.mediator.MediatorName);
    }

    protected void initUI()
    {
        base.setSize(974, 535);
        base.gameObject.name = "shop";
        // Without a shop config nothing is built and the fields stay null. rPackSort,
        // checkSaleState and setAIFubenScore check for null and do nothing in that case.
        if (ShopConfig.getConfig() == null)
        {
        }
        else
        {
            this.objData = ShopConfig.getConfig();
            this.bgImage = UICreate.createUISprite(base.content, "defaultBaseboard2", 500f, -280f, null, null, 0);
            this.bgImage.SetDimensions(940, 480);
            this.dragList = new DragList(base.gameObject, new Vector4(197f, -233f, 476f, 470f), DragList.Horizontal, "dragList");
            this.dragList.setLocation(60, -100, -1);
            this.dragList.setCell<ShopListItem>(0x9b, 230, 2, 1, 84f, -75);
            this.dragList.setBarVisible(false);
            this.dragList.depth = this.getParentDepth() + 1;
            GameObject target = new GameObject();
            this.buttonList = target.AddComponent<ButtonList>();
            target.layer = base.content.layer;
            target.transform.parent = base.content.transform;
            this.buttonList.setLocation(-132f, -75f, 0f);
            // Picks the starting tab: points if isZhenMo is set, otherwise drug, unless the window
            // was opened from the pack, in which case PackUtil.shopIndex.
            if (isZhenMo)
            {
                currType = ShopConfig.POINTS;
            }
            else if (!PackUtil.isPackUse)
            {
                currType = ShopConfig.DRUG;
            }
            else
            {
                currType = PackUtil.shopIndex;
            }
            this.buttonList.setType(5, currType);
            // Sends the first list request, so the cells fill only when the reply arrives.
            this.setShopType(currType);
            this.moneyIcon = UICreate.createMoneyIcon(base.gameObject, 3, 50f, -420f, -0.01f, 0);
            this.moneyIcon.depth = 2;
            this.moneyIcon.SetDimensions(0x18, 0x18);
            // The money icon and label start hidden; setAIFubenScore shows the label only for the
            // exploit, reputation and points tabs.
            this.moneyIcon.gameObject.SetActive(false);
            this.moneyLab = UICreate.createBlackLabel(base.gameObject, "", 0, 0, 100, 30, 20);
            this.moneyLab.name = "moneyLab";
            this.moneyLab.pivot = UIWidget.Pivot.Right;
            this.moneyLab.depth = 2;
            this.moneyLab.transform.localPosition = new Vector3(480f, -550f);
            this.moneyLab.gameObject.SetActive(false);
            this.tipLabel = UICreate.createLabel(base.gameObject, LanUtil.getValue("106708"), 0, 0, 100, 30, 20);
            this.tipLabel.name = "tipLabel";
            this.tipLabel.pivot = UIWidget.Pivot.Center;
            this.tipLabel.depth = 2;
            this.tipLabel.effectStyle = UILabel.Effect.None;
            this.tipLabel.gameObject.AddComponent<HreflLabel>();
            this.tipLabel.gameObject.SetActive(false);
            this.tipLabel.transform.localPosition = new Vector3(155f, -550f);
            target = new GameObject();
            this.listContainer = target.AddComponent<PackListContainer>();
            target.name = "listContainer";
            target.layer = base.content.layer;
            target.transform.parent = base.content.transform;
            this.listContainer.gameObject.transform.localPosition = new Vector3(550f, -82f, 0f);
            this.listContainer.StartPositionX = this.StartPositionX;
            this.listContainer.EndPositionX = this.EndPositionX;
            this.listContainer.setDepth(this.getParentDepth() + 1);
            this.checkSaleState();
            // Unity's Invoke calls rPackSort by name after 0.1 s, so renaming that method would
            // stop this call.
            base.Invoke("rPackSort", 0.1f);
            this.setAIFubenScore((currType == ShopConfig.EXPLOIT) || (currType == ShopConfig.REPUTATION) || (currType == ShopConfig.POINTS));

        }
    }

    /// <summary>
    /// Selling everything is disabled while the auction window or the mail pane is open, or when
    /// the window type is 13 or 14; otherwise it is enabled.
    /// </summary>
    private void checkSaleState()
    {
        if (this.listContainer == null)
        {
        }
        else if (((AuctionWindow.instance != null) || (WriteMailPane.instance != null)) || ((this.windowType == 13) || (this.windowType == 14)))
        {
            this.listContainer.setIsAllSale(false, true);
        }
        else
        {
            this.listContainer.setIsAllSale(true, false);
        }
    }

    public void updateItems(UpdateVO vo)
    {
        this.listContainer.updateItems(vo);
    }

    public void rGetPackInfo()
    {
        this.listContainer.setPackItemsData(this.windowType, 1, 0);
    }

    public void rPackSort()
    {
        if (this.listContainer != null)
        {
            this.listContainer.setPackItemsData(this.windowType, 1, 0);
        }
    }

    public void setListData(object obj)
    {
        // Sets an empty list first and then the new one. obj is read as List<object>. The tab
        // highlight is then set again from currType.
        this.dragList.setListData(new List<object>());
        this.dragList.setListData(obj as List<object>);
        this.buttonList.setType(5, currType);
    }

    /// <summary>
    /// A buyback reply always switches currType to the buyback tab and selects it, including the
    /// refresh that ShopProxy sends after a buyback.
    /// </summary>
    public void rBuyBackList(object obj)
    {
        this.setListData(obj);
        currType = ShopConfig.BUYBACK;
        this.buttonList.setType(5, currType);
        this.buttonList.setSelected();
    }

    /// <summary>
    /// Picks the currency by tab: exploit, reputation, or the points score for every other tab.
    /// Then the bag container refreshes its money display.
    /// </summary>
    public void setMoney()
    {
        if(currType == ShopConfig.EXPLOIT)
            this.moneyLab.text = LanUtil.getValue(106707) + PlayerData.getInstance().data.moneyData.exploit;
        else if(currType == ShopConfig.REPUTATION)
             this.moneyLab.text = LanUtil.getValue(110369) + PlayerData.getInstance().data.moneyData.reputation;
        else
        this.moneyLab.text = "积分：" + PlayerData.getInstance().data.moneyData.score;
        this.listContainer.updateMoney();
    }

    /// <summary>
    /// Does nothing until both labels exist. The money text starts as exploit and is replaced for
    /// the reputation or points tab. The tip text and position are also chosen by tab, but both
    /// labels are shown only when showFlag is true.
    /// </summary>
    private void setAIFubenScore(bool showFlag)
    {
        if ((this.tipLabel == null) || (this.moneyLab == null))
        {
        }
        else
        {
            if (showFlag)
            {
                this.moneyLab.text = LanUtil.getValue(106707) + PlayerData.getInstance().data.moneyData.exploit;
                if (currType == ShopConfig.REPUTATION)
                {
                    this.moneyLab.text = LanUtil.getValue(110369) + PlayerData.getInstance().data.moneyData.reputation;
                }
                if (currType == ShopConfig.POINTS)
                {
                    this.moneyLab.text = "积分：" + PlayerData.getInstance().data.moneyData.score;
                }
            }
            if (currType == ShopConfig.EXPLOIT)//战功
            {
                this.tipLabel.text =LanUtil.getValue("106708");
                this.tipLabel.transform.localPosition = new Vector3(155f, -550f);
            }
            else if(currType == ShopConfig.REPUTATION)//声望
            {
                this.tipLabel.text = LanUtil.getValue("106710");
                this.tipLabel.transform.localPosition = new Vector3(376f, -480f);
            }
            else
            {
                this.tipLabel.text = LanUtil.getValue("106711");
                this.tipLabel.transform.localPosition = new Vector3(155f, -550f);
            }
            this.tipLabel.gameObject.SetActive(showFlag);
            this.moneyLab.gameObject.SetActive(showFlag);
        }
    }

    /// <summary>
    /// The buyback tab requests its list with "sBuybackList". Other tab ids are converted to int as
    /// the NPC shop type, so a non-numeric id throws FormatException.
    /// </summary>
    public void setShopType(string type)
    {
        currType = type;
        if (currType == ShopConfig.BUYBACK)
        {
            AppFacade.getInstance().SendNotification("sBuybackList");
        }
        else
        {
            AppFacade.getInstance().SendNotification("sGetNpcShopInfo", Convert.ToInt32(type));
            
        }
        this.setAIFubenScore((currType == ShopConfig.EXPLOIT) || (currType == ShopConfig.REPUTATION) || (currType == ShopConfig.POINTS));
    }

    public void updateSale(int s)
    {
        this.listContainer.updateSale(s);
    }

    public void listItemInitOver()
    {
        this.listContainer.listItemInitOver();
    }

    /// <summary>
    /// After the type changes, the sale state is checked again and the bag is refilled with the new
    /// type.
    /// </summary>
    public void setWindowType(int type)
    {
        this.windowType = type;
        this.checkSaleState();
        this.rPackSort();
    }

    /// <summary>
    /// After a successful NPC purchase on the current tab, each cell's counts is reset to 1 and the
    /// cell redrawn, so setData recomputes the affordable counts from the new balances. The int
    /// type from the proxy is compared as a string, for example 5 matches "5".
    /// </summary>
    internal void UpdateShopItem(object body)
    {
        Hashtable data = body as Hashtable;
        if(data["type"].ToString() == currType)
        {
            if (dragList == null)
                return;
            for (int i = 0; i < dragList.getTileList.cellList.Count; i++)
            {
                ShopListItem item = dragList.getTileList.cellList[i] as ShopListItem;
                item.itemData.counts = 1;
                item.setValue(item.itemData);
            }
        }

    }
}
