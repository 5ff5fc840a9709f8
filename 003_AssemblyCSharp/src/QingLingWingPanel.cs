/*
 * A WingPanel named "QingLingWing" whose title comes from text key 106519. Its init builds the
 * children before sending S_GetWingInfo through the facade. A click handler turns button names
 * into wing notifications, and the remaining overrides only call the base class.
 */
using AssemblyCSharp;
using UnityEngine;

public class QingLingWingPanel : WingPanel
{
    protected override void OnStart()
    {
        gameObject.name = getEnglishTitle();
    }

    public override void init()
    {
        this.CreateChildren();
        AppFacade.getInstance().SendNotification("S_GetWingInfo");
    }

    /// <summary>
    /// Dispatches by GameObject name: activityBtn and lvlUpBtn both send S_LvlUpWing with the wing
    /// id of the inherited data, hideBtn sends S_ChangeWing with 0, and equipBtn sends S_ChangeWing
    /// with the wing id; any other name does nothing.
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
        return LanUtil.getValue(106519);
    }

    public override string getEnglishTitle()
    {
        return "QingLingWing";
    }

    internal void SetData()
    {
    }
}
