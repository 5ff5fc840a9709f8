/*
 * Holds task state and task type constants and looks up task configuration. getObject searches six
 * config tables in a fixed order and returns the first entry found for the id, so an id present in
 * several tables resolves to the earliest; getTypeName maps four types to localized names.
 */
using UnityEngine;
using AssemblyCSharp;

public class TaskConfig
{
	/// <summary>
	/// State values 0 to 5 and type values reuse the same numbers (UNACCEPT and TRUCK are both 1),
	/// so which set applies depends on the field compared.
	/// </summary>
	public const int GENERAL = 0; //无显示状态
	public const int UNACCEPT = 1; //不可接
	public const int ACCEPT = 2; //可接
	public const int ACCEPTED = 3; //已接待完成
	public const int DELIVER = 4; //可领取奖励
	public const int DELIVERED=5;//已领取奖励
	public const int TRUCK = 1; //主线
	public const int BRANCH = 2; //支线
	public const int ROUTINE = 3; //日常任务
	public const int TRIAL = 5; //试练任务
	public const int SWORM = 6; //蜜蜂
	public const int COUPLE = 7; //情侣任务
	
	/// <summary>
	/// Gets the object.
	/// </summary>
	/// <returns>The object.</returns>
	/// <param name="id">Identifier.</param>
	public static object getObject (string id)
	{
		// Each table is queried twice, once to test and once to return; the result is null when no
		// table has the id.
		if (JsonUtil.getMiniObject (ConfigManager.getInstance ().getMiniJson ("truck"), id) != null)
			return JsonUtil.getMiniObject (ConfigManager.getInstance ().getMiniJson ("truck"), id);
		else if (JsonUtil.getMiniObject (ConfigManager.getInstance ().getMiniJson ("routine"), id) != null)
			return JsonUtil.getMiniObject (ConfigManager.getInstance ().getMiniJson ("routine"), id);
		else if (JsonUtil.getMiniObject (ConfigManager.getInstance ().getMiniJson ("trial"), id) != null)
			return JsonUtil.getMiniObject (ConfigManager.getInstance ().getMiniJson ("trial"), id);
		else if (JsonUtil.getMiniObject (ConfigManager.getInstance ().getMiniJson ("extra_task"), id) != null)
			return JsonUtil.getMiniObject (ConfigManager.getInstance ().getMiniJson ("extra_task"), id);
		else if (JsonUtil.getMiniObject (ConfigManager.getInstance ().getMiniJson ("brother_task"), id) != null)
			return JsonUtil.getMiniObject (ConfigManager.getInstance ().getMiniJson ("brother_task"), id);
		else if (JsonUtil.getMiniObject (ConfigManager.getInstance ().getMiniJson ("wedding"), id) != null)
			return JsonUtil.getMiniObject (ConfigManager.getInstance ().getMiniJson ("wedding"), id);
		else
			return null;

	}

	/// <summary>
	/// 根据任务类型获得不同的名字
	/// </summary>
	/// <returns>The type name.</returns>
	/// <param name="type">Type.</param>
	public static string getTypeName(int type)
	{
		// Any other type gets an empty string, which TaskCell2 uses to skip the type suffix.
		if(type == TaskConfig.TRUCK) return LanUtil.getValue(110406);
		else if(type == TaskConfig.BRANCH) return LanUtil.getValue(110495);
		else if(type == TaskConfig.ROUTINE) return LanUtil.getValue(110407);
		else if(type == TaskConfig.TRIAL) return LanUtil.getValue(110408);
		else return "";
	}
}
