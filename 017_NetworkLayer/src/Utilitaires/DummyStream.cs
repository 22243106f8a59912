/*
 * Stream that accepts and discards every write, reads nothing, and reports a seekable stream of
 * length and position zero, for code that needs a stream to write to without keeping the output.
 */
using System.IO;

namespace NetworkLayer.Utilitaires
{
	public class DummyStream : System.IO.Stream
	{
		public override bool CanRead {
			get {
				return false;
			}
		}
		public override bool CanSeek {
			get {
				return true;
			}
		}
		public override bool CanWrite {
			get {
				return true;
			}
		}
		public override void Flush() {
			
		}
		public override long Length {
			get {
				return 0;
			}
		}
		public override long Position {
			get {
				return 0;
			}
			set {
				
			}
		}
		public override int Read(byte[] buffer, int offset, int count) {
			return 0;
		}
		public override long Seek(long offset, SeekOrigin origin) {
			return 0;
		}
		public override void SetLength(long value) {
		}
		public override void Write(byte[] buffer, int offset, int count) {
		}
	}
}
