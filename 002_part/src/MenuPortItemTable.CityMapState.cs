using UnityEngine;

public partial class MenuPortItemTable
{
	/// <summary>
	/// State of the city map (Make_CityMap): the window (root, a button that a touch hits only
	/// once a map is loaded), the party's position mark (posf) and the map that param 0 loads (imap).
	/// As Make_WorldLargeMap's codes 1 and 2 centre its view on a map pixel, codes 1 and 2 here
	/// put the mark on a pixel of the city map; code 3 shows or hides the mark, code 4 sets its
	/// icon and code 5 shows or hides the map with the mark on it.
	/// </summary>
	public class CityMapState
	{
		/// <summary>Map pixels to the map part's units (CreateFromTexture's scale).</summary>
		const float MAP_SCALE = 0.75f;

		public MenuPortItem item;
		public MenuParts root;
		public MenuParts posf;
		public ICityMap imap;

		// the mark's place in map pixels from the map's top-left corner
		int m_x, m_y;

		/// <summary>
		/// Root's hit test: a touch on the window counts only once a map is loaded.
		/// </summary>
		public bool IsHit(ref Ray ray)
		{
			RaycastHit hit;
			return imap.m_self != null && root.collider.Raycast(ray, out hit, float.MaxValue);
		}

		/// <summary>Code 1: the mark's x in map pixels from the map's left edge.</summary>
		public void SetMarkX(short code)
		{
			m_x = code;
			Place();
		}

		/// <summary>Code 2: the mark's y in map pixels from the map's top edge.</summary>
		public void SetMarkY(short code)
		{
			m_y = code;
			Place();
		}

		/// <summary>Code 3: 0 hides the mark, any other value shows it.</summary>
		public void ShowMark(short code)
		{
			posf.gameObject.SetActiveRecursively(code != 0);
		}

		/// <summary>Code 4: the mark's icon number.</summary>
		public void SetMarkIcon(short code)
		{
			posf.m_list[0].m_intChanger(code);
		}

		/// <summary>Code 5: 0 hides the map with its mark, any other value shows it.</summary>
		public void ShowMap(short code)
		{
			if (imap.m_self != null)
			{
				imap.m_self.gameObject.SetActiveRecursively(code != 0);
			}
		}

		/// <summary>
		/// Puts the mark on its map pixel, on top of the map (the map's origin is its top-left).
		/// </summary>
		void Place()
		{
			posf.transform.localPosition = new Vector3(m_x * MAP_SCALE, 1f, -m_y * MAP_SCALE);
		}
	}
}
