/*
 * Buffers outgoing bytes in a fixed 5808-byte array and pushes them to a blocking socket on Flush,
 * retrying partial sends and recording the bytes actually sent into a VNWLinkStats. VNWNetStream
 * uses it as the innermost stream beneath its base64, encryption, gzip or CR/LF layers, and also
 * writes its plain prefix straight to it. Nothing reaches the socket until Flush is called or a
 * Write finds the buffer already full.
 */
using LoadResources;
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace NetworkLayer.Comm
{
    class VNWNetworkWriter : Stream
    {
        private const int _InternalBufInCharLen = 4096;
        private NetworkLayer.Stats.VNWLinkStats _Stats;
        private const int _SendTimeOutSecs = 30;
        public const int WriteBufferSize = 5808;
        private byte[] _Buffer;
        private int _NBuffer;
        private Socket _Socket;

        /// <summary>
        /// Both public constructors chain to the private one for the buffer, then force blocking
        /// mode with a send timeout of 30 seconds (30 × 1000 ms).
        /// </summary>
        public VNWNetworkWriter(System.Net.Sockets.Socket clientSocket, Stats.VNWLinkStats Stats) : this(Stats)
        {
            _Socket = clientSocket;
            _Socket.Blocking = true;
            _Socket.SendTimeout = Convert.ToInt32(_SendTimeOutSecs * 1000);
        }

        public VNWNetworkWriter(System.Net.Sockets.TcpClient clientTcp, Stats.VNWLinkStats Stats) : this(Stats)
        {
            _Socket = clientTcp.Client;
            _Socket.Blocking = true;
            _Socket.SendTimeout = Convert.ToInt32(_SendTimeOutSecs * 1000);
        }

        private VNWNetworkWriter(NetworkLayer.Stats.VNWLinkStats Stats)
        {
            _Stats = Stats;
            _Buffer = new byte[WriteBufferSize];
            _NBuffer = 0;
        }

        public override void Flush()
        {
            // Sends from offset nb until the whole buffer is out. Each partial send costs one try
            // and a 10 ms sleep, so after 3000 tries (about 30 seconds of sleeping) a
            // TimeoutException is thrown. If an exception escapes, _NBuffer is left unchanged and
            // the stats are not updated.
            if (_NBuffer > 0)
            {
                int nb = 0;
                int nbtry = 0;
                while (nb < _NBuffer)
                {
                    int bs = _Socket.Send(_Buffer, nb, _NBuffer - nb, SocketFlags.None);
                    if (bs < 0)
                    {
                        throw new System.IO.IOException(LoadPack.Translate("Impossible d'envoyer des données sur le réseau !"));
                    }
                    nb += bs;
                    if (nb < _NBuffer)
                    {
                        nbtry += 1;
                        if (nbtry > 3000)
                        {
                            throw new System.TimeoutException(LoadPack.Translate("Impossible d'envoyer des données sur le réseau (trop de temps passé à essayer d'envoyer sans succès) !"));
                        }
                        System.Threading.Thread.Sleep(10);
                    }
                }

                // Counted only after every buffered byte was sent, so it holds the raw volume
                // after any compression or encoding done by the layers above.
                _Stats.VolumeTransmitted.Collect(_NBuffer);
                _NBuffer = 0;
            }
        }

        #region "Gestion des fonctions de basse PAC"
        public override bool CanRead
        {
            get
            {
                return false;
            }
        }

        public override bool CanSeek
        {
            get
            {
                return false;
            }
        }

        public override bool CanWrite
        {
            get
            {
                return true;
            }
        }

        public override long Length
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        public override long Position
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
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
            while (count > 0)
            {
                // A full buffer is sent only when more data arrives, so the last chunk stays
                // buffered until Flush. Writing 6000 bytes into an empty buffer copies 5808, sends
                // them on the next pass, then keeps 192.
                if (_NBuffer == WriteBufferSize)
                    Flush();
                int sz = WriteBufferSize - _NBuffer;
                if (sz > count) sz = count;
                Array.Copy(buffer, offset, _Buffer, _NBuffer, sz);
                _NBuffer += sz;
                offset += sz;
                count -= sz;
            }
        }
        #endregion

        public void Write(StringBuilder Msg)
        {
            Encoder Encoder = Encoding.UTF8.GetEncoder();
            int MsgLen = Msg.Length;
            if (MsgLen > 0)
            {
                char[] Buffer = new char[_InternalBufInCharLen];
                byte[] EncodedBuffer = new byte[(_InternalBufInCharLen * 4) + 4];

                int Start = 0;
                int EncodedLen;
                do
                {
                    int WorkingLen;
                    if (MsgLen > _InternalBufInCharLen)
                    {
                        WorkingLen = _InternalBufInCharLen;
                    }
                    else
                    {
                        WorkingLen = MsgLen;
                    }

                    Msg.CopyTo(Start, Buffer, 0, WorkingLen);
                    // Each chunk is at most 4096 chars, and the output array holds 4 bytes per
                    // char plus 4, which is enough for any UTF-8 result. The encoder is told to
                    // flush only on a chunk shorter than 4096, so a surrogate pair split across
                    // chunks is kept. For 5000 chars the passes are 4096 and 904, then an empty
                    // pass that returns 0 bytes ends the loop.
                    EncodedLen = Encoder.GetBytes(Buffer, 0, WorkingLen, EncodedBuffer, 0, WorkingLen != _InternalBufInCharLen);

                    Start += WorkingLen;
                    MsgLen -= WorkingLen;

                    if (EncodedLen > 0)
                    {
                        Write(EncodedBuffer, 0, EncodedLen);
                    }
                }
                while (EncodedLen > 0);
            }
        }

        public void Write(Stream Stream)
        {
            byte[] Buffer = new byte[8192];
            int AlreadyRead = 0;
            int BufferLen = Buffer.Length;
            do
            {
                // Copies the source in 8192-byte reads until Read returns 0; the data is buffered,
                // not flushed.
                AlreadyRead = Stream.Read(Buffer, 0, BufferLen);
                if (AlreadyRead > 0)
                {
                    Write(Buffer, 0, AlreadyRead);
                }
            }
            while (AlreadyRead > 0);
        }
    }
}
