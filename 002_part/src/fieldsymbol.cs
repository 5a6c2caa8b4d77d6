/*
 * Builds one GameObject holding a textured quad that shows the part of the UI texture picked by
 * s_symbols[picid], with its top-left corner placed at (x, y) on the field plane. The constructor
 * sizes the quad from that rect, widens picids 21 and 22, whitens picid 37 and above, and hands
 * the mesh to a Volcano component for picid 19. Callers recolor the symbol through SetColor, fade
 * it with SetAlpha, swap its image with SetUV and tear it down with Release.
 */
using UnityEngine;

public class FieldSymbol {
	public GameObject m_symbol;
	public Material m_material;
	/// <summary>
	/// Stored so that later SetColor calls keep the alpha last set by SetAlpha.
	/// </summary>
	public float m_alpha =1;

	public delegate void SetColorFunc(Color color);
	/// <summary>
	/// Points to SetColorDefault, or to SetColorDummy for picid 37 and above so those symbols stay
	/// white.
	/// </summary>
	public SetColorFunc SetColor;

	// uv coordinates of the symbols in the ui texture: left, bottom, right, top
	public static Rect[] s_symbols = {
		new Rect (0f, 23f / 32, 2f / 32, 3f / 4),//0
		new Rect (2f / 32, 23f / 32, 4f / 32, 25f / 32),
		new Rect (4f / 32, 23f / 32, 6f / 32, 25f / 32),
		new Rect (6f / 32, 23f / 32, 15f / 64, 24f / 32),
		new Rect (15f / 64, 23f / 32, 9f / 32, 24f / 32),
		new Rect (9f / 32, 23f / 32, 10f / 32, 24f / 32),//5
		new Rect (10f / 32, 23f / 32, 11f / 32, 24f / 32),
		new Rect (11f / 32, 23f / 32, 25f / 64, 24f / 32),
		new Rect (25f / 64, 23f / 32, 14f / 32, 24f / 32),
		new Rect (14f / 32, 23f / 32, 15f / 32, 24f / 32),
		new Rect (15f / 32, 23f / 32, 16f / 32, 24f / 32),//10
		new Rect (33f / 64, 23f / 32, 9f / 16, 24f / 32),
		new Rect (9f / 16, 23f / 32, 19f / 32, 47f / 64),
		new Rect (19f / 32, 23f / 32, 20f / 32, 25f / 32),
		new Rect (20f / 32, 23f / 32, 21f / 32, 25f / 32),
		new Rect (43f / 64, 23f / 32, 45f / 64, 24f / 32),//15
		new Rect (45f / 64, 23f / 32, 24f / 32, 24f / 32),
		new Rect (24f / 32, 23f / 32, 51f / 64, 24f / 32),
		new Rect (51f / 64, 23f / 32, 27f / 32, 25f / 32),
		new Rect (27f / 32, 23f / 32, 57f / 64, 25f / 32),
		new Rect (57f / 64, 23f / 32, 29f / 32, 24f / 32),//20
		new Rect (59f / 64, 23f / 32, 30f / 32, 24f / 32),
		new Rect (61f / 64, 23f / 32, 31f / 32, 24f / 32),
		new Rect (0f, 25f / 32, 1f / 32, 26f / 32),
		new Rect (3f / 64, 25f / 32, 5f / 64, 27f / 32),
		new Rect (3f / 32, 25f / 32, 4f / 32, 26f / 32),//25
		new Rect (9f / 64, 25f / 32, 13f / 64, 27f / 32),
		new Rect (7f / 32, 25f / 32, 9f / 32, 27f / 32),
		new Rect (9f / 32, 25f / 32, 11f / 32, 27f / 32),
		new Rect (11f / 32, 25f / 32, 25f / 64, 26f / 32),
		new Rect (25f / 64, 25f / 32, 29f / 64, 26f / 32),//30
		new Rect (29f / 64, 25f / 32, 31f / 64, 26f / 32),
		new Rect (31f / 64, 25f / 32, 33f / 64, 26f / 32),
		new Rect (33f / 64, 25f / 32, 35f / 64, 26f / 32),
		new Rect (1f / 64, 30f / 32, 1f / 32, 31f / 32),
		new Rect (3f / 64, 30f / 32, 2f / 32, 31f / 32),//35
		new Rect (5f / 64, 30f / 32, 3f / 32, 31f / 32),
		new Rect (0f, 28f / 32, 1f / 32, 29f / 32),
		new Rect (1f / 32, 28f / 32, 2f / 32, 29f / 32),
		new Rect (4f / 32, 28f / 32, 6f / 32, 30f / 32),
		new Rect (0f, 29f / 32, 1f / 32, 30f / 32),//40
		new Rect (5f / 64, 57f / 64, 7f / 64, 59f / 64)
	};

	private void SetColorDefault(Color color){
		color.a = m_alpha;
		m_material.color = color;
	}

	private void SetColorDummy(Color color){
	}

	/// <summary>
	/// Keeps the current rgb and only replaces alpha, so it also works on symbols that ignore
	/// SetColor.
	/// </summary>
	public void SetAlpha(float alpha){
		Color c = m_material.color;
		c.a = m_alpha = alpha;
		m_material.color = c;
	}
	
	public void Release() {
		// The components are fetched before any Destroy call, since Object.Destroy is deferred to
		// the end of the frame and mf stays usable until then. The symbol must not be used after
		// this call because m_symbol is null.
		MeshFilter	mf = m_symbol.GetComponent(typeof(MeshFilter)) as MeshFilter;
		Object.Destroy(m_material);
		Object.Destroy(mf.mesh);
		Object.Destroy(mf);
		Object.Destroy(m_symbol.GetComponent(typeof(MeshRenderer)));
		Object.Destroy(m_symbol);
		m_symbol = null;
		m_material = null;
		mf = null;
	}
	
	public void SetUV(int picid) {
		Rect sym = s_symbols[picid];
		MeshFilter	mf = m_symbol.GetComponent(typeof(MeshFilter)) as MeshFilter;
		// Only the uvs change, so the new rect is stretched over the quad's existing width and
		// height.
		mf.mesh.uv = new Vector2[4] {
			new Vector2(sym.x, sym.y),new Vector2(sym.width, sym.y),
			new Vector2(sym.width, sym.height),	new Vector2(sym.x, sym.height) };
	}
    
    public FieldSymbol(int picid,float x,float y,Material baseMaterial) {
        float width,height;
		Mesh m;
		Rect sym = s_symbols[picid];
		// The rect fields hold edges, so right minus left gives the extent; for example, picid 1
		// spans 2/32 of the texture, so width = c_symbolSize/16.
		width = (sym.width- sym.x) * Field.c_symbolSize;
		height = (sym.height - sym.y)* Field.c_symbolSize;
		m_material = new Material(baseMaterial);
		m_symbol = new GameObject();
		m_material.color = Field.m_color;
		m = (m_symbol.AddComponent(typeof(MeshFilter)) as MeshFilter).mesh;
		(m_symbol.AddComponent(typeof(MeshRenderer)) as MeshRenderer).material = m_material;
		SetColor = new SetColorFunc(SetColorDefault);		
		// Branch order matters here: picids 40 and 41 take the >= 37 branch, so only picid 19
		// builds a Volcano.
		if (picid == 21 || picid == 22) {
			// Picids 21 and 22 are drawn 1.5 times wider plus one unit, which stretches their
			// texture.
			width = width * 1.5f+ 1;
		}
		else if (picid >= 37) {
			SetColor = new SetColorFunc(SetColorDummy);
			m_material.color = Color.white;
		}
		else if (picid == 19) {
			(m_symbol.AddComponent(typeof(Volcano)) as Volcano).Init(	m,m_material,width,height,
				s_symbols[19],s_symbols[40],s_symbols[41]);
			// The Volcano has already filled its own 20-vertex mesh, so layer and position are set
			// here and the quad setup below is skipped.
			m_symbol.layer = Field.c_layer;
			m_symbol.transform.position = new Vector3 (x, Field.c_symbolZ, -y);
			return;
		}
 	
		// The quad lies in the XZ plane from the origin toward +x and -z, and with position (x,
		// c_symbolZ, -y), a larger y places the symbol further along -z.
		m.vertices = new Vector3[4] { 
			new Vector3(0,0,0),
			new Vector3(width,0,0),
			new Vector3(width,0,-height), 
			new Vector3(0,0,-height)
			};	
		m.uv = new Vector2[4] { new Vector2(sym.x, sym.y),new Vector2(sym.width, sym.y),
								new Vector2(sym.width, sym.height),	new Vector2(sym.x, sym.height) };
		m.subMeshCount = 1;
		m.SetTriangles(new int[6] {0, 1, 3, 1, 2, 3}, 0);
		m_symbol.layer = Field.c_layer;
		m_symbol.transform.position = new Vector3 (x, Field.c_symbolZ, -y);
    }
}
