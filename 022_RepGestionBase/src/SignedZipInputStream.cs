/*
 * Reads a zip archive and checks each entry against signatures listed in an entry named
 * signature.txt. VerifierArchive must run first. It walks every entry once, hashing each ordinary
 * entry on its own and also feeding it into one running hash for the whole archive, while
 * signature.txt supplies per-file signatures and one global signature stored under the key "*".
 * The results are kept in _Integrites, which EstCeQueFichierIntegre and ObtientIntegrites read;
 * both throw if verification has not been run.
 */
using ICSharpCode.SharpZipLib.Zip;
using logger;
using NetworkLayer.Utilitaires;
using RepCommon;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
namespace RepGestionBase
{
    public class SignedZipInputStream : ZipInputStream
    {
        /// <summary>
        /// Pairs the signature read from signature.txt with the hash computed for the same name;
        /// either one may be missing when a name appears on only one side.
        /// </summary>
        private class SignInfo
        {
            public string Signature = null;
            public byte[] Hash = null;
            public bool Correct
            {
                get
                {
                    // A missing side, an empty hash or a signature under 19 characters counts as
                    // incorrect without calling Crypte.VerifierHash.
                    if (Hash == null || Signature == null || Signature.Length < 19 || Hash.Length == 0) return false;
                    return Crypte.VerifierHash(Hash, Signature);
                }
            }
        }
        /// <summary>
        /// Null until VerifierArchive runs; the keys are entry names plus "*" for the whole
        /// archive.
        /// </summary>
        private Dictionary<String, SignInfo> _Integrites;
        public SignedZipInputStream(Stream inputStream) : base(inputStream)
        {

        }

        private SignInfo GetOrCreateSignInfo(String fichier)
        {
            if (!_Integrites.ContainsKey(fichier))
            {
                var sign = new SignInfo();
                _Integrites.Add(fichier, sign);
                return sign;
            }
            else
            {
                return _Integrites[fichier];
            }
        }
        /// <summary>
        /// Reads the stream in a single forward pass, so the global hash covers ordinary entries in
        /// archive order wherever signature.txt sits.
        /// </summary>
        public bool VerifierArchive(TemplateObjet.ProgressTraitment traitment)
        {
            _Integrites = new Dictionary<String, SignInfo>();

            var hash = Crypte.CreerAlgorithmeDeHash();
            using (var cryptParcours = new CryptoStream(Stream.Null, hash, CryptoStreamMode.Write))
            {
                ZipEntry theEntry = null;
                while ((theEntry = GetNextEntry()) != null)
                {
                    // A fresh hash per entry; for signature.txt it covers only the listing lines.
                    var hashpartiel = Crypte.CreerAlgorithmeDeHash();
                    if (theEntry.Name == "signature.txt")
                    {
                        using (var sLignes = new StreamWriter(new CryptoStream(Stream.Null, hashpartiel, CryptoStreamMode.Write)))
                        {
                            using (var sr = new StreamReader(new NonClosingStream(this)))
                            {
                                while (!sr.EndOfStream)
                                {
                                    var ligne = sr.ReadLine();
                                    // The last line is not a listing line but the signature of all
                                    // the lines before it, so it is checked against their hash
                                    // instead of being parsed.
                                    if (sr.EndOfStream)
                                    {
                                        sLignes.Close();//Pour ecrire le clefin dans le hash
                                        if (!Crypte.VerifierHash(hashpartiel.Hash, ligne))
                                        {
                                            // A failed listing check empties the results, so later
                                            // queries report nothing as intact instead of
                                            // throwing.
                                            _Integrites = new Dictionary<String, SignInfo>();
                                            return false;
                                        }
                                        continue;
                                    }
                                    sLignes.WriteLine(ligne);
                                    // A line with one field is the whole-archive signature;
                                    // otherwise the first field is the entry name and the second
                                    // is its signature.
                                    var subs = ligne.Split('\t');
                                    if (subs.Length == 1)
                                    {
                                        GetOrCreateSignInfo("*").Signature = subs[0];
                                    }
                                    else
                                    {
                                        GetOrCreateSignInfo(subs[0]).Signature = subs[1];
                                    }
                                }
                            }
                        }
                        continue;
                    }

                    // Copying through this stream feeds the entry into hashpartiel and, through
                    // NonClosingStream, into cryptParcours. Disposing it finishes hashpartiel,
                    // whose Hash is read only after the block ends.
                    using (var cryptHash = new CryptoStream(new NonClosingStream(cryptParcours), hashpartiel, CryptoStreamMode.Write))
                    {
                        traitment.Copy(this, cryptHash, -1);
                    }

                    GetOrCreateSignInfo(theEntry.Name).Hash = hashpartiel.Hash;
                }
            }
            // hash.Hash is read after the outer using has disposed cryptParcours. An archive
            // without a global signature line returns false here.
            var globalhash = GetOrCreateSignInfo("*");
            globalhash.Hash = hash.Hash;

            return globalhash.Correct;
        }

        public bool EstCeQueFichierIntegre(String fichier)
        {
            if (_Integrites == null) throw new Exception("L'intégrité de l'archive n'a pas été vérifié !");
            // Names not seen in the archive or in the listing are reported as not intact.
            if (!_Integrites.ContainsKey(fichier)) return false;
            return _Integrites[fichier].Correct;
        }

        /// <summary>
        /// Returns the names whose status matches the flag; the "*" key for the whole archive is
        /// included like any entry.
        /// </summary>
        public List<string> ObtientIntegrites(bool fichiersIntegres = true)
        {
            if (_Integrites == null) throw new Exception("L'intégrité de l'archive n'a pas été vérifié !");
            var result = new List<String>();
            foreach (var c in _Integrites)
            {
                if (fichiersIntegres == c.Value.Correct) result.Add(c.Key);
            }
            return result;
        }
    }

}
