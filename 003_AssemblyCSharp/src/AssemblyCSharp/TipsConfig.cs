/*
 * Caches the "sysTips" config dictionary on first request; a null or non-dictionary result stays
 * null and is retried on the next call.
 */
using System.Collections.Generic;

namespace AssemblyCSharp
{
	public class TipsConfig
	{
		private static Dictionary<string, object> config = null;
		public static Dictionary<string, object> getConfig()
		{
				if (config == null)
				{
					config = ConfigManager.getInstance().getMiniJson("sysTips") as Dictionary<string, object>;	
				}
				return config;
		}
	}
}
