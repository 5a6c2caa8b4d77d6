// Stand-in for Unity 4's Component: the link to its GameObject and the shortcuts it offers.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public Renderer renderer { get { return m_gameObject.renderer; } }
		public Collider collider { get { return m_gameObject.collider; } }
		public Camera camera { get { return m_gameObject.camera; } }
		public Animation animation { get { return m_gameObject.animation; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return m_gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return m_gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }

		internal override void DestroyNow()
		{
			if (m_destroyed) return;
			// Destroying the Transform destroys its whole GameObject in this stub, unlike Unity,
			// which refuses and logs an error.
			if (this is Transform) {
				m_gameObject.DestroyNow();
				return;
			}
			var b = this as MonoBehaviour;
			if (b != null && b.m_awake) b.Send("OnDestroy");
			m_destroyed = true;
			m_gameObject.m_components.Remove(this);
		}
	}
}
