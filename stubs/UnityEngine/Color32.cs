// Stand-in for Unity 4's Color32.
namespace UnityEngine
{
	public struct Color32
	{
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		/// <summary>Each channel clamped to 0..1 and scaled to 255, truncated as Unity 4 does.</summary>
		public static implicit operator Color32(Color c) => new Color32(B(c.r), B(c.g), B(c.b), B(c.a));
		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		static byte B(float v) => (byte)(Mathf.Clamp01(v) * 255f);
	}
}
