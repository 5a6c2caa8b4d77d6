using UnityEngine;

/// <summary>
/// Number (damage or recovery) that hops up from where it is made, lands, stays a moment and
/// goes away by itself.
/// </summary>
public class HoppingNumber : MenuParts {

	/// <summary>Frames from making to going.</summary>
	const int LIFE = 60;
	/// <summary>Frames of the hop; the top is reached at half of it.</summary>
	const float HOP = 24;
	/// <summary>Height of the hop's top.</summary>
	const float HEIGHT = 20;

	Vector3	m_base;
	int		m_count;

	public static HoppingNumber Create (Vector3 position, int value) {
		HoppingNumber num = MenuParts.Create<HoppingNumber>(0, false);
		num.AddTextMesh(Vector3.zero, 12, TextAlignment.Center, TextAnchor.LowerCenter).GetComponent<TextMesh>().text = value.ToString();
		num.transform.position = num.m_base = position;
		return num;
	}

	void Update () {
		float t = ++m_count / HOP;
		// A parabola over the hop: up to HEIGHT at half of it, back on the base at its end.
		transform.position = m_base + new Vector3(0, 0, (t < 1) ? HEIGHT * 4 * t * (1 - t) : 0);
		if(LIFE <= m_count) {
			Destroy(gameObject);
		}
	}
}
