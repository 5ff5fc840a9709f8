/*
 * Loads the activity config on first use and caches it in a static field.
 */
using System.Collections.Generic;
using AssemblyCSharp;

public class ActivityConfig
{
	public ActivityConfig ()
	{
	}
	public enum activityState{
		NORMAL,
		COUNTDOWN,
		OPENING,
		END
	}

	private static Dictionary<string,object> config = null;

	/// <summary>
	/// Reads from ConfigManager on the first call; a null result is fetched again on the next call.
	/// </summary>
	public static Dictionary<string,object> getConfig() {
		if (config == null) {
			config = ConfigManager.getInstance().getMiniJson("activity") as Dictionary<string,object>;
		}
		return config;
	}
}
