/*
 * Boss page panel at index 3, titled by language key 110444. On creation it sends "sEnterBossPage"
 * when a page is already selected. Otherwise it sends "rEnterOtherPage" with first and floor 3.
 */
using UnityEngine;
using System.Collections;
using AssemblyCSharp;

public class ItemFour : BossBasePanel
{
	public static bool is_fresh=false;
	public static bool is_redpoint=false;
	
	public override bool getRefresh()
    {
		return is_fresh;
	}
    /// <summary>
    /// The refresh flag is static, so it is shared across instances.
    /// </summary>
    protected override void SetRefresh(bool fresh)
    {
        base.SetRefresh(fresh);
        is_fresh = fresh;
    }

	protected override void createChildren ()
	{
		base.createChildren ();
		
		if (BossMainWindow.currentSelect != 0) {
			AppFacade.getInstance().SendNotification("sEnterBossPage");
		} else {
			Hashtable table = new Hashtable ();
			table.Add ("first", true);
			table.Add ("floor", getIndex ());
			AppFacade.getInstance ().SendNotification ("rEnterOtherPage", table);
		}
		// While a newbie guide is running, the guide is pointed at this panel's button.
		CheckNewbie ();
	}

    public override int getIndex()
    {
        return 3;
    }
    public override string getTitle()
    {
		return LanUtil.getValue(110444);
    }
	
	private void CheckNewbie()
	{
		if(NewBieUtil.IsGuiding())
			NewBieUtil.ShowGuiding(m_button,NewBieUtil.GuideOver,1,0.01f);
	}
}
