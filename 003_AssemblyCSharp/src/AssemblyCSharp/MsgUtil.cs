using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace AssemblyCSharp
{
	/// <summary>
	/// Message bus keyed by event name: a message type id as text ("50600101") or a name
	/// ("validationCon", "configComplete"). Connection raises the type id of every received frame
	/// with its ByteCode; other callers raise names with null or an error code.
	/// </summary>
	public class MsgUtil
	{
		public delegate void funcDelegate(object data);

		private static Dictionary<string, List<funcDelegate>> listeners = new Dictionary<string, List<funcDelegate>>();

		/// <summary>
		/// A listener already registered under the name is not added twice.
		/// </summary>
		public static void addEventListener(string name, funcDelegate func)
		{
			List<funcDelegate> list;
			if (!listeners.TryGetValue(name, out list))
			{
				list = new List<funcDelegate>();
				listeners[name] = list;
			}
			if (!list.Contains(func))
				list.Add(func);
		}

		/// <summary>
		/// Drops every listener of the name.
		/// </summary>
		public static void removeEventListener(string name)
		{
			listeners.Remove(name);
		}

		public static void removeAllEventListener()
		{
			listeners.Clear();
		}

		/// <summary>
		/// Calls the listeners of the name in the order they were added. The list is copied first;
		/// a listener removed during the dispatch (by itself or another) is not called any more.
		/// </summary>
		public static void callFunc(string name, object data = null)
		{
			List<funcDelegate> list;
			if (!listeners.TryGetValue(name, out list) || list.Count == 0)
				return;
			funcDelegate[] funcs = list.ToArray();
			for (int i = 0; i < funcs.Length; i++)
			{
				List<funcDelegate> now;
				if (!listeners.TryGetValue(name, out now) || !now.Contains(funcs[i]))
					continue;
				funcs[i](data);
			}
		}

		/// <summary>
		/// Decodes a message body with the Proto assembly; type names the message class.
		/// </summary>
		public static object unSerialize(byte[] bytes, Type type)
		{
			return ProtoFactory.Instance().Deserialize(new MemoryStream(bytes), type.Name);
		}
	}
}
