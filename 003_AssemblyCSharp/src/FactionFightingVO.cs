/// <summary>
/// The two fighters (a, b) of a faction duel and its clock.
/// </summary>
public class FactionFightingVO
{
	public int currState;
	public int leftTime;
	public int totalTime;
	public long aID;
	public string aName = "";
	public int aLv;
	public int aSex;
	public int aCarrer;
	public int aForce;
	public int aHp;
	public int aMaxHp;
	public int aMp;
	public int aMaxMp;
	public long bID;
	public string bName = "";
	public int bLv;
	public int bSex;
	public int bCarrer;
	public int bForce;
	public int bHp;
	public int bMaxHp;
	public int bMp;
	public int bMaxMp;
}
