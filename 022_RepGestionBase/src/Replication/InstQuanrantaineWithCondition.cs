/*
 * Builds and runs replicated instructions that either target the rows matched by a condition
 * template or target one row by its internal number. SqlValue doubles single quotes in every value
 * that is inserted into SQL text. InstructionDeleteWithCondition maps its internal-number fields
 * to local numbers and formats them into the condition of a DELETE. InstQuanrantaineWithCondition
 * overrides only _SqlQuery, producing an UPDATE of the Quarantaine column from the same mapped
 * condition. InstructionQuarantaine maps a single number and sets the quarantine value on that one
 * row. Each _WriteSql runs its own statement first, then the nested Instructions in order, and
 * adds its own NoReturn last.
 */
using RepCommon;
using logger;
using System;
using System.Data;
using System.Xml.Serialization;

namespace RepGestionBase.Replication
{
    /// <summary>
    ///     Protection des valeurs insérées dans les requêtes sql
    /// </summary>
    internal static class SqlValue
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal; for example,
        /// l'article becomes l''article. Null is returned as null.
        /// </summary>
        internal static string Escape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns object[] so the result can be passed directly as the argument array of
        /// string.Format. A null array gives null.
        /// </summary>
        internal static object[] Escape(string[] values)
        {
            if (values == null)
                return null;

            object[] result = new object[values.Length];
            for (int i = 0; i < values.Length; i++)
                result[i] = Escape(values[i]);
            return result;
        }
    }

    /// <summary>
    /// Sets a quarantine value, instead of deleting, on the rows matched by the inherited condition
    /// and mapped numbers.
    /// </summary>
    public class InstQuanrantaineWithCondition : InstructionDeleteWithCondition
    {
        [System.ComponentModel.DefaultValue(TypeQuarantaine.NonEnQuarantaine)]
        [XmlAttribute("TQuarantaine")]
        public TypeQuarantaine Quarantaine
        {
            get { return _Quarantaine; }
            set { _Quarantaine = value; }
        }
        /// <summary>
        /// Matches the DefaultValue attribute, so XmlSerializer leaves out the TQuarantaine
        /// attribute when the value is NonEnQuarantaine.
        /// </summary>
        protected TypeQuarantaine _Quarantaine = TypeQuarantaine.NonEnQuarantaine;

        /// <summary>
        ///     Constructeur par défaut
        /// </summary>
        public InstQuanrantaineWithCondition()
            :base()
        {
        }

        /// <summary>
        ///     Constructeur
        /// </summary>
        public InstQuanrantaineWithCondition(string table, string condition, TypeQuarantaine Quarantaine)
            : base(table, condition)
        {
            _Quarantaine = Quarantaine;
        }

        /// <summary>
        ///     Constructeur
        /// </summary>
        public InstQuanrantaineWithCondition(string table, string condition, TypeQuarantaine Quarantaine, params Field[] no_internes)
            : base(table, condition, no_internes)
        {
            _Quarantaine = Quarantaine;
        }

        public InstQuanrantaineWithCondition(bool ErrSiPasDeTupleTrouve)
            : base()
        {
            Erreur = ErrSiPasDeTupleTrouve;
        }

        /// <summary>
        ///     Constructeur
        /// </summary>
        public InstQuanrantaineWithCondition(string table, string condition, TypeQuarantaine Quarantaine, bool ErrSiPasDeTupleTrouve)
            : this(table, condition, Quarantaine)
        {
            Erreur = ErrSiPasDeTupleTrouve;
        }

        /// <summary>
        ///     Constructeur
        /// </summary>
        public InstQuanrantaineWithCondition(string table, string condition, TypeQuarantaine Quarantaine, Field[] no_internes, bool ErrSiPasDeTupleTrouve)
            : this(table, condition, Quarantaine, no_internes)
        {
            Erreur = ErrSiPasDeTupleTrouve;
        }

        /// <summary>
        ///     Requette sql contruites à partir des paramètres
        /// </summary>
        protected internal override string _SqlQuery()
        {
            // The enum is written as its integer value. The condition template is filled with the
            // escaped mapped numbers, so _WriteSql must have filled _IMappedNo before this method
            // is called.
            return string.Format("UPDATE {1} SET Quarantaine = {0} WHERE {2}", (int)Quarantaine, _Table, string.Format(_Condition, SqlValue.Escape(_IMappedNo)));
        }
    }

    [Serializable]
    public class InstructionDeleteWithCondition : InstructionDelete
    {
        public string Condition
        {
            get { return _Condition; }
            set { _Condition = value; }
        }
        /// <summary>
        /// A string.Format template whose placeholders {0}, {1}, … receive the mapped internal
        /// numbers in the order of INumbers.
        /// </summary>
        protected string _Condition = "";

        public Field[] INumbers
        {
            get { return _INumbers; }
            set { _INumbers = value; }
        }
        /// <summary>
        /// The received internal numbers (field name and value). These are serialized with the
        /// instruction and mapped on each run.
        /// </summary>
        protected Field[] _INumbers = {};

        /// <summary>
        /// The local numbers that result from mapping INumbers. They are not serialized and are
        /// rebuilt on every _WriteSql call.
        /// </summary>
        [NonSerialized, XmlIgnore]
        protected string[] _IMappedNo = {};

        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public InstructionDeleteWithCondition()
            :base()
        {
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        public InstructionDeleteWithCondition(string table, string condition)
            : base(table, "")
        {
            _Condition = condition;
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        public InstructionDeleteWithCondition(string table, string condition, params Field[] no_internes)
            : base(table, "")
        {
            _Condition = condition;
            _INumbers = no_internes;
        }

        public InstructionDeleteWithCondition(bool ErrSiPasDeTupleTrouve)
            : base()
        {
            Erreur = ErrSiPasDeTupleTrouve;
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        public InstructionDeleteWithCondition(string table, string condition, bool ErrSiPasDeTupleTrouve)
            : this(table, condition)
        {
            Erreur = ErrSiPasDeTupleTrouve;
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        public InstructionDeleteWithCondition(string table, string condition, Field[] no_internes, bool ErrSiPasDeTupleTrouve)
            : this(table, condition, no_internes)
        {
            Erreur = ErrSiPasDeTupleTrouve;
        }

        /// <summary>
        /// Retourne true si les instructions sont egales
        /// </summary>
        /// <param name="Instr">Instruction a comparer</param>
        public override bool CompareTo(Instruction Instr)
        {
            // Two instructions are equal when AutoObject.StaticCompareTo returns 0 for them.
            return TemplateObjet.AutoObject.StaticCompareTo(this, Instr) == 0;
        }

        /// <summary>
        /// Requette sql contruites à partir des paramètres
        /// Definit le ... [InstructionDeleteWithCondition]
        /// </summary>
        protected internal override string _SqlQuery()
        {
            // Example: the condition "no_client = '{0}'" with the mapped number 42 gives DELETE
            // FROM client WHERE no_client = '42' when the table is client. If this runs before
            // mapping, the array is empty and any placeholder makes string.Format throw.
            return string.Format("DELETE FROM {0} WHERE {1}", _Table, string.Format(_Condition, SqlValue.Escape(_IMappedNo)));
        }

        /// <summary>
        /// Execution de la commande sql
        /// </summary>
        protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
        {
            _ErreurSiPasDeModif = false;

            _InitEnvironement(Operation);

            // Objet résultat de l'opération
            NoReturn NoReturn;
            NoReturn = new NoReturn(this, _Table);

            int i = 0;

            // Mappeage des numéros internes
            _IMappedNo = new string[_INumbers.Length];
            foreach (Field field in _INumbers)
            {
                // Drops the first three characters of the field name (no_client becomes client). A
                // name shorter than three characters makes Substring throw.
                string sChampInv = field.Champ.Substring(3);
                _IMappedNo[i] = _ReturnRNoInterne(field.Champ, field.Value, sChampInv, null);
                // The field now holds the local number, so INumbers carries mapped values after
                // this call.
                field.Value = _IMappedNo[i];
                i++;
            }


            // Runs after the mapping loop, so the generated condition uses the local numbers.
            _Execute();

            TypeInstruction = TypeInstruction.IU;
            // Nested instructions run after this one and share the same Operation and NoReturns,
            // so their results are added before this instruction's NoReturn.
            if (Instructions.Count > 0)
            {
                foreach (Instruction Instr in Instructions)
                    Instr._WriteSql(Operation, Version, NoReturns);
            }

            // Objet résultat de l'opération
            NoReturns.Add(NoReturn);
        }
    }

    /// <summary>
    ///     Instruction de mise en quarantaine
    /// </summary>
    public class InstructionQuarantaine : InstructionDelete
    {
        [System.ComponentModel.DefaultValue(TypeQuarantaine.NonEnQuarantaine)]
        [XmlAttribute("TQuarantaine")]
        public TypeQuarantaine Quarantaine
        {
            get { return _Quarantaine; }
            set { _Quarantaine = value; }
        }
        protected TypeQuarantaine _Quarantaine = TypeQuarantaine.NonEnQuarantaine;

        /// <summary>
        ///     Constructeur par défaut
        /// </summary>
        public InstructionQuarantaine()
        {
        }

        /// <summary>
        ///     Constructeur
        /// </summary>
        public InstructionQuarantaine(string table, string Numero, TypeQuarantaine Quarantaine)
            : base(table, Numero)
        {
            _Quarantaine = Quarantaine;
        }

        /// <summary>
        ///     Requette sql contruites à partir des paramètres
        /// </summary>
        protected internal override string _SqlQuery()
        {
            // The WHERE clause targets the internal-number column with the escaped number quoted,
            // for example WHERE no_client = '42'.
            return string.Format("UPDATE {1} SET quarantaine = {0} WHERE {2} = '{3}'", (int)_Quarantaine, _Table, _ChampInterne, SqlValue.Escape(_Numero));
        }

        /// <summary>
        ///     Ecrit les commandes sql temporaires à l'emplacement du fichier
        /// </summary>
        protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
        {
            string sql = "";
            try
            {
                // Initialisation de l'environement
                _InitEnvironement(Operation);

                // Objet résultat de l'opération
                NoReturn NoReturn;
                NoReturn = new NoReturn(this, _Table);

                // Execution de l'ordre sql
                IDbCommand Cmd = _Operation._SqlConnection.CreateCommand();

                // Mappage du numero interne
                _Numero = _ReturnRNoInterne(_ChampInterne, _Numero, Table, null);

                // _Numero was mapped to its local value just above, before the query text is
                // built.
                Cmd.CommandText = _SqlQuery();
                // Finding no row is not an error: the quarantine is skipped with a warning, and
                // the nested instructions still run.
                if (Cmd.ExecuteNonQuery() == 0)
                {
                    _Operation._OperationProgressTraitment.Logs.Warning("Numéro {1} n'existe pas dans la table {0}. La quarantaine est ignorée.", new object[] { _Table, _Numero });
                }

                TypeInstruction = TypeInstruction.IU;
                if (this.Instructions.Count > 0)
                {
                    foreach (Instruction I in this.Instructions)
                        I._WriteSql(Operation, Version, NoReturns);
                }

                // Objet résultat de l'opération
                NoReturns.Add(NoReturn);

            }
            catch (Exception ex)
            {
                // Every failure in this method, including failures in nested instructions, is
                // rethrown wrapped with code 0.
                throw new UEG_Exception(ex, 0, new object[]{ sql});
            }
        }
    }
}
