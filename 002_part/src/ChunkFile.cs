/*
 * Reads a stream of chunks, each a 4-byte id and a 4-byte size followed by data, plus typed values
 * stored inside that data. nextChunk goes from one header to the next by seeking to the end of the
 * current data, which is offset 0 at the start; an id of 0 ends the list. The read methods then
 * consume the current chunk's data from the stream position, and Reset returns to the first
 * header.
 */
using System;
using System.IO;
using UnityEngine;

public class ChunkFile : BinaryReader
{
	// ヘッダー
	private uint m_id;
	private uint m_size;
	private long m_fpos;

	// コンストラクタ
	public ChunkFile(Stream stream) : base(stream)
	{
		m_id = 0;
		m_fpos = 0;
		m_size = 0;
	}

	// 最初のチャンクに戻す
	public void Reset()
	{
		m_id = 0;
		m_fpos = 0;
		m_size = 0;
		BaseStream.Seek( 0, SeekOrigin.Begin );
	}
	// IDの取得
	public uint getID()
	{
		return m_id;
	}
	// ID文字列の取得
	public string getIDString()
	{
		string sIDStr = string.Empty;
		// The id's low byte becomes the first character, so the characters follow file byte order.
		sIDStr += (char) (m_id & 0xff);
		sIDStr += (char) ((m_id >> 8) & 0xff);
		sIDStr += (char) ((m_id >> 16) & 0xff);
		sIDStr += (char) ((m_id >> 24) & 0xff);
		return sIDStr;
	}
	// サイズの取得
	public uint getSize()
	{
		return m_size;
	}
	// 指定バイトスキップ
	public void skip( int size )
	{
		// Reads one byte at a time; a zero or negative size reads nothing.
		while( --size >= 0 ){
			ReadByte();
		}
	}
	// G3Vertex を１つ読み込む
	public Vector3 readG3Vertex()
	{
		Vector3 vec;
		vec.x =  this.ReadSingle();
		vec.y =  this.ReadSingle();
		vec.z =  this.ReadSingle();
		return vec;
	}

	// G3 UV値 を１つ読み込む
	public Vector2 readG3UV()
	{
		Vector2 vec;
		vec.x =  this.ReadSingle();
		vec.y =  this.ReadSingle();
		return vec;
	}

	// G3 Normal ベクトル を１つ読み込む
	public Vector3 readG3Normal()
	{
		Vector3 vec;
		vec.x =  this.ReadSingle();
		vec.y =  this.ReadSingle();
		vec.z =  this.ReadSingle();
		return vec;
	}

	// G3 カラー値( RGBA 5bit ) を１つ読み込む
	public Color readG3Color()
	{
		Color col;
		int   iCol = this.ReadInt32();
		// Five bits per channel, each divided by 31, with alpha taken from bits 15-19.
		col.r = ( iCol        & 0x1f)/ (float)0x1f;
		col.g = ((iCol >>  5) & 0x1f)/ (float)0x1f;
		col.b = ((iCol >> 10) & 0x1f)/ (float)0x1f;
		col.a = ((iCol >> 15) & 0x1f)/ (float)0x1f;
		return col;
	}

	// Vector3( 単全て x,y,z ) を１つ読み込む
	public Vector3 readVector3()
	{
		Vector3 vec;
		vec.x = this.ReadSingle();
		vec.y = this.ReadSingle();
		vec.z = this.ReadSingle();
		return vec;
	}

	// Vector3( マップ座標 x,y,z ) を１つ読み込む
	public Vector3 readPosition()
	{
		Vector3 vec;
		vec.x = this.ReadSingle();
		// Only y is negated for map coordinates.
		vec.y = -this.ReadSingle();
		vec.z = this.ReadSingle();
		return vec;
	}

	// Vector3( 度数法 x,y,z ) を１つ読み込む
	public Vector3 readRotation()
	{
		Vector3 vec;
		vec.x = this.ReadSingle();
		vec.y = this.ReadSingle();
		vec.z = this.ReadSingle();
		return vec;
	}

	// Color を１つ読み込み、UnityEngine.Color で返す
	public Color readColor()
	{
		uint c;

		c = ReadUInt32();
		// Red is the lowest byte; each byte is divided by 255.
		return new Color(
				(float)(c & 0xff) / 255,
				(float)((c >>  8) & 0xff) / 255,
				(float)((c >> 16) & 0xff) / 255,
				(float)((c >> 24) & 0xff) / 255
			);
	}

	// Colorf を１つ読み込み、UnityEngine.Color で返す
	public Color readColorf()
	{
		Color col;
		col.r = this.ReadSingle();
		col.g = this.ReadSingle();
		col.b = this.ReadSingle();
		col.a = this.ReadSingle();
		return col;
	}

	// fx32 を１つ読み込み、float で返す
	public float readFX32()
	{
		// Fixed point: 4096 reads as 1.0 and -2048 as -0.5.
		return this.ReadInt32()/4096.0f;
	}

	// ｆseek コマンド
	// 読出しポインタを設定する。
	public void fseek( long fpos )
	{
		BaseStream.Seek( fpos, SeekOrigin.Begin );
	}
	// ファイル内位置からStringを取得
	public String getString( long fpos )
	{
		long savedPos;
		String ret;
		byte c;

		savedPos = BaseStream.Position;
		// -1 reads from the current position; the saved position is restored afterward either way.
		if ( fpos != -1 ) BaseStream.Seek( fpos, SeekOrigin.Begin );
		ret = string.Empty;
		for(;;){
			// Reads bytes as characters up to a zero byte; without one, ReadByte throws at end of
			// stream.
			c = ReadByte();
			if ( c == 0 ) break;
			ret += ((char)c);
		}
		BaseStream.Seek( savedPos, SeekOrigin.Begin );
		return ret;
	}
	// iDumpコマンド
	// ヘッダ情報のダンプ
	public void dump()
	{
		Debug.Log("Chunk id=\""+getIDString()+"\" size="+m_size);
	}

	// chunk操作： m_idなどが"0"で初期化
	// 次のチャンクへ移動
	public bool nextChunk()
	{
		// m_fpos marks the start of the current data, so this lands on the next header; a 0 id
		// returns false and leaves m_size and m_fpos as they were.
		BaseStream.Seek( m_fpos+m_size, SeekOrigin.Begin );
		m_id = ReadUInt32();
		if( m_id == 0 ) return false;
		m_size = ReadUInt32();
		m_fpos = BaseStream.Position;
        return true;
	}

}
