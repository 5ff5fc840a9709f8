// Engine stand-in (not Unity): MonoBehaviour with its life cycle, coroutines, Invoke and messages, found by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs script methods found by name through reflection (life-cycle calls, messages and
	/// coroutines) and caches each type's lookups. Started coroutines are added to
	/// PlayerLoop.coroutines. Coroutine.Ready tells when a paused routine may go on, and Step runs
	/// it to its next yield, following nested enumerators.
	/// </summary>
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal string m_methodName;
		internal IEnumerator m_routine;
		internal Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal bool m_done;
		internal object m_wait;
		internal int m_resumeFrame;
		internal float m_resumeTime;

		internal bool Ready(bool endOfFrame)
		{
			if (m_done)
				return false;
			if (m_wait is WaitForEndOfFrame)
				return endOfFrame;
			if (endOfFrame || Time.frameCount < m_resumeFrame)
				return false;
			if (m_wait is WaitForSeconds)
				return Time.time >= m_resumeTime;
			if (m_wait is WWW)
				return ((WWW)m_wait).isDone;
			if (m_wait is Coroutine)
				return ((Coroutine)m_wait).m_done;
			// A WaitForFixedUpdate yield falls through to here and resumes on the next frame's
			// normal pass, like null, whereas Unity resumes it after the next FixedUpdate.
			return true;
		}

		// runs the routine until its next yield
		internal void Step()
		{
			while (!m_done)
			{
				IEnumerator e = m_stack.Peek();
				bool more;
				try
				{
					more = e.MoveNext();
				}
				catch (Exception ex)
				{
					Debug.LogException(ex);
					m_done = true;
					return;
				}
				if (!more)
				{
					m_stack.Pop();
					if (m_stack.Count == 0)
						m_done = true;
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator)
				{
					m_stack.Push((IEnumerator)y);
					continue;
				}
				m_wait = y;
				m_resumeFrame = Time.frameCount + 1;
				if (y is WaitForSeconds)
					m_resumeTime = Time.time + ((WaitForSeconds)y).m_seconds;
				return;
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken;
		internal bool m_started;

		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		// [0] the method without parameters, [1] the one with one parameter, first hit from the most derived type up
		internal static MethodInfo[] Lookup(Type type, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!s_methods.TryGetValue(type, out byName))
				s_methods[type] = byName = new Dictionary<string, MethodInfo[]>();
			MethodInfo[] found;
			if (byName.TryGetValue(name, out found))
				return found;
			found = new MethodInfo[2];
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition)
						continue;
					int n = m.GetParameters().Length;
					if (n < 2 && found[n] == null)
						found[n] = m;
				}
			}
			byName[name] = found;
			return found;
		}

		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		internal void CallLife(string name)
		{
			MethodInfo m = Lookup(GetType(), name)[0];
			if (m == null)
				return;
			object r = Call(this, m, null);
			if (r is IEnumerator && !m_destroyed)
				StartCoroutine((IEnumerator)r);
		}

		internal bool CallMessage(string name, object value)
		{
			MethodInfo[] ms = Lookup(GetType(), name);
			if (ms[1] != null)
			{
				Type pt = ms[1].GetParameters()[0].ParameterType;
				if (value == null ? !pt.IsValueType : pt.IsInstanceOfType(value))
				{
					object r = Call(this, ms[1], new object[] { value });
					if (r is IEnumerator)
						StartCoroutine((IEnumerator)r);
					return true;
				}
			}
			if (ms[0] != null)
			{
				object r = Call(this, ms[0], null);
				if (r is IEnumerator)
					StartCoroutine((IEnumerator)r);
				return true;
			}
			return false;
		}

		internal bool Runnable { get { return !m_destroyed && m_enabled && m_gameObject != null && m_gameObject.activeInHierarchy; } }

		internal void Activate()
		{
			if (!m_awoken)
			{
				m_awoken = true;
				CallLife("Awake");
			}
			if (m_enabled && !m_destroyed && m_gameObject.activeInHierarchy)
				CallLife("OnEnable");
		}

		internal void Deactivate()
		{
			if (m_awoken && m_enabled)
				CallLife("OnDisable");
			PlayerLoop.StopCoroutines(this, null);
		}

		internal void Dispose(bool wasActive)
		{
			if (m_destroyed)
				return;
			if (wasActive && m_awoken && m_enabled)
				CallLife("OnDisable");
			if (m_awoken)
				CallLife("OnDestroy");
			m_destroyed = true;
			PlayerLoop.StopCoroutines(this, null);
			PlayerLoop.CancelInvokes(this, null);
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo[] ms = Lookup(GetType(), methodName);
			object r = null;
			if (ms[1] != null)
				r = Call(this, ms[1], new object[] { value });
			else if (ms[0] != null)
				r = Call(this, ms[0], null);
			else
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
			return r is IEnumerator ? StartCoroutine((IEnumerator)r, methodName) : null;
		}

		Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			if (routine == null)
				return null;
			if (m_gameObject != null && !m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_owner = this, m_methodName = methodName, m_routine = routine };
			c.m_stack.Push(routine);
			PlayerLoop.coroutines.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(string methodName) { PlayerLoop.StopCoroutines(this, methodName); }

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in PlayerLoop.coroutines)
				if (c.m_owner == this && c.m_routine == routine)
					c.m_done = true;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
				routine.m_done = true;
		}

		public void StopAllCoroutines() { PlayerLoop.StopCoroutines(this, null); }

		public void Invoke(string methodName, float time) { PlayerLoop.AddInvoke(this, methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { PlayerLoop.AddInvoke(this, methodName, time, repeatRate); }

		public void CancelInvoke() { PlayerLoop.CancelInvokes(this, null); }

		public void CancelInvoke(string methodName) { PlayerLoop.CancelInvokes(this, methodName); }

		public bool IsInvoking() { return PlayerLoop.IsInvoking(this, null); }

		public bool IsInvoking(string methodName) { return PlayerLoop.IsInvoking(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}
}
