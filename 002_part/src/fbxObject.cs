/*
 * Wraps one model instantiated from Resources. The constructor loads the prefab, gathers every
 * renderer material in its hierarchy and hides it. Callers then place, show, colour and animate
 * it, and Release destroys the gathered materials and the object.
 */
using UnityEngine;
using System.Collections.Generic;

public class FbxObject
{
  public Transform m_obj;
  public Material[] m_materials;
  WrapMode m_mode;
  float m_defScale = 1;
  public float m_blend_time = 0.3f;

  public FbxObject(int no)
  {
    List<Material> mlist = new List<Material>();
    // Example: no 12 loads fbx/c0012.
    m_obj = (GameObject.Instantiate(Resources.Load("fbx/c" + no.ToString("D4"))) as GameObject).transform;
    MaterialScan(mlist, m_obj);
    m_materials = mlist.ToArray();

    m_obj.gameObject.SetActiveRecursively(false);

    if (m_obj.animation != null && m_obj.animation.clip != null)
    {
      m_mode = m_obj.animation.clip.wrapMode;
    }
  }

  public void MaterialScan(List<Material> list, Transform node)
  {
    if (node.renderer != null && node.renderer.materials != null)
    {
      foreach (Material m in node.renderer.materials) list.Add(m);
    }
    foreach (Transform t in node)
    {
      MaterialScan(list, t);
    }
  }

  public void SetScale(Vector3 scale)
  {
    m_obj.localScale = scale * m_defScale;
  }
  public void SetPosition(Vector3 pos)
  {
    m_obj.position = pos;
  }
  public void SetRotation(Vector3 euler)
  {
    m_obj.rotation = Quaternion.Euler(euler);
  }

  public void SetVisible(bool bVisible)
  {
    m_obj.gameObject.SetActiveRecursively(bVisible);
  }

  public void SetColor(Color color)
  {
    foreach (Material m in m_materials)
    {
      m.color = color;
    }
  }
  public void PlayAnimation(int seqNo)
  {
    // seqNo 0 plays Take 001.
    string takeNo = "Take " + (1 + seqNo).ToString("D3");
    if (m_obj.animation.isPlaying)
    {
      // While a looping clip plays, the new take cross-fades over m_blend_time; after a
      // non-looping one it is queued to start when that ends.
      if (m_mode == WrapMode.Loop)
        m_obj.animation.CrossFade(takeNo, m_blend_time);
      else
        m_obj.animation.PlayQueued(takeNo);
    }
    else
      m_obj.animation.Play(takeNo);

    // Remembered so the next call can choose between these.
    m_mode = m_obj.animation[takeNo].wrapMode;
  }

  public bool IsEndAnimation()
  {
    return !m_obj.animation.isPlaying;
  }

  public void Release()
  {
    foreach (Material m in m_materials)
    {
      UnityEngine.Object.Destroy(m);
    }
    UnityEngine.Object.Destroy(m_obj.gameObject);
    m_obj = null;
  }
}
