// Stand-in for the Unity engine's cameras and assets. Nothing is rendered and no sound plays:
// textures hold pixels, clips a name, animations the clip playing; sounds and animations started
// are listed for the host.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine.Hosting;

namespace UnityEngine
{
	/// <summary>A perspective camera of field of view 60 on the 800x480 screen.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float depth;
		public Rect pixelRect = new Rect(0, 0, Screen.width, Screen.height);
		public static Camera main
		{
			get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); }
		}
		public static Camera mainCamera { get { return main; } }
		float Focal { get { return Screen.height * 0.5f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
		/// <summary>Pixels from the bottom left, and z the depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float z = Math.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
			return new Vector3(Screen.width * 0.5f + l.x / z * Focal, Screen.height * 0.5f + l.y / z * Focal, l.z);
		}
		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 d = new Vector3((s.x - Screen.width * 0.5f) / Focal, (s.y - Screen.height * 0.5f) / Focal, 1f);
			return new Ray(transform.position, transform.rotation * d);
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public enum TextureFormat { ARGB32, RGBA32, RGB24 }

	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) { Resize(width, height); }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		void Resize(int w, int h) { width = w; height = h; pixels = new Color[w * h]; }
		public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
		public void Apply() { }
		public void Compress(bool highQuality) { }
		/// <summary>Nothing is rendered, so the screen read back is blank.</summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, Color.clear);
		}
		/// <summary>Packs the textures in rows into this one, as small as the largest row and the
		/// rows allow, halving them until they fit in maxSize; returns each one's place in 0..1.</summary>
		public Rect[] PackTextures(Texture2D[] textures, int padding, int maxSize, bool makeNoLongerReadable)
		{
			for (int scale = 1; ; scale *= 2)
			{
				Rect[] at = new Rect[textures.Length];
				int x = 0, y = 0, row = 0, w = 0;
				foreach (int i in Indexes(textures.Length))
				{
					int tw = Math.Max(1, textures[i].width / scale), th = Math.Max(1, textures[i].height / scale);
					if (x > 0 && x + tw > maxSize) { x = 0; y += row + padding; row = 0; }
					at[i] = new Rect(x, y, tw, th);
					x += tw + padding; row = Math.Max(row, th); w = Math.Max(w, x - padding);
				}
				int h = y + row;
				if ((w > maxSize || h > maxSize) && scale < 4096) continue;
				Resize(Pow2(w), Pow2(h));
				for (int i = 0; i < textures.Length; i++)
				{
					for (int py = 0; py < (int)at[i].height; py++)
						for (int px = 0; px < (int)at[i].width; px++)
							SetPixel((int)at[i].x + px, (int)at[i].y + py, textures[i].GetPixel(px * scale, py * scale));
					at[i] = new Rect(at[i].x / width, at[i].y / height, at[i].width / width, at[i].height / height);
				}
				return at;
			}
		}
		static IEnumerable<int> Indexes(int n) { for (int i = 0; i < n; i++) yield return i; }
		static int Pow2(int v) { int p = 1; while (p < v) p *= 2; return p; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared = new Material();
		bool own;
		/// <summary>This renderer's own material, copied from the shared one on first use.</summary>
		public Material material
		{
			get { if (!own) { shared = new Material { name = shared.name, color = shared.color, mainTexture = shared.mainTexture }; own = true; } return shared; }
			set { shared = value; own = true; }
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class TextMesh : Component { public string text = ""; }

	public class AudioClip : Object { }

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) { Played(clip); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { Played(clip); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Played(clip); }
		static void Played(AudioClip c) { Engine.Sounds.Add(c == null ? "(none)" : c.name); }
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
		public float length = 1f;
	}

	/// <summary>Clips by name, each a second long at speed 1; the one playing and when it started.</summary>
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState playing;
		float startedAt;
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		public bool isPlaying { get { return playing != null && (Time.time - startedAt) * playing.speed < playing.length; } }
		public bool Play(string name) { Start(this[name]); return true; }
		/// <summary>A clip already playing goes on; another starts.</summary>
		public void CrossFade(string name)
		{
			if (isPlaying && playing.name == name) return;
			Start(this[name]);
		}
		void Start(AnimationState s)
		{
			if (playing != s) Engine.Sounds.Add("anim " + name + ":" + s.name);
			playing = s; startedAt = Time.time;
		}
		internal override void AfterClone() { states = new Dictionary<string, AnimationState>(); playing = null; }
	}

	/// <summary>A real HTTP GET (honouring http_proxy), done when the reply or an error comes, within
	/// a few seconds.</summary>
	public class WWW
	{
		readonly Task<string> task;
		public WWW(string url)
		{
			task = new HttpClient { Timeout = TimeSpan.FromSeconds(4) }.GetStringAsync(url);
			Engine.Downloads.Add(task);
		}
		public bool isDone { get { return task.IsCompleted; } }
		public string text { get { return task.IsCompletedSuccessfully ? task.Result : ""; } }
	}

	/// <summary>A plain stand-in of the Android bridge: it makes no Java call and records each
	/// call it is asked to make.</summary>
	public class AndroidJavaObject
	{
		internal static readonly List<string> Calls = new List<string>();
		protected readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }
		public T GetStatic<T>(string field) where T : class
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return new AndroidJavaObject(className + "." + field) as T;
			return null;
		}
		public void CallStatic(string method, params object[] args)
		{
			string call = className + "." + method + "(" + string.Join(", ", args) + ")";
			Calls.Add(call);
			Debug.Log("Android bridge: " + call);
		}
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
