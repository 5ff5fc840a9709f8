// Engine stand-in (not Unity): Object, Component, Behaviour and GameObject, a plain working object model.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Keeps a plain object model in which a destroyed object compares equal to null. Game objects
	/// own a component list and a transform tree whose roots sit in PlayerLoop.roots, and
	/// destruction, search and messaging walk that tree. Instantiate clones a whole tree and maps
	/// each original to its copy. It then points the copies' fields at the cloned objects through
	/// that map before waking the new behaviours.
	/// </summary>
	public class Object
	{
		static int s_nextId;
		internal bool m_destroyed;
		string m_name = "";
		int m_id = ++s_nextId;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.m_destroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn)
				return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && IsNull(this)); }

		public override int GetHashCode() { return m_id; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
				return;
			PlayerLoop.ScheduleDestroy(obj, Time.time + t);
		}

		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			// allowDestroyingAssets is ignored and an asset is destroyed like any other object,
			// whereas Unity refuses to destroy an asset unless that argument is true.
			if (IsNull(obj))
				return;
			DestroyNow(obj);
		}

		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }

		public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }

		internal static void DestroyNow(Object obj)
		{
			if (IsNull(obj))
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				go.DestroyTree();
				return;
			}
			Component c = obj as Component;
			if (c != null && c.gameObject != null && !(c is Transform))
			{
				c.gameObject.RemoveComponent(c);
				return;
			}
			// A Transform component ends up here and is only marked destroyed, staying in its
			// object's component list, whereas Unity refuses to destroy a Transform and logs an
			// error.
			obj.m_destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component)
				go = ((Component)target).gameObject;
			if (go != null)
				go.transform.root.gameObject.m_keep = true;
		}

		public static Object Instantiate(Object original)
		{
			if (IsNull(original))
				throw new ArgumentException("The thing you want to instantiate is null.");
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp != null)
				go = comp.gameObject;
			if (go == null)
			{
				Object copy = (Object)original.MemberwiseClone();
				copy.m_id = ++s_nextId;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = go.CloneTree(null, map);
			clone.name = go.name + "(Clone)";
			if (go.transform.m_parent != null)
			{
				clone.transform.localPosition = go.transform.position;
				clone.transform.localRotation = go.transform.rotation;
				clone.transform.localScale = go.transform.lossyScale;
			}
			GameObject.RemapFields(map);
			clone.ActivateNew();
			return comp != null ? map[comp] : clone;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Instantiate(original);
			Transform t = o is GameObject ? ((GameObject)o).transform : o is Component ? ((Component)o).transform : null;
			if (t != null)
			{
				t.position = position;
				t.rotation = rotation;
			}
			return o;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> list = new List<Object>();
			foreach (GameObject root in PlayerLoop.roots.ToArray())
				root.CollectActive(type, list);
			return list.ToArray();
		}

		internal Object CloneBare()
		{
			Object copy = (Object)MemberwiseClone();
			copy.m_id = ++s_nextId;
			return copy;
		}
	}

	public class Component : Object
	{
		[ThreadStatic] internal static GameObject s_building;
		internal GameObject m_gameObject;

		public Component() { m_gameObject = s_building; }

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject == null ? null : m_gameObject.transform; } }
		public override string name { get { return m_gameObject == null ? base.name : m_gameObject.name; } set { if (m_gameObject == null) base.name = value; else m_gameObject.name = value; } }
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
		public bool active { get { return m_gameObject.active; } set { m_gameObject.active = value; } }

		public Renderer renderer { get { return m_gameObject.renderer; } }
		public Collider collider { get { return m_gameObject.collider; } }
		public Camera camera { get { return m_gameObject.camera; } }
		public Animation animation { get { return m_gameObject.animation; } }
		public ParticleSystem particleSystem { get { return m_gameObject.particleSystem; } }

		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return m_gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
		public Component[] GetComponents(Type type) { return m_gameObject.GetComponents(type); }
		public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
		public Component GetComponentInChildren(Type type) { return m_gameObject.GetComponentInChildren(type); }
		public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type type) { return m_gameObject.GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return m_gameObject.GetComponentsInChildren(type, includeInactive); }
		public T GetComponentInParent<T>() { return m_gameObject.GetComponentInParent<T>(); }
		public Component GetComponentInParent(Type type) { return m_gameObject.GetComponentInParent(type); }

		public void SendMessage(string methodName) { m_gameObject.SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { m_gameObject.SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_gameObject.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_gameObject.SendMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName) { m_gameObject.BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object value) { m_gameObject.BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { m_gameObject.BroadcastMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { m_gameObject.BroadcastMessage(methodName, null, options); }
		public void SendMessageUpwards(string methodName) { m_gameObject.SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, object value) { m_gameObject.SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { m_gameObject.SendMessageUpwards(methodName, value, options); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { m_gameObject.SendMessageUpwards(methodName, null, options); }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value)
					return;
				m_enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.m_awoken && m_gameObject != null && !m_gameObject.m_isAsset && m_gameObject.activeInHierarchy && !m_destroyed)
					mb.CallLife(value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public enum PrimitiveType { Sphere = 0, Capsule = 1, Cylinder = 2, Cube = 3, Plane = 4, Quad = 5 }

	public sealed class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_active = true;
		internal bool m_isAsset;
		internal bool m_placeholder;
		internal bool m_keep;
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, null) { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			m_isAsset = PlayerLoop.s_creatingAsset;
			m_transform = (Transform)Construct(typeof(Transform));
			m_components.Add(m_transform);
			if (!m_isAsset)
				PlayerLoop.roots.Add(this);
			if (components != null)
				foreach (Type t in components)
					AddComponent(t);
		}

		Component Construct(Type type)
		{
			GameObject prev = Component.s_building;
			Component.s_building = this;
			try
			{
				Component c = (Component)Activator.CreateInstance(type, true);
				c.m_gameObject = this;
				return c;
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
			finally
			{
				Component.s_building = prev;
			}
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_transform; } }
		public bool activeSelf { get { return m_active; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; t != null; t = t.m_parent)
					if (!t.m_gameObject.m_active)
						return false;
				return !m_destroyed;
			}
		}

		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public void SetActive(bool value)
		{
			if (m_active == value || m_destroyed)
				return;
			bool was = activeInHierarchy;
			m_active = value;
			bool now = activeInHierarchy;
			if (was != now)
				m_transform.HierarchyActiveChanged(now);
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (Transform t in m_transform.m_children.ToArray())
				t.m_gameObject.SetActiveRecursively(state);
			SetActive(state);
		}

		public static GameObject Find(string name)
		{
			if (name == null)
				return null;
			if (name.IndexOf('/') >= 0)
			{
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				string first = slash < 0 ? path : path.Substring(0, slash);
				foreach (GameObject root in PlayerLoop.roots.ToArray())
				{
					if (root.name != first || !root.activeInHierarchy)
						continue;
					Transform t = slash < 0 ? root.transform : root.transform.Find(path.Substring(slash + 1));
					if (t != null && t.gameObject.activeInHierarchy)
						return t.gameObject;
				}
				return null;
			}
			foreach (GameObject root in PlayerLoop.roots.ToArray())
			{
				GameObject found = root.FindActive(name);
				if (found != null)
					return found;
			}
			return null;
		}

		GameObject FindActive(string name)
		{
			if (!m_active || m_destroyed)
				return null;
			if (this.name == name)
				return this;
			foreach (Transform t in m_transform.m_children)
			{
				GameObject found = t.m_gameObject.FindActive(name);
				if (found != null)
					return found;
			}
			return null;
		}

		internal void CollectActive(Type type, List<Object> list)
		{
			if (!m_active || m_destroyed)
				return;
			if (type.IsInstanceOfType(this))
				list.Add(this);
			else
				foreach (Component c in m_components)
					if (type.IsInstanceOfType(c))
						list.Add(c);
			foreach (Transform t in m_transform.m_children)
				t.m_gameObject.CollectActive(type, list);
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			go.AddComponent<MeshFilter>();
			go.AddComponent<MeshRenderer>();
			// Capsule and Cylinder both get a BoxCollider here, whereas Unity gives each of them a
			// CapsuleCollider.
			if (type == PrimitiveType.Sphere)
				go.AddComponent<SphereCollider>();
			else if (type == PrimitiveType.Plane || type == PrimitiveType.Quad)
				go.AddComponent<MeshCollider>();
			else
				go.AddComponent<BoxCollider>();
			return go;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			// the components a class requires come first (NGUI's scroll view needs its panel)
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null)
					AddComponent(r.m_Type0);
			Component c = Construct(componentType);
			m_components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !m_isAsset)
			{
				PlayerLoop.behaviours.Add(mb);
				if (activeInHierarchy)
					mb.Activate();
			}
			return c;
		}

		public Component AddComponent(string className)
		{
			Type t = FindType(className);
			return t == null ? null : AddComponent(t);
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name, false);
				if (t == null && name.IndexOf('.') < 0)
					t = a.GetType("UnityEngine." + name, false);
				if (t != null && typeof(Component).IsAssignableFrom(t))
					return t;
			}
			return null;
		}

		internal void RemoveComponent(Component c)
		{
			if (!m_components.Contains(c))
				return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !m_isAsset)
				mb.Dispose(activeInHierarchy);
			m_components.Remove(c);
			c.m_destroyed = true;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_components)
				if (c is T && !c.m_destroyed)
					return (T)(object)c;
			return (T)(object)Blank(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed)
					return c;
			return Blank(type);
		}

		// a blank placeholder asset has whatever component is asked of it (a blank one)
		Component Blank(Type type)
		{
			if (!m_placeholder || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
				return null;
			// Unlike Unity, whose GetComponent never adds a component, a lookup on a placeholder
			// adds one here. That also runs the new behaviour's Awake and OnEnable when the object
			// is active and not an asset.
			return AddComponent(type);
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in m_components)
				if (!c.m_destroyed && (c.GetType().Name == type || c.GetType().FullName == type))
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in m_components)
				if (c is T && !c.m_destroyed)
					list.Add((T)(object)c);
			return list.ToArray();
		}

		public Component[] GetComponents(Type type)
		{
			List<Component> list = new List<Component>();
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed)
					list.Add(c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }

		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy)
				return null;
			Component c = GetComponent(type);
			if (c != null)
				return c;
			foreach (Transform t in m_transform.m_children)
			{
				c = t.m_gameObject.GetComponentInChildren(type);
				if (c != null)
					return c;
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<Component> list = new List<Component>();
			CollectComponents(typeof(T), includeInactive, list);
			return list.ConvertAll(c => (T)(object)c).ToArray();
		}

		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> list = new List<Component>();
			CollectComponents(type, includeInactive, list);
			return list.ToArray();
		}

		void CollectComponents(Type type, bool includeInactive, List<Component> list)
		{
			if (m_destroyed || (!includeInactive && !m_active))
				return;
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed)
					list.Add(c);
			foreach (Transform t in m_transform.m_children)
				t.m_gameObject.CollectComponents(type, includeInactive, list);
		}

		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

		public Component GetComponentInParent(Type type)
		{
			for (Transform t = m_transform; t != null; t = t.m_parent)
			{
				Component c = t.m_gameObject.GetComponent(type);
				if (c != null)
					return c;
			}
			return null;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object value) { BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Broadcast(methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		bool Broadcast(string methodName, object value)
		{
			bool any = Deliver(methodName, value);
			foreach (Transform t in m_transform.m_children.ToArray())
				any |= t.m_gameObject.Broadcast(methodName, value);
			return any;
		}

		public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			bool any = false;
			for (Transform t = m_transform; t != null; t = t.m_parent)
				any |= t.m_gameObject.Deliver(methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessageUpwards " + methodName + " has no receiver!");
		}

		bool Deliver(string methodName, object value)
		{
			if (m_destroyed || !activeInHierarchy)
				return false;
			bool any = false;
			foreach (Component c in m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.m_destroyed)
					any |= mb.CallMessage(methodName, value);
			}
			return any;
		}

		internal void ActivateNew()
		{
			if (!activeInHierarchy)
				return;
			foreach (Component c in m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.m_destroyed && m_components.Contains(mb))
					mb.Activate();
			}
			foreach (Transform t in m_transform.m_children.ToArray())
				t.m_gameObject.ActivateNew();
		}

		internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = (GameObject)CloneBare();
			map[this] = go;
			go.m_isAsset = false;
			go.m_placeholder = false;
			go.m_keep = false;
			go.m_components = new List<Component>();
			foreach (Component c in m_components)
			{
				Component cc = (Component)c.CloneBare();
				cc.m_gameObject = go;
				map[c] = cc;
				go.m_components.Add(cc);
				MonoBehaviour mb = cc as MonoBehaviour;
				if (mb != null)
				{
					mb.m_awoken = false;
					mb.m_started = false;
					PlayerLoop.behaviours.Add(mb);
				}
			}
			go.m_transform = (Transform)map[m_transform];
			go.m_transform.m_children = new List<Transform>();
			go.m_transform.m_parent = parent;
			if (parent == null)
				PlayerLoop.roots.Add(go);
			else
				parent.m_children.Add(go.m_transform);
			foreach (Transform t in m_transform.m_children)
				if (!t.m_gameObject.m_destroyed)
					t.m_gameObject.CloneTree(go.m_transform, map);
			return go;
		}

		internal static void RemapFields(Dictionary<Object, Object> map)
		{
			foreach (Object o in new List<Object>(map.Values))
			{
				if (!(o is Component) || o is Transform)
					continue;
				for (Type t = o.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(o);
						if (v is Object)
							f.SetValue(o, Remap((Object)v, map));
						else if (v is Array || (v is System.Collections.IList && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>)))
						{
							// the clone gets its own array or list (of the same items), not the original's
							System.Collections.IList copy = v is Array ? (System.Collections.IList)((Array)v).Clone() : (System.Collections.IList)Activator.CreateInstance(v.GetType(), v);
							for (int i = 0; i < copy.Count; i++)
								if (copy[i] is Object)
									copy[i] = Remap((Object)copy[i], map);
							f.SetValue(o, copy);
						}
					}
				}
			}
		}

		static Object Remap(Object v, Dictionary<Object, Object> map)
		{
			Object nv;
			return map.TryGetValue(v, out nv) ? nv : v;
		}

		internal void DestroyTree()
		{
			if (m_destroyed)
				return;
			bool wasActive = activeInHierarchy;
			foreach (Transform t in m_transform.m_children.ToArray())
				t.m_gameObject.DestroyTree();
			foreach (Component c in m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !m_isAsset)
					mb.Dispose(wasActive);
				c.m_destroyed = true;
			}
			if (m_transform.m_parent != null)
				m_transform.m_parent.m_children.Remove(m_transform);
			else
				PlayerLoop.roots.Remove(this);
			m_destroyed = true;
		}
	}
}
