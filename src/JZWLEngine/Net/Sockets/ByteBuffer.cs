/*
 * Holds one byte message being built or parsed. Writes grow the array and push the length out,
 * while reads move the same position forward and refuse to pass the length. Because one cursor
 * serves both, a caller that writes and then reads must set position back first. Every numeric
 * helper goes through _Span or _Read, so byte order is fixed in one place.
 */
using System;
using System.Buffers.Binary;
using System.Text;

namespace JZWLEngine.Net.Sockets
{
	/// <summary>
	/// Growable byte buffer with one read/write position. Numbers are little-endian; a string is an
	/// int byte count followed by its UTF-8 bytes (null is written as empty).
	/// </summary>
	public class ByteBuffer
	{
		/// <summary>
		/// This is capacity, not content: only the first _length bytes are data.
		/// </summary>
		byte[] _bytes = new byte[64];
		int _length;
		int _position;

		/// <summary>
		/// The setter does no checking. A position past length makes the next read throw, and a
		/// write there leaves zero bytes in the gap and stretches length to the end of the write.
		/// </summary>
		public int position
		{
			get { return _position; }
			set { _position = value; }
		}

		public int length { get { return _length; } }

		/// <summary>
		/// The bytes from 0 to length, whatever the position.
		/// </summary>
		public byte[] ToByteArray()
		{
			byte[] ret = new byte[_length];
			Buffer.BlockCopy(_bytes, 0, ret, 0, _length);
			return ret;
		}

		/// <summary>
		/// Writes the bytes as they are (no count) at the position.
		/// </summary>
		public void PushByteArray(byte[] bytes)
		{
			PushBytes(bytes, 0, bytes.Length);
		}

		public void PushBytes(byte[] bytes, int offset, int count)
		{
			// _Reserve is evaluated as an argument before the copy runs, so the array it returns
			// is already large enough even when it was just replaced.
			Buffer.BlockCopy(bytes, offset, _Reserve(count), _position, count);
			_Advance(count);
		}

		/// <summary>
		/// A count that reaches past the data throws from _Take before anything is copied.
		/// </summary>
		public byte[] ReadBytes(int count)
		{
			byte[] ret = new byte[count];
			Buffer.BlockCopy(_bytes, _Take(count), ret, 0, count);
			return ret;
		}

		#region 写
		public void WriteBool(bool v) { WriteByte(v ? (byte)1 : (byte)0); }
		public void WriteByte(byte v) { _Reserve(1)[_position] = v; _Advance(1); }
		public void WriteSByte(sbyte v) { WriteByte((byte)v); }
		public void WriteShort(short v) { BinaryPrimitives.WriteInt16LittleEndian(_Span(2), v); _Advance(2); }
		public void WriteUShort(ushort v) { BinaryPrimitives.WriteUInt16LittleEndian(_Span(2), v); _Advance(2); }
		public void WriteInt(int v) { BinaryPrimitives.WriteInt32LittleEndian(_Span(4), v); _Advance(4); }
		public void WriteUInt(uint v) { BinaryPrimitives.WriteUInt32LittleEndian(_Span(4), v); _Advance(4); }
		public void WriteLong(long v) { BinaryPrimitives.WriteInt64LittleEndian(_Span(8), v); _Advance(8); }
		public void WriteFloat(float v) { BinaryPrimitives.WriteSingleLittleEndian(_Span(4), v); _Advance(4); }
		public void WriteDouble(double v) { BinaryPrimitives.WriteDoubleLittleEndian(_Span(8), v); _Advance(8); }
		public void WriteString(string v)
		{
			// Null writes the same bytes as an empty string, so it reads back as empty. For
			// example, "ab" writes 02 00 00 00 61 62.
			byte[] bytes = Encoding.UTF8.GetBytes(v ?? string.Empty);
			WriteInt(bytes.Length);
			PushByteArray(bytes);
		}
		#endregion

		#region 读
		public bool ReadBool() { return ReadByte() != 0; }
		public byte ReadByte() { return _bytes[_Take(1)]; }
		public sbyte ReadSByte() { return (sbyte)ReadByte(); }
		public short ReadShort() { return BinaryPrimitives.ReadInt16LittleEndian(_Read(2)); }
		public ushort ReadUShort() { return BinaryPrimitives.ReadUInt16LittleEndian(_Read(2)); }
		public int ReadInt() { return BinaryPrimitives.ReadInt32LittleEndian(_Read(4)); }
		public uint ReadUInt() { return BinaryPrimitives.ReadUInt32LittleEndian(_Read(4)); }
		public long ReadLong() { return BinaryPrimitives.ReadInt64LittleEndian(_Read(8)); }
		public float ReadFloat() { return BinaryPrimitives.ReadSingleLittleEndian(_Read(4)); }
		public double ReadDouble() { return BinaryPrimitives.ReadDoubleLittleEndian(_Read(8)); }
		public string ReadString()
		{
			int count = ReadInt();
			// The prefix counts UTF-8 bytes, not characters; a negative or oversized count throws
			// from _Take.
			return Encoding.UTF8.GetString(_bytes, _Take(count), count);
		}
		#endregion

		byte[] _Reserve(int count)
		{
			if (_position + count > _bytes.Length)
			{
				// The array grows to at least double its size. At capacity 64 and position 60, an
				// 8-byte write needs 68, so the array becomes 128.
				Array.Resize(ref _bytes, Math.Max(_bytes.Length * 2, _position + count));
			}
			return _bytes;
		}

		Span<byte> _Span(int count)
		{
			return new Span<byte>(_Reserve(count), _position, count);
		}

		void _Advance(int count)
		{
			_position += count;
			// Length only ever moves up, so rewriting earlier bytes after moving the position back
			// keeps the later data.
			if (_position > _length) _length = _position;
		}

		/// <summary>
		/// Returns the position to read from and moves past count bytes.
		/// </summary>
		int _Take(int count)
		{
			// Bounds are checked against length, not capacity, so the unused tail of the array is
			// never read.
			if (count < 0 || _position + count > _length)
			{
				throw new IndexOutOfRangeException("ByteBuffer: read past the end");
			}
			int start = _position;
			_position += count;
			return start;
		}

		ReadOnlySpan<byte> _Read(int count)
		{
			int start = _Take(count);
			return new ReadOnlySpan<byte>(_bytes, start, count);
		}
	}
}
