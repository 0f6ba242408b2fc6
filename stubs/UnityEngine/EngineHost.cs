// Part of the plain stand-in for the Unity engine: the host's side (EngineHost, not Unity API) and the
// engine core behind it: object lists, the life cycle by reflection, the frame loop, scene loading and
// Resources, end-of-frame destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	// Components the frame loop ticks after Update and before LateUpdate (Animation, Animator, AudioSource).
	internal interface IFrameTicked { void Tick(float deltaTime); }

	public static class EngineHost
	{
		public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }
		public static void RegisterResource(string path, Func<Object> build) { Engine.resources[path] = build; Engine.assets.Remove(path); }
		public static void Frame(float deltaTime) { Engine.Frame(deltaTime); }
		public static void Run(float seconds, float deltaTime)
		{
			for (double t = 0; t < seconds - 1e-6; t += deltaTime) Frame(deltaTime);
		}
		public static void PressKey(KeyCode key) { Input.events.Add(new KeyValuePair<KeyCode, bool>(key, true)); }
		public static void ReleaseKey(KeyCode key) { Input.events.Add(new KeyValuePair<KeyCode, bool>(key, false)); }
		public static void Reset() { Engine.Reset(); }

		public static string PlayerPrefsFile = Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");
		public static List<string> OpenedUrls = new List<string>();
		public static bool QuitRequested;
		// Exceptions thrown by game code are caught, as Unity does, kept here and written once each to
		// standard error.
		public static List<Exception> Errors = new List<Exception>();
	}

	// Methods the engine calls by name, found once per type.
	internal sealed class Callbacks
	{
		internal MethodInfo awake, start, update, fixedUpdate, lateUpdate, onGUI, onEnable, onDisable, onDestroy;
		internal MethodInfo[] phys = new MethodInfo[6];
		internal static readonly string[] PhysNames = { "OnTriggerEnter", "OnTriggerStay", "OnTriggerExit", "OnCollisionEnter", "OnCollisionStay", "OnCollisionExit" };
	}

	internal static class Engine
	{
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Func<Object>> resources = new Dictionary<string, Func<Object>>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static int assetMode, suspend;
		static readonly List<GameObject> pendingWake = new List<GameObject>();

		// Live scene objects; destroyed entries are skipped and swept at the end of the frame.
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly Dictionary<string, List<GameObject>> tags = new Dictionary<string, List<GameObject>>();
		static readonly List<Behaviour> updaters = new List<Behaviour>(), fixedUpdaters = new List<Behaviour>(),
			lateUpdaters = new List<Behaviour>(), guiUpdaters = new List<Behaviour>(), pendingStart = new List<Behaviour>();
		static readonly List<Component> ticked = new List<Component>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		internal static bool dirty;

		static readonly Dictionary<Type, Callbacks> callbacks = new Dictionary<Type, Callbacks>();
		static readonly Dictionary<(Type, string), MethodInfo[]> named = new Dictionary<(Type, string), MethodInfo[]>();
		static readonly HashSet<string> reported = new HashSet<string>();

		// ---- reflection ----
		static bool IsEngineBase(Type t) { return t == null || t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object); }

		// Instance methods of that name with at most one parameter, most derived first.
		internal static MethodInfo[] Methods(Type type, string name)
		{
			var key = (type, name);
			if (named.TryGetValue(key, out var found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; !IsEngineBase(t); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters) list.Add(m);
			return named[key] = list.ToArray();
		}

		static MethodInfo NoArg(Type t, string name)
		{
			foreach (var m in Methods(t, name)) if (m.GetParameters().Length == 0) return m;
			return null;
		}

		internal static Callbacks CallbacksOf(Type t)
		{
			if (callbacks.TryGetValue(t, out var cb)) return cb;
			cb = new Callbacks
			{
				awake = NoArg(t, "Awake"), start = NoArg(t, "Start"), update = NoArg(t, "Update"), fixedUpdate = NoArg(t, "FixedUpdate"),
				lateUpdate = NoArg(t, "LateUpdate"), onGUI = NoArg(t, "OnGUI"), onEnable = NoArg(t, "OnEnable"),
				onDisable = NoArg(t, "OnDisable"), onDestroy = NoArg(t, "OnDestroy")
			};
			for (int i = 0; i < 6; i++)
			{
				var ms = Methods(t, Callbacks.PhysNames[i]);
				if (ms.Length > 0) cb.phys[i] = ms[0];
			}
			return callbacks[t] = cb;
		}

		internal static void Report(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			string s = e.ToString();
			EngineHost.Errors.Add(e);
			if (reported.Add(s)) Console.Error.WriteLine("Exception in game code: " + s);
		}

		// Calls m on target with no argument, or with arg when it takes one; an IEnumerator result runs as a coroutine.
		internal static void Call(MethodInfo m, Object target, object arg = null)
		{
			if (m == null) return;
			try
			{
				object r = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (r is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
			}
			catch (Exception e) { Report(e); }
		}

		static void Run(Action a)
		{
			try { a(); } catch (Exception e) { Report(e); }
		}

		static Action Bind(MethodInfo m, Object target)
		{
			if (m == null) return null;
			if (m.ReturnType == typeof(void)) return (Action)m.CreateDelegate(typeof(Action), target);
			return () => Call(m, target);
		}

		// ---- registration ----
		internal static void AddObject(GameObject go)
		{
			objects.Add(go);
			TagIndex(go, go.tag, true);
		}

		internal static void TagIndex(GameObject go, string tag, bool add)
		{
			if (!tags.TryGetValue(tag, out var list)) tags[tag] = list = new List<GameObject>();
			if (add) list.Add(go); else list.Remove(go);
		}

		internal static void AddComponent(Component c)
		{
			components.Add(c);
			if (c is Behaviour b)
			{
				var cb = b.cb = CallbacksOf(b.GetType());
				if ((b.updateFn = Bind(cb.update, b)) != null) updaters.Add(b);
				if ((b.fixedFn = Bind(cb.fixedUpdate, b)) != null) fixedUpdaters.Add(b);
				if ((b.lateFn = Bind(cb.lateUpdate, b)) != null) lateUpdaters.Add(b);
				if ((b.guiFn = Bind(cb.onGUI, b)) != null) guiUpdaters.Add(b);
			}
			if (c is IFrameTicked) ticked.Add(c);
			if (c is Collider col) colliders.Add(col);
			if (c is Rigidbody rb) bodies.Add(rb);
		}

		// ---- life cycle ----
		// While suspended (scene build, Instantiate), activation is recorded and run when the build ends,
		// so that every object is complete before its Awake, as when Unity loads a scene or prefab.
		internal static void Resume()
		{
			if (--suspend > 0) return;
			var list = pendingWake.ToArray();
			pendingWake.Clear();
			foreach (var go in list) Refresh(go);
		}

		// Brings the life-cycle state of go's subtree in line with its activity.
		internal static void Refresh(GameObject go)
		{
			if (go.destroyed || go.isAsset) return;
			if (suspend > 0) { pendingWake.Add(go); return; }
			bool active = go.activeInHierarchy;
			for (int i = 0; i < go.comps.Count; i++)
				if (go.comps[i] is Behaviour b) Sync(b, active);
			var t = go.transform;
			for (int i = 0; i < t.children.Count; i++) Refresh(t.children[i].gameObject);
		}

		internal static void Sync(Behaviour b, bool goActive)
		{
			if (b.destroyed || b.go.isAsset) return;
			if (suspend > 0) { pendingWake.Add(b.go); return; }
			if (goActive && !b.awoken)
			{
				b.awoken = true;
				Call(b.cb.awake, b);
				goActive = b.go.activeInHierarchy;
			}
			bool on = goActive && b.enabledField && !b.destroyed;
			if (on && !b.onState)
			{
				b.onState = true;
				Call(b.cb.onEnable, b);
				if (!b.started) pendingStart.Add(b);
			}
			else if (!on && b.onState)
			{
				b.onState = false;
				Call(b.cb.onDisable, b);
			}
			if (!goActive && b is MonoBehaviour mb) mb.StopAllCoroutines();
		}

		// ---- destroy ----
		internal static void QueueDestroy(Object o, float t)
		{
			if (o is null || o.destroyed) return;
			destroyQueue.Add(new KeyValuePair<Object, double>(o, Time.now + t));
		}

		internal static void DestroyNow(Object o)
		{
			if (o is null || o.destroyed || o.destroying) return;
			// A Transform passed to DestroyNow is ignored here without any message. Unity instead
			// logs an error saying that a Transform can't be destroyed and that the GameObject
			// should be destroyed instead.
			if (o is GameObject go)
			{
				var all = new List<GameObject>();
				Collect(go, all);
				foreach (var g in all) g.destroying = true;
				foreach (var g in all)
					foreach (var c in g.comps.ToArray())
						if (c is Behaviour b && b.onState) { b.onState = false; Call(b.cb.onDisable, b); }
				foreach (var g in all)
					foreach (var c in g.comps.ToArray())
						if (c is Behaviour b && b.awoken) Call(b.cb.onDestroy, b);
				foreach (var g in all)
				{
					foreach (var c in g.comps) Kill(c);
					g.destroyed = true;
				}
				var p = go.transform.parentField;
				if (p != null) p.children.Remove(go.transform);
				if (go.isAsset) foreach (var k in new List<string>(assets.Keys)) if (ReferenceEquals(assets[k], go)) assets.Remove(k);
				dirty = true;
			}
			else if (o is Transform) { }
			else if (o is Component c)
			{
				c.destroying = true;
				if (c is Behaviour b)
				{
					if (b.onState) { b.onState = false; Call(b.cb.onDisable, b); }
					if (b.awoken) Call(b.cb.onDestroy, b);
				}
				c.go.comps.Remove(c);
				Kill(c);
				dirty = true;
			}
			else o.destroyed = true;
		}

		static void Kill(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour mb) mb.StopAllCoroutines();
			if (c is Behaviour b) b.onState = false;
		}

		static void Collect(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (var t in go.transform.children) Collect(t.gameObject, all);
		}

		// ---- scenes and resources ----
		internal static void LoadScene(string name)
		{
			// In this stub, a scene that was not registered throws an exception, and a registered
			// scene loads at once. Unity logs an error and loads nothing for an unknown scene, and
			// its SceneManager.LoadScene finishes loading in the next frame.
			if (!scenes.TryGetValue(name, out var build)) throw new ArgumentException("Scene '" + name + "' is not registered with EngineHost.RegisterScene.");
			foreach (var go in objects.ToArray())
				if (!go.destroyed && go.transform.parentField == null && !go.keep) DestroyNow(go);
			Application.loadedLevelName = name;
			suspend++;
			try { build(); }
			finally { Resume(); }
		}

		internal static Object LoadResource(string path, Type type)
		{
			if (!assets.TryGetValue(path, out var a) || a.destroyed)
			{
				assetMode++;
				try
				{
					// If no builder is registered for the path and the type asked for is none,
					// Object or GameObject, this stub makes a new empty GameObject named after the
					// last path segment and caches it. Unity's Resources.Load returns null for a
					// missing asset.
					if (resources.TryGetValue(path, out var build)) a = build();
					else if (type == null || type == typeof(Object) || type == typeof(GameObject)) a = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
					else return null;
				}
				finally { assetMode--; }
				assets[path] = a;
			}
			if (a == null || type == null || type.IsInstanceOfType(a)) return a;
			if (a is GameObject g && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
			return null;
		}

		// ---- frame ----
		internal static void Frame(float dt)
		{
			Time.BeginFrame(dt);
			Input.BeginFrame();
			RunStarts();
			while (Time.fixedNow + Time.fixedDeltaTime <= Time.now + 1e-9)
			{
				RunStarts();
				Time.fixedNow += Time.fixedDeltaTime;
				Time.inFixed = true;
				Each(fixedUpdaters, 1);
				Physics.Step(Time.fixedDeltaTime);
				Time.inFixed = false;
			}
			Each(updaters, 0);
			RunInvokes();
			StepCoroutines();
			for (int i = 0, n = ticked.Count; i < n; i++)
			{
				var c = ticked[i];
				if (c.destroyed || !c.go.activeInHierarchy || (c is Behaviour b && !b.enabledField)) continue;
				try { ((IFrameTicked)c).Tick(Time.deltaTime); } catch (Exception e) { Report(e); }
			}
			Each(lateUpdaters, 2);
			Each(guiUpdaters, 3);
			for (int i = 0; i < destroyQueue.Count; i++)
				if (destroyQueue[i].Value <= Time.now) { var o = destroyQueue[i].Key; destroyQueue.RemoveAt(i--); DestroyNow(o); }
			Sweep();
		}

		static void RunStarts()
		{
			for (int i = 0; i < pendingStart.Count; i++)
			{
				var b = pendingStart[i];
				if (b.destroyed || !b.onState || b.started) continue;
				b.started = true;
				Call(b.cb.start, b);
			}
			pendingStart.Clear();
		}

		static void Each(List<Behaviour> list, int which)
		{
			for (int i = 0, n = list.Count; i < n; i++)
			{
				var b = list[i];
				if (!b.started || !b.onState) continue;
				Run(which == 0 ? b.updateFn : which == 1 ? b.fixedFn : which == 2 ? b.lateFn : b.guiFn);
			}
		}

		static void RunInvokes()
		{
			for (int i = 0, n = invokes.Count; i < n; i++)
			{
				var v = invokes[i];
				if (v.dead) continue;
				if (v.owner.destroyed) { v.dead = true; continue; }
				if (Time.now < v.due) continue;
				v.dead = true;
				var m = NoArg(v.owner.GetType(), v.name);
				if (m == null) Debug.LogError("Invoke: no method " + v.name);
				else Call(m, v.owner);
			}
		}

		// After Update (null, WaitForSeconds).
		static void StepCoroutines()
		{
			for (int i = 0, n = coroutines.Count; i < n; i++)
			{
				var c = coroutines[i];
				if (c.done || c.mode != 0) continue;
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
				if (Time.frameCount < c.minFrame || Time.now < c.until) continue;
				c.Step();
			}
		}

		static void Sweep()
		{
			coroutines.RemoveAll(c => c.done);
			invokes.RemoveAll(v => v.dead);
			if (!dirty) return;
			dirty = false;
			objects.RemoveAll(o => o.destroyed);
			components.RemoveAll(c => c.destroyed);
			foreach (var l in new[] { updaters, fixedUpdaters, lateUpdaters, guiUpdaters }) l.RemoveAll(b => b.destroyed);
			ticked.RemoveAll(c => c.destroyed);
			colliders.RemoveAll(c => c.destroyed);
			bodies.RemoveAll(c => c.destroyed);
			foreach (var l in tags.Values) l.RemoveAll(o => o.destroyed);
		}

		internal static void Reset()
		{
			foreach (var go in objects.ToArray()) if (go.transform.parentField == null) DestroyNow(go);
			foreach (var a in new List<Object>(assets.Values)) if (a is GameObject g) DestroyNow(g);
			assets.Clear();
			objects.Clear(); components.Clear(); tags.Clear(); ticked.Clear(); colliders.Clear(); bodies.Clear();
			updaters.Clear(); fixedUpdaters.Clear(); lateUpdaters.Clear(); guiUpdaters.Clear(); pendingStart.Clear();
			coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); pendingWake.Clear();
			suspend = assetMode = 0; dirty = false;
			Physics.contacts.Clear();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Clear();
			Application.loadedLevelName = "";
			EngineHost.OpenedUrls.Clear();
			EngineHost.QuitRequested = false;
		}
	}

	internal sealed class Invocation
	{
		internal MonoBehaviour owner;
		internal string name;
		internal double due;
		internal bool dead;
	}
}
