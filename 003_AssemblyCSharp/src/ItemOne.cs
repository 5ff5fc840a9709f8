/*
 * Boss page panel at index 0, titled by language key 110442. On creation it always sends
 * "sEnterBossPage" and never the "rEnterOtherPage" table. Its refresh flag is a static field
 * shared by all instances.
 */
using UnityEngine;
using AssemblyCSharp;

public class ItemOne : BossBasePanel {
    public static bool is_redpoint = false;
    public static bool is_fresh = false;

    protected override void createChildren()
    {
        base.createChildren();

        AppFacade.getInstance().SendNotification("sEnterBossPage");
    }

    protected override void SetRefresh(bool fresh)
    {
        base.SetRefresh(fresh);

        is_fresh = fresh;
    }

    public override int getIndex()
    {
        return 0;
    }

    public override bool getRefresh()
    {
        return is_fresh;
    }

    public override string getTitle()
    {
		return LanUtil.getValue(110442);
    }
}
