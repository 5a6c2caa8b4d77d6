using UnityEngine;

/// <summary>
/// Menu type 0: builds nothing and logs each block that comes for its port.
/// </summary>
public class MenuPortItemDebug : MenuPortItem
{
	public MenuPortItemDebug(short port) : base(port, 0)
	{
	}

	public override void NoticeReceive(Param prm)
	{
		Debug.Log("MenuPortItemDebug " + m_port + ": " + string.Join(" ", prm.m_data));
	}
}
