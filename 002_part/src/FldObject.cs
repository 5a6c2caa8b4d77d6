using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A map: its objects, materials, animations and settings, loaded from a chunk file.
/// </summary>
public class FldObject
{
	public class MapEtc
	{
		public Color bg_color;
	}

	public class MapObj
	{
		public Transform model;
	}

	public List<MapObj> m_map_objs = new List<MapObj>();
	MapEtc m_etc = new MapEtc();

	public void Load(string path) { }
	public void Term() { }
	public void Update() { }
	public void SetDispScale(float x, float y, float z) { }
	public MapEtc GetMapEtc() { return m_etc; }
	public void FixProblems(int code) { }
	public void SetCommonAnimation(int id, int num) { }
	public int IsCommonAnimationEnd(int id) { return 1; }
	public void SetEventAnimation(int no) { }
	public int GetEventAnimationNum() { return 0; }
	public void SetCameraNo(int no, int frame) { }
	public void SetMapObjAlpha(int obj, int alpha, int frame) { }
	public void SetMapObjPos(int obj, Vector3 pos) { }
	public void SetMapObjRot(int obj, Vector3 rot) { }
	public void SetMapObjOnOff(int obj, int on) { }
	public void calculateExecSepia() { }
	public void SetMaterialColor(Color color) { }
	public void SetRootVisible(bool visible) { }
}
