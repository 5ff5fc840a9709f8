using System;
using System.Collections.Generic;

public class DateUtil
{
    private static DateTime preTime;
    /// <summary>
    /// Call once with false to start timing, then with true to log the elapsed milliseconds. There
    /// is only one shared start time, so nested measurements overwrite each other.
    /// </summary>
    public static void printRunTime(bool print = false)
    {
        if (!print)
        {
            preTime = DateTime.Now;
        }
        else
        {
            TimeSpan timeSpan = DateTime.Now - preTime;
            DebugManager.Log("=====================  code run time : " + timeSpan.TotalMilliseconds);
        }
    }

    private static Dictionary<string, DateTime> timeDic = new Dictionary<string, DateTime>();

    /// <summary>
    /// Same as printRunTime but keyed, so several timings can run at once. Logging a key that was
    /// never started throws KeyNotFoundException.
    /// </summary>
    public static void printRunTime2(string key, bool print = false, string param1 = "")
    {
        if (!print)
        {
            timeDic[key] = DateTime.Now;
        }
        else
        {
            DateTime preTime = timeDic[key];
            TimeSpan timeSpan = DateTime.Now - preTime;
            DebugManager.Log("=====================  code run time : " + timeSpan.TotalMilliseconds + "  " + param1);
        }
    }
}
