// Stand-in for Unity 4's Camera: its settings and a real projection from the Screen size and the camera rect; nothing is drawn.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5, fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, depth;
		/// <summary>The viewport in 0..1 of the screen.</summary>
		public Rect rect = new Rect(0, 0, 1, 1);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0.02f);
		public int cullingMask = -1;
		bool m_customProjection;
		Matrix4x4 m_projection;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get {
				foreach (GameObject go in Host.s_objects) {
					Camera c = go.tag == "MainCamera" && go.activeInHierarchy ? go.camera : null;
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		public Rect pixelRect
		{
			get {
				return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
			}
		}
		/// <summary>Width over height of pixelRect.</summary>
		public float aspect { get { return pixelRect.width / pixelRect.height; } }

		/// <summary>OpenGL-style, from the orthographic or perspective settings unless set.</summary>
		public Matrix4x4 projectionMatrix
		{
			get {
				if (m_customProjection) return m_projection;
				if (!orthographic) return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
				float w = orthographicSize * aspect;
				return Matrix4x4.Ortho(-w, w, -orthographicSize, orthographicSize, nearClipPlane, farClipPlane);
			}
			set { m_projection = value; m_customProjection = true; }
		}
		/// <summary>The transform's inverse without scale, z flipped: the camera looks down -z.</summary>
		public Matrix4x4 worldToCameraMatrix { get { return cameraToWorld.inverse; } }
		Matrix4x4 cameraToWorld { get { return Matrix4x4.TRS(transform.position, transform.rotation, new Vector3(1, 1, -1)); } }

		/// <summary>x, y in 0..1 of the camera rect, z the distance in front of the camera.</summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 v = worldToCameraMatrix.MultiplyPoint3x4(position), c = projectionMatrix.MultiplyPoint(v);
			return new Vector3((c.x + 1) / 2, (c.y + 1) / 2, -v.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			Rect r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
		}
		/// <summary>The point at distance z in front of the camera.</summary>
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector3 a, b;
			Unproject(position, out a, out b);
			return cameraToWorld.MultiplyPoint3x4(a + (b - a) * ((-position.z - a.z) / (b.z - a.z)));
		}
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
		/// <summary>From the near plane through the screen point.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 a, b;
			Unproject(ScreenToViewportPoint(position), out a, out b);
			Matrix4x4 m = cameraToWorld;
			return new Ray(m.MultiplyPoint3x4(a), m.MultiplyPoint3x4(b) - m.MultiplyPoint3x4(a));
		}
		/// <summary>The viewport point on the near and far planes, in camera space (looking down -z).</summary>
		void Unproject(Vector3 viewport, out Vector3 near, out Vector3 far)
		{
			Matrix4x4 inv = projectionMatrix.inverse;
			float x = viewport.x * 2 - 1, y = viewport.y * 2 - 1;
			near = inv.MultiplyPoint(new Vector3(x, y, -1));
			far = inv.MultiplyPoint(new Vector3(x, y, 1));
		}
	}

	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
}
