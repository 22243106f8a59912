/*
 * Marks a single sale line by setting its maj column to 2, then reports the line through NoReturns
 * as a modification. The line number comes from the no_ligvte field with quotes doubled. Any
 * failure is wrapped in UEG_Exception together with the attempted UPDATE text.
 */
using logger;
using System;
using System.Data;
using System.Xml.Serialization;
using RepCommon;

namespace RepGestionBase.Replication
{
    [Obsolete()]
    public class InstMajClient : RepGestionBase.Replication.InstructionIU
    {
        public InstMajClient()
            : base()
        {
            _Table = "ligvte";
        }

        public InstMajClient(string No_LigVte)
            : base("ligvte", new RepGestionBase.Replication.Field[] {
        new RepGestionBase.Replication.Field("no_ligvte", No_LigVte) })
        {
        }

        protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
        {
            string _SavCommand = "";
            try
            {
                this._InitEnvironement(Operation);
                NoReturn noReturn = new NoReturn(this, this.Table);

                this._ChangeNumeroKey();

                string _No_LigVte = _Echappe(_Fields.ValeurChamp("no_ligvte"));

                // Only the maj column changes. If no row matches the number, the update affects
                // nothing and the instruction is still reported.
                var _Command = _Operation._SqlConnection.CreateCommand();
                _SavCommand = string.Format(
                @"UPDATE ligvte SET maj = '{0}' WHERE no_ligvte = '{1}'",
                2, _No_LigVte);
                _Command.CommandText = _SavCommand;
                _Command.ExecuteNonQuery();

                base.TypeInstruction = TypeInstruction.Modification;
                NoReturns.Add(noReturn);
            }
            catch (Exception e)
            {
                // _SavCommand is still empty if the failure happened before the statement was
                // built.
                throw new UEG_Exception(e, 16777274, _SavCommand);
            }
        }

        protected internal override string _SqlQuery()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        private static string _Echappe(string valeur)
        {
            return valeur == null ? null : valeur.Replace("'", "''");
        }
    }
}
