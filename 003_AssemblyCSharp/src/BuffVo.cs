// Written from its callers (MainWinProxy builds it from the buff reply, BuffPanel shows it): one buff of the player.
using System.Collections.Generic;

/// <summary>
/// endTime is the seconds left (counted down by BuffPanel), -1 for a buff without end; valueList
/// fills the {0}, {1} ... of the buff config's tip text.
/// </summary>
public class BuffVo
{
	public int buffId;
	public long endTime;
	public List<int> valueList = new List<int>();
}
