/*
 * Holds shared treasure state and helpers. The config is loaded once and cached, and record builds
 * one marked-up line for a draw record with clickable player and item links.
 */
using AssemblyCSharp;
using Proto;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TreasureUtil
{
	public static bool easyTakeOut = false;
	
	public static Hashtable treasureStock;
	private static Dictionary<string, object> config;
	
	public static string record(ProtoDivineRecord data, int index)
	{
	    // The color value indexes ToolUtil.QuasInt to choose the color tag for the item name.
	    int color = int.Parse(JsonUtil.getString(PackConfig.getConfig(), data.item_id + ".color"));
	    string itemName = JsonUtil.getString(PackConfig.getConfig(), data.item_id + ".name");
		
		string str = "[url=nameClick,{0}/{1}/{2}][u]{1}[/u][/url]"+LanUtil.getValue(110425)+" " +
			"[url=getItemDetailById,{3}][{4}][u]{5}[/u][-][/url]\n";
		
		str = string.Format(str, data.role_id, data.role_name, index, data.item_id, ToolUtil.QuasInt[color], itemName);
		
		// Measures width with CJK characters counted as 2 and others as 1. Below 21 an extra
		// newline is added; for example, 4 plus 6 CJK characters count 20.
		int c = 0;
		char[] cs = (data.role_name + itemName).ToCharArray();
		foreach(char ch in cs)
		{
			if(ch > 0x4E00 && ch < 0x9FBB)
				c+=2;
			else
				c++;
		}
		if(c < 21)
			str += "\n";
		
		return str;
	}
	
	public static Dictionary<string, object> getConfig()
	{
		// Loaded on first use; if the result is null, the next call tries again.
		if(config == null)
		{
			config = ConfigManager.getInstance().getMiniJson("treasure") as Dictionary<string, object>;
		}
		return config;
	}
}
