/*
 * Screen fades on two full-screen planes attached to the touch-pad camera, one for menus and one
 * for the background. SystemInit creates the controller, whose Awake builds both planes. The
 * static setters command the plane chosen by SetLayer, and each frame the controller steps both
 * planes. A plane moves its alpha linearly toward 0 or 1 over the given frames, and the global
 * FADE flag stays set while either plane is counting.
 */
using UnityEngine;

public class Fade : MonoBehaviour
{
  /// <summary>
  /// Commands are tested as bits: only IN selects a fade-in, anything else fades out.
  /// </summary>
  public const int IN = 4;
  public const int OUT = 8;

  public const int bgLayerNo = 0;
  public const int frontLayerNo = 1;

  /// <summary>
  /// Plane index used by all static setters until SetLayer changes it.
  /// </summary>
  static int l_targetLayer = bgLayerNo;

  protected static FadePlane[] l_fade = new FadePlane[2];

  internal static Shader[] l_shader = new Shader[2];


  public static void SystemInit()
  {
    if (Boot.s_useFixedUpdate)
      new GameObject().AddComponent<FadeEx>().name = "FadeCTRL";
    else
      new GameObject().AddComponent<Fade>().name = "FadeCTRL";
  }

  public static void SetLayer(int layerNo)
  {
    l_targetLayer = layerNo;
  }

  public static void SetFadeOutColor(int frame, Color color)
  {
    l_fade[l_targetLayer].Command(OUT, frame, color);
  }
  public static void SetFadeOutBlack(int frame)
  {
    l_fade[l_targetLayer].Command(OUT, frame, Color.black);
  }
  public static void SetFadeOutWhite(int frame)
  {
    l_fade[l_targetLayer].Command(OUT, frame, Color.white);
  }
  public static void SetFadeInBlack(int frame)
  {
    l_fade[l_targetLayer].Command(IN, frame, Color.black);
  }
  public static void SetFadeInWhite(int frame)
  {
    l_fade[l_targetLayer].Command(IN, frame, Color.white);
  }
  public static void SetFadeIn(int frame)
  {
    l_fade[l_targetLayer].Command(IN, frame);
  }
  public static bool IsEnd()
  {
    return l_fade[(int)(FadeId.MENU)].m_count <= 0 && l_fade[(int)(FadeId.TERRAIN)].m_count <= 0;
  }
  public static void SetFadePriority(int layer, int priority)
  {
    l_fade[layer].SetPriority(priority);
  }

  void Awake()
  {
    // A 2×2 quad centred on the origin, placed 20 units in front of the camera.
    Vector3[] vtx = new Vector3[] { new Vector3(-1, -1, (0)), new Vector3(+1, -1, (0)), new Vector3(+1, +1, (0)), new Vector3(-1, +1, (0)) };
    int[] indic = new int[] { 0, 2, 1, 2, 0, 3 };

    l_shader[(int)(FadeId.MENU)] = Shader.Find("Custom/FrontFade");
    l_shader[(int)(FadeId.TERRAIN)] = Shader.Find("Custom/BackFade");
    (l_fade[(int)(FadeId.MENU)] = new FadePlane(TouchPad.m_camera.transform, ((int)(FadeId.MENU)), vtx, indic, Color.black)).m_obj.name = "FadeForMenu";
    (l_fade[(int)(FadeId.TERRAIN)] = new FadePlane(TouchPad.m_camera.transform, ((int)(FadeId.TERRAIN)), vtx, indic, Color.clear)).m_obj.name = "FadeForBG";
  }

  void Update()
  {
    l_fade[(int)(FadeId.MENU)].Update();
    l_fade[(int)(FadeId.TERRAIN)].Update();
  }

  public class FadePlane
  {
    public GameObject m_obj;
    public float m_endAlpha, m_addAlpha;
    public int m_count;
    public Color m_color;

    public FadePlane(Transform camera, int shaderNo, Vector3[] vtx, int[] indic, Color color)
    {
      m_obj = new GameObject();
      m_obj.transform.parent = camera;
      m_obj.transform.localPosition = Vector3.forward * 20f;
      m_obj.layer = 8;
      Mesh mesh = m_obj.AddComponent<MeshFilter>().mesh;
      mesh.vertices = vtx;
      mesh.triangles = indic;

      Material mate = new Material(l_shader[shaderNo]);
      MeshRenderer rend = m_obj.AddComponent<MeshRenderer>();
      rend.material = mate;
      mate.color = m_color = color;
      Object.DontDestroyOnLoad(m_obj);

      // Planes start hidden until a command shows them.
      m_obj.active = false;
    }

    public void SetPriority(int shaderNo)
    {
      m_obj.renderer.material.shader = l_shader[shaderNo];
    }

    void CheckFade()
    {
      if (l_fade[(int)(FadeId.MENU)].m_count <= 0 && l_fade[(int)(FadeId.TERRAIN)].m_count <= 0)
        Global.Flag &= ~(int)GLOBAL_FLAG.FADE;
      else
        Global.Flag |= (int)GLOBAL_FLAG.FADE;
    }

    public void Command(int cmd, int frame)
    {
      // Keeps the current material colour, changing only alpha.
      Command(cmd, frame, m_obj.renderer.material.color);
    }
    public void Command(int cmd, int frame, Color color)
    {
      m_color = color;

      if (frame > 0)
      {
        // A timed fade starts from the material's current alpha, continuing wherever the last fade
        // stopped; e.g. alpha 1, IN over 30 frames steps by -1/30.
        float alpha = m_obj.renderer.material.color.a;

        m_color.a = alpha;

        if ((cmd & IN) != 0)
        {
          m_endAlpha = 0;
          m_addAlpha = -alpha / frame;
        }
        else
        {
          m_endAlpha = 1;
          m_addAlpha = (1 - alpha) / frame;
        }

        m_count = frame;
        m_obj.active = true;
      }
      else
      {
        // Zero or negative frames apply the end state at once.
        if ((cmd & IN) != 0)
        {
          m_color.a = 0.0f;
          m_obj.active = false;
        }
        else
        {
          m_color.a = 1.0f;
          m_obj.active = true;
        }

        m_count = 0;
        m_obj.renderer.material.color = m_color;
      }

      CheckFade();
    }

    public void Update()
    {
      // Frozen while PAUSE_INTERVAL is set.
      if (m_count > 0 && (Global.Flag & ((int)(GLOBAL_FLAG.PAUSE_INTERVAL))) == 0)
      {
        m_count--;

        if (m_count > 0)
          m_color.a += m_addAlpha;
        else
        {
          // The last step writes the exact end alpha rather than adding the step; a finished
          // fade-in hides the plane.
          m_color.a = m_endAlpha;
          if (m_endAlpha <= 0)
            m_obj.active = false;

          CheckFade();
        }

        m_obj.renderer.material.color = m_color;
      }
    }
  }
}
