/*
 * Holds the activity's shared state as static fields that TowardsWelkinProxy writes and the
 * windows read, plus plain holders filled from server replies. TwConfig loads the "towardsWelkin"
 * config on first request and caches it.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;
using UnityEngine;

public class TowardsWelkinVO {

    public static int activityId = 100000019;

    public static int voteIndex = 0;

    public static bool isOpen = false;

    public static bool isFighting = false;

    /// <summary>
    /// -1 until UpdateMyStatue stores a pushed state.
    /// </summary>
    public static int myStatue = -1;

    public static bool isCanJoin = false;

    public static VoteData data;

    public static List<AttackInfo> attackInfoList;

    public static List<object> rankingData;

    public static RankingData myRank;

    public static bool isCanVote = false;

    public static int defenceCount;

    public static int voteCount;

    public static ProtoPairObj timeNotices;
}

public class TwConfig {
    private static Dictionary<string, object> config = null;

    /// <summary>
    /// The cached dictionary is reused once loaded; if getMiniJson yields null or a non-dictionary,
    /// the as cast leaves config null and the load is retried on the next call.
    /// </summary>
    public static Dictionary<string, object> getConfig() {
        if (config == null) {
            config = ConfigManager.getInstance().getMiniJson("towardsWelkin") as Dictionary<string, object>;
        }
        return config;
    }
}

public class VoteData{
    public long attackId;
    public UsData attackData;
    public List<UsData> defenceDataList = new List<UsData>();
    public long attackMoney;
    public long defenceMoney;
    public int myMoney;
    public bool isCanVote;
    public bool isCanWatch;
    public int leftTime;
    public int state;
    /// <summary>
    /// One id per vote page; TowardsWelkinWindow sets pageCount from its length.
    /// </summary>
    public List<long> attackIdList = new List<long>();
    public int index;
}

public class AttackInfo {
    public int order;
    public long id;
    public string name;
    public int state;
}

public class RankingData {
    public int rank;
    public long id;
    public string name;
    public int score;
    public int time;
}
