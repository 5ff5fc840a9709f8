/*
 * Builds the fund panel: a background, title art, description text and two FundDetailView cards,
 * week on the left and month on the right, kept in viewList in that order. SetData pushes
 * FundUtil.voList onto the cards by index. DestroySubviews tears down the cards before the title
 * sprites.
 */
using UnityEngine;
using System.Collections.Generic;

public class FundRootView : MonoBehaviour
{
	UISprite bgSprite;
	UIAtlasSimpleBg titleSprite;
	UIAtlasSimpleBg titleBg;
	UISprite descSprite;

	UILabel lblTitle;
	UILabel descLabel;
	UILabel tipsLabel;

	public FundDetailView weekView;
	public FundDetailView monthView;
	List<FundDetailView> viewList;

	public void CreateSubviews()
	{
		viewList = new List<FundDetailView>();

		bgSprite = UICreate.createUISprite(gameObject, "defaultBaseboard2", -1, -53);
		bgSprite.name = "BgSprite";
		bgSprite.SetDimensions(493, 470);
		bgSprite.depth = NGUITools.CalculateNextDepth(gameObject);
		
		titleSprite = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("fund", "title", "uiatlas"), -3, 208, 488, 44);
		titleSprite.name = "TitleSprite";
		titleSprite.depth = NGUITools.CalculateNextDepth(gameObject);
		
		descSprite = UICreate.createUISprite(gameObject, "defaultBaseboard6", 0, -175);
		descSprite.name = "DescSprite";
		descSprite.SetDimensions(478, 209);
		descSprite.depth = NGUITools.CalculateNextDepth(gameObject);

		lblTitle = UICreate.createLabel(gameObject, LanUtil.getValue(102506), -80, -91, 100, 30, 20);
		lblTitle.name = "lblTitle";
		lblTitle.fontSize = 24;
		lblTitle.effectStyle = UILabel.Effect.None;
		// The fixed depth 5 here and 4 for titleBg put the title label over its backing strip.
		lblTitle.depth = 5;

		// Three localized lines are joined with newlines, and ShrinkContent scales the text down
		// if it overflows the 452 by 166 box.
		string descStr = string.Format("{0}\n{1}\n{2}", LanUtil.getValue(102507), LanUtil.getValue(102508), LanUtil.getValue(102509));
		descLabel = UICreate.createLabel(gameObject, descStr, 0, 0, 100, 30, 20);
		descLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
		descLabel.spacingY = 10;
		descLabel.SetDimensions(452, 166);
		descLabel.transform.localPosition = new Vector3(-230, -194, 0);
		descLabel.name = "DescLabel";
		descLabel.depth = NGUITools.CalculateNextDepth(gameObject);
		UICreate.addlabelShadow(descLabel);

		titleBg = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("fund", "titlebg", "uiatlas"), -3, -90, 202, 32);
		titleBg.depth = 4;

		weekView = UICreate.create<FundDetailView>(gameObject, -121, 116);
		weekView.name = "WeekView";
		// baseDepth is set before CreateSubviews because that method reads it. The type is set
		// afterwards because its setter redraws widgets that CreateSubviews creates.
		weekView.baseDepth = NGUITools.CalculateNextDepth(gameObject);
		weekView.CreateSubviews();
		weekView.type = FundCardType.Week;
		viewList.Add(weekView);

		monthView = UICreate.create<FundDetailView>(gameObject, 121, 116);
		monthView.name = "MonthView";
		monthView.baseDepth = NGUITools.CalculateNextDepth(gameObject);
		monthView.CreateSubviews();
		monthView.type = FundCardType.Month;
		viewList.Add(monthView);
	}
	
	private void DestroyList()
	{
		if (viewList != null && viewList.Count != 0)
		{
			int count = viewList.Count;
			for (int i = 0; i < count; i++)
			{
				FundDetailView obj = viewList[i];
				obj.DestroySubiews();
			}
			viewList.Clear();
		}
	}
	
	public void DestroySubviews()
	{
		// The cards are cleaned first, and each one releases its own background sprite through
		// DestroySubiews.
		DestroyList();
		if (titleSprite != null)
		{
			titleSprite.Clean();
			titleSprite = null;
		}
		if (titleBg != null)
		{
			titleBg.Clean();
			titleBg = null;
		}
		
		
		bgSprite = null;
		descLabel = null;
	}

	public void SetData()
	{
		int count = FundUtil.voList.Count;
		// Entry i goes to card i, so the first VO drives the week card and the second drives the
		// month card.
		for (int i = 0; i < count; i++)
		{
			FundDetailView view = viewList[i];
			view.SetData(FundUtil.voList[i]);
		}
	}
}
