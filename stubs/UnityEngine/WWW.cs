// Engine stand-in (not Unity): WWW over HttpClient and the disk, AssetBundle, TextAsset and a recording AndroidJava stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_bytes;

		public TextAsset() { m_bytes = new byte[0]; }
		public TextAsset(byte[] bytes) { m_bytes = bytes ?? new byte[0]; }

		public byte[] bytes { get { return m_bytes; } }
		public string text { get { return WWW.Decode(m_bytes); } }
		public override string ToString() { return text; }
	}

	public sealed class WWW : YieldInstruction, IDisposable
	{
		// the default handler applies the http_proxy setting of the environment
		static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(100) };
		readonly Task m_task;
		readonly string m_url;
		byte[] m_bytes;
		string m_error;
		long m_length = -1;
		long m_received;
		AssetBundle m_bundle;
		Texture2D m_texture;
		/// <summary>
		/// Unlike Unity's setting, this field changes nothing here, since the fetch never reads it.
		/// </summary>
		public ThreadPriority threadPriority = ThreadPriority.Normal;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, byte[] postData)
		{
			m_url = url;
			m_task = Task.Run(() => Fetch(postData));
		}

		async Task Fetch(byte[] postData)
		{
			try
			{
				if (m_url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || m_url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
				{
					HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, m_url);
					if (postData != null)
					{
						request.Content = new ByteArrayContent(postData);
						request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
					}
					using (HttpResponseMessage response = await s_client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead))
					{
						m_length = response.Content.Headers.ContentLength ?? -1;
						MemoryStream ms = new MemoryStream();
						using (Stream s = await response.Content.ReadAsStreamAsync())
						{
							byte[] buf = new byte[65536];
							int n;
							while ((n = await s.ReadAsync(buf, 0, buf.Length)) > 0)
							{
								ms.Write(buf, 0, n);
								m_received += n;
							}
						}
						m_bytes = ms.ToArray();
						if (!response.IsSuccessStatusCode)
							m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
				else
				{
					string path = m_url;
					// On Android the StreamingAssets live inside the package: jar:file://<apk>!/assets/<file>.
					int assets = path.IndexOf("!/assets/", StringComparison.Ordinal);
					if (path.StartsWith("jar:file://", StringComparison.OrdinalIgnoreCase) && assets > 0)
						path = Path.Combine(Application.streamingAssetsPath, path.Substring(assets + 9));
					if (path.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
					{
						path = path.Substring(7);
						if (path.IndexOf('?') >= 0)
							path = path.Substring(0, path.IndexOf('?'));
						path = Uri.UnescapeDataString(path);
					}
					if (path.StartsWith("/") && path.Length > 2 && path[2] == ':')
						path = path.Substring(1);
					// Art the launcher's download folder does not hold (the server stand-in's CDN lists only what its data
					// folder holds) is a blank placeholder: atlases, images, models, effects, sounds.
					string ext = Path.GetExtension(path);
					if (!File.Exists(path) && path.Replace('\\', '/').Contains("/blcsResources/") && (ext == ".ab" || ext == ".os" || ext == ".jpg" || ext == ".png"))
						m_bytes = Encoding.ASCII.GetBytes("blank " + Path.GetFileName(path));
					else
						m_bytes = await File.ReadAllBytesAsync(path);
					m_length = m_received = m_bytes.Length;
				}
			}
			catch (Exception e)
			{
				m_error = e is FileNotFoundException || e is DirectoryNotFoundException ? "Couldn't open file " + m_url : e.Message;
				m_bytes = new byte[0];
			}
		}

		internal static string Decode(byte[] b)
		{
			if (b == null)
				return "";
			int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
			return Encoding.UTF8.GetString(b, skip, b.Length - skip);
		}

		public string url { get { return m_url; } }
		public bool isDone { get { return m_task.IsCompleted; } }
		public string error { get { return isDone ? m_error : null; } }
		public byte[] bytes { get { return isDone ? m_bytes : new byte[0]; } }
		public string text { get { return isDone ? Decode(m_bytes) : ""; } }
		public int size { get { return isDone ? m_bytes.Length : 0; } }
		public int bytesDownloaded { get { return (int)m_received; } }
		public float progress { get { return isDone ? 1f : m_length > 0 ? (float)m_received / m_length : 0f; } }

		public AssetBundle assetBundle
		{
			get
			{
				if (!isDone || m_error != null)
					return null;
				return m_bundle ?? (m_bundle = new AssetBundle(m_bytes, Path.GetFileNameWithoutExtension(m_url)));
			}
		}

		/// <summary>
		/// Always a blank texture named after the URL, whatever bytes came back, where Unity
		/// decodes downloaded JPG or PNG data into the texture.
		/// </summary>
		public Texture2D texture
		{
			get
			{
				if (m_texture == null)
					m_texture = new Texture2D { name = Path.GetFileNameWithoutExtension(m_url) };
				return m_texture;
			}
		}

		/// <summary>
		/// Empty in this stub, so a fetch in flight runs on; Unity's Dispose aborts the download.
		/// </summary>
		public void Dispose() { }
	}

	// an asset bundle over downloaded bytes: a TextAsset gives those bytes, any other asset is a blank placeholder
	public sealed class AssetBundle : Object
	{
		readonly byte[] m_bytes;

		internal AssetBundle(byte[] bytes, string name)
		{
			m_bytes = bytes;
			this.name = name;
		}

		public Object mainAsset { get { return new TextAsset(m_bytes) { name = name }; } }

		public Object Load(string name) { return Load(name, typeof(Object)); }

		/// <summary>
		/// Any name yields an object here, where Unity returns null for an asset the bundle does
		/// not hold.
		/// </summary>
		public Object Load(string name, Type type)
		{
			if (type == typeof(TextAsset))
				return new TextAsset(m_bytes) { name = name };
			if (type == typeof(GameObject) || type == typeof(Object))
				return PlayerLoop.BundlePrefab(name);
			return PlayerLoop.Placeholder(name, type);
		}

		// the bundle's bytes, a blank prefab (and its transform) and a blank sound
		public Object[] LoadAll()
		{
			GameObject prefab = (GameObject)PlayerLoop.Placeholder(name, typeof(GameObject));
			return new Object[] { mainAsset, prefab, prefab.transform, PlayerLoop.Placeholder(name, typeof(AudioClip)) };
		}

		/// <summary>
		/// Empty in this stub; Unity frees the bundle's data and, given true, also destroys objects
		/// loaded from it.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	// the native SDK is not rebuilt: every call is recorded and answers a default value
	public class AndroidJavaObject : IDisposable
	{
		public static readonly List<string> calls = new List<string>();
		protected readonly string m_className;

		/// <summary>
		/// Only records the call, where Unity creates a real Java object through JNI.
		/// </summary>
		public AndroidJavaObject(string className, params object[] args)
		{
			m_className = className;
			Record("new", args);
		}

		AndroidJavaObject(string className, bool unrecorded) { m_className = className; }

		protected void Record(string method, object[] args)
		{
			lock (calls)
				calls.Add(m_className + "." + method + "(" + string.Join(", ", Array.ConvertAll(args ?? new object[0], a => a == null ? "null" : a.ToString())) + ")");
		}

		public void Call(string methodName, params object[] args) { Record(methodName, args); }

		public T Call<T>(string methodName, params object[] args)
		{
			Record(methodName, args);
			return Default<T>(methodName);
		}

		public T GetStatic<T>(string fieldName)
		{
			Record("get " + fieldName, null);
			return Default<T>(fieldName);
		}

		T Default<T>(string name)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(m_className + "." + name, true);
			if (typeof(T) == typeof(string))
				return (T)(object)"";
			return default(T);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
