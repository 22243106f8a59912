/*
 * Converts packets to and from the line-based text form exchanged over streaming channels, and
 * decodes incoming lines back into packets. The static Build methods create outgoing packets of
 * four kinds: query, notice, response and protocol-options change. A Raw variant writes no command
 * line at all. Export writes the command line to a VNWNetStream after choosing the GZipped and
 * Crypted flags from the destination's capabilities, then raises StreamWrite. BuildFromNetworkMsg
 * works the other way: it base64-decodes, decrypts and gunzips a "*base64*" envelope when present,
 * restores escaped line breaks, and sorts the text by its first character into a packet type.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Xml;
using NetworkLayer.Utilitaires;
using logger;

namespace NetworkLayer.Comm
{
    // ----------------------------------------------------------
    // Classe de gestion de paquet de communication réseaux (generique)
    //     Gestion de la signalisation simplifié version 2.0 (10/06/03)
    //     Utilisable par tous les canaux en streaming
    // -------------------------------------
    public class VNWPacket
    {
        /// <summary>
        /// Marks an escaped line break in incoming text: this sequence followed by 'r' or 'n'
        /// becomes "\r" or "\n" in BuildFromNetworkMsg, so "a&amp;~/:nb" reads back as "a",
        /// newline, "b".
        /// </summary>
        public const string EscapeSequence = "&~/:";
        /// Taille maximale d'un paquet une fois dézippé : au-delà le paquet est refusé comme données zippées incorrectes
        private const int MaxUnzippedSize = 256 * 1024 * 1024;

        /// <summary>
        /// Payload of StreamWrite: the packet being exported and the stream it was written to, so a
        /// handler can add its own content after the command line.
        /// </summary>
        public class StreamWriteEventArgs
        {
            public readonly VNWPacket Packet;
            public readonly VNWNetStream OutputStream;

            internal StreamWriteEventArgs(VNWPacket Source, VNWNetStream OutputStream)
            {
                this.Packet = Source;
                this.OutputStream = OutputStream;
            }
        }
        public delegate void StreamWriteEventHandler(StreamWriteEventArgs Args);

        /// <summary>
        /// Raised at the end of Export for every packet type, including Raw packets, which write no
        /// line themselves.
        /// </summary>
        public event StreamWriteEventHandler StreamWrite;

        #region Déclaration des méthodes

        private int _iResponse;
        private int _NoCtrlPacket;
        private VNWCrypting Encryption;
        private VNWPacketProperties _PacketProperties;
        /// <summary>
        /// Stays Invalid until a Build method or the parser sets it; exporting a non-raw packet
        /// still in this state throws VNWPacketUnmanagedException.
        /// </summary>
        private VNWTypePacket _type = VNWTypePacket.Invalid;
        private StringBuilder _Data = new StringBuilder();
        private String _Query = "";
        /// <summary>
        /// With Auto, Export compresses only when the data is longer than the destination's
        /// SupportZipping threshold.
        /// </summary>
        private VNWZipping Zipping = VNWZipping.Auto;

        public VNWPacket()
        {
            // Constructeur "vide"
        }

        /// <summary>
        /// Doubles every single quote, so "l'eau" becomes "l''eau"; a null Entry throws
        /// NullReferenceException.
        /// </summary>
        public static String SQLSanitize(String Entry)
        {
            // Fonction qui nettoie la requete SQL pour éviter les "seconds ordres"
            return Entry.Replace("'", "''");
        }

        #endregion

        #region Déclaration des Propriétés

        public void SetEncryption(VNWCrypting Method)
        {
            Encryption = Method;
        }

        public void SetZipping(VNWZipping Method)
        {
            Zipping = Method;
        }

        // --- INFORMATION

        public int NoCtrlPacket
        {
            get
            {
                return _NoCtrlPacket;
            }
        }

        public VNWTypePacket Type
        {
            get
            {
                return _type;
            }
        }

        public String Query
        {
            get
            {
                return _Query;
            }
        }

        public int iResponse
        {
            get
            {
                return _iResponse;
            }
        }

        public VNWPacketProperties Properties
        {
            get
            {
                return _PacketProperties;
            }
        }

        public String Data
        {
            get
            {
                return _Data.ToString();
            }
        }

        /// <summary>
        /// Counts characters in the StringBuilder; the UTF-8 byte count of non-ASCII text can be
        /// larger.
        /// </summary>
        public int DataSize
        {
            // bytes
            get
            {
                return _Data.Length;
            }
        }

        #endregion

        // Méthodes à utiliser en sortie du Stream ou en entrée dans "waitquery"
        #region Méthodes HORS-LIGNES

        public void Export(VNWNetStream OutputStream, VNWCapabilities EndPointCaps)
        {
            // Export d'une paquet sous format texte BRUT
            // ou compressé/chiffré suivant les capacités de destination (EndPointCaps)

            _PacketProperties &= ~(VNWPacketProperties.GZipped | VNWPacketProperties.Crypted);

            // Zipping ?
            if (EndPointCaps.SupportZipping > 100)
            {
                // Compression is only considered when the destination's SupportZipping exceeds
                // 100. Both flags were cleared just above, so a reused packet keeps no earlier
                // choice. Example: with SupportZipping 1024 and Auto, 2000 characters of data set
                // GZipped, while 500 do not; Always sets it regardless of length. Only the flag is
                // set here; it is handed to OutputStream.Init.
                if (Zipping == VNWZipping.Always || (Zipping == VNWZipping.Auto && (_Data.Length > EndPointCaps.SupportZipping)))
                {
                    // Zippage nécessaire ! ...
                    _PacketProperties |= VNWPacketProperties.GZipped;
                }
            }

            // Cryptage ?
            if (Encryption == VNWCrypting.Always || (Encryption == VNWCrypting.IfNetworkUnsure && EndPointCaps.IsNetworkSure == false))
            {
                // The flag is set before the key check below, so a throw leaves Crypted in the
                // properties.
                _PacketProperties |= VNWPacketProperties.Crypted;

                // Generate exception if crypting but no key to do that...
                if (EndPointCaps._CryptProvider == null)
                {
                    // Raised when encryption is required by the mode (Always, or IfNetworkUnsure
                    // on an unsure network) but the destination has no crypt provider; nothing has
                    // been written to the stream yet.
                    throw new VNWPacketCryptMissingKeyException();
                }
            }

            // Flush result in client line with global options.
            OutputStream.Init(_PacketProperties);

            // Query NOT RAW... build line.
            StringBuilder mem = new StringBuilder(); // char by char optimization
            // Raw packets skip the command line entirely; their content is expected to come from
            // StreamWrite handlers.
            if ((_PacketProperties & VNWPacketProperties.Raw) == 0)
            {
                switch (_type)
                {
                    // Query line: name, a space, then data, e.g. "GET" with "x=1" gives "GET x=1".
                    case VNWTypePacket.Query:
                        mem.Append(_Query);
                        mem.Append(" ");
                        mem.Append(_Data);
                        break;
                    case VNWTypePacket.Notice:
                        mem.Append('*');
                        mem.Append(_Query);
                        mem.Append(" : ");
                        mem.Append(_Data);
                        break;
                    case VNWTypePacket.Response:
                        // _Query must hold an integer or Convert.ToInt32 throws. Example: code
                        // "200" with data "OK" gives "=200 - OK", and _iResponse is set to 200 as
                        // a side effect.
                        _iResponse = Convert.ToInt32(_Query);
                        mem.Append('=');
                        mem.Append(_iResponse);
                        mem.Append(" - ");
                        mem.Append(_Data);
                        break;
                    case VNWTypePacket.ProtocolOptionsChanged:
                        mem.Append('&');
                        mem.Append(_Query);
                        break;
                    default:
                        // Reached for Invalid, the only other type the Build methods leave.
                        throw new VNWPacketUnmanagedException();
                }

                // Envoi de la ligne de commande.
                if (mem.Length > 0)
                {
                    OutputStream.Write(mem);
                }
            }

            // Runs after the line is written, so a handler writing to OutputStream appends after
            // it.
            if (StreamWrite != null)
            {
                var e = new StreamWriteEventArgs(this, OutputStream);
                StreamWrite(e);
            }
        }

        /// <summary>
        /// Copies pDatas into the packet's own StringBuilder.
        /// </summary>
        public static VNWPacket BuildQuery(String pQuery, String pDatas)
        {
            VNWPacket p = new VNWPacket {
                _type = VNWTypePacket.Query,
                _Query = pQuery
            };
            p._Data.Append(pDatas);
            return p;
        }

        /// <summary>
        /// Raw property with Invalid type: Export writes nothing but still calls Init and raises
        /// StreamWrite.
        /// </summary>
        public static VNWPacket BuildRaw() {
            VNWPacket p = new VNWPacket();
            p._PacketProperties |= VNWPacketProperties.Raw;
            p._type = VNWTypePacket.Invalid;
            return p;
        }

        /// <summary>
        /// Keeps the caller's StringBuilder as the packet's data, so later appends by the caller
        /// change what Export sends.
        /// </summary>
        public static VNWPacket BuildQuery(String pQuery, StringBuilder pDatas) {
            return new VNWPacket {
                _type = VNWTypePacket.Query,
                _Query = pQuery,
                _Data = pDatas
            };
        }

        /// <summary>
        /// Format "G" yields the value's name form, carried in _Query and exported as "&amp;"
        /// followed by that text.
        /// </summary>
        public static VNWPacket BuildProtocolChangeOptionsNotification(VNWCapabilities.PacketOptions NewOptions) {
            VNWPacket p = new VNWPacket {
                _type = VNWTypePacket.ProtocolOptionsChanged,
                _Query = Enum.Format(typeof(VNWCapabilities.PacketOptions), NewOptions, "G")
            };
            return p;
        }

        /// <summary>
        /// Source is not used; the code is stored as text and parsed back to an int in Export.
        /// </summary>
        public static VNWPacket BuildResponse(VNWPacket Source, int AnswerCode, String Answer) {
            // Cette méthode critique car elle ne fait pas l'objet d'une vérification

            VNWPacket P = new VNWPacket {
                _type = VNWTypePacket.Response,
                _Query = AnswerCode.ToString()
            };
            P._Data.Append(Answer);
            return P;
        }

        public static VNWPacket BuildNotice(String NoticeHead, String NoticeData) {
            VNWPacket p = new VNWPacket {
                _type = VNWTypePacket.Notice,
                _Query = NoticeHead
            };
            p._Data.Append(NoticeData);
            return p;
        }

        /// <summary>
        /// Like the string overload but shares the caller's StringBuilder instead of copying it.
        /// </summary>
        public static VNWPacket BuildNotice(String NoticeHead, StringBuilder NoticeData) {
            return new VNWPacket {
                _type = VNWTypePacket.Notice,
                _Query = NoticeHead,
                _Data = NoticeData
            };
        }

        /// <summary>
        /// A null document gives a query with empty data; otherwise the whole serialized XML,
        /// declaration included, becomes the data.
        /// </summary>
        [Obsolete("A remplacer!")]
        public static VNWPacket BuildQuery(String pQuery, XmlDocument Doc)
        {
            // Construire une requete à partir d'une chaine de caractères
            String sTmp = "";

            if (Doc == null)
            {
                return VNWPacket.BuildQuery(pQuery, "");
            }

            StringWriter SW = new StringWriter();
            Doc.Save(SW);
            sTmp = SW.ToString();

            return VNWPacket.BuildQuery(pQuery, sTmp);
        }

        /// <summary>
        /// Data stays empty, so Export sends the name followed by one space.
        /// </summary>
        public static VNWPacket BuildQuery(String pQuery)
        {
            // Construire une requete à partir d'une chaine de caractères
            return new VNWPacket {
                _type = VNWTypePacket.Query,
                _Query = pQuery
            };
        }

        /// <summary>
        /// Each splitter is used with a count of 2 or 3, so only the first one or two separators
        /// cut; later ones stay in the data.
        /// </summary>
        private static char[] QuerySplitter = " ".ToCharArray();
        private static char[] ResponseSplitter = "-".ToCharArray();
        private static char[] NoticeSplitter = ":".ToCharArray();

        /// <summary>
        /// An empty message returns null. A message that is empty after decoding returns a packet
        /// of type Invalid. Decoding failures surface as VNWPacketUnmanagedException,
        /// VNWPacketCryptMissingKeyException, UEG_Exception, or format exceptions from Convert.
        /// </summary>
        public static VNWPacket BuildFromNetworkMsg(VNWCapabilities sourcecaps, String Msg)
        {
            // Construire une requete à partir d'une chaine de caractères
            if (Msg.Length == 0)
                return null;

            VNWPacket p = new VNWPacket();

            // Reconstruction du paquet réseau :
            // a) Chiffré ?
            // b) Compressé ?
            if (Msg.StartsWith("*base64* "))
            {
                // Envelope form is "*base64* <properties as integer> <base64 payload>"; splitting
                // into at most three parts keeps any spaces inside the payload. Fewer than three
                // parts throws VNWPacketUnmanagedException.
                String[] Pck = Msg.Split(QuerySplitter, 3);
                if (Pck.Length == 3)
                {
                    // Construction des propriétés du paquet
                    VNWPacketProperties prop = (VNWPacketProperties)Convert.ToInt32(Pck[1]);
                    p._PacketProperties = prop;

                    // Décodage BASE64
                    byte[] data = System.Convert.FromBase64String(Pck[2]);

                    // Protection anti-bug
                    if (data == null)
                        throw new VNWPacketUnmanagedException();

                    // Pre-Traitement en fonction des propriétés du paquet
                    // a) Cryptage
                    if (((prop & VNWPacketProperties.Crypted) != 0))
                    {
                        // Le paquet est chiffré je le déchiffre...
                        if (sourcecaps == null || sourcecaps._CryptProvider == null)
                        {
                            // A Crypted packet cannot be read without sourcecaps and its provider;
                            // a plain packet needs neither.
                            throw new VNWPacketCryptMissingKeyException();
                        }

                        // Création du service de cryptage
                        try
                        {
                            // Decryption runs before decompression, so compressed bytes are
                            // expected inside the encrypted layer.
                            TALDABEXCryptoService oCrypto = new TALDABEXCryptoService(sourcecaps._CryptProvider);
                            data = oCrypto.Decrypt(data);
                        }
                        catch (Exception x)
                        {
                            // Any decryption failure is wrapped with Errors.BadCryptPckKey, hiding
                            // the inner exception type from callers.
                            throw new UEG_Exception(x, Errors.BadCryptPckKey);
                        }
                    }

                    // b) Dézippage
                    if (((prop & VNWPacketProperties.GZipped) != 0))
                    {
                        // Inflates in 8192-byte reads into a growing MemoryStream; the decoded
                        // bytes are then read as UTF-8 text.
                        try
                        {
                            // Le paquet est zippé, je le dezippe...
                            using (Stream Dest = new MemoryStream())
                            {
                                using (MemoryStream ms = new MemoryStream(data))
                                {
                                    using (GZipStream GZipped = new GZipStream(ms, CompressionMode.Decompress))
                                    {
                                        var Buffer = new byte[8192];
                                        int lidos;
                                        while ((lidos = GZipped.Read(Buffer, 0, Buffer.Length)) > 0)
                                        {
                                            // Caps output at 268,435,456 bytes (256 MiB) before
                                            // each write; a read that would pass it throws. The
                                            // throw is caught below and reported as BadZipData.
                                            if (Dest.Length + lidos > MaxUnzippedSize)
                                                throw new InvalidDataException();
                                            Dest.Write(Buffer, 0, lidos);
                                        }
                                        Dest.Flush();
                                    }
                                }
                                // The cast holds because Dest was created as a MemoryStream just
                                // above.
                                data = ((MemoryStream)Dest).ToArray();
                            }
                        }
                        catch (Exception x)
                        {
                            // Corrupt gzip data and the size cap both end here as
                            // Errors.BadZipData.
                            throw new UEG_Exception(x, Errors.BadZipData);
                        }
                    }

                    // Reconstruction complète du paquet en chaine de caractère
                    Msg = Encoding.UTF8.GetString(data);
                }
                else
                {
                    // Erreur reconstruction paquet...
                    throw new VNWPacketUnmanagedException();
                }
            }

            // Escapes are restored only now, after decoding, so they apply to plain and enveloped
            // messages alike.
            if (Msg.Length > 0)
            {
                // Carriage return is restored before line feed; each sequence is replaced
                // independently.
                Msg = Msg.Replace(EscapeSequence + 'r', "\r");
                Msg = Msg.Replace(EscapeSequence + 'n', "\n");

                // Traitement de la requete
                switch (Msg[0])
                {
                    // Everything after '&' becomes data, leaving _Query empty. This is the reverse
                    // of Export, which sends the options in _Query.
                    case '&':
                        // Query de signalisation protocolaire
                        p._type = VNWTypePacket.ProtocolOptionsChanged;
                        p._Data.Append(Msg.Substring(1));
                        break;

                    // Splits at the first ':'. Example: "*Info : hello" gives Query "INFO" and
                    // Data "hello". The leading '*' is dropped after Trim and ToUpper; with no ':'
                    // the data stays empty.
                    case '*':
                        // Notice ?
                        p._type = VNWTypePacket.Notice;
                        var Command = Msg.Split(NoticeSplitter, 2);
                        if (Command.Length == 2)
                        {
                            p._Data.Append(Command[1].Trim());
                        }
                        p._Query = Command[0].Trim().ToUpper().Substring(1);
                        break;

                    // Splits the text after '=' at the first '-'. Example: "=200 - OK" gives Query
                    // "200", Data "OK", iResponse 200.
                    case '=':
                        // Réponse ?
                        try
                        {
                            p._type = VNWTypePacket.Response;
                            Command = Msg.Substring(1).Split(ResponseSplitter, 2);
                            if (Command.Length == 2)
                            {
                                p._Data.Append(Command[1].Trim());
                            }
                            p._Query = Command[0].Trim();
                            p._iResponse = Convert.ToInt32(p._Query);
                        }
                        catch
                        {
                            // Not a response, query !
                            p._type = VNWTypePacket.Query;
                            // Reached when the code is not an integer, e.g. "=abc" becomes a Query
                            // named "=abc" with the '=' kept.
                            Command = Msg.Split(QuerySplitter, 2);
                            if (Command.Length == 2)
                            {
                                p._Data.Append(Command[1].Trim());
                            }
                            p._Query = Command[0].Trim();
                        }
                        break;

                    default:
                        // Query "quelconque" suivi d'un éventuel texte le précisant (sur information supplémentaire que le champs Query)
                        p._type = VNWTypePacket.Query;
                        // Splits at the first space: "GET foo bar" gives Query "GET" and Data "foo
                        // bar", trimmed of outer spaces.
                        Command = Msg.Split(QuerySplitter, 2);
                        if (Command.Length == 2)
                        {
                            p._Data.Append(Command[1].Trim());
                        }
                        p._Query = Command[0].Trim();
                        break;
                }
            }

            // Properties hold the envelope's flags only for enveloped messages; plain lines leave
            // them at the default.
            return p;
        }
        #endregion
    }

    /// <summary>
    /// Classe Exception générée lorsqu'un paquet réseau (VNWPacket) contient des données qu'il ne peut pas gérer
    /// </summary>
    #region Exceptions
    public class VNWPacketUnmanagedException : Exception
    {
        /// <summary>
        /// Thrown for Invalid non-raw exports, malformed envelopes and the parser's guard on
        /// decoded data.
        /// </summary>
        public VNWPacketUnmanagedException() : base()
        {
        }
    }

    public class VNWPacketZipException : Exception
    {
        public VNWPacketZipException() : base()
        {
        }
    }

    public class VNWPacketCryptMissingKeyException : Exception
    {
        /// <summary>
        /// The message text is passed through LoadResources.LoadPack.Translate before reaching the
        /// base Exception.
        /// </summary>
        public VNWPacketCryptMissingKeyException() : base(LoadResources.LoadPack.Translate("Un cryptage a été demandé mais la clé de chiffrage n'a pas été renseignée !"))
        {
        }
    }
    #endregion
}
