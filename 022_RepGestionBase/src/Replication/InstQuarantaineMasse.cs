/*
 * Sets the Quarantaine column on many rows of a table at once. _SqlQuery builds an UPDATE whose
 * WHERE clause matches the internal key column against the numbers in _ListNo, after they pass
 * through TraitementMasseMappage. _WriteSql runs it, logs an info message when no row matched,
 * marks the instruction as Replication, then writes any child instructions before registering its
 * NoReturn. The value written defaults to TypeQuarantaine.Quarantaine.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using RepCommon;
using logger;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Description résumée de InstReceptionMasse.
    /// </summary>
    public class InstQuarantaineMasse : InstructionDelete
    {
        #region Membres
        protected TypeQuarantaine _Quarantaine = TypeQuarantaine.Quarantaine;
        protected List<string> _ListNo = new System.Collections.Generic.List<string>();
        #endregion

        #region Constructeurs
        public InstQuarantaineMasse()
        {
        }

		public InstQuarantaineMasse(string table, List<string> Numeros, TypeQuarantaine Quarantaine)
			: base(table, "")
        {
            _Quarantaine = Quarantaine;
            _ListNo = Numeros;
        }

		public InstQuarantaineMasse(string table, List<string> Numeros)
			: this(table, Numeros, TypeQuarantaine.Quarantaine)
		{ }
        #endregion

        #region Propriétés
        [DefaultValue(TypeQuarantaine.Quarantaine), XmlAttribute("TQuarantaine")]
        public TypeQuarantaine Quarantaine
        {
            get { return _Quarantaine; }
            set { _Quarantaine = value; }
        }

        public List<string> ListNo
        {
            get { return _ListNo; }
            set { _ListNo = value; }
        }
        #endregion

        #region Méthodes
        protected internal override string _SqlQuery()
        {
            // The enum is stored as its integer value, and the numbers are mapped before
            // GenerationIN turns them into the IN list.
            return string.Format("UPDATE {1} SET Quarantaine = {0} WHERE {2} IN({3})",
                                    (int)_Quarantaine,
                                    _Table,
									_ChampInterne,
									StringSQL.GenerationIN(TraitementMasseMappage(_ListNo)));
        }

        protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
        {
            string query = "";
            try
            {
                _InitEnvironement(Operation);
                NoReturn nore = new NoReturn(this, this._Table);

                //*Execution*//
                System.Data.IDbCommand command = this._Operation._SqlConnection.CreateCommand();
                command.CommandText = this._SqlQuery();
                // A statement that matches no row is only logged, not treated as an error.
                if (command.ExecuteNonQuery() == 0)
                    this._Operation._OperationProgressTraitment.Logs.Info("Aucun numéro trouvé dans la liste de la table {0}", _Table, this._Numero);
                TypeInstruction = RepCommon.TypeInstruction.Replication;
                // Children run after the mass update and before this instruction's NoReturn is
                // added.
                if (Instructions.Count != 0)
                    foreach (Instruction Instr in Instructions)
                        Instr._WriteSql(Operation, Version, NoReturns);

                NoReturns.Add(nore);
            }
            catch (Exception e)
            {
                throw new UEG_Exception(e, 0, query);
            }
        }
        #endregion
    }
}
