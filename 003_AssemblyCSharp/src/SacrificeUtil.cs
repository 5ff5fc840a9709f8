/*
 * Holds the sacrifice request payload, lookups for ball types, and the static state shared by the
 * proxy and the panels. The lookups map a SacrificeBallType to sprite names, localized names and
 * effect keys. They also map a sprite name or the open-type string back to an index from 0 to 4.
 * Unmatched input falls back to the gold entry or index 0.
 */
using UnityEngine;

/// <summary>
/// Request payload: ball index, with type 0 for normal and 1 for advanced as set by
/// SacrificeInfoPanel.
/// </summary>
public class SacrificeSendVO
{
	public int index;

	public int type;
}

public class SacrificeUtil
{
	/// <summary>
	/// Types outside the five cases fall back to the gold sprite.
	/// </summary>
	public static string GetSpriteNameWithType(SacrificeBallType type)
	{
		string result = "sacrifice_ball_gold";
		switch (type)
		{
		case SacrificeBallType.GOLD:
			result = "sacrifice_ball_gold";
			break;
		case SacrificeBallType.WOOD:
			result = "sacrifice_ball_wood";
			break;
		case SacrificeBallType.WATER:
			result = "sacrifice_ball_water";
			break;
		case SacrificeBallType.FIRE:
			result = "sacrifice_ball_fire";
			break;
		case SacrificeBallType.SOIL:
			result = "sacrifice_ball_soil";
			break;
		}
		return result;
	}

	public static string GetUnderSpriteNameWithType(SacrificeBallType type)
	{
		string result = "sacrifice_under_gold";
		switch (type)
		{
		case SacrificeBallType.GOLD:
			result = "sacrifice_under_gold";
			break;
		case SacrificeBallType.WOOD:
			result = "sacrifice_under_wood";
			break;
		case SacrificeBallType.WATER:
			result = "sacrifice_under_water";
			break;
		case SacrificeBallType.FIRE:
			result = "sacrifice_under_fire";
			break;
		case SacrificeBallType.SOIL:
			result = "sacrifice_under_soil";
			break;
		}
		return result;
	}

	/// <summary>
	/// Reverse of GetSpriteNameWithType: "sacrifice_ball_fire" gives 3. Null or unknown names give
	/// 0, the same as gold.
	/// </summary>
	public static int GetIndexWithSpriteName(string spriteName)
	{
		int result = 0;
		string text = spriteName;
		if (text != null)
		{
			if (!(text == "sacrifice_ball_gold"))
			{
				if (!(text == "sacrifice_ball_wood"))
				{
					if (!(text == "sacrifice_ball_water"))
					{
						if (!(text == "sacrifice_ball_fire"))
						{
							if (text == "sacrifice_ball_soil")
							{
								result = 4;
							}
						}
						else
						{
							result = 3;
						}
					}
					else
					{
						result = 2;
					}
				}
				else
				{
					result = 1;
				}
			}
			else
			{
				result = 0;
			}
		}
		return result;
	}

	/// <summary>
	/// Maps ballTypeWhenOpen to an index with a case-sensitive match: "Water" gives 2, but "water"
	/// or null gives 0.
	/// </summary>
	public static int GetIndexWithOpenType()
	{
		int result = 0;
		string text = SacrificeUtil.ballTypeWhenOpen;
		if (text != null)
		{
			if (!(text == "Gold"))
			{
				if (!(text == "Wood"))
				{
					if (!(text == "Water"))
					{
						if (!(text == "Fire"))
						{
							if (text == "Soil")
							{
								result = 4;
							}
						}
						else
						{
							result = 3;
						}
					}
					else
					{
						result = 2;
					}
				}
				else
				{
					result = 1;
				}
			}
			else
			{
				result = 0;
			}
		}
		return result;
	}

	/// <summary>
	/// Localized ball names come from text entries 102205 to 102209, with gold as the fallback.
	/// </summary>
	public static string GetColorBallNameWithType(SacrificeBallType type)
	{
		string result = LanUtil.getValue(102205);
		switch (type)
		{
		case SacrificeBallType.GOLD:
			result = LanUtil.getValue(102205);
			break;
		case SacrificeBallType.WOOD:
			result = LanUtil.getValue(102206);
			break;
		case SacrificeBallType.WATER:
			result = LanUtil.getValue(102207);
			break;
		case SacrificeBallType.FIRE:
			result = LanUtil.getValue(102208);
			break;
		case SacrificeBallType.SOIL:
			result = LanUtil.getValue(102209);
			break;
		}
		return result;
	}

	public static string GetEffectKeyStringWithType(SacrificeBallType type)
	{
		string result = "gold";
		switch (type)
		{
		case SacrificeBallType.GOLD:
			result = "gold";
			break;
		case SacrificeBallType.WOOD:
			result = "wood";
			break;
		case SacrificeBallType.WATER:
			result = "water";
			break;
		case SacrificeBallType.FIRE:
			result = "fire";
			break;
		case SacrificeBallType.SOIL:
			result = "soil";
			break;
		}
		return result;
	}

	/// <summary>
	/// Costs, tries left and money_amount are overwritten by each successful ball-info reply.
	/// </summary>
	public static int normal_consume;

	public static int senior_consume;

	public static int normal_left_times;

	public static int senior_left_times;

	public static int money_amount;

	public static string ballTypeWhenOpen = "Gold";

	/// <summary>
	/// -1 means no sacrifice is pending; the buttons set it to 0 or 1, and the result reply reads
	/// it and resets it.
	/// </summary>
	public static int sacrificeType = -1;

	/// <summary>
	/// Reward shown in the info panel's reward image.
	/// </summary>
	public static ToolVO toolVO;
}
