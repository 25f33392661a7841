// Stand-in for the Unity engine's built-in components. Nothing is drawn or heard: cameras,
// colliders, particles, animations and sounds keep their state and advance their clocks each frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 1f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		/// <summary>
		/// Returns the first Camera found, whatever its tag, whereas Unity's Camera.main returns
		/// the first enabled camera tagged MainCamera, or null.
		/// </summary>
		public static Camera main { get { return FindObjectOfType(typeof(Camera)) as Camera; } }

		/// <summary>
		/// Maps x and y from -1..1 straight onto the screen and ignores the camera's position, size
		/// and rect, unlike Unity, which projects through the camera: on a 1280 by 720 screen, (0,
		/// 0) gives (640, 360).
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p) { return new Vector3((p.x + 1f) * Screen.width / 2f, (p.y + 1f) * Screen.height / 2f, p.z); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	/// <summary>Plays for its duration, or until stopped when it loops.</summary>
	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public bool loop;
		public bool playOnAwake = true;
		float elapsed = -1f;
		bool active;

		public bool isPlaying { get { return elapsed >= 0f; } }

		/// <summary>With playOnAwake, it starts playing each time its object becomes active.</summary>
		internal void Activate(bool now)
		{
			if (now && !active && playOnAwake) Play();
			active = now;
		}

		public void Play() { elapsed = 0f; }

		public void Play(bool withChildren) { Play(); }

		public void Stop() { elapsed = -1f; }

		public void Stop(bool withChildren) { Stop(); }

		public void Clear() { }

		public void Clear(bool withChildren) { }

		internal override void EngineUpdate()
		{
			if (elapsed < 0f) return;
			elapsed += Time.deltaTime;
			if (!loop && elapsed >= duration) elapsed = -1f;
		}
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	public class AnimationState
	{
		public float time;
		public float speed = 1f;
		public float length = 1f;
		internal bool playing;
	}

	/// <summary>Keeps one state per clip name; a played clip advances by its speed until its length.</summary>
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				// An unknown name gets a new state of length 1 here, whereas Unity's indexer
				// returns null.
				if (!states.TryGetValue(name, out AnimationState s))
					states[name] = s = new AnimationState { length = clip != null && clip.name == name ? clip.length : 1f };
				return s;
			}
		}

		public bool isPlaying { get { foreach (AnimationState s in states.Values) if (s.playing) return true; return false; } }

		public bool Play() { return clip != null && Play(clip.name); }

		/// <summary>
		/// Returns true even for a name with no clip, whereas Unity's Play returns false when the
		/// animation cannot be played.
		/// </summary>
		public bool Play(string name)
		{
			foreach (AnimationState other in states.Values) other.playing = false;
			AnimationState s = this[name];
			s.time = 0f;
			s.playing = true;
			return true;
		}

		public void Stop() { foreach (AnimationState s in states.Values) s.playing = false; }

		internal override void EngineUpdate()
		{
			if (!enabled) return;
			foreach (AnimationState s in states.Values)
			{
				if (!s.playing) continue;
				s.time += Time.deltaTime * s.speed;
				if (s.time >= s.length || s.time < 0f) s.playing = false;
			}
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	/// <summary>Plays its clip for the clip's length (forever when looping).</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		float elapsed = -1f;

		public bool isPlaying { get { return elapsed >= 0f; } }

		public void Play() { elapsed = 0f; }

		public void Stop() { elapsed = -1f; }

		internal override void EngineUpdate()
		{
			if (elapsed < 0f) return;
			elapsed += Time.deltaTime * pitch;
			if (!loop && (clip == null || elapsed >= clip.length)) elapsed = -1f;
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Always returns a new shader with that name, whereas Unity's Shader.Find returns null for
		/// a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
	}
}

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text = "";
	}
}
