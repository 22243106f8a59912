// Replaces the product's piu_Systeme library (not in this repository): a record's photo sequence (tables sequencephoto, listesequencephoto, photo), read through the business context and written through the replicator.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;
using RepGestionBase;
using RepGestionBase.Replication;
using RepMetier;

namespace piu_Systeme.Utilitaire
{
    /// <summary>
    /// Séquence de photos liée à un enregistrement : lue depuis la base, modifiée en mémoire, puis sauvée d'un bloc
    /// (séquence, photos ajoutées, ordre, lien avec l'enregistrement) en une opération du réplicateur.
    /// </summary>
    public partial class MetierSequencePhoto
    {
        /// <summary>Une photo de la séquence ; MagicRef la désigne dans la séquence en mémoire.</summary>
        public partial class Photo
        {
            private static int _MaxMagic = 0;
            public readonly int MagicRef = System.Threading.Interlocked.Increment(ref _MaxMagic);
            public long No_Photo;
            public Image Image;
            /// <summary>Image encodée telle que stockée (photo.data).</summary>
            public byte[] Data;
        }

        private readonly global::Parametre.ParamsUser _UserParams;
        private List<Photo> _Photos = new List<Photo>();
        private long _NoSequencePhoto = 0;
        private string _Nom = "";
        private string _TableLien = "", _NomRefLien = "";
        private long _NoRefLien = 0;
        private bool _DelierSequence = false;
        private RepCommon.Constantes.RepPriorities _RepPriorities;

        public int PhotosSizeMax;
        public bool OnePictureOnly;
        public CMetier.SqlPCState ReadStatus;
        public int PercentageLoad;

        public MetierSequencePhoto(global::Parametre.ParamsUser UserParams)
        {
            _UserParams = UserParams;
        }

        /// <summary>Séquence pour les paramètres d'un contexte (ceux d'un utilisateur).</summary>
        public MetierSequencePhoto(TemplateObjet.ParamsControl.IParamsValues UserParams) : this(UserParams as global::Parametre.ParamsUser) { }

        /// <summary>La séquence devient nouvelle : la sauvegarde en crée une autre, liée aux mêmes photos.</summary>
        public void CloneNew()
        {
            _NoSequencePhoto = 0;
            _DelierSequence = false;
        }

        /// <summary>Sauvegarde ; Reload relit la séquence enregistrée.</summary>
        public void Sauvegarde(ContexteMetier Contexte, bool Reload)
        {
            Sauvegarde(Contexte);
            if (Reload) Load(Contexte, _NoSequencePhoto.ToString());
        }

        public long GetSequencePhotoNoSequencePhoto() { return _NoSequencePhoto; }
        public string GetSequencePhotoNom() { return _Nom; }
        public void SetSequencePhotoNom(string Nom) { _Nom = Nom ?? ""; }
        public void SetRepPriorities(RepCommon.Constantes.RepPriorities RepPriorities) { _RepPriorities = RepPriorities; }
        public int CountPhoto() { return _Photos.Count; }
        public List<Photo> GetPhotos() { return new List<Photo>(_Photos); }

        /// <summary>Enregistrement (table, colonne de sa clé, numéro) dont la colonne no_sequencephoto reçoit la séquence à la sauvegarde.</summary>
        public void SetLien(string Table, string NomRef, long NoRef)
        {
            _TableLien = Table;
            _NomRefLien = NomRef;
            _NoRefLien = NoRef;
        }

        /// <summary>Ajoute l'image d'un fichier, réduite à la taille maximum (PhotosSizeMax, ou celle de l'utilisateur si 0) ; remplace la photo si OnePictureOnly.</summary>
        public void AddPhoto(string Filename)
        {
            int Max = PhotosSizeMax != 0 ? PhotosSizeMax : _UserParams.Comportement.DiaporamaInsertPhotoMaxSize;
            Photo P = new Photo();
            using (Image Src = Image.FromFile(Filename))
                P.Image = LoadResources.LoadPack.RetailImg(Src, Max);
            using (MemoryStream M = new MemoryStream())
            {
                P.Image.Save(M, ImageFormat.Jpeg);
                P.Data = M.ToArray();
            }
            if (OnePictureOnly)
                _Photos.Clear();
            _Photos.Add(P);
        }

        /// <summary>Déplace la photo de Deplacement places (+1 : plus loin du début) ; rien au-delà des bouts.</summary>
        public void SetSequencePhotoPhotoPosition(int MagicRef, int Deplacement)
        {
            int i = _Photos.FindIndex(P => P.MagicRef == MagicRef);
            int j = i + Deplacement;
            if (i < 0 || j < 0 || j >= _Photos.Count)
                return;
            Photo Ph = _Photos[i];
            _Photos.RemoveAt(i);
            _Photos.Insert(j, Ph);
        }

        public void DeletePhoto(int MagicRef) { _Photos.RemoveAll(P => P.MagicRef == MagicRef); }

        public void DeleteAllPhoto() { _Photos.Clear(); }

        /// <summary>L'enregistrement n'a plus de diaporama : la sauvegarde efface son lien, la séquence redevient nouvelle et vide.</summary>
        public void DeleleSequencePhoto()
        {
            _Photos.Clear();
            _NoSequencePhoto = 0;
            _DelierSequence = true;
        }

        public MetierSequencePhoto Clone()
        {
            MetierSequencePhoto C = (MetierSequencePhoto)MemberwiseClone();
            C._Photos = new List<Photo>(_Photos);
            return C;
        }

        /// <summary>Lit la séquence NoSequencePhoto et ses photos dans leur ordre.</summary>
        public void Load(ContexteMetier Contexte, string NoSequencePhoto)
        {
            ReadStatus = CMetier.SqlPCState.CMP_READING;
            PercentageLoad = 0;
            long No = Convert.ToInt64(NoSequencePhoto);
            object Nom = Contexte.SQLReaderParam("SELECT nom FROM sequencephoto WHERE quarantaine = 0 AND no_sequencephoto = @p0", No);
            if (Nom == null)
                throw new LoadResources.LException("La séquence de photos {0} n'existe pas", No);
            int Nb = Convert.ToInt32(Contexte.SQLReaderParam("SELECT count(*) FROM listesequencephoto WHERE no_sequencephoto = @p0", No));
            List<Photo> Photos = new List<Photo>();
            Contexte.SQLReaderParam("SELECT p.no_photo, encode(p.data, 'base64') FROM listesequencephoto AS lsp JOIN photo AS p ON (p.no_photo = lsp.no_photo) " +
                "WHERE p.quarantaine = 0 AND lsp.no_sequencephoto = @p0 ORDER BY lsp.index", new object[] { No }, delegate (RepGestionSQL.SQLReaderResult R)
                {
                    {
                        Contexte.ProgressTraitment.CancelCheck();
                        Photo P = new Photo { No_Photo = Convert.ToInt64(R.DataReader[0]), Data = Convert.FromBase64String(Convert.ToString(R.DataReader[1])) };
                        P.Image = Image.FromStream(new MemoryStream(P.Data));
                        Photos.Add(P);
                        PercentageLoad = Photos.Count * 100 / Math.Max(Nb, 1);
                    }
                });
            _Nom = Convert.ToString(Nom);
            _NoSequencePhoto = No;
            _Photos = Photos;
            PercentageLoad = 100;
            ReadStatus = CMetier.SqlPCState.CMP_READING | CMetier.SqlPCState.CMP_READING_BINARY;
        }

        /// <summary>
        /// Envoie au réplicateur, en une opération, la séquence (créée si nouvelle), les photos ajoutées, leur ordre,
        /// et le lien avec l'enregistrement de SetLien.
        /// </summary>
        public void Sauvegarde(ContexteMetier Contexte)
        {
            Instructions L = new Instructions();
            string No = _NoSequencePhoto == 0 ? "" : _NoSequencePhoto.ToString();
            if (_DelierSequence)
            {
                if (_TableLien != "")
                    L.Add(new InstructionUpdateWithCondition(_TableLien, new Field[] { new Field("no_sequencephoto", null) }, _NomRefLien + " = {0}", new Field(_NomRefLien, _NoRefLien)));
            }
            else
            {
                InstructionIU Seq = No == "" ? (InstructionIU)new InstructionInsert("sequencephoto", new Field[] { new Field("nom", _Nom) })
                    : new InstructionUpdate("sequencephoto", new Field[] { new Field("nom", _Nom) }, No);
                if (No != "")
                    L.Add(new InstDeleteLien("listesequencephoto", No, "no_sequencephoto"));
                for (int i = 0; i < _Photos.Count; i++)
                {
                    InstInsLien Lsp = new InstInsLien("listesequencephoto", new Field[] { new Field("no_sequencephoto", No), new Field("index", i) }) { IdInstr = (uint)i + 1 };
                    if (_Photos[i].No_Photo != 0)
                        Lsp.Fields.Add(new Field("no_photo", _Photos[i].No_Photo));
                    else
                    {
                        byte[] D = _Photos[i].Data;
                        InstructionInsert Ph = new InstructionInsert("photo", new Field[] { new Field("md5", BitConverter.ToString(MD5.Create().ComputeHash(D)).Replace("-", "").ToLower()),
                            new Field("size", D.Length), new Field("data", "\\x" + BitConverter.ToString(D).Replace("-", "")) });
                        Ph.Liens.Add(Lsp.IdInstr);
                        L.Add(Ph);
                    }
                    Seq.Instructions.Add(Lsp);
                }
                if (_TableLien != "")
                    Seq.Instructions.Add(new InstructionUpdateWithCondition(_TableLien, new Field[] { new Field("no_sequencephoto", No) }, _NomRefLien + " = {0}", new Field(_NomRefLien, _NoRefLien)));
                L.Add(Seq);
            }
            NoReturns R = L.Count > 0 ? Contexte.SendToReplicateur(L, _RepPriorities) : new NoReturns();
            if (!_DelierSequence && No == "")
                _NoSequencePhoto = Convert.ToInt64(R.ReturnNo_Interne("sequencephoto"));
            List<NoReturn> Photos = R.ListReturn.FindAll(N => N.Table == "photo");
            foreach (Photo P in _Photos)
                if (P.No_Photo == 0 && Photos.Count > 0)
                {
                    P.No_Photo = Photos[0].No_Interne;
                    Photos.RemoveAt(0);
                }
            _DelierSequence = false;
            ReadStatus |= CMetier.SqlPCState.CMP_READING_BINARY;
        }
    }
}
