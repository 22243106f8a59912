using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Xml.Serialization;
using logger;
using RepCommon;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Instruction d'écriture de champs dans une table dont la clé est le numéro interne « no_&lt;table&gt; ».
    /// </summary>
    [Serializable]
    public abstract class InstructionIU : Instruction
    {
        /// <summary>Champs écrits par l'instruction.</summary>
        protected Fields _Fields = new Fields();

        [XmlArray("Fs"), XmlArrayItem("F")]
        public Fields Fields
        {
            get { return _Fields; }
            set { _Fields = value ?? new Fields(); }
        }

        /// <summary>Identifiants (IdInstr) des instructions de l'opération qui reçoivent le numéro interne de celle-ci.</summary>
        [XmlArray("Ls"), XmlArrayItem("L")]
        public TLiens Liens = new TLiens();

        /// <summary>Identifiant de l'instruction dans son opération (cible d'un lien).</summary>
        [XmlAttribute("Id"), System.ComponentModel.DefaultValue(0u)]
        public uint IdInstr;

        /// <summary>Une insertion sur le serveur maître génère la mise à jour répliquée vers les autres sites.</summary>
        [NonSerialized, XmlIgnore]
        protected bool _ForceUpdateMaster = true;
        /// <summary>Sur le réplicateur maître, la ligne est aussi mise à jour quand elle existe déjà.</summary>
        public bool ForceUpdateMaster { get { return _ForceUpdateMaster; } set { _ForceUpdateMaster = value; } }

        /// <summary>Nom du champ numéro interne.</summary>
        [NonSerialized, XmlIgnore]
        protected string _ChampInterne = "";

        /// <summary>Clés de contrôle : colonnes et tables parentes.</summary>
        [NonSerialized, XmlIgnore]
        protected List<Cle> _ChampControl = new List<Cle>();

        /// <summary>Numéro interne de la ligne trouvée par la dernière recherche de champ unique.</summary>
        [NonSerialized, XmlIgnore]
        private string _NoChampUnique = "";

        protected InstructionIU() { }

        protected InstructionIU(string table, params Field[] fields)
        {
            Table = table;
            foreach (Field F in fields) _Fields.Add(F);
        }

        protected InstructionIU(string table, Fields fields)
        {
            Table = table;
            foreach (Field F in fields) _Fields.Add(F);
        }

        public string ChampInterne() { return ChampInterne(_Table); }

        public string ChampInterne(string table) { return "no_" + table; }

        protected override void _InitEnvironement(Operation Operation)
        {
            base._InitEnvironement(Operation);
            _ChampInterne = ChampInterne();
        }

        private InfoTable _InfoTable()
        {
            return _Operation._Environment.Daemon.SqlPool.BaseSchema.ReturnObject(_Table);
        }

        /// <summary>Remplace les numéros internes venus d'un autre site (champs no_*) par leurs numéros locaux.</summary>
        protected void _ChangeNumeroKey()
        {
            foreach (Field F in _Fields)
            {
                if (F is UField || !F.Champ.StartsWith("no_") || F.Value == "" || F.Value == Field.Nil) continue;
                F.Value = _ReturnRNoInterne(F.Champ, F.Value, F.Champ.Substring(3), null);
            }
        }

        protected bool _Exist()
        {
            return _Exist(_Fields.ValeurChamp(_ChampInterne));
        }

        /// <summary>Vrai si la ligne de ce numéro interne existe.</summary>
        protected bool _Exist(string Numero)
        {
            if (string.IsNullOrEmpty(Numero)) return false;
            return Convert.ToInt64(_Command(_Operation._SqlConnection, string.Format("SELECT count(*) FROM {0} WHERE {1} = @p0", _Table, _ChampInterne), Numero).ExecuteScalar()) > 0;
        }

        /// <summary>
        /// Vrai si une autre ligne porte déjà les valeurs d'une contrainte d'unicité de la table.
        /// AutreLigne : ne compte pas la ligne de ce numéro interne.
        /// </summary>
        protected bool _ExistChampUnique(bool AutreLigne = false)
        {
            InfoTable Info = _InfoTable();
            if (Info == null) return false;
            foreach (Cle C in Info.ClesUniques)
                if (_ChercheUnique(C.ToArray(), AutreLigne)) return true;
            return false;
        }

        private bool _ChercheUnique(string[] Cles, bool AutreLigne)
        {
            _NoChampUnique = "";
            StringBuilder Where = new StringBuilder();
            List<object> Valeurs = new List<object>();
            foreach (string C in Cles)
            {
                Field F = _Fields.ReturnObjectIfExists(C);
                if (F == null || F is UField || F.Value == Field.Nil) return false;
                Where.AppendFormat("{0} = @p{1} AND ", C, Valeurs.Count);
                Valeurs.Add(F.Value);
            }
            if (Where.Length == 0) return false;
            Where.Remove(Where.Length - 5, 5);
            string NoCourant = _Fields.ValeurChamp(_ChampInterne);
            if (AutreLigne && NoCourant != "")
            {
                Where.AppendFormat(" AND {0} <> @p{1}", _ChampInterne, Valeurs.Count);
                Valeurs.Add(NoCourant);
            }
            object R = _Command(_Operation._SqlConnection, string.Format("SELECT {0} FROM {1} WHERE {2} LIMIT 1", _ChampInterne, _Table, Where), Valeurs.ToArray()).ExecuteScalar();
            if (R == null || R is DBNull) return false;
            _NoChampUnique = Convert.ToString(R);
            return true;
        }

        /// <summary>Numéro interne de la ligne qui porte les mêmes valeurs uniques ("" si aucune).</summary>
        protected string _ReturnChampUnique()
        {
            if (_NoChampUnique == "") _ExistChampUnique();
            return _NoChampUnique;
        }

        /// <summary>Numéro interne de la ligne qui porte les mêmes valeurs pour ces clés ("" si aucune).</summary>
        protected string _ReturnChampUnique(string[] Cles)
        {
            return _ChercheUnique(Cles, false) ? _NoChampUnique : "";
        }

        /// <summary>Numéro interne de la ligne unique ; les champs de la clé unique sont enlevés des champs à mettre à jour.</summary>
        protected string _ReturnChampUnique(ref Fields fields)
        {
            string No = _ReturnChampUnique();
            InfoTable Info = _InfoTable();
            if (Info != null)
                foreach (Cle C in Info.ClesUniques)
                    foreach (string Champ in C)
                    {
                        Field F = fields.ReturnObjectIfExists(Champ);
                        if (F != null) fields.Remove(F);
                    }
            return No;
        }

        /// <summary>Enregistre qu'un numéro venu d'ailleurs correspond à un numéro local.</summary>
        protected void _GestionMappage(string AncienNo, string NouveauNo)
        {
            _GestionMappage(AncienNo, NouveauNo, _Table);
        }

        protected void _GestionMappage(string AncienNo, string NouveauNo, string Table)
        {
            if (AncienNo == NouveauNo || string.IsNullOrEmpty(AncienNo)) return;
            _Command(_Operation._SqlConnection, "DELETE FROM mappage WHERE nomtable = @p0 AND vno_interne = @p1", Table, AncienNo).ExecuteNonQuery();
            _Command(_Operation._SqlConnection, "INSERT INTO mappage (nomtable, vno_interne, rno_interne) VALUES (@p0, @p1, @p2)", Table, AncienNo, NouveauNo).ExecuteNonQuery();
        }

        /// <summary>Reporte sur les tables filles (clés étrangères vers cette table) le passage d'un numéro interne à un autre.</summary>
        protected void _WarpNoInterne(string AncienNo, string NouveauNo)
        {
            if (AncienNo == NouveauNo) return;
            bool Erreur = _ErreurSiPasDeModif;
            _ErreurSiPasDeModif = false;
            try { _Execute(GenerationQuery(_Table, AncienNo, NouveauNo)); }
            finally { _ErreurSiPasDeModif = Erreur; }
        }

        /// <summary>Requêtes qui font pointer les lignes filles de la table sur NouveauNo au lieu de AncienNo ("" si aucune table fille) ; les deux numéros en paramètres de la prochaine exécution (_Execute).</summary>
        protected string GenerationQuery(string Table, string AncienNo, string NouveauNo)
        {
            StringBuilder Sql = new StringBuilder();
            string Ancien = null, Nouveau = null;
            foreach (InfoTable T in _Operation._Environment.Daemon.SqlPool.BaseSchema)
                foreach (DescriptionRelation R in T.RelationMontante)
                {
                    if (R.ForeignTable != Table || T.TypeTable != TypeTable.REAL_TABLE) continue;
                    if (Ancien == null) { Ancien = _Parametre(AncienNo); Nouveau = _Parametre(NouveauNo); }
                    Sql.AppendFormat("UPDATE {0} SET {1} = {3} WHERE {1} = {2};", T.Nom, T.Champs[R.Index[0]].Nom, Ancien, Nouveau);
                }
            return Sql.ToString();
        }

        /// <summary>Donne le numéro interne calculé aux instructions filles et liées.</summary>
        protected void _ForceNoInterne(string NoInterne)
        {
            _ForceNoInterneEnfant(NoInterne);
            _ForceNoInterneLien(NoInterne);
        }

        /// <summary>Les instructions filles qui ont un champ no_&lt;table&gt; vide, ou dont la table a cette colonne sans qu'elles la donnent, le reçoivent.</summary>
        protected virtual void _ForceNoInterneEnfant(string NoInterne)
        {
            foreach (Instruction I in Instructions)
            {
                InstructionIU IU = I as InstructionIU;
                if (IU == null) continue;
                Field F = IU.Fields.ReturnObjectIfExists(_ChampInterne);
                InfoTable Fille = F == null ? _Operation._Environment.Daemon.SqlPool.BaseSchema.ReturnObject(IU.Table) : null;
                if (F == null ? Fille == null || Fille.Champs.ReturnPos(_ChampInterne) >= 0 : F.Value == "" || F.Value == Field.Nil) IU.Fields.Add(new Field(_ChampInterne, NoInterne));
            }
        }

        /// <summary>Les instructions liées (Liens) reçoivent le numéro interne.</summary>
        protected virtual void _ForceNoInterneLien(string NoInterne)
        {
            foreach (uint Id in Liens)
            {
                InstructionIU IU = _RechIdInst(Id) as InstructionIU;
                if (IU != null) IU.Fields.Add(new Field(_ChampInterne, NoInterne));
            }
        }

        /// <summary>Instruction de l'opération portant cet identifiant.</summary>
        protected Instruction _RechIdInst(uint Id)
        {
            return _RechIdInst(_DernierList(), Id);
        }

        private static Instruction _RechIdInst(Instructions Liste, uint Id)
        {
            foreach (Instruction I in Liste)
            {
                InstructionIU IU = I as InstructionIU;
                if (IU != null && IU.IdInstr == Id) return I;
                Instruction Fille = _RechIdInst(I.Instructions, Id);
                if (Fille != null) return Fille;
            }
            return null;
        }

        /// <summary>Clé primaire de la table ; ExistMappage : la clé suit aussi les clés étrangères.</summary>
        protected Cle GetKey(Cle ClePrimaire, InfoTable Table, bool ExistMappage = true)
        {
            if (ClePrimaire == null || ClePrimaire.Count == 0) return null;
            foreach (string C in ClePrimaire)
                if (_Fields.ReturnObjectIfExists(C) == null) return null;
            return ClePrimaire;
        }

        /// <summary>Ajoute « champ = @pN AND » pour chaque colonne de la clé (ses valeurs en paramètres de la prochaine exécution, _Execute) ; faux si la clé est vide.</summary>
        protected bool SqlKey(StringBuilder Where, Cle Key)
        {
            foreach (string C in Key)
                Where.AppendFormat("{0} = {1} AND ", C, _Parametre(_Fields.ValeurChamp(C)));
            return Key.Count > 0;
        }

        public static new void ClearBuffer()
        {
        }
    }
}
