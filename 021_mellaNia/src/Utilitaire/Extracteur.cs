using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using RepCommon;
using RepGestionBase.Replication;
using TemplateObjet;
using TemplateObjet.ParamsControl;
using LoadResources;
using mellaNia.Common;

namespace mellaNia.Utilitaire
{
    /// <summary>
    /// Base des importateurs de fichier : lit le fichier selon les options de sa sorte
    /// (codage, lignes à sauter, séparateur), passe chaque ligne à Import, puis écrit par Enregistrement.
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

        public IExtracteur IExtracteur { get { return _IExtracteur; } }

        public abstract TImp TypeImport { get; }
        public abstract string TitreTraitement { get; }
        public abstract string ActionTraitement { get; }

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

        public void Importer(string FileName, ProgressTraitment Source)
        {
            _FileName = FileName;
            string[] Lignes = File.ReadAllLines(FileName, Codage());
            string Separateur = ((TSeparateur)_InfoImportation[OptionImportion.Separateur].Donnee).Caractere;
            int Saut = (int)_InfoImportation[OptionImportion.SautLigne].Donnee;

            Source.Stats.ClearSteps();
            Source.Stats.AddStep(new ProgressStep(TitreTraitement, ActionTraitement, true));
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

        /// <summary>Une erreur de ligne n'arrête pas l'importation : elle va au journal.</summary>
        protected void MessageErr(string Msg)
        {
            if (_IExtracteur.IsLog())
                _IExtracteur.Erreur(Msg);
        }

        /// <summary>Trace du fichier importé pour ce référencier, envoyée après toutes les lignes.</summary>
        protected Instruction AddControlFile()
        {
            return new InstructionInsert("controle_fichier", new[] { new Field("no_param_referencier", _No_Param_Referencier),
                new Field("type_import", TypeImport.ToString()), new Field("fichier", Path.GetFileName(_FileName)), new Field("date_import", DateTime.Now) });
        }
    }
}
