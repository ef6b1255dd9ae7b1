// Stand-in for Unity's engine (UnityEngine): Animation and AnimationState (placeholder clips of a fixed length, played once)
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationState
	{
		public string name;
		public float speed = 1f;
		internal float time;
		internal bool playing;

		// a placeholder clip lasts a fixed time
		public float length { get { return 2f; } }
	}

	public class Animation : Behaviour
	{
		internal static readonly List<Animation> playing = new List<Animation>();

		[System.NonSerialized] Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		[System.NonSerialized] string defaultClip;

		// a state exists for any clip name asked
		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState s))
				{
					states[name] = s = new AnimationState { name = name };
					defaultClip = defaultClip ?? name;
				}
				return s;
			}
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in states.Values)
					if (s.playing)
						return true;
				return false;
			}
		}

		public bool IsPlaying(string name) { return states.TryGetValue(name, out AnimationState s) && s.playing; }

		// the default clip: an imported figure's one clip, the first one its scripts name
		public bool Play() { return Play(defaultClip ?? ""); }

		public bool Play(string name)
		{
			foreach (AnimationState other in states.Values)
				other.playing = false;
			AnimationState s = this[name];
			s.playing = true;
			s.time = s.speed < 0f ? s.length : 0f;
			if (!playing.Contains(this))
				playing.Add(this);
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in states.Values)
			{
				s.playing = false;
				s.time = 0f;
			}
			playing.Remove(this);
		}

		internal static void Advance(float deltaTime)
		{
			foreach (Animation a in playing.ToArray())
			{
				if (a.destroyed || !a.isPlaying)
				{
					playing.Remove(a);
					continue;
				}
				if (!a.enabled || !a.gameObject.activeInHierarchy)
					continue;
				foreach (AnimationState s in a.states.Values)
					if (s.playing)
					{
						s.time += deltaTime * s.speed;
						if (s.time > s.length || s.time < 0f)
							s.playing = false;
					}
			}
		}
	}
}
