/*
 * Menu port that shows an ending-credits roll. The constructor saves the main and ortho cameras'
 * settings and disables the main camera. It then creates an Endroll (EndrollEx under fixed update)
 * for the given roll and leaves it hidden and frozen. A receive with code 0 places the roll at
 * POSITIVE_H and starts the scroll. Close restores the saved camera settings and destroys the
 * roll.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EndrollPort : MenuPort
{
  /// <summary>
  /// Saved settings keyed by camera; Hashtable.Add throws if a camera is pushed twice without a
  /// pop.
  /// </summary>
  private static Hashtable s_cameraConf = new Hashtable(2);

  private const int NATIVE_RECEIVE_MOVE = 0;

  public Endroll m_drawInstance;


  public EndrollPort(short port, int type) : base(port)
  {

    SetupCamera();

    if (Boot.s_useFixedUpdate)
      m_drawInstance = new GameObject().AddComponent<EndrollEx>();
    else
      m_drawInstance = new GameObject().AddComponent<Endroll>();

    m_drawInstance.Setup(this, type);
    m_drawInstance.SetExclude(true);
  }

  public override void Close()
  {
    RestoreCamera();

    Object.Destroy(m_drawInstance.gameObject);

    m_drawInstance = null;
  }

  public override void NoticeReceive(Param prm)
  {
    switch (prm[0])
    {
      case NATIVE_RECEIVE_MOVE:
        m_drawInstance.transform.position = new Vector3(0, Endroll.POSITIVE_H);
        m_drawInstance.SetExclude(false);
        break;
    }
  }

  private void SetupCamera()
  {
    PushCamera(MainLoop.m_camera);
    MainLoop.m_camera.enabled = false;

    PushCamera(SceneCamera.s_DSSAOrthoCamera);
    Camera camera = SceneCamera.s_DSSAOrthoCamera;
    camera.backgroundColor = Color.black;
    camera.clearFlags = CameraClearFlags.SolidColor;
  }
  private void RestoreCamera()
  {
    PopCamera(MainLoop.m_camera);
    PopCamera(SceneCamera.s_DSSAOrthoCamera);
  }

  private void PushCamera(Camera camera)
  {
    CameraConf conf;
    conf.depth = camera.depth;
    conf.enabled = camera.enabled;
    conf.cullingMask = camera.cullingMask;
    conf.backgroundColor = camera.backgroundColor;
    conf.clearFlags = camera.clearFlags;

    s_cameraConf.Add(camera, conf);
  }

  private void PopCamera(Camera camera)
  {
    // Cameras never pushed are left unchanged.
    if (s_cameraConf.Contains(camera))
    {
      CameraConf conf = (CameraConf)s_cameraConf[camera];

      camera.depth = conf.depth;
      camera.enabled = conf.enabled;
      camera.cullingMask = conf.cullingMask;
      camera.backgroundColor = conf.backgroundColor;
      camera.clearFlags = conf.clearFlags;

      s_cameraConf.Remove(camera);

    }
  }

  private struct CameraConf
  {
    public float depth;
    public bool enabled;
    public int cullingMask;
    public Color backgroundColor;
    public CameraClearFlags clearFlags;
  };
}
