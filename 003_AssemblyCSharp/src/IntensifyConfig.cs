using System.Collections.Generic;
using AssemblyCSharp;

/// <summary>
/// The equipment config ("equipProperty"), keyed by function id.
/// </summary>
public class IntensifyConfig
{
	/// <summary>Highest intensify level; IntensifyWindow sets it from the length of "1.refine_process".</summary>
	public static int intensifyMax;
	private static Dictionary<string, object> config = null;
	public static Dictionary<string, object> getConfig()
	{
		if (config == null)
		{
			config = ConfigManager.getInstance().getMiniJson("equipProperty") as Dictionary<string, object>;
		}
		return config;
	}
}
