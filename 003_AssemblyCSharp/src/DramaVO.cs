/*
 * Holds one drama dialogue entry: speaker, text, audio and sources.
 */
using UnityEngine;

public class DramaVO
{
	private string _npcId;
	public string npcId
	{
		// Falls back to effectSrc until a non-null npcId is assigned; assigning null restores the
		// fallback.
		get{ if (_npcId != null) return _npcId; return effectSrc;}
		set{ _npcId = value;}
	}
	public string effectSrc;
	public string npcName;
	public string speak;
	public char[] words;
	public string audio;
	public string src;
}
