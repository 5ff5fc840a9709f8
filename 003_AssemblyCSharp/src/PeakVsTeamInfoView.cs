/*
 * Shows one peak match team's title and up to three member cards. OnStart builds a title and a
 * leader card, then registers PeakVsTeamInfoMediator. The mediator forwards each "rPeakTeamInfo"
 * notification body to setData, and destroy removes the mediator again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Proto;
using AssemblyCSharp;

public class PeakVsTeamInfoMediator : PureMVC.Patterns.Mediator
{
    public new const string NAME = "PeakVsTeamInfoMediator";

    public PeakVsTeamInfoMediator(object viewComponent)
        : base(NAME, viewComponent)
    {

    }

    public PeakVsTeamInfoWindow view
    {
        get { return ViewComponent as PeakVsTeamInfoWindow; }
    }

    public override System.Collections.Generic.IList<string> ListNotificationInterests()
    {
        IList<string> lst = new List<string>();
        lst.Add("rPeakTeamInfo");
        return lst;
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        string name = notification.Name;
        object body = notification.Body;

        switch (name)
        {
            case "rPeakTeamInfo":
                {
                    view.setData(body as Proto50101510);
                    break;
                }
        }
    }
}

public class PeakVsTeamInfoWindow:Window
{
    PeakTeamTitle teamTitle;
    PeakMemberCell teamCell1;
    GameObject container;
	
	PeakVsTeamInfoMediator mediator;

	protected override void OnStart()
    {
        initUI();

        mediator = new PeakVsTeamInfoMediator(this);
        AppFacade.getInstance().RegisterMediator(mediator);
    }

    void initUI()
    {
        setSize(375, 435);
		
		eo.depth = -1;
		
		setBGStyle("defaultBaseboard7");

        // Sizes are halved art dimensions: 716/2 and 780/2 give 358 by 390.
        UICreate.createUISprite(content, "defaultBaseboard2", 188, -55-112, null, null).SetDimensions(716/2, 780/2);
        UICreate.createUISprite(content, "defaultBaseboard1", 187, -168, null, null).SetDimensions(670/2, 714/2);

        UICreate.createUIAtlasSimpleBg(content.gameObject, UrlManager.ModuleAtlasPath("peakVS", "line", "uiatlas"), 196, -80, 632 / 2, 2).depth = 3;

        container = UICreate.createGameObject(content, -6f, 34, 0);
        // The cards sit on their own panel, three depths above the window's parent depth.
        container.AddComponent<UIPanel>().depth = getParentDepth()+3;
        teamTitle = UICreate.create<PeakTeamTitle>(this.container, 86f, -71f);
        teamCell1 = UICreate.create<PeakMemberCell>(this.container, 86f, -162f);
        teamCell1.isLeader = true;
    }

    public void setData(Proto50101510 data)
    {
        this.teamTitle.setData(data);

        // The first member fills the leader card, so teamer_list must not be empty. The second and
        // third members get new cards created here, placed 84 and 85 units further down the
        // column.
        teamCell1.setData(data.teamer_list[0]);
        if (data.teamer_list.Count >= 2)
        {
            UICreate.create<PeakMemberCell>(this.container, 86f, -246f).setData(data.teamer_list[1]);
        }
        if (data.teamer_list.Count >= 3)
        {
            UICreate.create<PeakMemberCell>(this.container, 86f, -331f).setData(data.teamer_list[2]);
        }
    }

    public override void destroy()
    {
        base.destroy();

        AppFacade.getInstance().RemoveMediator(PeakVsTeamInfoMediator.NAME);
    }
}
