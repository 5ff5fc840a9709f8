/*
 * Static state shared by the peak-contest screens: the leader flag, team identity, enrollment, the
 * last combat result and pairing data.
 */
using Proto;

public class PeakVSData
{
    public static bool isLeader = false;
    public static bool isOpening = false;
    public static long teamId;
    public static string teamName;
    public static bool isEnroll;//是否报名
    public static Proto80101503 combatResultData;//战斗结果数据
    public static int result;//是否胜利
    public static Proto80101508 pairData;//匹配数据
}
