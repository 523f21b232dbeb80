// Stand-in for the Unity engine: legacy Animation, audio (printed, not heard) and the renderers,
// which only hold their values.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Holds the clip data that Animation plays and whose events it sends as messages. Reading a
	/// clip name that was never defined creates a blank clip here, unlike Unity, which gives null.
	/// </summary>
	public sealed class AnimationState
	{
		public string name;
		public float length;
		public float time;
		public float speed = 1;
		public bool loop;
		internal readonly List<KeyValuePair<float, string>> mEvents = new List<KeyValuePair<float, string>>();
	}

	/// Clips are defined by the scene with AddClip and AddEvent; an unknown clip is blank (length 0).
	/// Events are sent as messages to the GameObject when the playing clip passes their time.
	public sealed class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> mClips = new Dictionary<string, AnimationState>();
		AnimationState mPlaying;
		float mPrevious;

		public AnimationState this[string pName]
		{
			get
			{
				AnimationState s;
				if (!mClips.TryGetValue(pName, out s)) mClips[pName] = s = new AnimationState { name = pName };
				return s;
			}
		}
		public AnimationState AddClip(string pName, float pLength, bool pLoop)
		{
			AnimationState s = this[pName];
			s.length = pLength; s.loop = pLoop;
			return s;
		}
		public void AddEvent(string pClip, float pTime, string pFunction) { this[pClip].mEvents.Add(new KeyValuePair<float, string>(pTime, pFunction)); }

		public string clipName { get { return mPlaying != null ? mPlaying.name : ""; } }
		public bool isPlaying { get { return mPlaying != null; } }
		public bool IsPlaying(string pName) { return mPlaying != null && mPlaying.name == pName; }

		public bool Play(string pName)
		{
			if (IsPlaying(pName)) return true;
			mPlaying = this[pName];
			mPlaying.time = 0;
			mPrevious = -1;
			return true;
		}
		public void CrossFade(string pName) { Play(pName); }
		/// <summary>
		/// The fade length is ignored and the clip starts at once, unlike Unity, which blends over
		/// that time.
		/// </summary>
		public void CrossFade(string pName, float pFadeLength) { Play(pName); }
		public void Stop() { mPlaying = null; }

		internal override void EngineUpdate()
		{
			AnimationState s = mPlaying;
			if (s == null) return;
			s.time += Time.deltaTime * s.speed;
			for (int lPass = 0; lPass < 2; lPass++)
			{
				float lEnd = s.loop && s.length > 0 ? Mathf.Min(s.time, s.length) : s.time;
				foreach (KeyValuePair<float, string> e in s.mEvents.ToArray())
					if (e.Key > mPrevious && e.Key <= lEnd && mPlaying == s) gameObject.SendMessage(e.Value);
				mPrevious = lEnd;
				if (!s.loop || s.length <= 0 || s.time < s.length) break;
				s.time -= s.length;
				mPrevious = -1;
			}
			if (!s.loop && s.time >= s.length && mPlaying == s) mPlaying = null;
		}
	}

	public sealed class AudioClip : Object
	{
		public float length;
		public AudioClip(string pName) { name = pName; }
	}

	/// Nothing is heard: each sound that would be heard is printed as "sound: NAME".
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake;
		public float volume = 1;
		bool mbMute;
		public bool isPlaying { get; private set; }

		public bool mute
		{
			get { return mbMute; }
			set
			{
				if (mbMute == value) return;
				mbMute = value;
				if (isPlaying && clip != null) EngineHost.Print(value ? "sound stops: " + clip.name : "sound: " + clip.name);
			}
		}
		public void Play()
		{
			isPlaying = true;
			if (!mbMute && clip != null) EngineHost.Print("sound: " + clip.name);
		}
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip pClip) { PlayOneShot(pClip, 1); }
		public void PlayOneShot(AudioClip pClip, float pVolume)
		{
			if (!mbMute && pClip != null && isActiveAndEnabled) EngineHost.Print("sound: " + pClip.name);
		}
	}

	public sealed class Sprite : Object
	{
		public Sprite(string pName) { name = pName; }
	}

	public sealed class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader, unlike Unity, which returns null for a shader it cannot
		/// find.
		/// </summary>
		public static Shader Find(string pName) { return new Shader { name = pName }; }
	}

	public sealed class Material : Object
	{
		public Color color = Color.white;
		public Shader shader;
		public Material() { }
		public Material(Shader pShader) { shader = pShader; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material mMaterial;
		public Material material { get { return mMaterial ?? (mMaterial = new Material()); } set { mMaterial = value; } }
	}
	public sealed class MeshRenderer : Renderer { }
	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public sealed class Light : Behaviour
	{
		public float intensity = 1;
	}

	public sealed class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}
}
