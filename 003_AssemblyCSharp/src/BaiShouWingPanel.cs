/*
 * A WingPanel whose start renames its GameObject to "BaiShouWing". Its init builds the children
 * and then sends S_GetWingInfo through the facade, and its data, change and dispose overrides only
 * call the base class.
 */
using Proto;
using UnityEngine;
using AssemblyCSharp;

public class BaiShouWingPanel : WingPanel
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
        // The title is looked up through LanUtil by a numeric text key; each wing panel uses its
        // own key.
        return LanUtil.getValue(106520);
    }

    public override string getEnglishTitle()
    {
        return "BaiShouWing";
    }

    internal void SetData()
    {
    }
}
