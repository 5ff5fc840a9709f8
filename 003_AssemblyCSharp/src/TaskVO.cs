using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;

/// <summary>
/// 任务对象
/// </summary>
public class TaskVO
{
    public const int STATE_ACCEPT = 2;   //可接 (states 1 and 2 use track_accept)
    public const int STATE_DONE = 4;     //完成 (track_comp)
    public const int TYPE_TRIAL = 3;     //试炼 (TaskTipsPopup looks for type 3 or 5)
    public const int TYPE_XINSHOU = -1;  //新手: its value is not known from the code; -1 matches no type
    public int id;
    public int state;
    public string name;
    public int acceptNPC;    //任务发布npc
    public int completeNPC;    //任务完成
    public TaskTrackVO track_accept;    //任务可接状态
    public TaskTrackVO track_accepted;  //任务进行中状态
    public TaskTrackVO track_comp;  //任务完成状态
    public string defultDesc;   //默认任务描述
    public object acceptDesc;   //任务可接状态描述  
    public object acceptedDesc; //任务进行中状态描述
    public object completeDesc;  //任务完成状态描述
    public string target;   //任务目标
    public int trial_lvl;   //试炼副本等级
    public int type = 0;    //任务类型
    //    0-普通任务
    //    1-机会任务
    //    2-野外活动任务
    //    3-神秘妖精任务
    //    4-神龙任务
    //    5-计时签到任务
    public int taskLvl = 1; //任务等级
    public int rollIndex = 0;  //随机列表位置
    public TaskAwardVO award;   //任务奖励
    public bool abandon;   //是否能放弃
    public bool fash_finish;   //是否能log完成
    public List<NodeValue> childList;

    public TaskVO(int id = 0, int state = 0)
    {
        this.id = id;
        this.state = state;
        childList = new List<NodeValue>();
    }

    public string trackText
    {
        get
        {
            return traceVO.trackText;
        }
    }

    /// <summary>
    /// Maps the task state to its tracking data. States 1 and 2 use the acceptable data, 3 uses the
    /// in-progress data and 4 uses the completed data. Any other state gives null, so trackText
    /// needs a state from 1 to 4.
    /// </summary>
    public TaskTrackVO traceVO //获取对应状态下的任务追踪数据
    {
        get
        {
            if (state == 2 || state == 1)
                return track_accept;
            else if (state == 3)
                return track_accepted;
            else if (state == 4)
                return track_comp;
            else return null;
        }
    }

    /// <summary>
    /// A description may arrive either as a list or as a single value; for a list, element "0" is
    /// used. Only state 4 reads completeDesc, and every other state falls back to acceptDesc.
    /// </summary>
    public string npcTalkText
    {
        get
        {
            if (state == 2)
                return acceptDesc is IList ? JsonUtil.getString(acceptDesc, "0") : acceptDesc.ToString();
            else if (state == 4)
                return completeDesc is IList ? JsonUtil.getString(completeDesc, "0") : completeDesc.ToString();
            else
                return acceptDesc is IList ? JsonUtil.getString(acceptDesc, "0") : acceptDesc.ToString();
        }
    }

    public int postcondition;
    public bool isFuben;
    public int fubenID;
}

public class TaskValueVO
{
    /// <summary>
    /// 1 marks a stall task; other values get no special handling here.
    /// </summary>
    public int _type = 0;   //判断是否摆摊，如果有其他任务需要修改再说，1表示摆摊
    public int tID;
    public int tValue;
    public int tState;

    public TaskValueVO(int type = 0, int id = 0, int value = 0, int state = 0)
    {
        tID = id;
        tValue = value;
        tState = state;
        _type = type;
    }
}
