/*
 * Loads the "achievement" config on first call and caches it statically; if the cast yields null,
 * the next call loads it again.
 */
using System.Collections.Generic;
using AssemblyCSharp;
public class AchievementConfig
{
		private static Dictionary<string, object> config = null;
		
		public static Dictionary<string, object> getConfig ()
		{
				if (config == null) {
						config = ConfigManager.getInstance ().getMiniJson ("achievement") as Dictionary<string,object>;
				}
				return config;
		}
}
