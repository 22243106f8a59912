/*
 * Counts the bytes that pass through a wrapped stream: Readed adds what each Read actually
 * returned, and Written adds the count of each completed Write. All other members forward to
 * BaseStream, and Close closes the wrapped stream too. The counters are plain fields with no
 * locking, and seeking does not change them.
 */
using System.IO;

namespace NetworkLayer.Utilitaires
{
    /// <summary>
    /// Stream utilisé pour le calcul des statistiques de transfert de fichiers
    /// </summary>
    public class StatsStream : Stream
    {
        /// <summary>
        /// Internal, so code elsewhere in the assembly can read or reset the counters directly.
        /// </summary>
        internal long _Readed=0, _Written=0;

        public readonly Stream BaseStream;
        

        /// <summary>
        /// Nombre octets lus
        /// </summary>
        public long Readed
        {
            get
            {
                return _Readed;
            }
        }
        /// <summary>
        /// Nombre d'octets écrits
        /// </summary>
        public long Written
        {
            get
            {
                return _Written;
            }
        }

        #region Surcharges
        public override bool CanRead
        {
            get { return BaseStream.CanRead; }
        }

        public override bool CanSeek
        {
            get { return BaseStream.CanSeek; }
        }

        public override bool CanWrite
        {
            get { return BaseStream.CanWrite; }
        }

        public override void Flush()
        {
            BaseStream.Flush();
        }

        public override long Length
        {
            get { return BaseStream.Length; }
        }

        public override long Position
        {
            get
            {
                return BaseStream.Position;
            }
            set
            {
                BaseStream.Position = value;
            }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            int ret = 0;
            try
            {
                ret = BaseStream.Read(buffer, offset, count);
            }
            finally
            {
                // Adds the bytes actually read; nothing is added when the read throws.
                _Readed += ret;
            }
            return ret;
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return BaseStream.Seek(offset, origin);
        }

        public override void SetLength(long value)
        {
            BaseStream.SetLength(value);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            BaseStream.Write(buffer, offset, count);
            // Counted only after the inner Write returns, so a Write that throws adds nothing.
            _Written += count;
        }

        /// <summary>
        /// Unlike NonClosingStream, closing this wrapper also closes BaseStream.
        /// </summary>
        public override void Close()
        {
            BaseStream.Close();
        }
        #endregion

        public StatsStream(Stream baseStream)
        {
            BaseStream = baseStream;
        }
    }
}
