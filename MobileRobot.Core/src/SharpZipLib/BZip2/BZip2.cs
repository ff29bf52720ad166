/*
 * Static helpers that copy data between two caller-supplied streams through bzip2. Decompress
 * wraps the input in a BZip2InputStream and copies the decoded bytes to the output. Compress wraps
 * the output in a BZip2OutputStream and copies the raw input bytes into it. Both copy one byte at
 * a time until ReadByte returns -1. Each one also disposes the stream it did not wrap, so callers
 * should not reuse that stream afterwards.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.BZip2;

namespace SharpZipLib.BZip2
{
	public sealed class BZip2
	{
		/// <summary>
		/// Decompress the <paramref name="inStream">input</paramref> writing 
		/// uncompressed data to the <paramref name="outStream">output stream</paramref>
		/// </summary>
		/// <param name="inStream">The readable stream containing data to decompress.</param>
		/// <param name="outStream">The output stream to receive the decompressed data.</param>
		public static void Decompress(Stream inStream, Stream outStream)
		{
			// Both arguments are checked before any using block starts, so a null argument throws
			// before anything is wrapped or disposed.
			if ( inStream == null ) {
				throw new ArgumentNullException("inStream");
			}

			if ( outStream == null ) {
				throw new ArgumentNullException("outStream");
			}

			// Disposes the caller's output stream when decompression ends, even after an
			// exception.
			using ( outStream ) {
				using ( BZip2InputStream bzipInput = new BZip2InputStream(inStream) ) {
					// ReadByte returns -1 only at the end of the data, and every other value lies
					// in 0 to 255, so the byte cast loses nothing.
					int data = bzipInput.ReadByte();
					while ( data != -1 ) {
						outStream.WriteByte((byte)data);
						data = bzipInput.ReadByte();
					}
				}
			}
		}
		/// <summary>
		/// Compress the <paramref name="inStream">input stream</paramref> sending 
		/// result data to <paramref name="outStream">output stream</paramref>
		/// </summary>
		/// <param name="inStream">The readable stream to compress.</param>
		/// <param name="outStream">The output stream to receive the compressed data.</param>
		/// <param name="blockSize">The block size to use.</param>
		/// <remarks>Valid block sizes are in the range 1..9, with 1 giving 
		/// the lowest compression and 9 the highest.</remarks>
		public static void Compress(Stream inStream, Stream outStream, int blockSize)
		{
			if ( inStream == null ) {
				throw new ArgumentNullException("inStream");
			}

			if ( outStream == null ) {
				throw new ArgumentNullException("outStream");
			}

			// Here it is the caller's input stream that is disposed; the inner using disposes
			// bzipOutput first.
			using ( inStream ) {
				using ( BZip2OutputStream bzipOutput = new BZip2OutputStream(outStream, blockSize) ) {
					int data = inStream.ReadByte();
					while ( data != -1 ) {
						bzipOutput.WriteByte((byte)data);
						data = inStream.ReadByte();
					}
				}
			}
		}

		/// <summary>
		/// The private constructor stops instances from being made, so the class is used only
		/// through its static methods.
		/// </summary>
		private BZip2()
		{
		}
	}
}
