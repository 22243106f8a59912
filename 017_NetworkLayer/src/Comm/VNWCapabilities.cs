using LoadResources;
using System;
using System.Text;

namespace NetworkLayer.Comm
{
    /// <summary>
    ///  Gestion des cryptages des data pour NetworkLayer
    /// </summary>
    /// <remarks>
    ///  la version du code de cryptage pour les échanges de data par network est la version 1.00, appelée protocole 1
    /// </remarks>
    public sealed class VNWCapabilities
    {
        /// <summary>
        /// Decryption needs the same IV, and the packet header built in VNWNetStream.Init does not
        /// carry one. So both ends must share these constants, and changing them breaks exchange
        /// with peers using the old ones.
        /// </summary>
        public const string _DESIV = "Rensaren."; /// IV = Initialization Vector
        public const string _AESIV = "RensarenIsTheBestOfTheWorld.YesSir,IamSure!";
        public int ProtocolVersion = 1; /// Version du protocole supportée par le logiciel (pas nécessaire d'être mis à jour systématiquement, mais si on augmente la taille d'une enum ou la nomenclature d'un flux, il faut augmenter de 1)

        public int SupportZipping; /// Si supérieur à 0, indique à qui supporte la communication que il est possible de gérer des packets Zippé

        [Flags]
        public enum PacketOptions
        {
            None = 0,

            /// numéro de packet
            NP = 1,
        }

        /// <summary>
        /// When NP is set, VNWNetStream.Init prefixes every packet with a two-digit hex counter
        /// sent in clear.
        /// </summary>
        public VNWCapabilities.PacketOptions ProtocolFlags;

        /// <summary>
        ///  type d'enveloppe KNet détectée ou supposée
        /// </summary>
        public VNWTypeNetPath TypeNetwork;
        /// <summary>
        ///  vaut faux si on a supposé le type d'enveloppe (par exemple en répondant au routeur, ou à quelqu'un de local)
        /// </summary>
        public bool IsNetworkSure;

        /// --> la négocation du canal de communication se fait par l'établissement des différentes propriétes privées disponibles ci-dessous

        private VNWCryptingMethod _CryptMethod = VNWCryptingMethod.None; /// méthode de cryptage souhaité pour recevoir les données (_Options est initialisée à Crypted si ce paramètre est différent de None et que la clé est correcte)
        internal System.Security.Cryptography.SymmetricAlgorithm _CryptProvider = null; /// authentification généré à partir GenerateAuthenticator ou importé vers le daemon par ImportAuth (null si pas de cryptage de définit dans CryptMethod & _Options)

        /// <summary>
        /// Only WAN counts as outside; any other path type, including one only assumed, reads as
        /// local.
        /// </summary>
        public bool IsOutsideLAN { get { return (TypeNetwork == VNWTypeNetPath.WAN); } }
        public VNWCryptingMethod CryptingMethod { get { return _CryptMethod; } }
        public System.Security.Cryptography.SymmetricAlgorithm CryptProvider { get { return _CryptProvider; } }

        /// <summary>
        ///  permet d'activer la méthode de cryptage souhaitée en fournissant la clé de cryptage
        /// </summary>
        public void SetCryptingMethod(VNWCryptingMethod Method, byte[] Key)
        {
            // Any failure here leaves the object at None with a null provider before rethrowing.
            // Causes include a wrong key length, a null key for a cipher method, or an unknown
            // method. No half-configured cipher is kept.
            try
            {
                System.Security.Cryptography.SymmetricAlgorithm Crypt = null;
                switch (Method)
                {
                    case VNWCryptingMethod.None:
                        // None accepts a null Key, since Key is never read on this path.
                        Crypt = null;
                        break;
                    case VNWCryptingMethod.DES:
                        {
                            Crypt = new System.Security.Cryptography.DESCryptoServiceProvider();
                            // Key length is checked in bits, for example an 8-byte key gives 64
                            // bits. An invalid size throws before Key is assigned.
                            if (!Crypt.ValidKeySize(Key.Length * 8))
                                throw new System.Security.Cryptography.CryptographicException(LoadPack.Translate("La clé DES spécifiée n'a pas une longueur compatible avec le système de cryptage local"));
                            ((System.Security.Cryptography.DESCryptoServiceProvider)Crypt).Key = Key;
                            ((System.Security.Cryptography.DESCryptoServiceProvider)Crypt).IV = Encoding.ASCII.GetBytes(_DESIV);
                            break;
                        }

                    case VNWCryptingMethod.DES3:
                        {
                            Crypt = new System.Security.Cryptography.TripleDESCryptoServiceProvider();
                            if (!Crypt.ValidKeySize(Key.Length * 8))
                                throw new System.Security.Cryptography.CryptographicException(LoadPack.Translate("La clé 3DES spécifiée n'a pas une longueur compatible avec le système de cryptage local"));
                            ((System.Security.Cryptography.TripleDESCryptoServiceProvider)Crypt).Key = Key;
                            ((System.Security.Cryptography.TripleDESCryptoServiceProvider)Crypt).IV = Encoding.ASCII.GetBytes(_DESIV);
                            break;
                        }

                    case VNWCryptingMethod.AES:
                        Crypt = System.Security.Cryptography.Rijndael.Create();
                        if (!Crypt.ValidKeySize(Key.Length * 8))
                            throw new System.Security.Cryptography.CryptographicException(LoadPack.Translate("La clé AES spécifiée n'a pas une longueur compatible avec le système de cryptage local"));
                        ((System.Security.Cryptography.Rijndael)Crypt).Key = Key;
                        // With the default 128-bit block size this is a 16-byte IV, taken from the
                        // first 16 ASCII bytes of _AESIV. The constant must hold at least
                        // BlockSize/8 characters, or Array.Copy throws.
                        var tmp = new byte[Crypt.BlockSize / 8]; // On calcule le IV sur la taille d'un bloc... (ici début de _AESIV en tableau de caractères)
                        Array.Copy(Encoding.ASCII.GetBytes(_AESIV), tmp, tmp.Length);
                        ((System.Security.Cryptography.Rijndael)Crypt).IV = tmp;
                        break;

                    default:
                        throw new System.NotSupportedException();
                }

                // The method and provider are stored only once the provider is fully keyed, so
                // readers never see a new method with an old provider.
                _CryptMethod = Method;
                _CryptProvider = Crypt;
            }
            catch
            {
                _CryptProvider = null;
                _CryptMethod = VNWCryptingMethod.None;
                throw;
            }
        }

        /// <summary>
        ///  Génère une clé de cryptage en fonction de la méthode choisie, puis l'active en appelant SetCryptingMethod
        /// </summary>
        /// <param name="Method"></param>
        public void GenerateKey(VNWCryptingMethod Method)
        {
            // Builds a throwaway algorithm only to get a random key of that algorithm's default
            // size. The key is then applied through SetCryptingMethod, which builds its own
            // provider.
            System.Security.Cryptography.SymmetricAlgorithm Algo = null;
            switch (Method)
            {
                case VNWCryptingMethod.None:
                    Algo = null;
                    break;
                case VNWCryptingMethod.DES:
                    Algo = new System.Security.Cryptography.DESCryptoServiceProvider();
                    break;
                case VNWCryptingMethod.DES3:
                    Algo = new System.Security.Cryptography.TripleDESCryptoServiceProvider();
                    break;
                case VNWCryptingMethod.AES:
                    Algo = System.Security.Cryptography.Rijndael.Create();
                    break;
                default:
                    throw new System.NotSupportedException();
            }

            // None clears any active cipher instead of leaving the previous one in place.
            if (Algo != null)
            {
                Algo.GenerateKey();
                SetCryptingMethod(Method, Algo.Key);
            }
            else
                SetCryptingMethod(VNWCryptingMethod.None, null);
        }

        /// <summary>
        ///  met en forme les capacités de cette classe sous forme de texte
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Example output: "protocol1, zip(200), opt='NP'". The cipher part is added only when
            // a method is active.
            var Sb = new StringBuilder();
            Sb.Append("protocol");
            Sb.Append(ProtocolVersion);
            Sb.Append(", ");
            if (_CryptMethod != VNWCryptingMethod.None)
            {
                Sb.Append(TemplateObjet.EnumDescription.ReturnDescription(_CryptMethod));
                Sb.Append(", ");
            }
            // Only values above 100 appear here, even though any value above 0 announces zip
            // support.
            if (SupportZipping > 100)
            {
                Sb.Append("zip(");
                Sb.Append(SupportZipping);
                Sb.Append("), ");
            }
            Sb.Append("opt='");
            Sb.Append(Enum.Format(typeof(VNWCapabilities.PacketOptions), ProtocolFlags, "G"));
            Sb.Append("'");
            return Sb.ToString();
        }

    }
}
