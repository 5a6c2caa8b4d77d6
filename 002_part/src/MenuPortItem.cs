using System.Collections.Generic;

/// <summary>
/// A menu port built from parts: the core sets its item parameters and codes (block kinds in
/// MenuPortSystem's header), its buttons send their ids back.
/// </summary>
public class MenuPortItem : MenuPort
{
	public delegate void FUNC_SetCode(short code);

	public List<MenuParts> m_partsList = new List<MenuParts>();
	public List<MenuParts> m_buttonList = new List<MenuParts>();
	// frames the item has been open
	public int m_Ilocal;

	// (id << 16 | sub) -> the entry that takes the item parameter, looked up when it comes
	private Dictionary<int, System.Func<MenuParts.IBase>> m_itemParam = new Dictionary<int, System.Func<MenuParts.IBase>>();
	private Dictionary<short, FUNC_SetCode> m_code = new Dictionary<short, FUNC_SetCode>();

	public MenuPortItem(short port, short type) : base(port)
	{
	}

	/// <summary>
	/// Adds a part (the same part may come twice) and gives its index in m_partsList.
	/// </summary>
	public short AddParts(MenuParts parts, bool b = false)
	{
		m_partsList.Add(parts);
		if (parts.m_button != null) {
			m_buttonList.Add(parts);
		}
		return (short)(m_partsList.Count - 1);
	}

	/// <summary>
	/// Item parameter (id, sub) goes to entry listIndex of part partIndex's m_list.
	/// </summary>
	public void SetTableForItemParam(short id, short sub, int partIndex, int listIndex)
	{
		m_itemParam[id << 16 | (ushort)sub] = () => m_partsList[partIndex].m_list[listIndex];
	}

	public void SetTableForItemParam(short id, short sub, MenuParts.IBase changer)
	{
		m_itemParam[id << 16 | (ushort)sub] = () => changer;
	}

	/// <summary>
	/// Item parameter (id, sub) sets the colour of the part's colour-target texts.
	/// </summary>
	public void SetTableForItemParamTextColorChanger(short id, short sub, MenuParts parts)
	{
		MenuParts.IBase changer = new MenuParts.IBase();
		changer.m_intChanger = parts.ChangeTextColor;
		SetTableForItemParam(id, sub, changer);
	}

	/// <summary>
	/// Code `code` shows part partIndex for a value other than 0 and hides it for 0.
	/// </summary>
	public void SetTableForCode(short code, short partIndex)
	{
		m_code[code] = v => m_partsList[partIndex].gameObject.SetActiveRecursively(v != 0);
	}

	public void SetTableForCode(short code, FUNC_SetCode func)
	{
		m_code[code] = func;
	}

	public override void NoticeReceive(Param prm)
	{
		System.Func<MenuParts.IBase> entry;
		FUNC_SetCode func;
		switch (prm[0]) {
		case 0:
			if (m_itemParam.TryGetValue(prm[1] << 16 | (ushort)prm[2], out entry)) {
				entry().m_intChanger(prm[3] & 0xFFFF | prm[4] << 16);
			}
			break;
		case 1:
			if (m_itemParam.TryGetValue(prm[1] << 16 | (ushort)prm[2], out entry)) {
				entry().m_stringChanger(prm.ConvertString(3));
			}
			break;
		case 2:
			if (m_code.TryGetValue(prm[1], out func)) {
				func(prm[2]);
			}
			break;
		case 3:
			base.NoticeReceive(new Param(prm.m_data, 1));
			break;
		}
	}

	/// <summary>
	/// Destroys every part.
	/// </summary>
	public override void Close()
	{
		foreach (MenuParts mp in m_partsList) {
			if (mp != null) {
				UnityEngine.Object.Destroy(mp.gameObject);
			}
		}
		m_partsList.Clear();
		m_buttonList.Clear();
	}
}
