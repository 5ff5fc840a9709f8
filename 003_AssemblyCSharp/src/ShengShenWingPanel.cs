/*
 * A WingPanel named "ShengShenWing" whose title comes from text key 106523. Its init builds the
 * children and then sends S_GetWingInfo. A click handler turns button names into level-up or
 * change-wing notifications, and its data, change and dispose overrides only call the base class.
 */
using AssemblyCSharp;
using UnityEngine;

public class ShengShenWingPanel : WingPanel
{
    protected override void OnStart()
    {
        gameObject.name = getEnglishTitle();
    }

    /// <summary>
    /// activityBtn and lvlUpBtn share one branch that sends S_LvlUpWing with the inherited data's
    /// wing id; hideBtn sends S_ChangeWing with 0, equipBtn sends it with the wing id, and other
    /// names are ignored.
    /// </summary>
    private void OnBtnClick(GameObject go)
    {
        switch (go.name)
        {
            case "activityBtn":
            case "lvlUpBtn":
                AppFacade.getInstance().SendNotification("S_LvlUpWing", data.wingId);
                break;
            case "hideBtn":
                AppFacade.getInstance().SendNotification("S_ChangeWing", 0);
                break;
            case "equipBtn":
                AppFacade.getInstance().SendNotification("S_ChangeWing", data.wingId);
                break;
        }
    }

    public override void init()
    {
        this.CreateChildren();
        AppFacade.getInstance().SendNotification("S_GetWingInfo");
    }

    public override void SetData(WingInfo data)
    {
        base.SetData(data);
    }

    public override void rChangeWing()
    {
        base.rChangeWing();
    }

    public override void dispose()
    {
        base.dispose();
    }

    public override bool isCreated()
    {
        return true;
    }

    public override string getTitle()
    {
        return LanUtil.getValue(106523);
    }

    public override string getEnglishTitle()
    {
        return "ShengShenWing";
    }
}
