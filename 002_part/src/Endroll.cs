/*
 * Builds and scrolls an ending-credits strip for one of six rolls. Setup reads a binary layout of
 * rectangles, turns each into a textured, coloured quad of one mesh (roll 5 adds a second sheet as
 * a second submesh), and records trigger distances for flagged rectangles. Each update that is not
 * excluded moves the object up by a fixed step and counts down the finish distance and every
 * trigger distance. When one of these reaches zero, a message goes out through the owning
 * MenuPort. SetExclude hides and freezes the strip, and OnDestroy releases what Setup created.
 */
using System.IO;
using UnityEngine;

public class Endroll : MonoBehaviour
{
  /// <summary>
  /// Upward move per update in world units; every countdown shrinks by the same amount so it stays
  /// in step with the scroll.
  /// </summary>
  private const float SCROLL_DELTA = 1.82f;
  public Material m_material;
  public Texture2D m_texture;

  public Material m_material_2;
  public Texture2D m_texture_2;

  public ushort m_width, m_height;
  public float m_scale;
  public int m_index;
  /// <summary>
  /// Remaining scroll before the end message {1} is sent.
  /// </summary>
  public float m_counter;

  public int m_nPetal;
  /// <summary>
  /// Remaining scroll per flagged rectangle; only the first m_nPetal entries are filled.
  /// </summary>
  public float[] m_petal;

  /// <summary>
  /// Bit flags: any of the low four bits stops updating (bit 1 from SetExclude, bit 2 after roll
  /// 5's last trigger); 0x10 records that the end message was sent.
  /// </summary>
  public int m_exclude;
  public MenuPort m_port;

  private UnityOBJList m_uol = new UnityOBJList();

  /// <summary>
  /// Value sent with trigger i is read at anim_start[m_index] + i; triggers past the end get a
  /// random value.
  /// </summary>
  private readonly int[] anim = new int[] { 2, 2, 2, 2, 1, 2, 2, 2, 2, 2, 2, 1, 0, 1, 0, 0, 1, 0, 1, 0, 0, 1, 0, 2, 0, 2, 1, 0, 1, 0, 1, 0, 0, 1, 1, 2, 0, 1, 0, 0, 1, 0, 2, 1, 2, 0, 1, 2, 0, 1, 0, 0, 1, 0, 1, 0, 2, 1, 2, 2, 0, 0 };
  /// <summary>
  /// One start offset per roll, so m_index must be 0 to 5; e.g. roll 1, trigger 2 reads anim[6].
  /// </summary>
  private readonly int[] anim_start = new int[] { 0, 4, 9, 13, 18, 24 };

  /// <summary>
  /// Y position EndrollPort gives the roll when it starts; Setup subtracts it from each trigger
  /// distance and twice from the finish distance.
  /// </summary>
  public static float POSITIVE_H = 227.555f;

  public void Setup(MenuPort port, int index)
  {
    m_port = port;
    m_index = index;

    string name = "endroll/Retro5_endroll_en_";

    // Index 0 loads suffix 01, index 5 loads 06.
    TextAsset ta = (TextAsset)Resources.Load(name + (index + 1).ToString("D2") + ".bin");

    BinaryReader br = new BinaryReader(new MemoryStream(ta.bytes));
    ushort nCount = br.ReadUInt16();
    m_width = br.ReadUInt16();
    m_height = br.ReadUInt16();
    // A 512-pixel layout gives 0.5, so the strip always spans 256 units; the same value becomes
    // the object's scale.
    m_scale = 256.0f / m_width;
    // With scale 1 and height 1000 this is about 544.9, reached after 300 steps of 1.82.
    m_counter = m_scale * m_height - 2 * POSITIVE_H;

    MeshFilter mfilter = gameObject.AddComponent<MeshFilter>();
    Mesh mesh = mfilter.mesh;
    MeshRenderer mrend = gameObject.AddComponent<MeshRenderer>();
    m_material = new Material(MenuParts.l_fontShader);

    m_texture = (Texture2D)Resources.Load(name + (index + 1).ToString("D2"));


    BinaryReader br2 = null;
    TextAsset ta2 = null;
    ushort nHeight2 = 0, nCount2 = 0;

    // Only roll 5 has a second sheet, with its own texture and material, drawn as submesh 1.
    if (index == 5)
    {
      ta2 = (TextAsset)Resources.Load("endroll/Retro5_endroll_en_06_2.bin");
      m_texture_2 = (Texture2D)Resources.Load("endroll/Retro5_endroll_en_06_2");

      m_material_2 = new Material(MenuParts.l_fontShader);
      m_material_2.mainTexture = m_texture_2;
      m_material_2.color = Color.white;


      br2 = new BinaryReader(new MemoryStream(ta2.bytes));
      // Count is stored in 32 bits, of which the low 16 are kept; the height lengthens the finish
      // distance.
      nCount2 += (ushort)(br2.ReadUInt32() & 0xffff);
      nHeight2 += br2.ReadUInt16();
      m_counter += m_scale * nHeight2;

      m_uol.Adds(new Object[] { m_material_2 });

    }

    int totalCount = nCount + nCount2;

    m_petal = new float[totalCount];
    Vector3[] vertices = new Vector3[totalCount << 2];
    Vector2[] uv = new Vector2[totalCount << 2];
    Color32[] color = new Color32[totalCount << 2];
    int nPixelWidth = m_texture.width;
    int nPixelHeight = m_texture.height;
    int nHalfWidth = m_width >> 1;
    int nFontHalfWidth = nPixelWidth >> 1;
    float uvs = 1.0f / nPixelWidth;
    float uvt = 1.0f / nPixelHeight;
    for (ushort i = 0; i < nCount; i++)
    {
      ushort flag = br.ReadUInt16();
      ushort width = br.ReadUInt16();
      ushort height = br.ReadUInt16();
      ushort basx = br.ReadUInt16();
      ushort base_y = br.ReadUInt16();
      ushort srcx = br.ReadUInt16();
      ushort srcy = br.ReadUInt16();

      int id = i << 2;

      // Corners go top-left, top-right, bottom-right, bottom-left; X is centred on the layout and
      // Y grows downward as negative values.
      vertices[id] = new Vector3(basx - nHalfWidth, -base_y);
      vertices[id + 1] = new Vector3(basx + width - nHalfWidth, -base_y);
      vertices[id + 2] = new Vector3(basx + width - nHalfWidth, -(base_y + height));
      vertices[id + 3] = new Vector3(basx - nHalfWidth, -(base_y + height));
      // Source Y counts from the top but V from the bottom, hence the subtraction from pixel
      // height.
      uv[id] = new Vector2(srcx * uvs, (nPixelHeight - srcy) * uvt);
      uv[id + 1] = new Vector2((srcx + width) * uvs, (nPixelHeight - srcy) * uvt);
      uv[id + 2] = new Vector2((srcx + width) * uvs, (nPixelHeight - (srcy + height)) * uvt);
      uv[id + 3] = new Vector2(srcx * uvs, (nPixelHeight - (srcy + height)) * uvt);
      // Flag bit 1 records a trigger at the scaled top edge less POSITIVE_H, in file order.
      if ((flag & 1) != 0)
        m_petal[m_nPetal++] = m_scale * base_y - Endroll.POSITIVE_H;

      // Flag bit 2 tints all four corners; others are white.
      color[id] = ((flag & 2) != 0) ? new Color32(94, 255, 255, 255) : (Color32)Color.white;
      color[id + 1] = color[id];
      color[id + 2] = color[id];
      color[id + 3] = color[id];
    }

    Resources.UnloadAsset(ta);
    ta = null;

    br.Close();
    br = null;

    if (index == 5)
    {
      for (ushort i = nCount; i < totalCount; i++)
      {
        ushort flag = br2.ReadUInt16();
        ushort width = br2.ReadUInt16();
        ushort height = br2.ReadUInt16();
        ushort basx = br2.ReadUInt16();
        // Offsetting by the first layout height stacks the second sheet under the first.
        ushort base_y = (ushort)(br2.ReadUInt16() + m_height);
        ushort srcx = br2.ReadUInt16();
        ushort srcy = br2.ReadUInt16();

        int id = i << 2;

        vertices[id] = new Vector3(basx - nHalfWidth, -base_y);
        vertices[id + 1] = new Vector3(basx + width - nHalfWidth, -base_y);
        vertices[id + 2] = new Vector3(basx + width - nHalfWidth, -(base_y + height));
        vertices[id + 3] = new Vector3(basx - nHalfWidth, -(base_y + height));
        uv[id] = new Vector2(srcx * uvs, (nPixelHeight - srcy) * uvt);
        uv[id + 1] = new Vector2((srcx + width) * uvs, (nPixelHeight - srcy) * uvt);
        uv[id + 2] = new Vector2((srcx + width) * uvs, (nPixelHeight - (srcy + height)) * uvt);
        uv[id + 3] = new Vector2(srcx * uvs, (nPixelHeight - (srcy + height)) * uvt);
        if ((flag & 1) != 0)
          m_petal[m_nPetal++] = m_scale * base_y - Endroll.POSITIVE_H;

        color[id] = ((flag & 2) != 0) ? new Color32(94, 255, 255, 255) : (Color32)Color.white;
        color[id + 1] = color[id];
        color[id + 2] = color[id];
        color[id + 3] = color[id];
      }

      Resources.UnloadAsset(ta2);
      ta2 = null;

      br2.Close();
      br2 = null;
    }

    // Two triangles per quad; quad 3 uses 12, 13, 14 and 12, 14, 15.
    int[] pattern = new int[] { 0, 1, 2, 0, 2, 3 };
    int[] triangles = new int[nCount * 6];
    for (ushort i = 0; i < nCount; i++)
      for (ushort j = 0; j < 6; j++)
        triangles[i * 6 + j] = pattern[j] + (i << 2);

    // Offset by nCount because second-sheet vertices follow the first; empty for other rolls.
    int[] triangles2 = new int[nCount2 * 6];
    for (ushort i = 0; i < nCount2; i++)
      for (ushort j = 0; j < 6; j++)
        triangles2[i * 6 + j] = pattern[j] + ((nCount + i) << 2);

    mesh.vertices = vertices;
    mesh.uv = uv;
    mesh.colors32 = color;
    mesh.subMeshCount = 2;
    mesh.SetTriangles(triangles, 0);
    mesh.SetTriangles(triangles2, 1);
    m_material.mainTexture = m_texture;
    m_material.color = Color.white;
    // Material order matches submesh order.
    mrend.materials = new Material[2] { m_material, m_material_2 };

    gameObject.layer = 11;

    transform.localScale = Vector3.one * m_scale;

    m_uol.Adds(new Object[] { mfilter, mesh, mrend, m_material });

  }

  void OnDestroy()
  {
    m_uol.Destroy();

    Resources.UnloadAsset(m_texture);
    m_texture = null;
    if (m_texture_2)
    {
      Resources.UnloadAsset(m_texture_2);
      m_texture_2 = null;
    }
  }

  private void Update()
  {
    internalUpdate();
  }

  protected void internalUpdate()
  {
    // Excluded or paused: nothing moves and no countdown advances.
    if ((m_exclude & 0xf) != 0 || (Global.Flag & (int)GLOBAL_FLAG.PAUSE) != 0)
      return;

    transform.Translate(0, SCROLL_DELTA, 0);

    m_counter -= SCROLL_DELTA;

    // 0x10 makes the end message go out once.
    if ((m_exclude & 0x10) == 0 && m_counter <= 0.0f)
    {
      m_port.Send(new short[] { 1 });
      m_exclude |= 0x10;
    }

    for (int i = 0; i < m_nPetal; i++)
    {
      m_petal[i] -= SCROLL_DELTA;

      // A fired trigger sends {0, value} and is parked at float.MaxValue so it never fires again.
      if (m_petal[i] <= 0.0f)
      {
        if (anim_start[m_index] + i < anim.Length)
        {
          m_port.Send(new short[] { 0, (short)anim[anim_start[m_index] + i] });
        }
        else
        {
          short nAnim = (short)Random.Range(0, 3);
          m_port.Send(new short[] { 0, nAnim });
        }

        m_petal[i] = float.MaxValue;

        // Roll 5's last trigger also ends the roll and sets bit 2, stopping all later updates.
        if (m_index == 5 && i == m_nPetal - 1)
        {
          m_port.Send(new short[] { 1 });
          m_exclude |= 2;
        }
      }

    }
  }

  /// <summary>
  /// Hides the renderer and toggles only bit 1, leaving other flags intact.
  /// </summary>
  public void SetExclude(bool exclude)
  {
    renderer.enabled = !exclude;
    if (exclude)
      m_exclude |= 1;
    else
      m_exclude &= ~1;
  }
}
