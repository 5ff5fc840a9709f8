using System.Collections.Generic;
using Proto;

/// <summary>
/// State of the open-box activity window; the fields are named as the info reply (Proto51402101)
/// names them. click_type -1 means no draw result is pending.
/// </summary>
public class OpenBoxData
{
	private static OpenBoxData instance;

	public static OpenBoxData getInstance()
	{
		if (instance == null) instance = new OpenBoxData();
		return instance;
	}

	public int begin_tick;
	public int end_tick;
	public int state;
	public int rank;
	public int score;
	public int used_gold;
	public int attend_score;
	public int per_gold;
	public int gold_times;
	public int left_free_tick;
	public int left_activity_tick;
	public int prize_pool;
	public List<ProtoItem> item_list;

	/// <summary>Slot (index in item_list) of the last single draw.</summary>
	public int award_index = -1;
	/// <summary>Draw type of the pending result: 1 free, 0 gold; -1 none.</summary>
	public int click_type = -1;

	// Selection of the rank list; the window only clears them.
	public object currentSelectedIndexCell;
	public object currentSelectedImageCell;
	public int currentSelectedIndex = -1;
	public int currentSelectedImage = -1;
}
