// Stand-in for Unity's engine (UnityEngine): AudioClip, AudioSource (plays for the clip's length, prints "[sound] name"), AudioListener, AudioSettings
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		float createdLength = 2f;

		// a placeholder clip lasts a fixed time; a created one as long as its samples
		public float length { get { return createdLength; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, createdLength = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		internal static readonly List<AudioSource> playing = new List<AudioSource>();

		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public float spatialBlend;
		public AudioRolloffMode rolloffMode;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public float spread;
		public float panStereo;
		public float dopplerLevel = 1f;
		public float time;
		[field: System.NonSerialized] public bool isPlaying { get; private set; }

		public void Play()
		{
			if (clip == null || !enabled || !gameObject.activeInHierarchy)
				return;
			time = 0f;
			isPlaying = true;
			if (!playing.Contains(this))
				playing.Add(this);
			EngineHost.output("[sound] " + clip.name);
		}

		public void Stop()
		{
			isPlaying = false;
			time = 0f;
			playing.Remove(this);
		}

		internal static void Advance(float deltaTime)
		{
			foreach (AudioSource s in playing.ToArray())
			{
				if (s.destroyed || !s.enabled || !s.gameObject.activeInHierarchy)
				{
					s.Stop();
					continue;
				}
				s.time += deltaTime * s.pitch;
				float length = s.clip == null ? 0f : s.clip.length;
				if (s.time < length)
					continue;
				if (s.loop && length > 0f)
					s.time %= length;
				else
					s.Stop();
			}
		}
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioLowPassFilter : Behaviour
	{
		public float cutoffFrequency = 5000f;
		public float lowpassResonanceQ = 1f;
	}

	public class AudioReverbZone : Behaviour
	{
		public int room, roomHF, roomLF, reflections, reverb;
		public float decayTime, decayHFRatio, reflectionsDelay, reverbDelay, HFReference, LFReference, roomRolloffFactor, diffusion, density;
	}

	public enum AudioSpeakerMode { Mono, Stereo, Quad, Surround, Mode5point1, Mode7point1 }

	public static class AudioSettings
	{
		public static AudioSpeakerMode speakerMode = AudioSpeakerMode.Stereo;
	}

	public static class AudioListener
	{
		public static float volume = 1f;
		public static bool pause;
	}
}

// the game names UnityEngine.Audio (Unity's mixer) but uses nothing from it
namespace UnityEngine.Audio
{
	public class AudioMixer : Object { }
}
