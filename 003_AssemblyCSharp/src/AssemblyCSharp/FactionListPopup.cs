/*
 * Faction ranking popup that pages its rows from the server. OnStart registers a
 * FactionListMediator and builds the UI, and initUI ends with reqData, which sends
 * sCrystal_FactionList with the current page. The mediator passes the Proto50100633 reply to
 * setData, where page 1 replaces the list and later pages append. refreshCallBack asks for the
 * next page when the list scrolls to its end. destroy unregisters the mediator before the window
 * goes away, so later replies no longer reach it.
 */
using System.Collections.Generic;
using UnityEngine;
using Proto;
using AssemblyCSharp;

public class FactionListPopup : Window
{
    private DragList lstFaction;
    private FactionListMediator mediator;

    #region Window function

    protected override void OnStart()
    {
        gameObject.name = "factionListPopup";
        setSize(974, 535);
        // The mediator must be registered before initUI calls reqData, or the first reply would
        // have no receiver.
        mediator = new FactionListMediator(this);
        AppFacade.getInstance().RegisterMediator(mediator);
        initUI();
    }


    #endregion

    private void initUI()
	{
        content.transform.localPosition = new Vector3(178, -121, 0);
        //背景板
        UICreate.createUISprite(content, "defaultBaseboard2", 319, -205, null, null, 0).SetDimensions(920, 475);
        //标题背景
        UISprite spTitle = UICreate.createUISprite(content, "titleBg2", 323, 6, null, null, 0);
        spTitle.SetDimensions(845, 36);
        spTitle.depth = 2;
        UILabel label = UICreate.createLabel(content, LanUtil.getValue(110267), -32, 7, 100, 30, 20);
        label.depth = 3;
		UISprite buildBtnBg = UICreate.createUISprite(content, "defaultBaseboard6", 318, -220, null, null, 0);
		buildBtnBg.SetDimensions(885, 409);
		buildBtnBg.depth = 2;

        //排行列表
        lstFaction = new DragList(gameObject, new Vector4(0, -188, 862, 440), DragList.Horizontal, "dragList");

        lstFaction.setCell<FactionLisCell>(70, 580, 1, 1, 0, 0);
        lstFaction.setLocation(497, -169, 0);
        lstFaction.setBarVisible(false);
        lstFaction.isNeedToLoadNextData = true;
        lstFaction.autoRefreshNextPageCallBack = refreshCallBack;
        lstFaction.setAutoRefreshPos(323, -435);
        lstFaction.depth = this.getParentDepth() + 1;

        reqData();
	}

    private int currentPageIndex = 1;
    /// <summary>
    /// Starts at 1, so a scroll before the first reply moves the index to 2 and only shows the
    /// alert.
    /// </summary>
    private int totalPage = 1;

    public void refreshCallBack()
    {
        currentPageIndex++;

        if (currentPageIndex <= totalPage)
        {
            reqData();
        }
        else
        {
            OperateAlert.getInstance().show(LanUtil.getValue(7));
        }
    }

    public void reqData()
    {
        AppFacade.getInstance().SendNotification("sCrystal_FactionList", currentPageIndex);
    }

    public void setData(Proto50100633 data)
    {
        currentPageIndex = data.page_index;
        totalPage = data.total_page;
        var list = new List<object>();
        // DragList takes List<object>, so each league item is copied into a new untyped list.
        for (int i = 0; i < data.league_set.Count; i++) list.Add(data.league_set[i]);
        if (currentPageIndex == 1)
        {
            lstFaction.setListData(list);
            // Dragging is enabled only when more than one page exists; for example, total_page 1
            // keeps the list fixed.
            lstFaction.dragable(totalPage > 1);
        }
        else
        {
            lstFaction.addNewData(list);
        }
        lstFaction.refresh();
    }

    public override void destroy()
    {
        if (mediator != null)
        {
            AppFacade.getInstance().RemoveMediator(mediator.MediatorName);
            mediator = null;
        }
        base.destroy();
    }
}

namespace AssemblyCSharp
{
    /// <summary>
    /// List row for one ProtoLeagueItem: rank, name, level and force labels plus an enter button.
    /// </summary>
    public class FactionLisCell : DragListCell
    {
		private UILabel lblNo;
		private UILabel lblName;
		private UILabel lblLvl;
		private UILabel lblBattle;
		
		private Button btnEnter;
		
        protected override void createChildren()
        {
            base.createChildren();
			UICreate.createUISprite (gameObject, "cutoffRule", 0, -33, null, null, 0).SetDimensions (875, 2);
			lblNo = UICreate.createNormalLabel(gameObject, "1", -341, 7, 100, 30, 20,1);
            lblName = UICreate.createNormalLabel(gameObject, LanUtil.getValue(107489), 0, 0, 200, 30, 20, 1);
            lblName.pivot = UIWidget.Pivot.Center;
            lblName.transform.localPosition = new Vector3(-145 - 17, 0,-1);
			lblLvl = UICreate.createNormalLabel(gameObject, "55", -13, 7, 100, 30, 20,1);
			lblBattle = UICreate.createNormalLabel (gameObject, "100096", 114, 7, 100, 30, 20, 1);
			btnEnter = UICreate.createButton (gameObject, LanUtil.getValue(110266), 330, 0, 106, 52,24);
			btnEnter.effectStyle(UILabel.Effect.None, new Color(96 / 255f, 36 / 255f, 0 / 255f));
			btnEnter.setDepth(1);
			btnEnter.onClick = enter;
		}
		
		private void enter(GameObject g)
		{
			// Uses the row's current data item, so a click sends the league_index of whatever item
			// setData last showed.
			AppFacade.getInstance().SendNotification ("sEnterOtherFaction",(data as ProtoLeagueItem).league_index);
		}

        protected override void setData(object obj)
        {
			ProtoLeagueItem vo = obj as ProtoLeagueItem;
			lblNo.text = "" + vo.rank_index;
			// A null league_name shows as empty text instead of passing null to the label.
			lblName.text = vo.league_name == null ? "" : vo.league_name;
			lblLvl.text = "" + vo.league_lvl;
			lblBattle.text = "" + vo.league_force;
			// Rows of the player's own faction, matched by league_index against the faction index
			// in PlayerData, are drawn in green.
			if (vo.league_index == PlayerData.getInstance().data.factionVo.index)
			{
				lblNo.color = lblName.color = lblLvl.color = lblBattle.color = Color.green;
			}
        }
    }
}
