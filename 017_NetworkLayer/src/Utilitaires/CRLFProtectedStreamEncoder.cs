/*
 * Wraps a stream so that CR and LF bytes never reach it raw: Write replaces each one with an
 * escape prefix followed by 'r' or 'n', and Read turns those sequences back into single CR and LF
 * bytes. Writes go straight to BaseStream. Reads pass through an internal buffer that
 * DecodeReadBuffer decodes, and it keeps back any tail that may be a sequence split across reads.
 */
using System;
using System.Text;
using System.IO;

namespace NetworkLayer.Utilitaires
{
	/// <summary>
	/// Description résumée de CRLFProtectedStreamEncoder.
	/// </summary>
	public class CRLFProtectedStreamEncoder : Stream
	{
		private byte[] _EscapeSequenceLF;
		private byte[] _EscapeSequenceCR;
		private int _EscapeSequenceLen;
		public readonly Stream BaseStream;
		
		/// <summary>
		/// Builds the two full escape sequences as the prefix plus one letter. With prefix "%%", CR
		/// becomes "%%r" and LF becomes "%%n", so _EscapeSequenceLen is 3.
		/// </summary>
		public CRLFProtectedStreamEncoder(Stream BaseStream , byte[] EchapSequence)
		{
			this.BaseStream = BaseStream;
			int EchapLen = EchapSequence.Length;
			_EscapeSequenceLen = EchapLen + 1;
			_EscapeSequenceCR = new byte[_EscapeSequenceLen];
			_EscapeSequenceLF = new byte[_EscapeSequenceLen];
			Array.Copy(EchapSequence , _EscapeSequenceCR , EchapLen);
			Array.Copy(EchapSequence , _EscapeSequenceLF , EchapLen);
			_EscapeSequenceCR[EchapLen] = (byte)'r';
			_EscapeSequenceLF[EchapLen] = (byte)'n';
		}
		
		/// <summary>
		/// The string prefix is turned into bytes with ASCII, so characters outside ASCII do not
		/// keep their value.
		/// </summary>
		public CRLFProtectedStreamEncoder(Stream BaseStream , String EchapSequence) : this(BaseStream , System.Text.Encoding.ASCII.GetBytes(EchapSequence))
		{
			
		}

		public override bool CanRead {
			get {
				return true;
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
		

		byte[] _ReadBuffer;
		int _ReadBufferValidLen;
		int DecodeReadBuffer(byte[] OutBuffer , int offset , int count , bool Finalize)
		{
			int ByteWritten = 0;
			int len , ptr = 0 , ptr_start = 0;
			// Only positions where a whole escape sequence still fits are tested, so the last few
			// bytes wait for more data unless Finalize is set.
			while( ptr <= _ReadBufferValidLen - _EscapeSequenceLen && count > 0){
				bool found_cr = true , found_lf = true;
				for(int k = 0; k < _EscapeSequenceLen; k++){
					byte c = _ReadBuffer[ptr+k];
					if(c != _EscapeSequenceLF[k]){
						found_lf = false;
						if(!found_cr)
							break;
					}
					if(c != _EscapeSequenceCR[k]){
						found_cr = false;
						if(!found_lf)
							break;
					}
				}
				// On a match, the plain bytes since ptr_start are copied first, then the single CR
				// or LF replaces the whole sequence.
				if(found_cr | found_lf){
					len = ptr - ptr_start;
					if(len > 0){
						Array.Copy(_ReadBuffer , ptr_start , OutBuffer , offset , len);
						offset += len;
					}
					if(found_cr){
						OutBuffer[offset++] = (byte)'\r';
					}else{
						OutBuffer[offset++] = (byte)'\n';						
					}
					count--;
					ByteWritten += len + 1;
					ptr += _EscapeSequenceLen;
					ptr_start = ptr;
				}else{
					count--;
					ptr ++;
				}
			}
			len = ptr - ptr_start;
			if(len > 0){
				Array.Copy(_ReadBuffer , ptr_start , OutBuffer , offset , len);
				offset += len;
				ByteWritten += len;
			}
			// At end of data the held-back tail is shorter than an escape sequence and cannot be
			// one, so it is copied as plain bytes, up to count.
			if(Finalize && count > 0){
				len = _ReadBufferValidLen - ptr;
				if(len > count){
					Array.Copy(_ReadBuffer , ptr , OutBuffer , offset , count);
					ByteWritten += count;
					ptr += count;
				}else if(len > 0){
					Array.Copy(_ReadBuffer , ptr , OutBuffer , offset , len);
					ByteWritten += len;
					ptr += len;
				}
			}
			// Unconsumed bytes move to the front of a new buffer of the same size, so the next
			// refill appends after them.
			_ReadBufferValidLen = _ReadBufferValidLen - ptr;
			if(_ReadBufferValidLen > 0){
				byte[] NewBuffer = new byte[_ReadBuffer.Length];
				Array.Copy(_ReadBuffer , ptr , NewBuffer , 0 , _ReadBufferValidLen);
				_ReadBuffer = NewBuffer;
			}
			return ByteWritten;
		}
		/// <summary>
		/// Allocates the 8192-byte buffer on first use, then alternates between topping it up from
		/// BaseStream and decoding into the caller's buffer. Once BaseStream returns no bytes, it
		/// decodes the rest with Finalize set.
		/// </summary>
		public override int Read(byte[] buffer , int offset , int count)
		{
			if(_ReadBuffer == null){
				_ReadBuffer = new byte[8192];
				_ReadBufferValidLen = 0;
			}
			int ByteWritten = 0;
			while(count > 0){
				//Corrige le buffer existant
				int maxread =  _ReadBuffer.Length - _ReadBufferValidLen ;
				if( maxread > 0){
					int readcnt = BaseStream.Read(_ReadBuffer , _ReadBufferValidLen , maxread);
					if(readcnt == 0){
						//Plus de data ... derniere passe de correction de buffer puis sortie
						if(_ReadBufferValidLen > 0)
							ByteWritten += DecodeReadBuffer(buffer , offset , count , true);
						return ByteWritten;
					}
					_ReadBufferValidLen += readcnt;
				}
				//Décode le buffer existant
				int len = DecodeReadBuffer(buffer , offset , count , false);
				count -= len;
				offset += len;
				ByteWritten += len;
			}
			return ByteWritten;
		}
		
		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotSupportedException();
		}
		
		public override void SetLength(long value)
		{
			throw new NotSupportedException();
		}
		
		/// <summary>
		/// Plain bytes are written in runs: ptr marks the start of the current run and offset the
		/// byte being tested. With prefix "%%", writing "ab\ncd" sends "ab", then "%%n", then "cd".
		/// </summary>
		public override void Write(byte[] buffer, int offset, int count)
		{
			int ptr = offset;
			while(count > 0){
				byte b = buffer[offset];
				if(b == '\n'  || b == '\r'){
					int l = offset-ptr;
					if(l > 0){
						BaseStream.Write(buffer , ptr , l);
					}
					if(b == '\n')
						BaseStream.Write(_EscapeSequenceLF , 0 , _EscapeSequenceLen);
					else
						BaseStream.Write(_EscapeSequenceCR , 0 , _EscapeSequenceLen);
					ptr = offset = offset + 1;
				}else
					offset ++;
				count --;
			}
			int n = offset - ptr;
			if(n > 0){
				BaseStream.Write(buffer , ptr , n);
			}
		}
		public override void Flush()
		{
		}
	}
}
