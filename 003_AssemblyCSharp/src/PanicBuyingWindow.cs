/*
 * Shows the panic-buying panel: a paged, draggable list of PanicBuyingCell offers, a countdown to
 * the activity's end, the player's gold, and a recharge button. OnStart registers a
 * PanicBuyingMediator and builds the UI, which ends by sending "sPanicInfo". Each "rPanicInfo"
 * reply reaches setData, which fills the list and the page dots on the first reply and updates the
 * cells in place after that. A one-second repeating refresh counts the time down and redraws the
 * gold when it changes. Horizontal drags flip between pages that are 910 px wide.
 */
using Proto;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;


/// <summary>
/// 抢购.
/// </summary>
public class PanicBuyingWindow : Window
{
    private AtlasButton rechargeButton=null;

    AssemblyCSharp.PanicBuyingMediator mediator;

    UILabel lblLeft;
    UILabel lblScore;

    DragList draglist;

    List<GameObject> pageList;
    int pageCount;
    int pageIndex;

    int leftTime;
    SimpleBg bg;
    UISprite bg2;
    protected override void OnStart()
    {
        setSize(968, 530);
        // The mediator is registered before initUI sends "sPanicInfo", so it is already listening
        // when the "rPanicInfo" reply is routed. destroy removes it using the same NAME.
        mediator = new AssemblyCSharp.PanicBuyingMediator(AssemblyCSharp.PanicBuyingMediator.NAME, this);
        AppFacade.getInstance().RegisterMediator(mediator);
        initUI();
    }
    protected override void OnLaterStart()
    {
			base.OnLaterStart ();
		gameObject.transform.localPosition=new Vector3(-489, 253);
    }
	void initUI()
	{
        btnClose.gameObject.SetActive(false);
        if (eo != null) eo.gameObject.SetActive(false);

        CustomInlayButton closeBtn=UICreate.createCustomInlayButton(content, "closeBtn", "closebtn_up", "closebtn_press", "", 942+23, 48, OnCloseClick, "MyUISettings",true);
		closeBtn.setDepth(10);

        //创建面板底纹
        bg = UICreate.createSimpleBg(content, UrlManager.GetImagesPath("vip/vip_board.png"), 484, -185, 0, 0);
        bg.setSize(1028, 616);
        bg.depth = 1;

         bg2 = UICreate.createUISprite(content, "defaultBaseboard_vip", 480, -222);
        bg2.SetDimensions(924, 490);
        bg2.depth = 2;

        UIAtlasSimpleBg lt1 = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("panicBuying", "title2", "uiatlas"), 484, 50, 1, 1);
        lt1.depth=2;
        UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("panicBuying", "bg", "uiatlas"), 484, -216, 937, 480);

        lblLeft=UICreate.createBlackLabel(content, "", 42, 1, 200, 50, 20);
        lblLeft.color=new Color(125f/255,0,0);

        lblScore = UICreate.createBlackLabel(content, "", 723, 1, 200, 50, 20);
        lblScore.color = new Color(125f / 255, 0, 0);
        UICreate.createUISprite(content, "money_3", 633 + 280,2);
         

        UILabel hintLabel= UICreate.createBlackLabel(content, LanUtil.getValue("101921"), 42, -415, 200, 50, 20);
		hintLabel.color=new Color(125f/255,0,0);

        rechargeButton = UICreate.createAtlasBtn(content, UrlManager.ModuleAtlasPath("panicBuying", "button", "uiatlas"), LanUtil.getValue(110360),  633 + 220, -465 + 52,155,59);
        rechargeButton.onClick = OnRechargeButtonClick;
        rechargeButton.needStyle =false;
        rechargeButton.name = "RechargeButton";
		rechargeButton.SetDepth(NGUITools.CalculateNextDepth(this.gameObject));

        pageList = new List<GameObject>();

        draglist = new DragList(content, new Vector4(300, 0, 900, 370), DragList.Vertical, "dragList");
        draglist.setCell<PanicBuyingCell>(356, 306, 1, 1);
        draglist.setLocation(181, -193);
        draglist.setBarVisible(false);
        draglist.uiDPanel.onDragFinished=DragFinish;
        draglist.depth = PopupUtil.getNewDepth();

        AppFacade.getInstance().SendNotification("sPanicInfo");

        // Unity calls refresh every second, with the first call one second from now.
        InvokeRepeating("refresh", 1, 1);
	}

    public void setData(Proto50101301 msg)
    {
        // refresh lowers this by one each second and passes it to transSeconds1, so it is treated
        // as a number of seconds.
        leftTime = msg.left_activity_tick;
        
        lblScore.text = LanUtil.getValue("101922") + AssemblyCSharp.PlayerData.getInstance().data.moneyData.gold;
        
        // Once cells exist, later messages only rewrite them by index. The list and the page dots
        // keep the size set by the first message.
        if (draglist.getTileList.items.Count != 0)
        {
            for (int i = 0; i < msg.shop_list.Count; i++)
            {
                draglist.getTileList.cellList[i].setValue(msg.shop_list[i]);
            }
        }
        else
        {
            List<object> list = new List<object>();

            for (int i = 0; i < msg.shop_list.Count; i++)
                list.Add(msg.shop_list[i]);
            draglist.setListData(list);

            // This is the ceiling of count/3: 7 offers give (7+2)/3 = 3 pages, 6 offers give 2,
            // and 0 offers give 0.
            pageCount = (msg.shop_list.Count + 2) / 3;
            CreatePage();
            ResetPagePrb();
        }
    }

    int lastMoney=0;
    void refresh()
    {
        // The value is decremented before the check, so the label shows 0 once and stops updating
        // when leftTime goes negative.
        leftTime--;

        if (leftTime < 0)
            return;

        // lastMoney starts at 0, so a nonzero gold balance is redrawn on the first tick. After
        // that the label changes only when gold does.
        if (lastMoney != PlayerData.getInstance().data.moneyData.gold)
        {
            lastMoney = PlayerData.getInstance().data.moneyData.gold;
            lblScore.text = LanUtil.getValue("101922") + lastMoney;
            draglist.uiDPanel.restrictWithinPanel = false;
        }
        lblLeft.text = LanUtil.getValue("101924") + TimeTransform.getInstance().transSeconds1(leftTime,true);
    }

    void DragFinish()
    {
        // Only a horizontal drag of at least 25 px counts as a page flip. Shorter drags just
        // re-highlight the current dot.
        if (UICamera.currentTouch != null && (UICamera.currentTouch.totalDelta.x>= 25f|| UICamera.currentTouch.totalDelta.x<= -25f))
        {
            // The page moves against the drag. For example, totalDelta.x = -40 gives Sign -1, so
            // pageIndex goes up by one and the next page is shown.
            pageIndex -= (int)Mathf.Sign(UICamera.currentTouch.totalDelta.x);
            SetPage(pageIndex);
        }

        ResetPagePrb();
    }

    void CreatePage()
    {
        GameObject obj = UICreate.createGameObject(content, 483, -386);
        obj.name = "pages";
        UIGrid grid = obj.AddComponent<UIGrid>();
        grid.cellWidth = 30;
        grid.cellHeight = 30;
        grid.pivot = UIWidget.Pivot.Center;

        string prefsName = "itemPage";
        GameObject tempObj;

        for (int i = 0; i < pageCount; i++)
        {
            tempObj = PrefabsUtil.getMailPagePrefab();
            tempObj.transform.parent = obj.transform;
            // Dots are placed by hand from the running count, 35 px apart: the first at x 250, the
            // second at x 285.
            tempObj.transform.localPosition = new Vector3(215 + (pageList.Count + 1) * 35, -435, 0);
            tempObj.transform.localScale = Vector3.one;
            tempObj.name = LanUtil.StringProfile(prefsName, i.ToString());
            pageList.Add(tempObj);
        }
    }

    public void SetPage(int index,bool setPagePrb=false)
    {
        // Clamps index to 0..pageCount-1, then springs the list panel so that page n sits at x
        // -n*910. For example, index 2 moves the panel to -1820.
        if (!(index > 0))       index = 0;
        if (!(index < pageCount - 1))  index = pageCount - 1;
        SpringPanel.Begin(draglist.uiPanel.gameObject, new Vector3(-index * 910,0, 0), 10);
        pageIndex = index;
        if (setPagePrb)
            ResetPagePrb();
    }

    private void ResetPagePrb()
    {
        MailPagePrb temp;
        for (int i = 0; i < pageCount; i++)
        {
            temp = pageList[i].GetComponent<MailPagePrb>();
            if (i == pageIndex)
            {
                temp.setChoose(true);
            }
            else
                temp.setChoose(false);
        }
    }


    public void OnRechargeButtonClick(GameObject sender)
    {
        AssemblyCSharp.AudioUtil.playClickBtnSound();
        // When charging is closed, only an alert text is shown. Otherwise PayWindow is opened
        // through "menuOpen", and "DRLCloseWindow" is sent.
        if (MainWinUtil.isOpenCharge)
        {
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("PayWindow",0,0,null));
            AppFacade.getInstance().SendNotification("DRLCloseWindow", null);
        }
        else
        {
            OperateAlert.getInstance().show(LanUtil.getValue("105709"));
        }
    }

    public override void destroy()
    {
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("panicBuying",  "uiatlas"));
        // Removing the mediator stops "rPanicInfo" from reaching setData on this destroyed window.
        AppFacade.getInstance().RemoveMediator(AssemblyCSharp.PanicBuyingMediator.NAME);
        base.destroy();

        // bg is unloaded and destroyed after base.destroy, then set to null so a second call skips
        // this step.
        if (bg != null)
        {
            bg.Unload();
            Destroy(bg.gameObject);
            bg = null;
        }
    }

    void OnCloseClick(GameObject go)
    {
        destroy();
    }
}
