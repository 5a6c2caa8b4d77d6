/*
 * Animates a symbol built from five quads in one 20-vertex mesh: a mountain, a volcano and three
 * smoke puffs. Init lays out the two fixed quads and runs Update once to fill every vertex. It
 * then sets the uvs and splits the triangles into two submeshes. Each later Update moves, scales
 * and fades the smoke quads by their phases in m_smoke, then writes the shared arrays back to the
 * mesh.
 */
using UnityEngine;

public class Volcano : MonoBehaviour {
	private Material m_material;
	private Mesh m_mesh;
	
	private Vector3[] m_vertices = new Vector3[20];
	private Color[] m_colors = new Color[20];
	private float m_smoke_w,m_smoke_h;
	private int m_counter;
	/// <summary>
	/// The phases start 8 apart, so the three puffs stay evenly spread over the 24-step cycle.
	/// </summary>
	private int[] m_smoke = { 0, 8, 16};

	
	void Update () {
		Color alpha_color = Color.white;
		int randv = Utility.Rand(1);
		// This parses as (m_counter+1) & 3, so the phases advance every fourth frame and each puff
		// loops in 48 frames.
		if((m_counter+1 & 3) == 0){
			for(int i =0; i < 3; i++){
				m_smoke[i] = (m_smoke[i] + 2) % 24;
			}
		}
		for(int i =0; i < 3; i++){
			int phase = m_smoke[i];
			// Integer division runs first, so phase 8 gives 31*16/24 = 20 and an alpha of 20/31,
			// about 0.65, while phase 0 gives 1.
			alpha_color.a = 31 * (24 - phase) / 24 / 31f;
			// Size grows from -10 at phase 0 to 0 at phase 12, and a negative size shrinks the
			// quad on every side.
			float size = -10 + 20*phase/24f +2  * randv;
			SetVerticesColors(8 + i*4,4 -randv,4 -4 * (24 - phase)/24f,16 + phase + randv,size, m_smoke_w,m_smoke_h,alpha_color);
		}
		m_counter++;
		m_mesh.vertices = m_vertices;
		m_mesh.colors = m_colors;
	}
	
	/// <summary>
	/// Writes the quad at index..index+3 with its top-left corner at (x, z), spanning w along +x
	/// and h along -z, grown by size on each side so its width is w + 2*size.
	/// </summary>
	private void SetVerticesColors(int index,float x,float y,float z,float size,float w,float h,Color color){
		m_vertices[index].Set(x-size ,y,z+size);
		m_vertices[index+1].Set(w+x+size ,y,z+size);
		m_vertices[index+2].Set(w+x+size ,y,-h+z-size);
		m_vertices[index+3].Set(x-size ,y,-h+z-size);
		m_colors[index] = color;
		m_colors[index+1] = color;
		m_colors[index+2] = color;
		m_colors[index+3] = color;
	}
	
	public void Init(Mesh mesh,Material mat,float w,float h,Rect mountain,Rect volcano,
	                 Rect smoke){
		m_mesh = mesh;
		m_material = new Material(mat);
		m_material.shader = Shader.Find("Custom/FieldVolcano");
		// Material slot i draws submesh i, so the shader copy draws the volcano and smoke and the
		// given material draws the mountain.
		renderer.materials = new Material[2] { m_material,mat};
		
		SetVerticesColors(0,0,0,0,0,w,h,Color.white);
		SetVerticesColors(4,4,8,7,0,(volcano.width-volcano.x )*1024,(volcano.height-volcano.y)*1024,Color.white);
		m_smoke_w = (smoke.width-smoke.x)*1024;
		m_smoke_h = (smoke.height-smoke.y)*1024;
		// This must come before the uv and triangle assignments, which need all 20 vertices
		// already in the mesh.
		Update();
		
		m_mesh.uv = new Vector2[20] { 
			new Vector2(mountain.x,mountain.y),
			new Vector2(mountain.width,mountain.y),
			new Vector2(mountain.width,mountain.height),
			new Vector2(mountain.x,mountain.height),
			
			new Vector2(volcano.x,volcano.y),
			new Vector2(volcano.width,volcano.y),
			new Vector2(volcano.width,volcano.height),
			new Vector2(volcano.x,volcano.height),

			new Vector2(smoke.x,smoke.y),
			new Vector2(smoke.width,smoke.y),
			new Vector2(smoke.width,smoke.height),
			new Vector2(smoke.x,smoke.height),
			
			new Vector2(smoke.x,smoke.y),
			new Vector2(smoke.width,smoke.y),
			new Vector2(smoke.width,smoke.height),
			new Vector2(smoke.x,smoke.height),
			
			new Vector2(smoke.x,smoke.y),
			new Vector2(smoke.width,smoke.y),
			new Vector2(smoke.width,smoke.height),
			new Vector2(smoke.x,smoke.height)
			
		};
		
		m_mesh.subMeshCount = 2;
		m_mesh.SetTriangles(new int[6] {0, 1, 3, 1, 2, 3},1);//mountain
		m_mesh.SetTriangles(new int[24] {4, 5, 7, 5, 6, 7,//volcano
			8, 9, 11, 9, 10, 11,	
			12,13, 15, 13, 14, 15,
			16,17,19,17,18,19},0);
	}
	
	void OnDestroy(){
		// Only the copy made in Init belongs to this component, so the mesh and the passed
		// material are left to the caller.
		Object.Destroy(m_material);
		m_material = null;
		m_mesh = null;
		m_vertices = null;
		m_colors = null;
	}
}
