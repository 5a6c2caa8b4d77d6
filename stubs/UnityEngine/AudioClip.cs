// Stand-in for Unity 4's AudioClip: a sound asset (NAME.wav under the resource folders); no sound is made.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		internal float m_length;

		/// <summary>A WAV file's clip: its length is the data chunk's size over the format's byte rate (0 when the file has none).</summary>
		internal static AudioClip LoadFile(string file, string name)
		{
			byte[] b = File.ReadAllBytes(file);
			long rate = 0, size = 0;
			for (long i = 12; i + 8 <= b.Length; i += 8 + BitConverter.ToUInt32(b, (int)i + 4)) {
				string id = Encoding.ASCII.GetString(b, (int)i, 4);
				if (id == "fmt " && i + 20 <= b.Length) rate = BitConverter.ToUInt32(b, (int)i + 16);
				if (id == "data") size = BitConverter.ToUInt32(b, (int)i + 4);
			}
			return new AudioClip { name = name, m_length = rate > 0 ? (float)size / rate : 0 };
		}
	}
}
