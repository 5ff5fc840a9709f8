/*
 * Holds the SDK platform settings. Init runs once and reads the bundled "loading/sdkConfig" text,
 * setting package mode, platform, channel and market from it and deriving ChannelID. analytical
 * builds the session check URL for the current platform, and GetPackageName names the package.
 * Platform, package flag and channel ID live in SceneData, not in this class.
 */
using System;

public class SDKPlatform
{
    private static bool isInit = false;

    /// <summary>
    /// Stored as an int in SceneData and cast back to SDKPlatformType.
    /// </summary>
    public static SDKPlatformType CUR_PLATFORM
    {
        get
        {
            return (SDKPlatformType)SceneData.CUR_PLATFORM;
        }
        set { SceneData.CUR_PLATFORM = (int)value; }
    }

    public static bool IsPackageAll
    {
        get { return SceneData.isPackageAll; }
        set { SceneData.isPackageAll = value; }
    }

    public static void Init()
    {
        if (isInit)
            return;
        ServerConfig.initLocalTest();
        // Set before the work below, so Init does not run again even if a later step throws.
        isInit = true;
        SDKInterface.Create();
        var file = UnityEngine.Resources.Load<UnityEngine.TextAsset>("loading/sdkConfig");
        if (file == null || file.text == null)
            SDKInterface.Print("未读取到sdkConfig配置文件");
        else
        {
            SDKInterface.Print("config: " + file.text);
            // Space-separated: a bool for IsPackageAll, a platform name or "nosdk", then
            // optionally a channel and a market number, e.g. "true Vivo ch 3". The name parse
            // ignores case; with "nosdk" the platform keeps its stored value.
            string[] texts = file.text.Split(' ');
            IsPackageAll = bool.Parse(texts[0]);
            if (!texts[1].ToLower().Equals("nosdk"))
            {
                CUR_PLATFORM = (SDKPlatformType)System.Enum.Parse(typeof(SDKPlatformType), texts[1], true);
                if (texts.Length > 2)
                {
                    ServerConfig.channel = texts[2];
                    ServerConfig.market = int.Parse(texts[3]);
                }
            }
            // yijie and youai get their channel ID from SDKInterface; others use the market number
            // as text, e.g. "3".
            if (CUR_PLATFORM != SDKPlatformType.yijie && CUR_PLATFORM != SDKPlatformType.youai)
                ChannelID = ServerConfig.market + "";
            else
                SDKInterface.GetChannelID();
        }
    }

    /// <summary>
    /// Always returns true; its effect is the new ServerConfig.serverURL.
    /// </summary>
    public static bool analytical(string info)
    {
        string query = null;
        // The default tail carries market and shown version; yijie replaces it with the version
        // only.
        string post = "&package=" + (ServerConfig.market) + "&v=" + AssemblyCSharp.Version.SHOW_VERSION;
        switch (CUR_PLATFORM)
        {
            case SDKPlatformType.nosdk:
                query = "r=blcs&sid=" + ServerConfig.userID;
                break;
            case SDKPlatformType.yijie:
                post = "&v=" + AssemblyCSharp.Version.SHOW_VERSION;
                query = "r=1sdk" + info;
                break;
            case SDKPlatformType.Vivo:
                // For Vivo the part of info before the first space is the query; WeiUU and lying
                // also store the second part as SDKInterface.openId.
                query = info.Split(' ')[0];
                break;
            case SDKPlatformType.WeiUU:
            case SDKPlatformType.lying:
                SDKInterface.openId = info.Split(' ')[1];
                query = info.Split(' ')[0];
                break;
            default:
                query = info;
                break;
        }
        ServerConfig.serverURL = "http://" + ServerConfig.center_server + "/hhsy/api/check_session.php?" + query + post;
        SDKInterface.Print(ServerConfig.serverURL);
        return true;
    }

    /// <summary>
    /// Example: Vivo with market 3 gives "Vivo_3", with market 0 just "Vivo"; nosdk gives
    /// "nosdk_3"; yijie and youai return ChannelID.
    /// </summary>
    public static string GetPackageName()
    {
        string name;
        if (CUR_PLATFORM != SDKPlatformType.yijie && CUR_PLATFORM != SDKPlatformType.youai)
        {
            name = CUR_PLATFORM == SDKPlatformType.nosdk ? "nosdk" : CUR_PLATFORM.ToString();
            if (ServerConfig.market != 0)
                name += "_" + ServerConfig.market;
        }
        else
        {
            name = ChannelID;
        }
        return name;
    }

    /// <summary>
    /// The program version the launcher compares with res_path.txt (the same value CodeUpdate compares).
    /// </summary>
    public static string version
    {
        get { return AssemblyCSharp.Version.SHOW_VERSION; }
    }

    /// <summary>
    /// Backed by SceneData._channelID; Init sets it from the market number for most platforms.
    /// </summary>
    public static string ChannelID
    {
        get { return SceneData._channelID; }
        set { SceneData._channelID = value; }
    }
}
