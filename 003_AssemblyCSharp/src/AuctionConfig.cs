/*
 * Lazily loads and caches the "auction" config; a null result isn't kept, so the load is retried
 * on each call.
 */
using UnityEngine;
using System.Collections.Generic;

public class AuctionConfig
{
    private static Dictionary<string, object> config = null;
    public static Dictionary<string, object> getConfig()
    {
        if (config == null)
            config = AssemblyCSharp.ConfigManager.getInstance().getMiniJson("auction") as Dictionary<string,object>;
        return config;
    }
}
