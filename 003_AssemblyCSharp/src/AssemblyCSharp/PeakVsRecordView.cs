/*
 * Defines two row types for peak match DragLists. RankListCell shows a team's rank, name, force
 * and worth from a ProtoTravPeakWorth. RecordListCell shows one match record from a
 * ProtoMilitaryExploits. Each type builds its divider line and labels once in createChildren, then
 * fills them in setData whenever a row gets data.
 */
using UnityEngine;
using Proto;
using AssemblyCSharp;

namespace AssemblyCSharp
{
	// 巅峰赛战报
	public class RankListCell : DragListCell
	{
		UILabel lblNo;
		UILabel lblName;
		UILabel lblBattle;
		UILabel lblScore;

        protected override void createChildren()
        {
            base.createChildren();

            UISprite sprite = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("peakVS", "line", "uiatlas"), 0, -23);
            sprite.alpha = 0.5f;
            sprite.SetDimensions(540, 2);

            lblNo = UICreate.createNormalLabel (gameObject, "1", 0, 0, 150, 30, 20);
            lblNo.pivot = UIWidget.Pivot.Center;
            lblNo.transform.localPosition = new Vector3(-204, -8);

            lblName = UICreate.createNormalLabel (gameObject, "战队名", 0, 0, 425, 30, 20);
            lblName.pivot = UIWidget.Pivot.Center;
            lblName.transform.localPosition = new Vector3(-68, -8);

            lblBattle = UICreate.createNormalLabel(gameObject, "7876766", 0, 0, 425, 30, 20);
            lblBattle.pivot = UIWidget.Pivot.Center;
            lblBattle.transform.localPosition = new Vector3(74, -8);

            lblScore = UICreate.createNormalLabel(gameObject, "66666666", 0, 0, 425, 30, 20);
            lblScore.pivot = UIWidget.Pivot.Center;
            lblScore.transform.localPosition = new Vector3(209, -8);
        }

		protected override void setData(object obj)
		{
			ProtoTravPeakWorth data = obj as ProtoTravPeakWorth;

			// Numbers become text by concatenating them with an empty string.
			lblNo.text = data.rank + "";
			lblName.text = data.team_name;
			lblBattle.text = data.team_force + "";
			lblScore.text = data.worth + "";
		}
	}
	
	public class RecordListCell : DragListCell
	{
		UILabel lblRound;
		UILabel lblName;
		
		UILabel lblScore;
		UILabel lblResult;

        protected override void createChildren()
        {
            base.createChildren();

            UISprite sprite = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("peakVS", "line", "uiatlas"), 0, -23);
            sprite.alpha = 0.5f;
            sprite.SetDimensions(540, 2);
		
            lblRound = UICreate.createNormalLabel (gameObject, "", 0, 0, 150, 30, 20);
            lblRound.pivot = UIWidget.Pivot.Center;
            lblRound.transform.localPosition = new Vector3(-205, -3);

            lblName = UICreate.createNormalLabel (gameObject, "", 0, 0, 150, 30, 20);
            lblName.pivot = UIWidget.Pivot.Center;
            lblName.transform.localPosition = new Vector3(-65, -3);

            lblScore = UICreate.createNormalLabel (gameObject, "", 51, 8, 100, 30, 20);
            lblResult = UICreate.createNormalLabel (gameObject, "", 193, 8, 100, 30, 20);
        }

		protected override void setData(object obj)
		{
			ProtoMilitaryExploits data = obj as ProtoMilitaryExploits;
			
			// Type codes above 10000 are elimination rounds numbered by the remainder, so 10003
			// reads as round 3. The value 2 is the final. Any other value is shown as a top-N
			// stage, so 16 reads as the top-16 stage.
			if(data.type > 10000)
				lblRound.text = string.Format("淘汰赛第{0}轮", (data.type % 10000));
			else if(data.type == 2)
				lblRound.text = "冠军赛";
			else
				lblRound.text = string.Format("{0}强赛", data.type);
			
			lblName.text = data.team_name;
			// The score reads wins:losses, for example 3:1.
			lblScore.text = data.win_times + ":" + data.loss_times;

            lblResult.text = data.result == 1 ? "胜" : "负";

            // Result 1 means a win and 0 an ongoing match; any other value shows as a loss.
            if (data.result == 0) lblResult.text = "进行中...";

            // Only a win is green; ongoing and lost rows both turn red.
            if (data.result == 1)
            {
                lblScore.color = lblResult.color = Color.green;
            }
            else
            {
				lblScore.color = lblResult.color = Color.red;
			}
		}
	}
}
