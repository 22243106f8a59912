/*
 * Wraps a stream and forwards reads, writes, seeks, flushes and length calls to it, while Close
 * does nothing. Passing the wrapper to code that disposes its stream, such as a using block or a
 * reader, therefore leaves the inner stream open for its owner to close.
 */
using System.IO;

namespace NetworkLayer.Utilitaires
{
    /// <summary>
    /// Stream redirection that doesn't close the source stream on Close and Dispose calls
    /// </summary>
    public class NonClosingStream : Stream
    {
        /// <summary>
        /// Not owned by the wrapper; the caller stays responsible for disposing it.
        /// </summary>
        Stream SourceStream;
        public NonClosingStream(Stream SourceStream)
        {
            this.SourceStream = SourceStream;
        }

        #region Stream Member

        public override bool CanRead
        {
            get { return SourceStream.CanRead; }
        }

        public override bool CanSeek
        {
            get { return SourceStream.CanSeek; }
        }

        public override bool CanWrite
        {
            get { return SourceStream.CanWrite; }
        }

        public override void Flush()
        {
            SourceStream.Flush();
        }

        public override long Length
        {
            get { return SourceStream.Length; }
        }

        public override long Position
        {
            get
            {
                return SourceStream.Position;
            }
            set
            {
                SourceStream.Position = value;
            }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return SourceStream.Read(buffer, offset, count);
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return SourceStream.Seek(offset, origin);
        }

        public override void SetLength(long value)
        {
            SourceStream.SetLength(value);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            SourceStream.Write(buffer, offset, count);
        }

        /// <summary>
        /// Stream.Dispose calls Close, so this empty override makes both Close and Dispose no-ops;
        /// the wrapped stream is not flushed here either.
        /// </summary>
        public override void Close()
        {
        }

        #endregion
    }
}
