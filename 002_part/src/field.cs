/*
 * Static top-down tile field. Init creates an orthographic camera looking straight down that sees
 * only layer 9, plus one mesh of 25 by 40 quads, 16 units each. Native code in SetIndexList fills
 * the mesh's UVs to pick tiles from the field texture. SetPosition moves the camera, and SetScale
 * zooms it and rescales registered floating objects. Symbols share one material and are created on
 * demand. Init must run before any other member, and Release destroys everything and re-enables
 * the main camera.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Field
{
		public const int		c_viewWidth = 16;
		public const int		c_sizeH = 40;
		public const int		c_sizeW = 25;
		public const int		c_keepW = 9;
		public const int		c_partsSize = 16;

		public const int		c_layer = 9;

		public const int		c_vtxOne = ( c_viewWidth );
		public const int		c_quadNum = ( c_sizeW * c_sizeH );
		public const int		c_vtxsNum = ( c_quadNum * 4 );
		public const int		c_trisNum = ( c_quadNum * 6 );

		public const int		c_patternRefresh = 16;
		public const float	c_symbolSize = 1024.0f;
		public const int		c_symbolsMax = 114;
		public const float	c_objScale = 28.8f;
		public const float	c_fieldDispY = 0.0f;
		
		public const float	c_far = 500.0f;
		public const float	c_cameraZ = 400.0f;
		public const float	c_symbolZ = -45.0f;
		/// <summary>
		/// -50, so the field lies 450 units below the camera at 400, inside the far plane of 500.
		/// </summary>
		public const float	c_fieldZ = -c_cameraZ/8.0f;

	static GameObject		m_field;
	static GameObject		m_border;

	static Texture2D		m_texture;
	static Material			m_material;

	static Vector2[]		m_uv;
	static Mesh				m_mesh;

	public	static Camera	m_camera = null;

	static Vector2			m_cpos = Vector2.zero;

	static float			m_orthoOriginalSize, m_orthoSize;
	static bool				m_bScaling = false;
	public	static Quaternion m_objRot = Quaternion.identity;
	public	static Color	m_color = Color.white;

	static FieldSymbol[] m_symbols;
	static Material	m_symbolsMaterial;

		/// <summary>
		/// Transforms that follow the zoom, each with the scale it had when registered.
		/// </summary>
		static List<FloatingObject>		m_floating = new List<FloatingObject>();


		private class FloatingObject
		{
			public Transform		m_transform;
			public Vector3		m_scale;

			public FloatingObject( Transform t )
			{
				m_scale = ( m_transform = t ).localScale;
			}

			public void SetScale( float scale )
			{
				m_transform.localScale = m_scale * scale;
			}

			public bool IsEQU( Transform t )
			{
				return m_transform == t;
			}
		}


	public static void Init()
	{
		Vector3[] vertices = new Vector3[c_vtxsNum];
		int[] triangles = new int[c_trisNum];

		m_objRot.eulerAngles = new Vector3( 90.0f, 0.0f, 0.0f );
		m_uv = new Vector2[c_vtxsNum];//フィールドの見える範囲のMax * 4頂点
		MainLoop.m_camera.enabled = false;
		m_camera = new GameObject().AddComponent<Camera>();
		m_camera.orthographic = true;
		// Ortho width is 2 × size × aspect, so 256 units show across at any aspect.
		m_orthoOriginalSize = (128.0f / m_camera.aspect);
		m_camera.orthographicSize = m_orthoOriginalSize;
		m_camera.cullingMask = 1 << c_layer;
		m_camera.nearClipPlane = 1.0f;
		m_camera.farClipPlane = c_far;
		m_camera.depth = 0.0f;
		m_camera.clearFlags = CameraClearFlags.Depth;
		m_camera.name = "FieldCamera";
		// Pitching 90° about X makes it look down onto the XZ plane.
		m_camera.transform.Rotate( new Vector3( 90.0f, 0.0f, 0.0f ) );
		m_camera.gameObject.layer = c_layer;

		m_texture = Resources.Load( "Field/field", typeof(Texture2D) ) as Texture2D;

		m_field = new GameObject();
		m_field.name = "Field";
		m_field.layer = c_layer;
		m_field.transform.localScale = Vector3.one;
		m_mesh = m_field.AddComponent<MeshFilter>().mesh;


		int		v=0;
		int		x, y, rx, iy;
		int		i = 0;

		// Columns run along +X and rows along -Z; quad (x, y) starts at vertex (y × 25 + x) × 4,
		// e.g. (2, 1) at 108.
		for( y=iy=0 ; y<c_sizeH ; y++, iy+=c_viewWidth )
		{
			for( x=rx=0 ; x<c_sizeW ; x++, rx+=c_viewWidth )
			{
				// Triangles (0, 1, 3) and (3, 1, 2) over corners top-left, top-right,
				// bottom-right, bottom-left.
				triangles[i++] = v;
				triangles[i++] = v+1;
				triangles[i++] = v+3;
				triangles[i++] = v+3;
				triangles[i++] = v+1;
				triangles[i++] = v+2;

				vertices[v++].Set( 0 + rx, 0, 0-iy );
				vertices[v++].Set( c_viewWidth + rx, 0, 0-iy );
				vertices[v++].Set( c_viewWidth + rx, 0, -c_viewWidth-iy );
				vertices[v++].Set( 0 + rx, 0, -c_viewWidth-iy );
			}
		}
		m_mesh.vertices = vertices;
		m_mesh.uv = m_uv;
		m_mesh.subMeshCount = 1;
		m_mesh.SetTriangles(triangles, 0);
		m_mesh.Optimize();

		m_color = Color.white;
		m_material = new Material( Shader.Find("Custom/Field") );

		m_material.mainTexture = m_texture;

		m_field.AddComponent<MeshRenderer>().material = m_material;
		m_symbols = new FieldSymbol[c_symbolsMax];
		m_symbolsMaterial = new Material( Shader.Find("Custom/FieldSymbol") );
		m_symbolsMaterial.mainTexture = m_texture;
	}

	public static void SetSymbol(int ctrl, int picid, float x, float y, float alpha)
	{
		// Created at the given place on first use; afterwards only slot 24 changes its picture,
		// while every call sets alpha.
		if(m_symbols[ctrl] == null)
			m_symbols[ctrl] = new FieldSymbol(picid, x, y, m_symbolsMaterial);
		else if(ctrl==24)
			m_symbols[ctrl].SetUV(picid);

		m_symbols[ctrl].SetAlpha(alpha);
	}

	public static void SetSymbolVisible( int ctrl, bool bShow )
	{
		if ( m_symbols[ctrl] != null )
			m_symbols[ctrl].m_symbol.active = bShow;
	}

	public static void SetSymbolScale( int ctrl, float scale )
	{
		// Unlike SetSymbolVisible, this has no null check, so the slot must already hold a symbol.
		m_symbols[ctrl].m_symbol.transform.localScale = new Vector3( scale, 1, scale );
	}

	public static void SetSymbolPrio( int ctrl, float prio )
	{
		// World Y is depth toward the down-looking camera.
		Vector3 v = m_symbols[ctrl].m_symbol.transform.position;
		v.y = prio;
		m_symbols[ctrl].m_symbol.transform.position = v;
	}

	public static void Release()
	{
		foreach(FieldSymbol s in m_symbols)
		{
			if(s != null)
				s.Release();
		}
			
		m_symbols = null;
		Object.Destroy(m_symbolsMaterial);
		m_symbolsMaterial = null;

		Object.Destroy( m_field.GetComponent<MeshRenderer>() );

		Object.Destroy( m_material );
		m_material = null;

		Object.Destroy( m_mesh );
		m_mesh = null;

		Object.Destroy( m_field.GetComponent<MeshFilter>() );

		Resources.UnloadAsset( m_texture );
		m_texture = null;

		Object.Destroy( m_field );
		m_field = null;

		Object.Destroy( m_camera.gameObject );
		m_camera = null;

		m_floating.Clear();

		m_uv = null;
		MainLoop.m_camera.enabled = true;

	}

	public static void SetPosition( float x, float y )
	{
		m_cpos.Set( x, y );

		// Field rows run along -Z, so field y maps to -y.
		m_camera.transform.position = new Vector3( x, c_cameraZ, -y );

	}

	public static void SetColor( Color color )
	{
		m_material.color = m_color = color;

		foreach( FieldSymbol fs in m_symbols )
		{
			if ( fs != null )
				fs.SetColor( color );
		}
	}

	public static void SetScale( float scale )
	{
		// Scale 2 doubles the visible width and height.
		m_camera.orthographicSize = m_orthoOriginalSize * scale;

		foreach ( FloatingObject fo in m_floating )
			fo.SetScale( scale );

		m_bScaling = ( scale > 1.0f );
	}

	public static void SetFloatingObject( Transform target )
	{
		m_floating.Add( new FloatingObject( target ) );
	}

	public static void RemoveFloatingObject( Transform target )
	{
		foreach ( FloatingObject fo in m_floating )
		{
			if ( fo.IsEQU( target ) )
			{
				fo.SetScale( 1.0f );
				// The break matters: continuing the foreach after Remove would make the enumerator
				// throw.
				m_floating.Remove( fo );
				break;
			}
		}
	}

	public static void SetIndexList( int startX, int startY, int width, int[] index1d )
	{
		// Integer division; e.g. 100 indices at width 16 give 6 rows.
		int height = index1d.Length / width;

		// When zoomed out, bit 28 is set in the width passed to the native call.
		if ( m_bScaling )
			width |= 0x10000000;

		// Moves the mesh to the window's start tile, 16 units per tile.
		m_field.transform.position = new Vector3( startX * c_viewWidth, c_fieldZ, startY * -c_viewWidth );

		NativeCall.FieldSet( width, height, index1d, m_uv );
		// Reassigned so the mesh picks up the UVs the native call wrote into the array.
		m_mesh.uv = m_uv;
	}
}
