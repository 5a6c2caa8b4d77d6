/*
 * Holds one perspective camera's settings in static fields and applies them to the main camera in
 * Update. Setters only store values, and those that affect the projection also set a dirty flag so
 * the matrix is rebuilt once, on the next Update. SystemInit must run first, since it binds the
 * camera that Update, SetViewAndCenterY and InitParam.Apply use, and it also builds a separate
 * orthographic overlay camera. InitParam bundles a whole setup that Apply pushes through the
 * setters.
 */
using UnityEngine;



public static class SceneCamera
{
    /// <summary>
    /// The short constructor keeps a full-screen viewport, no Y offset and no clear bands; the long
    /// one takes the viewport's bottom and height as screen fractions.
    /// </summary>
    public struct InitParam
    {
        public float fov;

        public float angleX;

        public float angleY;

        public float angleZ;

        public float distance;

        public float near;

        public float far;

        public float scaleW;

        public bool targetCamera;

        public Rect view;

        public float yOffset;

        public bool bBGClear;

        //	preset : target+distance+angle
        public InitParam (float fov, float angleX, float angleY, float angleZ, float distance, float near, float far, float scaleW, bool targetCamera)
        {
            this.fov = fov;
            this.angleX = angleX;
            this.angleY = angleY;
            this.angleZ = angleZ;
            this.distance = distance;
            this.near = near;
            this.far = far;
            this.scaleW = scaleW;
            this.targetCamera = targetCamera;
            this.view = new Rect (0f, 0f, 1f, 1f);
            this.yOffset = 0.0f;
            this.bBGClear = false;
        }

        // all
        public InitParam (float fov, float angleX, float angleY, float angleZ, float distance, float near, float far, float scaleW, bool targetCamera, float viewY, float viewH, float yOffset, bool bBGClear)
        {
            this.fov = fov;
            this.angleX = angleX;
            this.angleY = angleY;
            this.angleZ = angleZ;
            this.distance = distance;
            this.near = near;
            this.far = far;
            this.scaleW = scaleW;
            this.targetCamera = targetCamera;
            this.view = new Rect (0f, viewY, 1f, viewH);
            this.yOffset = yOffset;
            this.bBGClear = bBGClear;
        }

        public Vector3 GetAngleVector ()
        {
            return new Vector3 (angleX, angleY, angleZ);
        }

        /// <summary>
        /// The viewport is set before the bands are built, so the bands follow the rect as rescaled
        /// by SetViewAndCenterY.
        /// </summary>
        public void Apply ()
        {
            SceneCamera.Setup ();
            SceneCamera.SetFOV2 (fov);
            SceneCamera.SetAngleDeg (GetAngleVector ());
            SceneCamera.SetDistance (distance);
            SceneCamera.SetNear (near);
            SceneCamera.SetFar (far);
            SceneCamera.SetScaleW (scaleW);
            SceneCamera.SetTargetCamera (targetCamera);
            SceneCamera.SetViewAndCenterY (view, yOffset);
            // The old clear plane goes with its mesh and material, and the field is cleared at once,
            // so a preset with bBGClear builds its bands anew for its own viewport.
            if (SceneCamera.s_clearPlane != null) {
                UnityEngine.Object.Destroy (SceneCamera.s_clearPlane.GetComponent<MeshFilter> ().sharedMesh);
                UnityEngine.Object.Destroy (SceneCamera.s_clearPlane.renderer.sharedMaterial);
                UnityEngine.Object.Destroy (SceneCamera.s_clearPlane);
                SceneCamera.s_clearPlane = null;
            }
            if (bBGClear) {
                if (SceneCamera.s_clearPlane == null) {
                    Mesh mesh = (SceneCamera.s_clearPlane = new GameObject ()).AddComponent<MeshFilter> ().mesh;
                    MeshRenderer meshRenderer = s_clearPlane.AddComponent<MeshRenderer> ();
                    Vector3 [] vertices = new Vector3 [8];
                    Color32 [] colors = new Color32 [8];
                    // A pixel spans 2 / Screen.height in clip space, so this value makes each band
                    // overlap the viewport edge by half a pixel.
                    float halfPixel = 1.0f / Screen.height;
                    // Screen fractions map to clip space as f * 2 - 1. For example, rect y 0.1 and
                    // height 0.8 put the top band's lower edge at 0.8 and the bottom band's upper
                    // edge at -0.8, before the half-pixel overlap.
                    float bottomOfTop = (l_camera.rect.y + l_camera.rect.height) * 2f - 1f - halfPixel;
                    float topOfBottom = l_camera.rect.y * 2f - 1f + halfPixel;
                    Material clear = new Material (Shader.Find ("BackColor"));
                    // Vertices 0-3 make the top band and 4-7 the bottom band, and both reach
                    // slightly past the clip edge of 1.
                    vertices [0].Set (-1.05f, 1.05f, 0);
                    vertices [1].Set (1.05f, 1.05f, 0);
                    vertices [2].Set (1.05f, bottomOfTop, 0);
                    vertices [3].Set (-1.05f, bottomOfTop, 0);
                    vertices [4].Set (-1.05f, topOfBottom, 0);
                    vertices [5].Set (1.05f, topOfBottom, 0);
                    vertices [6].Set (1.05f, -1.05f, 0);
                    vertices [7].Set (-1.05f, -1.05f, 0);
                    for (int i = 1; i < colors.Length; ++i) {
                        colors [i] = Color.black;
                    }
                    mesh.vertices = vertices;
                    mesh.colors32 = colors;
                    mesh.triangles = new int [] {
                    0, 1, 2,
                    2, 3, 0,
                    4, 5, 6,
                    6, 7, 4 };
                    meshRenderer.material = clear;
                    s_clearPlane.layer = 8;
                }
            }
        }
    }
    //
    const float DS_ASPECT = 320f / 240f;
    public const float DEFAULT_DISTANCE = 16f;
    /// <summary>
    /// A camera with this aspect leaves a partial viewport unscaled in SetViewAndCenterY.
    /// </summary>
    public const float ASPECT_DEF = 0.5625f;
    public static float s_fov = 15f;
    public static float s_nearClip = 0.25f;
    public static float s_farClip = 200f;
    public static float s_scaleW = 16f / 256f;
    public static Vector3 s_angle;
    public static Vector3 s_target;
    public static bool s_targetCamera = true;
    public static Vector3 s_position;
    public static Vector3 s_direction;
    public static Vector3 s_camUp;
    public static float s_distance;
    public static Shader s_clearShader;
    public static float s_yOffset = 0.0f;
    public static GameObject s_clearPlane = null;
    public static Quaternion s_yReverse;

    static Camera l_camera;
    public static Camera s_DSSAOrthoCamera;

    public static void SystemInit ()
    {
        l_camera = MainLoop.m_camera;
        s_yReverse = Quaternion.Euler (new Vector3 (0, 180f, 0));
        l_bCalcProjection = true;
        s_clearShader = Shader.Find ("Custom/BGClear");

        Debug.Log ("Screen Info pixel[ " 
                   + Screen.width + " x "
                   + Screen.height + " ]  aspect = "
                   + (float)Screen.height / Screen.width);
        {
            GameObject obj = new GameObject ();
            obj.transform.position = new Vector3 (0f, 0f, 100f);
            s_DSSAOrthoCamera = obj.AddComponent<Camera> ();
            s_DSSAOrthoCamera.orthographic = true;
            // orthographicSize is half the visible height, so dividing by aspect fixes the visible
            // width at 257.0625 units; at aspect 0.75 the half height is 171.375.
            s_DSSAOrthoCamera.orthographicSize = 257.0625f / 2f / s_DSSAOrthoCamera.aspect;
            s_DSSAOrthoCamera.nearClipPlane = -1024f;
            s_DSSAOrthoCamera.farClipPlane = 1024f;
	    // With depth 0.5 and depth-only clearing, this camera draws layer 11 over the image of
	    // cameras with lower depth.
	    s_DSSAOrthoCamera.depth = 0.5f;
            s_DSSAOrthoCamera.clearFlags = CameraClearFlags.Depth;
            s_DSSAOrthoCamera.cullingMask = 1 << 11;
        }
    }

    public static void SetProjectionFitScreenByWidth ()
    {
        l_bCalcProjection = true;
    }
    public static void Setup ()
    {
        SetTarget (Vector3.zero);
        s_camUp = Vector3.up;
        l_bCalcProjection = true;
    }

    public static void SetTargetCamera (bool bTarget)
    {
        s_targetCamera = bTarget;
    }

    /// <summary>
    /// SystemInit, Setup and the projection setters set this flag; Update consumes it and clears
    /// it.
    /// </summary>
    static bool l_bCalcProjection = false;
    public static Vector3 s_camera_pos = Vector3.zero;
    public static float s_lookDownAdjust = 0.2f;
    public static float s_distanceAdjust = 4f;	// geometryの深度を戻す
    public static Quaternion s_billboardRot = Quaternion.identity;
    public static void Update ()
    {
        if (l_bCalcProjection) {
            // The default s_fov of 15 becomes 20 degrees.
            float fov_ = s_fov * DS_ASPECT;

            float aspect = 1f / l_camera.aspect;	// xps上で横長なので

            Matrix4x4 m = Matrix4x4.identity;


            l_camera.fieldOfView = fov_;
            l_camera.nearClipPlane = s_nearClip;
            l_camera.farClipPlane = s_farClip;
            // Perspective puts f = 1/tan(fov_/2) in [1,1] and f / aspect in [0,0]. With aspect
            // taken as height over width, the swap below puts f on X and f * width / height on Y,
            // so fov_ acts as the horizontal field of view.
            Matrix4x4 projectionMatrix = Matrix4x4.Perspective (fov_, aspect, s_nearClip, s_farClip);
            float temp = projectionMatrix [0, 0];
            projectionMatrix [0, 0] = projectionMatrix [1, 1];
            projectionMatrix [1, 1] = temp;
            // Left-multiplying by this matrix adds s_yOffset times clip w to clip y. After the
            // divide, the image moves up by s_yOffset in normalized device units, where 1 is half
            // the viewport height.
            m [1, 3] = s_yOffset;
            l_camera.projectionMatrix = m * projectionMatrix;
            l_bCalcProjection = false;
        }


        if (s_targetCamera) {
            l_camera.transform.position = s_position;
            l_camera.transform.LookAt (s_target, s_camUp);
            Vector3 angles = l_camera.transform.eulerAngles;
            // Subtracting from the X Euler angle tilts the view s_lookDownAdjust degrees upward
            // from the exact look-at direction.
            angles.x -= s_lookDownAdjust;
            l_camera.transform.eulerAngles = angles;

            // The camera then moves s_distanceAdjust units along its own forward axis, toward what
            // it looks at.
            l_camera.transform.position += l_camera.transform.rotation * Vector3.forward * s_distanceAdjust;


        } else {
            // Without a target, s_angle maps to Euler angles (-X, -(Y + 180), Z); for example,
            // (10, 30, 0) gives (-10, -210, 0).
            Vector3 rot = s_angle;
            rot.x = -rot.x;
            rot.y += 180;
            rot.y = -rot.y;
            l_camera.transform.position = s_position;
            l_camera.transform.eulerAngles = rot;
        }
        s_camera_pos = l_camera.transform.position;
        // The 180-degree turn about Y gives a rotation whose forward axis points back toward the
        // camera.
        s_billboardRot = l_camera.transform.rotation * s_yReverse;
        Chara.CalcLieBillboard (l_camera.transform.rotation);
    }

    public static void SetPosition (Vector3 pos)
    {
        s_position = pos;

    }

    public static void SetTarget (Vector3 target)
    {
        s_target = target;
    }


    public static void SetAngleDeg (Vector3 angleDeg)
    {
        s_angle = angleDeg;
    }

    public static void SetAngleYDeg (float y)
    {
        s_angle.y = y;
    }

    public static void SetDistance (float distance)
    {
        s_distance = distance;
    }

    public static void AddDistance (float distance)
    {
        s_distance += distance;
    }

    public static void SubDistance (float distance)
    {
        s_distance -= distance;
    }

    public static void SetFOV (float sin, float cos)
    {
        // This yields 2 * tan converted to degrees through 180/pi, which is close to twice the
        // angle when the angle is small: sin 0.1305 and cos 0.9914 give about 15.1. This path is
        // not clamped.
        s_fov = (float)(360.0f * sin / (cos * System.Math.PI));
        l_bCalcProjection = true;
    }
    public static void SetFOV2 (float fov)
    {
        // After the 4/3 scale in Update, this caps the field of view at 104 degrees.
        s_fov = Utility.Clamp (fov, 0f, 78f);	// Unity仕様制限
        l_bCalcProjection = true;
    }

    public static void SetScaleW (float w)
    {
        s_scaleW = w;
        l_bCalcProjection = true;
    }

    public static void SetNear (float near)
    {
        s_nearClip = near;
        l_bCalcProjection = true;
    }

    public static void SetFar (float far)
    {
        s_farClip = far;
        l_bCalcProjection = true;
    }

    //	viewport
    public static void SetViewAndCenterY (Rect view, float yOffset)
    {
        // aspectを考慮してＹ成分を拡大して補う。
        if (view.height != 1) {
	    // A partial-height view is scaled by k = aspect / 0.5625, and its top edge's distance from
	    // the screen top is scaled the same way. At aspect 0.5, y 0.5 and height 0.5 become about
	    // 0.556 and 0.444, so the view still ends at 1.
	    view.y = 1 - (1 - view.y) * l_camera.aspect / ASPECT_DEF;
            view.height = view.height * l_camera.aspect / ASPECT_DEF;
        }

        l_camera.rect = view;
        s_yOffset = yOffset;
        l_bCalcProjection = true;

    }

    public static void SetYOffset (float yOffset)
    {
        s_yOffset = yOffset;
        l_bCalcProjection = true;

    }

    public static void SetLookDownAdjust (float angle)
    {
        s_lookDownAdjust = angle;
        l_bCalcProjection = true;
    }
}
