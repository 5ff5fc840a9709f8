using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Star chests of a demon-slaying chapter, three per chapter, for 8, 12 and 16 stars (type * 4 + 8,
/// as in ChestAwardDetail). showChapter asks for the chapter's stars ("sZhayaoAwardInfo"); a chest
/// that is reached and not yet drawn can be taken ("sGetZhanyaoAward" [chapter, stars]).
/// </summary>
public class ZhanyaoAwardWindow : Window
{
	private int chapter;
	private int selected;
	private UILabel starLabel;
	private Button[] chests = new Button[3];

	protected override void OnStart()
	{
		setSize(600, 350);
		starLabel = UICreate.createLabel(content, "", 30, -10, 300, 30, 22);
		starLabel.name = "starLabel";
		for (int i = 0; i < chests.Length; i++)
		{
			chests[i] = UICreate.createButton(content, (i * 4 + 8).ToString(), 60 + i * 170, -150, 125, 60, 24);
			chests[i].name = "chest" + i;
			chests[i].onClick = onChest;
			chests[i].enable = false;
		}
		AppFacade.getInstance().RegisterMediator(new ZhanyaoAwarMediator(ZhanyaoAwarMediator.NAME, this));
	}

	public void showChapter(int chapter)
	{
		this.chapter = chapter;
		AppFacade.getInstance().SendNotification("sZhayaoAwardInfo", chapter);
	}

	public void awardInfo(Proto.Proto50400933 info)
	{
		if (info == null) return;
		starLabel.text = info.total_star.ToString();
		for (int i = 0; i < chests.Length; i++)
		{
			int stars = i * 4 + 8;
			chests[i].enable = info.total_star >= stars && !info.drawed_star.Contains(stars);
		}
	}

	public void awardResult()
	{
		showChapter(chapter);
	}

	public void setSelected(int index)
	{
		selected = index;
	}

	private void onChest(GameObject go)
	{
		for (int i = 0; i < chests.Length; i++)
		{
			if (chests[i].gameObject == go) selected = i;
		}
		AppFacade.getInstance().SendNotification("sGetZhanyaoAward", new List<int> { chapter, selected * 4 + 8 });
	}

	public override void destroy()
	{
		AppFacade.getInstance().RemoveMediator(ZhanyaoAwarMediator.NAME);
		base.destroy();
	}
}
