/*
 * Loads the "vip" mini-json config once and returns the cached dictionary; if the load does not
 * yield a dictionary, the field stays null and the load is tried again on the next call.
 */
using System.Collections.Generic;
using AssemblyCSharp;

/// <summary>
/// vip配置信息
/// </summary>
public class VipConfig
{
    private static Dictionary<string, object> config = null;
    public static Dictionary<string, object> getConfig()
    {
        if (config == null)
        {
            config = ConfigManager.getInstance().getMiniJson("vip") as Dictionary<string, object>;
        }
        return config;
    }

}
