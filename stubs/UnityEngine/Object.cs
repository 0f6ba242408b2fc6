// Part of the plain stand-in for the Unity engine: Object (fake null after Destroy, implicit bool),
// Instantiate (clones a hierarchy like Unity: serialized fields copied, references inside it remapped),
// Destroy, DontDestroyOnLoad, FindObjectOfType(s).
#pragma warning disable SYSLIB0050 // serialization flags read to copy fields like Unity does
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		[NonSerialized] int id = ++lastId;
		[NonSerialized] internal bool destroyed, destroying;
		string _name = "";

		public virtual string name { get { return _name; } set { _name = value; } }
		public int GetInstanceID() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
		public override int GetHashCode() { return id; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { Engine.QueueDestroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.QueueDestroy(obj, t); }
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			// The root of whatever hierarchy the object sits in is kept, so a child keeps its
			// whole tree; Unity applies DontDestroyOnLoad only to root objects and warns when
			// given a child.
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			if (type == typeof(GameObject)) { foreach (var g in Engine.objects) if (!g.destroyed && g.activeInHierarchy) return g; return null; }
			foreach (var c in Engine.components)
				if (!c.destroyed && type.IsInstanceOfType(c) && c.go.activeInHierarchy) return c;
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		// ---- Instantiate ----
		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			var srcGo = original as GameObject ?? (original as Component)?.gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if (srcGo == null)
			{
				// This is a shallow copy, so lists, arrays and other reference fields are shared
				// with the original; Unity's clone of such an asset gets its own copies of the
				// serialized data.
				var copy = (Object)original.MemberwiseClone();
				copy.id = ++lastId;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Engine.suspend++;
			GameObject root;
			try
			{
				var pairs = new List<KeyValuePair<Component, Component>>();
				root = CloneTree(srcGo, map, pairs);
				root.name = srcGo.name + "(Clone)";
				foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
				Engine.Refresh(root);
			}
			finally { Engine.Resume(); }
			return original is GameObject ? root : (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var go = new GameObject(src.name);
			go.activeSelfField = src.activeSelfField;
			go.tag = src.tag;
			go.layer = src.layer;
			Transform s = src.transform, d = go.transform;
			d.localPos = s.localPos; d.localRot = s.localRot; d.localScl = s.localScl;
			map[src] = go; map[s] = d;
			foreach (var c in src.comps)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour b) ((Behaviour)n).enabledField = b.enabledField;
				go.Attach(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (var child in s.children)
				CloneTree(child.gameObject, map, pairs).transform.SetParentRaw(d);
			return go;
		}

		// Fields copied per type: engine-side types (this assembly) keep all their state; game scripts
		// get what Unity serializes (public, not readonly, of a serializable type).
		static readonly Dictionary<Type, FieldInfo[]> plans = new Dictionary<Type, FieldInfo[]>();
		static FieldInfo[] Plan(Type type)
		{
			if (plans.TryGetValue(type, out var plan)) return plan;
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
					if (t.Assembly == typeof(Object).Assembly) { list.Add(f); continue; }
					// Only public fields of game scripts are copied. Unity also copies private
					// fields marked SerializeField.
					if (f.IsPublic && !f.IsInitOnly && Serializable(f.FieldType)) list.Add(f);
				}
			return plans[type] = list.ToArray();
		}

		static bool IsFramework(Type t)
		{
			string n = t.Assembly.GetName().Name;
			return t.Assembly == typeof(object).Assembly || n.StartsWith("System") || n.StartsWith("Microsoft") || n == "netstandard" || n == "mscorlib";
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.IsValueType) return t.Assembly == typeof(Object).Assembly || (t.Attributes & TypeAttributes.Serializable) != 0;
			return t.IsClass && (t.Attributes & TypeAttributes.Serializable) != 0 && !IsFramework(t) && !typeof(Delegate).IsAssignableFrom(t);
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			foreach (var f in Plan(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}

		static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || t.IsValueType || v is string) return v;
			// Two fields that point to the same plain object end up pointing to one shared copy,
			// and cycles are kept. Unity's serializer gives each field its own copy of a plain
			// serializable class.
			if (map.TryGetValue(v, out var done)) return done;
			object r;
			if (v is Delegate d)
			{
				Delegate res = null;
				foreach (var one in d.GetInvocationList())
					res = Delegate.Combine(res, one.Target is Object tgt && map.TryGetValue(tgt, out var nt) ? Delegate.CreateDelegate(t, nt, one.Method) : one);
				r = res;
			}
			else if (v is Array a)
			{
				var na = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = na;
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
				return na;
			}
			else if (IsFramework(t) && t.IsGenericType && v is IList list)
			{
				var nl = (IList)Activator.CreateInstance(t);
				map[v] = nl;
				foreach (var x in list) nl.Add(CopyValue(x, map));
				return nl;
			}
			else if (IsFramework(t) && t.IsGenericType && v is IDictionary dict)
			{
				var nd = (IDictionary)Activator.CreateInstance(t);
				map[v] = nd;
				foreach (DictionaryEntry e in dict) nd[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
				return nd;
			}
			else if (!IsFramework(t))
			{
				r = memberwise.Invoke(v, null);
				map[v] = r;
				for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
					foreach (var f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(r, CopyValue(f.GetValue(v), map));
				return r;
			}
			else r = v;
			map[v] = r;
			return r;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
