/*
 * Base for camera-facing objects, sharing a static target transform that SystemInit takes from
 * MainLoop's camera; SystemInit must run before subclasses use it.
 */
using UnityEngine;

public abstract class BillboardObject {

    protected static Transform      s_billboardTarget;
    protected static Quaternion     s_shadowRot = Quaternion.identity;

    public abstract    void SetBillboard();
    public abstract    void SetPosition(Vector3 pos);
    public abstract    void SetVisible(bool bVisible);
    public abstract    void SetTexture(int no);
    public abstract    void SetColor(Color color);
    public abstract    void Release();

	public abstract	   void SetFieldMode();
	public abstract	   void SetFieldPosition(Vector3 pos);
    /// <summary>
    /// Starts true for every new instance.
    /// </summary>
    public bool m_billboard_request = true;

    public static void SystemInit()
    {
        s_billboardTarget = MainLoop.m_camera.transform;
    }
}
