// Stand-in for C1.C1Zip (the compressed streams library): zlib-format streams over System.IO.Compression.
using System;
using System.IO;
using System.IO.Compression;

namespace C1.C1Zip
{
	public enum CompressionLevelEnum
	{
		BestCompression
	}

	/// <summary>
	/// Compresses what is written to it into the base stream as one zlib stream (header, deflate
	/// data, Adler-32). Flush writes the whole stream so far, so the base stream holds a complete,
	/// readable result after every Flush; the base stream must be seekable.
	/// </summary>
	public class C1ZStreamWriter : Stream
	{
		private Stream baseStream;
		private long start;
		private MemoryStream data = new MemoryStream();

		public C1ZStreamWriter(Stream stream) : this(stream, CompressionLevelEnum.BestCompression) { }

		// System.IO.Compression offers no finer level than Optimal, which serves BestCompression.
		public C1ZStreamWriter(Stream stream, CompressionLevelEnum level)
		{
			baseStream = stream;
			start = stream.Position;
		}

		public override bool CanRead { get { return false; } }
		public override bool CanSeek { get { return false; } }
		public override bool CanWrite { get { return baseStream != null; } }
		public override long Length { get { return data.Length; } }
		public override long Position { get { return data.Length; } set { throw new NotSupportedException(); } }

		public override void Write(byte[] buffer, int offset, int count)
		{
			data.Write(buffer, offset, count);
		}

		public override void Flush()
		{
			if(baseStream == null)
				return;
			baseStream.Position = start;
			baseStream.SetLength(start);
			baseStream.WriteByte(0x78);
			baseStream.WriteByte(0xDA);
			using(DeflateStream deflate = new DeflateStream(baseStream, CompressionLevel.Optimal, true))
				deflate.Write(data.GetBuffer(), 0, (int)data.Length);
			uint a = 1, b = 0;
			byte[] bytes = data.GetBuffer();
			for(int i = 0; i < data.Length; i++)
			{
				a = (a + bytes[i]) % 65521;
				b = (b + a) % 65521;
			}
			uint adler = (b << 16) | a;
			for(int shift = 24; shift >= 0; shift -= 8)
				baseStream.WriteByte((byte)(adler >> shift));
			baseStream.Flush();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && baseStream != null)
			{
				Flush();
				baseStream.Close();
				baseStream = null;
			}
			base.Dispose(disposing);
		}

		public override int Read(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
		public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
		public override void SetLength(long value) { throw new NotSupportedException(); }
	}

	/// <summary>
	/// Reads back, uncompressed, a zlib stream such as C1ZStreamWriter writes.
	/// </summary>
	public class C1ZStreamReader : Stream
	{
		private DeflateStream inflate;

		public C1ZStreamReader(Stream stream)
		{
			// The two-byte zlib header comes before the deflate data.
			stream.ReadByte();
			stream.ReadByte();
			inflate = new DeflateStream(stream, CompressionMode.Decompress);
		}

		public override bool CanRead { get { return true; } }
		public override bool CanSeek { get { return false; } }
		public override bool CanWrite { get { return false; } }
		public override long Length { get { throw new NotSupportedException(); } }
		public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }

		public override int Read(byte[] buffer, int offset, int count)
		{
			return inflate.Read(buffer, offset, count);
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
				inflate.Dispose();
			base.Dispose(disposing);
		}

		public override void Flush() { }
		public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
		public override void SetLength(long value) { throw new NotSupportedException(); }
		public override void Write(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
	}
}
