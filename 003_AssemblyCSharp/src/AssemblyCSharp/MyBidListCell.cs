/*
 * A row in the bet list that shows the round of a bet and a sentence describing it. createChildren
 * lays out a divider line and two centred labels, and setData fills them from a
 * ProtoTravelPeakBet. For example, promot_turns 8 gives the round text "8强赛".
 */
using UnityEngine;

using Proto;
namespace AssemblyCSharp
{
	public class MyBidListCell : DragListCell {

		private UILabel lblRound;
		private UILabel lblDetail;
		
		protected override void createChildren ()
		{
			base.createChildren ();
			UISprite line = UICreate.createUIAtlasSimpleBg (this.gameObject, UrlManager.ModuleAtlasPath ("peakVS", "line"), 0, -23,1,1);
			line.alpha = 0.5f;
			line.SetDimensions (615, 2);
			lblRound = UICreate.createNormalLabel (this.gameObject, "", 0, 0, 150, 30, 20);
			lblRound.pivot = UIWidget.Pivot.Center;
			lblRound.transform.localPosition = new Vector3(-204,-8,0);
			lblDetail = UICreate.createNormalLabel (this.gameObject, "", 0, 0, 425, 30, 20);
			lblDetail.pivot = UIWidget.Pivot.Center;
			lblDetail.transform.localPosition = new Vector3(72,-8,0);
		}
		protected override void  setData (object obj)
		{
			ProtoTravelPeakBet d = obj as ProtoTravelPeakBet;
			lblRound.text = string.Format("{0}强赛", d.promot_turns);
			// State 1 reads as still in progress. Any other state shows the same copper amount
			// twice: as a gain when the state is 2, and as a loss for every other value.
			if(d.state == 1)
				lblDetail.text = string.Format("下注【{0}】{1}铜钱,进行中...", d.team_name,d.copper);
			else
				lblDetail.text = string.Format("下注【{0}】{1}铜钱,{2}{1}铜钱", d.team_name,d.copper, d.state == 2 ?"获得" : "损失");
		}
	}
}
