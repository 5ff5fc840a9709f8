/*
 * Shows the activity ranking list and the local player's own row in a window. OnStart registers
 * the mediator, builds the widgets and then sends "s_GetWelkinRankInfo"; when the mediator sees
 * the stored reply it calls SetData, which feeds the drag list and own-row cell from
 * TowardsWelkinVO. The vote button closes this window and opens the vote window, and destroy
 * releases the list, the own-row cell, the mediator and the shared atlas.
 */
using Proto;
using UnityEngine;
using AssemblyCSharp;

public class TowardsWelkinRankWin : Window {
    private TowardsWelkinRankMediator mediator;
    private UILabel titleLabel;
    private UISprite ranktitleBg;
    private UISprite rankBg;
    private UISprite titleBg;
    private UISprite cellTitleBg;
    private UILabel cellTitle;
    private Button voteBtn;
    private UISprite myRankBg;
    private AssemblyCSharp.DragList dragList;
    private TwRankingCell myRanking;

    protected override void OnStart() {
        // The mediator is registered before the request is sent, so the reply notification already
        // has a listener.
        mediator = new TowardsWelkinRankMediator(this);
        AppFacade.getInstance().RegisterMediator(mediator);
        setSize(630, 500);
        setBGStyle("defaultBaseboard7");
        gameObject.name = "TowardsWelkinRankWin";

        InitUI();
        AppFacade.getInstance().SendNotification("s_GetWelkinRankInfo");
    }

    private void InitUI() {
        ranktitleBg = UICreate.createUISprite(content, "titleBg2", 315f, 23f);
        ranktitleBg.name = "ranktitleBg";
        ranktitleBg.SetDimensions(440, 35);
        ranktitleBg.depth = 0;
        titleLabel = UICreate.createLabel(content, LanUtil.getValue(107599), 0, 0, 100, 30, 20);
        titleLabel.depth = 3;
        titleLabel.pivot = UIWidget.Pivot.Center;
        titleLabel.fontSize = 24;
        titleLabel.name = "titleLabel";
        titleLabel.transform.localPosition = new Vector3(315f, 22);

        rankBg = UICreate.createUISprite(content, "defaultBaseboard2", 317, -186f);
        rankBg.name = "rankBg";
        rankBg.SetDimensions(594, 376);
        rankBg.depth = 0;

        cellTitleBg = UICreate.createUISprite(content, "titleBg2", 314f, -23);
        cellTitleBg.name = "cellTitleBg";
        cellTitleBg.SetDimensions(565, 40);
        cellTitleBg.depth = 2;
        cellTitle = UICreate.createLabel(content, LanUtil.getValue(107586), 75, -23, 100, 30, 20);
        cellTitle.depth = 3;
        cellTitle.fontSize = 20;
        cellTitle.name = "cellTitle";

        voteBtn = UICreate.createButton(content, LanUtil.getValue(107587), 315, -410, 125, 60, 24);
        voteBtn.name = "voteBtn";
        voteBtn.onClick = OnCheckVote;
            
        // The list draws each RankingData in a TwRankingCell inside the given area, with its
        // scroll bar hidden.
        dragList = new AssemblyCSharp.DragList(content, new Vector4(75, -184, 570, 280), DragList.Horizontal, "VoteList");
        dragList.setCell<TwRankingCell>(40, 550, 1, 1, 80f, -60);
        dragList.setLocation(240, -5, -1);
        dragList.setBarVisible(false);
        dragList.depth = PopupUtil.getNewDepth();

        myRankBg = UICreate.createUISprite(content, "defaultBaseboard6", 317, -350f);
        myRankBg.type = UISprite.Type.Sliced;
        myRankBg.name = "myRankBg";
        myRankBg.SetDimensions(575, 35);
        myRankBg.depth = 2;

        // The player's own row is a separate cell placed under the list, not an item within it.
        myRanking = UICreate.createGameObject(content, 240, -290, 0).AddComponent<TwRankingCell>();
        myRanking.name = "myRanking";
    }

    private void OnCheckVote(GameObject go) {
        // This window is destroyed first, removing its mediator, before the vote window is opened.
        destroy();
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("TowardsWelkinWindow", 0, 1));
    }

    /// <summary>
    /// Both values must be stored by the proxy before this runs; myRank may still hold an earlier
    /// reply's entry.
    /// </summary>
    internal void SetData() {
        dragList.setListData(TowardsWelkinVO.rankingData);
        myRanking.SetMySelfData(TowardsWelkinVO.myRank);
    }

    public override void destroy() {
        base.destroy();

        if (titleBg != null) {
            titleBg = null;
        }
        // dragList and myRanking are disposed and nulled so repeated destroy calls skip them.
        if (dragList != null) {
            dragList.dispose();
            dragList = null;
        }

        if (myRanking != null) {
            myRanking.clean();
            myRanking = null;
        }
        // Removing the mediator stops further SetData calls after the list has been disposed.
        AppFacade.getInstance().RemoveMediator(mediator.MediatorName);
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("TowardsWelkin", "uiatlas"));
    }
}
