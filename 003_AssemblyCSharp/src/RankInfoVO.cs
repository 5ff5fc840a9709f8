/// <summary>
/// One ranking row; rankHang and lastRankHang hold the current and previous rank values.
/// </summary>
public class RankInfoVO
{
	public int rankType;
	public int rankHang;
	public int lastRankHang;
	public string rankName;
	public int rankFighting;
	public long rankPlayerID;
	public long otherID;
	public int kill;
}
