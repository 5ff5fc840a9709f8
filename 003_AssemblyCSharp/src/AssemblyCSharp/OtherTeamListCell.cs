/*
 * Draws one row of the other-teams list. createChildren builds a fixed background, five centred
 * labels and a view button once. setData fills the labels from a ProtoTravelTeam each time the row
 * is bound to an item. The view button reads team_id from that same bound item to ask for the
 * team's details.
 */
using UnityEngine;
using Proto;

namespace AssemblyCSharp
{
    /// <summary>
    /// 队伍列表
    /// </summary>
    public class OtherTeamListCell : DragListCell
    {
        private UILabel lblName, lblLeader, lblServerName, lblBattle, lblNum;

        protected override void createChildren()
        {
            base.createChildren();

            // The 1023x38 background matches the 1023 cell width OtherTeamPanel passes to setCell,
            // so each row spans the list width.
            UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("peakVS", "baseBoard", "uiatlas"), 0, 0).SetDimensions(1023, 38);
            lblName = UICreate.createNormalLabel(gameObject, "", 0, 0, 200, 30);
            lblName.pivot = UIWidget.Pivot.Center;
            lblName.transform.localPosition = new Vector3(-423, 0, -1);
            lblLeader = UICreate.createNormalLabel(gameObject, "", 0, 0, 200, 30);
            lblLeader.pivot = UIWidget.Pivot.Center;
            lblLeader.transform.localPosition = new Vector3(-238, 0, -1);
            lblBattle = UICreate.createNormalLabel(gameObject, "", 0, 0, 150, 30);
            lblBattle.pivot = UIWidget.Pivot.Center;
            lblBattle.transform.localPosition = new Vector3(-46, 0, -1);
            lblServerName = UICreate.createNormalLabel(gameObject, "", 0, 0, 150, 30);
            lblServerName.pivot = UIWidget.Pivot.Center;
            lblServerName.transform.localPosition = new Vector3(115, 0, -1);
            lblNum = UICreate.createNormalLabel(gameObject, "", 0, 0, 150, 30);
            lblNum.pivot = UIWidget.Pivot.Center;
            lblNum.transform.localPosition = new Vector3(276, 0, -1);
            UISprite btnInfo = UICreate.createUISprite(gameObject, "chatInput", 440, 0, onInfo);
            btnInfo.depth = 1;
            btnInfo.SetDimensions(84, 34);
            UICreate.createNormalLabel(btnInfo.gameObject, "查 看", -21, 8, 100, 30);
        }

        private void onInfo(GameObject g)
        {
            // Opens the team-info module first, then sends the request with the bound item's
            // team_id. data comes from DragListCell and is cast with as, so an item that is not a
            // ProtoTravelTeam gives null and reading team_id throws.
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("peakVsTeamInfo"));
            AppFacade.getInstance().SendNotification("sPeakTeamInfo", (data as ProtoTravelTeam).team_id);
        }

        protected override void setData(object obj)
        {
            // obj must be a ProtoTravelTeam; with as, any other type yields null and the first
            // field access throws. Force and member count are shown through ToString as plain
            // integers.
            ProtoTravelTeam t = obj as ProtoTravelTeam;
            lblName.text = t.team_name;
            lblLeader.text = t.leader_name;
            lblBattle.text = t.team_force.ToString();
            lblServerName.text = t.server_name;
            lblNum.text = t.teamer_amount.ToString();
        }
    }
}
