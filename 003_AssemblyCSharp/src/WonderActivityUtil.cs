/*
 * Static state shared by the proxy, the window, the panels and the title cells. It holds the
 * current activity's detail and time range, the title and award-count lists, and the index last
 * requested.
 */
using UnityEngine;
using System.Collections.Generic;
using Proto;

public class WonderActivityUtil
{
    public static long startTick; //领取时间开始
    public static long stopTick; //领取时间结束
    //标题
    public static List<object> titleList = new List<object>(); //放标题string
    //选择index
    public static int awardIndex = -1;//不填就默认为0
    public static WAThemeVO themeVO;
    public static List<int> awardCountList = new List<int>();
    //缓存
    public static int lastIndex = 0;

    /// <summary>
    /// Returns a caption only for act types 1004 and 1005, the two types the window shows in
    /// WAPanel2. Every other type gets an empty string.
    /// </summary>
    public static string GetPregressTextWithActType(int actType)
    {
        string str = "";
        switch (actType)
        {
            case 1004:
                str = LanUtil.getValue(107205);
                break;
            case 1005:
                str = LanUtil.getValue(107206); 
                break;
        }
        return str;
    }
}
