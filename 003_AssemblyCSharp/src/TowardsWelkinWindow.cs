/*
 * Shows the vote panel as pages, one per attacker id in TowardsWelkinVO.data.attackIdList, with
 * arrow buttons and page markers. OnStart registers TowardsWelkinMediator, builds the UI and sends
 * "s_GetVotePanelInfo" with id 0 and isClose 0; SetData then builds pages from the stored VoteData
 * and, while state is 1 and no arrow was clicked, moves forward by requesting the next page. Each
 * page change sends "s_GetVotePanelInfo" with that attacker's id, and destroy sends it with
 * isClose 1 after releasing the controls and before removing the mediator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class TowardsWelkinWindow : Window {
    private TowardsWelkinMediator mediator;
    private UISprite bg;
    private CustomInlayButton leftBtn;
    private CustomInlayButton rightBtn;
    private DragList dragList;
    private List<object> dataList;
    private GameObject MailPagePrb;
    private List<GameObject> pageList;
    public int pageCount;
    public int pageIndex;
    public static TowardsWelkinWindow instance;
    private UILabel tipsLabel;

    private bool isClick = false;

    /// <summary>
    /// The static instance points at the window constructed most recently.
    /// </summary>
    public TowardsWelkinWindow() {
        instance = this;
    }

    protected override void OnStart() {
        mediator = new TowardsWelkinMediator(this);
        AppFacade.getInstance().RegisterMediator(mediator);
        setSize(974, 535);
        gameObject.name = "TowardsWelkinWindow";
        dataList = new List<object>();
        pageList = new List<GameObject>();
        z = 485;
        setBGStyle("defaultBaseboard7");
        InitUI();
        Hashtable msg = new Hashtable();
        // id is boxed as a long because the receiving request code unboxes it with a (long) cast.
        msg["id"] = (long)0;
        msg["isClose"] = 0;
        AppFacade.getInstance().SendNotification("s_GetVotePanelInfo", msg);
        PopupUtil.SetTransparentBgZ(490);
    }

    private void InitUI() {
        bg = UICreate.createUISprite(gameObject, "defaultBaseboard2", 500f, -318);
        bg.type = UISprite.Type.Sliced;
        bg.depth = 0;
        bg.SetDimensions(935, 460);
        bg.name = "bg";
        leftBtn = UICreate.createCustomInlayButton(content, "leftBtn", "left_arrow", "left_arrow_gray", "", 65, -230, OnArrowClick, "mount");
        leftBtn.setDepth(2);
        rightBtn = UICreate.createCustomInlayButton(content, "rightBtn", "right_arrow", "right_arrow_gray", "", 935, -230, OnArrowClick, "mount");
        rightBtn.setDepth(2);

        dragList = new AssemblyCSharp.DragList(content, new Vector4(96, -196, 818, 478), DragList.Vertical, "VoteList");
        dragList.setCell<VoteCell>(400, 825, 1, 1, 0f, -160);
        dragList.setLocation(400, -58, -1);
        dragList.setBarVisible(false);
        dragList.depth = PopupUtil.getNewDepth();

        tipsLabel = UICreate.createLabel(content, LanUtil.getValue(107588), 625, -517, 100, 30, 20);
        tipsLabel.depth = 2;
        tipsLabel.fontSize = 22;
        tipsLabel.name = "tipsLabel";
    }

    /// <summary>
    /// Setting isClick stops the automatic page advance in SetData.
    /// </summary>
    private void OnArrowClick(GameObject go) {
        isClick = true;

        switch (go.name) {
            case "leftBtn":
                pageIndex--;
                // E.g. at page 0 a left click gives -1, shows the alert and returns to 0, yet
                // SetPage(0) still sends a new request.
                if (pageIndex < 0) {
                    OperateAlert.getInstance().show(LanUtil.getValue(107589));
                    pageIndex = 0;
                }
                SetPage(pageIndex);
                break;
            case "rightBtn":
                pageIndex++;
                if (pageIndex > pageCount - 1) {
                    OperateAlert.getInstance().show(LanUtil.getValue(107590));
                    pageIndex = pageCount - 1;
                }
                SetPage(pageIndex);
                break;
        }
    }

    public void SetPage(int index) {
        // An out-of-range index falls back to 0 rather than to the nearest page, e.g. pageCount 3
        // and index 5 give page 0.
        if (index > pageCount - 1 || index < 0) index = 0;
        Hashtable msg = new Hashtable();
        // attackIdList holds longs, so the boxed id already has the type the request expects.
        msg["id"] = TowardsWelkinVO.data.attackIdList[index];
        msg["isClose"] = 0;
        AppFacade.getInstance().SendNotification("s_GetVotePanelInfo", msg);
        pageIndex = index;
        ResetPagePrb();
    }

    private void CreatePage() {
        GameObject obj = UICreate.createGameObject(content, 487, -515, 0);
        obj.name = "pages";
        UIGrid grid = obj.AddComponent<UIGrid>();
        grid.cellWidth = 30;
        grid.cellHeight = 30;
        grid.pivot = UIWidget.Pivot.Center;

        string prefabName = "itemPage";
        for (int i = 0; i < pageCount; i++)
        {
            MailPagePrb = PrefabsUtil.getMailPagePrefab();
            MailPagePrb.transform.parent = obj.transform;
            // The x position grows with the markers already in pageList: the first lands at 215 +
            // 1 * 35 = 250, the next at 285.
            MailPagePrb.transform.localPosition = new Vector3(215 + (pageList.Count + 1) * 35, -435, 0);
            MailPagePrb.transform.localScale = Vector3.one;
            MailPagePrb.name = LanUtil.StringProfile(prefabName, i.ToString());
            pageList.Add(MailPagePrb);
        }
    }

    private void ResetPagePrb() {
        MailPagePrb t;
        // Only the marker at pageIndex is shown as chosen; the first pageCount entries of pageList
        // are visited.
        for (int j = 0; j < pageCount; j++) {
            t = pageList[j].GetComponent<MailPagePrb>();
            if (j == pageIndex) {
                t.setChoose(true);
            } else t.setChoose(false);
        }
    }

    public void SetData() {
        dataList = new List<object>();
        dataList.Add(TowardsWelkinVO.data);
        // An attacker with roleId 0 closes the window and shows an alert instead of building
        // pages.
        if (TowardsWelkinVO.data != null && TowardsWelkinVO.data.attackData != null && TowardsWelkinVO.data.attackData.roleId == 0) {
            destroy();
            OperateAlert.getInstance().show(LanUtil.getValue(107591));
        }
        else 
        {
            pageCount = TowardsWelkinVO.data.attackIdList.Count;

            // The arrows are shown only when there is at least one page.
            leftBtn.gameObject.SetActive((pageCount > 0));
            rightBtn.gameObject.SetActive((pageCount > 0));
            CreatePage();
            // While state is 1 and the player hasn't clicked, each reply advances one page,
            // stopping when pageIndex reaches 2 or the last page.
            if (TowardsWelkinVO.data.state == 1 && !isClick && pageIndex != 2 && pageIndex + 1 < pageCount) {
                SetPage(pageIndex = pageIndex + 1);
            }
            else
            {
                // The list is filled only when no further page is requested, so the shown VoteData
                // is the one for the final page.
                ResetPagePrb();
                dragList.setListData(dataList);
            }
        }
    }

    public override void destroy() {
        base.destroy();
        // isClick is cleared so the next opening resumes automatic paging.
        isClick = false;
        if (leftBtn != null) {
            leftBtn.dispose();
            leftBtn = null;
        }
        if (rightBtn != null) {
            rightBtn.dispose();
            rightBtn = null;
        }
        if (dragList != null) {
            dragList.dispose();
            dragList = null;
        }

        int i, count;
        // Marker objects are destroyed one by one before the list is dropped.
        if (pageList != null && pageList.Count > 0) {
            count = pageList.Count;
            for (i = 0; i < count; i++) {
                Destroy(pageList[i]);
            }
            pageList.Clear();
            pageList = null;
        }
        // isClose 1 is sent once the controls are released and before the mediator is removed.
        Hashtable msg = new Hashtable();
        msg["id"] = (long)0;
        msg["isClose"] = 1;
        AppFacade.getInstance().SendNotification("s_GetVotePanelInfo", msg);

        AppFacade.getInstance().RemoveMediator(mediator.MediatorName);
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("TowardsWelkin", "uiatlas"));
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("mount", "uiatlas"));
    }
} //class TowardsWelkinWindow
