/*
 * Boss page panel at index 4, titled by language key 110443. On creation it sends "sEnterBossPage"
 * if BossMainWindow.currentSelect is nonzero. Otherwise it sends "rEnterOtherPage" with a table
 * flagging first entry and its floor.
 */
using UnityEngine;
using System.Collections;
using AssemblyCSharp;

public class ItemFive : BossBasePanel
{
    public static bool is_fresh = false;
    public static bool is_redpoint = false;

    public override bool getRefresh()
    {
        return is_fresh;
    }
    /// <summary>
    /// The refresh flag is static, so every ItemFive instance shares it.
    /// </summary>
    protected override void SetRefresh(bool fresh)
    {
        base.SetRefresh(fresh);
        is_fresh = fresh;
    }

    protected override void createChildren()
    {
        base.createChildren();

        if (BossMainWindow.currentSelect != 0)
        {
            AppFacade.getInstance().SendNotification("sEnterBossPage");
        }
        else
        {
            Hashtable table = new Hashtable();
            table.Add("first", true);
            table.Add("floor", getIndex());
            AppFacade.getInstance().SendNotification("rEnterOtherPage", table);
        }
    }

    public override int getIndex()
    {
        return 4;
    }
    public override string getTitle()
    {
		return LanUtil.getValue(110443);
    }
}
