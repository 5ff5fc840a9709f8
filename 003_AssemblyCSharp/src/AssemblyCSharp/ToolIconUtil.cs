/*
 * Builds a static lookup from key=value text with one pair per line, and answers lookups with a
 * fallback name when a key is absent. setData must run before getValue because keyValue starts
 * null, and repeated setData calls add to the same table.
 */
using UnityEngine;
using System.Collections;

namespace AssemblyCSharp
{
    public class ToolIconUtil
    {
        private static Hashtable keyValue = null;
        private static string _key;
        private static string _value;
        private static int index;
        public static void setData(string content)
        {
            if (keyValue == null)
            {
                keyValue = new Hashtable();
            }
            if (content.Trim().Length > 0)
            {
                content = content.Trim();
                string[] arr = content.Split('\n');
                string temp;
                int count = arr.Length;
                for (int i = 0; i < count; ++i)
                {
                    temp = arr[i];
                    if (temp.Trim().Length > 0)
                    {
                        // Splits at the first '=', so "12=a=b\r" gives key "12" and value "a=b".
                        // The key is not trimmed, and lines without '=' are skipped.
                        index = temp.IndexOf("=");
                        if (index < 0) continue;
                        _key = temp.Substring(0, index);
                        _value = temp.Substring(index + 1);
                        _value = _value.Replace("\r", "");
                        // The first definition of a key wins; later duplicates are dropped.
                        if (!keyValue.ContainsKey(_key))
                        {
                            keyValue.Add(_key, _value);
                        }
                    }
                }
            }
            _key = "";
            _value = "";
        }
        public static string getValue(string key)
        {
            if (keyValue.ContainsKey(key))
            {
                return (string)keyValue[key];
            }
            else
            {
                // Unknown keys get the fixed value "toolIcon".
                return "toolIcon";
            }
        }
        public static string getValue(int key)
        {
            return getValue(key.ToString());
        }
    }
}
