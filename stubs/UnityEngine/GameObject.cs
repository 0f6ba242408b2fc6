// Part of the plain stand-in for the Unity engine: GameObject (tag, layer, activity, components,
// Find by name and tag, SendMessage and BroadcastMessage by reflection).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool activeSelfField = true, isAsset, keep;
		string _tag = "Untagged";
		public int layer;
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			isAsset = Engine.assetMode > 0;
			transform = new Transform();
			Attach(transform);
			if (!isAsset) Engine.AddObject(this);
		}

		public GameObject gameObject { get { return this; } }
		public string tag
		{
			get { return _tag; }
			// This setter accepts any string as a tag, and the tag finders below give null or an
			// empty array for an unknown tag. Unity throws for a tag that is not defined in the
			// project, both here and in those finders.
			set
			{
				if (value == _tag) return;
				if (!isAsset && !destroyed) { Engine.TagIndex(this, _tag, false); Engine.TagIndex(this, value, true); }
				_tag = value;
			}
		}

		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy
		{
			get
			{
				if (isAsset || destroyed) return false;
				for (var t = transform; t != null; t = t.parentField)
					if (!t.gameObject.activeSelfField) return false;
				return true;
			}
		}
		// Activity of the parent chain alone (assets included), for GetComponent(s)InChildren.
		internal bool ActiveChain
		{
			get
			{
				for (var t = transform; t != null; t = t.parentField)
					if (!t.gameObject.activeSelfField) return false;
				return true;
			}
		}
		public void SetActive(bool value)
		{
			if (activeSelfField == value) return;
			activeSelfField = value;
			Engine.Refresh(this);
		}

		internal void Attach(Component c)
		{
			c.go = this;
			comps.Add(c);
			if (!isAsset) Engine.AddComponent(c);
		}

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is Behaviour b) Engine.Sync(b, activeInHierarchy);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		// ---- GetComponent family ----
		public T GetComponent<T>()
		{
			for (int i = 0; i < comps.Count; i++) if (comps[i] is T t) return t;
			return default(T);
		}
		public Component GetComponent(Type type)
		{
			for (int i = 0; i < comps.Count; i++) if (type.IsInstanceOfType(comps[i])) return comps[i];
			return null;
		}
		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			if (includeInactive || ActiveChain)
			{
				var c = GetComponent<T>();
				if (c != null) return c;
			}
			foreach (var ch in transform.children)
			{
				var c = ch.gameObject.GetComponentInChildren<T>(includeInactive);
				if (c != null) return c;
			}
			return default(T);
		}
		/// <summary>
		/// This stub also searches inactive objects in the parent chain. Unity's
		/// GetComponentInParent without includeInactive returns only components on active
		/// GameObjects.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parentField)
			{
				var c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		// ---- messages ----
		// A message nobody receives is logged, as Unity does.
		public void SendMessage(string methodName, object value = null)
		{
			if (!Deliver(methodName, value)) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}
		public void BroadcastMessage(string methodName, object value = null)
		{
			if (!Broadcast(methodName, value)) Debug.LogError("BroadcastMessage " + methodName + " has no receiver on " + name);
		}

		bool Broadcast(string methodName, object value)
		{
			bool any = Deliver(methodName, value);
			foreach (var ch in transform.children.ToArray()) any |= ch.gameObject.Broadcast(methodName, value);
			return any;
		}

		// Calls the method on every MonoBehaviour of an active object (disabled ones too, as Unity does):
		// one taking the value when it fits, else one taking nothing.
		internal bool Deliver(string methodName, object value)
		{
			if (!activeInHierarchy) return false;
			bool any = false;
			foreach (var c in comps.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				System.Reflection.MethodInfo pick = null;
				foreach (var m in Engine.Methods(c.GetType(), methodName))
				{
					var ps = m.GetParameters();
					if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) { pick = m; break; }
					if (ps.Length == 0 && pick == null) pick = m;
				}
				if (pick == null) continue;
				any = true;
				Engine.Call(pick, c, value);
			}
			return any;
		}

		// ---- finding ----
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (var g in Engine.objects)
					if (!g.destroyed && g.transform.parentField == null && g.name == parts[0] && g.activeInHierarchy)
					{
						var t = parts.Length > 1 ? g.transform.Find(parts[1]) : g.transform;
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				return null;
			}
			foreach (var g in Engine.objects)
				if (!g.destroyed && g.name == name && g.activeInHierarchy) return g;
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			if (Engine.tags.TryGetValue(tag, out var list))
				foreach (var g in list) if (g.activeInHierarchy) return g;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var res = new List<GameObject>();
			if (Engine.tags.TryGetValue(tag, out var list))
				foreach (var g in list) if (g.activeInHierarchy) res.Add(g);
			return res.ToArray();
		}
	}
}
