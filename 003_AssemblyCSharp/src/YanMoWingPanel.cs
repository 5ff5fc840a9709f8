/*
 * A WingPanel named "YanMoWing" whose title comes from text key 106522. Its init builds the
 * children before sending S_GetWingInfo. A click handler maps button names to wing notifications,
 * and its data, change and dispose overrides only call the base class.
 */
using AssemblyCSharp;
using UnityEngine;

public class YanMoWingPanel : WingPanel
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
    /// Both activityBtn and lvlUpBtn send S_LvlUpWing with the inherited data's wing id; hideBtn
    /// sends S_ChangeWing with 0, equipBtn sends it with the wing id, and any other name does
    /// nothing.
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
        return LanUtil.getValue(106522);
    }

    public override string getEnglishTitle()
    {
        return "YanMoWing";
    }
}
