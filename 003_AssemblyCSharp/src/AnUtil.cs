/// <summary>
/// Ids of things and of the player models.
/// </summary>
public class AnUtil
{
	/// <summary>Model id of a player of the given career and gender, e.g. career 2, gender 1: "100000021".</summary>
	public static string getUserCId(int career, int gender)
	{
		return (100000000 + career * 10 + gender).ToString();
	}

	/// <summary>Name of a thing: its kind type and its id, e.g. "1_1001".</summary>
	public static string getThingId(int type, long roleId)
	{
		return type + "_" + roleId;
	}
}
