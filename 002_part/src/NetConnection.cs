/// <summary>
/// What the network menus show: the present codes handed out to the player (Make_NetworkPLST
/// pages through them) and the code the player entered (Make_NetworkCODE).
/// </summary>
public class NetConnection {

	public class PRESENT_CODE {
		public string m_title;
		public string m_msg;
		public string m_code;
	}

	public static PRESENT_CODE[] s_presentcodeList = new PRESENT_CODE[0];

	public static string s_inputCode = string.Empty;
}
