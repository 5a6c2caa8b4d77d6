using UnityEngine;

/// <summary>
/// Particles that the core writes and this side draws (not Unity's ParticleSystem).
/// Init hands the core five arrays of c_max elements with NativeCall.ParticleSystemInit, and
/// ResetNativePacket hands the same arrays again; the core keeps them and writes into them.
/// Particle i:
///   s_pos[i]  world position of its quad's centre
///   s_id[i]   the group (1-15) that draws it; 0 is a free slot
///   s_vel[i]  movement per frame: Draw adds it to s_pos[i] after drawing, so the core sees the moved position
///   s_uv[i]   lower-left UV of its cell in the group's sheet (the cell size is given by Start)
///   s_col[i]  its colour
/// cmd_particle's value v runs s_funcs[v & 0xFF](v); g = (v >> 8) & 15 is the group. Handlers:
///   0 Start: I page; F size, cell width, cell height. Group g draws camera-facing quads of half-size
///            size with the sheet CharaTex/hNNN of that page
///   1 Draw:  rebuilds group g's mesh from every particle whose id is g, then moves those particles
///   2 Stop:  releases group g
/// </summary>
public class ParticleSystem
{
	public delegate void Func( int v );
	public static Func[] s_funcs = { Start, Draw, Stop };

	const int			c_max = 256;
	static Vector3[]	s_pos = new Vector3[c_max];
	static int[]		s_id = new int[c_max];
	static Vector3[]	s_vel = new Vector3[c_max];
	static Vector2[]	s_uv = new Vector2[c_max];
	static Color32[]	s_col = new Color32[c_max];

	/// <summary>
	/// A group's drawing: its object (mesh and material) and quad and cell sizes.
	/// </summary>
	class Group
	{
		public GameObject	m_obj;
		public Mesh			m_mesh;
		public Material		m_material;
		public float		m_size;
		public Vector2		m_cell;
	}
	static Group[]		s_groups = new Group[16];

	public static void Init()
	{
		NativeCall.ParticleSystemInit( s_pos, s_id, s_vel, s_uv, s_col );
	}
	public static void ResetNativePacket()
	{
		NativeCall.ParticleSystemResetNativePacket( s_pos, s_id, s_vel, s_uv, s_col );
	}

	static void Start( int v )
	{
		Stop( v );
		Group g = s_groups[(v >> 8) & 15] = new Group();
		g.m_obj = new GameObject( "Particle" );
		g.m_mesh = g.m_obj.AddComponent<MeshFilter>().mesh;
		g.m_material = new Material( Shader.Find( "Custom/Mesh" ) );
		g.m_material.mainTexture = Resources.Load( "CharaTex/h" + NativeManager.GetIntEx().ToString( "D3" ), typeof( Texture2D ) ) as Texture2D;
		g.m_obj.AddComponent<MeshRenderer>().material = g.m_material;
		g.m_size = NativeManager.GetFloatEx();
		g.m_cell.x = NativeManager.GetFloatEx();
		g.m_cell.y = NativeManager.GetFloatEx();
	}

	static void Draw( int v )
	{
		int id = (v >> 8) & 15;
		Group g = s_groups[id];
		int n = 0;
		for( int i = 0; i < c_max; i++ ){
			if( s_id[i] == id ) n++;
		}
		Vector3[] vtx = new Vector3[n * 4];
		Vector2[] uv = new Vector2[n * 4];
		Color32[] col = new Color32[n * 4];
		int[] tri = new int[n * 6];
		Quaternion rot = SceneCamera.s_billboardRot;
		Vector3 dx = rot * new Vector3( g.m_size, 0, 0 );
		Vector3 dy = rot * new Vector3( 0, g.m_size, 0 );
		int k = 0;
		for( int i = 0; i < c_max; i++ ){
			if( s_id[i] != id ) continue;
			// Corners run lower-left, lower-right, upper-right, upper-left, as in the cell.
			vtx[k] = s_pos[i] - dx - dy;
			vtx[k+1] = s_pos[i] + dx - dy;
			vtx[k+2] = s_pos[i] + dx + dy;
			vtx[k+3] = s_pos[i] - dx + dy;
			uv[k] = s_uv[i];
			uv[k+1] = new Vector2( s_uv[i].x + g.m_cell.x, s_uv[i].y );
			uv[k+2] = s_uv[i] + g.m_cell;
			uv[k+3] = new Vector2( s_uv[i].x, s_uv[i].y + g.m_cell.y );
			col[k] = col[k+1] = col[k+2] = col[k+3] = s_col[i];
			int t = k / 4 * 6;
			tri[t] = k; tri[t+1] = k+1; tri[t+2] = k+3;
			tri[t+3] = k+3; tri[t+4] = k+1; tri[t+5] = k+2;
			k += 4;
			s_pos[i] += s_vel[i];
		}
		g.m_mesh.Clear();
		g.m_mesh.vertices = vtx;
		g.m_mesh.uv = uv;
		g.m_mesh.colors32 = col;
		g.m_mesh.triangles = tri;
	}

	static void Stop( int v )
	{
		Group g = s_groups[(v >> 8) & 15];
		if( g == null ) return;
		Object.Destroy( g.m_mesh );
		Object.Destroy( g.m_material );
		Object.Destroy( g.m_obj );
		s_groups[(v >> 8) & 15] = null;
	}
}
