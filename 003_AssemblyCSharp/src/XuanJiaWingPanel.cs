/*
 * A WingPanel whose GameObject is renamed "XuanTianWing" on start and whose title comes from text
 * key 106521. Its init builds the children and then sends S_GetWingInfo through the facade. Button
 * clicks map to level-up or change-wing notifications, and the other overrides only call the base
 * class.
 */
using UnityEngine;
using AssemblyCSharp;

public class XuanJiaWingPanel : WingPanel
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
    /// activityBtn and lvlUpBtn both send S_LvlUpWing with the inherited data's wing id; hideBtn
    /// sends S_ChangeWing with 0 and equipBtn sends it with the wing id; unmatched names fall
    /// through without effect.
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
        return LanUtil.getValue(106521);
    }

    public override string getEnglishTitle()
    {
        return "XuanTianWing";
    }

    internal void SetData()
    {
    }
}
