/*
 * Builds, without running it, a list of replication instructions that merge one customer (membre)
 * into another: rows pointing at the absorbed customer are repointed, rows that would become
 * duplicates are deleted first, counters are added onto the kept rows, and the absorbed rows are
 * deleted or quarantined, with an old-to-new mapping recorded. FusionUnClient drives the whole
 * sequence, and the private helpers read current values through SQL readers and turn them into
 * update, delete or mapping instructions. All SELECTs run while the list is being built, so they
 * see the database as it was before any merge instruction executes. The readers hand results back
 * through ContextReturnData, which their event handlers set.
 */
using System;
using System.Collections.Generic;
using System.Text;

using RepGestionBase;
using Npgsql;
using RepGestionBase.Replication;

namespace norteRo.Metier
{
    public class FusionClient3
    {
        /// <summary>
        /// Returns the instructions in execution order; the caller runs them. ContexteMetier
        /// supplies the connection pool and the progress object used by every read.
        /// </summary>
        public Instructions FusionUnClient(ContexteMetier ContexteMetier, long no_membreConserver, long no_membreAFusionner)
        {
            Instructions WorkRepInstructions = new Instructions();
            // Merging a customer into itself would end with the final delete or quarantine of the
            // kept customer, so equal numbers give an empty list.
            if (no_membreConserver == no_membreAFusionner) { return WorkRepInstructions; }

            // Each _Update repoints every row whose no_membre equals the absorbed number to the
            // kept number, e.g. bon rows with no_membre 9 become 5 when 5 is kept.
            WorkRepInstructions.Add(_Update("bon", "no_membre", no_membreConserver, no_membreAFusionner));
            WorkRepInstructions.Add(_Update("facture", "no_membre", no_membreConserver, no_membreAFusionner));
            WorkRepInstructions.Add(_Update("si_entcdecli", "no_membre", no_membreConserver, no_membreAFusionner));
            WorkRepInstructions.Add(_Update("ts_suivis", "no_membre", no_membreConserver, no_membreAFusionner));
            WorkRepInstructions.Add(_Update("si_userrating", "no_membre", no_membreConserver, no_membreAFusionner));
            WorkRepInstructions.Add(_Update("mvtent", "no_membre", no_membreConserver, no_membreAFusionner));
            WorkRepInstructions.Add(_Update("adresses", "no_membre", no_membreConserver, no_membreAFusionner));
            WorkRepInstructions.Add(_Update("cp_carte", "no_membre", no_membreConserver, no_membreAFusionner));
            WorkRepInstructions.Add(_Update("cachemembre", "no_membre", no_membreConserver, no_membreAFusionner));

            // Mailing links are deduplicated per no_mailing: if both customers are on the same
            // mailing, the absorbed customer's row is dropped before the rest are repointed.
            WorkRepInstructions.Add(UpdateDouble(ContexteMetier, "mailingmembre", "no_mailing", "membre", no_membreConserver, no_membreAFusionner));

            // The absorbed customer is removed from membrenotdouble on both sides of each pair,
            // not repointed.
            WorkRepInstructions.Add(_Delete("membrenotdouble", "no_membre", no_membreAFusionner));
            WorkRepInstructions.Add(_Delete("membrenotdouble", "no_membredouble", no_membreAFusionner));

            // Same deduplication for accounts, keyed on the compte column.
            WorkRepInstructions.Add(UpdateDouble(ContexteMetier, "cpt_compte", "compte", "membre", no_membreConserver, no_membreAFusionner));
            // Cards are merged per card type before being repointed; see UpdateCarte.
            WorkRepInstructions.Add(UpdateCarte(ContexteMetier, no_membreConserver, no_membreAFusionner));
            // re_client rows of the absorbed customer are deleted rather than moved to the kept
            // customer.
            WorkRepInstructions.Add(_Delete("re_client", "no_membre", no_membreAFusionner));

            // ips is set by ReadSQLMembre to true when the absorbed customer's own motdepasse is
            // non-empty; it then decides between quarantine and deletion below.
            bool ips = false;
            WorkRepInstructions.Add(ReadSQLMembre(ContexteMetier, no_membreConserver, no_membreAFusionner, ref ips));

            // Counts the customers sharing the absorbed customer's family, itself included; 1
            // means it is alone, so its whole family can be folded into the kept customer's
            // family. With 3 members the family stays and only the customer moves.
            long nbfamillemembre = ReadSQL(ContexteMetier, string.Format("SELECT Count(*) FROM membre WHERE no_familleclient IN(SELECT no_familleclient FROM membre WHERE no_membre = {0})", no_membreAFusionner));
            // Both family numbers are read now, before the membre row is deleted or quarantined by
            // the instructions built below.
            long no_familleclientConserver = ReadSQL(ContexteMetier, string.Format("SELECT no_familleclient FROM membre WHERE no_membre = {0}", no_membreConserver));
            long no_familleclientAFusionner = ReadSQL(ContexteMetier, string.Format("SELECT no_familleclient FROM membre WHERE no_membre = {0}", no_membreAFusionner));

            if (nbfamillemembre == 1)
            {
                // The family totals are added onto the kept customer's family only when the
                // absorbed family is merged into it.
                WorkRepInstructions.Add(ReadSQLFamille(ContexteMetier, no_familleclientConserver, no_familleclientAFusionner));
                // Each family points to one address row; these two numbers drive the address merge
                // below.
                long no_AdressesConserver = ReadSQL(ContexteMetier, string.Format("SELECT no_adresses FROM familleclient WHERE no_familleclient = {0}", no_familleclientConserver));
                long no_AdressestAFusionner = ReadSQL(ContexteMetier, string.Format("SELECT no_adresses FROM familleclient WHERE no_familleclient = {0}", no_familleclientAFusionner));

                // Invoices also carry the family number, so they follow the family as well as the
                // customer.
                WorkRepInstructions.Add(_Update("facture", "no_familleclient", no_familleclientConserver, no_familleclientAFusionner));
                WorkRepInstructions.Add(UpdateDouble(ContexteMetier, "cpt_compte", "compte", "familleclient", no_familleclientConserver, no_familleclientAFusionner));

                // Parcels and order addresses are repointed before the absorbed address is deleted
                // or quarantined.
                WorkRepInstructions.Add(_Update("si_colis", "no_adresses", no_AdressesConserver, no_AdressestAFusionner));
                WorkRepInstructions.Add(_Update("si_entcde_adr_liv", "no_adresses", no_AdressesConserver, no_AdressestAFusionner));
                WorkRepInstructions.Add(_Update("si_entcdecli", "no_adresses", no_AdressesConserver, no_AdressestAFusionner));

                // Merges field values into the kept address; the rule per field is given on
                // ReadSQLAdresses.
                WorkRepInstructions.Add(ReadSQLAdresses(ContexteMetier, no_AdressesConserver, no_AdressestAFusionner));

                // With ips the absorbed address is only flagged quarantaine = 1 and kept in the
                // table; otherwise it is deleted.
                if (ips) { WorkRepInstructions.Add(new InstructionUpdate("adresses", new Field[] { new Field("quarantaine", 1) }, no_AdressestAFusionner.ToString())); }
                else { WorkRepInstructions.Add(_Delete("adresses", no_AdressestAFusionner)); }

                // The mapping records that the absorbed address number now stands for the kept
                // one.
                WorkRepInstructions.Add(_InsertMappage("adresses", no_AdressesConserver, no_AdressestAFusionner));

            }

            if (ips) { WorkRepInstructions.Add(new InstructionUpdate("membre", new Field[] { new Field("quarantaine", 1), new Field("mail", string.Format("{0}@xxx.x", no_membreAFusionner)) }, no_membreAFusionner.ToString())); }
            else { WorkRepInstructions.Add(_Delete("membre", no_membreAFusionner)); }

            // The customer mapping is recorded in both the quarantine and the delete case.
            WorkRepInstructions.Add(_InsertMappage("membre", no_membreConserver, no_membreAFusionner));

            // The absorbed family is deleted only when it was merged as a whole and the customer
            // was not quarantined, since a quarantined customer still refers to it.
            if (nbfamillemembre == 1 && !ips)
            {
                WorkRepInstructions.Add(_Delete("familleclient", no_familleclientAFusionner));
                WorkRepInstructions.Add(_InsertMappage("familleclient", no_familleclientConserver, no_familleclientAFusionner));
            }

            return WorkRepInstructions;
        }
        /// <summary>
        /// Merges link rows of tableDouble owned through no_&lt;tableFusion&gt;: for each RefKey
        /// value held by both owners, the absorbed owner's row is deleted, then all remaining rows
        /// are repointed to the kept owner.
        /// </summary>
        private Instructions UpdateDouble(ContexteMetier ContexteMetier, string tableDouble, string RefKey, string tableFusion, long no_Conserver, long no_AFusionner)
        {
            Instructions workInstructions = new Instructions();
            // The placeholders are filled by Replace before string.Format, e.g. ("cpt_compte",
            // "compte", "membre", 5, 9) gives "SELECT compte, Count(*) FROM cpt_compte WHERE
            // no_membre = 5 or no_membre = 9 GROUP BY compte HAVING Count(*) > 1". "tableFusion"
            // is replaced before "tableDouble" and "RefKey", so each placeholder is matched whole.
            List<long> ListeDoublon = ReadSQLliste(ContexteMetier, string.Format("SELECT RefKey, Count(*) FROM tableDouble WHERE no_tableFusion = {0} or  no_tableFusion = {1} GROUP BY RefKey HAVING Count(*) > 1".Replace("tableFusion", tableFusion).Replace("tableDouble", tableDouble).Replace("RefKey", RefKey), no_Conserver, no_AFusionner));
            foreach (long ndoublon in ListeDoublon)
            {
                    workInstructions.Add(_Delete(tableDouble, "no_" + tableFusion, RefKey, no_AFusionner, ndoublon));
            }

            // The delete instructions come before this repoint, so the kept owner does not end up
            // with two rows for the same key.
            workInstructions.Add(_Update(tableDouble, "no_" + tableFusion, no_Conserver, no_AFusionner));
            return workInstructions;
        }
        /// <summary>
        /// For each card type both customers hold, the absorbed card is folded into the kept one:
        /// its dependent rows are repointed, its counters added, the card deleted and a mapping
        /// recorded. Any card of a type only the absorbed customer had is then moved as is.
        /// </summary>
        private Instructions UpdateCarte(ContexteMetier ContexteMetier, long no_membreConserver, long no_membreAFusionner)
        {
            Instructions workInstructions = new Instructions();
            //on récupère la liste des no_typecarte des doublons des cartes
            List<long> LCarte = ReadSQLliste(ContexteMetier, string.Format("SELECT no_typecarte, Count(*) FROM carte WHERE no_membre = {0} or  no_membre = {1} GROUP BY no_typecarte HAVING Count(*) > 1", no_membreConserver, no_membreAFusionner));

            foreach (long ncarte in LCarte)
            {
                //on récupère le no_carte du client conservé
                long no_carteConserver = ReadSQL(ContexteMetier, string.Format("SELECT no_carte FROM carte WHERE no_membre = {0} and no_typecarte = {1}", no_membreConserver, ncarte));
                long no_carteAFusionner = ReadSQL(ContexteMetier, string.Format("SELECT no_carte FROM carte WHERE no_membre = {0} and no_typecarte = {1}", no_membreAFusionner, ncarte));

                // Card-dependent rows are moved to the kept card before the absorbed card is
                // deleted.
                workInstructions.Add(_Update("codecarte", "no_carte", no_carteConserver, no_carteAFusionner));
                workInstructions.Add(_Update("ligvte", "no_carte", no_carteConserver, no_carteAFusionner));
                workInstructions.Add(_Update("cartepointflottant", "no_carte", no_carteConserver, no_carteAFusionner));

                workInstructions.Add(ReadSQLCarte(ContexteMetier, no_carteConserver, no_carteAFusionner));

                workInstructions.Add(_Delete("carte", "no_membre", "no_typecarte", no_membreAFusionner, ncarte)); // Suppression d'une carte du client à fusionner de cette typecarte

                workInstructions.Add(_InsertMappage("carte", no_carteConserver, no_carteAFusionner));

            }

            // Runs after the loop, so only cards that were not deleted as duplicates are moved to
            // the kept customer.
            workInstructions.Add(_Update("carte", "no_membre", no_membreConserver, no_membreAFusionner));
            return workInstructions;
        }
        /// <summary>
        /// Runs a query expected to yield one bigint in its first column and returns it; the
        /// handler below overwrites ContextReturnData on each row, so with several rows the last
        /// one wins.
        /// </summary>
        long ReadSQL(ContexteMetier ContexteMetier, string Query)
        {
            RepGestionSQL.SQLDirectReader SqlReader = new RepGestionSQL.SQLDirectReader(ContexteMetier.Pool, Query);
            SqlReader.DatasTraitment += new RepGestionSQL.SQLDirectReader.DataTraitmentEventHandler(read_DatasTraitment);
            SqlReader.Execute(ContexteMetier.ProgressTraitment );
            return (long)SqlReader.ContextReturnData;
        }
        /// <summary>
        /// Stores column 0 of each row as the return value and calls CancelCheck once per row.
        /// </summary>
        void read_DatasTraitment(RepGestionSQL.SQLDirectReader Reader, RepGestionSQL.SQLReaderResult SqlDataResult)
        {
            while (SqlDataResult.DataReader.Read())
            {
                Reader.CancelCheck();

                Reader.ContextReturnData = SqlDataResult.DataReader.GetInt64(0);
            }
        }
        /// <summary>
        /// Collects the first column of every row; the Count(*) column of the duplicate queries is
        /// ignored.
        /// </summary>
        List<long> ReadSQLliste(ContexteMetier ContexteMetier, string Query)
        {
            List<long> liste = new List<long>();
            ContexteMetier.SQLReader(Query, delegate(RepGestionSQL.SQLReaderResult SqlDataResult)
            {
                liste.Add(SqlDataResult.DataReader.GetInt64(0));
            }
            );
            return liste;
        }
        /// <summary>
        /// Selects the absorbed card's counters, plus the later date_passage, earlier date_emit and
        /// later date_validite of the two cards; PostgreSQL GREATEST and LEAST skip NULLs. The kept
        /// card number is passed as context data for the handler.
        /// </summary>
        Instruction ReadSQLCarte(ContexteMetier ContexteMetier, long no_carteConserver, long no_carteAFusionner)
        {
            RepGestionSQL.SQLDirectReader SqlReader = new RepGestionSQL.SQLDirectReader(ContexteMetier.Pool, string.Format("SELECT n_article, vente, n_passage, montant_cadeaux, total_vente, total_article, total_passage, n_point,  GREATEST (date_passage, (SELECT date_passage FROM carte WHERE no_carte = {1})), LEAST (date_emit, (SELECT date_emit FROM carte WHERE no_carte = {1})), GREATEST (date_validite, (SELECT date_validite FROM carte WHERE no_carte = {1})), '{2}' FROM carte WHERE no_carte = {0}", no_carteAFusionner, no_carteConserver, "%nil%"));
            SqlReader.DatasTraitment += new RepGestionSQL.SQLDirectReader.DataTraitmentEventHandler(readCarte_DatasTraitment);
            SqlReader.Execute(ContexteMetier.ProgressTraitment, no_carteConserver);
            return (Instruction)SqlReader.ContextReturnData;
        }
        /// <summary>
        /// Builds one update of the kept card: each UField with "+" adds the absorbed card's
        /// counter, e.g. n_point 120 kept and 30 absorbed gives 150, and the three dates are
        /// overwritten with the values chosen by the query.
        /// </summary>
        void readCarte_DatasTraitment(RepGestionSQL.SQLDirectReader Reader, RepGestionSQL.SQLReaderResult SqlDataResult)
        {
            long no_carteConserver = (long)((object[])Reader.ContextDatas)[0];
            Instruction WorkRepInstruction = null;

            while (SqlDataResult.DataReader.Read())
            {
                Reader.CancelCheck();
                // A NULL date_validite, possible only when both cards have none, is written as the
                // "%nil%" marker instead of a date.
                Field f = new Field("date_validite", "%nil%");
                if (!SqlDataResult.DataReader.IsDBNull(10))
                {
                    f = new Field("date_validite", SqlDataResult.DataReader.GetDateTime(10));
                }

                WorkRepInstruction = new InstructionUpdate("carte", new Field[] { new UField("n_article", SqlDataResult.DataReader.GetInt32(0), "+", ""),
                            new UField("vente", SqlDataResult.DataReader.GetDecimal(1), "+", ""),
                            new UField("n_passage", SqlDataResult.DataReader.GetInt32(2), "+", ""),
                            new UField("montant_cadeaux", SqlDataResult.DataReader.GetDecimal(3), "+", ""),
                            new UField("total_vente", SqlDataResult.DataReader.GetDecimal(4), "+", ""),
                            new UField("total_article", SqlDataResult.DataReader.GetInt32(5), "+", ""),
                            new UField("total_passage", SqlDataResult.DataReader.GetInt32(6), "+", ""),
                            new UField("n_point", SqlDataResult.DataReader.GetInt32(7), "+", ""),
                            new Field("date_passage", SqlDataResult.DataReader.GetDateTime(8)),
                            new Field("date_emit", SqlDataResult.DataReader.GetDateTime(9)),
                            f
                }, no_carteConserver.ToString());
            }
            Reader.ContextReturnData = WorkRepInstruction;
        }
        /// <summary>
        /// Returns the update for the kept customer, and sets ips through the ref parameter, from
        /// the pair the handler stores.
        /// </summary>
        Instruction ReadSQLMembre(ContexteMetier ContexteMetier, long no_membreConserver, long no_membreAFusionner, ref bool ips)
        {
            RepGestionSQL.SQLDirectReader SqlReader = new RepGestionSQL.SQLDirectReader(ContexteMetier.Pool,
                        string.Format("SELECT COALESCE (NULLIF((SELECT tel1 FROM membre WHERE no_membre = {1}), ''), tel1), t_totalavoir, t_totalcredit, t_totalarrhes, t_totalacompte, t_totalboncad, t_totalchcad, COALESCE (NULLIF((SELECT tel2 FROM membre WHERE no_membre = {1}), ''), tel2), COALESCE (NULLIF((SELECT mail FROM membre WHERE no_membre = {1}), ''), mail), COALESCE (NULLIF((SELECT memo FROM membre WHERE no_membre = {1}), ''), memo), COALESCE (NULLIF((SELECT motdepasse FROM membre WHERE no_membre = {1}), ''), motdepasse), '' , COALESCE (NULLIF((SELECT jj1 FROM membre WHERE no_membre = {1}), 0), jj1), COALESCE (NULLIF((SELECT jj2 FROM membre WHERE no_membre = {1}), 0), jj2), COALESCE (NULLIF((SELECT jj3 FROM membre WHERE no_membre = {1}), 0), jj3), COALESCE (NULLIF((SELECT mm1 FROM membre WHERE no_membre = {1}), 0), mm1), COALESCE (NULLIF((SELECT mm2 FROM membre WHERE no_membre = {1}), 0), mm2), COALESCE (NULLIF((SELECT mm3 FROM membre WHERE no_membre = {1}), 0), mm3), COALESCE (NULLIF((SELECT aa1 FROM membre WHERE no_membre = {1}), 0), aa1), COALESCE (NULLIF((SELECT aa2 FROM membre WHERE no_membre = {1}), 0), aa2), COALESCE (NULLIF((SELECT aa3 FROM membre WHERE no_membre = {1}), 0), aa3), COALESCE (NULLIF((SELECT crit1 FROM membre WHERE no_membre = {1}), 0), crit1), COALESCE (NULLIF((SELECT crit2 FROM membre WHERE no_membre = {1}), 0), crit2), COALESCE (NULLIF((SELECT crit3 FROM membre WHERE no_membre = {1}), 0), crit3), COALESCE (NULLIF((SELECT motdepasse FROM membre WHERE no_membre = {1}), ''), motdepasse), motdepasse, COALESCE (NULLIF((SELECT comptedepart FROM membre WHERE no_membre = {1}), 0),comptedepart), COALESCE (NULLIF((SELECT tva_intra FROM membre WHERE no_membre = {1}), ''),tva_intra), COALESCE (NULLIF((SELECT code_naf FROM membre WHERE no_membre = {1}), ''),code_naf), COALESCE (NULLIF((SELECT raisonsociale FROM membre WHERE no_membre = {1}), ''),raisonsociale), COALESCE (NULLIF((SELECT siret FROM membre WHERE no_membre = {1}), ''),siret) FROM membre WHERE no_membre = {0} ", no_membreAFusionner, no_membreConserver, "%nil%"));
            SqlReader.DatasTraitment += new RepGestionSQL.SQLDirectReader.DataTraitmentEventHandler(readMembre_DatasTraitment);
            SqlReader.Execute(ContexteMetier.ProgressTraitment, no_membreConserver);

            // The handler stores an object[] of {instruction, flag}.
            ips = (bool)((object[])SqlReader.ContextReturnData)[1];
            return (Instruction)((object[])SqlReader.ContextReturnData)[0];
        }
        /// <summary>
        /// Builds one update of the kept customer from the merged values; the t_total amounts are
        /// added with "+", all other fields are overwritten.
        /// </summary>
        void readMembre_DatasTraitment(RepGestionSQL.SQLDirectReader Reader, RepGestionSQL.SQLReaderResult SqlDataResult)
        {
            long no_membreConserver = (long)((object[])Reader.ContextDatas)[0];
            Instruction WorkRepInstruction = null;
            bool IPS = false;
            while (SqlDataResult.DataReader.Read())
            {
                Reader.CancelCheck();

                WorkRepInstruction = new InstructionUpdate("membre", new Field[] { new Field("tel1", SqlDataResult.DataReader.GetString(0)),
                            new UField("t_totalavoir", SqlDataResult.DataReader.GetDecimal(1), "+", ""),
                            new UField("t_totalcredit", SqlDataResult.DataReader.GetDecimal(2), "+", ""),
                            new UField("t_totalarrhes", SqlDataResult.DataReader.GetDecimal(3), "+", ""),
                            new UField("t_totalacompte", SqlDataResult.DataReader.GetDecimal(4), "+", ""),
                            new UField("t_totalboncad", SqlDataResult.DataReader.GetDecimal(5), "+", ""),
                            new UField("t_totalchcad", SqlDataResult.DataReader.GetDecimal(6), "+", ""),
                            new Field("tel2", SqlDataResult.DataReader.GetString(7)),
                            new Field("mail", SqlDataResult.DataReader.GetString(8)),
                            new Field("memo", SqlDataResult.DataReader.GetString(9)),
                            new Field("motdepasse", SqlDataResult.DataReader.GetString(10)),
                            new Field("jj1", SqlDataResult.DataReader.GetString(12)),
                            new Field("jj2", SqlDataResult.DataReader.GetString(13)),
                            new Field("jj3", SqlDataResult.DataReader.GetString(14)),
                            new Field("mm1", SqlDataResult.DataReader.GetString(15)),
                            new Field("mm2", SqlDataResult.DataReader.GetString(16)),
                            new Field("mm3", SqlDataResult.DataReader.GetString(17)),
                            new Field("aa1", SqlDataResult.DataReader.GetString(18)),
                            new Field("aa2", SqlDataResult.DataReader.GetString(19)),
                            new Field("aa3", SqlDataResult.DataReader.GetString(20)),
                            new Field("crit1", SqlDataResult.DataReader.GetString(21)),
                            new Field("crit2", SqlDataResult.DataReader.GetString(22)),
                            new Field("crit3", SqlDataResult.DataReader.GetString(23)),
                            new Field("motdepasse", SqlDataResult.DataReader.GetString(24)),
                            new Field("comptedepart", SqlDataResult.DataReader.GetDecimal(26)),
                            new Field("tva_intra", SqlDataResult.DataReader.GetString(27)),
                            new Field("code_naf", SqlDataResult.DataReader.GetString(28)),
                            new Field("raisonsociale", SqlDataResult.DataReader.GetString(29)),
                            new Field("siret", SqlDataResult.DataReader.GetString(30))
                }, no_membreConserver.ToString());

                // True when the absorbed customer's own motdepasse, column 25 of the query, is
                // non-empty.
                IPS = SqlDataResult.DataReader.GetString(25) != "";

            }
            Reader.ContextReturnData = new object[] { WorkRepInstruction, IPS };


        }
        /// <summary>
        /// Sets the kept family's date_create to the earlier of the two families' dates and adds
        /// the absorbed family's totals onto the kept family.
        /// </summary>
        Instruction ReadSQLFamille(ContexteMetier ContexteMetier, long no_familleClientConserver, long no_familleClientAFusionner)
        {
            RepGestionSQL.SQLDirectReader SqlReader = new RepGestionSQL.SQLDirectReader(ContexteMetier.Pool, string.Format("SELECT LEAST (date_create, (SELECT date_create FROM familleclient WHERE no_familleclient = {1})), t_totalavoir, t_totalcredit, t_totalarrhes, t_totalacompte, t_totalboncad, t_totalchcad FROM familleclient WHERE no_familleclient = {0}", no_familleClientAFusionner, no_familleClientConserver));
            SqlReader.DatasTraitment += new RepGestionSQL.SQLDirectReader.DataTraitmentEventHandler(readFamille_DatasTraitment);
            SqlReader.Execute(ContexteMetier.ProgressTraitment, no_familleClientConserver);
            return (Instruction)SqlReader.ContextReturnData;
        }
        void readFamille_DatasTraitment(RepGestionSQL.SQLDirectReader Reader, RepGestionSQL.SQLReaderResult SqlDataResult)
        {
            // The context value here is the kept family number passed by ReadSQLFamille.
            long no_membreConserver = (long)((object[])Reader.ContextDatas)[0];
            Instruction WorkRepInstruction = null;
            while (SqlDataResult.DataReader.Read())
            {
                Reader.CancelCheck();
                WorkRepInstruction = new InstructionUpdate("familleclient", new Field[] { new Field("date_create", SqlDataResult.DataReader.GetDateTime(0)),
                            new UField("t_totalavoir", SqlDataResult.DataReader.GetDecimal(1), "+", ""),
                            new UField("t_totalcredit", SqlDataResult.DataReader.GetDecimal(2), "+", ""),
                            new UField("t_totalarrhes", SqlDataResult.DataReader.GetDecimal(3), "+", ""),
                            new UField("t_totalacompte", SqlDataResult.DataReader.GetDecimal(4), "+", ""),
                            new UField("t_totalboncad", SqlDataResult.DataReader.GetDecimal(5), "+", ""),
                            new UField("t_totalchcad", SqlDataResult.DataReader.GetDecimal(6), "+", "")
                }, no_membreConserver.ToString());
            }
            Reader.ContextReturnData = WorkRepInstruction;
        }
        /// <summary>
        /// Merges the absorbed address into the kept one: tel1 and fax keep the kept value unless
        /// empty, while adresse1 to adresse3, code_postal and ville are taken as a block from the
        /// kept address when its adresse1 is non-empty, otherwise all from the absorbed one. The
        /// postal fields are therefore never mixed between the two addresses.
        /// </summary>
        Instruction ReadSQLAdresses(ContexteMetier ContexteMetier, long no_AdressesConserver, long no_AdressestAFusionner)
        {
            RepGestionSQL.SQLDirectReader SqlReader = new RepGestionSQL.SQLDirectReader(ContexteMetier.Pool, string.Format("SELECT COALESCE (NULLIF((SELECT tel1 FROM adresses WHERE no_adresses = {1}), ''), tel1),COALESCE (NULLIF((SELECT fax FROM adresses WHERE no_adresses = {1}), ''), fax), CASE WHEN (SELECT adresse1 FROM adresses WHERE no_adresses = {1}) <> '' THEN (SELECT adresse1 FROM adresses WHERE no_adresses = {1}) ELSE adresse1 END, CASE WHEN (SELECT adresse1 FROM adresses WHERE no_adresses = {1}) <> '' THEN (SELECT adresse2 FROM adresses WHERE no_adresses = {1}) ELSE adresse2 END, CASE WHEN (SELECT adresse1 FROM adresses WHERE no_adresses = {1}) <> '' THEN (SELECT adresse3 FROM adresses WHERE no_adresses = {1}) ELSE adresse3 END, CASE WHEN (SELECT adresse1 FROM adresses WHERE no_adresses = {1}) <> '' THEN (SELECT code_postal FROM adresses WHERE no_adresses = {1}) ELSE code_postal END, CASE WHEN (SELECT adresse1 FROM adresses WHERE no_adresses = {1}) <> '' THEN (SELECT ville FROM adresses WHERE no_adresses = {1}) ELSE ville END  FROM adresses WHERE no_adresses = {0} ", no_AdressestAFusionner, no_AdressesConserver));
            SqlReader.DatasTraitment += new RepGestionSQL.SQLDirectReader.DataTraitmentEventHandler(readAdresses_DatasTraitment);
            SqlReader.Execute(ContexteMetier.ProgressTraitment, no_AdressesConserver);
            return (Instruction)SqlReader.ContextReturnData;
        }
        void readAdresses_DatasTraitment(RepGestionSQL.SQLDirectReader Reader, RepGestionSQL.SQLReaderResult SqlDataResult)
        {
            long no_AdressesConserver = (long)((object[])Reader.ContextDatas)[0];
            Instruction WorkRepInstruction = null;
            while (SqlDataResult.DataReader.Read())
            {
                Reader.CancelCheck();

                // All fields are overwritten with the merged values on the kept address row.
                WorkRepInstruction = new InstructionUpdate("adresses", new Field[] { new Field("tel1", SqlDataResult.DataReader.GetString(0)),
                            new Field("fax", SqlDataResult.DataReader.GetString(1)),
                            new Field("adresse1", SqlDataResult.DataReader.GetString(2)),
                            new Field("adresse2", SqlDataResult.DataReader.GetString(3)),
                            new Field("adresse3", SqlDataResult.DataReader.GetString(4)),
                            new Field("code_postal", SqlDataResult.DataReader.GetString(5)),
                            new Field("ville", SqlDataResult.DataReader.GetString(6))
                }, no_AdressesConserver.ToString());
            }
            Reader.ContextReturnData = WorkRepInstruction;
        }
        /// <summary>
        /// Builds "UPDATE Table SET No_Nom = NewNo" limited to rows where No_Nom equals OldNo; the
        /// "{0}" left in the condition is bound to the OldNo field, e.g. _Update("bon",
        /// "no_membre", 5, 9) moves bon rows from 9 to 5. Erreur is set to false on each
        /// instruction built by these helpers.
        /// </summary>
        Instruction _Update(string Table, string No_Nom, long NewNo, long OldNo)
        {
            InstructionUpdateWithCondition work = new InstructionUpdateWithCondition(Table,
                                                                        new Field[] { new Field(No_Nom, NewNo) }, string.Format("{0} = {1}", No_Nom, "{0}"),
                                                                        new Field[] { new Field(No_Nom, OldNo) });
            work.Erreur = false;
            return work;
        }
        /// <summary>
        /// Records a mapping row: vno_interne is the absorbed number, rno_interne the kept one and
        /// nomtable the table.
        /// </summary>
        Instruction _InsertMappage(string Table, long NewNo, long OldNo)
        {
            return new InstMappage(new Field[] { new Field("vno_interne", OldNo), new Field("rno_interne", NewNo), new Field("nomtable", Table) });

        }
        /// <summary>
        /// Deletes the single row of Table identified by OldNo.
        /// </summary>
        Instruction _Delete(string Table, long OldNo)
        {
            InstructionDelete work = new InstructionDelete(Table, OldNo.ToString());
            work.Erreur = false;
            return work;
        }
        /// <summary>
        /// Deletes every row where No_Nom equals OldNo, bound through the "{0}" placeholder.
        /// </summary>
        Instruction _Delete(string Table, string No_Nom, long OldNo)
        {
            InstructionDeleteWithCondition work = new InstructionDeleteWithCondition(Table, string.Format("{0} = {1}", No_Nom, "{0}"), new Field[] { new Field(No_Nom, OldNo) });
            work.Erreur = false;
            return work;
        }
        /// <summary>
        /// Deletes rows matching both columns, e.g. ("carte", "no_membre", "no_typecarte", 9, 2)
        /// removes customer 9's cards of type 2.
        /// </summary>
        Instruction _Delete(string Table, string No_Nom1, string No_Nom2, long OldNo, long Ref)
        {
            InstructionDeleteWithCondition work = new InstructionDeleteWithCondition(Table, string.Format("{0} = {1} AND {2} = {3}", No_Nom1, "{0}", No_Nom2, "{1}"), new Field[] { new Field(No_Nom1, OldNo), new Field(No_Nom2, Ref) });
            work.Erreur = false;
            return work;
        }
    }
}
