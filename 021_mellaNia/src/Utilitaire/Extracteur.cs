using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using TemplateObjet;
using TemplateObjet.ParamsControl;
using LoadResources;
using mellaNia.Common;
using norteRo.Metier.BaseSetup;

namespace mellaNia.Utilitaire
{
    /// <summary>
    /// Base des importateurs de fichier : lit le fichier selon les options de sa sorte
    /// (codage, lignes à sauter, séparateur), passe chaque ligne à Import ; une ligne en erreur
    /// (MessageErr) arrête l'écriture du fichier entier, sinon Enregistrement écrit tout.
    /// </summary>
    public abstract class Extracteur
    {
        /// <summary>Données propres à une sorte, portées d'une ligne à son écriture.</summary>
        protected class _DonneeSup { }

        /// <summary>Une ligne retenue : code du fournisseur, code rensaren et données propres.</summary>
        protected class _ImportBase
        {
            public string Code_Fournisseur = "";
            public string Code_Rensaren = "";
            public _DonneeSup DonneeSup = null;
        }

        protected IExtracteur _IExtracteur;
        protected IParamsValues _UserParams;
        protected OptionImp _OptionImp;
        protected InfoImportation _InfoImportation;
        protected string _No_Param_Referencier;
        protected string _No_Collection;
        protected bool _ForcerMonnaies;
        protected string _No_Monnaies;
        protected string _FileName = "";

        /// <summary>Lignes en erreur du fichier en cours ; une seule suffit pour ne rien écrire.</summary>
        protected int CptError;
        /// <summary>Faux quand Fin a décidé de ne pas écrire le fichier.</summary>
        protected bool _ToBeContinue = true;
        /// <summary>Instructions que le mappage d'un code inconnu met en attente ; l'appelant les envoie avant de passer la ligne.</summary>
        protected Instructions _Instructions = new Instructions();
        /// <summary>Codes déjà signalés inconnus, requête de leur mappage (code, référencier) et numéros déjà trouvés.</summary>
        protected List<string> _ErrMagasin = new List<string>(), _ErrCollection = new List<string>();
        protected string _RMagasin = "SELECT no_magasin FROM ref_magasin WHERE code_magasin = '{0}' AND no_param_referencier = '{1}'";
        protected string _RCollection = "SELECT no_collection FROM ref_collection WHERE code_collection = '{0}' AND no_param_referencier = '{1}'";
        protected Dictionary<string, string> _OpenMagasin, _OpenCollection;
        /// <summary>Parité de la monnaie forcée (_No_Monnaies), lue au début de l'importation.</summary>
        protected MetierMonnaiesParites _MetierMonnaiesParites;

        public IExtracteur IExtracteur { get { return _IExtracteur; } }
        /// <summary>Champs et options de cette sorte ; Champ y tient la ligne en cours.</summary>
        public InfoImportation InfoImportation { get { return _InfoImportation; } }

        public abstract TImp TypeImport { get; }
        public virtual string TitreTraitement { get { return LoadPack.StringFormat("Importation {0}", TypeImport); } }
        public virtual string ActionTraitement { get { return LoadPack.Translate("Traitement du fichier"); } }

        public Extracteur(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier, string No_Collection, bool ForcerMonnaies, string No_Monnaies)
        {
            _IExtracteur = IExtracteur;
            _UserParams = UserParams;
            _OptionImp = OptionImp;
            _No_Param_Referencier = No_Param_Referencier;
            _No_Collection = No_Collection;
            _ForcerMonnaies = ForcerMonnaies;
            _No_Monnaies = No_Monnaies;
            _InfoImportation = OptionImp[TypeImport];
        }

        protected abstract void Import(ProgressTraitment Source, int Cpt, string Ligne);
        public abstract void Enregistrement(ProgressTraitment Source);

        /// <summary>Avant la première ligne.</summary>
        protected virtual void Init(ProgressTraitment Source)
        {
            Source.Stats.ClearSteps();
            Source.Stats.AddStep(new ProgressStep(TitreTraitement, ActionTraitement, true));
        }

        /// <summary>Après la dernière ligne : rien n'est écrit s'il y a eu une erreur ; l'importateur graphique écrit ici.</summary>
        protected virtual void Fin(ProgressTraitment Source)
        {
            if (CptError != 0) { _ToBeContinue = false; return; }
            if (_IExtracteur.Graphique)
                Enregistrement(Source);
        }

        /// <summary>Lit le fichier ligne à ligne puis, hors importateur graphique et sans erreur, l'écrit (Enregistrement).</summary>
        public void Importer(string FileName, ProgressTraitment Source)
        {
            _FileName = FileName;
            CptError = 0;
            _ToBeContinue = true;
            string[] Lignes = File.ReadAllLines(FileName, Codage());
            string Separateur = ((TSeparateur)_InfoImportation[OptionImportion.Separateur].Donnee).Caractere;
            int Saut = (int)_InfoImportation[OptionImportion.SautLigne].Donnee;
            if (_ForcerMonnaies)
                _MetierMonnaiesParites = MetierMonnaiesParites.LoadFromParite(_IExtracteur.CreateContexteMetier(Source), Convert.ToInt64(_No_Monnaies), DateTime.Now);

            Init(Source);
            Source.Stats.ChangeToStep(0, Lignes.Length);
            for (int Cpt = Saut; Cpt < Lignes.Length; Cpt++)
            {
                if (Lignes[Cpt].Trim() == "")
                    continue;
                string[] Colonnes = Lignes[Cpt].Split(new[] { Separateur }, StringSplitOptions.None);
                for (int i = 0; i < Colonnes.Length; i++)
                    Colonnes[i] = Colonnes[i].Trim().Trim('"');
                _InfoImportation.Ligne(Colonnes);
                try
                {
                    Import(Source, Cpt + 1, Lignes[Cpt]);
                }
                catch (Exception e)
                {
                    MessageErr(LoadPack.StringFormat("Ligne {0} : {1}", Cpt + 1, e.Message));
                }
            }
            Fin(Source);
            if (_ToBeContinue && !_IExtracteur.Graphique)
                Enregistrement(Source);
        }

        Encoding Codage()
        {
            switch ((TEncoding)_InfoImportation[OptionImportion.Encoding].Donnee)
            {
                case TEncoding.ASCII: return Encoding.ASCII;
                case TEncoding.BigEndianUnicode: return Encoding.BigEndianUnicode;
                case TEncoding.Unicode: return Encoding.Unicode;
                case TEncoding.UTF32: return Encoding.UTF32;
                case TEncoding.UTF7: return Encoding.UTF7;
                case TEncoding.UTF8: return Encoding.UTF8;
                default: return Encoding.Default;
            }
        }

        /// <summary>La donnée coupée à la taille de sa colonne.</summary>
        protected string ALaBonneTaille(string Donnee, DescriptionChamp DChamp)
        {
            return DChamp == null ? Donnee : DChamp.Limiter(Donnee);
        }

        /// <summary>Date lue selon le format de l'option (TDate).</summary>
        protected DateTime DeFormatDate(string Date, OptionImportion Option)
        {
            switch ((TDate)_InfoImportation[Option].Donnee)
            {
                case TDate.YYYYMMDD: return DateTime.ParseExact(Date.Trim(), "yyyyMMdd", CultureInfo.InvariantCulture);
                case TDate.YYYY_MM_DD: return DateTime.ParseExact(Date.Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture);
                case TDate.YYMMDD: return DateTime.ParseExact(Date.Trim(), "yyMMdd", CultureInfo.InvariantCulture);
                default: return DateTime.Parse(Date.Trim(), CultureInfo.GetCultureInfo("fr-FR"));
            }
        }

        /// <summary>Une erreur de ligne va au journal et compte : le fichier ne sera pas écrit.</summary>
        protected void MessageErr(string Msg)
        {
            CptError++;
            if (_IExtracteur.IsLog())
                _IExtracteur.Erreur(Msg);
        }

        /// <summary>Vrai pour un numéro trouvé (ni vide, ni NULL).</summary>
        protected bool _AModifier(string No)
        {
            return !string.IsNullOrEmpty(No) && No != "%nil%";
        }

        /// <summary>Premier champ de la première ligne (valeurs en paramètres @p0...) : "" sans ligne, "%nil%" pour NULL.</summary>
        protected string _Valeur(string Sql, params object[] Valeurs)
        {
            object R = Instruction._Command(_IExtracteur.SqlConnection, Sql, Valeurs).ExecuteScalar();
            return R == null ? "" : R is DBNull ? "%nil%" : Convert.ToString(R, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Numéro du code Code du fichier par son mappage (requête R : code, référencier) dans Table ; Code reçoit le code.
        /// Un code non mappé est signalé une fois (Err) et rend "" ; Message reçoit alors le texte de l'erreur.
        /// </summary>
        protected string _CalculNo(ProgressTraitment Source, string Code, List<string> Err, string R, ref Dictionary<string, string> Open, ref string CodeLu, string Table, string Colonne, string Format, ref string Message, string Defaut = null)
        {
            CodeLu = Code;
            if (Code == "" && Defaut != null)
                return Defaut;
            if (Open == null)
                Open = new Dictionary<string, string>();
            if (!Open.ContainsKey(Code))
                Open[Code] = _Valeur(string.Format("SELECT no_{0} FROM {1} WHERE {2} = @p0 AND no_param_referencier = @p1", Table.Substring(4), Table, Colonne), Code, Convert.ToInt64(_No_Param_Referencier));
            if (_AModifier(Open[Code]))
                return Open[Code];
            Message = string.Format(Format, Code);
            if (!Err.Contains(Code))
            {
                Err.Add(Code);
                MessageErr(Message);
            }
            else
                CptError++;
            return "";
        }

        /// <summary>Magasin dont le code rensaren est Code ; "" (et l'erreur) s'il n'existe pas.</summary>
        protected string NoMagasin(ProgressTraitment Source, string Code)
        {
            string No = _Valeur("SELECT no_magasin FROM magasin WHERE quarantaine = 0 AND code_magasin::text = @p0", Code.Trim());
            if (!_AModifier(No))
            {
                MessageErr(LoadPack.StringFormat("Le code magasin ({0}) n'est pas défini", Code));
                return "";
            }
            return No;
        }

        /// <summary>
        /// Code à barres de la ligne : le champ Gencod, sinon ses blocs mis bout à bout ; pour un code d'article
        /// (CodeArticle), sa clé EAN-13 est calculée si l'option CalCle le demande.
        /// </summary>
        protected string Gencod(string Ligne, bool CodeArticle)
        {
            InfoChamp Champ = _InfoImportation[ChampDImportation.Gencod];
            string Code = Champ.Actif ? Champ.Champ.Trim() : "";
            if (Code == "")
                foreach (ChampDImportation Bloc in new[] { ChampDImportation.blockArt1, ChampDImportation.blockArt2, ChampDImportation.blockArt3, ChampDImportation.blockArt4 })
                    if (_InfoImportation[Bloc].Actif)
                        Code += _InfoImportation[Bloc].Champ.Trim();
            if (CodeArticle && Code.Length == 12 && _InfoImportation[OptionImportion.CalCle].TBool == TBool.True)
                Code = TemplateObjet.API.Ean13.CalculEan(Code);
            return Code;
        }

        /// <summary>Parité du jour de la monnaie du magasin.</summary>
        protected MetierMonnaiesParites RetourMonnaiesMagasin(ContexteMetier Contexte, string No_Magasin)
        {
            return MetierMonnaiesParites.LoadFromParite(Contexte, Convert.ToInt64(_Valeur("SELECT no_monnaies FROM magasin WHERE no_magasin = @p0", Convert.ToInt64(No_Magasin))), DateTime.Now);
        }

        /// <summary>Décompresse dans Dossier les archives zip reçues (noms de Recus), puis les efface ; Extraits reçoit leurs noms.</summary>
        public static void DecompressionLocal(string Dossier, Dictionary<string, string> Recus, List<string> Extraits)
        {
            foreach (FileInfo Fichier in new DirectoryInfo(Dossier).GetFiles())
                if (Recus.ContainsKey(Fichier.Name.ToLower()) && Fichier.Extension.ToLower() == ".zip")
                {
                    using (ZipArchive Archive = ZipFile.OpenRead(Fichier.FullName))
                        foreach (ZipArchiveEntry Entree in Archive.Entries)
                            if (Entree.Name != "")
                                Entree.ExtractToFile(Path.Combine(Dossier, Entree.Name), true);
                    Extraits.Add(Fichier.Name);
                    Fichier.Delete();
                }
        }

        /// <summary>Trace du fichier importé pour ce référencier, envoyée après toutes les lignes.</summary>
        protected Instruction AddControlFile()
        {
            return new InstructionInsert("controle_fichier", new[] { new Field("no_param_referencier", _No_Param_Referencier),
                new Field("type_import", TypeImport.ToString()), new Field("fichier", Path.GetFileName(_FileName)), new Field("date_import", DateTime.Now) });
        }
    }
}
