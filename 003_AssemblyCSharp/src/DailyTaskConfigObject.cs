/*
 * Holds one parsed task entry from the dailyTask config, with rewards keyed by string.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyTaskConfigObject
{
    public int id;
    public int type;
    public string src;
    public string title;
    public string des;
    public Dictionary<string, ToolVO> rewardDict;
}
