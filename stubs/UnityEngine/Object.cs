// Stand-in for Unity 4's UnityEngine.Object: names, deferred destruction, "destroyed equals null", Instantiate.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int l_nextId;
		int m_id = ++l_nextId;
		internal bool m_destroyed;
		string m_name = "";

		public virtual string name { get { return m_name; } set { m_name = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && IsNull(this); }
		public override int GetHashCode() { return m_id; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>Destroys the object at the end of the current frame.</summary>
		public static void Destroy(Object o) { if (!IsNull(o)) Host.s_destroyQueue.Add(o); }
		public static void DestroyImmediate(Object o) { if (!IsNull(o)) o.DestroyNow(); }
		internal virtual void DestroyNow() { m_destroyed = true; }

		/// <summary>Keeps the root of a GameObject (or of a component's GameObject) across LoadLevel.</summary>
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
			if (go != null) go.transform.root.gameObject.m_keep = true;
		}

		/// <summary>Copies a GameObject hierarchy (references inside it point at the copies) or an asset.</summary>
		public static Object Instantiate(Object o)
		{
			GameObject go = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
			if (go == null) {
				Object a = o.CloneRaw();
				a.name = o.name + "(Clone)";
				a.OnCloned(null);
				return a;
			}
			var map = new Dictionary<Object, Object>();
			GameObject copy = go.Clone(null, map);
			copy.name = go.name + "(Clone)";
			foreach (Object c in map.Values) {
				c.OnCloned(map);
			}
			foreach (Object c in map.Values) {
				if (c is MonoBehaviour && copy.activeInHierarchy) ((MonoBehaviour)c).Awake();
			}
			return o is Component ? map[o] : copy;
		}

		/// <summary>Fixes a fresh copy's references: fields that pointed into the copied hierarchy point at the copies.</summary>
		internal virtual void OnCloned(Dictionary<Object, Object> map)
		{
			if (map == null) return;
			for (Type t = GetType(); t != typeof(Object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					Object v = f.GetValue(this) as Object, r;
					if (v != null && map.TryGetValue(v, out r)) f.SetValue(this, r);
				}
			}
		}

		internal Object CloneRaw()
		{
			Object a = (Object)MemberwiseClone();
			a.m_id = ++l_nextId;
			return a;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Host.s_objects) {
				Component c = go.activeInHierarchy ? go.GetComponent(type) : null;
				if (c != null) return c;
			}
			return null;
		}
	}
}
