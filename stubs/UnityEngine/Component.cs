// Part of the plain stand-in for the Unity engine: Component, Behaviour, MonoBehaviour (Invoke,
// coroutines), Coroutine and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go?.transform; } }
		public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

		public void SendMessage(string methodName, object value = null) { go.SendMessage(methodName, value); }
		public void BroadcastMessage(string methodName, object value = null) { go.BroadcastMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;
		[NonSerialized] internal bool awoken, onState, started;
		[NonSerialized] internal Callbacks cb;
		[NonSerialized] internal Action updateFn, fixedFn, lateFn, guiFn;

		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (enabledField == value) return;
				enabledField = value;
				if (go != null) Engine.Sync(this, go.activeInHierarchy);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal List<Coroutine> routines;

		public static void print(object message) { Debug.Log(message); }

		// ---- Invoke (scaled time) ----
		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Invocation { owner = this, name = methodName, due = Time.now + time });
		}

		// ---- coroutines ----
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null || destroyed || go == null || !go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object is inactive or destroyed.");
				return null;
			}
			var c = new Coroutine { owner = this, routine = routine };
			(routines ?? (routines = new List<Coroutine>())).Add(c);
			Engine.coroutines.Add(c);
			c.Step();
			return c;
		}

		public void StopAllCoroutines()
		{
			if (routines == null) return;
			foreach (var c in routines) c.done = true;
			routines.Clear();
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal Coroutine waiter;
		internal int mode, minFrame; // mode 0: after Update, 3: waiting for another coroutine
		internal double until;
		internal bool done;

		internal void Step()
		{
			if (done) return;
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Engine.Report(e); more = false; }
			if (done) return;
			if (!more) { Finish(); return; }
			object y = routine.Current;
			int frame = Time.frameCount;
			// Any yielded value other than WaitForSeconds, an IEnumerator or a Coroutine is
			// dropped here and just waits one frame. Unity instead gives its own timing to
			// instructions such as WaitForEndOfFrame and WaitForFixedUpdate.
			mode = 0; until = 0; minFrame = frame + 1;
			if (y is WaitForSeconds w) until = Time.now + w.seconds;
			else if (y is IEnumerator e) y = owner.StartCoroutine(e);
			if (y is Coroutine c && c != this)
			{
				if (c.done) minFrame = frame;
				else { mode = 3; c.waiter = this; }
			}
		}

		void Finish()
		{
			done = true;
			owner.routines?.Remove(this);
			if (waiter != null && !waiter.done && waiter.mode == 3) waiter.Step();
		}
	}
}
