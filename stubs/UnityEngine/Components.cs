// Stand-in for Unity's built-in components. Rendering, audio and animation keep their state only;
// the camera projects screen points, and box colliders answer rays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		Material mat;
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
		/// <summary>
		/// Unity returns all the renderer's materials; here the array holds only one, and the
		/// setter keeps only the first element.
		/// </summary>
		public Material[] materials { get { return new[] { material }; } set { if (value.Length > 0) material = value[0]; } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		// The box, scaled and moved with its object (rotation left out), against the ray.
		internal bool Intersect(Ray ray, out float distance)
		{
			Vector3 c = transform.TransformPoint(center), s = Vector3.Scale(size, transform.lossyScale);
			float tmin = 0, tmax = float.MaxValue;
			distance = 0;
			for (int i = 0; i < 3; i++)
			{
				float half = Math.Abs(s[i]) / 2, lo = c[i] - half, hi = c[i] + half, o = ray.origin[i], d = ray.direction[i];
				if (Math.Abs(d) < 1e-8f) { if (o < lo || o > hi) return false; continue; }
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
				if (tmin > tmax) return false;
			}
			distance = tmin;
			return true;
		}
	}

	/// <summary>A camera looking along its forward axis; perspective by default.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, orthographicSize = 5f, depth;
		public bool orthographic;
		public Color backgroundColor;
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// A screen point (pixels, origin bottom-left; z = distance in front) to a world point.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float halfH = orthographic ? orthographicSize : p.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float halfW = halfH * aspect;
			var local = new Vector3((2 * p.x / Screen.width - 1) * halfW, (2 * p.y / Screen.height - 1) * halfH, p.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			float halfH = orthographic ? orthographicSize : local.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float halfW = halfH * aspect;
			return new Vector3((local.x / halfW + 1) / 2 * Screen.width, (local.y / halfH + 1) / 2 * Screen.height, local.z);
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 far = ScreenToWorldPoint(new Vector3(p.x, p.y, 1));
			if (orthographic) return new Ray(far - transform.forward, transform.forward);
			// Unity starts a perspective ray on the near clip plane; here it starts at the
			// camera's own position, in the same direction.
			return new Ray(transform.position, far - transform.position);
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume { get; set; } = 1;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }
		/// <summary>
		/// This only sets a flag and plays no sound: it stays true until Stop or Pause, while Unity
		/// clears it when a clip that does not loop ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		/// <summary>
		/// Both overloads are empty here; Unity plays the clip once.
		/// </summary>
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
	}

	/// <summary>The Animator's state of a layer (no Animator runs here).</summary>
	public struct AnimatorStateInfo { }

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1, time;
		public float length { get { return clip != null ? clip.length : 1; } }
		public float normalizedTime { get { return time / length; } set { time = value * length; } }
	}

	/// <summary>The legacy animation component: clips by name and which one plays (state only).</summary>
	public class Animation : Behaviour, System.Collections.IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		float playedAt;
		public AnimationState this[string name] { get { states.TryGetValue(name, out AnimationState s); return s; } }
		/// <summary>A clip has played out once its length has passed in game time.</summary>
		public bool isPlaying { get { AnimationState s = this[playing ?? ""]; return s != null && (Time.time - playedAt) * s.speed < s.length; } }
		public bool IsPlaying(string name) { return playing == name; }
		public void AddClip(AnimationClip c, string name) { states[name] = new AnimationState { name = name, clip = c }; }
		public System.Collections.IEnumerator GetEnumerator() { return states.Values.GetEnumerator(); }
		public bool Play(string name)
		{
			if (!states.TryGetValue(name, out AnimationState s)) return false;
			playing = name; s.time = 0; playedAt = Time.time;
			return true;
		}
		/// <summary>
		/// fadeLength is ignored: the clip starts at once, where Unity blends into it over that
		/// time.
		/// </summary>
		public void CrossFade(string name, float fadeLength) { Play(name); }
	}

	public class GUIElement : Behaviour { }
	public class GUIText : GUIElement
	{
		public string text { get; set; } = "";
	}
	public class GUITexture : GUIElement
	{
		public Rect pixelInset { get; set; }
	}
	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	public class ParticleSystem : Component
	{
		public void Stop() { }
	}

}
