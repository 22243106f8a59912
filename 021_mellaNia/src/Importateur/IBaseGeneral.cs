/*
 * Collects supplier-code/rensaren-code pairs from the file lines, then writes them to one
 * reference table. For each distinct supplier code, Enregistrement finds the row through the
 * referencier's ref_ mapping, or else by its Nom column. If neither finds a row, it creates one.
 * It then applies the subclass fields and inserts the ref_ mapping if it is missing. Import fills
 * _DicBase line by line and Enregistrement reads it afterwards, so every line must be imported
 * first. Subclasses supply Table, Nom and Code, and may add data and fields through the virtual
 * hooks.
 */
using System.Collections.Generic;
using RepCommon;
using RepGestionBase.Replication;
using TemplateObjet;
using TemplateObjet.ParamsControl;
using LoadResources;
using logger;
using mellaNia.Common;
using mellaNia.Utilitaire;

namespace mellaNia.Importateur
{
    /// <summary>
    /// Importation commune des tables de référence (catégories, marques, saisons, magasins...) :
    /// chaque code fournisseur est relié par ref_&lt;Table&gt;.&lt;Code&gt; à une ligne de la table, trouvée
    /// ou créée sur sa colonne Nom (le code rensaren).
    /// </summary>
    public abstract class IBaseGeneral : Extracteur
    {
        /// <summary>Lignes retenues, par clé ; la première ligne d'un code l'emporte.</summary>
        protected Dictionary<string, _ImportBase> _DicBase = new Dictionary<string, _ImportBase>();
        protected Dictionary<string, bool> _DicBase2 = new Dictionary<string, bool>();
        /// <summary>
        /// Stays empty until Enregistrement loads it from param_referencier.
        /// </summary>
        protected string _No_Fournisseur = "";

        /// <summary>
        /// Table, Nom and Code are pasted unescaped into the SQL text and into the names
        /// ref_{Table} and no_{Table}. Nom is a column of Table, and Code is a column of
        /// ref_{Table}.
        /// </summary>
        public abstract string Table { get; }
        public abstract string Nom { get; }
        public abstract string Code { get; }

        public IBaseGeneral(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier)
            : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier, "", false, "")
        {
        }

        /// <summary>Comme IExtracteur.DonneeMoiLeNoDe (première colonne de la première ligne, "%nil%" pour NULL, "" sans ligne), les valeurs en paramètres @p0, @p1...</summary>
        private string _NoDe(ProgressTraitment Source, string SQL, params object[] Valeurs)
        {
            string No = "";
            // Values become the parameters @p0, @p1 and so on, in order; only table and column
            // names are spliced into the text.
            RepGestionSQL.SQLDirectReader Reader = new RepGestionSQL.SQLDirectReader(_IExtracteur.SqlConnection, "", new RepGestionSQL.SQLQuery(0, RepGestionSQL.TypeQuery.Reader, SQL, Valeurs));
            // Only the first row is read. No stays "" when there is no row, and callers test for
            // that to mean not found.
            Reader.DatasTraitment += (R, D) => { if (D.DataReader.Read()) No = D.DataReader.IsDBNull(0) ? "%nil%" : D.DataReader.GetString(0); };
            Reader.Execute(Source);
            return No;
        }

        protected override void Import(ProgressTraitment Source, int Cpt, string Ligne)
        {
            // Both key fields must be mapped in the import settings; an inactive one aborts the
            // whole import with DonneeAbsente instead of skipping the line.
            _ImportBase ImportBase = new _ImportBase();
            InfoChamp InfoChamp = _InfoImportation[ChampDImportation.Code_Fournisseur];
            if (InfoChamp.Actif == true)
                ImportBase.Code_Fournisseur = InfoChamp.Champ;
            else throw new UEG_Exception(UEG_Erreur.DonneeAbsente, LoadPack.Translate("Code Fournisseur"));

            InfoChamp = _InfoImportation[ChampDImportation.Code_Rensaren];
            if (InfoChamp.Actif == true)
                ImportBase.Code_Rensaren = InfoChamp.Champ;
            else throw new UEG_Exception(UEG_Erreur.DonneeAbsente, LoadPack.Translate("Code Rensaren"));

            // ImportSuite runs for every line, even one that is then dropped. A line is dropped
            // when its supplier code is empty or already seen, so only the first line for a code
            // is kept and later duplicates are ignored without a message.
            ImportBase.DonneeSup = ImportSuite(Source, Cpt, Ligne);
            if (ImportBase.Code_Fournisseur != "" && _DicBase.ContainsKey(ImportBase.Code_Fournisseur) == false)
                _DicBase.Add(ImportBase.Code_Fournisseur, ImportBase);
        }

        /// <summary>
        /// Subclass hooks. ImportSuite returns extra data per line. GenerationField adds fields
        /// written on both insert and update. GenerationFieldInsert adds insert-only fields after
        /// Nom. AddInsert can extend the insert before it is sent.
        /// </summary>
        protected virtual _DonneeSup ImportSuite(ProgressTraitment Source, int Cpt, string Ligne) { return null; }
        protected virtual void GenerationField(_ImportBase ImportBase, Fields Fields) { }
        protected virtual void GenerationFieldInsert(_ImportBase ImportBase, Fields Fields) { }
        protected virtual void AddInsert(_ImportBase ImportBase, Instruction Instruction) { }

        /// <summary>
        /// Pour chaque ligne : la ligne déjà reliée au code fournisseur, sinon celle qui porte le code
        /// rensaren, sinon une nouvelle ; puis le lien ref_ s'il manque.
        /// </summary>
        public override void Enregistrement(ProgressTraitment Source)
        {
            _No_Fournisseur = _NoDe(Source, "SELECT no_fournisseur FROM param_referencier WHERE no_param_referencier = @p0", _No_Param_Referencier);
            // A NULL column comes back as the "%nil%" marker and is turned into "", so later code
            // sees an empty string.
            if (_No_Fournisseur == "%nil%")
                _No_Fournisseur = "";

            Source.Stats.ClearSteps();
            Source.Stats.AddStep(new ProgressStep(TitreTraitement, LoadPack.Translate("Ecriture dans la base"), true));
            Source.Stats.ChangeToStep(0, _DicBase.Count);

            // Column descriptions of Table.Nom and ref_Table.Code. Either is null when the table
            // or column is not described, and it is passed to ALaBonneTaille as it is.
            DescriptionChamp INom = _IExtracteur.InfoTables.ReturnObject(Table)?.Champs.ReturnObject(Nom);
            DescriptionChamp ICode = _IExtracteur.InfoTables.ReturnObject("ref_" + Table)?.Champs.ReturnObject(Code);
            foreach (_ImportBase ImportBase in _DicBase.Values)
            {
                ImportBase.Code_Fournisseur = ALaBonneTaille(ImportBase.Code_Fournisseur, ICode);
                ImportBase.Code_Rensaren = ALaBonneTaille(ImportBase.Code_Rensaren, INom);

                // The mapping for this referencier is tried first, then a row whose Nom equals the
                // rensaren code. An unmapped supplier code therefore attaches to an existing row
                // by name instead of creating a second one.
                string No = _NoDe(Source, $"SELECT no_{Table} FROM ref_{Table} WHERE {Code} = @p0 AND no_param_referencier = @p1", ImportBase.Code_Fournisseur, _No_Param_Referencier);
                if (No == "")
                    No = _NoDe(Source, $"SELECT no_{Table} FROM {Table} WHERE {Nom} = @p0", ImportBase.Code_Rensaren);

                Fields Fields = new Fields();
                GenerationField(ImportBase, Fields);
                if (No == "")
                {
                    // Nom is put first on a new row unless Nom and Code are the same column; the
                    // magasin table always gets it.
                    if (Nom != Code || Table == "magasin")
                        Fields.Insert(0, new Field(Nom, ImportBase.Code_Rensaren));
                    GenerationFieldInsert(ImportBase, Fields);
                    Instruction Insert = new InstructionInsert(Table, Fields);
                    AddInsert(ImportBase, Insert);
                    IExtracteur.Message(LoadPack.StringFormat("Création : {0}", ImportBase.Code_Rensaren));
                    // The replicator's result gives the number of the new row, which the mapping
                    // below needs.
                    No = _IExtracteur.SendToReplicateur(Source, Insert).ReturnNo_Interne(Table);
                }
                else if (Fields.Count > 0)
                    _IExtracteur.SendToReplicateur(Source, new InstructionUpdate(Table, Fields, No));

                // MappageAuto repeats the ref_ lookup. A row found through its mapping gets no
                // second mapping, while a row found by name or just created gets one.
                MappageAuto(Source, ImportBase, No);
            }
            _IExtracteur.SendToReplicateur(Source, AddControlFile());
        }

        /// <summary>Relie le code fournisseur à la ligne No s'il ne l'est pas encore pour ce référencier.</summary>
        protected void MappageAuto(ProgressTraitment Source, _ImportBase ImportBase, string No)
        {
            string Existe = _NoDe(Source, $"SELECT no_{Table} FROM ref_{Table} WHERE {Code} = @p0 AND no_param_referencier = @p1", ImportBase.Code_Fournisseur, _No_Param_Referencier);
            if (Existe == "")
                _IExtracteur.SendToReplicateur(Source, new InstructionInsert("ref_" + Table, new[] { new Field("no_" + Table, No),
                    new Field(Code, ImportBase.Code_Fournisseur), new Field("no_param_referencier", _No_Param_Referencier) }));
        }
    }
}
