/*
 * Wraps the deflate output stream so that its output is a gzip stream: a ten-byte header, raw
 * deflate data, and an eight-byte footer. The header is written once and only when first needed,
 * before the first Write or at Finish, guarded by headerWritten_. Every Write also feeds the
 * uncompressed bytes into a CRC-32. Finish then flushes the compressor and appends that CRC and
 * the input length taken from the deflater, once. Close runs Finish before closing the base stream.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip.Compression;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

namespace SharpZipLib.GZip
{
	/// <summary>
	/// This filter stream is used to compress a stream into a "GZIP" stream. 
	/// The "GZIP" format is described in RFC 1952.
	/// </summary>
	/// <example> This sample shows how to gzip a file
	/// <code>
	/// using System;
	/// using System.IO;
	/// 
	/// using SharpZipLib.GZip;
	/// 
	/// class MainClass
	/// {
	/// 	private const int BUFFER_SIZE = 4096;
	/// 	public static void Main(string[] args)
	/// 	{
	/// 		FileStream sourceFile = new FileStream(args[0], FileMode.Open, FileAccess.Read);
	/// 		FileStream destinationFile = new FileStream(args[0] + ".gz", FileMode.Create, FileAccess.Write);
	/// 		GZipOutputStream outStream = new GZipOutputStream(destinationFile);
	/// 		
	/// 		long fileSize = sourceFile.Length;
	/// 		byte[] buffer = new byte[BUFFER_SIZE];
	/// 		while ( fileSize > 0 ) {
	/// 			int bytesRead = sourceFile.Read(buffer, 0, BUFFER_SIZE);
	/// 			outStream.Write(buffer, 0, bytesRead);
	/// 			fileSize -= bytesRead;
	/// 		}
	/// 		outStream.Finish();
	/// 		outStream.Close();
	/// 		destinationFile.Close();
	/// 		sourceFile.Close();
	/// 		return;
	/// 	}
	/// }
	/// </code>
	/// </example>
	public class GZipOutputStream : DeflaterOutputStream 
	{
	    /// <summary>
	    /// Set by WriteHeader so that the header appears exactly once, whichever of Write or Finish
	    /// runs first.
	    /// </summary>
	    private bool headerWritten_;
		
	    /// <summary>
	    /// Uses a 4096-byte buffer. The other constructor creates its Deflater with a second
	    /// argument of true, which requests raw deflate data without zlib wrapping, because the
	    /// gzip header and footer are written here.
	    /// </summary>
	    public GZipOutputStream(Stream baseOutputStream) :
			this(baseOutputStream, 4096)
		{
		}

		/// <summary>
		/// Running CRC-32 over the uncompressed bytes passed to Write, not over the compressed
		/// output.
		/// </summary>
		protected Crc32 crc = new Crc32();

		/// <summary>
		/// Creates a GzipOutputStream with the given buffer size
		/// </summary>
		/// <param name="baseOutputStream">
		/// The stream to write the compressed data to
		/// </param>
        public GZipOutputStream(Stream baseOutputStream, int size) : base(baseOutputStream, new Deflater(Deflater.DEFAULT_COMPRESSION, true), size)
		{
		}
		
		/// <summary>
		/// Sets the active compression level (1-9).  The new level will be activated
		/// immediately.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">
		/// Level specified is not supported.
		/// </exception>
		/// <see cref="Deflater"/>
		public void SetLevel(int level)
		{
			if (level < Deflater.BEST_SPEED) {
				throw new ArgumentOutOfRangeException("level");
			}

			deflater_.SetLevel(level);
		}
		
		/// <summary>
		/// Get the current compression level.
		/// </summary>
		/// <returns>The current compression level.</returns>
		public int GetLevel()
		{
			return deflater_.GetLevel();
		}

		/// <summary>
		/// Write given buffer to output updating crc
		/// </summary>
		/// <param name="buffer">Buffer to write out</param>
		/// <param name="offset">Offset of first byte of buffer to write</param>
		/// <param name="count">Count of bytes to write</param>
		/// <exception name="IndexOutOfRangeException">
		/// Offset and count exceed buffer size
		/// </exception>
		public override void Write(byte[] buffer, int offset, int count)
		{
			if ( !headerWritten_ ) {
				WriteHeader();
			}
			// The CRC is updated before compression, so it covers exactly the caller's bytes.
			crc.Update(new ArraySegment<byte>(buffer, offset, count));
			base.Write(buffer, offset, count);
		}
		
		/// <summary>
		/// Close the stream.
		/// </summary>
		public override void Close()
		{
			try {
				// Finish appends the footer first. The finally block still closes the base stream
				// when this stream owns it, even if Finish throws.
				Finish();
			} finally {
				if ( IsStreamOwner ) {
					baseOutputStream_.Close();
				}
			}
		}

		/// <summary>
		/// Finish compression and write any footer information required to stream
		/// </summary>
		public override void Finish()
		{
			// A finished deflater means the footer is written already, as when Close follows
			// the caller's own Finish.
			if ( deflater_.IsFinished ) {
				return;
			}

			// Writing the header here means an empty input still produces a header, empty deflate
			// data and a footer.
			if ( !headerWritten_ ) {
				WriteHeader();
			}

			// Actually do the compression, this never seems to throw any Exceptions
			base.Finish();
			
			// Footer fields are 32-bit, so TotalIn keeps only its low 32 bits and the stored size
			// is the input length modulo 2^32.
			UInt32 totalin = (UInt32)deflater_.TotalIn;
			UInt32 crcval = (UInt32)(crc.Value & 0xffffffff);
			
			byte[] gzipFooter;
			
			unchecked 
			{
				// Both values are stored low byte first, so a CRC of 0x12345678 becomes the bytes
				// 78 56 34 12.
				gzipFooter = new byte[] { (byte) crcval, (byte) (crcval >> 8),
											  (byte) (crcval >> 16), (byte) (crcval >> 24),
											  (byte) totalin, (byte) (totalin >> 8),
											  (byte) (totalin >> 16), (byte) (totalin >> 24) };
			}
			
			baseOutputStream_.Write(gzipFooter, 0, gzipFooter.Length);
		}
		
		private void WriteHeader()
		{
			if ( !headerWritten_ ) {
				
				headerWritten_ = true;
				
				// Ticks count 100 ns steps, so dividing the tick difference by 10,000,000 gives
				// whole seconds since 1970. Those seconds are stored low byte first in header
				// bytes 4 to 7.
				int mod_time = (int)((System.DateTime.Now.Ticks - new System.DateTime(1970,1,1).Ticks)/10000000L);		// Ticks give back 100ns intervals
				byte[] gzipHeader = {
									    /* The two magic bytes */
									    0x1f, 0x8b,
									    /* The compression type */
									    (byte) Deflater.DEFLATED,
									    /* The flags (not set) */
									    0,
									    /* The modification time */
									    (byte) mod_time, (byte) (mod_time >> 8),
									    (byte) (mod_time >> 16), (byte) (mod_time >> 24),
									    /* The extra flags */
									    0,
									    /* The operating system (unknown) */
									    (byte) 255
								    };
							      
				baseOutputStream_.Write(gzipHeader, 0, gzipHeader.Length);
			}
		}
	}
}
