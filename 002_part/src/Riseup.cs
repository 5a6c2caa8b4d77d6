/*
 * Builds one textured quad for each icon and keeps its object and material, so the BillboardObject
 * overrides can move, tint, show, turn and free it. The quad's corners lie 0.32 either side of the
 * object's origin, so a set position is the icon's centre. Release destroys the mesh, material and
 * object, and clears both fields.
 */
using UnityEngine;

/// <summary>
/// A rise icon (cmd_rise_icon_*): one camera-facing quad centred on its position, drawn above the
/// charas with a page of CharaTex.
/// </summary>
public class Riseup : BillboardObject
{
	public	Transform		m_obj;
	/// <summary>
	/// The material is made in the field initializer, so it already exists when the constructor
	/// calls SetTexture on it. Each icon gets its own material, so SetColor tints only that icon.
	/// </summary>
	public	Material		m_material = new Material( Shader.Find( "Custom/Chara" ) );

	private const float		c_size = 0.32f;
	private const int		c_priority = 3100;

	public Riseup( int id )
	{
		m_obj = new GameObject( "Riseup" ).transform;
		Mesh m = m_obj.gameObject.AddComponent<MeshFilter>().mesh;
		m.vertices = new Vector3[]
		{
			new Vector3( -c_size, -c_size, 0 ),
			new Vector3(  c_size, -c_size, 0 ),
			new Vector3(  c_size,  c_size, 0 ),
			new Vector3( -c_size,  c_size, 0 ),
		};
		m.uv = new Vector2[]{ new Vector2( 0, 0 ), new Vector2( 1, 0 ), new Vector2( 1, 1 ), new Vector2( 0, 1 ) };
		m.triangles = new int[]{ 0, 1, 3, 3, 1, 2 };
		m_material.renderQueue = c_priority;
		SetTexture( id );
		m_obj.gameObject.AddComponent<MeshRenderer>().material = m_material;
	}

	public override void SetTexture( int no )
	{
		m_material.mainTexture = Resources.Load( "CharaTex/h" + no.ToString( "D3" ), typeof( Texture2D ) ) as Texture2D;
	}
	public override void SetColor( Color color )
	{
		m_material.color = color;
	}
	public override void SetPosition( Vector3 pos )
	{
		m_obj.position = pos;
	}
	public override void SetVisible( bool bVisible )
	{
		m_obj.renderer.enabled = bVisible;
	}
	public override void SetBillboard()
	{
		m_obj.rotation = SceneCamera.s_billboardRot;
		m_billboard_request = false;
	}
	public override void SetFieldMode()
	{
		m_obj.gameObject.layer = Field.c_layer;
	}
	public override void SetFieldPosition( Vector3 pos )
	{
		// Field coordinates map to world coordinates as (x, z, -y); for example, (1, 2, 3) gives
		// (1, 3, -2).
		m_obj.position = new Vector3( pos.x, pos.z, -pos.y );
	}
	public override void Release()
	{
		Object.Destroy( m_obj.GetComponent<MeshFilter>().mesh );
		Object.Destroy( m_material );
		Object.Destroy( m_obj.gameObject );
		m_obj = null;
		m_material = null;
	}
}
