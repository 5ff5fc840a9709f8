/*
 * Holds one craftable entry: item id, bind state, craftable count, type and required materials.
 */
using System.Collections.Generic;
using Proto;

/// <summary>
/// 合成窗口格子数据
/// </summary>
public class CompoundData
{
    public int id;

    public int bind;

    public int count;
    
    public int type;

    public List<ProtoPairObj> needItem = new List<ProtoPairObj>();

    public CompoundData()
    {
    }
}
