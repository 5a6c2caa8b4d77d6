// Stand-in for Unity 4's Texture2D: size from the PNG header for a loaded file, pixels kept as set.
using System.IO;

namespace UnityEngine
{
	public class Texture2D : Texture
	{
		Color32[] m_pixels;

		public Texture2D(int width, int height)
		{
			m_width = width;
			m_height = height;
		}
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		/// <summary>Reads the size from the IHDR chunk (bytes 16-23, big-endian); the pixels stay blank.</summary>
		internal static Texture2D LoadFile(string file, string name)
		{
			var h = new byte[24];
			using (FileStream f = File.OpenRead(file)) f.Read(h, 0, 24);
			return new Texture2D(h[16] << 24 | h[17] << 16 | h[18] << 8 | h[19], h[20] << 24 | h[21] << 16 | h[22] << 8 | h[23]) { name = name };
		}

		/// <summary>Row by row from the bottom left, as Unity's.</summary>
		Color32[] Pixels { get { return m_pixels ?? (m_pixels = new Color32[m_width * m_height]); } }
		public void SetPixels32(Color32[] colors) { colors.CopyTo(Pixels, 0); }
		public Color32[] GetPixels32() { return (Color32[])Pixels.Clone(); }
		public void Apply() { }
		/// <summary>Copies the screen into the texture; nothing is drawn here, so the pixels read blank.</summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
	}

	public enum TextureFormat { RGB24 = 3 }
}
