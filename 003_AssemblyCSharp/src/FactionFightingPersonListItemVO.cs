/// <summary>
/// One row of the faction fighting player ranking.
/// </summary>
public class FactionFightingPersonListItemVO
{
	public int rank;
	public long playerId;
	public string playerName = "";
	public string factionName = "";
	public int force;
	public int score;
}
