// Stand-in for the Unity engine: built-in components and assets (audio, animation, rendering, physics), keeping state and playing in no time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public class Texture : Object { public virtual int width { get; set; } public virtual int height { get; set; } public WrapMode wrapMode { get; set; } }
	public class Texture2D : Texture
	{
		internal byte[] data;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// The bytes are kept but never decoded, so width and height stay as constructed and any
		/// non-empty array returns true; Unity resizes the texture to the image and returns false
		/// for data it cannot read.
		/// </summary>
		public bool LoadImage(byte[] bytes) { data = bytes; return bytes != null && bytes.Length > 0; }
	}
	public class TextAsset : Object
	{
		internal string content = ""; internal byte[] raw;
		public TextAsset() { }
		public TextAsset(string text) { content = text; }
		public string text => content;
		public byte[] bytes => raw ?? System.Text.Encoding.UTF8.GetBytes(content);
		public override string ToString() => content;
	}
	public class AudioClip : Object { public float length { get; set; } }
	public class AnimationClip : Object { public float length { get; set; } public WrapMode wrapMode { get; set; } }

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader, even one that does not exist, where Unity returns null.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}
	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader { get; set; }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; name = source.name; props = new Dictionary<string, object>(source.props); }
		internal override Object ShallowCopy() => new Material(this);
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public void SetColor(string n, Color c) => props[n] = c;
		public Color GetColor(string n) => props.TryGetValue(n, out var v) && v is Color c ? c : n == "_Color" ? Color.white : new Color(0, 0, 0, 0);
		public void SetTexture(string n, Texture t) => props[n] = t;
		public Texture GetTexture(string n) => props.TryGetValue(n, out var v) ? v as Texture : null;
		public void SetFloat(string n, float f) => props[n] = f;
		public float GetFloat(string n) => props.TryGetValue(n, out var v) && v is float f ? f : 0;
		public bool HasProperty(string n) => props.ContainsKey(n);
	}

	public class Renderer : Component
	{
		Material[] shared = new Material[0]; bool own;
		public bool enabled { get; set; } = true;
		public bool isVisible => enabled && gameObject != null && gameObject.activeInHierarchy;
		internal override void Copied() => own = false;
		public Material sharedMaterial { get => shared.Length > 0 ? shared[0] : null; set => sharedMaterials = new[] { value }; }
		public Material[] sharedMaterials { get => (Material[])shared.Clone(); set { shared = (Material[])value.Clone(); own = false; } }
		public Material material
		{
			get { if (shared.Length == 0) { shared = new[] { new Material((Shader)null) }; own = true; } return materials[0]; }
			set => sharedMaterial = value;
		}
		public Material[] materials
		{
			get { if (!own) { shared = shared.Select(m => m == null ? null : new Material(m)).ToArray(); own = true; } return (Material[])shared.Clone(); }
			set { shared = (Material[])value.Clone(); own = true; }
		}
	}
	public class MeshRenderer : Renderer { }
	public class LineRenderer : Renderer
	{
		internal Vector3[] points = new Vector3[2];
		public float startWidth { get; set; } = 1; public float endWidth { get; set; } = 1;
		public bool useWorldSpace { get; set; } = true;
		internal override void Copied() { base.Copied(); points = (Vector3[])points.Clone(); }
		public Color startColor { get; set; } = Color.white; public Color endColor { get; set; } = Color.white;
		public void SetVertexCount(int count) => Array.Resize(ref points, count);
		public void SetPosition(int index, Vector3 position) => points[index] = position;
		public Vector3 GetPosition(int index) => points[index];
		public int positionCount => points.Length;
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
	}
	public class BoxCollider : Collider { public Vector3 center { get; set; } public Vector3 size { get; set; } = Vector3.one; }

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public float mass { get; set; } = 1;
		public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
		/// <summary>
		/// Nothing else moves the body: no gravity, collisions or integration run, and the force
		/// changes velocity at once as if one fixed step had passed, not at the next physics step
		/// as in Unity.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode) { if (!isKinematic) velocity += mode == ForceMode.Impulse ? force / mass : mode == ForceMode.Force ? force / mass * Time.fixedDeltaTime : mode == ForceMode.Acceleration ? force * Time.fixedDeltaTime : force; }
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) => Cast(origin, direction, distance, out _);
		public static bool Raycast(Ray ray, out RaycastHit hit) => Cast(ray.origin, ray.direction, Mathf.Infinity, out hit);

		// The nearest enabled box on an active object that the ray meets within distance; boxes are axis-aligned.
		static bool Cast(Vector3 origin, Vector3 direction, float distance, out RaycastHit hit)
		{
			hit = default; var d = direction.normalized;
			foreach (var g in Engine.objects.Where(g => !g.destroyed && g.activeInHierarchy).ToArray())
				foreach (var b in g.GetComponents<BoxCollider>().Where(b => b.enabled))
				{
					var c = b.transform.position + b.center; var s = Vector3.Scale(b.size, b.transform.lossyScale);
					var h = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2; Vector3 min = c - h, max = c + h;
					float near = 0, far = hit.collider == null ? distance : hit.distance;
					foreach (var (o, v, lo, hi) in new[] { (origin.x, d.x, min.x, max.x), (origin.y, d.y, min.y, max.y), (origin.z, d.z, min.z, max.z) })
					{
						if (v == 0) { if (o < lo || o > hi) far = -1; continue; }
						float t1 = (lo - o) / v, t2 = (hi - o) / v;
						near = Math.Max(near, Math.Min(t1, t2)); far = Math.Min(far, Math.Max(t1, t2));
					}
					if (near <= far) hit = new RaycastHit { point = origin + d * near, distance = near, collider = b };
				}
			return hit.collider != null;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60;
		public float orthographicSize { get; set; } = 5;
		public bool orthographic { get; set; }
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000;
		public float aspect => (float)Screen.width / Screen.height;
		public static Camera main => Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);

		float HalfH(float z) => orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = HalfH(v.z);
			var local = new Vector3((v.x * 2 - 1) * h * aspect, (v.y * 2 - 1) * h, v.z);
			return transform.TransformPoint(Vector3.Scale(local, Inv(transform.lossyScale)));
		}
		static Vector3 Inv(Vector3 s) => new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z);
		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			var p = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			float h = HalfH(p.z); if (h == 0) h = 1e-6f;
			return new Vector3((p.x / (h * aspect) + 1) / 2, (p.y / h + 1) / 2, p.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
		public Vector3 WorldToScreenPoint(Vector3 w) => ViewportToScreenPoint(WorldToViewportPoint(w));
		public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		public Ray ViewportPointToRay(Vector3 v)
		{
			if (orthographic) return new Ray(ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane)), transform.forward);
			var o = transform.position; return new Ray(o, ViewportToWorldPoint(new Vector3(v.x, v.y, 1)) - o);
		}
		public Ray ScreenPointToRay(Vector3 s) => ViewportPointToRay(ScreenToViewportPoint(s));
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1;
		public static bool pause { get; set; }
	}
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool mute { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1;
		public bool playOnAwake { get; set; } = true;
		public float time { get; set; }
		public bool isPlaying { get; private set; }
		public AudioClip lastOneShot { get; private set; }
		/// <summary>
		/// No sound plays and time never advances, so isPlaying stays true until Stop or Pause,
		/// unlike Unity, where a clip that does not loop ends by itself.
		/// </summary>
		public void Play() { isPlaying = clip != null; time = 0; }
		public void Stop() { isPlaying = false; time = 0; }
		public void Pause() => isPlaying = false;
		public void PlayOneShot(AudioClip c) => lastOneShot = c;
		public void PlayOneShot(AudioClip c, float volumeScale) => lastOneShot = c;
	}

	public class AnimationState
	{
		public string name; public AnimationClip clip;
		public float speed { get; set; } = 1;
		public float time { get; set; }
		public float normalizedTime { get; set; }
		public float length => clip != null ? clip.length : 0;
		public bool enabled { get; set; }
		public WrapMode wrapMode { get; set; }
	}
	public class Animation : Behaviour, IEnumerable
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing; int until;
		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		internal override void Copied() { var old = states; states = new Dictionary<string, AnimationState>(); foreach (var kv in old) this[kv.Key].clip = kv.Value.clip; playing = null; }
		public AnimationState this[string name] { get { if (!states.TryGetValue(name, out var st)) states[name] = st = new AnimationState { name = name, wrapMode = wrapMode }; return st; } }
		public void AddClip(AnimationClip c, string name) => this[name].clip = c;
		public IEnumerator GetEnumerator() => states.Values.ToList().GetEnumerator();
		bool Loops(string n) => (states.TryGetValue(n, out var s) ? s.wrapMode : wrapMode) is WrapMode.Loop or WrapMode.PingPong or WrapMode.ClampForever;
		/// <summary>
		/// An animation that does not loop counts as playing only through the frame after Play,
		/// whatever the clip's length, where Unity plays it for the clip's duration.
		/// </summary>
		public bool isPlaying => playing != null && (Loops(playing) || Time.frameCount <= until);
		public bool IsPlaying(string name) => isPlaying && playing == name;
		public bool Play() => Play(clip != null ? clip.name : playing ?? states.Keys.FirstOrDefault() ?? "");
		public bool Play(string name) { if (clip != null && name == clip.name) this[name].clip ??= clip; playing = name; until = Time.frameCount + 1; var s = this[name]; s.enabled = true; s.time = 0; s.normalizedTime = 0; return true; }
		public bool Play(PlayMode mode) => Play();
		public bool Play(string name, PlayMode mode) => Play(name);
		/// <summary>
		/// CrossFade and PlayQueued switch at once: no fade happens and nothing waits for the
		/// current animation to end, unlike Unity.
		/// </summary>
		public void CrossFade(string name) => Play(name);
		public void CrossFade(string name, float fadeLength) => Play(name);
		public void CrossFade(string name, float fadeLength, PlayMode mode) => Play(name);
		public AnimationState PlayQueued(string name) { Play(name); return this[name]; }
		public AnimationState PlayQueued(string name, QueueMode q) { Play(name); return this[name]; }
		public void Stop() { playing = null; foreach (var s in states.Values) s.enabled = false; }
		public void Stop(string name) { if (playing == name) playing = null; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool loop { get; set; } = true;
		public bool playOnAwake { get; set; } = true;
		IEnumerable<ParticleSystem> All(bool children) => children && gameObject != null ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
		public void Play() => Play(true);
		/// <summary>
		/// No particles are emitted; Play only marks the systems as playing, and they stay so until
		/// Stop even when not looping, unlike Unity.
		/// </summary>
		public void Play(bool withChildren) { foreach (var p in All(withChildren)) p.isPlaying = true; }
		public void Stop() => Stop(true);
		public void Stop(bool withChildren) { foreach (var p in All(withChildren)) p.isPlaying = false; }
		public void Pause() => isPlaying = false;
	}
}
