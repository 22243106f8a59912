/*
 * Exposes a read-only window of SizeLimit bytes of another stream, starting at that stream's
 * position when the wrapper is built, so a consumer sees part of a file as if it were a whole
 * stream. Read trims each request so the total read never passes the limit. Position and Seek work
 * in offsets relative to that start and move the inner stream to match.
 */
using System;
using System.IO;
using LoadResources;


namespace NetworkLayer.Utilitaires
{
    /// <summary>
    /// Stream ne lisant pas dans le Stream sous microscope au delà d'une borne donnée
    /// (Très utile pour envoyer une portion de fichier en mode de lecture séquentielle uniquement)
    /// </summary>
    public class ReadLimitStream : Stream
    {
        Stream _InStream;
        long _AuthorisedLenght;
        /// <summary>
        /// Bytes consumed from the window so far, also reported as Position.
        /// </summary>
        long _Readed = 0;
        long _StartPos;

        /// <summary>
        /// Constructeur du Stream
        /// </summary>
        /// <param name="InStream">Stream source</param>
        /// <param name="SizeLimit">Taille maximale du stream</param>
        public ReadLimitStream(Stream InStream, long SizeLimit)
        {
            this._StartPos = InStream.Position;
            this._InStream = InStream;
            this._AuthorisedLenght = SizeLimit;
        }

        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override void Flush()
        {
        }

        public override long Length
        {
            get { return _AuthorisedLenght; }
        }

        public override long Position
        {
            get { return _Readed; }
            // Setting Position goes through Seek from Begin, so it also requires an inner stream
            // that can seek.
            set { _Readed = value; Seek(value, SeekOrigin.Begin); }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            int ret = 0;
            // With a limit of 100 and 90 bytes already read, a request for 50 fails this test and
            // only 10 bytes are asked for. Once 100 bytes are read, later calls return 0 without
            // touching the inner stream.
            if (_Readed + count <= _AuthorisedLenght)
            {
                ret = _InStream.Read(buffer, offset, count);
            }
            else if (_Readed < _AuthorisedLenght)
            {
                ret = _InStream.Read(buffer, offset, (int)(_AuthorisedLenght - _Readed));
            }
            _Readed += ret;
            return ret;
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            switch (origin)
            {
                case SeekOrigin.Begin:
                    // Begin maps offset 0 to the starting position: with a start of 1000, offset
                    // 20 seeks the inner stream to 1020.
                    if ((offset >= 0) && (offset < (_StartPos + _AuthorisedLenght)))
                    {
                        _InStream.Seek(_StartPos + offset, SeekOrigin.Begin);
                    }
                    else
                    {
                        throw new System.ArgumentException(LoadPack.Translate("La position demandée se trouve en dehors du fichier !"));
                    }
                    break;
                case SeekOrigin.Current:
                    if ((offset + _Readed) < (_StartPos + _AuthorisedLenght))
                    {
                        _InStream.Seek(_StartPos + _Readed + offset, SeekOrigin.Begin);
                    }
                    else
                    {
                        throw new System.ArgumentException(LoadPack.Translate("La position demandée se trouve en dehors du fichier !"));
                    }
                    break;
                // End subtracts offset from the end of the window: offset 10 with a start of 1000
                // and a limit of 100 lands at 1090.
                case SeekOrigin.End:
                    if (offset < _AuthorisedLenght)
                    {
                        _InStream.Seek(_StartPos + _AuthorisedLenght - offset, SeekOrigin.Begin);
                    }
                    else
                    {
                        throw new System.ArgumentException(LoadPack.Translate("La position demandée se trouve en dehors du fichier !"));
                    }
                    break;
            }
            // After any accepted seek, _Readed is recomputed from the inner stream's position. The
            // method returns the offset argument, not the new position.
            _Readed = _InStream.Position - _StartPos;
            return offset;
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }
    }
}
