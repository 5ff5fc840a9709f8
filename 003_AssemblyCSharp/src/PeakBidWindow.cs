/*
 * A betting window for a match between two teams, fed by a mediator registered in OnStart and
 * removed by name in destroy. setData is called twice, first for the left team and then for the
 * right; setBidList supplies three bet amounts and setTurns supplies the round. Clicking a team
 * panel picks the team and clicking an amount picks the bet. The bid button checks copper, asks
 * for confirmation, then sends turns, team and amount together.
 */
using UnityEngine;
using System.Collections.Generic;
using Proto;
using AssemblyCSharp;
public class PeakBidWindow : Window
{
    /// <summary>
    /// The bet amount currently chosen, parsed from the selected amount button's name.
    /// </summary>
    private int copper = 0;

    private Button btnBid;
    private PeakTeamTitle teamTitle1, teamTitle2;
    private PeakMemberCell teamCell1, teamCell2;
    private UISprite btn1, btn2, btn3, bg, bg1, bg2_1, bg2_2, select_bg;
    private UIAtlasSimpleBg select_bg2;
    private GameObject container;
    private PeakVsBidMediator mediator;
    private Proto50101510 data1, data2;
    /// <summary>
    /// The team the bet goes to; it defaults to the first team once that team's data arrives.
    /// </summary>
    private long selectTeam = 0;
    private int turns;

    protected override void OnStart()
    {
        initUI();
        mediator = new PeakVsBidMediator(this);
        AppFacade.getInstance().RegisterMediator(mediator);
    }

    void initUI()
    {
        setSize(890, 555);
        eo.depth = -1;

        setBGStyle("defaultBaseboard7");
        bg = UICreate.createUISprite(content, "defaultBaseboard2", 444, -230);
        bg.SetDimensions(867, 510);
        bg1 = UICreate.createUISprite(content, "defaultBaseboard3", 445, -202);
        bg1.SetDimensions(858, 375);
        bg1.depth = bg.depth + 1;

        bg2_1 = UICreate.createUISprite(content, "defaultBaseboard1", 193, -202, onClick);
        bg2_1.SetDimensions(335, 357);
        bg2_1.depth = bg1.depth + 1;
        bg2_2 = UICreate.createUISprite(content, "defaultBaseboard1", 697, -202, onClick);
        bg2_2.SetDimensions(335, 357);
        bg2_2.depth = bg1.depth + 1;
        UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS", "title_bg", "uiatlas"), 428, 5).depth = 2;
        UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS", "guess", "uiatlas"), 443, 12).depth = 3;
        UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS", "opponent", "uiatlas"), 444, -200).depth = 2;
        UICreate.createUIAtlasSimpleBg(content.gameObject, UrlManager.ModuleAtlasPath("peakVS", "line", "uiatlas"), 196, -115, 316, 2).depth = 4;
        UICreate.createUIAtlasSimpleBg(content.gameObject, UrlManager.ModuleAtlasPath("peakVS", "line", "uiatlas"), 707, -115, 316, 2).depth = 4;

        UICreate.createNormalLabel(content, "[1b241b]下注金额:[-]", 160, -406, 150, 30, 24, 5);

        container = UICreate.createGameObject(content, 0, 0, 0);
        UIPanel p = container.AddComponent<UIPanel>();
        // A separate panel three depths above the parent keeps the team titles and member cells
        // drawn above the window's backgrounds.
        p.depth = getParentDepth() + 3;

        teamTitle1 = UICreate.create<PeakTeamTitle>(container, 86, -71);
        teamTitle2 = UICreate.create<PeakTeamTitle>(container, 590, -71);
        teamCell1 = UICreate.create<PeakMemberCell>(container, 86, -162);
        teamCell1.isLeader = true;
        teamCell2 = UICreate.create<PeakMemberCell>(container, 590, -162);
        // The selection frame starts over the left panel, at the same position as bg2_1, matching
        // selectTeam's default of the first team.
        select_bg = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS", "select_bg", "uiatlas"), 193, -202);
        select_bg.depth = 5;
        select_bg.SetDimensions(340, 365);
        select_bg2 = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS", "select_bg", "uiatlas"), 322, -413);
        select_bg2.SetDimensions(106, 64);
        select_bg2.depth = 5;
        select_bg2.SetLocScale(1f, 0.58f, 1f);

        btn1 = UICreate.createUISprite(content, "chatInput", 322, -413, onSelect, null, 3);
        btn1.SetDimensions(100, 34);
        UICreate.createNormalLabel(btn1.gameObject, "", -31, 9, 100, 30, 21, btn1.depth + 1);
        btn2 = UICreate.createUISprite(content, "chatInput", 443, -413, onSelect, null, 3);
        btn2.SetDimensions(100, 34);
        UICreate.createNormalLabel(btn2.gameObject, "", -31, 9, 100, 30, 21, btn2.depth + 1);
        btn3 = UICreate.createUISprite(content, "chatInput", 562, -413, onSelect, null, 3);
        btn3.SetDimensions(100, 34);
        UICreate.createNormalLabel(btn3.gameObject, "", -31, 9, 100, 30, 21, btn3.depth + 1);

        btnBid = UICreate.createButton(content, "下 注", 443, -464, 100, 57, 24);
        btnBid.onClick = onBid;
    }

    public void setData(Proto50101510 data)
    {
        // The first reply fills the left side and becomes the default selection; every later reply
        // fills the right side and replaces data2. teamer_list needs at least one entry. Members
        // after the leader get new cells created further down the same column.
        if (data1 == null)
        {
            data1 = data;
            selectTeam = data.team_id;

            teamTitle1.setData(data);
            teamCell1.setData(data.teamer_list[0]);
            if (data.teamer_list.Count > 1) UICreate.create<PeakMemberCell>(container, 86, -246).setData(data.teamer_list[1]);
            if (data.teamer_list.Count > 2) UICreate.create<PeakMemberCell>(container, 86, -331).setData(data.teamer_list[2]);
        }
        else
        {
            data2 = data;

            teamTitle2.setData(data);
            teamCell2.setData(data.teamer_list[0]);
            if (data.teamer_list.Count > 1) UICreate.create<PeakMemberCell>(container, 590, -246).setData(data.teamer_list[1]);
            if (data.teamer_list.Count > 2) UICreate.create<PeakMemberCell>(container, 590, -331).setData(data.teamer_list[2]);
        }

    }

    public void setBidList(List<int> list)
    {
        // Needs at least three amounts. Each amount is stored as the button's name so onSelect can
        // parse it back, and shown in the button's first child label. The first amount is selected
        // by default.
        btn1.name = list[0].ToString();
        btn1.transform.GetChild(0).GetComponent<UILabel>().text = btn1.name;
        btn2.name = list[1].ToString();
        btn2.transform.GetChild(0).GetComponent<UILabel>().text = btn2.name;
        btn3.name = list[2].ToString();
        btn3.transform.GetChild(0).GetComponent<UILabel>().text = btn3.name;

        onSelect(btn1.gameObject);
    }

    void onClick(GameObject g)
    {
        select_bg.transform.localPosition = g.transform.localPosition;
        // The panels sit at x 193 and 697, so any x above 193 means the right team. data2 must
        // already be set when the right panel is clicked.
        if (g.transform.localPosition.x > 193) selectTeam = data2.team_id;
        else selectTeam = data1.team_id;
    }

    void onSelect(GameObject g)
    {
        select_bg2.transform.localPosition = g.transform.localPosition;
        copper = int.Parse(g.name);
    }

    void onBid(GameObject g)
    {
        // Copper and bound copper are summed, so a bet of 1000 passes with 600 of each but fails
        // with 400 and 500.
        if (PlayerData.getInstance().data.moneyData.copper + PlayerData.getInstance().data.moneyData.bind_coppper < this.copper)
            OperateAlert.getInstance().show("铜钱不足");
        else MyAlert.getInstance().showWindow(string.Format("[1a251b]是否下注[00ff00]{0}[-]战队[00ff00]{1}[-]铜钱?[-]", selectTeam == data1.team_id ? data1.team_name : data2.team_name, copper), bid, "");
    }

    private void bid()
    {
        // Sends the list in the order turns, team id, amount; turns stays 0 unless setTurns ran
        // first.
        AppFacade.getInstance().SendNotification("sPeakBid", new List<object> { turns, selectTeam, copper });
    }

    public void setTurns(int turns)
    {
        this.turns = turns;
    }

    public override void destroy()
    {
        base.destroy();
        AppFacade.getInstance().RemoveMediator("PeakVsBidMediator");
    }
}
