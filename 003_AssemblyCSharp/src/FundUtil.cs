/*
 * Static store shared by the fund proxy and views. voList holds the latest per-card state and
 * getAwardTimes holds the number of claimable cards, alongside lookups from card type to sprite
 * name or localized text.
 */
using System.Collections.Generic;

public class FundUtil
{
	public static List<FundInfoVO> voList = new List<FundInfoVO>();

	public static int getAwardTimes = 0;

	public static int ActiveAwardNum = 0;
	
	/// <summary>
	/// Counts the cards whose buttonState is 1, caches that count in getAwardTimes and returns it;
	/// an empty list gives 0.
	/// </summary>
	public static int UpdateGetAwardTimes()
	{
		int times = 0;
		foreach (FundInfoVO vo in voList)
		{
			if (vo.buttonState == 1)
			{
				times ++;
			}
		}
		FundUtil.getAwardTimes = times;
		return times;
	}

	public static string GetTitleSpriteNameWithType(FundCardType type)
	{
		// Types other than Week and Month fall back to the week background, while the text lookups
		// below return an empty string.
		string name = "bg_week";
		switch (type)
		{
		case FundCardType.Week:
				name = "bg_week";
				break;
		    case FundCardType.Month:
			    name = "bg_month";
				break;
		}
		return name;
	}

	public static string GetPriceStringWithType(FundCardType type)
	{
		string name = "";
		switch (type)
		{
		case FundCardType.Week:
			name = LanUtil.getValue(102504);
			break;
		case FundCardType.Month:
			name = LanUtil.getValue(102505);
			break;
		}
		return name;
	}

	public static string GetFundNameWithType(FundCardType type)
	{
		string name = "";
		switch (type)
		{
		case FundCardType.Week:
			name = LanUtil.getValue(102512);
			break;
		case FundCardType.Month:
			name = LanUtil.getValue(102513);
			break;
		}
		return name;
	}
}
