using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Carries the menu packets between the native core and the ports it opens.
/// Both packets are short arrays of the form [n, s1..sn]; n = 0 means empty.
///
/// 'in' (core -> C#), read once a frame by Update, is a sequence of blocks `cmd port len d1..dlen`:
///   cmd 1  open `port` as a menu item of type d1 (MenuPortItemTable.CreateMenuPortItem)
///   cmd 2  open `port` as a credits roll, d1 = roll 0-5 (EndrollPort)
///   cmd 3  open `port` as the slime-touch game, d1 = its type (SlimeTouchPort)
///   cmd 4  a parameter block for `port`: d1..dlen are the Param's shorts (NoticeReceive)
///   cmd 5  close `port` (Close; a menu item destroys its parts)
/// 'out' (C# -> core) is a sequence of blocks `port len d1..dlen`, one per Send.
///
/// A parameter block for a menu item (MenuPortItem.NoticeReceive) starts with its kind:
///   0 id sub lo hi    item parameter (id, sub) gets the int lo & 0xFFFF | hi << 16 (m_intChanger)
///   1 id sub c1..     item parameter (id, sub) gets the string c1.. (m_stringChanger)
///   2 code value      code `code` runs its delegate with `value`, or shows its part (value != 0) or hides it
///   3 d1..            data kept for Receive(), which a code handler takes in arrival order
///                     (so the core sends the data blocks before the code that reads them)
/// A string is one UTF-16 unit a short, up to the end or a 0; Param.GetFloat(i) reads the float whose
/// IEEE bits are shorts 2i (low half) and 2i+1 (high half) (1.0f = 0 16256).
/// Blocks for a credits or slime-touch port are that port's own commands (prm[0] = command).
/// A menu button, touched and released on it, sends `0 id key` on its item's port; a button with
/// m_externalToggle also puts its key into TouchPad.m_externalToggle.
/// </summary>
public static class MenuPortSystem
{
	private const int PACKET_SIZE = 4096;

	private static short[] l_out = new short[PACKET_SIZE];
	private static short[] l_in = new short[PACKET_SIZE];
	// open ports in the order they were opened
	private static List<MenuPort> l_ports = new List<MenuPort>();
	// the button being pressed and its item
	private static MenuParts l_hit;
	private static MenuPortItem l_hitItem;
	private static bool l_press;

	/// <summary>
	/// Hands the core both packets; every port is forgotten.
	/// </summary>
	public static void Init()
	{
		l_ports.Clear();
		l_hit = null;
		l_out[0] = l_in[0] = 0;
		NativeCall.MenuPortInit(PACKET_SIZE, l_out, PACKET_SIZE, l_in, 0);
	}

	public static void ResetNativePacket()
	{
		NativeCall.MenuPortResetNativePacket(l_out, l_in);
	}

	/// <summary>
	/// Appends one block for `port` to the 'out' packet.
	/// </summary>
	public static void Send(short port, short[] data)
	{
		int n = l_out[0];
		l_out[n + 1] = port;
		l_out[n + 2] = (short)data.Length;
		data.CopyTo(l_out, n + 3);
		l_out[0] = (short)(n + 2 + data.Length);
	}

	public static MenuPort Find(short port)
	{
		return l_ports.Find(p => p.m_port == port);
	}

	/// <summary>
	/// Runs the frame's 'in' packet, then the touches on menu buttons.
	/// </summary>
	public static void Update()
	{
		int n = l_in[0];
		l_in[0] = 0;
		for (int i = 1; i < n; ) {
			short cmd = l_in[i], port = l_in[i + 1];
			short[] d = new short[l_in[i + 2]];
			System.Array.Copy(l_in, i + 3, d, 0, d.Length);
			i += 3 + d.Length;
			switch (cmd) {
			case 1:
				l_ports.Add(MenuPortItemTable.CreateMenuPortItem(port, d[0]));
				break;
			case 2:
				l_ports.Add(new EndrollPort(port, d[0]));
				break;
			case 3:
				l_ports.Add(new SlimeTouchPort(port, d[0]));
				break;
			case 4:
				Find(port).NoticeReceive(new MenuPort.Param(d, 0));
				break;
			case 5:
				MenuPort p = Find(port);
				l_ports.Remove(p);
				if (l_hitItem == p) {
					l_hit = null;
				}
				p.Close();
				break;
			}
		}
		foreach (MenuPort p in l_ports) {
			if (p is MenuPortItem) {
				((MenuPortItem)p).m_Ilocal++;
			}
		}
		UpdateTouch();
	}

	/// <summary>
	/// A press picks the newest enabled button under the first touch; the release sends it if the
	/// touch is still on it.
	/// </summary>
	private static void UpdateTouch()
	{
		bool press = Input.touchCount > 0 && Input.touches[0].phase != TouchPhase.Ended && Input.touches[0].phase != TouchPhase.Canceled;
		if (press) {
			Ray ray = TouchPad.m_camera.ScreenPointToRay(Input.touches[0].position);
			if (!l_press) {
				l_hit = FindButton(ref ray);
			} else if (l_hit != null) {
				l_hit.SetPush(l_hit.m_isHit(ref ray));
			}
		} else if (l_hit != null) {
			if (l_hit.m_push) {
				l_hit.SetPush(false);
				l_hitItem.Send(new short[] { 0, l_hit.m_button.m_id, l_hit.m_gamepad });
				if (l_hit.m_externalToggle) {
					TouchPad.m_externalToggle |= l_hit.m_gamepad;
				}
			}
			l_hit = null;
		}
		l_press = press;
	}

	private static MenuParts FindButton(ref Ray ray)
	{
		for (int i = l_ports.Count - 1; i >= 0; i--) {
			MenuPortItem item = l_ports[i] as MenuPortItem;
			if (item == null) {
				continue;
			}
			for (int j = item.m_buttonList.Count - 1; j >= 0; j--) {
				MenuParts mp = item.m_buttonList[j];
				if (mp != null && mp.gameObject.activeInHierarchy && mp.m_isHit(ref ray)) {
					if (mp.m_se) {
						Sound.PlaySE(300);
					}
					mp.SetPush(true);
					l_hitItem = item;
					return mp;
				}
			}
		}
		return null;
	}
}
