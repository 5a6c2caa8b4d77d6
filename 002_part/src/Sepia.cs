/*
 * Applies a sepia shader to the main camera's image through a component that Setup attaches and
 * Release removes. A static flag makes both calls do nothing when repeated, and the single
 * component, the material and the camera's previous clear flags live in static fields between the
 * two calls. While attached, the main camera clears to a solid color and OnRenderImage copies each
 * frame through the material.
 */
using UnityEngine;

[AddComponentMenu("Image Effects/Camera/Sepia")]
public class Sepia : MonoBehaviour {

    private static CameraClearFlags m_CFlags = CameraClearFlags.Nothing;

    private static Material m_SepiaMaterial;
    private void OnRenderImage(RenderTexture src, RenderTexture dst)
    {
        if(m_IsSepia)
        {
            m_SepiaMaterial.mainTexture = src;
            // The texture is set only for the blit and cleared afterward, so the material keeps no
            // reference to this frame's source.
            Graphics.Blit(src, dst, m_SepiaMaterial);
            m_SepiaMaterial.mainTexture = null;
        }
    }

    private static bool m_IsSepia;
    public static void Setup()
    {
        if (!m_IsSepia)
        {
            m_Self = Camera.mainCamera.gameObject.AddComponent<Sepia>();
            m_SepiaMaterial = new Material(Shader.Find("Custom/Sepia"));
            m_IsSepia = true;
            // The clear flags are saved before being changed, so Release can put them back.
            m_CFlags = Camera.main.clearFlags;
            Camera.main.clearFlags = CameraClearFlags.Color;
        }
    }
    public static void Release()
    {
        if (m_IsSepia)
        {
            Resources.UnloadAsset(m_SepiaMaterial.shader);
            DestroyImmediate(m_SepiaMaterial);
            DestroyImmediate(m_Self);
            Camera.main.clearFlags = m_CFlags;
            m_SepiaMaterial = null;
            m_Self = null;
            m_IsSepia = false;
        }
    }

    /// <summary>
    /// Builds a quad spanning -1..1 in X and Y, with UVs covering the full 0..1 texture and no
    /// shadows.
    /// </summary>
    static GameObject MakeNormalizedPlane()
    {

        GameObject plane = new GameObject();
        Mesh mesh = plane.AddComponent<MeshFilter>().mesh;
        MeshRenderer meshRenderer = plane.AddComponent<MeshRenderer>();
        mesh.vertices = new Vector3[] {
            new Vector3 (1, 1),
            new Vector3 (-1, 1),
            new Vector3 (-1, -1),
            new Vector3 (1, -1),
        };
        mesh.triangles = new int[] {
            0, 2, 1,
            0, 3, 2
        };
        mesh.uv = new Vector2[] {
            new Vector2 (1, 1),
            new Vector2 (0, 1),
            new Vector2 (0, 0),
            new Vector2 (1, 0),
        };

        meshRenderer.castShadows = false;
        meshRenderer.receiveShadows = false;
        return plane;
    }

    static void DestroyObject(GameObject go)
    {
        // Children are destroyed from the last index down, each subtree before its parent, and
        // each MeshFilter is removed before its object.
        for (int i = go.transform.childCount - 1; i >= 0; i--)
        {
            DestroyChildObject(go.transform.GetChild(i).gameObject);
        }
        MeshFilter filter;
        if (null != (filter = go.GetComponent<MeshFilter>()))
        {
            DestroyImmediate(filter);
        }
        go.transform.parent = null;
        DestroyImmediate(go);
    }

    private static Sepia m_Self;

    static void DestroyChildObject(GameObject go)
    {
        for (int i = go.transform.childCount - 1; i >= 0; i--)
        {
            DestroyChildObject(go.transform.GetChild(i).gameObject);
        }
        MeshFilter filter;
        if (null != (filter = go.GetComponent<MeshFilter>()))
        {
            DestroyImmediate(filter);
        }
        DestroyImmediate(go);
    }
}
