// Part of the plain stand-in for the Unity engine: legacy Animation (clip states whose time advances each
// frame, events sent to the object, non-looping clips stopping at their end) and a parameter-only Animator.
// Host side: an AnimationClip's length and wrapMode are set by whoever builds it, AddClip puts it on an
// Animation; an Animator's state lengths come from stateLengths (1 s when absent), its first state from
// defaultState.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }

	public sealed class AnimationEvent
	{
		public string functionName = "";
		public float time;
	}

	public sealed class AnimationClip : Object
	{
		readonly List<AnimationEvent> eventList = new List<AnimationEvent>();
		public float length = 1f;
		public WrapMode wrapMode = WrapMode.Default;
		// Events live on the clip, so every Animation that plays it shares them, as in Unity.
		public AnimationEvent[] events { get { return eventList.ToArray(); } }
		public void AddEvent(AnimationEvent evt) { eventList.Add(evt); }
	}

	public sealed class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time;
		public float speed = 1f;
		public bool enabled;
		public WrapMode wrapMode;
		internal bool fromStart; // events at the current time fire on the next tick (just started or wrapped)

		public float length { get { return clip.length; } }
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } }
	}

	public sealed class Animation : Behaviour, IFrameTicked
	{
		// The added clips are settings, copied by Instantiate; the states are per instance and a copy makes
		// fresh ones from the clips, as a new instance starts in Unity.
		string[] clipNames = new string[0];
		AnimationClip[] clips = new AnimationClip[0];
		[System.NonSerialized] List<AnimationState> states;

		List<AnimationState> States
		{
			get
			{
				if (states == null)
				{
					states = new List<AnimationState>();
					for (int i = 0; i < clips.Length; i++) states.Add(NewState(clipNames[i], clips[i]));
				}
				return states;
			}
		}

		AnimationState NewState(string name, AnimationClip clip)
		{
			return new AnimationState { name = name, clip = clip, wrapMode = clip.wrapMode };
		}

		// null for a name no clip was added under, as in Unity.
		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in States)
					if (s.name == name) return s;
				return null;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			List<AnimationState> states = States;
			int i = System.Array.IndexOf(clipNames, newName);
			if (i < 0)
			{
				i = clips.Length;
				System.Array.Resize(ref clipNames, i + 1);
				System.Array.Resize(ref clips, i + 1);
				clipNames[i] = newName;
				states.Add(null);
			}
			clips[i] = clip;
			states[i] = NewState(newName, clip);
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		// Stops the others; a clip already playing goes on without rewinding, as in Unity.
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			foreach (AnimationState o in States)
				if (o != s) Rewind(o);
			if (!s.enabled)
			{
				s.enabled = true;
				s.time = 0f;
				s.fromStart = true;
			}
			return true;
		}

		// No blending here: the target plays at once, like Play.
		public void CrossFade(string animation) { Play(animation); }

		public void Stop()
		{
			foreach (AnimationState s in States) Rewind(s);
		}

		static void Rewind(AnimationState s)
		{
			s.enabled = false;
			s.time = 0f;
		}

		void IFrameTicked.Tick(float deltaTime)
		{
			List<AnimationEvent> due = new List<AnimationEvent>();
			foreach (AnimationState s in States.ToArray())
			{
				if (!s.enabled || s.clip == null) continue;
				Advance(s, deltaTime * s.speed, due);
			}
			foreach (AnimationEvent e in due) gameObject.SendMessage(e.functionName);
		}

		// Moves the state's time on and collects the clip events it passes, in clip time.
		static void Advance(AnimationState s, float step, List<AnimationEvent> due)
		{
			float len = s.length;
			float prev = s.time;
			float next = prev + (step > 0f ? step : 0f);
			AnimationEvent[] events = s.clip.events;
			bool fromStart = s.fromStart;
			s.fromStart = false;
			if (s.wrapMode == WrapMode.Loop && len > 0f)
			{
				float cycleStart = (float)System.Math.Floor(prev / len) * len;
				float from = prev - cycleStart;
				float rest = next - cycleStart;
				for (int n = 0; n < 1000; n++)
				{
					Collect(events, from, System.Math.Min(rest, len), fromStart, due);
					if (rest < len) break;
					rest -= len;
					from = 0f;
					fromStart = true;
					if (rest <= 0f) { s.fromStart = true; break; }
				}
				s.time = next;
				return;
			}
			if (next >= len)
			{
				Collect(events, prev, len, fromStart, due);
				if (s.wrapMode == WrapMode.ClampForever)
					s.time = len;
				else
					Rewind(s);
				return;
			}
			Collect(events, prev, next, fromStart, due);
			s.time = next;
		}

		static void Collect(AnimationEvent[] events, float from, float to, bool includeFrom, List<AnimationEvent> due)
		{
			foreach (AnimationEvent e in events)
				if ((e.time > from || (includeFrom && e.time == from)) && e.time <= to) due.Add(e);
		}
	}

	public struct AnimatorStateInfo
	{
		internal string name;
		public float normalizedTime;
		public bool IsName(string name) { return name == this.name || name == "Base Layer." + this.name; }
	}

	// A plain state machine: the current state is the one Play last named; nothing moves between states on
	// its own, and its normalizedTime grows by deltaTime / state length (past 1 once the clip has ended,
	// as in Unity). Parameters are kept for the scripts that set and read them.
	public sealed class Animator : Behaviour, IFrameTicked
	{
		// Per-instance parameters and state, not copied by Instantiate: a copy starts fresh, as in Unity.
		sealed class Runtime
		{
			internal Dictionary<string, object> values = new Dictionary<string, object>();
			internal string state;
			internal float normalizedTime;
		}
		[System.NonSerialized] Runtime run;

		// Host side: state lengths in seconds (1 s when absent), shared by copies like a controller asset.
		public Dictionary<string, float> stateLengths = new Dictionary<string, float>();
		public string defaultState = "";

		Runtime Run
		{
			get
			{
				if (run == null) run = new Runtime { state = defaultState };
				return run;
			}
		}

		T Get<T>(string name)
		{
			object v;
			return Run.values.TryGetValue(name, out v) && v is T ? (T)v : default(T);
		}

		public void SetFloat(string name, float value) { Run.values[name] = value; }
		public float GetFloat(string name) { return Get<float>(name); }
		public void SetBool(string name, bool value) { Run.values[name] = value; }
		public bool GetBool(string name) { return Get<bool>(name); }

		float StateLength(string name)
		{
			float len;
			return stateLengths != null && name != null && stateLengths.TryGetValue(name, out len) && len > 0f ? len : 1f;
		}

		// One layer: the state starts (or jumps) at once to the given normalized time.
		public void Play(string stateName, int layer, float normalizedTime)
		{
			Run.state = stateName;
			Run.normalizedTime = normalizedTime;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			Runtime r = Run;
			return new AnimatorStateInfo { name = r.state, normalizedTime = r.normalizedTime };
		}

		void IFrameTicked.Tick(float deltaTime)
		{
			Runtime r = Run;
			r.normalizedTime += deltaTime / StateLength(r.state);
		}
	}
}
