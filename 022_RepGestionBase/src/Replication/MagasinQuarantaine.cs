/*
 * Quarantines a store through the base quarantine instruction. A deactivation is only allowed when
 * the count of other active stores is below the licensed store count.
 */
using System;
using RepCommon;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Instruction de mise en quarantaine d'un magasin
    /// </summary>
    public class MagasinQuarantaine : InstructionQuarantaine
    {
        /// <summary>
        /// Constructeur sans passer de paramètres
        /// </summary>
        public MagasinQuarantaine() { }


        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="Numero">Magasin N° à mettre en quarantaine.</param>
        /// <param name="Quarantaine">Type de quarantaine.</param>
        public MagasinQuarantaine(string Numero, TypeQuarantaine Quarantaine) : base("magasin", Numero, Quarantaine )
        {
        }

        protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
        {
            // Only deactivation checks the licence; other quarantine types go straight to the base
            // write.
            if(base.Quarantaine == TypeQuarantaine.desactivation)
            {
                this._InitEnvironement(Operation);
                Int32 Magasins = Operation._Environment.Daemon.Licence.Magasins;
           
                System.Data.IDbCommand cmd = _Operation._SqlConnection.CreateCommand();
                // Active means a nonzero store code with no quarantine, or quarantine 1 modified
                // less than a day ago; the store being changed is excluded.
                cmd.CommandText = "SELECT count(*) FROM magasin " +
                "WHERE code_magasin != 0 and (quarantaine = 0 or (quarantaine = 1 and (t_lastmodif + interval '1 day') >  now()))" +
                " AND no_magasin != CAST(@no_magasin AS numeric)";
                System.Data.IDbDataParameter paramNumero = cmd.CreateParameter();
                paramNumero.ParameterName = "no_magasin";
                // A null number is sent as DBNull.
                paramNumero.Value = (object)this._Numero ?? DBNull.Value;
                cmd.Parameters.Add(paramNumero);
                Int32 i = Convert.ToInt32(cmd.ExecuteScalar());
                // Example: with a licence for 5 stores and 5 other active stores, the change is
                // refused with ErreurQuarantaineMagasin.
                if (i >= Magasins)
                {
                    throw new logger.UEG_Exception((uint)Erreur.ErreurQuarantaineMagasin);
                }
            }            

            // The base instruction writes the actual quarantine change once the licence check
            // passes.
            base._WriteSql(Operation, Version, NoReturns);
            
        }
    }
}
