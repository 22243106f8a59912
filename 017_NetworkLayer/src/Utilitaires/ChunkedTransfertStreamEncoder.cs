/*
 * Write-only stream that frames written data in HTTP chunked transfer coding. Write collects bytes
 * in a buffer of ChunkSize bytes and sends a chunk each time it fills. Flush sends any partial
 * chunk. Close sends the remaining data followed by the zero-length closing chunk, so Close must
 * be called for the receiver to see the end of the body.
 */
using System;
using System.Text;
using System.IO;
using NetworkLayer.Comm;

namespace NetworkLayer.Utilitaires
{
	/// <summary>
	/// Description résumée de ChunkedTransfertStreamEncoder.
	/// </summary>
	public class ChunkedTransfertStreamEncoder : Stream
	{
		private Stream _OutStream;
		private int _ChunkSize = 32768;
		private byte[] _ChunkBuffer;
		private int _ChunkBufferPosition = 0;
		private bool _CloseBaseStreamOnClose;
		
		public ChunkedTransfertStreamEncoder(Stream OutputStream):this(OutputStream , 32768)
		{
		}
		
		public ChunkedTransfertStreamEncoder(Stream OutputStream , int ChunkSize):this(OutputStream , ChunkSize , false)
		{
		}
		
		public ChunkedTransfertStreamEncoder(Stream OutputStream , int ChunkSize , bool CloseBaseStream)
		{
			_OutStream = OutputStream;
			_ChunkSize = ChunkSize;
			_ChunkBuffer = new byte[_ChunkSize];
			_CloseBaseStreamOnClose = CloseBaseStream;
		}
		
		public override bool CanRead {
			get {
				return false;
			}
		}
		
		public override bool CanSeek {
			get {
				return false;
			}
		}
		
		public override bool CanWrite {
			get {
				return true;
			}
		}
		
		public override void Flush()
		{
			_InternalFlush();
			if(_OutStream is VNWNetStream == false)
				_OutStream.Flush();
		}
		
		private void _InternalFlush()
		{
			if(_ChunkBufferPosition > 0){
				// Each chunk is its length in hexadecimal, CRLF, the data and another CRLF; 32768
				// buffered bytes give the header "8000".
				byte[] s = ASCIIEncoding.ASCII.GetBytes( _ChunkBufferPosition.ToString("X") + "\r\n");
				_OutStream.Write(s,0,s.Length);
				_OutStream.Write(_ChunkBuffer,0,_ChunkBufferPosition);
				s = ASCIIEncoding.ASCII.GetBytes("\r\n");
				_OutStream.Write(s,0,s.Length);
				_ChunkBufferPosition = 0;
			}
		}
		
		public override void Close()
		{
			//Vide le buffer
			_InternalFlush();
			//Envoi le chunk de fermeture
			byte[] s = ASCIIEncoding.ASCII.GetBytes("0\r\n\r\n");
			// The "0" chunk with an empty trailer marks the end of the body, and it is written
			// even when no data was ever sent.
			_OutStream.Write(s,0,s.Length);
			if(_CloseBaseStreamOnClose){
				_OutStream.Close();
			}else{
				if(_OutStream is VNWNetStream == false)
					_OutStream.Flush();
			}
		}
		
		public override long Length {
			get {
				throw new NotSupportedException();
			}
		}
		
		public override long Position {
			get {
				throw new NotSupportedException();
			}
			set {
				throw new NotSupportedException();
			}
		}
		
		public override int Read(byte[] buffer, int offset, int count)
		{
			throw new NotSupportedException();
		}
		
		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotSupportedException();
		}
		
		public override void SetLength(long value)
		{
			throw new NotSupportedException();
		}
		
		public override void Write(byte[] buffer, int offset, int count)
		{
			// Data that overflows the buffer fills it, sends it as a full chunk and recurses on
			// the rest. With ChunkSize 32768, 30000 bytes buffered and 5000 written, 2768 bytes
			// complete the chunk and 2232 start the next.
			if(_ChunkBufferPosition + count > _ChunkSize){
				int n = _ChunkSize - _ChunkBufferPosition;
				Array.Copy(buffer , offset , _ChunkBuffer , _ChunkBufferPosition , n );
				_ChunkBufferPosition += n;
				_InternalFlush();
				Write(buffer , offset+n , count-n);
			}else{
				Array.Copy(buffer , offset , _ChunkBuffer , _ChunkBufferPosition , count );
				_ChunkBufferPosition += count;
			}
		}
	}
}
