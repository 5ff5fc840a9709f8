/*
 * Header showing a team's icon, name, average power and server. The two setData overloads fill it
 * from two message types that carry the same fields.
 */
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;
using Ionic.Zlib;
using Proto;

public class PeakTeamTitle : MonoBehaviour
{
    private UILabel lblName;
    private UILabel lblServerName;
    private UILabel lblBattle;
    UISprite grid;
    UISprite teamIcon;


    private void initUI()
    {
        grid = UICreate.createUISprite(gameObject, "single_grid", 0, 0);
        grid.SetDimensions(76, 76);
        lblName = UICreate.createNormalLabel(gameObject, "", 46, 30, 200, 30, 20, 1);//名称
        lblBattle = UICreate.createNormalLabel(gameObject, "", 46, 8, 200, 30, 20, 1);//战斗力
        lblServerName = UICreate.createNormalLabel(gameObject, "", 46, -12, 200, 30, 20, 1);//服务器      
    }

    public void setData(Proto.Proto50101510 data)
    {
        // Every call runs initUI and creates a new grid and new labels. teamIcon is created only
        // on the first call and is attached to the grid made then. The icon name adds 1 to
        // team_icon, so 2 loads "team_3".
        initUI();
        if (teamIcon == null)
        {
            teamIcon = UICreate.createUIAtlasSimpleBg(grid.gameObject, UrlManager.ModuleAtlasPath("peakVS", "team_" + (data.team_icon+1), "uiatlas"), 0, 0, 1, 1);
            teamIcon.depth = 2;
        }
        lblName.text = "战队名称:" + data.team_name;
        lblBattle.text = "平均战力:" + data.team_force;
        lblServerName.text = "服务器:" + data.server_name;
    }

    public void setData(ProtoTravelTeam data)
    {
        initUI();
        if (teamIcon == null)
        {
            teamIcon = UICreate.createUIAtlasSimpleBg(grid.gameObject, UrlManager.ModuleAtlasPath("peakVS", "team_" + (data.team_icon + 1), "uiatlas"), 0, 0, 1, 1);
            teamIcon.depth = 2;
        }
        lblName.text = "战队名称:" + data.team_name;
        lblBattle.text = "平均战力:" + data.team_force;
        lblServerName.text = "　服务器:" + data.server_name;
    }
}
