using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using NetworkLayer.Comm;
using Renci.SshNet;
using logger;

namespace NetworkLayer.Utilitaires
{
	/// <summary>
	/// Description résumée de AStreamReader.
	/// </summary>
	public class AStreamReader
	{
		/// <summary>
		/// Lines are cut at any LF or CR; a CRLF pair counts as one break, and the CR or LF half of
		/// a pair split across two buffer loads is skipped by the next load.
		/// </summary>
		private byte[] _Buffer = new byte[256];
		private Boolean _LectureNormale = true;
		private Boolean _EndOfFile = false;
		public bool EndOfStream{
			get {
				// The last load may still hold unread lines.
				return _EndOfFile && (_LectureNormale ? _PositionInBuffer >= _BufferValidLen : _PositionInBuffer < 0);
			}
		}
		
		private int _PositionInBuffer = 0;
		private int _BufferValidLen = 0;
		private bool _IgnoreNextLF = false;
		private System.Text.Decoder _StringDecoder;
		
		private System.IO.Stream _BaseStream;
		private Boolean _Inited = false;
		
		/// <summary>
		/// The file is opened with FileShare.ReadWrite, so another process may keep writing to it
		/// while it is read.
		/// </summary>
		public AStreamReader(string Path):this(new FileStream(Path , FileMode.Open , FileAccess.Read , FileShare.ReadWrite))
		{
		}
		public AStreamReader(Stream BaseStream)
		{
			_StringDecoder = System.Text.Encoding.UTF8.GetDecoder();
			_BaseStream = BaseStream;
			// Backward reading seeks relative to the current position, so a stream that cannot
			// seek is refused here.
			if(_BaseStream.CanSeek == false)
				throw new ArgumentException("AStreamReader nécessite un flux qui supporte le positionnage...");
		}
		
		/// <summary>
		/// Takes effect on the next Restart; until then the stream stays where it is and the buffer
		/// is emptied.
		/// </summary>
		public void Revert()
		{
			//Inverse le sens de lecture
			_LectureNormale = !_LectureNormale;
			//Réinitialise le buffer de données
			_BufferValidLen = 0;
			_IgnoreNextLF = false;
		}
		
		public void Restart()
		{
			if(_LectureNormale)
				_BaseStream.Seek(0 , SeekOrigin.Begin);
			else{
				_BaseStream.Seek(0 , SeekOrigin.End);
			}
			_Inited = true;
			_EndOfFile = false;
			_BufferValidLen = 0;
			_PositionInBuffer = 0;
			_IgnoreNextLF = false;
			_StringDecoder.Reset();
			// Reading backward from the end first swallows a line break that ends the file, so
			// a file ending in a newline does not give an empty first line.
			if(!_LectureNormale && _BaseStream.Length > 0){
				_BaseStream.Seek(-1 , SeekOrigin.End);
				int lastByte = _BaseStream.ReadByte();
				if(lastByte == 10 || lastByte == 13)
					ReadBackward();
			}
		}
		
		public String ReadLine()
		{
			if(!_Inited)
				Restart();
			if(_LectureNormale)
				return ReadForward();
			else
				return ReadBackward();
		}
		
		private String ReadBackward()
		{
			List<byte> BufferTransfert = new List<byte>();
			while(!_EndOfFile || _PositionInBuffer >= 0){
				int dbg_position = _PositionInBuffer;
				bool b_lineend=false;

				// Scans from right to left. The position goes to -1 when it runs off the start of
				// the buffer.
				while(!b_lineend && _PositionInBuffer>=0 && _BufferValidLen>0){
					if( _Buffer[_PositionInBuffer]==10 || _Buffer[_PositionInBuffer]==13){
						b_lineend=true;
						break;
					}
					_PositionInBuffer--;
				}
				int newpos = _PositionInBuffer+1;
				// Example: position 9 at entry, break found at 4, so the bytes from 5 to 9 (5
				// bytes) go before what was already collected.
				int copylen = dbg_position - newpos + 1;
				if (copylen > 0){
					byte[] newbuf = new byte[copylen];
					Array.Copy(_Buffer , newpos , newbuf , 0, copylen);
					BufferTransfert.InsertRange(0 , newbuf);
				}
				if (b_lineend){
					_PositionInBuffer--;
					if( _PositionInBuffer>=0 ){
						// Walking backward, an LF comes first, so a CR just before it is part of
						// the same break.
						if( _Buffer[_PositionInBuffer]==13 ){
							_PositionInBuffer--;
						}
					}else{
						// The break sat at the start of the buffer, so a CR ending the previous
						// load belongs to it.
						_IgnoreNextLF=true;
					}
					if (BufferTransfert.Count > 0){
						char[] buf = new char[BufferTransfert.Count];
						// The bytes are decoded with flush true because the whole line has been
						// collected.
						int charLen = _StringDecoder.GetChars(BufferTransfert.ToArray() , 0 , BufferTransfert.Count , buf , 0 , true);
						return new String(buf, 0 ,charLen);
					}else{
						return String.Empty;
					}
				}else{
					//On n'a rien trouvé -> soit on arrive en fin de fihier, soit on doit rafraichir
					if(_EndOfFile){
						//On est déja en fin de fichier, et on n'a rien trouvé -> C'est la fin
						break;
					}
					int amt = 0;
					// Loads at most one buffer of bytes, and fewer near the start of the file.
					if( _BaseStream.Position >= _Buffer.Length ){
						amt=_Buffer.Length;
					}else{
						amt=(int)_BaseStream.Position;
					}
					//On se déplace AVANT le buffer rechargé
					_BaseStream.Seek(-amt,SeekOrigin.Current);
					//On lit le buffer vers le début + on replace le pointeur en début de buffer
					_BufferValidLen = _BaseStream.Read( _Buffer, 0, amt );
					// The second seek puts the stream back at the start of the loaded block, so
					// the next load ends where this one begins.
					_BaseStream.Seek(- amt,SeekOrigin.Current);
					//On se positionne à la fin des données lues
					_PositionInBuffer = _BufferValidLen-1;
					if (_IgnoreNextLF) {
						if (_Buffer[_PositionInBuffer] == 13) {
							_PositionInBuffer--;
						}
					}
					_IgnoreNextLF = false;
					// A short load means the start of the file was reached. That load is still
					// scanned before the loop stops.
					if( amt < _Buffer.Length ){
						_EndOfFile=true;
					}
				}

			}
			// The collected bytes, if any, are the first line of the file.
			if (BufferTransfert.Count > 0){
				char[] buf = new char[BufferTransfert.Count];
				int charLen = _StringDecoder.GetChars(BufferTransfert.ToArray() , 0 , BufferTransfert.Count , buf , 0 , true);
				return new String(buf, 0 ,charLen);
			}
			return String.Empty;
			
		}
		
		private String ReadForward()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			char[] buf = new Char[_Buffer.Length];
			//Début d'un readline
			while(!_EndOfFile || _PositionInBuffer < _BufferValidLen){
				int dbg_position = _PositionInBuffer;
				bool b_lineend = false;
				while(!b_lineend && _PositionInBuffer < _BufferValidLen){
					if(_Buffer[_PositionInBuffer] == 10 || _Buffer[_PositionInBuffer] == 13){
						b_lineend = true;
						break;
					}
					_PositionInBuffer ++;
				}
				int copylen = _PositionInBuffer - dbg_position;
				if(copylen > 0){
					// Flush is false so a multi-byte character cut by the buffer edge is kept in
					// the decoder for the next load.
					int charLen = _StringDecoder.GetChars(_Buffer , dbg_position , copylen , buf , 0 , false);
					if(charLen > 0)
						sb.Append(buf , 0 , charLen);
				}
				if(b_lineend){
					//Saute les LF et CR
					_PositionInBuffer++;
					if(_PositionInBuffer < _BufferValidLen){
						if(_Buffer[_PositionInBuffer] == 10)
							_PositionInBuffer ++;
					}else{
						// A CR at the end of the buffer may pair with an LF at the start of the
						// next load.
						_IgnoreNextLF = true;
					}
					return sb.ToString();
				}
				if(_EndOfFile){
					// Bytes after the last break, with no break following them, are the last line.
					return sb.ToString();
				}
				_BufferValidLen = _BaseStream.Read(_Buffer , 0 , _Buffer.Length);
				_PositionInBuffer = 0;//Repositionne le pointeur de lecture !
				if(_IgnoreNextLF){
					if(_Buffer[0] == 10)
						_PositionInBuffer ++;
				}
				_IgnoreNextLF = false;
				// A short read is taken as the end of the file.
				if(_BufferValidLen < _Buffer.Length){
					_EndOfFile = true;
				}
			}
			// A last line that ends at the buffer's edge is complete when the next load is empty.
			return sb.ToString();
			//Fin d'un readline
		}
		
		public void Close()
		{
			_BaseStream.Close();
		}
	}
}
