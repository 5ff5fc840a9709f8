/*
 * Holds static state shared by SwornProxy and SwornWindow and caches two config tables on first
 * use. It also builds teammate names from the player's current team.
 */
using AssemblyCSharp;
using System.Collections.Generic;
using UnityEngine;

public class SwornUtil
{
    public const int maxSwornLvl = 20;
    public const int SWORN_LVL = 30;

    /// <summary>
    /// Tab index that SwornWindow selects when it opens: the proxy sets 1, and the window's destroy
    /// puts it back to 0.
    /// </summary>
    public static int openIndex = 0;
    public static bool isSworned = false;
    public static int memberCount = 0;
    public static bool dontAsk = false;//不再询问

    private static Dictionary<string, object> swornConfig;
    private static Dictionary<string, object> swornMissionConfig;

    /// <summary>
    /// 义兄配置表
    /// </summary>
    public static Dictionary<string, object> getSwornConfig()
    {
        // Loaded lazily on first call; if the config is not a dictionary, the cast gives null and
        // the load is retried on each call.
        if (swornConfig == null)
        {
            swornConfig = ConfigManager.getInstance().getMiniJson("brother") as Dictionary<string, object>;
        }
        return swornConfig;
    }

    public static Dictionary<string, object> getSwornMissionConfig()
    {
        if (swornMissionConfig == null)
        {
            swornMissionConfig = ConfigManager.getInstance().getMiniJson("brother_task") as Dictionary<string, object>;
        }
        return swornMissionConfig;
    }

    #region  
    /// <summary>
    /// 获取队友名称("义结金兰邀请函"界面调用)
    /// </summary>
    /// <returns></returns>
    public static List<string> getPartnerNameList()
    {
        List<string> list = new List<string>();
        List<TeamMemVo> mems = PlayerData.getInstance().data.teamVo.mems;
        for (int i = 0; i < mems.Count; i++)
        {
            // Excludes the local player by comparing each member's id with the player's own
            // roleId.
            if (mems[i].id != PlayerData.getInstance().data.roleId) list.Add(mems[i].name);//自己不在其中
        }
        return list;
    }

    /// <summary>
    /// 获取队友名称(字符串)
    /// </summary>
    /// <returns></returns>
    internal static string getPartnerName()
    {
        string names = "";
        List<string> list = getPartnerNameList();
        // Only the first two names are joined with "、": ["A","B","C"] gives "A、B", and an empty
        // team gives "".
        if (list.Count > 0) names = list[0];
        if (list.Count > 1) names += "、" + list[1];

        return names;

    }
    #endregion
}
