/*
 * Shows a paged, scrollable list of travel teams the player can join, with a check box that hides
 * full teams. On start the window builds its layout, registers its mediator and asks for the first
 * page by sending "sPeakTeamList" with {0, 0}. When the list scrolls to its end it sends {1,
 * filter flag} to ask for more. setData filters each received page and either fills an empty list
 * or appends to it. Toggling the check box clears the list and re-filters only the last stored
 * page, and destroy removes the mediator by name.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Proto;
using AssemblyCSharp;

public class PeakJoinTeamWindow :Window
{
    private DragList lstTeam;
    private CheckBox chkBox;
    PeakJoinTeamMediator mediator;
    List<Proto.ProtoTravelTeam> data;

    protected override void OnStart()
    {
        initUI();
        mediator = new PeakJoinTeamMediator(this);
        AppFacade.getInstance().RegisterMediator(mediator);
    }

    private void initUI()
    {
        setSize(680, 440);
        eo.depth = -1;
        setBGStyle("defaultBaseboard7");
        UICreate.createUISprite(content, "defaultBaseboard2",
            340,-180).SetDimensions(652, 325);
        UICreate.createUISprite(content, "defaultBaseboard6",
            340,-196).SetDimensions(635, 273);
        UICreate.createUISprite(content, "titleBg2",
            340,-39).SetDimensions(650, 33);

        UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS", "title_bg", "uiatlas"),
            340, 14, 1, 1);
        UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS", "join_team", "uiatlas"),
            357, 16, 1, 1).depth = 2;
        UICreate.createNormalLabel(content, "战队名", 63, -30, 130, 30, 20, 1);
        UICreate.createNormalLabel(content, "战队队长", 173, -30, 130, 30, 20, 1);
        UICreate.createNormalLabel(content, "平均战力", 313, -30, 130, 30, 20, 1);
        UICreate.createNormalLabel(content, "战队人数", 448, -30, 130, 30, 20, 1);
        UICreate.createNormalLabel(content, "操作", 580, -30, 130, 30, 20, 1);
        lstTeam = new DragList(gameObject, new Vector4(0, -115, 635, 273), DragList.Horizontal, "dragList");       
        lstTeam.setCell<JoinTeamListCell>(45, 635);
        lstTeam.setLocation(341, -131);
        lstTeam.isNeedToLoadNextData = true;
        lstTeam.autoRefreshNextPageCallBack = refreshCallBack;
        lstTeam.setAutoRefreshPos(323, -435);
        lstTeam.depth =  PopupUtil.z + 1;
        chkBox = UICreate.createCheckBox(content, "只显示未满人的战队", 27, -363);
        chkBox.setLabelColor(new Color(1, 1, 1));
        chkBox.setLabelEffect(UILabel.Effect.None);
        chkBox.onSelect = onSelect;

        // The first element is 0 here and 1 in refreshCallBack, which is how the two requests
        // differ. The filter flag starts at 0 because the box is unchecked when the window opens.
        AppFacade.getInstance().SendNotification("sPeakTeamList", new List<object>(){0,0});
    }

    /// <summary>
    /// Only the latest page is kept in data. With the box checked, teams whose teamer_amount is 3
    /// are skipped: a page with 2, 3 and 1 members gives two rows.
    /// </summary>
    public void setData(List<Proto.ProtoTravelTeam>  data)
    {        
        this.data = data;
        List<object> list = new List<object>();
        for (int i = 0;i <data.Count; i ++)
        {
            if (chkBox.Selected)
            {
                if (data[i].teamer_amount == 3)
                {
                    continue;
                }
            }
            list.Add(data[i]);
        }
        // An empty list takes the page through setListData; otherwise the rows are appended after
        // the existing ones.
        if(lstTeam.list.items.Count ==0) lstTeam.setListData(list);
        else lstTeam.addNewData(list);
        
    }
    /// <summary>
    /// Assumes every created cell is a JoinTeamListCell, which setCell arranged in initUI.
    /// </summary>
    public void update()
    {
        for (int i = 0; i < lstTeam.list.cellList.Count; i++)
        {
            (lstTeam.list.cellList[i] as JoinTeamListCell).update();
        }
    }

    private void refreshCallBack()
    {
        AppFacade.getInstance().SendNotification("sPeakTeamList", new List<object>(){1, chkBox.Selected?1:0});
    }

    /// <summary>
    /// Clearing the items first makes setData take the setListData path. Only the page stored by
    /// the last setData call is re-filtered, so rows from earlier pages are not added back.
    /// </summary>
    private void onSelect(CheckBox box, bool state)
    {
        lstTeam.list.items.Clear();
        setData(data);
    }
   

    public override void destroy()
    {
        base.destroy();
        // The string must match the name the mediator registered under, or the mediator stays
        // registered after the window closes.
        AppFacade.getInstance().RemoveMediator("PeakJoinTeamMediator");
    }
}
