/*
 * Imports a rayon, famille and sous_famille hierarchy keyed by supplier code. Import reads each
 * line, with ImportSuite gathering the three codes and labels into an InfoRFS, and keeps at most
 * one row per supplier code in _DicBase. Enregistrement works from those stored rows. For each row
 * it finds or creates the rayon, then the famille, then the sous_famille, and each number feeds
 * the next insert. Every change goes through the extractor's replicator. With CalculRFS set, the
 * rensaren code is rebuilt from the codes, and ConvertFamille can first replace the family code
 * with a single character.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Common;
using TextBox=System.Windows.Forms.TextBox;
using mellaNia;
using logger ;
using Microsoft.VisualBasic ;
using ErreurNotifier=logger.Error;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication ;
using TemplateObjet ;
using RepGestionStock;
using RepGestionSQL;
using TemplateObjet.ParamsControl;

using LoadResources;
using mellaNia.Common;
using mellaNia.Utilitaire;

namespace mellaNia.Importateur
{
    public class ISous_Famille : IBaseGeneral
    {
        /// <summary>
        /// Holds one line's codes and labels. After ImportSuite, the three codes are present and
        /// non-empty. Each label stays "" when its field is inactive.
        /// </summary>
        protected class InfoRFS : _DonneeSup
        {
            public string Code_Rayon = "";
            public string LibelleRayon = "";
            public string Code_Famille = "";
            public string LibelleFamille = "";
            public string Code_SousFamille = "";
            public string LibelleSousFamille = "";
        }

        public ISous_Famille(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier)
            : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier)
        {
        }
        public override TImp TypeImport { get { return TImp.RFS ; } }
        public override string TitreTraitement { get { return LoadPack.Translate("Importation des sous-familles"); } }
        public override string ActionTraitement { get { return LoadPack.Translate("Traitement des sous-familles"); } }

        public override string Table
        {
            get
            {
                return "sous_famille";
            }
        }
        public override string Nom
        {
            get
            {
                return "code_rfs";
            }
        }
        public override string Code
        {
            get
            {
                return "code_sous_famille";
            }
        }

        /// <summary>
        /// Doubles each single quote so the value fits inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil. Null becomes an empty string.
        /// </summary>
        private static string TexteSQL(string Valeur)
        {
            return Valeur == null ? "" : Valeur.Replace("'", "''");
        }

        /// <summary>
        /// Reads one line. Rows are kept only when neither the supplier-rensaren key nor the
        /// supplier code alone has been seen before, so each supplier code keeps only its first
        /// row.
        /// </summary>
        protected override void Import(ProgressTraitment Source, int Cpt, string Ligne)
        {
            _ImportBase ImportBase = new _ImportBase();

            // The supplier code is mandatory, and without it the whole line raises DonneeAbsente.
            InfoChamp InfoChamp = _InfoImportation[ChampDImportation.Code_Fournisseur];
            if (InfoChamp.Actif == true)
                ImportBase.Code_Fournisseur = InfoChamp.Champ;
            else throw new UEG_Exception(UEG_Erreur.DonneeAbsente, LoadPack.Translate("Code Fournisseur"));

            // ImportSuite runs before the rensaren check, so a missing rayon, famille or
            // sous-famille code is reported first.
            ImportBase.DonneeSup = ImportSuite(Source, Cpt, Ligne);
            InfoRFS InfoRFS = (InfoRFS)ImportBase.DonneeSup;

            // Without a rensaren code the row is still accepted when CalculRFS is on, since
            // Enregistrement then builds the code from the department, family and sub-family
            // codes.
            InfoChamp = _InfoImportation[ChampDImportation.Code_Rensaren];
            if (InfoChamp.Actif == true)
                ImportBase.Code_Rensaren = InfoChamp.Champ;
            else
                if (_InfoImportation[OptionImportion.CalculRFS].TBool != TBool.True)
                    throw new UEG_Exception(UEG_Erreur.DonneeAbsente, LoadPack.Translate("Code Rensaren"));

            // With no rensaren code the key ends in a dash, e.g. "F01-".
            string Cle = $"{ImportBase.Code_Fournisseur}-{ImportBase.Code_Rensaren}";
            // Example: rows F01/A12 then F01/B34. The first row stores key "F01-A12" and marks
            // F01. The second row has an unseen key, but F01 is already in _DicBase2, so it is
            // dropped. The condition ensures both keys are absent, so neither Add below can throw
            // on a duplicate.
            if (_DicBase.ContainsKey(Cle) == false && _DicBase2.ContainsKey(ImportBase.Code_Fournisseur) == false)
            {
                _DicBase2.Add(ImportBase.Code_Fournisseur, true);
                _DicBase.Add(Cle, ImportBase);
            }
        }

        protected override _DonneeSup ImportSuite(ProgressTraitment Source, int Cpt, string Ligne)
        {
            InfoRFS InfoRFS = new InfoRFS();

            InfoChamp InfoChamp = _InfoImportation[ChampDImportation.Code_Rayon];
            if (InfoChamp.Actif == true)
                InfoRFS.Code_Rayon = InfoChamp.Champ;
            else throw new UEG_Exception(UEG_Erreur.DonneeAbsente, LoadPack.Translate("Code Rayon"));
            // Enregistrement reads Code_Rayon[0] repeatedly, so an empty code would fail there.
            // Rejecting it here stops the line at import time instead.
            if (InfoChamp.Champ.Length == 0)
                throw new UEG_Exception(UEG_Erreur.DonneeAbsente, LoadPack.Translate("Code Rayon nulle"));

            InfoChamp = _InfoImportation[ChampDImportation.Code_Famille];
            if (InfoChamp.Actif == true)
                InfoRFS.Code_Famille = InfoChamp.Champ;
            else throw new UEG_Exception(UEG_Erreur.DonneeAbsente, LoadPack.Translate("Code famille"));
            // Likewise the first character of the family code is indexed when building code_rf and
            // the rensaren code.
            if (InfoChamp.Champ.Length == 0)
                throw new UEG_Exception(UEG_Erreur.DonneeAbsente, LoadPack.Translate("Code famille nulle"));

            InfoChamp = _InfoImportation[ChampDImportation.Code_Sous_Famille];
            if (InfoChamp.Actif == true)
                InfoRFS.Code_SousFamille = InfoChamp.Champ;
            else throw new UEG_Exception(UEG_Erreur.DonneeAbsente, LoadPack.Translate("Code sous-famille"));
            // An empty code would pass the Substring with Math.Min, but the derived rensaren code
            // would then be only two characters long.
            if (InfoChamp.Champ.Length == 0)
                throw new UEG_Exception(UEG_Erreur.DonneeAbsente, LoadPack.Translate("Code sous-famille nulle"));

            // The labels are optional. An inactive field leaves the "" default, which
            // Enregistrement still writes as libelle after ALaBonneTaille.
            InfoChamp = _InfoImportation[ChampDImportation.LibelleRayon];
            if (InfoChamp.Actif == true)
                InfoRFS.LibelleRayon = InfoChamp.Champ;

            InfoChamp = _InfoImportation[ChampDImportation.LibelleFamille];
            if (InfoChamp.Actif == true)
                InfoRFS.LibelleFamille = InfoChamp.Champ;

            InfoChamp = _InfoImportation[ChampDImportation.LibelleSousFamille];
            if (InfoChamp.Actif == true)
                InfoRFS.LibelleSousFamille = InfoChamp.Champ;

            return InfoRFS;
        }

        public override void Enregistrement(ProgressTraitment Source)
        {
            // All three defaults are checked before any progress step or database write, so a
            // missing setting aborts before anything is sent.
            string No_Grille_Taille = _UserParams.GetString("ParamsGTSousFamille");
            if (No_Grille_Taille == "")
                throw new UEG_Exception(UEG_Erreur.DonneeAbsente, LoadPack.Translate("La grille de tailles par défaut d'importation de sous-famille n'existe pas"));
            
            string No_Etiquette_DAEDS = _UserParams.GetString("ParamsEtipSousFamille");
            if (No_Etiquette_DAEDS == "")
                throw new UEG_Exception(UEG_Erreur.DonneeAbsente, LoadPack.Translate("L'étiquette par défaut d'importation de sous-famille n'existe pas"));
            
            string No_Saison_DAEDS = _UserParams.GetString("ParamsSaisonSousFamille");
            if (No_Saison_DAEDS == "")
                throw new UEG_Exception(UEG_Erreur.DonneeAbsente, LoadPack.Translate("La saison par défaut d'importation de sous-famille n'existe pas"));

            Source.Stats.ClearSteps();
            Source.Stats.AddStep(new ProgressStep(TitreTraitement,
                LoadPack.Translate("Ecriture dans la base"), true));

            // Step 0 is given _DicBase.Count, the number of rows the loop below processes.
            Source.Stats.ChangeToStep(0, _DicBase.Count);
            Source.Stats.Invalidate();

            // These descriptors are fetched once for the whole loop. INom comes from sous_famille
            // under the Nom column (code_rfs), and ICode comes from ref_sous_famille under Code
            // (code_sous_famille).
            InfoTable ITable                = _IExtracteur.InfoTables.ReturnObject(Table);
            InfoTable IRefTable             = _IExtracteur.InfoTables.ReturnObject("ref_" + Table);
            InfoTable IRayonTable           = _IExtracteur.InfoTables.ReturnObject("rayon");
            InfoTable IFamilleTable         = _IExtracteur.InfoTables.ReturnObject("rayon");

            DescriptionChamp INom           = ITable.Champs.ReturnObject(Nom);
            DescriptionChamp ICode          = IRefTable.Champs.ReturnObject(Code);
            DescriptionChamp ILibRayon      = IRayonTable.Champs.ReturnObject("libelle");
            DescriptionChamp ILibFamille    = IFamilleTable.Champs.ReturnObject("libelle");
            DescriptionChamp ILibSousFamille = ITable.Champs.ReturnObject("libelle");

            foreach (_ImportBase ImportBase in _DicBase.Values)
            {
                // Each row's values pass through ALaBonneTaille with the matching descriptors
                // before any SQL or field is built from them.
                ImportBase.Code_Fournisseur = ALaBonneTaille(ImportBase.Code_Fournisseur, ICode);
                InfoRFS InfoRFS = (InfoRFS)ImportBase.DonneeSup;
                InfoRFS.LibelleFamille = ALaBonneTaille(InfoRFS.LibelleFamille, ILibFamille);
                InfoRFS.LibelleRayon = ALaBonneTaille(InfoRFS.LibelleRayon, ILibRayon);
                InfoRFS.LibelleSousFamille = ALaBonneTaille(InfoRFS.LibelleSousFamille, ILibSousFamille);

                // Only the first character of Code_Rayon identifies the rayon, for example "3A"
                // looks up code_rayon "3". An empty result is treated as no such rayon.
                string SQL = $"SELECT no_rayon FROM rayon WHERE code_rayon = '{TexteSQL(InfoRFS.Code_Rayon[0].ToString())}'";
                string No_Rayon = _IExtracteur.DonneeMoiLeNoDe(Source, SQL);
                if (No_Rayon == "")
                {
                    Fields Fields = new Fields();
                    Fields.Add(new Field("libelle", InfoRFS.LibelleRayon));
                    Fields.Add(new Field("code_rayon", InfoRFS.Code_Rayon[0].ToString()));
                    Instruction Insert = new InstructionInsert("rayon", Fields);

                    AddInsert(ImportBase, Insert);

                    IExtracteur.Message(LoadPack.StringFormat("Création du rayon : {0}", InfoRFS.LibelleRayon));
                    // The new rayon's number is kept in No_Rayon because the next-letter query and
                    // the famille insert below both need it.
                    No_Rayon = _IExtracteur.SendToReplicateur(Source, Insert).ReturnNo_Interne("rayon");
                }
                else
                {
                    // An existing rayon only has its libelle refreshed. When several rows share a
                    // rayon, the label from the last one processed is the one that stays.
                    Fields Fields = new Fields();
                    Fields.Add(new Field("libelle", InfoRFS.LibelleRayon));

                    Instruction Update = new InstructionUpdate("rayon", Fields, No_Rayon);
                    _IExtracteur.SendToReplicateur(Source, Update);
                }

                // This is built only when a new family letter is allocated. It is attached only if
                // the famille row is created further down.
                Instruction InstRef_Famille = null;
                if (_InfoImportation[OptionImportion.CalculRFS].TBool == TBool.True)
                {
                    if (_InfoImportation[OptionImportion.ConvertFamille].TBool == TBool.True)
                    {
                        string Famille = "";
                        bool change = false;
                        try
                        {
                            // A number of at most 9 is reused as its number, for example "07"
                            // becomes "7". A number above 9, or text that ToInt32 rejects, needs a
                            // single-character replacement.
                            int ii = System.Convert.ToInt32(InfoRFS.Code_Famille);
                            if (ii > 9)
                                change = true;
                            else
                                Famille = ii.ToString();
                        }
                        catch
                        {
                            change = true;
                        }
                        
                        if (change == true)
                        {
                            // First this looks for a famille already mapped to this source code
                            // through ref_famille, so a code seen before reuses that famille's
                            // code.
                            SQL = $"SELECT f.code_famille FROM famille AS f LEFT JOIN ref_famille AS rf ON(rf.no_famille = f.no_famille) WHERE rf.code_famille = '{TexteSQL(InfoRFS.Code_Famille)}'";
                            Famille = _IExtracteur.DonneeMoiLeNoDe(Source, SQL);
                            if (Famille == "")
                            {
                                // Otherwise the code takes the next letter after the highest
                                // code_famille in this rayon. No codes, "%nil%" or a maximum
                                // starting with a digit all start at "a". A maximum of "c" gives
                                // "d", and "z" means no letters are left.
                                SQL = $"SELECT MAX(f.code_famille) FROM famille AS f LEFT JOIN rayon AS r ON(r.no_rayon = f.no_rayon) WHERE r.no_rayon = '{TexteSQL(No_Rayon)}'";
                                string Fa = _IExtracteur.DonneeMoiLeNoDe(Source, SQL);
                                if (Fa == "" || Fa == "%nil%" || (Fa[0] >= '0' && Fa[0] <= '9'))
                                    Famille = "a";
                                else
                                    if (Fa == "z")
                                        throw new UEG_Exception(UEG_Erreur.DonneeAbsente, LoadPack.StringFormat("Plus de code de disponible dans le rayon {0}", InfoRFS.Code_Rayon[0]));
                                    else
                                        Famille = ((char)(Fa[0] + 1)).ToString();
                                // This is built before Code_Famille is overwritten below, so the
                                // ref row records the original source code.
                                InstRef_Famille = new InstructionInsert("ref_famille", new[]{new Field("no_famille", ""),
                                            new Field("code_famille", InfoRFS.Code_Famille),
                                            new Field("no_param_referencier", _No_Param_Referencier)});
                            }
                        }
                        InfoRFS.Code_Famille = Famille;
                    }
                    // For example, rayon "3A", famille "a" and sous-famille "125" give "3a12". The
                    // imported rensaren code is replaced here, though the _DicBase key was built
                    // from the original.
                    ImportBase.Code_Rensaren = InfoRFS.Code_Rayon[0].ToString() + InfoRFS.Code_Famille[0].ToString() +
                                                 InfoRFS.Code_SousFamille.Substring(0, Math.Min(2, InfoRFS.Code_SousFamille.Length));
                }
                else
                    ImportBase.Code_Rensaren = ALaBonneTaille(ImportBase.Code_Rensaren, INom);

                // The famille is found by code_rf, the first characters of the rayon and famille
                // codes, for example "3" and "a" give "3a".
                SQL = $"SELECT no_famille FROM famille WHERE code_rf = '{TexteSQL(InfoRFS.Code_Rayon[0].ToString() + InfoRFS.Code_Famille[0].ToString())}'";
                string No_Famille = _IExtracteur.DonneeMoiLeNoDe(Source, SQL);
                if (No_Famille == "")
                {
                    Fields Fields = new Fields();
                    Fields.Add(new Field("libelle", InfoRFS.LibelleFamille));
                    Fields.Add(new Field("no_rayon", No_Rayon));
                    Fields.Add(new Field("code_famille", InfoRFS.Code_Famille[0].ToString()));
                    Fields.Add(new Field("code_rf", InfoRFS.Code_Rayon[0].ToString() + InfoRFS.Code_Famille[0].ToString()));
                    Instruction Insert = new InstructionInsert("famille", Fields);
                    // The ref_famille mapping travels inside the famille insert, with no_famille
                    // left empty in its fields.
                    if (InstRef_Famille != null)
                        Insert.Instructions.Add(InstRef_Famille);

                    AddInsert(ImportBase, Insert);

                    IExtracteur.Message(LoadPack.StringFormat("Création de la famille : {0}", InfoRFS.LibelleFamille));
                    No_Famille = _IExtracteur.SendToReplicateur(Source, Insert).ReturnNo_Interne("famille");
                }
                else
                {
                    Fields Fields = new Fields();
                    Fields.Add(new Field("libelle", InfoRFS.LibelleFamille));

                    // As with rayon, an existing famille only gets its libelle updated.
                    Instruction Update = new InstructionUpdate("famille", Fields, No_Famille);
                    _IExtracteur.SendToReplicateur(Source, Update);
                }

                // Depending on CalculRFS, Code_Rensaren is either the derived code or the imported
                // one after ALaBonneTaille.
                SQL = $"SELECT no_sous_famille FROM sous_famille WHERE code_rfs = '{TexteSQL(ImportBase.Code_Rensaren)}'";
                string No_SousFamille = _IExtracteur.DonneeMoiLeNoDe(Source, SQL);
                if (No_SousFamille == "")
                {
                    Fields Fields = new Fields();
                    Fields.Add(new Field("libelle", InfoRFS.LibelleSousFamille));
                    // Stores at most two characters, matching the tail of the derived rensaren
                    // code.
                    Fields.Add(new Field("code_sous_famille", InfoRFS.Code_SousFamille.Substring(0, Math.Min(2, InfoRFS.Code_SousFamille.Length))));
                    Fields.Add(new Field("no_famille", No_Famille));
                    Fields.Add(new Field("code_rfs", ImportBase.Code_Rensaren));
                    Fields.Add(new Field("no_grille_taille", No_Grille_Taille));
                    Fields.Add(new Field("no_groupe_taxe", _UserParams.LocalComportement.TaxeDefault));
                    Fields.Add(new Field("no_saison", No_Saison_DAEDS));
                    Fields.Add(new Field("no_etiquette", No_Etiquette_DAEDS));
                    Instruction Insert = new InstructionInsert("sous_famille", Fields);

                    AddInsert(ImportBase, Insert);

                    IExtracteur.Message(LoadPack.StringFormat("Création de la sous-famille : {0}", InfoRFS.LibelleSousFamille));
                    No_SousFamille = _IExtracteur.SendToReplicateur(Source, Insert).ReturnNo_Interne("sous_famille");
                }
                else
                {
                    // Updates reapply the configured grille, tax group, saison and etiquette, so a
                    // re-import overwrites these values on existing sous-familles.
                    Fields Fields = new Fields();
                    Fields.Add(new Field("libelle", InfoRFS.LibelleSousFamille));
                    Fields.Add(new Field("no_grille_taille", No_Grille_Taille));
                    Fields.Add(new Field("no_groupe_taxe", _UserParams.LocalComportement.TaxeDefault));
                    Fields.Add(new Field("no_saison", No_Saison_DAEDS));
                    Fields.Add(new Field("no_etiquette", No_Etiquette_DAEDS));
                    Instruction Update = new InstructionUpdate("sous_famille", Fields, No_SousFamille);
                    _IExtracteur.SendToReplicateur(Source, Update);
                }

                // Called for every stored row with the sous-famille number, whether that row was
                // just created or already existed.
                MappageAuto(Source, ImportBase, No_SousFamille);
            }

            // This is sent once, after every stored row has been written.
            _IExtracteur.SendToReplicateur(Source, AddControlFile());
        }

    }
}
