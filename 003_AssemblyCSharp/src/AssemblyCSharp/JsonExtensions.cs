// Written from its caller (MountTipsWindow reads config dictionaries as config.getString(key), getFloat, getMiniObject): JsonUtil's lookups called on the dictionary.
using System.Collections.Generic;

namespace AssemblyCSharp
{
	public static class JsonExtensions
	{
		public static string getString(this Dictionary<string, object> data, string key)
		{
			return JsonUtil.getString(data, key);
		}

		public static float getFloat(this Dictionary<string, object> data, string key)
		{
			return JsonUtil.getFloat(data, key);
		}

		public static object getMiniObject(this Dictionary<string, object> data, string key)
		{
			return JsonUtil.getMiniObject(data, key);
		}
	}
}
