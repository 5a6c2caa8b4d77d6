using UnityEngine;

/// <summary>
/// A free mesh (cmd_mesh_*): a quad list that the core rebuilds in the second mesh m_mesh2, which
/// is then swapped with the filter's, drawn with a page of CharaTex.
/// </summary>
public class MeshChara : BillboardObject
{
	public	Transform		m_chara;
	public	MeshFilter		m_meshFilter;
	public	Mesh			m_mesh2 = new Mesh();
	public	Material		m_material;

	/// <summary>
	/// Shader numbers of the constructor's mode and SetShader: 0 plain sprite, 1 vertex-alpha blended,
	/// 2 additive, 3 the Ex shader (pages of 1000 and up).
	/// </summary>
	private static string[]	l_shaderNames = { "Custom/Chara", "Custom/Mesh", "Custom/MeshAdd", "Custom/CharaEx" };

	public MeshChara( int id, int mode )
	{
		m_chara = new GameObject( "MeshChara" ).transform;
		m_meshFilter = m_chara.gameObject.AddComponent<MeshFilter>();
		m_material = new Material( Shader.Find( l_shaderNames[mode] ) );
		SetTexture( id );
		m_chara.gameObject.AddComponent<MeshRenderer>().material = m_material;
	}

	public override void SetTexture( int no )
	{
		m_material.mainTexture = Resources.Load( "CharaTex/h" + no.ToString( "D3" ), typeof( Texture2D ) ) as Texture2D;
	}
	public void SetShader( int no )
	{
		m_material.shader = Shader.Find( l_shaderNames[no] );
	}
	public void SetTextureOffset( float x, float y )
	{
		m_material.SetTextureOffset( "_MainTex", new Vector2( x, y ) );
	}
	public override void SetColor( Color color )
	{
		m_material.color = color;
	}
	public override void SetPosition( Vector3 pos )
	{
		m_chara.position = pos;
	}
	public override void SetVisible( bool bVisible )
	{
		m_chara.renderer.enabled = bVisible;
	}
	/// <summary>
	/// Faces the camera like a Chara; a mesh on the ortho layer 11 stays flat to the screen.
	/// </summary>
	public override void SetBillboard()
	{
		m_chara.rotation = ( m_chara.gameObject.layer == 11 ) ? Quaternion.identity : SceneCamera.s_billboardRot;
		m_billboard_request = false;
	}
	public override void SetFieldMode()
	{
		m_chara.gameObject.layer = Field.c_layer;
	}
	public override void SetFieldPosition( Vector3 pos )
	{
		m_chara.position = new Vector3( pos.x, pos.z, -pos.y );
	}
	public override void Release()
	{
		Object.Destroy( m_meshFilter.mesh );
		Object.Destroy( m_mesh2 );
		Object.Destroy( m_material );
		Object.Destroy( m_chara.gameObject );
		m_chara = null;
		m_material = null;
	}
}
