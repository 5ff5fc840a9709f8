using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;

public class ServingActivityConfig
{
	private static List<string> nxAwardConfig = new List<string>();

	/// <summary>
	/// 所有活动的配置
	/// </summary>
	private static Dictionary<string,object> config = null;
	
	/// <summary>
	/// 闪烁物品列表
	/// </summary>
	private static List<object> lightItemIdList = null;

	/// <summary>
	/// 单个活动类型的配置
	/// </summary>
	private static Dictionary<string,object> oneActivity = null;
	
	/// <summary>
	/// 读取全部活动配置
	/// </summary>
	/// <returns>
	/// The config.
	/// </returns>
	public static Dictionary<string,object> getConfig(){
		if (config == null) {
			config = ConfigManager.getInstance ().getMiniJson ("servingActivity") as Dictionary<string,object>;
		}
		return config;
	}

    /// <summary>
    /// 读取闪烁物品列表
    /// </summary>
    /// <returns>
    /// The light item identifier list.
    /// </returns>
    public static List<object> getLightItemIdList()
    {
        if (lightItemIdList == null)
        {
            lightItemIdList = JsonUtil.getMiniObject(getConfig(),"itemblink") as List<object>;
        }
        return lightItemIdList;
    }

	/// <summary>
	/// 读取单个活动类型的配置
	/// </summary>
	/// <returns>
	/// The activity.
	/// </returns>
	public static Dictionary<string,object> getActivity(){
		string type = ServingActivityUtil.getType().ToString();
		oneActivity = JsonUtil.getMiniObject(getConfig(),type) as Dictionary<string,object>;
		return oneActivity;
	}

	/// <summary>
	/// 获取牛侠的奖励类型
	/// </summary>
	/// <returns>The nx award config.</returns>
	public static List<string> getNxAwardConfig(){
		// A count of zero means not loaded yet, so an empty config list is read again on every
		// call.
		if (nxAwardConfig.Count == 0) {
			List<object> list = JsonUtil.getMiniObject(getConfig(),"nxAward") as List<object>;
			for(int i=0;i<list.Count;i++){
				nxAwardConfig.Add(list[i].ToString());
			}
		}
		return nxAwardConfig;
	}

	//是否是节日出现的icon
	internal static bool isFestival (string iconName)
	{
		Dictionary<string,object> festivalConfig = JsonUtil.getMiniObject (getConfig (), "icon") as Dictionary<string,object>;
		// Looks only at the values of the "icon" map, not its keys.
		List<object> list = festivalConfig.Values.ToList<object>();
		return list.Contains(iconName);
	}
}
