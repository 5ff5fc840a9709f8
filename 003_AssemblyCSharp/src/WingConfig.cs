/*
 * Caches the "wing" mini-JSON config in a static field on the first getConfig call; a null result
 * is loaded again on the next call.
 */
using System.Collections.Generic;
using AssemblyCSharp;

public class WingConfig
{
    private static Dictionary<string, object> config = null;

    public static Dictionary<string, object> getConfig()
    {
        if (config == null)
        {
            config = ConfigManager.getInstance().getMiniJson("wing") as Dictionary<string, object>;
        }
        return config;
    }
}
