// Written from its callers (missing from the first commit): one row of the faction fighting player ranking.
public class FactionFightingPersonListItemVO
{
	public int rank;
	public long playerId;
	public string playerName = "";
	public string factionName = "";
	public int force;
	public int score;
}
