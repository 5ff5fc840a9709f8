/*
 * A WingPanel that renames its GameObject to "HuanYaoWing" on start and takes its title from text
 * key 106518. Its init builds the children before sending S_GetWingInfo, and its data, change and
 * dispose overrides only call the base class.
 */
using AssemblyCSharp;

public class HuanYaoWingPanel : WingPanel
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
        return LanUtil.getValue(106518);
    }

    public override string getEnglishTitle()
    {
        return "HuanYaoWing";
    }
}
