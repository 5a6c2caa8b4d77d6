using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Objects made at run time (meshes, materials, textures) that go together with their owner.
/// </summary>
public class UnityOBJList
{
	private List<Object> m_list = new List<Object>();

	public void Add(Object obj)
	{
		m_list.Add(obj);
	}

	public void Adds(Object[] objs)
	{
		m_list.AddRange(objs);
	}

	public void Destroy()
	{
		foreach (Object obj in m_list) {
			Object.Destroy(obj);
		}
		m_list.Clear();
	}
}
