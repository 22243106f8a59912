/*
 * Concrete replication instructions: deletes by internal number, singly or in bulk, conditional
 * updates, raw SQL, mapping rows and a deferred balance request. Each _WriteSql first calls
 * _InitEnvironement with the operation, which sets _ChampInterne to "no_" plus the table for
 * InstructionIU types. Where it has work of its own, it then runs _Execute, or for InstMappage
 * calls _GestionMappage. Most then set TypeInstruction to Replicateur and run their child
 * Instructions with the same operation, version and return list, so children see the parent's
 * changes. Each appends one NoReturn to the shared NoReturns.
 */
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
    /// Suppression de la ligne d'un numéro interne.
    /// </summary>
    [Serializable]
    public class InstructionDelete : InstructionIU
    {
        [XmlAttribute("Numero")]
        public string Numero
        {
            get { return _Numero; }
            set { _Numero = value; }
        }
        protected string _Numero = "";

        public InstructionDelete() { }

        public InstructionDelete(string table, string Numero)
        {
            Table = table;
            _Numero = Numero;
        }

        protected internal override string _SqlQuery()
        {
            // Table and column names go into the text as is; only the number is passed through
            // _Parametre.
            return string.Format("DELETE FROM {0} WHERE {1} = {2}", _Table, _ChampInterne, _Parametre(_Numero));
        }

        protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
        {
            _InitEnvironement(Operation);
            NoReturn Retour = new NoReturn(this, _Table);
            // The incoming number is rewritten to its local number before _Execute, so the delete
            // targets the local row.
            _Numero = _ReturnRNoInterne(_ChampInterne, _Numero, _Table, null);
            long No;
            // No_Interne is set only when the local number parses as a long; otherwise it stays 0.
            if (long.TryParse(_Numero, out No)) Retour.No_Interne = No;
            _Execute();
            // Set only after this instruction's own query has run and before its children are
            // written.
            TypeInstruction = TypeInstruction.Replicateur;
            foreach (Instruction I in Instructions)
                I._WriteSql(Operation, Version, NoReturns);
            NoReturns.Add(Retour);
        }
    }

    /// <summary>
    /// Suppression d'une liste de numéros internes, ou des lignes d'une condition :
    /// {0} y reçoit la liste des numéros, {1}... les numéros internes des champs INumbers (en paramètres).
    /// </summary>
    [Serializable]
    public class InstructionDeleteMasse : InstructionIU
    {
        /// <summary>
        /// Incoming internal numbers; TraitementMasseMappage maps them before they are parsed as
        /// long, so a non-numeric entry makes long.Parse throw.
        /// </summary>
        public List<string> ListNo = new List<string>();
        /// <summary>
        /// Composite format for the WHERE clause; empty means a plain delete of every number in
        /// ListNo.
        /// </summary>
        public string Condition = "";
        /// <summary>
        /// Fields whose values fill {1}, {2}… of Condition; each Champ must start with a
        /// three-letter prefix such as "no_".
        /// </summary>
        public Field[] INumbers = new Field[0];

        public InstructionDeleteMasse() { }

        public InstructionDeleteMasse(string table, List<string> Numeros)
        {
            Table = table;
            ListNo.AddRange(Numeros);
        }

        public InstructionDeleteMasse(string table, List<string> Numeros, string Condition, params Field[] no_internes)
            : this(table, Numeros)
        {
            this.Condition = Condition;
            INumbers = no_internes;
        }

        protected internal override string _SqlQuery()
        {
            // Les numéros internes : un tableau de bigint en un paramètre (une liste vide ne prend aucune ligne, comme IN(NULL))
            long[] Nos = TraitementMasseMappage(ListNo).ConvertAll(N => long.Parse(N)).ToArray();
            if (Condition == "")
                return string.Format("DELETE FROM {0} WHERE {1} = ANY({2})", _Table, _ChampInterne, _Parametre(Nos));
            object[] Args = new object[INumbers.Length + 1];
            // Example: Condition "no_x IN ({0}) AND no_y = {1}" with ListNo ["5","7"] gives "no_x
            // IN (SELECT unnest(@p…)) AND no_y = @p…"; with an empty list {0} becomes NULL and no
            // row matches.
            Args[0] = Nos.Length == 0 ? "NULL" : "SELECT unnest(" + _Parametre(Nos) + ")";
            for (int i = 0; i < INumbers.Length; i++)
                Args[i + 1] = _Parametre(_ReturnRNoInterne(INumbers[i].Champ, INumbers[i].Value, INumbers[i].Champ.Substring(3), null));
            return string.Format("DELETE FROM {0} WHERE ", _Table) + string.Format(Condition, Args);
        }

        protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
        {
            _InitEnvironement(Operation);
            // Cleared before _Execute, as _WarpNoInterne does around its own updates, because a
            // bulk delete may legitimately touch no row.
            _ErreurSiPasDeModif = false;
            _Execute();
            TypeInstruction = TypeInstruction.Replicateur;
            foreach (Instruction I in Instructions)
                I._WriteSql(Operation, Version, NoReturns);
            // Several rows may be deleted, so the return carries no internal number.
            NoReturns.Add(new NoReturn(this, _Table));
        }
    }

    /// <summary>
    /// Mise à jour des lignes d'une condition : {0}, {1}... y reçoivent les numéros internes des champs de condition (en paramètres).
    /// </summary>
    [Serializable]
    public class InstructionUpdateWithCondition : InstructionIU
    {
        /// <summary>
        /// Composite format appended after WHERE; placeholders {0}, {1}… are filled from INumbers
        /// in order.
        /// </summary>
        public string Condition = "";
        public Field[] INumbers = new Field[0];

        public InstructionUpdateWithCondition() { }

        public InstructionUpdateWithCondition(string table, Field[] fields, string Condition, params Field[] no_internes)
            : base(table, fields)
        {
            this.Condition = Condition;
            INumbers = no_internes;
        }

        /// <summary>
        /// Chains to the params constructor with no condition fields, so INumbers stays empty.
        /// </summary>
        public InstructionUpdateWithCondition(string table, Field[] fields, string Condition, bool ErrSiPasDeTupleTrouve)
            : this(table, fields, Condition)
        {
            Erreur = ErrSiPasDeTupleTrouve;
        }

        public InstructionUpdateWithCondition(string table, Field[] fields, string Condition, Field[] no_internes, bool ErrSiPasDeTupleTrouve)
            : this(table, fields, Condition, no_internes)
        {
            Erreur = ErrSiPasDeTupleTrouve;
        }

        protected internal override string _SqlQuery()
        {
            StringBuilder Sql = new StringBuilder("UPDATE ");
            Sql.Append(_Table).Append(" SET ");
            foreach (Field F in _Fields)
            {
                Sql.Append(F.Affectation(this));
                Sql.Append(", ");
            }
            // Drops the trailing ", " left by the loop.
            Sql.Remove(Sql.Length - 2, 2);
            object[] Args = new object[INumbers.Length];
            for (int i = 0; i < INumbers.Length; i++)
                Args[i] = _Parametre(_ReturnRNoInterne(INumbers[i].Champ, INumbers[i].Value, INumbers[i].Champ.Substring(3), null));
            Sql.Append(" WHERE ").Append(string.Format(Condition, Args));
            return Sql.ToString();
        }

        protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
        {
            _InitEnvironement(Operation);
            // Foreign no_* values in the SET fields become local numbers before _Execute builds
            // the statement.
            _ChangeNumeroKey();
            // With no fields the SET list would be empty, so the update is skipped but children
            // still run.
            if (_Fields.Count > 0) _Execute();
            TypeInstruction = TypeInstruction.Replicateur;
            foreach (Instruction I in Instructions)
                I._WriteSql(Operation, Version, NoReturns);
            NoReturns.Add(new NoReturn(this, _Table));
        }
    }

    /// <summary>
    /// Mise à jour d'une ligne par son numéro interne, sans mise à jour répliquée ni erreur si la ligne manque.
    /// </summary>
    [Serializable]
    public class InstUpdateNoInterne : InstructionUpdate
    {
        public InstUpdateNoInterne() { }

        public InstUpdateNoInterne(string table, Field[] fields, string Numero) : base(table, fields, Numero)
        {
            MAJUpdate = false;
            Erreur = false;
        }
    }

    /// <summary>
    /// Requête SQL exécutée telle quelle dans la transaction de l'opération.
    /// </summary>
    [Serializable]
    public class InstSQL : Instruction
    {
        public string Sql = "";

        /// <summary>
        /// Raw SQL defaults to Erreur false; the constructor taking a string chains here.
        /// </summary>
        public InstSQL() { Erreur = false; }

        public InstSQL(string Sql) : this() { this.Sql = Sql; }

        /// <summary>
        /// The stored text is returned unchanged as the query.
        /// </summary>
        protected internal override string _SqlQuery() { return Sql; }

        protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
        {
            _InitEnvironement(Operation);
            _Execute();
            TypeInstruction = TypeInstruction.Replicateur;
            foreach (Instruction I in Instructions)
                I._WriteSql(Operation, Version, NoReturns);
            // The return is labelled "sql" rather than with a table name.
            NoReturns.Add(new NoReturn(this, "sql"));
        }
    }

    /// <summary>
    /// Requête de nettoyage des tables du réplicateur, portée par l'opération.
    /// </summary>
    [Serializable]
    public class InstrCleanRep : InstSQL
    {
        public InstrCleanRep() { }
        public InstrCleanRep(string Sql) : base(Sql) { }
    }

    /// <summary>
    /// Requête de mise à jour de la base livrée avec une version du logiciel, portée par l'opération.
    /// </summary>
    [Serializable]
    public class InstUpdateRensaren : InstSQL
    {
        public InstUpdateRensaren() { }
        public InstUpdateRensaren(string Sql) : base(Sql) { }
    }

    /// <summary>
    /// Ligne de la table mappage : vno_interne (numéro venu d'un autre site) vaut rno_interne ici.
    /// </summary>
    [Serializable]
    public class InstMappage : InstructionIU
    {
        public InstMappage() { }

        public InstMappage(params Field[] fields) : base("mappage", fields) { }

        protected internal override string _SqlQuery()
        {
            // No query: _WriteSql writes the mapping through _GestionMappage and never calls
            // _Execute.
            return "";
        }

        protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
        {
            _InitEnvironement(Operation);
            // _GestionMappage does nothing when vno_interne is empty or equals rno_interne;
            // otherwise it deletes any mapping row for that table and foreign number, then inserts
            // the new one.
            _GestionMappage(_Fields.ValeurChamp("vno_interne"), _Fields.ValeurChamp("rno_interne"), _Fields.ValeurChamp("nomtable"));
            TypeInstruction = TypeInstruction.Replicateur;
            // Child instructions are not written here.
            NoReturns.Add(new NoReturn(this, _Table));
        }
    }

    /// <summary>
    /// Demande différée de mise à jour des soldes d'un modèle (critmod) : rend le modèle concerné.
    /// </summary>
    [Serializable]
    public class InsAddSolde : Instruction
    {
        public string No_CritMod = "";

        public InsAddSolde() { }

        public InsAddSolde(string No_CritMod)
        {
            Table = "critmod";
            this.No_CritMod = No_CritMod;
        }

        /// <summary>
        /// No statement is executed; the instruction only resolves the model number.
        /// </summary>
        protected internal override string _SqlQuery() { return ""; }

        protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
        {
            _InitEnvironement(Operation);
            NoReturn Retour = new NoReturn(this, _Table);
            long No;
            // The critmod number is mapped to its local value; No_Interne stays 0 if that value is
            // not a long.
            if (long.TryParse(_ReturnRNoInterne("no_critmod", No_CritMod, "critmod", null), out No)) Retour.No_Interne = No;
            NoReturns.Add(Retour);
        }
    }
}
