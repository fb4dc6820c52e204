using System;
using System.IO;

namespace JZWLEngine.Net.Sockets
{
	/// <summary>
	/// A packet on the wire: int length of what follows, int message id, int error code (0 is
	/// success), then the body written by PackageConverter. All little-endian.
	/// </summary>
	public static class Package
	{
		public const int HEAD_SIZE = 12;

		public static void Write(Stream stream, int code, int errCode, ByteBuffer body)
		{
			byte[] bytes = body == null ? new byte[0] : body.ToByteArray();
			ByteBuffer head = new ByteBuffer();
			head.WriteInt(HEAD_SIZE - 4 + bytes.Length);
			head.WriteInt(code);
			head.WriteInt(errCode);
			head.PushByteArray(bytes);
			byte[] frame = head.ToByteArray();
			stream.Write(frame, 0, frame.Length);
			stream.Flush();
		}

		/// <summary>
		/// Reads one packet; null when the stream ends between packets.
		/// </summary>
		public static PackageIn Read(Stream stream)
		{
			byte[] lenBytes = _ReadFully(stream, 4);
			if (lenBytes == null) return null;
			ByteBuffer len = new ByteBuffer();
			len.PushByteArray(lenBytes);
			len.position = 0;
			byte[] rest = _ReadFully(stream, len.ReadInt());
			if (rest == null) throw new EndOfStreamException("Package: stream ended inside a packet");
			ByteBuffer head = new ByteBuffer();
			head.PushByteArray(rest);
			head.position = 0;
			PackageIn p = new PackageIn(head.ReadInt(), head.ReadInt());
			p.PushBytes(rest, HEAD_SIZE - 4, rest.Length - (HEAD_SIZE - 4));
			p.position = 0;
			return p;
		}

		static byte[] _ReadFully(Stream stream, int count)
		{
			byte[] ret = new byte[count];
			int read = 0;
			while (read < count)
			{
				int n = stream.Read(ret, read, count - read);
				if (n <= 0) return null;
				read += n;
			}
			return ret;
		}
	}

	/// <summary>
	/// An outgoing packet: the message id and the body written into this buffer.
	/// </summary>
	public class PackageOut : ByteBuffer
	{
		public readonly int code;
		public int errCode;

		public PackageOut(int code)
		{
			this.code = code;
		}

		public void WriteTo(Stream stream)
		{
			Package.Write(stream, code, errCode, this);
		}
	}

	/// <summary>
	/// A received packet: message id, error code and the body in this buffer, positioned at 0.
	/// </summary>
	public class PackageIn : ByteBuffer
	{
		public readonly int code;
		public readonly int errCode;

		public PackageIn(int code, int errCode)
		{
			this.code = code;
			this.errCode = errCode;
		}
	}

	/// <summary>
	/// sendFunction puts a built packet on the socket; ProtocolManager.Init sets it.
	/// </summary>
	public static class NetManager
	{
		public static Action<PackageOut> sendFunction;
	}
}
