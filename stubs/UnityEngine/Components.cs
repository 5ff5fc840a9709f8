// Engine stand-in (not Unity): rendering, physics, audio, animation, particles and cameras as plain state; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	public class Shader : Object
	{
		/// <summary>
		/// Find gives a new shader for any name asked for in this stub, while Unity gives null for
		/// a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public enum TextureWrapMode { Repeat = 0, Clamp = 1 }

	public class Texture : Object
	{
		public int width, height;
		public TextureWrapMode wrapMode;
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public void Compress(bool highQuality) { }
	}

	public class RenderTexture : Texture
	{
		public int depth;
		internal RenderTexture() { }
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
		public bool Create() { return true; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public int renderQueue;
		readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

		internal Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; }

		public void SetColor(string propertyName, Color c) { m_values[propertyName] = c; if (propertyName == "_Color") color = c; }
		public Color GetColor(string propertyName) { object v; return m_values.TryGetValue(propertyName, out v) ? (Color)v : color; }
		public void SetFloat(string propertyName, float value) { m_values[propertyName] = value; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { m_values[propertyName + "_ST_offset"] = offset; }
		public void SetTextureScale(string propertyName, Vector2 scale) { m_values[propertyName + "_ST_scale"] = scale; }
	}

	public class Font : Object
	{
		public Material material;
		public void RequestCharactersInTexture(string characters) { }
		public void RequestCharactersInTexture(string characters, int size) { }
		public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Color[] colors = new Color[0];
		public int subMeshCount = 1;

		/// <summary>
		/// All three CombineMeshes overloads leave the mesh unchanged here, while in Unity they
		/// fill it from the given instances.
		/// </summary>
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices) { }
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes) { }
		public void CombineMeshes(CombineInstance[] combine) { }
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh { get { return sharedMesh ?? (sharedMesh = new Mesh()); } set { sharedMesh = value; } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		Material[] m_materials;
		public bool castShadows, receiveShadows;

		/// <summary>
		/// material here hands back the shared material itself, making one if none is set, while
		/// Unity gives the renderer its own copy. A change made through it here therefore reaches
		/// every holder of that material.
		/// </summary>
		public Material material
		{
			get { return sharedMaterial ?? (sharedMaterial = new Material((Shader)null)); }
			set { sharedMaterial = value; }
		}

		public Material[] materials
		{
			get { return m_materials ?? new Material[] { material }; }
			set { m_materials = value; sharedMaterial = value != null && value.Length > 0 ? value[0] : null; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones = new Transform[0];
		public Mesh sharedMesh;
	}

	public class LineRenderer : Renderer { }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		// the world box around the collider; one without a shape of its own is the point of its object
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get
			{
				Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate(transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
				return b;
			}
		}
	}

	public class SphereCollider : Collider { }

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	// physics: a ray meets the world box (bounds) of each enabled collider on an active object; the nearest is hit
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, -1); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray.origin, ray.direction, out hitInfo, distance, -1); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast(origin, direction, out hitInfo, distance, -1); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { RaycastHit hit; return Raycast(origin, direction, out hit, distance, -1); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { RaycastHit hit; return Raycast(origin, direction, out hit, distance, layerMask); }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			direction = direction.normalized;
			float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
			foreach (Object found in Object.FindObjectsOfType(typeof(Collider)))
			{
				Collider c = (Collider)found;
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				Bounds b = c.bounds;
				float[] min = { b.min.x, b.min.y, b.min.z }, max = { b.max.x, b.max.y, b.max.z };
				// the part of the ray inside each pair of faces, [near, far]; a ray starting inside hits at 0
				float near = 0f, far = distance;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					if (d[i] == 0f)
					{
						if (o[i] < min[i] || o[i] > max[i])
							near = float.PositiveInfinity;
						continue;
					}
					float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
					near = Mathf.Max(near, Mathf.Min(t1, t2));
					far = Mathf.Min(far, Mathf.Max(t1, t2));
				}
				if (near > far || (hitInfo.collider != null && near >= hitInfo.distance))
					continue;
				// normal is never set here, so it stays zero, while Unity gives the normal of the
				// surface that was hit.
				hitInfo.collider = c;
				hitInfo.distance = near;
				hitInfo.point = origin + direction * near;
			}
			return hitInfo.collider != null;
		}
	}

	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public float depth;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture;
		/// <summary>
		/// aspect is a fixed field here, while Unity's follows the camera's width over height.
		/// </summary>
		public float aspect = 1136f / 640f;

		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras)
					if (c.gameObject.tag == "MainCamera")
						return c;
				return null;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (Object o in FindObjectsOfType(typeof(Camera)))
					if (((Camera)o).enabled)
						list.Add((Camera)o);
				return list.ToArray();
			}
		}

		// an orthographic view of the whole screen (enough for UI placement)
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = orthographicSize, w = h * Screen.width / Screen.height;
			return transform.TransformPoint(new Vector3((p.x / Screen.width * 2f - 1f) * w, (p.y / Screen.height * 2f - 1f) * h, p.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = transform.InverseTransformPoint(p);
			float h = orthographicSize, w = h * Screen.width / Screen.height;
			return new Vector3((l.x / w + 1f) / 2f * Screen.width, (l.y / h + 1f) / 2f * Screen.height, l.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), transform.forward); }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1 }

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f, time, length, weight, normalizedTime;
		public bool enabled;
		public WrapMode wrapMode;
		public int layer;
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public WrapMode wrapMode;
		public bool playAutomatically = true;
		public AnimationCullingType cullingType;
		string m_playing;

		/// <summary>
		/// An unknown name gets a new state here, while Unity gives null.
		/// </summary>
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!m_states.TryGetValue(name, out s))
					m_states[name] = s = new AnimationState { name = name };
				return s;
			}
		}

		public bool isPlaying { get { return m_playing != null; } }

		/// <summary>
		/// Play here only records the name and returns true even when there is no such clip.
		/// Nothing but Stop ends it, while Unity returns false for a missing clip.
		/// </summary>
		public bool Play() { m_playing = clip != null ? clip.name : ""; return true; }
		public bool Play(string animation) { m_playing = animation; return true; }
		public bool IsPlaying(string name) { return m_playing == name; }
		public void Stop() { m_playing = null; }
		public void Stop(string name) { if (m_playing == name) m_playing = null; }
		public void Sample() { }
		public IEnumerator GetEnumerator() { return new List<AnimationState>(m_states.Values).GetEnumerator(); }
	}

	public enum AnimatorCullingMode { AlwaysAnimate = 0, BasedOnRenderers = 1 }

	public struct AnimatorStateInfo
	{
		public int nameHash, tagHash;
		public float normalizedTime, length;
		public bool loop;
		public bool IsName(string name) { return Animator.StringToHash(name) == nameHash; }
		public bool IsTag(string tag) { return tagHash != 0 && Animator.StringToHash(tag) == tagHash; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> m_params = new Dictionary<string, object>();
		int m_state;
		public bool applyRootMotion;
		public AnimatorCullingMode cullingMode;
		public float speed = 1f;

		/// <summary>
		/// string's own GetHashCode gives other values than Unity's hash and may differ between
		/// runtimes, so hashes taken from Unity will not match.
		/// </summary>
		public static int StringToHash(string name) { return name == null ? 0 : name.GetHashCode(); }

		public void SetInteger(string name, int value) { m_params[name] = value; }
		public void Play(string stateName) { m_state = StringToHash(stateName); }
		public void Play(int stateNameHash) { m_state = stateNameHash; }
		public void Play(string stateName, int layer) { m_state = StringToHash(stateName); }
		public void Play(string stateName, int layer, float normalizedTime) { m_state = StringToHash(stateName); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { nameHash = m_state, length = 1f }; }
	}

	public class ParticleSystem : Component
	{
		public float startSize = 1f;
		public bool loop = true;
		public bool playOnAwake = true;
		public float duration = 5f;
		public float emissionRate = 10f;
		public bool isPlaying;

		public void Play() { isPlaying = true; }
		public void Play(bool withChildren) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Stop(bool withChildren) { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void Clear() { }
		public void Clear(bool withChildren) { }
	}

	public enum AnisotropicFiltering { Disable = 0, Enable = 1, ForceEnable = 2 }

	public enum BlendWeights { OneBone = 1, TwoBones = 2, FourBones = 4 }

	public static class QualitySettings
	{
		public static AnisotropicFiltering anisotropicFiltering = AnisotropicFiltering.Enable;
		public static BlendWeights blendWeights = BlendWeights.FourBones;
	}

	public static class SystemInfo
	{
		/// <summary>
		/// This is a fixed 2048 here, while Unity reports the device's memory in megabytes.
		/// </summary>
		public static int systemMemorySize { get { return 2048; } }
	}

	public static class Profiler
	{
		public static uint usedHeapSize { get { return (uint)GC.GetTotalMemory(false); } }
	}

	public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }

	public static class GUI
	{
		public static Color color = Color.white;
		public static void Label(Rect position, string text) { }
		public static bool Button(Rect position, string text) { return false; }
		public static string TextField(Rect position, string text) { return text; }
	}

	public static class GUIUtility
	{
		/// <summary>
		/// This is a plain string here, not the system clipboard that Unity reads and writes.
		/// </summary>
		public static string systemCopyBuffer = "";
	}
}
