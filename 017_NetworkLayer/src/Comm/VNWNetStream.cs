using LoadResources;
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using NetworkLayer.Utilitaires;

namespace NetworkLayer.Comm
{
    /// <summary>
    /// Stream réseau spécialisé permettant d'écrire proprement sur le réseau en 
    /// fonction des capacités des acteurs
    /// </summary>
    public class VNWNetStream : Stream
    {
        public readonly object WriteSocketAccessSyncObj = new object();

        private const int _InternalBuffersLen = 8192;
        private const int _InternalBufInCharLen = 4096;
        private VNWEndPoint _EndPoint;
        private VNWNetworkWriter _NetworkLayerWriter;

        // Le Stream unique potentiel sur lequel envoyer les informations avant de charger sur le réseau
        private Stream _WritingStream = null;
        private Stream _ZippingStream = null;
        private Stream _EncryptionStream = null;
        private Stream _B64EncodingStream = null;
        private Stream _CRLFShunkStream = null;
        private static readonly byte[] _NewLineArray = new byte[2] { 13, 10 };
        private int _PacketsNoCtrlSend = 0;
        private VNWPacketProperties _CurrentProperties = VNWPacketProperties.Raw;

        /// <summary>
        /// The endpoint must already have a socket and a stats collector, because the writer takes
        /// both here. Raw is the initial packet mode.
        /// </summary>
        public VNWNetStream(VNWEndPoint EndPoint)
        {
            _EndPoint = EndPoint;
            _NetworkLayerWriter = new VNWNetworkWriter(_EndPoint._Socket, _EndPoint._StatsCollector.Send);
            Init(VNWPacketProperties.Raw);
        }

        /// <summary>
        /// Must be called before each packet, because Flush tears the stream chain down. Returns
        /// without building a chain if the socket is gone, and Write then drops data silently.
        /// </summary>
        public void Init(VNWPacketProperties Props)
        {
            try
            {
                if (_EndPoint._Socket == null)
                    return;
                StringBuilder PreEncoding = new StringBuilder();
                _CurrentProperties = Props;

                // Si le paquet contient un identifiant de numéro, le placer devant, mais toujours en clair
                if ((_EndPoint._EndPointCaps.ProtocolFlags & VNWCapabilities.PacketOptions.NP) == VNWCapabilities.PacketOptions.NP)
                {
                    // The counter stays in 0..255 and is printed as two hex digits. After "FF" the
                    // next packet is numbered "00".
                    if (_PacketsNoCtrlSend > 255) _PacketsNoCtrlSend = 0;
                    PreEncoding.Append(string.Format("{0:X2}", _PacketsNoCtrlSend++));
                }

                /// vu qu'on va passer soit en mode BASE64 soit en mode SHUNK
                /// --> on va retirer en amont la protection CRLFProtectedStreamEncoder
                /// Note : ceci ne doit pas être relocalisé en aval du flag NP car il doit forcément être clair 

                if ((Props & (VNWPacketProperties.Crypted | VNWPacketProperties.GZipped)) != 0)
                {
                    // The chain is built from the network side outward: base64, then encryption,
                    // then zip. Data is therefore zipped, then encrypted, then base64-encoded.
                    _CRLFShunkStream = null;
                    _B64EncodingStream = new CryptoStream(_NetworkLayerWriter, new ToBase64Transform(), CryptoStreamMode.Write);
                    _WritingStream = _B64EncodingStream;
                    PreEncoding.Append("*base64* ");
                    // The numeric packet properties follow the marker, so the receiver knows which
                    // layers to undo.
                    PreEncoding.Append((int)Props);
                    PreEncoding.Append(" ");

                    // Si le paquet doit être crypté, construire le flux nécessaire dans l'ordre
                    if ((Props & VNWPacketProperties.Crypted) != 0)
                    {
                        // Si la capacité n'existe pas, il y a erreur et on doit envoyer une exception
                        SymmetricAlgorithm CryptProvider = _EndPoint._EndPointCaps._CryptProvider;
                        if (CryptProvider == null)
                        {
                            throw new VNWPacketCryptMissingKeyException();
                        }

                        // A Crypted packet without a provider throws. The catch below then closes
                        // the endpoint.
                        _EncryptionStream = new CryptoStream(_WritingStream, CryptProvider.CreateEncryptor(), CryptoStreamMode.Write);
                        _WritingStream = _EncryptionStream;
                    }
                    else
                    {
                        _EncryptionStream = null;
                    }

                    // Si le paquet doit être zippé, construire le flux nécessaire
                    if ((Props & VNWPacketProperties.GZipped) != 0)
                    {
                        _ZippingStream = new GZipStream(_WritingStream, CompressionMode.Compress);
                        _WritingStream = _ZippingStream;
                    }
                    else
                    {
                        _ZippingStream = null;
                    }
                }
                else
                {
                    // Le mode brut permet de passer tout en l'état
                    if ((Props & VNWPacketProperties.Raw) != 0)
                    {
                        _CRLFShunkStream = null;
                        _WritingStream = _NetworkLayerWriter;
                    }
                    else
                    {
                        // On passe par un stream intermédiaire considérant qu'il est possible que le paquet comprenne un CR ou LF qui pollue l'envoi
                        _CRLFShunkStream = new CRLFProtectedStreamEncoder(_NetworkLayerWriter, "&~/:");
                        // Non-raw plain packets are escaped, so a CR or LF in the payload cannot
                        // be mistaken for the CRLF terminator written by Flush.
                        _WritingStream = _CRLFShunkStream;
                    }

                    _ZippingStream = null;
                    _B64EncodingStream = null;
                    _EncryptionStream = null;
                }

                if (PreEncoding.Length > 0)
                {
                    // The header goes straight to the network writer, bypassing the chain, so it
                    // stays in clear ahead of the payload.
                    _NetworkLayerWriter.Write(PreEncoding);
                }
            }
            catch (Exception e)
            {
                // Any failure while preparing a packet closes the whole endpoint.
                _EndPoint.Close();
                throw new Exception(LoadPack.Translate("Erreur à l'écriture sur le support réseau"), e);
            }
        }

        #region "Supports de l'abstract"

        public override bool CanRead
        {
            get
            {
                return true;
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

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// déclencher un envoi de packet avec les paramétrages actualisés par SendPacketProperties
        /// </summary>
        /// <remarks>
        /// ATTENTION! en cas d'erreur, cette fonction provoque la fermeture automatique de la connexion
        /// </remarks>
        public override void Write(byte[] buffer, int offset, int count)
        {
            try
            {
                if (_EndPoint._Socket == null || _WritingStream == null)
                    return;

                _WritingStream.Write(buffer, offset, count);
                // Volume counts payload bytes before zip, encryption and base64. VolumeTransmitted
                // in the writer counts what actually went out.
                _EndPoint._StatsCollector.Send.Volume.Collect(count);
            }
            catch (Exception e)
            {
                _EndPoint.Close();
                throw new Exception(LoadPack.Translate("Erreur à l'écriture sur le support réseau"), e);
            }
        }

        public void Write(byte[] buffer)
        {
            Write(buffer, 0, buffer.Length);
        }
        #endregion

        public void Write(StringBuilder Msg)
        {
            Encoder Encoder = Encoding.UTF8.GetEncoder();
            int MsgLen = Msg.Length;
            if (MsgLen > 0)
            {
                char[] Buffer = new char[_InternalBufInCharLen];
                // 4096 chars encode to at most 16384 UTF-8 bytes, plus 4 for a surrogate held over
                // from the previous chunk.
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
                    // Flush is requested only on a short chunk, so a surrogate pair split at a
                    // 4096-char boundary is kept by the encoder. The loop stops after a pass that
                    // yields no bytes. Example: 5000 chars run as 4096, then 904, then an empty
                    // pass.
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
            byte[] Buffer = new byte[_InternalBuffersLen];
            int AlreadyRead = 0;
            int BufferLen = Buffer.Length;
            do
            {
                AlreadyRead = Stream.Read(Buffer, 0, BufferLen);
                if (AlreadyRead > 0)
                {
                    Write(Buffer, 0, AlreadyRead);
                }
            }
            while (AlreadyRead > 0);
        }

        public void Clean()
        {
            try
            {
                // Each Close pushes that layer's trailing bytes into the next one, such as the
                // gzip trailer or the final cipher block. Outer layers must therefore close first.
                if (_CRLFShunkStream != null)
                {
                    _CRLFShunkStream.Close();
                    _CRLFShunkStream = null;
                }

                if (_ZippingStream != null)
                {
                    _ZippingStream.Close();
                    _ZippingStream = null;
                }

                if (_EncryptionStream != null)
                {
                    _EncryptionStream.Close();
                    _EncryptionStream = null;
                }

                if (_B64EncodingStream != null)
                {
                    _B64EncodingStream.Close();
                    _B64EncodingStream = null;
                }

                // With the chain gone, Write ignores data until the next Init.
                _WritingStream = null;
            }
            catch
            {

            }
        }

        /// <summary>
        /// ferme le flux sans faire mention si il y a une erreur d'écriture
        /// </summary>
        public override void Flush()
        {
            try
            {
                // Si la connexion réseau est ok, envoyer les données accumulées
                if (_EndPoint._Socket != null)
                {
                    try
                    {
                        if (_CRLFShunkStream != null)
                            _CRLFShunkStream.Flush();
                        if (_ZippingStream != null)
                            _ZippingStream.Flush();
                        if (_EncryptionStream != null)
                            _EncryptionStream.Flush();
                        if (_B64EncodingStream != null)
                            _B64EncodingStream.Flush();
                    }
                    finally
                    {
                        // The final compressed and encrypted bytes are only emitted when Clean
                        // closes the layers, so it must run before the terminator is written.
                        Clean();
                    }

                    // Hors mode brut, toujours envoyer cette séquence de fin permettant de signaler à l'autre acteur que le paquet se termine à ce stade
                    if ((_CurrentProperties & VNWPacketProperties.Raw) == 0)
                        _NetworkLayerWriter.Write(_NewLineArray, 0, _NewLineArray.Length);

                    // The terminator sits in the writer's buffer after the payload, and only this
                    // call puts the packet on the socket.
                    _NetworkLayerWriter.Flush();

                    _EndPoint._StatsCollector.Send.Qty.Collect(1L);
                    if ((_CurrentProperties & VNWPacketProperties.Crypted) != 0) _EndPoint._StatsCollector.Send.QtyCrypt.Collect(1L);
                    if ((_CurrentProperties & VNWPacketProperties.GZipped) != 0) _EndPoint._StatsCollector.Send.QtyZip.Collect(1L);
                    // A packet counts as regular only when it is neither crypted nor zipped. One
                    // zipped and crypted packet increments both QtyZip and QtyCrypt.
                    if ((_CurrentProperties & (VNWPacketProperties.Crypted | VNWPacketProperties.GZipped)) == 0) _EndPoint._StatsCollector.Send.QtyRegular.Collect(1L);
                }
            }
            catch (Exception e)
            {
                // Fermer la liaison
                _EndPoint.Close();

                // Si l'écriture est impossible sur un socket bloquant, c'est que l'autre extrémité a raccroché ou qu'il y a un problème
                throw new Exception(LoadPack.Translate("Erreur à l'écriture sur le support réseau"), e);
            }
        }

        public override void Close()
        {
            try
            {
                // Closing the layers may still write their trailing bytes into the writer. All
                // errors are ignored.
                Clean();

                // Sauver la destruction pour le cas des terminaux passifs
                try
                {
                    if (_NetworkLayerWriter != null)
                        _NetworkLayerWriter.Close();
                }
                catch
                {

                }

                base.Close();
            }
            catch
            {

            }
        }
    }
}
