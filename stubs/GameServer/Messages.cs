// Server stand-in (not the game's servers): builds reply and push messages of the Proto assembly from the
// data folder's JSON files (data/msg/<id>.json) by reflection over the messages' public fields, and encodes
// and decodes bodies through ProtoFactory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using Proto;

namespace GameServer
{
	public class Messages
	{
		// ProtoFactory and its pools are not thread-safe; every use goes through this lock.
		static readonly object factoryLock = new object();

		readonly string msgDir;

		public Messages(string dataDir)
		{
			msgDir = Path.Combine(dataDir, "msg");
		}

		/// <summary>The Proto class of a type id ("Proto.Proto50600101"), or null when the assembly has none.</summary>
		public static Type TypeOf(int id)
		{
			return typeof(ProtoMessage).Assembly.GetType("Proto.Proto" + id);
		}

		/// <summary>
		/// A message of that id filled from data/msg/&lt;name&gt;.json when a name is given and that file exists, else
		/// from data/msg/&lt;id&gt;.json when the file exists; null when no such type.
		/// </summary>
		public ProtoMessage Build(int id, string name = null)
		{
			Type t = TypeOf(id);
			if (t == null)
			{
				return null;
			}
			ProtoMessage msg = (ProtoMessage)Activator.CreateInstance(t);
			string file = Path.Combine(msgDir, name + ".json");
			if (name == null || !File.Exists(file)) file = Path.Combine(msgDir, id + ".json");
			if (File.Exists(file))
			{
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
				{
					Fill(msg, doc.RootElement);
				}
			}
			return msg;
		}

		/// <summary>Pushes listed after a request in data/msg/push.json ({"10600103": [80400101]}).</summary>
		public List<int> PushesAfter(int requestId)
		{
			List<int> ids = new List<int>();
			string file = Path.Combine(msgDir, "push.json");
			if (!File.Exists(file))
			{
				return ids;
			}
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
			{
				JsonElement list;
				if (doc.RootElement.TryGetProperty(requestId.ToString(), out list))
				{
					foreach (JsonElement e in list.EnumerateArray())
					{
						ids.Add(e.ValueKind == JsonValueKind.String ? int.Parse(e.GetString()) : e.GetInt32());
					}
				}
			}
			return ids;
		}

		/// <summary>Sets each JSON property onto the public field of the same name.</summary>
		public static void Fill(object target, JsonElement json)
		{
			Type t = target.GetType();
			foreach (JsonProperty p in json.EnumerateObject())
			{
				FieldInfo f = t.GetField(p.Name, BindingFlags.Public | BindingFlags.Instance);
				if (f == null)
				{
					Console.Error.WriteLine("GameServer: " + t.Name + " has no field " + p.Name);
					continue;
				}
				f.SetValue(target, Convert(p.Value, f.FieldType));
			}
		}

		static object Convert(JsonElement v, Type type)
		{
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				Type item = type.GetGenericArguments()[0];
				foreach (JsonElement e in v.EnumerateArray())
				{
					list.Add(Convert(e, item));
				}
				return list;
			}
			if (type == typeof(string))
			{
				return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			}
			if (type == typeof(byte[]))
			{
				return System.Convert.FromBase64String(v.GetString());
			}
			if (type == typeof(bool))
			{
				return v.ValueKind == JsonValueKind.Number ? v.GetInt64() != 0 : v.GetBoolean();
			}
			if (type.IsEnum)
			{
				return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString()) : Enum.ToObject(type, v.GetInt64());
			}
			if (type.IsPrimitive)
			{
				string text = v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
				return System.Convert.ChangeType(decimal.Parse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture), type);
			}
			object nested = Activator.CreateInstance(type);
			Fill(nested, v);
			return nested;
		}

		/// <summary>Reads a public field by name (for the requests the stand-in looks into).</summary>
		public static object Get(object msg, string field)
		{
			FieldInfo f = msg.GetType().GetField(field);
			return f == null ? null : f.GetValue(msg);
		}

		public static void Set(object msg, string field, object value)
		{
			FieldInfo f = msg.GetType().GetField(field);
			if (f != null)
			{
				f.SetValue(msg, System.Convert.ChangeType(value, f.FieldType));
			}
		}

		public static byte[] Encode(ProtoMessage msg)
		{
			if (msg == null)
			{
				return new byte[0];
			}
			lock (factoryLock)
			{
				MemoryStream ms = new MemoryStream();
				ProtoFactory.Instance().Serialize(ms, msg);
				return ms.ToArray();
			}
		}

		/// <summary>The request body as its Proto class, or null when the assembly has no such type.</summary>
		public static ProtoMessage Decode(int id, byte[] body)
		{
			if (TypeOf(id) == null)
			{
				return null;
			}
			lock (factoryLock)
			{
				return ProtoFactory.Instance().Deserialize(new MemoryStream(body), "Proto" + id);
			}
		}
	}
}
