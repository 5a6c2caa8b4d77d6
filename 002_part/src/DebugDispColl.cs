/*
 * Toggles a debug mesh of collision geometry taken from native calls, shown in place of the field.
 * DispOnOff builds it when none exists and hides the field root; the next call releases it and
 * shows the field again, and a scene change also releases it.
 */
using UnityEngine;

public class DebugDispColl : MonoBehaviour
{
	public class MeshColl
	{
		public Transform		m_root;
		public MeshFilter		m_meshFilter;
		public MeshRenderer		m_renderer;
		public Mesh				m_mesh2;
		public Material			m_material;

		public MeshColl()
		{
			GameObject go = new GameObject();
		
			m_meshFilter = go.AddComponent<MeshFilter>();
			m_renderer = go.AddComponent<MeshRenderer>();
			m_mesh2 = new Mesh();
			m_material = new Material( Shader.Find( "Custom/DebugColl" ) );
			m_material.color = new UnityEngine.Color( 1,1,1,1 );
			m_renderer.material = m_material;
			m_root = go.transform;

			// This component's Update releases the static mesh once a scene change starts.
			go.AddComponent<DebugDispColl>();
		}

		// リリース処理
		public void Release()
		{
			Object.Destroy( m_material );
			Object.Destroy( m_mesh2 );
			Object.Destroy( m_renderer );
			Object.Destroy( m_meshFilter.mesh );
			Object.Destroy( m_meshFilter );
			Object.Destroy( m_root.gameObject );

			m_root = null;
			m_meshFilter.mesh = null;
			m_meshFilter = null;
			m_renderer = null;
			m_mesh2 = null;
			m_material = null;
		}
		public void SetVisible( bool sw )
		{
			m_renderer.enabled = sw;
		}
	}

	private static MeshColl m_coll = null;

	public static bool GetVisible()
	{
		return m_coll != null;
	}

	// ON/OFF
	public static void DispOnOff()
	{
		if( m_coll == null ){

			// コリジョン取得
			int len = NativeCall.DebugGetValue( 0, null );
			// The returned length sizes the vertex, color and index arrays alike; zero or less
			// leaves m_coll null, so GetVisible stays false.
			if( len > 0 ){

				Vector3[] vtx    = new Vector3[len];
				Color32[] clr    = new Color32[len];
				int[]     idx    = new int[len];
				NativeCall.DebugCollSetMesh( vtx, clr, idx );

				MeshColl obj = new MeshColl();
				Mesh mesh = obj.m_meshFilter.mesh;
				mesh.Clear();
				mesh.vertices  = vtx;   // 座標
				mesh.colors32  = clr;   // 色
				mesh.triangles = idx;   // 頂点インデックス
		
				m_coll = obj;
				m_coll.SetVisible( true );
				NativeManager.m_fld.SetRootVisible( false );
			}
		} else {
			// 削除
			Release();
			NativeManager.m_fld.SetRootVisible( true );
		}
	}

	void Update()
	{
		// Cleaner sets this flag while a scene change runs.
		if( (Global.Flag & GlobalFlag.SceneChanging) != 0 ){
			Release();
		}
	}

	public static void Release()
	{
		if( m_coll != null ){
			m_coll.Release();
			m_coll = null;
		}
	}
}
