/*
 * Holds one category of preview items, grouped into lists keyed by an integer.
 */
using System.Collections.Generic;

public class TreasureListData
{
	public ToolType type;
	public int line; //有几行
	public int indent = 0; //以左对齐的偏移量
	public Dictionary<int, List<ToolVO>> voDic = new Dictionary<int, List<ToolVO>>(); //分好类的数据列表
}
