/*
 * Handles client orders and some updates. InstAnnulationCdeCli cancels the open quantities of an
 * order and sets its state. InstMajCdeCli records a link to a sale line, then allocates sale
 * quantities to open order lines of the same model and size. InstArticleSansPrix only forwards
 * constructors to InstArticle. InstMaj builds one UPDATE from its fields. Statements run on
 * _Operation._SqlConnection, and each UPDATE must affect at least one row or a UEG_Exception is
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using RepCommon;
using logger;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// The key is no_si_entcdecli. Through IInstructionCascade a caller can stop the follow-up copy
    /// this instruction queues.
    /// </summary>
    public class InstAnnulationCdeCli : InstructionIU, IInstructionCascade
    {
        private string _No_Ligne;

        [System.Xml.Serialization.XmlAttribute("No_Ligne")]
        public string No_Ligne
        {
            get { return _No_Ligne; }
            set { _No_Ligne = value; }
        }


        /// <summary>
        /// When true, a Replicateur run on a TLR daemon queues a copy of this instruction with
        /// AddUpdate.
        /// </summary>
        public bool MAJUpdate = true;
        public InstAnnulationCdeCli() { }
        public InstAnnulationCdeCli(string No_Ligne)
        {
            _No_Ligne = No_Ligne;
            // The parameterless constructor sets neither the table nor the key field.
            this._Table = "si_entcdecli";
            this._Fields.Add(new Field("no_si_entcdecli", No_Ligne));
        }


        #region Surcharges
        protected internal override string _SqlQuery()
        {
            // Not supported: this instruction runs its own statements in _WriteSql.
            throw new Exception("The method or operation is not implemented.");
        }

        protected internal override void _WriteSql(Operation Operation,  double Version, NoReturns NoReturns)
        {
            string Sql = "";
            try 
            { 
                _InitEnvironement( Operation);
                NoReturn Logs = new NoReturn(this, Table);

                // Runs unconditionally, before the key is read for the select parameter.
                _ChangeNumeroKey();

                System.Data.IDbCommand command = _Operation._SqlConnection.CreateCommand();

                bool bCloture = false;
                List<string> ls = new List<string>();

                // Remaining quantity is qte_cde - qte_exp - qte_annul, and only positive rows are
                // kept. Example: ordered 5, shipped 2, cancelled 1 leaves 2. The UPDATE then adds
                // 2 to qte_annul, so nothing stays open.
                Sql = string.Format("SELECT d.qte_cde-d.qte_exp-d.qte_annul, d.no_si_detcdecli, d.qte_exp FROM si_detcdecli AS d LEFT JOIN si_ligcdecli AS l ON(d.no_si_ligcdecli = l.no_si_ligcdecli) "+
                                             "LEFT JOIN article AS a ON(d.no_article = a.no_article) LEFT JOIN si_entcdecli AS e ON(l.no_si_entcdecli = e.no_si_entcdecli) WHERE l.no_si_entcdecli = @no_si_entcdecli AND d.qte_cde-d.qte_exp-d.qte_annul > 0 ");
                command.CommandText = Sql;
                AjouteParametre(command, "@no_si_entcdecli", this.Fields.ValeurChamp("no_si_entcdecli"));
                System.Data.IDataReader reader = new DataZalvaren(command.ExecuteReader());
                try
                {
                    while (reader.Read())
                    {
                        ls.Add(string.Format("UPDATE si_detcdecli SET qte_annul = qte_annul + {0} WHERE no_si_detcdecli = {1}", reader.GetInt32(0), reader.GetString(1)));
                        // A nonzero qte_exp on an open line means part of the order was already
                        // shipped.
                        if (reader.GetInt32(2) != 0)
                            bCloture = true;
                    }
                }
                finally { reader.Close(); reader = null; }

                // Any shipped open line gives ReservationCompletAnnule, otherwise
                // ReservationAllAnnule. With no open line the header still gets
                // ReservationAllAnnule.
                if (ls.Count > 0)
                {
                    CdeClientState State = CdeClientState.ReservationAllAnnule;
                    if (bCloture)// on edite que la reservation a été Clôturé
                        State = CdeClientState.ReservationCompletAnnule;
                    ls.Add(string.Format("UPDATE si_entcdecli SET etat = {0} WHERE no_si_entcdecli = @no_si_entcdecli",(int)State));
                }
                else
                {
                    ls.Add(string.Format("UPDATE si_entcdecli SET etat = {0} WHERE no_si_entcdecli = @no_si_entcdecli", (int)CdeClientState.ReservationAllAnnule));
                }


                // The same command runs every statement in order, detail lines before the header.
                // The @no_si_entcdecli parameter bound for the select is still on the command for
                // the header UPDATE.
                foreach (string s in ls)
                {
                    command.CommandText = s;
                    if (command.ExecuteNonQuery() < 1)
                        throw new UEG_Exception(16777285 , new object[]{ s });
                }
            
                // The copy is queued only when this run was already in Replicateur mode, the
                // daemon is TLR and MAJUpdate is true. It is rebuilt from _No_Ligne with a new
                // replicator id.
                if (TypeInstruction == TypeInstruction.Replicateur && _Operation._Environment.Daemon.IsTLR && MAJUpdate)
                {
                    InstAnnulationCdeCli Instruction = new InstAnnulationCdeCli(_No_Ligne);
                    Instruction.NewIdReplicateur();
                    AddUpdate(Instruction);
                }

                TypeInstruction = TypeInstruction.Replicateur;
                NoReturns.Add(Logs);
            }
            catch (Exception err)
            {
                // Any failure, including a zero-row UPDATE, is rewrapped with the text of the
                // select.
                throw new UEG_Exception(err, 16777296, new object[] { Sql });
            }
        }

        private static void AjouteParametre(System.Data.IDbCommand command, string nom, object valeur)
        {
            System.Data.IDbDataParameter p = command.CreateParameter();
            p.ParameterName = nom;
            p.Value = valeur ?? DBNull.Value;
            command.Parameters.Add(p);
        }

        #endregion


        #region IInstructionCascade Membres

        public void StopCascade()
        {
            // Clears the flag that lets _WriteSql queue the copy, so DoCascade then returns false.
            MAJUpdate = false;
        }

        public bool DoCascade()
        {
            return MAJUpdate;
        }

        /// <summary>
        /// Force l'éxécution en tant que Réplicateur.
        /// La pluspart du temps cassé a la mise à jour serveur et envoyé en client/serveur.
        /// </summary>
        public void SetReplicateurInstruction()
        {
            TypeInstruction = TypeInstruction.Replicateur;
        }

        public Instruction GetInstruction()
        {
            // The cascade interface hands back this same object, not a copy.
            return this;
        }

        #endregion
    }
    /// <summary>
    /// Permet la mise a jours d'une commande client.
    /// </summary>
    [ Obsolete ]
    public class InstMajCdeCli : InstInsLien
    {
        public InstMajCdeCli() { }
        /// <summary>
        /// The link row in ligvtecdecli ties the order key no_si_entcdecli to the sale line
        /// no_ligvte.
        /// </summary>
        public InstMajCdeCli(string No_Interne , string No_LigVte) : base( "ligvtecdecli", new Field[] { new Field("no_si_entcdecli", No_Interne),
                                                                                                         new Field("no_ligvte", No_LigVte)})
        { }


        #region Surcharges
        protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
        {
            // The base class writes the link row first. Quantity allocation below follows only if
            // that succeeded.
            base._WriteSql(Operation, Version, NoReturns);
            ContexteMetier Context = GetContexteMetier(Operation);

            // Runs after the base write and before the two key fields are read.
            _ChangeNumeroKey();

            //Besoin de récupéré:
            //  La qte datagrid
            //  No_Articles dans detvte
            string sNoLigVte = this.Fields.ValeurChamp("no_ligvte");
            string sNoEntCde = this.Fields.ValeurChamp("no_si_entcdecli");
            List<_detvte> _Detvtes = new List<_detvte>();



            // Lists sale details with a quantity still unreserved (qt_vte - qteres), with their
            // model and size. The @no_si_entcdecli parameter bound here is unused by this query
            // but stays on the command for Sql2, sql3 and the header UPDATE.
            string Sql = "SELECT d.qt_vte - d.qteres, d.no_detvte, d.no_critmod, a.no_libtaille FROM detvte AS d LEFT JOIN article AS a ON(d.no_article = a.no_article) WHERE d.no_article IS NOT null AND d.no_ligvte = @no_ligvte AND qt_vte > 0 AND d.qteres < d.qt_vte";
            System.Data.IDbCommand command = _Operation._SqlConnection.CreateCommand();
            command.CommandText = Sql;
            AjouteParametre(command, "@no_ligvte", sNoLigVte);
            AjouteParametre(command, "@no_si_entcdecli", sNoEntCde);
            System.Data.IDataReader reader = new DataZalvaren(command.ExecuteReader());
            try
            {
                while (reader.Read())
                {
                    _detvte det = new _detvte();
                    det.Qte = reader.GetInt32(0);
                    det.No_Detvte = reader.GetString(1);
                    det.No_CritMod = reader.GetString(2);
                    det.No_LibTaille = reader.GetString(3);
                    _Detvtes.Add(det);
                }
            }
            catch (Exception err)
            {
                throw new UEG_Exception(err, 16777284, new object[] { Sql });
            }
            finally
            {
                reader.Close();
            }

            if (_Detvtes.Count > 0)
            {

                // Lists open lines of this order, skipping orders in quarantine.
                string Sql2 = string.Format("SELECT d.qte_cde-d.qte_exp-d.qte_annul, d.no_si_detcdecli, l.no_critmod, a.no_libtaille FROM si_detcdecli AS d LEFT JOIN si_ligcdecli AS l ON(d.no_si_ligcdecli = l.no_si_ligcdecli) "+
                                            "LEFT JOIN article AS a ON(d.no_article = a.no_article) LEFT JOIN si_entcdecli AS e ON(l.no_si_entcdecli = e.no_si_entcdecli) WHERE l.no_si_entcdecli = @no_si_entcdecli AND d.qte_cde-d.qte_exp-d.qte_annul > 0 AND e.quarantaine = 0");
                List<string> ls = new List<string>();

                command.CommandText = Sql2;
                reader = new DataZalvaren(command.ExecuteReader());

                try
                {
                    while (reader.Read())
                    {
                        int QteCdeCli = reader.GetInt32(0);
                        string NoTransfert = reader.GetString(2);
                        string NoLibTaille = reader.GetString(3);

                        // Greedy matching on model (no_critmod) and size: each order line takes
                        // min(open order quantity, open sale quantity) from sale details in list
                        // order. Example: an order line needing 3 against sale details of 2 and 4
                        // takes 2 then 1, leaving 0 and 3. Decreasing D.Qte keeps a sale detail
                        // from being reserved twice across order lines.
                        foreach (_detvte D in _Detvtes)
                        {
                            if (D.Qte > 0 && QteCdeCli > 0)
                                if (D.No_CritMod == NoTransfert && D.No_LibTaille == NoLibTaille)
                                {
                                    int Qte = QteCdeCli;
                                    if (Qte > D.Qte)
                                        Qte = D.Qte;
                                    // Each allocation makes a pair of updates: qteres on the sale
                                    // detail and qte_exp on the order detail.
                                    ls.Add(string.Format("UPDATE detvte SET qteres = qteres + {0} WHERE no_detvte = '{1}'", Qte, D.No_Detvte));
                                    ls.Add(string.Format("UPDATE si_detcdecli SET qte_exp = qte_exp + {0} WHERE no_si_detcdecli = '{1}'", Qte, reader.GetString(1)));
                                    D.Qte -= Qte;
                                    QteCdeCli -= Qte;
                                }
                        }
                    }
                }
                catch (Exception err)
                {
                    throw new UEG_Exception(err, 16777284, new object[] { Sql2 });
                }
                finally
                {
                    reader.Close();
                }

                // Statements run and the state changes only when something was allocated.
                if (ls.Count > 0)
                {
                    foreach (string s in ls)
                    {
                        command.CommandText = s;
                        if (command.ExecuteNonQuery() < 1)
                            throw new UEG_Exception(16777285, new object[] { s });
                    }
                    // COALESCE turns an order with no open line into 0. That gives
                    // ReservationOkPrepa, while any remaining quantity gives
                    // ReservationPartielPrepa.
                    string sql3 = "SELECT COALESCE(SUM(d.qte_cde-d.qte_exp-d.qte_annul), 0) FROM si_detcdecli AS d LEFT JOIN si_ligcdecli AS l ON(d.no_si_ligcdecli = l.no_si_ligcdecli) WHERE l.no_si_entcdecli = @no_si_entcdecli AND d.qte_cde-d.qte_exp-d.qte_annul > 0 ";
                    command.CommandText = sql3;
                    try
                    {
                        string sLog = ""; string sSql = "UPDATE si_entcdecli SET etat = {0} WHERE no_si_entcdecli = @no_si_entcdecli";
                        if (Convert.ToInt64(command.ExecuteScalar()) <= 0)
                        {
                            sSql = string.Format(sSql, (int)CdeClientState.ReservationOkPrepa);
                            sLog = string.Format( "Validation complète de la réservation {0}", ProcedureFormatage.PCode(_Operation._Environment.UserParams , null, sNoEntCde ));
                        }
                        else
                        {
                            sSql = string.Format(sSql, (int)CdeClientState.ReservationPartielPrepa);
                            sLog = string.Format( "Validation partiel de la réservation {0}", ProcedureFormatage.PCode(_Operation._Environment.UserParams, null, sNoEntCde ));
                        }
                        command.CommandText = sSql;
                        if (command.ExecuteNonQuery() < 1)
                            throw new UEG_Exception(16777285, new object[] { sSql });
                        // The message goes to the business context log, not to NoReturns.
                        Context.Logs.Info(sLog);
                    }
                    catch (Exception err)
                    {
                        throw new UEG_Exception(err, 16777284, new object[] { sql3 });
                    }

                }
            }

            // No NoReturn is added here beyond what the base call added.
            TypeInstruction = TypeInstruction.Replicateur;
        }

        class _detvte
        {
            public int Qte = 0;
            public string No_Detvte = "";
            public string No_CritMod = "";
            public string No_LibTaille = "";
        }

        private static void AjouteParametre(System.Data.IDbCommand command, string nom, object valeur)
        {
            System.Data.IDbDataParameter p = command.CreateParameter();
            p.ParameterName = nom;
            p.Value = valeur ?? DBNull.Value;
            command.Parameters.Add(p);
        }

        #endregion



    }


    public class InstArticleSansPrix : InstArticle
    {
        public InstArticleSansPrix() { }
        public InstArticleSansPrix(Field[] fields) : base(fields) { }

        public InstArticleSansPrix(Fields fields) : base(fields) { }
        public InstArticleSansPrix(string[] Keys, Field[] fields) : base( Keys,fields) { }
        public InstArticleSansPrix(string[] Keys, Fields fields) : base( Keys,fields) { }

        /// <summary>
        /// Builds the three fields no_critmod, no_magasin and no_libtaille in that order for
        /// InstArticle.
        /// </summary>
        public InstArticleSansPrix(string No_CritMod , string No_Magasin , string No_LibTaille) : base(new Field[] {new Field("no_critmod", No_CritMod) ,
                                                                                                                     new Field("no_magasin", No_Magasin),
                                                                                                                    new Field("no_libtaille", No_LibTaille)})
        {}
    }



    /// <summary>
    /// Class qui permet des mettres à jours en fonction du RepGestion. 
    /// </summary>
    [ Obsolete ]
    public class InstMaj : InstructionIU
    {
        /// <summary>
        /// True writes field values as given. False adds them to the current column value.
        /// </summary>
        private bool _Fixe = false;
        [System.ComponentModel.DefaultValue(false)]
        [System.Xml.Serialization.XmlAttribute("Fixe")]
        public bool Fixe
        {
            get { return _Fixe; }
            set { _Fixe = value; }
        }

        public InstMaj() { }
        public InstMaj(string table, string No_Interne,bool Fixe, Field[] Field) : base(table , Field) 
        {
            // The key field, named "no_" plus the table, is appended after the given fields.
            _Fields.Add(new Field("no_" + table, No_Interne));
            _Fixe = Fixe;
        }


        #region Surcharges
        protected internal override string _SqlQuery()
        {
            //Resultat "UPDATE {_Table} SET {Field.a =... } WHERE no_{_Table} = '{Valeur du NoInterne}'"
            string sql = string.Format("UPDATE {0} SET {1} WHERE no_{0} = '{2}'", _Table , "{0}" , "{1}" );
            string Set = ""; //listing des champs a mettre a jours et leur valeurs.
            foreach (Field f in this.Fields)
            {
                // Any field whose name contains "no_" anywhere is left out of SET, the key
                // included.
                if (!(f.Champ.IndexOf("no_") >= 0))
                {
                    if (_Fixe)
                        Set += string.Format(" , {0} = '{1}'", f.Champ , Echappe(f.Value));
                    else
                        Set += string.Format(" , {0} = {0} + '{1}'", f.Champ, Echappe(f.Value));
                }
            }

            // Substring(2) drops the leading space and comma of the first entry. Having no
            // updatable field raises an error.
            if (Set.Length > 0)
                Set = Set.Substring(2);
            else
                throw new UEG_Exception(16777305 , new object[] {});

            return string.Format(sql, Set, this.Fields.ValeurChamp(ChampInterne()));
        }

        private static string Echappe(object valeur)
        {
            // Single quotes are doubled and null becomes an empty string before the value is
            // placed in quotes.
            return (valeur == null ? "" : valeur.ToString()).Replace("'", "''");
        }

        protected internal override void _WriteSql(Operation Operation , double Version , NoReturns NoReturns)
        {
            _InitEnvironement( Operation);
            NoReturn Logs = new NoReturn(this, Table);

            // The key is remapped before _SqlQuery reads its value.
            _ChangeNumeroKey();

            string _Sql = _SqlQuery();

            System.Data.IDbCommand command = _Operation._SqlConnection.CreateCommand();

            if (_Sql.Length > 0)
            {
                command.CommandText = _Sql;
                try
                {
                    // At least one row must be updated. Both this check and SQL errors end in a
                    // UEG_Exception carrying the query text.
                    if (command.ExecuteNonQuery() < 1)
                        throw new UEG_Exception(16777285 , new object[]{ "" });
                }
                catch (Exception err)
                {
                    throw new UEG_Exception(err , 16777267, new object[]{_Sql});
                }
            }

            TypeInstruction = TypeInstruction.Replicateur;

            NoReturns.Add(Logs);
        }

        #endregion

    }
}
