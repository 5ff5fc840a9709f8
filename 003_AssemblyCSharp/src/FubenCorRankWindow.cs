using System.Collections.Generic;
using AssemblyCSharp;

/// <summary>
/// The cornucopia dungeon ranking. Asks for the ranking ("sCorRank", at most ten CorRankVo) and
/// lists rank, name and score.
/// </summary>
public class FubenCorRankWindow : Window
{
	private UILabel rankLabel;

	protected override void OnStart()
	{
		setSize(600, 450);
		rankLabel = UICreate.createLabel(content, "", 30, -10, 540, 380, 20);
		rankLabel.name = "rankLabel";
		rankLabel.pivot = UIWidget.Pivot.TopLeft;
		AppFacade.getInstance().RegisterMediator(new FubenCorRankMediator(this));
		AppFacade.getInstance().SendNotification("sCorRank");
	}

	public void setData(List<object> list)
	{
		if (list == null) return;
		string text = "";
		for (int i = 0; i < list.Count; i++)
		{
			CorRankVo vo = list[i] as CorRankVo;
			text += vo.rank + "  " + vo.roleName + "  " + vo.score + "\n";
		}
		rankLabel.text = text;
	}

	public override void destroy()
	{
		AppFacade.getInstance().RemoveMediator(FubenCorRankMediator.NAME);
		base.destroy();
	}
}
