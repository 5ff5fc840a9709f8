/*
 * Maps error codes to display text: setData loads key=value lines into a static table, and
 * getValue returns the text for a key or the key itself when none is stored. A few numeric codes
 * are resolved through other language tables first.
 */
using System;
using System.Collections;
using System.Collections.Generic;

//错误封包码工具
public class ErrorUtil
{
	private static Hashtable keyValue;
	private static string _key;
	private static string _value;
	private static int index;
	/// <summary>
	/// Filled once by the static constructor with seven codes.
	/// </summary>
	public static List<int> filterErrorCode;
	static ErrorUtil ()
	{
		List<int> codes = new List<int>();
		codes.Add(-1002);//{"-1002", "角色不存在"}
		codes.Add(-1205);//{"-1205", "英雄不存在"}
		codes.Add(-1209);//{"-1209", "英雄主将处于非空闲状态"}
		codes.Add(-1210);//{"-1210", "英雄不处于闲置状态中"}
		codes.Add(-1225);//{"-1225", "道具不存在"}
		codes.Add(-3001);//{"-3001", "玩家未拥有该技能"}
		codes.Add(-3002);//{"-3002", "主将非空闲状态"}
		filterErrorCode = codes;
	}
	public ErrorUtil ()
	{
	
	}
	public static void setData (string content)
	{
		if (keyValue == null) {
			keyValue = new Hashtable ();
		}
		if (content.Trim ().Length > 0) {
			content = content.Trim ();
			string[] arrTemp = content.Split ('\n');
			string tmp;
			foreach (string str in arrTemp) {
				tmp = str;
				if (tmp.Trim ().Length > 0) {
					// Splits at the first '=', so "a=b=c" gives key "a" and value "b=c". Only the
					// whole content is trimmed, so keys keep their spaces and a '\r' from CRLF
					// text stays on the value; the first value for a key wins, including across
					// calls.
					index = tmp.IndexOf ("=");
					if (index >= 0) {
						_key = tmp.Substring (0, index);
						_value = tmp.Substring (index + 1);
						if (!keyValue.ContainsKey (_key)) {
							keyValue.Add (_key, _value);
						}
					}
				}
			}
		}
		_key = "";
		_value = "";
		
	}
	public static string getValue (string key)
	{
		if (keyValue != null) {
			if (keyValue.ContainsKey (key)) {
				return (string)keyValue [key];
			}
		}
		return key;
	}


	public static string getValue(int key)
	{
		switch (key)
		{
			case -1006:
				return Lang.getValue("10011");
			case -1005:
				return Lang.getValue("10012");
			case -1004:
				return Lang.getValue("10013");
			case -2616:
                return LanUtil.getValue(111000);
            case -2617:
                return LanUtil.getValue(111001);
            case -2618:
                return LanUtil.getValue(111002);
		}
		return getValue(Convert.ToString(key));
	}
}
