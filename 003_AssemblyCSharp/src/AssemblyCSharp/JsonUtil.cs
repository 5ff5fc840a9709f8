/*
 * Reads values from nested parsed data made of List<object> and dictionary objects, addressed by a
 * dot-separated path. getMiniObject walks the path one segment at a time through getMiniValue. The
 * typed getters each start from that walk and return null or 0 when it leads nowhere.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	public class JsonUtil
	{
        private static string temp="";
        /**
		获取字段的值*
		 * data .需要处理的obj
		 * key .要获取的key .支持点连接法.例:  key = "root.key_01.key_02"
		*/
        public static object getMiniObject(object data, string key)
        {
            // Example: "5.npc.0" visits dictionary key "5", then key "npc", then list index 0.
            string[] keyArr = key.Split(new char[] { '.' });
            object dataTemp = data;
            for (int i = 0; i < keyArr.Length; i++)
            {
                // Once a step yields null, the remaining segments are skipped and the whole call
                // returns null.
                if (dataTemp == null)
                    break;
                dataTemp = getMiniValue(dataTemp, keyArr[i]);
            }
            return dataTemp;
        }

        public static int getInt(object data, string key)
        {
            object value = getMiniObject(data, key);
            if (value != null)
            {
                // The path is walked a second time here through getString; a value whose text is
                // not a whole number makes Int32.Parse throw FormatException.
                temp = getString(data, key);
                temp = temp == null ? "0" : temp;
                return Int32.Parse(temp);
            }
            return 0;
        }

        public static Int64 getInt64(object data, string key)
        {
            object value = getMiniObject(data, key);
            if (value != null)
            {
                temp = getString(data, key);
                temp = temp == null ? "0" : temp;
                return Int64.Parse(temp);
            }
            return 0;
        }

        public static float getFloat(object data, string key)
        {
            object value = getMiniObject(data, key);
            if (value != null)
                return float.Parse(getString(data, key));
            return 0;
        }

        public static string getString(object data, string key)
        {
            object value = getMiniObject(data, key);
            if (value != null)
                return value.ToString();
            return null;
        }

        private static object getMiniValue(object data, object key)
        {
            // The container kind is picked by type name: a type whose name contains "List" is
            // indexed by the segment parsed as an int. A dictionary without the key gives null,
            // and so does any leaf value reached before the path ends.
            if (data.GetType().ToString().IndexOf("List") >= 0)
                return ((List<object>)data)[Convert.ToInt32(key)];
            else if (data.GetType().ToString().IndexOf("Dictionary") >= 0 && ((IDictionary)data).Contains(key.ToString()))
                return ((IDictionary)data)[key.ToString()];
            return null;
        }
	}
}
