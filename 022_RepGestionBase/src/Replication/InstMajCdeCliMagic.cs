/*
 * Links a customer order (si_entcdecli) to a sale line through ligvtecdecli, then allocates the
 * sale line's remaining quantities to the order's details. After the base insert, it reads sale
 * details not yet fully reserved and matches them to order details with the same criterion and
 * size. The paired UPDATEs it collects move quantity into detvte.qteres and si_detcdecli.qte_exp.
 * They run after both readers are closed, each required to touch a row. The order's state is then
 * set to fully or partially validated from what remains to ship.
 */
using logger;
using RepCommon;
using RepGestionBase.BaseObjet;
using RepSGBD;
using System;
using System.Collections.Generic;

namespace RepGestionBase.Replication {
    public class InstMajCdeCliMagic : InstInsertLienMagic {
        public InstMajCdeCliMagic() { }
        /// <summary>
        /// The second constructor takes the sale line number as a magic field rather than a literal
        /// value; both build the same two-field link.
        /// </summary>
        public InstMajCdeCliMagic(string No_Interne, string No_LigVte)
            : base("ligvtecdecli", new Field[] { new Field("no_si_entcdecli", No_Interne), new Field("no_ligvte", No_LigVte) }, false) { }
        public InstMajCdeCliMagic(string No_Interne, MagicField NumeroLigVte)
            : base("ligvtecdecli", new Field[] { new Field("no_si_entcdecli", No_Interne), NumeroLigVte }, false) { }

        protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns) {
            // The base insert of the link runs before any quantity is moved.
            base._WriteSql(Operation, Version, NoReturns);

            _ChangeNumeroKey();
            ContexteMetier cm = GetContexteMetier(Operation);
            string no_ligvte = this.Fields.ValeurChamp("no_ligvte");
            string no_si_entcdecli = this.Fields.ValeurChamp("no_si_entcdecli");
            // Each _detvte holds what is left to reserve on a sale detail (qt_vte - qteres),
            // negative for returns; the query drops rows without an article or with nothing left.
            List<_detvte> listeDetvte = new List<_detvte>();
            // On renseigne notre liste de vente avec les détails des lignes de ventes
            string sql =
                string.Format(
                    "SELECT d.qt_vte - d.qteres, d.no_detvte, d.no_critmod, a.no_libtaille "
                    + "FROM detvte AS d LEFT JOIN article AS a ON(d.no_article = a.no_article) "
                    + "WHERE d.no_article IS NOT null AND d.no_ligvte = '{0}' AND ABS(d.qt_vte - d.qteres) > 0", _Litteral(no_ligvte));
            System.Data.IDbCommand c = _Operation._SqlConnection.CreateCommand();
            c.CommandText = sql;
            System.Data.IDataReader query = new DataVega(c.ExecuteReader());
            try {
                while (query.Read()) {
                    _detvte detailVente = new _detvte();
                    detailVente.Qte = query.GetInt32(0);
                    detailVente.No_Detvte = query.GetString(1);
                    detailVente.No_CritMod = query.GetString(2);
                    detailVente.No_LibTaille = query.GetString(3);
                    listeDetvte.Add(detailVente);
                }
            } catch (Exception e) {
                // Any read or conversion error is wrapped with the SQL text, and the reader is
                // closed in every case.
                throw new UEG_Exception(e, (uint)UEG_MSG.MSG_REQUETE_SUPP, sql);
            }finally{
                query.Close();
            }
            // With no open sale detail there is nothing to allocate and the order state is left
            // unchanged.
            if (listeDetvte.Count > 0) {
                bool mod = false;
                sql =
                    string.Format(
                        "SELECT d.qte_cde-d.qte_exp-d.qte_annul, d.no_si_detcdecli, l.no_critmod, "
                            + "a.no_libtaille, qte_exp "
                    + " FROM si_detcdecli AS d LEFT JOIN si_ligcdecli AS l ON(d.no_si_ligcdecli = l.no_si_ligcdecli) "
                    + "LEFT JOIN article AS a ON(d.no_article = a.no_article) "
                    + "LEFT JOIN si_entcdecli AS e ON(l.no_si_entcdecli = e.no_si_entcdecli) "
                    + "WHERE l.no_si_entcdecli = '{0}'", _Litteral(no_si_entcdecli));
                List<string> listeDetCde = new List<string>();
                c.CommandText = sql;
                query = new DataVega(c.ExecuteReader());
                try {
                    while (query.Read()) {
                        // qte is what remains to ship on this order detail (ordered minus shipped
                        // minus cancelled); column 4 is what was already shipped.
                        int qte = query.GetInt32(0);
                        string no_critmodCde = query.GetString(2);
                        string no_libtailleCde = query.GetString(3);

                        foreach (_detvte detVte in listeDetvte) {
                            // Matching uses only criterion and size, so one order detail can feed
                            // several sale details and the reverse, both running totals shrinking
                            // as they go.
                            if (detVte.No_CritMod == no_critmodCde && detVte.No_LibTaille == no_libtailleCde) {
                                int qteTest = 0;
                                // Si le total de la ligne de ventes est positif
                                if (detVte.Qte > 0) {
                                    qteTest = qte;
                                    if (qteTest > detVte.Qte) {
                                        qteTest = detVte.Qte;
                                    }
                                } else {
                                    // Or on passe au total négatif car la qté n'est pas correct
                                    if (detVte.Qte >= 0 || query.GetInt32(4) < -detVte.Qte)
                                        continue;
                                    qteTest = detVte.Qte;
                                }

                                // The pair of updates is only queued, because the reader on the
                                // same command is still open.
                                listeDetCde.Add(
                                            string.Format("UPDATE detvte SET qteres = qteres + ({0}) WHERE no_detvte = '{1}'",
                                            qteTest, _Litteral(detVte.No_Detvte)));
                                listeDetCde.Add(
                                            string.Format("UPDATE si_detcdecli SET qte_exp = qte_exp + ({0}) WHERE no_si_detcdecli = '{1}'",
                                            qteTest, _Litteral(query.GetString(1))));
                                detVte.Qte -= qteTest;
                                qte -= qteTest;
                            }
                        }
                    }
                } catch (Exception e) {
                    throw new UEG_Exception(e, (uint)UEG_MSG.MSG_REQUETE_SUPP, sql);
                } finally {
                    query.Close();
                }
                if (listeDetCde.Count > 0) {
                    foreach (string Sql in listeDetCde) {
                        c.CommandText = Sql;
                        // A queued update that touches no row aborts with a no-record error naming
                        // the statement.
                        if (c.ExecuteNonQuery() < 1) {
                            throw new UEG_Exception((uint)UEG_MSG.MDG_AUCUN_ENREGISTREMENT, Sql);
                        }
                    }
                    // Màj du restant de la commande..
                    sql = string.Format(
                            "SELECT COALESCE(SUM(d.qte_cde-d.qte_exp-d.qte_annul), 0) " +
                                    "FROM si_detcdecli AS d LEFT JOIN si_ligcdecli AS l ON(d.no_si_ligcdecli = l.no_si_ligcdecli) " +
                                    "WHERE l.no_si_entcdecli = '{0}' AND d.qte_cde-d.qte_exp-d.qte_annul > 0 ", _Litteral(no_si_entcdecli));
                    c.CommandText = sql;
                    try {
                        string messageLog = "";
                        string sqlFinal = "UPDATE si_entcdecli SET etat = {1} WHERE no_si_entcdecli = '{0}'";
                        // Nothing left marks the reservation fully validated, anything else
                        // partially, and the change is logged with the formatted order code.
                        if (Convert.ToInt64(c.ExecuteScalar()) <= 0) {
                            sqlFinal = string.Format(sqlFinal, _Litteral(no_si_entcdecli), (int)EnumEtatReservation.EtatValideComplet);
                            messageLog = string.Format("Validation complète de la réservation {0}", ProcedureFormatage.PCode(_Operation._Environment.UserParams, null, no_si_entcdecli));
                        } else {
                            sqlFinal = string.Format(sqlFinal, _Litteral(no_si_entcdecli), (int)EnumEtatReservation.EtatValidePartiel);
                            messageLog = string.Format("Validation partiel de la réservation {0}", ProcedureFormatage.PCode(_Operation._Environment.UserParams, null, no_si_entcdecli));
                        }
                        c.CommandText = sqlFinal;
                        if (c.ExecuteNonQuery() < 1) {
                            throw new UEG_Exception((uint)UEG_MSG.MDG_AUCUN_ENREGISTREMENT, sqlFinal);
                        }
                        cm.Logs.Info(messageLog);
                    } catch (Exception e) {
                        throw new UEG_Exception(e, (uint)UEG_MSG.MSG_REQUETE_SUPP, sql);
                    }
                }
            }
            // Ends as an Update so the instance is not handled as an insert again.
            this.TypeInstruction = TypeInstruction.Update;
        }

        /// <summary>
        /// Doubles single quotes for '...' SQL literals; null stays null.
        /// </summary>
        private static string _Litteral(string valeur) {
            return valeur == null ? null : valeur.Replace("'", "''");
        }

        /// <summary>
        /// Working copy of one sale detail, whose Qte drops as it is allocated.
        /// </summary>
        class _detvte {
            public int Qte = 0;
            public string No_Detvte = "";
            public string No_CritMod = "";
            public string No_LibTaille = "";
        }
    }
}
