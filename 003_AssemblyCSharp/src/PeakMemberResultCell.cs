/*
 * Shows one side's combat result: team icon, team name, average power, survivors and remaining HP
 * percent. All of it is read once from PeakVSData.combatResultData when the component starts.
 * isWin picks the win_* or loss_* fields, so both isWin and combatResultData must be set before
 * Start runs. Later changes to combatResultData do not update the labels.
 */
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;
using Ionic.Zlib;

public class PeakMemberResultCell : MonoBehaviour
{
    private UILabel lblName;
    private UILabel lblBattle;
    private UILabel lblLeft;
    private UILabel lblHp;
    private UISprite teamIcon;
    public bool isWin = false;
	// Use this for initialization
	void Start ()
    {
        initUI();
	}

    private void initUI()
    {
        UICreate.createUISprite(gameObject, "single_grid", 0, 0).SetDimensions(76, 76);
        if (isWin)
        {
            // The icon name adds 1 to the stored index, so win_team_icon 0 loads "team_1".
            teamIcon = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("peakVS", "team_" + (PeakVSData.combatResultData.win_team_icon+1), "uiatlas"), 0, 0, 1, 1);
            teamIcon.depth = 2;                       
            lblName = UICreate.createNormalLabel(gameObject, "战队:" + PeakVSData.combatResultData.win_team_name, 55, 44, 200, 30, 20, 1);
            lblBattle = UICreate.createNormalLabel(gameObject, "平均战力:" + PeakVSData.combatResultData.win_team_force, 55, 20, 200, 30, 20, 1);
            lblLeft = UICreate.createNormalLabel(gameObject, "存活人数:" + PeakVSData.combatResultData.win_alive_teamer, 55, -2, 200, 30, 20, 1);
            // The stored number is placed before a literal percent sign, so a value of 45 shows as
            // 45%.
            lblHp = UICreate.createNormalLabel(gameObject, string.Format("剩余血量比:{0}%", PeakVSData.combatResultData.win_left_blood), 55, -25, 200, 30, 20, 1);
            
        }
        else
        {
            teamIcon = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("peakVS", "team_" + (PeakVSData.combatResultData.win_team_icon + 1), "uiatlas"), 0, 0, 1, 1);
            teamIcon.depth = 2;
            lblName = UICreate.createNormalLabel(gameObject, "战队:" + PeakVSData.combatResultData.loss_team_name, 55, 44, 200, 30, 20, 1);
            lblBattle = UICreate.createNormalLabel(gameObject, "平均战力:" + PeakVSData.combatResultData.loss_team_force, 55, 20, 200, 30, 20, 1);
            lblLeft = UICreate.createNormalLabel(gameObject, "存活人数:" + PeakVSData.combatResultData.loss_alive_teamer, 55, -2, 200, 30, 20, 1);
            lblHp = UICreate.createNormalLabel(gameObject, string.Format("剩余血量比:{0}%", PeakVSData.combatResultData.loss_left_blood), 55, -25, 200, 30, 20, 1);
        }
    }
}
