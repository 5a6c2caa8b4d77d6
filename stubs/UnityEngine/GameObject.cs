// Stand-in for Unity 4's GameObject: components, activation, Find, the renderer/collider/camera/animation shortcuts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_activeSelf = true;
		internal bool m_keep;
		/// <summary>
		/// Any int is kept in this stub, while Unity accepts only layers 0 to 31 and logs an error
		/// otherwise.
		/// </summary>
		public int layer;
		/// <summary>
		/// Any string can be set in this stub, unlike Unity, which throws when the tag is not
		/// defined in its tag manager.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			m_transform = (Transform)AddComponent(typeof(Transform));
			Host.s_objects.Add(this);
			foreach (Type t in components) {
				AddComponent(t);
			}
		}

		public Transform transform { get { return m_transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = this;
			m_components.Add(c);
			if (c is MonoBehaviour && activeInHierarchy) ((MonoBehaviour)c).Awake();
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components) {
				if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
			}
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			var list = new List<T>();
			Collect(includeInactive, list);
			return list.ToArray();
		}
		public Component[] GetComponents(Type type)
		{
			return m_components.FindAll(c => type.IsInstanceOfType(c) && !c.m_destroyed).ToArray();
		}
		void Collect<T>(bool includeInactive, List<T> list) where T : Component
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in m_components) {
				if (c is T && !c.m_destroyed) list.Add((T)c);
			}
			foreach (Transform t in m_transform.m_children) {
				t.gameObject.Collect(includeInactive, list);
			}
		}

		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get { return m_activeSelf && !m_destroyed && (m_transform.m_parent == null || m_transform.m_parent.gameObject.activeInHierarchy); }
		}
		/// <summary>Unity 4's older name: reads activeInHierarchy, sets this object only.</summary>
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			m_activeSelf = value;
			if (!was && activeInHierarchy) AwakeAll();
		}
		public void SetActiveRecursively(bool value)
		{
			m_activeSelf = value;
			foreach (Transform t in m_transform.m_children) {
				t.gameObject.SetActiveRecursively(value);
			}
			if (value && activeInHierarchy) AwakeAll();
		}
		/// <summary>Behaviours added while inactive wake when their object first becomes active.</summary>
		void AwakeAll()
		{
			foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>()) {
				b.Awake();
			}
		}

		public static GameObject CreatePrimitive(PrimitiveType type) { return Prefab.Primitive(type); }

		/// <summary>Finds an active object by name, or by a path of names separated by '/'.</summary>
		public static GameObject Find(string name)
		{
			string[] path = name.TrimStart('/').Split('/');
			foreach (GameObject go in Host.s_objects.ToArray()) {
				if (go.name != path[0] || go.m_transform.m_parent != null && name.StartsWith("/")) continue;
				Transform t = go.m_transform;
				for (int i = 1; i < path.Length && t != null; i++) {
					t = t.Find(path[i]);
				}
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		internal GameObject Clone(Transform parent, Dictionary<Object, Object> map)
		{
			var copy = (GameObject)CloneRaw();
			map[this] = copy;
			copy.m_keep = false;
			copy.m_components = new List<Component>();
			foreach (Component c in m_components) {
				var cc = (Component)c.CloneRaw();
				cc.m_gameObject = copy;
				copy.m_components.Add(cc);
				map[c] = cc;
			}
			copy.m_transform = (Transform)map[m_transform];
			copy.m_transform.m_children = new List<Transform>();
			copy.m_transform.m_parent = null;
			Host.s_objects.Add(copy);
			if (parent != null) copy.m_transform.SetParentRaw(parent);
			foreach (Transform t in m_transform.m_children) {
				t.gameObject.Clone(copy.m_transform, map);
			}
			return copy;
		}

		internal override void DestroyNow()
		{
			if (m_destroyed) return;
			foreach (Transform t in m_transform.m_children.ToArray()) {
				t.gameObject.DestroyNow();
			}
			foreach (Component c in m_components.ToArray()) {
				if (c != m_transform) c.DestroyNow();
			}
			m_transform.m_destroyed = true;
			if (m_transform.m_parent != null) m_transform.m_parent.m_children.Remove(m_transform);
			m_destroyed = true;
			Host.s_objects.Remove(this);
		}
	}

	/// <summary>
	/// Only Quad is defined in this stub, with Unity's value 5; Unity also has Sphere, Capsule,
	/// Cylinder, Cube and Plane.
	/// </summary>
	public enum PrimitiveType { Quad = 5 }
}
