/*
 * A row in a team list that shows a team's name, leader, force and member count, with a join
 * button. Tapping the button while it is white sends a join request carrying the team's team_id.
 * It then opens a 0.5-second wait window. An update() call during that window marks the team as
 * applied and redraws the row. Cyan marks a row that cannot be joined: either setData found three
 * members or the team was already applied to.
 */
using UnityEngine;

using Proto;
namespace AssemblyCSharp
{
	public class JoinTeamListCell : DragListCell {
	
		private UILabel lblName;
		private UILabel lblLeader;
		private UILabel lblServerName;
		private UILabel lblBattle;
		private UILabel lblNum;
		private UILabel lblState;
		private UISprite btn;
		protected override void createChildren ()
		{
			base.createChildren ();
			UISprite line = UICreate.createUIAtlasSimpleBg (this.gameObject, UrlManager.ModuleAtlasPath ("peakVS", "line"), 0, -23,1,1);
			line.alpha = 0.5f;
			line.SetDimensions (615, 2);
			lblName = UICreate.createNormalLabel (this.gameObject, "", 0, 0, 150, 30, 20);
			lblName.pivot = UIWidget.Pivot.Center;
			lblName.transform.localPosition = new Vector3(-247,-5,-1);
			lblLeader = UICreate.createNormalLabel (this.gameObject, "", 0, 0, 150, 30, 20);
			lblLeader.pivot = UIWidget.Pivot.Center;
			lblLeader.transform.localPosition = new Vector3(-128,-5,-1);
			lblBattle = UICreate.createNormalLabel (this.gameObject, "", 0, 0, 150, 30, 20);
			lblBattle.pivot = UIWidget.Pivot.Center;
			lblBattle.transform.localPosition = new Vector3(12,-5,-1);
			lblNum = UICreate.createNormalLabel (this.gameObject, "", 0, 0, 150, 30, 20);
			lblNum.pivot = UIWidget.Pivot.Center;
			lblNum.transform.localPosition = new Vector3(143,-5,-1);

			btn = UICreate.createUISprite (this.gameObject, "chatInput", 260, 0, onJoin);
			btn.depth = 1;
			btn.SetDimensions (100, 34);
			lblState = UICreate.createNormalLabel (btn.gameObject, "申请加入", -42, 9, 100, 30, 21);
		}

		void onJoin(GameObject g)
		{
			// The button is white only when setData saw a team below three members that was not
			// yet applied to, so taps on cyan rows do nothing.
			if (btn.color == Color.white) {
				AppFacade.getInstance ().SendNotification (PushDefine.sPeakJoinTeam, (data as ProtoTravelTeam).team_id);
				// The wait flag stays true until check runs 0.5 seconds later through Invoke, and
				// update() acts only while it is set.
				wait = true;
				Invoke ("check", 0.5f);
			}
		}
		private bool wait = false;
		void check()
		{
			wait = false;
		}

		/// <summary>
		/// While wait is true, this sets is_apply to 1 on the bound data object and redraws through
		/// setData, so the button turns cyan and further taps are ignored. Once check has cleared
		/// wait, the call does nothing.
		/// </summary>
		public  void update()
		{
			if (wait) {
				(data as ProtoTravelTeam).is_apply = 1;
				setData (data);
			}
		}

		protected override void  setData (object obj)
		{
			ProtoTravelTeam d = obj as ProtoTravelTeam;
			lblName.text = d.team_name;
			lblLeader.text = d.leader_name;
			lblBattle.text = d.team_force.ToString ();
			lblNum.text = d.teamer_amount.ToString ();
			// For example, teamer_amount 3 gives cyan and 2 gives white; the is_apply branch below
			// can still override white.
			btn.color = d.teamer_amount == 3 ? new Color(0f, 1f, 1f) : Color.white;
			if (d.is_apply == 1) {
				lblState.text="已申请";
				btn.color = new Color(0f, 1f, 1f);
				// Moves the label from the x of -42 set in createChildren to -33 for the applied
				// text.
				lblState.transform.localPosition = new Vector3(-33f, 9f, 0f);
			}
		}
		
	}
}
