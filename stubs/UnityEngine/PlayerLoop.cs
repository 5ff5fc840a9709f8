// Engine stand-in (not Unity): the host's entry, a player loop that runs frames, timers and the scene builders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static string dataPath = Directory.GetCurrentDirectory();
		public static float frameTime = 1f / 30f;
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool s_creatingAsset;
		internal static List<Object> assets = new List<Object>();
		static List<Invoke> s_invokes = new List<Invoke>();
		static List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();
		static bool s_inFrame;
		static string s_pendingLevel;
		static System.Threading.Thread s_loopThread;

		class Invoke
		{
			public MonoBehaviour owner;
			public string name;
			public float time;
			public float repeat;
		}

		public static void RunFrame()
		{
			// what the host destroyed between frames (a click) goes, as at the end of the frame its input belongs to
			RunDestroys();
			s_loopThread = System.Threading.Thread.CurrentThread;
			s_inFrame = true;
			try
			{
				Time.Advance();
				behaviours.RemoveAll(b => b.m_destroyed);
				MonoBehaviour[] list;
				bool started;
				do // what a Start adds starts in the same frame, before any Update
				{
					started = false;
					list = behaviours.ToArray();
					foreach (MonoBehaviour b in list)
						if (!b.m_started && b.m_awoken && b.Runnable)
						{
							b.m_started = started = true;
							b.CallLife("Start");
						}
				} while (started);
				// FixedUpdate runs exactly once per frame here, just before Update, whereas Unity
				// calls it on a fixed time step, zero or more times in a frame.
				Phase(list, "FixedUpdate");
				Phase(list, "Update");
				RunCoroutines(false);
				RunInvokes();
				Phase(list, "LateUpdate");
				RunCoroutines(true);
				RunDestroys();
			}
			finally
			{
				s_inFrame = false;
			}
			if (s_pendingLevel != null)
			{
				string level = s_pendingLevel;
				s_pendingLevel = null;
				ApplyLevel(level);
			}
		}

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++)
				RunFrame();
		}

		public static void Reset()
		{
			foreach (GameObject go in roots.ToArray())
				Object.DestroyNow(go);
			roots.Clear();
			behaviours.Clear();
			coroutines.Clear();
			assets.Clear();
			s_invokes.Clear();
			s_destroys.Clear();
			s_pendingLevel = null;
			s_inFrame = false;
			s_loopThread = null;
			Application.s_loadedLevelName = "";
			Time.Reset();
		}

		static void Phase(MonoBehaviour[] list, string name)
		{
			foreach (MonoBehaviour b in list)
			{
				if (!b.m_started || !b.Runnable)
					continue;
				MethodInfo m = MonoBehaviour.Lookup(b.GetType(), name)[0];
				if (m != null)
					MonoBehaviour.Call(b, m, null);
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.Ready(endOfFrame))
				{
					if (c.m_owner.m_destroyed)
						c.m_done = true;
					else
						c.Step();
				}
			coroutines.RemoveAll(c => c.m_done);
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			string iterator = methodName == null ? null : "<" + methodName + ">";
			foreach (Coroutine c in coroutines)
				if (c.m_owner == owner && (methodName == null || c.m_methodName == methodName
					|| (c.m_methodName == null && c.m_routine.GetType().Name.StartsWith(iterator, StringComparison.Ordinal))))
					c.m_done = true;
		}

		internal static void AddInvoke(MonoBehaviour owner, string name, float time, float repeat)
		{
			s_invokes.Add(new Invoke { owner = owner, name = name, time = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvokes(MonoBehaviour owner, string name)
		{
			s_invokes.RemoveAll(i => i.owner == owner && (name == null || i.name == name));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string name)
		{
			return s_invokes.Exists(i => i.owner == owner && (name == null || i.name == name));
		}

		static void RunInvokes()
		{
			float now = Time.time;
			foreach (Invoke i in s_invokes.ToArray())
			{
				if (i.time > now || !s_invokes.Contains(i))
					continue;
				if (i.owner.m_destroyed)
				{
					s_invokes.Remove(i);
					continue;
				}
				if (i.repeat > 0f)
					i.time += i.repeat;
				else
					s_invokes.Remove(i);
				MethodInfo m = MonoBehaviour.Lookup(i.owner.GetType(), i.name)[0];
				if (m != null)
					MonoBehaviour.Call(i.owner, m, null);
				else
					Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.name + " couldn't be called.");
			}
		}

		internal static void ScheduleDestroy(Object obj, float when)
		{
			s_destroys.Add(new KeyValuePair<Object, float>(obj, when));
		}

		static void RunDestroys()
		{
			float now = Time.time;
			List<KeyValuePair<Object, float>> due = s_destroys.FindAll(d => d.Value <= now);
			s_destroys.RemoveAll(d => d.Value <= now);
			foreach (KeyValuePair<Object, float> d in due)
				Object.DestroyNow(d.Key);
		}

		internal static void LoadLevel(string name)
		{
			// in a frame, or from another thread than the frames' (a download's callback), at the end of the frame
			if (s_inFrame || (s_loopThread != null && s_loopThread != System.Threading.Thread.CurrentThread))
				s_pendingLevel = name;
			else
				ApplyLevel(name);
		}

		static void ApplyLevel(string name)
		{
			foreach (GameObject go in roots.ToArray())
				if (!go.m_keep)
					Object.DestroyNow(go);
			Application.s_loadedLevelName = name;
			Action build;
			if (scenes.TryGetValue(name, out build) && build != null)
				build();
		}

		internal static string SceneName(int index)
		{
			int i = 0;
			foreach (string key in scenes.Keys)
				if (i++ == index)
					return key;
			return index.ToString();
		}

		// makes a blank asset (not in the scene) of the given type and name
		internal static Object Placeholder(string name, Type type)
		{
			Object o = MakePlaceholder(name, type);
			assets.Add(o);
			return o;
		}

		// a blank prefab of a bundle, with the bones a model's name label hangs on (root/name, a role's root/root_zhixing/name)
		// and a mesh beside root (body); its parts (root, body) render, as a loaded model's or effect's parts do (their
		// material made on first use)
		internal static GameObject BundlePrefab(string name)
		{
			GameObject go = (GameObject)Placeholder(name, typeof(GameObject));
			s_creatingAsset = true;
			try
			{
				GameObject bone = new GameObject("root"), roleBone = new GameObject("root_zhixing"), mesh = new GameObject("body");
				bone.AddComponent<MeshRenderer>();
				bone.transform.parent = go.transform;
				mesh.AddComponent<MeshRenderer>();
				mesh.transform.parent = go.transform;
				roleBone.transform.parent = bone.transform;
				new GameObject("name").transform.parent = bone.transform;
				new GameObject("name").transform.parent = roleBone.transform;
			}
			finally
			{
				s_creatingAsset = false;
			}
			return go;
		}

		static Object MakePlaceholder(string name, Type type)
		{
			if (type == null || type == typeof(Object))
				type = typeof(GameObject);
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				s_creatingAsset = true;
				try
				{
					GameObject go = new GameObject(name);
					go.m_placeholder = true;
					if (type == typeof(GameObject))
					{
						// a blank model: the parts the code reaches for on a loaded prefab, as plain state
						go.AddComponent<Animator>();
						go.AddComponent<Animation>();
						go.AddComponent<MeshRenderer>();
						return go;
					}
					if (type == typeof(Transform))
						return go.transform;
					return go.AddComponent(type);
				}
				finally
				{
					s_creatingAsset = false;
				}
			}
			Object o;
			try
			{
				o = (Object)Activator.CreateInstance(type, true);
			}
			catch (MissingMethodException)
			{
				o = (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			}
			o.name = name;
			return o;
		}
	}
}
