/*
 * Ranks the shops for each requested critmod and returns, per critmod, the shop codes joined by
 * dots in ranking order. Calcul runs one grouped SQL query giving, per critmod and shop, the
 * sales, deliveries, transfers, stock, prices and pending orders. It then runs a second query,
 * only for brands not yet cached, giving each brand's sales and deliveries per shop. A shop's
 * critmod index is its sales over the critmod's total delivered quantity, and its brand index is
 * its brand sales over the brand's delivered total; PrioMag sorts the shops on these two indexes.
 * Brand figures persist in instance fields across Calcul calls until ClearBrandsStats, and
 * InfosCritmod keeps each shop's figures for callers, while GetCodesReappro only reads codes
 * already stored in prioreappro.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using RepCommon;
using RepGestionSQL;
using TemplateObjet;
using ParamsControl = TemplateObjet.ParamsControl;

namespace norteRo.StockMini
{
    public class CalculPrioReapro
    {
        /// <summary>
        /// One shop's ranking entry for the critmod being processed; ventes is true when a critmod
        /// index was computed for the shop, even if that index is 0.
        /// </summary>
        private class PrioMag : IComparable<PrioMag>
        {
            public string code_mag = "";
            public decimal indVentes;
            public decimal indVentesMarque;
            public bool ventes;

            public PrioMag(string code_mag, decimal indVentes, bool ventes, decimal indVentesMarque)
            {
                this.code_mag = code_mag;
                this.indVentes = indVentes;
                this.ventes = ventes;
                this.indVentesMarque = indVentesMarque;
            }

            /// <summary>
            /// Sorts descending: shops with a critmod index come first, ordered by indVentes with
            /// ties broken by indVentesMarque, and the others are ordered by indVentesMarque only.
            /// Example: A (true, 0.3, 0.1), B (true, 0.3, 0.2) and C (false, 0, 0.5) sort as B, A,
            /// C.
            /// </summary>
            public int CompareTo(PrioMag Autre)
            {
                if (!Autre.ventes && ventes) return -1;
                else if (Autre.ventes && !ventes) return 1;
                else if (ventes) 
                {
                    // Autre is compared against this, not the reverse, so that larger values sort
                    // earlier.
                    int resComparaison = Autre.indVentes.CompareTo(indVentes);

                    if (resComparaison != 0) return resComparaison;

                    return Autre.indVentesMarque.CompareTo(indVentesMarque);
                }
                else return Autre.indVentesMarque.CompareTo(indVentesMarque);
            }
        }

        /// <summary>
        /// Maps critmod, then shop code, to the figures read by Calcul. A shop seen again
        /// overwrites its entry, and nothing in this class removes entries, so they build up over
        /// successive Calcul calls; ClearBrandsStats leaves them in place.
        /// </summary>
        public Dictionary<string, Dictionary<string, InfoPerfMag>> InfosCritmod = new Dictionary<string, Dictionary<string, InfoPerfMag>>();
        /// <summary>
        /// Maps brand number, then shop code, to brand sales. Calcul does not query a brand found
        /// here again, even if a later call passes other dates, until ClearBrandsStats resets the
        /// cache.
        /// </summary>
        private Dictionary<string, Dictionary<string, int>> _ventesMarque = new Dictionary<string, Dictionary<string, int>>();
        /// <summary>
        /// Maps brand number to delivered quantity plus incoming transfers minus outgoing
        /// transfers, summed over all shops; it is the denominator of the brand index.
        /// </summary>
        private Dictionary<string, int> _totalLivreMarque = new Dictionary<string, int>();

        /// <summary>
        /// Returns the stored code_reappro for each given critmod, keyed by no_critmod; a critmod
        /// with no row in prioreappro is absent from the result.
        /// </summary>
        public Dictionary<string, string> GetCodesReappro(ISqlConnectionsPool Connexion, ProgressTraitment traitment, IEnumerable<string> nos_critmod, ParamsControl.IParamsValues UserParams)
        {
            Dictionary<string, string> res = new Dictionary<string, string>();
            string sql = string.Format("SELECT no_critmod, code_reappro FROM prioreappro WHERE no_critmod IN ({0})", StringSQL.GenerationIN(nos_critmod));
            SQLDirectReader reader = new SQLDirectReader(Connexion, sql);
            reader.DatasTraitment += (Reader, SqlDataResult) => 
            {
                while (SqlDataResult.DataReader.Read())
                {
                    res.Add(SqlDataResult.DataReader.GetString(0), SqlDataResult.DataReader.GetString(1));
                }
            };
            reader.Execute(traitment);
            return res;
        }

        /// <summary>
        /// Drops the cached brand figures, so the next Calcul queries every brand it meets again.
        /// </summary>
        public void ClearBrandsStats()
        {
            _totalLivreMarque = new Dictionary<string, int>();
            _ventesMarque = new Dictionary<string, Dictionary<string, int>>();
        }

        /// <summary>
        /// DateDebutVentes bounds the sales sums, and DateDebutMvt bounds deliveries, orders and
        /// transfers. With SansMouvement set, a shop whose articles show no movement (asmvt false)
        /// is not listed for the critmod nor recorded in InfosCritmod, but its sales and deliveries
        /// still count in the critmod totals.
        /// </summary>
        public Dictionary<string, string> Calcul(ISqlConnectionsPool Connexion, ProgressTraitment traitment, IEnumerable<string> nos_critmod, ParamsControl.IParamsValues UserParams, DateTime DateDebutVentes, DateTime DateDebutMvt, bool SansMouvement)
        {
            Dictionary<string, string> dico_critmod_codesReappro = new Dictionary<string, string>();
            // ventes maps critmod, then shop code, to units sold; totalLivre maps critmod to the
            // column 3 deliveries summed over shops; marqueCritmod keeps the brand of each
            // critmod; magasinCritmod lists the shops to rank; marques collects distinct brands.
            Dictionary<string, Dictionary<string, int>> ventes = new Dictionary<string, Dictionary<string, int>>();
            Dictionary<string, int> totalLivre = new Dictionary<string, int>();
            Dictionary<string, string> marqueCritmod = new Dictionary<string, string>();
            Dictionary<string, List<string>> magasinCritmod = new Dictionary<string, List<string>>();
            List<string> marques = new List<string>();

            #region Requete
            // Builds one row per critmod and shop, with correlated subqueries for each figure. The
            // reader below reads columns 0 to 11 by position, so their order must not change.
            StringBuilder sbQuery = new StringBuilder();
            sbQuery.Append("SELECT ");
            sbQuery.Append(
                "(SELECT COALESCE(SUM(dv.qt_vte), 0) " +
                "FROM detvte dv " +
                "LEFT JOIN article AS a ON(a.no_article = dv.no_article)");
            // Column 0 holds the units of this critmod sold since DateDebutVentes in the shop that
            // owns the article row.
            sbQuery.AppendFormat(
                "WHERE dv.no_critmod = c.no_critmod AND dv.maj = {0} AND dv.date_vte >= '{1}' AND dv.quarantaine = {2} AND a.no_magasin = mag.no_magasin), "
                , 2
                , StringSQL.FormatSQLDate(DateDebutVentes)
                , 0
                );

            // Columns 1 and 2 are the critmod and the shop code; the shop code, not no_magasin, is
            // the key used everywhere below.
            sbQuery.Append("c.no_critmod, mag.code_magasin, ");
            
            sbQuery.Append(
                "(SELECT COALESCE(SUM(dm.qt_liv), 0) " +
                "FROM detmvt dm " +
                "LEFT JOIN ligmvt lm ON (lm.no_ligmvt = dm.no_ligmvt) " +
                "LEFT JOIN entmvt em ON (em.no_entmvt = lm.no_entmvt) ");
            // Column 3 holds the quantity delivered to this shop for this critmod since
            // DateDebutMvt, taken from detmvt lines.
            sbQuery.AppendFormat(
                "WHERE em.date_ent >= '{0}' AND dm.t_flag_type <= {1} AND em.quarantaine = {2} AND lm.no_critmod = c.no_critmod AND em.no_magasin = mag.no_magasin), "
                , StringSQL.FormatSQLDate(DateDebutMvt)
                , 255
                , 0
                );

            // Columns 4 to 9 are the brand, AVG(a.pa), the stock, AVG(a.pva), the shop name and
            // the open order quantity (ordered minus delivered minus cancelled). Stock is summed
            // per article with stock minus qrev clamped at 0: stock 3 with qrev 5 adds 0, not -2.
            sbQuery.Append("mod.no_marque, AVG(a.pa), SUM(GREATEST(a.stock - a.qrev, 0)), AVG(a.pva), mag.nom, " +
                "(SELECT COALESCE(SUM(dc.qt_cde - dc.qt_liv - dc.qt_ann), 0) " +
                "FROM detcde dc " +
                "LEFT JOIN ligcde lc ON (lc.no_ligcde = dc.no_ligcde) " +
                "LEFT JOIN entcde ec ON (lc.no_entcde = ec.no_entcde) " );
            sbQuery.AppendFormat(
                "WHERE ec.date_ent >= '{0}' AND lc.no_critmod = c.no_critmod AND ec.quarantaine = {1} AND ec.no_magasin = mag.no_magasin), "
                , StringSQL.FormatSQLDate(DateDebutMvt)
                , 0
                );

            // Column 10 sums movements with sens > 0 from a derived table pre-grouped by shop,
            // linked shop and critmod, then keeps the rows for this shop and critmod. The inner IN
            // list restricts the derived table to the requested critmods.
            sbQuery.Append(
                "(SELECT COALESCE(SUM(tra.qt_t), 0) " +
                "FROM (SELECT COALESCE(SUM(dt.qt_mvt), 0) AS qt_t, mm.no_magasinlien, mm.no_magasin, lt.no_critmod " +
                "FROM mvtdet dt " +
                "LEFT JOIN mvtlig lt ON (dt.no_mvtlig = lt.no_mvtlig) " +
                "LEFT JOIN mvtmagasin mm ON (mm.no_mvtmagasin = lt.no_mvtmagasin) ");
            sbQuery.AppendFormat(
                "WHERE mm.datevaleur >= '{0}' AND lt.no_critmod IN ({1}) AND mm.sens > {2} " 
                , StringSQL.FormatSQLDate(DateDebutMvt)
                , StringSQL.GenerationIN(nos_critmod)
                , 0
                );

            sbQuery.Append(
                "GROUP BY mm.no_magasinlien, mm.no_magasin, lt.no_critmod " +
                ") AS tra " +
                "WHERE tra.no_magasin = mag.no_magasin AND tra.no_critmod = c.no_critmod), " );

            sbQuery.Append(
                "(SELECT COALESCE(SUM(tra.qt_t), 0) " +
                "FROM (SELECT COALESCE(SUM(dt.qt_mvt), 0) AS qt_t, mm.no_magasin, mm.no_magasinlien, lt.no_critmod " +
                "FROM mvtdet dt " +
                "LEFT JOIN mvtlig lt ON (dt.no_mvtlig = lt.no_mvtlig) " +
                "LEFT JOIN mvtmagasin mm ON (lt.no_mvtmagasin = mm.no_mvtmagasin) ");
            // Column 11 is the same total for movements with sens < 0, and it also filters on
            // mm.quarantaine.
            sbQuery.AppendFormat(
                "WHERE mm.datevaleur >= '{0}' AND lt.no_critmod IN ({1}) AND mm.quarantaine = {2} AND mm.sens < {3} " 
                , StringSQL.FormatSQLDate(DateDebutMvt)
                , StringSQL.GenerationIN(nos_critmod)
                , 0
                , 0
                );

            sbQuery.Append(
                "GROUP BY mm.no_magasinlien, mm.no_magasin, lt.no_critmod " +
                ") AS tra " +
                "WHERE tra.no_magasin = mag.no_magasin AND tra.no_critmod = c.no_critmod), " );
            // Column 12, asmvt, is true when any article of the critmod in the shop has a non-zero
            // std, qlv, qrc or qvt; it is read by name, not by position.
            sbQuery.Append("(bool_or(a.std <> 0) or bool_or(a.qlv <> 0) or bool_or(a.qrc <> 0) or bool_or(a.qvt <> 0)) as asmvt ");

            sbQuery.Append(
                "FROM critmod c " +
                "LEFT JOIN article a ON (c.no_critmod = a.no_critmod) " +
                "LEFT JOIN modele mod ON (mod.no_modele = c.no_modele) " +
                "LEFT JOIN magasin mag ON (a.no_magasin = mag.no_magasin) "
                );
            // The quarantaine tests on a, mod and mag also drop rows where these LEFT JOINs found
            // nothing, because a NULL compared with 0 is not true.
            sbQuery.AppendFormat(
                "WHERE c.no_critmod IN ({0}) AND a.quarantaine = {1} AND mod.quarantaine = {2} AND mag.quarantaine = {3} "
                , StringSQL.GenerationIN(nos_critmod)
                , 0
                , 0
                , 0
                );

            // The grouping also includes mag.no_magasin so the correlated subqueries can refer to
            // it.
            sbQuery.Append(
                "GROUP BY c.no_critmod, mag.code_magasin, mod.no_marque, mag.nom, mag.no_magasin "
                );
            #endregion

            SQLDirectReader DirectReader = new SQLDirectReader(Connexion, sbQuery.ToString());
            DirectReader.DatasTraitment += (Reader, SqlDataResult) =>
            {
                while (SqlDataResult.DataReader.Read())
                {
                    // An exception while reading or storing a row ends only that row; the loop
                    // goes on with the next row.
                    try
                    {
                        InfoPerfMag infos = new InfoPerfMag();
                        int valueVente = SqlDataResult.DataReader.GetInt32(0);
                        string no_critmod = SqlDataResult.DataReader.GetString(1);
                        string no_magasin = SqlDataResult.DataReader.GetString(2);
                        if (no_magasin == null) continue;
                        int qteLivree = SqlDataResult.DataReader.GetInt32(3);
                        string no_marque = SqlDataResult.DataReader.GetString(4);
                        infos.PA = SqlDataResult.DataReader.GetDecimal(5);
                        infos.Stock = SqlDataResult.DataReader.GetInt32(6);
                        infos.PV = SqlDataResult.DataReader.GetDecimal(7);
                        infos.Magasin = SqlDataResult.DataReader.GetString(8);
                        infos.Commandes = SqlDataResult.DataReader.GetInt32(9);
                        int qteLivreeDepotVente = SqlDataResult.DataReader.GetInt32(10);
                        int qteLivreeDepotVenteRetour = SqlDataResult.DataReader.GetInt32(11);
                        bool asmvt = SqlDataResult.DataReader.GetBoolean(SqlDataResult.DataReader.GetOrdinal("asmvt"));

                        // Livres includes transfers: 10 delivered, 4 transferred in and 3
                        // transferred out give 11. The critmod total in totalLivre adds only the
                        // 10.
                        infos.Livres = qteLivree + qteLivreeDepotVente - qteLivreeDepotVenteRetour;

                        infos.Ventes = valueVente;
                        // IndVte stays 0 unless the critmod's total delivered quantity turns out
                        // positive in the ranking pass.
                        infos.IndVte = 0;

                        //on liste les marques
                        if (!marques.Contains(no_marque)) marques.Add(no_marque);
                        // Only the first brand met for a critmod is kept.
                        if (!marqueCritmod.ContainsKey(no_critmod)) marqueCritmod.Add(no_critmod, no_marque);

                        // The shop is left out of the critmod's list only when SansMouvement is
                        // set and asmvt is false.
                        if (!SansMouvement || asmvt)
                        {
                            //on liste les magasins de chaque critmod
                            if (!magasinCritmod.ContainsKey(no_critmod))
                            {
                                List<string> listMagasin = new List<string>();
                                listMagasin.Add(no_magasin);
                                magasinCritmod.Add(no_critmod, listMagasin);
                            }
                            else
                            {
                                magasinCritmod[no_critmod].Add(no_magasin);
                            }
                        }

                        // Every row adds to the critmod total, whether it has movement or not.
                        if (totalLivre.ContainsKey(no_critmod))
                        {
                            totalLivre[no_critmod] += qteLivree;
                        }
                        else
                        {
                            totalLivre.Add(no_critmod, qteLivree);
                        }
                        
                        if (ventes.ContainsKey(no_critmod))
                        {
                            if (ventes[no_critmod] == null) ventes[no_critmod] = new Dictionary<string, int>();
                            ventes[no_critmod].Add(no_magasin, valueVente);
                        }
                        else
                        {
                            Dictionary<string, int> ventesMag = new Dictionary<string, int>();
                            ventesMag.Add(no_magasin, valueVente);
                            ventes.Add(no_critmod, ventesMag);
                        }

                        // The same movement filter decides whether the row's figures are stored in
                        // InfosCritmod.
                        if (!SansMouvement || asmvt)
                        {
                            //infos perf
                            if (InfosCritmod.ContainsKey(no_critmod))
                            {
                                if (InfosCritmod[no_critmod] == null) InfosCritmod[no_critmod] = new Dictionary<string, InfoPerfMag>();

                                // A shop already present for this critmod, for example from an
                                // earlier Calcul call, gets its figures replaced.
                                if (InfosCritmod[no_critmod].ContainsKey(no_magasin))
                                {
                                    InfosCritmod[no_critmod][no_magasin] = infos;
                                }
                                else
                                {
                                    InfosCritmod[no_critmod].Add(no_magasin, infos);
                                }
                            }
                            else
                            {
                                Dictionary<string, InfoPerfMag> infosCritmodDico = new Dictionary<string, InfoPerfMag>();
                                infosCritmodDico.Add(no_magasin, infos);
                                InfosCritmod.Add(no_critmod, infosCritmodDico);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        string err = ex.Message;
                    }
                }
            };

            DirectReader.Execute(traitment);

            // Only brands not already cached in _ventesMarque are queried.
            List<string> marquesAFaire = new List<string>();
            foreach (string marqueAtester in marques)
            {
                if (!_ventesMarque.ContainsKey(marqueAtester)) marquesAFaire.Add(marqueAtester);
            }

            if (marquesAFaire.Count > 0)
            {
                // Builds one row per shop with quarantaine 0 and per requested brand, because the
                // LEFT JOIN on the IN list pairs every shop with every brand. The columns are
                // brand sales since DateDebutVentes, brand number, shop code, delivered quantity,
                // then the incoming and outgoing transfer totals.
                StringBuilder sbQueryM = new StringBuilder("SELECT ");
                sbQueryM.Append("(");
                sbQueryM.Append("SELECT COALESCE(SUM(d.qt_vte), 0) ");
                sbQueryM.Append("FROM detvte AS d ");
                sbQueryM.Append("LEFT JOIN ligvte AS l ON(d.no_ligvte = l.no_ligvte) ");
                sbQueryM.Append("LEFT JOIN entvte AS e ON(e.no_entvte = l.no_entvte) ");
                sbQueryM.Append("LEFT JOIN critmod AS c ON(c.no_critmod = d.no_critmod) ");
                sbQueryM.Append("LEFT JOIN modele AS m ON(c.no_modele = m.no_modele) ");
                sbQueryM.AppendFormat("WHERE d.date_vte >= '{0}' AND d.quarantaine = {1} AND m.no_marque = mar.no_marque AND e.no_magasin = mag.no_magasin), "
                                        , StringSQL.FormatSQLDate(DateDebutVentes)
                                        , 0
                                        );

                sbQueryM.Append("mar.no_marque, mag.code_magasin, ");

                sbQueryM.Append("(");
                sbQueryM.Append("SELECT COALESCE(SUM(d.qt_liv), 0) ");
                sbQueryM.Append("FROM detmvt AS d ");
                sbQueryM.Append("LEFT JOIN ligmvt AS l ON(l.no_ligmvt = d.no_ligmvt) ");
                sbQueryM.Append("LEFT JOIN entmvt AS e ON(e.no_entmvt = l.no_entmvt) ");
                sbQueryM.Append("LEFT JOIN critmod AS c ON(l.no_critmod = c.no_critmod) ");
                sbQueryM.Append("LEFT JOIN modele AS m ON(c.no_modele = m.no_modele) ");
                sbQueryM.AppendFormat("WHERE c.quarantaine = {0} AND m.quarantaine = {1} AND e.date_ent >= '{2}' AND e.quarantaine = {3} AND d.t_flag_type <= {4} AND m.no_marque = mar.no_marque AND e.no_magasin = mag.no_magasin), "
                                        , 0
                                        , 0
                                        , StringSQL.FormatSQLDate(DateDebutMvt)
                                        , 0
                                        , 255
                                        );

                sbQueryM.Append("(");
                sbQueryM.Append("SELECT COALESCE(SUM(d.qt_mvt), 0) ");
                sbQueryM.Append("FROM mvtdet AS d ");
                sbQueryM.Append("LEFT JOIN mvtlig AS l ON(d.no_mvtlig = l.no_mvtlig) ");
                sbQueryM.Append("LEFT JOIN mvtmagasin AS mm ON(mm.no_mvtmagasin = l.no_mvtmagasin) ");
                sbQueryM.Append("LEFT JOIN critmod AS c ON(l.no_critmod = c.no_critmod) ");
                sbQueryM.Append("LEFT JOIN modele AS m ON(c.no_modele = m.no_modele) ");
                sbQueryM.AppendFormat("WHERE mm.datevaleur >= '{0}' AND m.quarantaine = {1} AND c.quarantaine = {2} AND m.no_marque = mar.no_marque AND mm.no_magasin = mag.no_magasin AND mm.sens > {3}), "
                                        , StringSQL.FormatSQLDate(DateDebutMvt)
                                        , 0
                                        , 0
                                        , 0
                                        );

                sbQueryM.Append("(");
                sbQueryM.Append("SELECT COALESCE(SUM(d.qt_mvt), 0) ");
                sbQueryM.Append("FROM mvtdet AS d ");
                sbQueryM.Append("LEFT JOIN mvtlig AS l ON(d.no_mvtlig = l.no_mvtlig) ");
                sbQueryM.Append("LEFT JOIN mvtmagasin AS mm ON(mm.no_mvtmagasin = l.no_mvtmagasin) ");
                sbQueryM.Append("LEFT JOIN critmod AS c ON(l.no_critmod = c.no_critmod) ");
                sbQueryM.Append("LEFT JOIN modele AS m ON(c.no_modele = m.no_modele) ");
                sbQueryM.AppendFormat("WHERE mm.datevaleur >= '{0}' AND m.quarantaine = {1} AND c.quarantaine = {2} AND m.no_marque = mar.no_marque AND mm.no_magasin = mag.no_magasin AND mm.sens < {3}) "
                                        , StringSQL.FormatSQLDate(DateDebutMvt)
                                        , 0
                                        , 0
                                        , 0
                                        );

                sbQueryM.Append("FROM magasin AS mag ");
                sbQueryM.AppendFormat("LEFT JOIN marque AS mar ON(mar.no_marque IN({0})) "
                                        , StringSQL.GenerationIN(marquesAFaire)
                                        );
                sbQueryM.AppendFormat("WHERE mag.quarantaine = {0}"
                                        , 0
                                        );

                SQLDirectReader DirectReaderM = new SQLDirectReader(Connexion, sbQueryM.ToString());
                DirectReaderM.DatasTraitment += (Reader, SqlDataResult) =>
                {
                    while (SqlDataResult.DataReader.Read())
                    {
                        int valueVente = SqlDataResult.DataReader.GetInt32(0);
                        string no_marque = SqlDataResult.DataReader.GetString(1);
                        string no_magasin = SqlDataResult.DataReader.GetString(2);
                        if (no_magasin != null)
                        {
                            int qteLivree = SqlDataResult.DataReader.GetInt32(3);
                            int qteLivreeDepotVente = SqlDataResult.DataReader.GetInt32(4);
                            int qteLivreeDepotVenteRetour = SqlDataResult.DataReader.GetInt32(5);
                            // Uses the same netting as Livres: delivered plus incoming minus
                            // outgoing.
                            int qteLivreTotal = qteLivree + qteLivreeDepotVente - qteLivreeDepotVenteRetour;

                            // Summing over every shop gives the brand-wide denominator: shops
                            // netting 40 and 60 give 100.
                            if (!_totalLivreMarque.ContainsKey(no_marque))
                                _totalLivreMarque.Add(no_marque, qteLivreTotal);
                            else
                                _totalLivreMarque[no_marque] += qteLivreTotal;

                            // Both brand maps are filled from the same row, so _totalLivreMarque
                            // has a key for every brand in _ventesMarque.
                            if (_ventesMarque.ContainsKey(no_marque))
                            {
                                if (_ventesMarque[no_marque] == null) _ventesMarque[no_marque] = new Dictionary<string, int>();
                                _ventesMarque[no_marque].Add(no_magasin, valueVente);
                            }
                            else
                            {
                                Dictionary<string, int> ventesMag = new Dictionary<string, int>();
                                ventesMag.Add(no_magasin, valueVente);
                                _ventesMarque.Add(no_marque, ventesMag);
                            }
                        }
                    }
                };
                DirectReaderM.Execute(traitment);
            }

            // The ranking pass runs for every requested critmod, so each one gets a key in the
            // result, possibly with an empty string when no shop qualifies.
            foreach (string no_critmod in nos_critmod)
            {
                StringBuilder sb = new StringBuilder();
                Dictionary<string, PrioMag> dicPrioMag = new Dictionary<string, PrioMag>(); //pour trier les magasins

                // calcul des pourcentages de vente du critmod
                if (ventes.ContainsKey(no_critmod))
                {
                    // totalLivre has a key whenever ventes has one, because each row updates
                    // totalLivre before ventes.
                    int t = totalLivre[no_critmod];
                    if (t > 0)
                    {
                        foreach (KeyValuePair<string, int> venteMag in ventes[no_critmod])
                        {
                            // The critmod index is shop sales over the total delivered to all
                            // shops: 6 sold of 20 delivered gives 0.3. When the total is 0 no
                            // index is computed, and no shop of this critmod gets ventes set to
                            // true.
                            decimal ind = Convert.ToDecimal(venteMag.Value) / Convert.ToDecimal(t);
                            // Only shops recorded in InfosCritmod enter the ranking with ventes
                            // set to true, even when their sales are 0.
                            if (InfosCritmod.ContainsKey(no_critmod) && InfosCritmod[no_critmod].ContainsKey(venteMag.Key))
                            {
                                InfosCritmod[no_critmod][venteMag.Key].IndVte = ind;
                                dicPrioMag.Add(venteMag.Key, new PrioMag(venteMag.Key, ind, true, 0));
                            }
                        }
                    }
                }

                string marque = "";
                if (marqueCritmod.ContainsKey(no_critmod)) marque = marqueCritmod[no_critmod];
                if (_ventesMarque.ContainsKey(marque))
                {
                    // The brand index is computed only when the brand's total is positive and the
                    // critmod has listed shops.
                    int t = _totalLivreMarque[marque];
                    if (magasinCritmod.ContainsKey(no_critmod) && t > 0)
                    {
                        foreach (string no_mag in magasinCritmod[no_critmod])
                        {
                            if (_ventesMarque[marque].ContainsKey(no_mag))
                            {
                                // The brand index is shop brand sales over the brand's delivered
                                // total: 15 of 100 gives 0.15. It breaks ties for shops with a
                                // critmod index and is the only sort key for the others.
                                decimal ind = Convert.ToDecimal(_ventesMarque[marque][no_mag]) / Convert.ToDecimal(t);

                                if (InfosCritmod.ContainsKey(no_critmod) && InfosCritmod[no_critmod].ContainsKey(no_mag))
                                {
                                    InfosCritmod[no_critmod][no_mag].PourcentMarque = ind;
                                    if (!dicPrioMag.ContainsKey(no_mag))
                                        dicPrioMag.Add(no_mag, new PrioMag(no_mag, 0, false, ind));
                                    else 
                                        dicPrioMag[no_mag].indVentesMarque = ind;
                                }
                            }
                        }
                    }
                }

                // Listed shops with neither index enter with zeros and sort after all others;
                // List.Sort is not stable, so their order among themselves is not fixed.
                if (magasinCritmod.ContainsKey(no_critmod))
                {
                    foreach (string s in magasinCritmod[no_critmod])
                    {
                        if (!dicPrioMag.ContainsKey(s))
                            dicPrioMag.Add(s, new PrioMag(s, 0, false, 0));
                    }
                }
    
                List<PrioMag> more = new List<PrioMag>(dicPrioMag.Values);
                more.Sort();

                foreach (PrioMag prio in more)
                {
                    // Codes are joined with dots, so shops A, B and C in that order give "A.B.C".
                    if (sb.ToString() != "") sb.Append(".");
                    sb.Append(prio.code_mag);
                }

                dico_critmod_codesReappro.Add(no_critmod, sb.ToString());
            }
            return dico_critmod_codesReappro;
        }

    }
}
