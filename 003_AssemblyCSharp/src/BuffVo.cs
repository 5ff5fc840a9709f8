using System.Collections.Generic;

/// <summary>
/// One buff of the player, built by MainWinProxy from the buff reply: endTime is the seconds left
/// (counted down by BuffPanel), -1 for a buff without end; valueList fills the {0}, {1} ... of the
/// buff config's tip text.
/// </summary>
public class BuffVo
{
	public int buffId;
	public long endTime;
	public List<int> valueList = new List<int>();
}
