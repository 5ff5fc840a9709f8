/*
 * Holds shop type IDs as numeric strings that callers parse with int.Parse, such as POINTS "107".
 * It also caches the "npc_shop" table from ConfigManager on the first getConfig call. If that
 * lookup is not a Dictionary<string, object>, config stays null and the next call tries again.
 */
using System.Collections.Generic;
using AssemblyCSharp;
public class ShopConfig
{
    private static Dictionary<string, object> config = null;
    public static string BUYBACK = "100";
	public static string DRUG = "101";
	public static string INTENSIFY = "102";
	public static string UPGRADE = "103";
	public static string ZHUGUANG="104";
	public static string SIGN_SCORE="105";
	public static string DEIFY="106";
	public static string POINTS="107";
	public static string EXPLOIT="108";
    public static string EQUIP = "115";
    public static string REPUTATION = "109";
    
   

    public static int SHOP_TYPE = 0;
    public static Dictionary<string, object> getConfig()
    {
        if (config == null)
        {
            config = ConfigManager.getInstance().getMiniJson("npc_shop") as Dictionary<string, object>;
        }

        return config;
    }
}
