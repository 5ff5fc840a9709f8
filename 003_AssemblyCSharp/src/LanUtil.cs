/*
 * Loads key=value language text into a static dictionary and returns strings by key, with helpers
 * that concatenate strings or fill numbered placeholders. setData may be called more than once,
 * and earlier keys are kept.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;


public class LanUtil
{
	private static Dictionary<string, string> keyValue = null;
    private static int index;
    public static void setData(string content)
    {
        if (keyValue == null)
        {
			keyValue = new Dictionary<string, string>();
        }
        if (content.Trim().Length > 0)
        {
            content = content.Trim().Replace("\r\n","\n");
            string[] arr = content.Split('\n');
            string temp;
			string key;
			foreach (string s in arr)
			{
				temp = s;
				// A literal backslash-n in the text becomes a real line break in the value.
				temp = temp.Replace ("\\n", "\n");
				
				
				if (temp.Trim().Length > 0)
				{
					string[] temps = temp.Split('=');
					key = temps[0];
					if (!keyValue.ContainsKey (key))
					{
						// A value holding one '=' is rejoined, so "k=a=b" stores "a=b". Lines with
						// no '=' or with more than two are ignored.
						if (temps.Length == 2)
							keyValue.Add (key, temps [1]);
						else if (temps.Length == 3)
							keyValue.Add (key, StringProfile (temps [1], "=", temps [2]));
					}
				}
			}
        }
  
    }
    public static string getValue(string key)
    {
        // Before setData this returns an empty string; afterwards a missing key is returned
        // unchanged.
        if (keyValue == null) return "";
        string a;
        if (keyValue.TryGetValue(key, out a))
        {
            return a;
        }
        else return key;
    }
    public static string getValue(int key)
    {
        return getValue(key.ToString());
    }

    #region static user functions
    /**
     * 
     * return string joined by all passed para.
     * 
     **/
    public static string StringProfile(params string[] arr)
    {
        StringBuilder sb3 = new StringBuilder();
        int count = arr.Length;
        for (int i = 0; i < count; ++i)
        {
            sb3.Append(arr[i]);
        }
        return sb3.ToString();
    }
	
	/// <summary>
	/// Treats arr[0] as a template and replaces {1}, {2} and so on, in order, with the later
	/// arguments. For example, formateStr("Lv {1}/{2}", "3", "10") gives "Lv 3/10", and {0} is
	/// never replaced.
	/// </summary>
	public static string formateStr(params string[] arr)
	{
		StringBuilder sb3 = new StringBuilder();
		int count = arr.Length;
		for(int i = 0; i < count; ++i)
		{
			if(i == 0)
			{
				sb3.Append(arr[i]);
			}
			else
			{
				sb3.Replace(StringProfile("{",i.ToString(),"}"),arr[i]);
			}
		}
		return sb3.ToString();
	}
    #endregion
}
