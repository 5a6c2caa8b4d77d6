/*
 * Draws a background quad parented in front of the main camera, with a top and a bottom colour
 * that change at once or blend over a number of frames. SystemInit creates the object, and Awake
 * builds the mesh and stores the instance in l_self. SetColor and Update share the static target,
 * step and progress fields. SystemInit must run before an immediate SetColor, which writes through
 * l_self.
 */
using UnityEngine;

public class BackColor : MonoBehaviour {

    static float		l_acc = 0;
    static float		l_now = 1.0f;
    static Color		l_upEnd = Color.black;
    static Color		l_downEnd = Color.black;

    static Color[]	l_vtxColor = new Color[4]{Color.black, Color.black, Color.black, Color.black};

    static BackColor	l_self;


    public static void SystemInit()
    {
        GameObject obj = new GameObject();
        obj.name = "BackColor";
        obj.AddComponent<BackColor>();
    }

    public static void SetColor(Color all, int frame=0)
    {
        SetColor(all, all, frame);
    }

    public static void SetColor(Color up, Color down, int frame=0)
    {
		// A frame count of 0 or less applies the colours at once; a positive count starts a blend.
		if( 0 < frame )
        {
			l_now = 0.0f;
			// Per-frame step: a count of 30 gives about 0.033, so l_now reaches 1 after 30
			// Updates.
			l_acc = 1.0f/frame;
            l_upEnd = up;
            l_downEnd = down;
        } else
        {
			l_now = 1.0f;
			// Vertices 0 and 1 are the top edge (y = 1), and 2 and 3 are the bottom edge.
			l_vtxColor[0] = l_vtxColor[1] = up;
			l_vtxColor[2] = l_vtxColor[3] = down;
            l_self.GetComponent<MeshFilter>().mesh.colors = l_vtxColor;
        }
    }

    void Awake()
    {
        Mesh mesh = gameObject.AddComponent<MeshFilter>().mesh;
        mesh.vertices = new Vector3[4]{
		  new Vector3( 1.0f,  1.0f, 0 ),
		  new Vector3(-1.0f,  1.0f, 0 ),
		  new Vector3(-1.0f, -1.0f, 0 ),
		  new Vector3( 1.0f, -1.0f, 0 )
		  };
        mesh.triangles = new int[6]{0,2,1,2,0,3};
		mesh.colors = l_vtxColor;

        l_self = this;

        MeshRenderer mr = gameObject.AddComponent<MeshRenderer>();
        mr.material = new Material(Shader.Find("BackColor"));

		transform.parent = MainLoop.m_camera.transform;
		transform.localScale = Vector3.one;
		transform.localPosition = Vector3.forward*20.0f;
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        if(1.0f > l_now )
        {
			// Each frame lerps from the already-blended colour with a growing t, so the change is
			// front-loaded, not linear, and ends exactly on the targets.
			Color up   = l_vtxColor[0];
			Color down = l_vtxColor[2];
			l_now += l_acc;
			if (1.0f > l_now)
			{
				up   = Color.Lerp(up,   l_upEnd,   l_now);
				down = Color.Lerp(down, l_downEnd, l_now);
			}
			else
			{
				up   = l_upEnd;
				down = l_downEnd;
			}
            l_vtxColor[0] = l_vtxColor[1] = up;
            l_vtxColor[2] = l_vtxColor[3] = down;
            l_self.GetComponent<MeshFilter>().mesh.colors = l_vtxColor;
        }
    }
}
