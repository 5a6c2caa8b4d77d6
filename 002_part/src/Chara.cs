/*
 * Builds a camera-facing textured quad and a separate ground shadow for one character, choosing
 * mesh, shader and texture sheet from one packed number. SystemInit must run first: it loads the
 * shaders and shadow material and builds the shared static meshes that the constructor, SetTexture
 * and the sleep mode pick from. Placement goes through delegate fields that switch between an
 * upright mode and a lying sleep mode, so SetPosition and SetBillboard stay the single entry
 * points. Render priority, lie offsets and the lie billboard rotation are static and shared by all
 * instances.
 */
using UnityEngine;

/**
 * キャラクタフィールドクラス
 * キャラクタのポリゴン、マテリアルなどを管理。
 */
public class Chara : BillboardObject
{
	public  Transform		m_chara;
	public  Transform		m_shadow;
	public	int				m_patternYmax;
	public	bool			m_bSeparateShadow;

	private	int				l_sizeType;
	private	int				l_patternYmax;

	/// <summary>
	/// Created from s_charaShader when the object is constructed, so SystemInit must have loaded
	/// the shader first; SetTexture then picks the shader per character.
	/// </summary>
	public	Material		m_material = new Material( s_charaShader );
	public	bool			m_bVisibleShadow = true;

	private	Material		l_shadowMat;
    /// <summary>
    /// These delegates hold the current behavior of each operation; they start at the default or
    /// normal methods and are reassigned at run time instead of testing flags on every call.
    /// </summary>
    private delegate void FUNC_SetColor(Color color);
    private FUNC_SetColor l_setColor;
	delegate void FUNC_SetAlpha( float alpha );
	private FUNC_SetAlpha l_setShadowAlpha;
    private delegate void FUNC_SetBillboard();
    private FUNC_SetBillboard l_setBillboard;
    private delegate void FUNC_SetPosition(Vector3 pos);
    private FUNC_SetPosition l_setPosition;

	private	bool			l_bSleep;
	private int				l_sleepDigitalDir;
	private Quaternion		l_sleepRotation = Quaternion.identity;
	private Vector3			l_sleepPosition;

	/// <summary>
	/// Eight shared quads, indexed by the size type from bits 20-22 of the texture number;
	/// s_uvSizeList holds the matching texture step per pattern cell for SetPattern.
	/// </summary>
	private	static Mesh[]		s_meshList = new Mesh[8];
	private	static Vector2[]	s_uvSizeList = new Vector2[8];
	private	static Mesh			s_meshLie4 = new Mesh();
	private	static Mesh			s_meshLie8 = new Mesh();
	private	static Mesh			s_shadowMesh = new Mesh();

    private const string		s_shaderName    = "Custom/Chara";
    private const string		s_shaderNameEx  = "Custom/CharaEx";
    private static Shader		s_charaShader   = null;
    private static Shader       s_charaShaderEx = null;

    private const float s_defScale	= 1.8f;
	private const float			c_FieldScale	 = 51.839996f;
	private const float			s_fieldRotX		 = 36f;
	private static Vector3		s_FieldScale	 = new Vector3( -c_FieldScale, c_FieldScale, c_FieldScale );
	private static Vector3		s_shadowDefScale = new Vector3( 0.347f, 10.0f, 0.206f);
	private static Vector3		s_shadowDepth    = new Vector3( 0, 0, 0.25f );
	private static Material		s_matCharaShadow = null;

	/// <summary>
	/// Distance a lying quad is moved along its own up axis in lieBillboard; SetSleepNear changes
	/// it for all characters.
	/// </summary>
	private static float		s_lieCamNear = c_lieDefNear;
	private const float			c_lieDefNear = 0.27f;
	private const float			c_lieDefOffset = 0.194f;
	private const float			c_lieOffsetBaseX = 0.05f;
	private const float			c_lieOffsetBaseZ = 0.25f;
	/// <summary>
	/// Filled by CalcLieBillboard; index 0 serves sleep directions 0 and 2, index 1 serves 1 and 3.
	/// </summary>
	private static float[]		s_lieTiltOffsets = new float[2];
	private static Quaternion	s_lieBillboardRot = Quaternion.identity;
	private static int[]		c_triangles = new int[]{0,1,3,3,1,2}; 
	/// <summary>
	/// One offset per sleep direction 0..3, added to the stored sleep position; SetSleepNear
	/// overwrites the y of every entry.
	/// </summary>
	private static Vector3[]	c_lieOffset = new Vector3[]
		{
			new Vector3(0,0,c_lieOffsetBaseZ),
			new Vector3(-c_lieOffsetBaseX,0,0),
			new Vector3(0,0,-c_lieOffsetBaseZ),
			new Vector3(c_lieOffsetBaseX,0,0)
		};

	public Chara( int no )
	{
		l_setPosition = normalSetPosition;
		l_setBillboard = normalBillboard;
		l_setColor = SetColorDefault;
		l_setShadowAlpha = SetShadowAlphaDefault;

		// Each character owns two new GameObjects, which Release destroys together.
		m_chara = new GameObject().transform;
		m_chara.localScale = Vector3.one * s_defScale;
		m_chara.gameObject.AddComponent<MeshFilter>();
		// SetTexture assigns the mesh, so the MeshFilter must be added before it.
		SetTexture( no );
		m_chara.gameObject.AddComponent<MeshRenderer>().material = m_material;

		m_shadow = new GameObject().transform;
		m_shadow.localScale = s_shadowDefScale;
		m_shadow.gameObject.AddComponent<MeshFilter>().sharedMesh = s_shadowMesh;
		// The shadow starts on the shared material; a private copy is made only when a shadow
		// alpha is first set.
		m_shadow.gameObject.AddComponent<MeshRenderer>().sharedMaterial = s_matCharaShadow;
	}

	public static void SetSleepNear( int defNear, int offset )
	{
		// Zero selects the built-in default; other values are divided by 4096, so 4096 gives 1.0
		// and 2048 gives 0.5.
		float	fOfs = (offset == 0) ? c_lieDefOffset : (offset / 4096.0f);
		s_lieCamNear = (defNear == 0) ? c_lieDefNear : (defNear / 4096.0f);
		for( int cnt = 0; cnt < c_lieOffset.Length; cnt++ ){
			c_lieOffset[cnt].y = fOfs;
		}
	}
	public static void CalcLieBillboard( Quaternion camRot )
	{
		Vector3 v3;

		// Keeps the inverse camera pitch and roll but drops yaw, so lying quads tilt with the
		// camera while their heading comes from each character's sleep rotation.
		Quaternion rot = Quaternion.Inverse( camRot );
		v3 = rot.eulerAngles;
		v3.y = 0;
		s_lieBillboardRot = Quaternion.Euler( v3 );

		// Rotates the point (0.256, 0, 0.256) by that tilt and keeps the absolute x and z as extra
		// lift for the two groups of sleep directions.
		v3.z = v3.x = 0.256f;
		v3 = s_lieBillboardRot * v3;
		s_lieTiltOffsets[0] = Mathf.Abs( v3.x );
		s_lieTiltOffsets[1] = Mathf.Abs( v3.z );
	}

	public void SetSleepPose( bool bSleep )
	{
		MeshFilter mf = m_chara.GetComponent<MeshFilter>();
		if( (l_bSleep = bSleep) ){
			// The current upright position becomes the base for lying placement.
			l_sleepPosition = m_chara.position;
			l_setPosition = lieSetPosition;
			l_setBillboard = lieBillboard;
			l_sleepDigitalDir = 0;
			l_sleepRotation = Quaternion.identity;
			// A sheet with 4 pattern rows uses the lie mesh carrying mesh 0's UVs; any other row
			// count uses the one carrying mesh 1's.
			mf.sharedMesh = (l_patternYmax == 4) ? s_meshLie4 : s_meshLie8;
		} else {
			l_setPosition = normalSetPosition;
			l_setBillboard = normalBillboard;
			// Called after the delegate is switched back, so the saved sleep position is written
			// straight to the transform.
			l_setPosition( l_sleepPosition );
			mf.sharedMesh = s_meshList[ l_sizeType ];
		}
		// Placement is applied on the next SetBillboard call, not here.
		m_billboard_request = true;
	}

	public void SetSleepDir( int dir )
	{
		// Bits 14-15 give the direction index 0..3; the low 16 bits give the yaw, so 0 yields 180
		// degrees and 16384 yields 16384 / -182.044449 + 180 = 90 degrees.
		l_sleepDigitalDir = (dir >> 14) & 3;
		l_sleepRotation = Quaternion.Euler( 0, ((dir & 0xffff) / -182.044449f) + 180f, 0 );
		m_billboard_request = true;
	}

	static void Destroy( Object o ) { Object.Destroy( o ); }
	public override void Release()
	{
		Destroy( m_chara.GetComponent<MeshFilter>() );
		Destroy( m_material );
		Destroy( l_shadowMat );
		Destroy( m_chara.gameObject );

		Destroy( m_shadow.GetComponent<MeshFilter>() );
		Destroy( m_shadow.gameObject );

		m_chara = null;
		m_material = null;
		m_shadow = null;
	}
	public override void SetTexture( int no )
	{
		// (no & 0x00000fff) -> page
		// (no & 0x00800000) -> ex shader
		// (no & 0x000f0000) >> 16 -> y pattern size
		// (no & 0x00700000) >> 20 -> shadow size
		MeshFilter mf = m_chara.GetComponent<MeshFilter>();
		// Example: no = 0x00180007 loads "CharaTex/h007", sets 8 pattern rows and size type 1.
		Texture2D tex = Resources.Load( "CharaTex/h" + ( (no & 0xfff).ToString("D3") ), typeof( Texture2D ) ) as Texture2D;
		m_material.shader = ((no & 0x00800000) != 0) ? s_charaShaderEx : s_charaShader;
		m_material.mainTexture = tex;
		// The queue is copied from s_priority now; a later SetPriorityShader does not reach this
		// material until SetTexture runs again.
		m_material.renderQueue = s_priority;
		l_patternYmax = (no >> 16) & 0xf;
		l_sizeType = (no >> 20) & 7;
		if( l_bSleep ){
			mf.sharedMesh = (l_patternYmax == 4) ? s_meshLie4 : s_meshLie8;
		} else {
			mf.sharedMesh = s_meshList[ l_sizeType ];
		}
	}
	public void SetPattern( int x, int y )
	{
		// Example: size type 1 steps (0.25, 0.125); with 8 rows, x = 2 and y = 0 give offset (0.5,
		// 0.875), so rows count down from the top.
		Vector2 ofs = s_uvSizeList[l_sizeType];
		ofs.x *= x;
		ofs.y *= (l_patternYmax - y - 1);
		m_material.SetTextureOffset( "_MainTex", ofs );
	}

	public void SetSeparateShadow( bool bSeparate )
	{
		m_bSeparateShadow = bSeparate;
	}

	public override void SetVisible( bool bVisible )
	{
		m_chara.renderer.enabled = bVisible;
		// An attached shadow shows only when the character is visible and shadow display is on; a
		// separate shadow is left to SetShadowVisible.
		if( !m_bSeparateShadow ){
			m_shadow.renderer.enabled = m_bVisibleShadow && bVisible;
		}
	}
	public void SetShadowVisible( bool bVisible )
	{
		// Also records the flag that SetVisible checks.
		m_shadow.renderer.enabled = m_bVisibleShadow = bVisible;
	}

	public override void SetColor( Color color )
	{
		l_setColor( color );
	}
	private void SetColorWithShadow( Color color )
	{
		m_material.color = color;
		l_setShadowAlpha( color.a );
	}
	private void SetColorDefault( Color color )
	{
		// The first non-opaque color switches this character to SetColorWithShadow for good, so
		// later colors drive the shadow alpha even when opaque again.
		if( color.a != 1.0f ){
			l_setColor = SetColorWithShadow;
			l_setColor( color );
		} else {
			m_material.color = color;
		}
	}
	public void SetShadowAlpha( float alpha )
	{
		l_setShadowAlpha( alpha );
	}
	/// <summary>
	/// Scratch color shared by all instances; only its alpha changes before it is copied into a
	/// material.
	/// </summary>
	private static Color s_workShadowColor = Color.white;
	private void SetShadowAlphaDefault( float alpha )
	{
		// Copies the shared shadow material so this character's alpha leaves others untouched;
		// runs once, then the delegate moves to SetShadowAlphaThereafter.
		m_shadow.renderer.material = l_shadowMat = new Material( s_matCharaShadow );
		l_shadowMat.renderQueue = s_priority-1;	// chara より小さくしておくこと
		l_setShadowAlpha = SetShadowAlphaThereafter;
		l_setShadowAlpha( alpha );
	}
	private void SetShadowAlphaThereafter( float alpha )
	{
		s_workShadowColor.a = alpha;
		l_shadowMat.color = s_workShadowColor;
	}

	private void normalSetPosition( Vector3 pos )
	{
		m_chara.position = pos;
	}
	private void lieSetPosition( Vector3 pos )
	{
		// While lying, the transform is not moved here; the position is kept and applied with
		// offsets in lieBillboard.
		l_sleepPosition = pos;
		m_billboard_request = true;
	}
	public override void SetPosition( Vector3 pos )
	{
		l_setPosition( pos );
	}
	public void SetScale( float scale )
	{
		scale *= s_defScale;
		// Only x and y follow the scale; z stays 1.8, so scale 0.5 gives (0.9, 0.9, 1.8).
		m_chara.localScale = new Vector3( scale, scale, s_defScale );
	}
	public void SetShadowPosition( Vector3 pos )
	{
		m_shadow.position = pos + (m_chara.rotation * s_shadowDepth);
	}

	private void normalBillboard()
	{
		m_chara.rotation = SceneCamera.s_billboardRot;
		if( !m_bSeparateShadow ){
			m_shadow.position = m_chara.position + (m_chara.rotation * s_shadowDepth);
		}
		// UpdateBillboardShadows keeps only yaw in s_shadowRot, so the shadow lies flat whatever
		// the camera pitch.
		m_shadow.rotation = BillboardObject.s_shadowRot;
	}
	private void lieBillboard()
	{
		float fYOffset = s_lieTiltOffsets[ l_sleepDigitalDir & 1 ];
		// Position and rotation are set first so Translate moves along the rotated up axis by the
		// near distance plus the tilt lift.
		m_chara.position = l_sleepPosition + c_lieOffset[ l_sleepDigitalDir ];
		m_chara.rotation = s_lieBillboardRot * l_sleepRotation;
		m_chara.Translate( 0f, s_lieCamNear + fYOffset, 0f );
		if( !m_bSeparateShadow ){
			// An attached shadow is moved 64 units below a lying character.
			m_shadow.position = m_chara.position + (Vector3.down * 64f);
		} 
	}
	public override void SetBillboard()
	{
		l_setBillboard();
		// Clears the request raised by pose, direction or lying-position changes.
		m_billboard_request = false;
	}

	public override void SetFieldMode()
	{
		m_chara.gameObject.layer = Field.c_layer;
		m_shadow.gameObject.layer = Field.c_layer;
		m_chara.localRotation = Field.m_objRot;
		m_shadow.localRotation = Quaternion.Euler( s_fieldRotX, 0, 0 );
		// The negative x scale mirrors the quad in field mode.
		m_chara.localScale = s_FieldScale;
		m_shadow.localScale = s_shadowDefScale * Field.c_objScale;
	}
	public override void SetFieldPosition( Vector3 pos )
	{
		// Input (x, y, z) becomes (x, z, -y), so (1, 2, 3) maps to (1, 3, -2); an attached shadow
		// takes the same point at height -1.
		Vector3 v = new Vector3( pos.x, pos.z, -pos.y );
		m_chara.position = v;
		if( !m_bSeparateShadow ){
			v.y = -1.0f;
			m_shadow.position = v;
		}
	}

	public void SetFieldShadowPosition( Vector3 pos )
	{
		// Same axis swap as SetFieldPosition, with the input z ignored.
		m_shadow.position = new Vector3( pos.x, -1.0f, -pos.y );
	}

	public static void UpdateBillboardShadows()
	{
		BillboardObject.s_shadowRot = Quaternion.Euler( 0.0f, BillboardObject.s_billboardTarget.eulerAngles.y, 0.0f );
	}

	private const string s_shadowTextureName = "CharaTex/common";
	private const string s_shadowShaderName  = "Custom/CharaShadow";

	public static void SystemInit()
	{
		// load shader
		s_charaShader   = Shader.Find( s_shaderName );
		s_charaShaderEx = Shader.Find( s_shaderNameEx );
		s_matCharaShadow = new Material( Shader.Find( s_shadowShaderName ) );
		s_matCharaShadow.mainTexture = Resources.Load( s_shadowTextureName, typeof( Texture2D ) ) as Texture;
		s_matCharaShadow.color = Color.white;
		// make mesh
		//                         vtx_width vtx_height        u     v pu pv v_adjust 
		SetSharedMesh( 0,           s_vtxWidth, s_vtxHeight, c_lieOffsetBaseZ, c_lieOffsetBaseZ, c_lieOffsetBaseZ, c_lieOffsetBaseZ, 0.002f );
		SetSharedMesh( 1,           s_vtxWidth, s_vtxHeight, c_lieOffsetBaseZ, 0.125f, c_lieOffsetBaseZ, 0.125f, 0.001f );
		SetSharedMesh( 2,               0.4f, s_vtxHeight,           0.625f,  0.125f, 0.000f, 0.125f, 0.000f );
		SetSharedMesh( 3,          s_vtxWidth,     0.48f,            0.125f, 0.09375f,   0.125f, 0.125f, 0.000f );
		SetSharedMesh( 4,     s_vtxHeight,      1.28f,  c_lieOffsetBaseZ,  0.125f, c_lieOffsetBaseZ, 0.125f, 0.000f );
		SetSharedMesh( 5,              0.40f,     0.96f,         0.15625f,   0.1875f, c_lieOffsetBaseZ, c_lieOffsetBaseZ, 0.0f );
		SetSharedMesh( 6,      s_vtxHeight,      1.28f,             1f,     1f,    1f,     1f,    0);
		SetSharedMesh( 7,      s_vtxHeight,      1.28f,           0.5f,     0.5f,  0.5f,   0.5f,  0);
		// Lie meshes are flat squares in the XZ plane with half-size 0.32 that reuse the UVs of
		// meshes 0 and 1, so those must be built first.
		s_meshLie4.vertices = new Vector3[]
		{
			new Vector3( -s_vtxWidth, 0, s_vtxWidth ),
			new Vector3(  s_vtxWidth, 0, s_vtxWidth ),
			new Vector3(  s_vtxWidth, 0, -s_vtxWidth ),
			new Vector3( -s_vtxWidth, 0, -s_vtxWidth ),
		};
		s_meshLie4.uv = s_meshList[0].uv;
		s_meshLie4.subMeshCount = 1;
		s_meshLie4.triangles = c_triangles;
		s_meshLie8.vertices = s_meshLie4.vertices;
		s_meshLie8.uv = s_meshList[1].uv;
		s_meshLie8.subMeshCount = 1;
		s_meshLie8.triangles = c_triangles;
		// The shadow quad spans -1..1 in x and z at a small height and is scaled per character by
		// s_shadowDefScale.
		s_shadowMesh.vertices = new Vector3[]
		{
			new Vector3( -1f, s_shadowVertexY, 1f ),
			new Vector3( 1f, s_shadowVertexY, 1f ),
			new Vector3( 1f, s_shadowVertexY, -1f ),
			new Vector3( -1f, s_shadowVertexY, -1f )
		};
		s_shadowMesh.uv = new Vector2[]
		{
			new Vector2(0,0),
			new Vector2(1f,0),
			new Vector2(1f,1f),
			new Vector2(0,1f)
		};
		s_shadowMesh.subMeshCount = 1;
		s_shadowMesh.triangles = c_triangles;
		// Kept across scene loads so the static references stay usable; SetSharedMesh keeps the
		// s_meshList entries the same way.
		Object.DontDestroyOnLoad( s_charaShader );
        Object.DontDestroyOnLoad(s_charaShaderEx);
		Object.DontDestroyOnLoad( s_matCharaShadow );
		Object.DontDestroyOnLoad( s_shadowMesh );
		Object.DontDestroyOnLoad( s_meshLie4 );
		Object.DontDestroyOnLoad( s_meshLie8 );

		s_priority = c_defaultPriority;
	}
	private const int c_defaultPriority = 3000;
	private static int s_priority = c_defaultPriority;
	public static void SetPriorityShader( int priority = 0 )
	{
		s_priority = c_defaultPriority + priority;
		// The shadow queue stays one below characters so shadows draw before them; shadow copies
		// made earlier keep their own queue.
		s_matCharaShadow.renderQueue = s_priority - 1;
	}
	private const float s_vtxWidth        = 0.320f;
	private const float s_vtxHeight       = 0.640f;
	private const float s_vtxDepthU       = 0.44677734f;
	private const float s_vtxDepthD       = 0.20000000f;
	private const float s_shadowVertexY   = 0.00625f;
	private static void SetSharedMesh( int index, float w_vtx, float h_vtx, float u, float v, float pu, float pv, float v_adjust = 0 )
	{
		Mesh m = new Mesh();
		// Bottom edge at depth 0.2, top edge at height h_vtx and depth about 0.447, so the quad
		// leans back.
		m.vertices = new Vector3[]
		{
			new Vector3( -w_vtx, 0, s_vtxDepthD ),
			new Vector3(  w_vtx, 0, s_vtxDepthD ),
			new Vector3(  w_vtx, h_vtx, s_vtxDepthU ),
			new Vector3( -w_vtx, h_vtx, s_vtxDepthU ),
		};
		// Example: entry 0 has v 0.25 and adjust 0.002, so its top UV row is 0.248.
		v -= v_adjust;
		// Left vertices take u and right vertices take 0, so each texture cell is mirrored
		// horizontally.
		m.uv = new Vector2[]
		{
			new Vector2( u, 0 ),
			new Vector2( 0, 0 ),
			new Vector2( 0, v ),
			new Vector2( u, v ),
		};
		m.subMeshCount = 1;
		m.triangles = c_triangles;
		Object.DontDestroyOnLoad( s_meshList[index] = m );
		// The step can differ from the UV span: entry 5 spans (0.15625, 0.1875) but steps by
		// (0.25, 0.25).
		s_uvSizeList[index] = new Vector2( pu, pv );
	}
}
