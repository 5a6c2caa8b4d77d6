using System.Collections.Generic;

/// <summary>
/// One port the native core opened: a menu item, a credits roll or the slime-touch game.
/// The packets and the parameter block layout are in MenuPortSystem's header.
/// </summary>
public class MenuPort
{
	public const short CODE_0 = 0;
	public const short CODE_1 = 1;
	public const short CODE_2 = 2;
	public const short CODE_3 = 3;
	public const short CODE_4 = 4;
	public const short CODE_5 = 5;
	public const short CODE_198 = 198;
	public const short CODE_199 = 199;

	public short m_port;
	// data blocks not yet taken by Receive
	private Queue<Param> m_receive = new Queue<Param>();

	public MenuPort(short port)
	{
		m_port = port;
	}

	public virtual void Close()
	{
	}

	/// <summary>
	/// A block that came for this port; kept here for Receive.
	/// </summary>
	public virtual void NoticeReceive(Param prm)
	{
		m_receive.Enqueue(prm);
	}

	public void Send(short[] data)
	{
		MenuPortSystem.Send(m_port, data);
	}

	/// <summary>
	/// The oldest block not yet taken, or null.
	/// </summary>
	public Param Receive()
	{
		return (m_receive.Count > 0) ? m_receive.Dequeue() : null;
	}

	/// <summary>
	/// The shorts of one parameter block.
	/// </summary>
	public class Param
	{
		public short[] m_data;

		/// <summary>
		/// The shorts of data from start on.
		/// </summary>
		public Param(short[] data, int start)
		{
			m_data = new short[data.Length - start];
			System.Array.Copy(data, start, m_data, 0, m_data.Length);
		}

		public short this[int i]
		{
			get { return m_data[i]; }
		}

		/// <summary>
		/// The float whose bits are shorts 2i (low half) and 2i+1 (high half).
		/// </summary>
		public float GetFloat(int i)
		{
			return System.BitConverter.ToSingle(System.BitConverter.GetBytes(m_data[2 * i] & 0xFFFF | m_data[2 * i + 1] << 16), 0);
		}

		/// <summary>
		/// The string of shorts from start on, one UTF-16 unit each, up to the end or a 0.
		/// </summary>
		public string ConvertString(int start = 0)
		{
			var sb = new System.Text.StringBuilder();
			for (int i = start; i < m_data.Length && m_data[i] != 0; i++) {
				sb.Append((char)m_data[i]);
			}
			return sb.ToString();
		}
	}
}
