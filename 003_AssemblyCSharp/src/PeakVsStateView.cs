/*
 * Shows the result window for one peak match between two teams. OnStart builds the background,
 * team name labels, promotion icons and a DragList of RoundListCell rows, then registers
 * PeakVsStateMediator. The mediator passes the body of each "rPeakCombatResult" notification to
 * setData. destroy unregisters the mediator again by its fixed NAME.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Proto;
using AssemblyCSharp;

/// <summary>
/// 本届巅峰战绩
/// </summary>


public class PeakVsStateMediator : PureMVC.Patterns.Mediator
{
    /// <summary>
    /// This is the registration key, used again when the window removes the mediator.
    /// </summary>
    public new const string NAME = "PeakVsStateMediator";

    public PeakVsStateMediator(object viewComponent)
        : base(NAME, viewComponent)
    {

    }

    public PeakVsStateWindow view
    {
        get { return ViewComponent as PeakVsStateWindow; }
    }

    public override System.Collections.Generic.IList<string> ListNotificationInterests()
    {
        IList<string> lst = new List<string>();
        lst.Add("rPeakCombatResult");
        return lst;
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        string name = notification.Name;
        object body = notification.Body;

        switch (name)
        {
            case "rPeakCombatResult":
                {
                    // A body that is not a Proto50101519 becomes null through the as cast.
                    view.setData(body as Proto50101519);
                    break;
                }
        }
    }
}

public class PeakVsStateWindow : Window
{
    DragList lstRound;
    UILabel lblTeamName1, lblTeamName2;
    UISprite promotIcon1, promotIcon2;

    PeakVsStateMediator mediator;


    protected override void OnStart()
    {
        initUI();

        // The mediator is registered after initUI so a result that arrives at once finds the
        // labels and list already built.
        mediator = new PeakVsStateMediator(this);
        AppFacade.getInstance().RegisterMediator(mediator);
    }

    void initUI()
    {

        setSize(688, 424);

        eo.depth = -1;

        setBGStyle("defaultBaseboard7");
        UICreate.createUISprite(content, "defaultBaseboard2", 342, -161, null, null).SetDimensions(665, 378);
        UICreate.createUISprite(content, "defaultBaseboard3", 341, -180, null, null).SetDimensions(652, 312);
        UICreate.createUISprite(content, "defaultBaseboard6", 341, -197, null, null).SetDimensions(635, 258);
        UICreate.createUISprite(content, "titleBg2", 341, -41, null, null).SetDimensions(600, 33);

        UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS", "battle", "uiatlas"), 341, -41).depth = 2;
        UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS", "title_bg", "uiatlas"), 341, 8).depth = 1;
        UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS", "result_1", "uiatlas"), 357, 16).depth = 2;

        promotIcon1 = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS", "promotion", "uiatlas"), 84, -38);
        promotIcon1.depth = 2;
        promotIcon1.gameObject.SetActive(false);

        promotIcon2 = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("peakVS", "promotion", "uiatlas"), 436, -38);
        promotIcon2.depth = 2;
        promotIcon2.gameObject.SetActive(false);


        lblTeamName1 = UICreate.createNormalLabel(content, "", 0, 0, 150, 30, 20);
        lblTeamName1.pivot = UIWidget.Pivot.Center;
        lblTeamName1.transform.localPosition = new Vector3(188, -42);

        lblTeamName2 = UICreate.createNormalLabel(content, "", 0, 0, 150, 30, 20);
        lblTeamName2.pivot = UIWidget.Pivot.Center;
        lblTeamName2.transform.localPosition = new Vector3(540, -42);


        lstRound = new DragList(gameObject, new Vector4(0, -100, 635, 223), DragList.Horizontal);
        lstRound.setCell<RoundListCell>(45, 635, 1, 1, 0);
        lstRound.setLocation(341, -140);
        lstRound.depth = PopupUtil.z + 1;
    }

    public void setData(Proto50101519 data)
    {
        lblTeamName1.text = data.left_team.team_name;
        lblTeamName2.text = data.right_team.team_name;

        // Each icon shows only beside the team whose id equals win_team_id; if neither team
        // matches, both icons stay hidden.
        promotIcon1.gameObject.SetActive(data.win_team_id == data.left_team.team_id);
        promotIcon2.gameObject.SetActive(data.win_team_id == data.right_team.team_id);

        List<object> lst = new List<object>();

        // The first row always holds promot_turns and fight_result as a summary entry.
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic["promot_turns"] = data.promot_turns;
        dic["fight_result"] = data.fight_result;
        lst.Add(dic);

        // Rows run with the last round first: with three winners the rows read turns 3, 2 and 1,
        // each flagged when the left team won it. When fight_result is 0, no round rows follow the
        // summary.
        for (int i = data.win_team_list.Count - 1; i >= 0; i--)
        {
            if (data.fight_result == 0)
                break;

            dic = new Dictionary<string, object>();
            dic["turns"] = i + 1;
            dic["leftResult"] = data.win_team_list[i] == data.left_team.team_id;
            dic["result"] = data.win_team_list[i];

            lst.Add(dic);
        }

        lstRound.setListData(lst);

    }

    public override void destroy()
    {
        base.destroy();

        // Unregistering by name stops notifications from reaching this closed window.
        AppFacade.getInstance().RemoveMediator(PeakVsStateMediator.NAME);
    }
}
