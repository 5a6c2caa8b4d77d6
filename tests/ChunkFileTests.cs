// Chunk files: ChunkFile walks the chunks of a small file written here and reads each kind of value.
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// Builds in memory a file of two chunks, a 100-byte HEAD and a 4-byte DATA, followed by a
/// four-byte zero end mark. It reads the file back with ChunkFile in stream order, so each read
/// starts where the one before it stopped.
/// </summary>
public class ChunkFileTests
{
	[Fact]
	public void WalksChunksAndReadsEachKindOfValue()
	{
		MemoryStream ms = new MemoryStream();
		BinaryWriter w = new BinaryWriter(ms);
		w.Write(Encoding.ASCII.GetBytes("HEAD"));
		w.Write(100u);
		foreach (float f in new float[] { 1, 2, 3, 4, 5, 6, 7, 8 }) w.Write(f);
		// Packed colour: red in bits 0-4 (31 gives 1), green in bits 5-9 (0), blue in bits 10-14
		// (15 gives 15/31) and alpha in bits 15-19 (31 gives 1), as readG3Color is checked below.
		w.Write(31 | 15 << 10 | 31 << 15);
		foreach (float f in new float[] { 1, 2, 3, 1, 2, 3, 10, 20, 30 }) w.Write(f);
		w.Write(0x00FF00FFu);
		foreach (float f in new float[] { 0.5f, 0.25f, 0.125f, 1 }) w.Write(f);
		// Fixed point with 12 fractional bits: 6144 / 4096 is the 1.5 that readFX32 returns.
		w.Write(6144);
		w.Write(Encoding.ASCII.GetBytes("abc\0"));
		w.Write(Encoding.ASCII.GetBytes("DATA"));
		w.Write(4u);
		w.Write(7);
		w.Write(0);
		using (ChunkFile c = new ChunkFile(new MemoryStream(ms.ToArray()))) {
			Assert.True(c.nextChunk());
			Assert.Equal("HEAD", c.getIDString());
			Assert.Equal(0x44414548u, c.getID());
			Assert.Equal(100u, c.getSize());
			Assert.Equal(new Vector3(1, 2, 3), c.readG3Vertex());
			Assert.Equal(new Vector2(4, 5), c.readG3UV());
			Assert.Equal(new Vector3(6, 7, 8), c.readG3Normal());
			Assert.Equal(new Color(1, 0, 15 / 31f, 1), c.readG3Color());
			Assert.Equal(new Vector3(1, 2, 3), c.readVector3());
			// The same three floats as readVector3, but readPosition negates y.
			Assert.Equal(new Vector3(1, -2, 3), c.readPosition());
			Assert.Equal(new Vector3(10, 20, 30), c.readRotation());
			Assert.Equal(new Color(1, 0, 1, 0), c.readColor());
			Assert.Equal(new Color(0.5f, 0.25f, 0.125f, 1), c.readColorf());
			Assert.Equal(1.5f, c.readFX32());
			Assert.Equal("abc", c.getString(-1));
			// 105 is a file offset, like fseek's: data begins at 8, so "abc\0" sits at 104-107 and
			// 105 is the 'b'.
			Assert.Equal("bc", c.getString(105));
			c.skip(2);
			Assert.Equal((byte)'c', c.ReadByte());
			Assert.True(c.nextChunk());
			Assert.Equal("DATA", c.getIDString());
			Assert.Equal(7, c.ReadInt32());
			Assert.False(c.nextChunk());
			c.Reset();
			Assert.True(c.nextChunk());
			Assert.Equal("HEAD", c.getIDString());
			// Offset 8 is the first float after HEAD's id and size.
			c.fseek(8);
			Assert.Equal(1f, c.ReadSingle());
		}
	}
}
