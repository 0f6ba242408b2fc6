// Part of the plain stand-in for the Unity engine: audio sources that play nothing aloud but keep time,
// so isPlaying is true while a clip (or a one-shot) would still be sounding. Host side: an AudioClip's
// length is set by whoever builds it (1 s by default).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length = 1f;
	}

	public sealed class AudioSource : Behaviour, IFrameTicked
	{
		// Per-instance playback, not copied by Instantiate: a copy starts silent, as in Unity.
		sealed class Playback
		{
			internal bool playing;
			internal float time;
			internal List<float> oneShotsLeft = new List<float>();
		}
		[System.NonSerialized] Playback pb;

		public AudioClip clip;
		public bool loop;

		Playback P
		{
			get
			{
				if (pb == null) pb = new Playback();
				return pb;
			}
		}

		bool CanPlay { get { return enabled && gameObject.activeInHierarchy; } }

		public bool isPlaying { get { return CanPlay && (P.playing || P.oneShotsLeft.Count > 0); } }

		// Starts the clip from its beginning; a disabled source plays nothing, as in Unity.
		public void Play()
		{
			if (clip == null || !CanPlay) return;
			P.playing = true;
			P.time = 0f;
		}

		public void Stop()
		{
			P.playing = false;
			P.time = 0f;
			P.oneShotsLeft.Clear();
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (clip == null || !CanPlay) return;
			P.oneShotsLeft.Add(clip.length);
		}

		// Sound runs in real time, whatever Time.timeScale is.
		void IFrameTicked.Tick(float deltaTime)
		{
			float dt = Time.unscaledDeltaTime;
			Playback p = P;
			if (p.playing)
			{
				p.time += dt;
				if (clip == null) p.playing = false;
				else if (p.time >= clip.length)
				{
					if (loop && clip.length > 0f) p.time %= clip.length;
					else { p.playing = false; p.time = 0f; }
				}
			}
			List<float> left = p.oneShotsLeft;
			for (int i = left.Count - 1; i >= 0; i--)
			{
				left[i] -= dt;
				if (left[i] <= 0f) left.RemoveAt(i);
			}
		}
	}
}
