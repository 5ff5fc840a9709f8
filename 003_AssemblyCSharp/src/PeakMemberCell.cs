/*
 * Shows one team member's head icon, name, level and combat power. Start does nothing, so setData
 * is where the UI is built. isLeader must be set before setData, because initUI reads it there to
 * decide whether to add the leader badge.
 */
using UnityEngine;
using Proto;

public class PeakMemberCell : MonoBehaviour
{
    private UILabel lblName;
    private UILabel lblLvl;
    private UILabel lblBattle;
    private UISprite headIcon;
    public bool isLeader = false;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	private void initUI()
    {
        UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("peakVS", "bg3", "uiatlas"), 160, 0, 1, 1).SetDimensions(247, 74);
        if(isLeader)
            UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("peakVS", "team", "uiatlas"), -37, 24, 1, 1).depth = 2;
        lblName = UICreate.createNormalLabel(gameObject, "", 46, 29, 200, 30, 20, 1);//名称
        lblLvl = UICreate.createNormalLabel(gameObject, "", 46, 7, 200, 30, 20, 1);//等级
        lblBattle = UICreate.createNormalLabel(gameObject, "", 46, -12, 200, 30, 20, 1);//战力
    }

    public void setData(Proto.ProtoTeamer data)
    {
        // Every call runs initUI again and creates a new background and new labels. Only headIcon
        // is guarded against being created twice, and it keeps the career picked on the first
        // call.
        initUI();
        if (headIcon == null)
        {
            headIcon = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("peakVS", "career_f_" + data.role_career, "uiatlas"), 0, 0, 1, 1);
        }
        lblName.text = "名称:" + data.role_name;
        lblLvl.text = "等级:" + transLvl(data.role_level);
        lblBattle.text = "战斗力:" + data.role_force;
    }

    /// <summary>
    /// Levels above 1000 are split into lvl / 1000 and lvl % 1000 for a localized format string, so
    /// 2035 gives 2 and 35. Smaller levels get a suffix: 85 gives "85" plus the suffix. Exactly
    /// 1000 takes the else branch and gives 1000 % 1000 = 0, shown as "0" plus the suffix.
    /// </summary>
    private string transLvl(int lvl)
    {
        if (lvl > 1000)
        {
            return string.Format(LanUtil.getValue("100362"), lvl / 1000, lvl % 1000);
        }
        else
        {
            return lvl % 1000 + LanUtil.getValue("100363");
        }
    }
}
