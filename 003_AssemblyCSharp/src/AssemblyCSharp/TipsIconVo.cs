/*
 * Builds two lazily filled static tables from the "singleTip" section of the tips config, both
 * keyed by the section's keys parsed as ints. One maps ids to their ".module" strings for reverse
 * lookup by name, and the other gives every id a starting status of 0.
 */
using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	public class TipsIconVo
	{
		public static Dictionary<int,string> moduleIdDic;//单个按钮模块
		public static Dictionary<int,int> tipsStatue;//世界按钮后台的开启状态

		public TipsIconVo ()
		{
		}

		public static int GetModuleIdByName(String name){
			if (moduleIdDic == null) {
				moduleIdDic = new Dictionary<int, string>();
				Dictionary<string, object> dic = JsonUtil.getMiniObject (TipsConfig.getConfig (), "singleTip") as Dictionary<string, object>;
				foreach (string key in dic.Keys) {
					// Different string keys can parse to the same int (for example "1" and "01"),
					// so a later key overwrites the earlier one instead of making Add throw.
					if(moduleIdDic.ContainsKey(int.Parse(key)))
						moduleIdDic [int.Parse (key)] = JsonUtil.getString (dic, key + ".module");
					else
						moduleIdDic.Add (int.Parse (key), JsonUtil.getString (dic, key + ".module"));
				}
			}
			// Linear search over the cached id-to-module map; the first id whose module equals
			// name in enumeration order wins.
			foreach (int key in moduleIdDic.Keys) {
				if ( moduleIdDic [key] == name) {
					return key;
				}
			}
			// 0 means no id's module matched the given name.
			return 0;
		}

		public static void InitStatues()
		{
			if (TipsIconVo.tipsStatue == null) {
				TipsIconVo.tipsStatue = new Dictionary<int, int> () ;
				Dictionary<string, object> dic = JsonUtil.getMiniObject (TipsConfig.getConfig (), "singleTip") as Dictionary<string, object>;
				foreach (string key in dic.Keys) {
					if(TipsIconVo.tipsStatue.ContainsKey(int.Parse(key)))
						TipsIconVo.tipsStatue[int.Parse(key)]=0;
					else
						TipsIconVo.tipsStatue.Add(int.Parse(key),0);
				}
			}
		}
	}
}
