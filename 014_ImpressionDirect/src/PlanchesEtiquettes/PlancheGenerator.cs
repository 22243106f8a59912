/*
 * Builds label sheets for stock movement documents and can queue them as print preparations for
 * stores. CreatePlanchesForMvt builds one SQL query for the document type, reads rows of label
 * format, article, brand, store, line and document code, and groups them into PlancheResult
 * entries. The grouping key is the format plus optional brand, store and promotion or sale
 * suffixes. Each group is then configured through ConfigurationPlanche and given a title. When
 * sendPrepa is set, the finished groups go to CreatePrepa, which writes one prepaimpression row
 * per sheet through the replicator. ObtainEtiquetteForMvt reuses the same FROM and WHERE logic but
 * returns only the distinct label format numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TemplateObjet;
using TemplateObjet.API;
using VReport.Etiquette;
using LoadResources;
using ManagedReports.DataConnectors;
using RepCommon;
using RepGestionBase;
using RepGestionSQL;
using Filters;
using logger;
using RepGestionBase.Replication;
using norteRo.Metier.Mouvement;
using piu_Systeme;
using piu_Systeme.IMail;
using EditionsSpec.TravailPrepare;
using ImpressionDirect.Eltron;
using EditionsSpec.Etiquettes;
using Port;
using Parametrage;

namespace ImpressionDirect.PlanchesEtiquettes
{
    public static class PlancheGenerator
    {
        /// <summary>
        /// Turns finished sheets into prepared print jobs, one replicated prepaimpression row each,
        /// then notifies every target store once. It reads PlancheEtiquette on each result, and
        /// MakeEltronArgs reads its ConfigurationTravail, so both must be set first;
        /// CreatePlanchesForMvt calls this only after its configuration loop.
        /// </summary>
        private static void CreatePrepa(ContexteMetier ctx, PlancheResult[] planches, ParamsEtiqEdit args = null)
        {
            // Null or empty input returns before the log scope opens, so nothing is logged or
            // sent.
            if (planches == null || planches.Length == 0) return;

            if (args == null)
                args = new ParamsEtiqEdit(ctx.UserParams);

            // Log lines written inside this block are grouped under the "Impression" scope until
            // the using block ends.
            using (ctx.UseLog("Impression"))
            {
                ctx.Logs.Info(LoadResources.LoadPack.Translate("Création de la préparation d'impression"));
                
                // Collects target store numbers so a store receiving several sheets still gets
                // only one notification.
                var mags = new HashSet<string>();

                foreach (PlancheResult planche in planches)
                {
                    // A preparation row holds a single no_magasin, so a sheet spanning several
                    // stores aborts the whole call with an exception. Rows already sent for
                    // earlier sheets stay sent. CreatePlanchesForMvt puts the store in the
                    // grouping key when sendPrepa is set, so its groups each collect one store.
                    if (planche.Magasins.Count != 1)
                        throw new Exception(LoadResources.LoadPack.Translate("Il n\'y a pas qu\'un seul magasin pour cette planche, la préparation exige un magasin par planche !"));

                    string no_magasin = null;
                    
                    // Magasins is a HashSet with no indexer; this loop just takes its single
                    // element.
                    foreach (string mag in planche.Magasins)
                        no_magasin = mag;

                    // When SendPrepaToSpecificMag is set, every preparation goes to that store
                    // instead of the sheet's own.
                    no_magasin = args.SendPrepaToSpecificMag == null ? no_magasin : args.SendPrepaToSpecificMag;

                    // The store is recorded before the job is checked, so it is notified even if
                    // its job turns out null below.
                    mags.Add(no_magasin);

                    int nbBons; // Pour cumuler nbpages
                    int nbEtiqs; // Pour cumuler nbetiquettes
                    // A null job skips the sheet: no row is inserted and nothing is logged for it.
                    TravailImpressionPreparee travail = planche.PlancheEtiquette.GetTravailPrepare(ctx.ProgressTraitment, ctx.Pool, out nbBons, out nbEtiqs);

                    if (travail != null)
                    {
                        // Eltron data is loaded with options built from the sheet's configuration,
                        // its lines and its format number.
                        travail.EltronData = EltronBon.LoadData(ctx.ProgressTraitment, planche.MakeEltronArgs(args));

                        // These fields must be set before travail.ToXml() below, because the
                        // serialized XML is what gets stored in paramsxml.
                        travail.ParamsEtiqEdit = args;
                        travail.No_Etiquette = planche.NoEtiq;
                        travail.NoLigBons.AddRange(planche.LignesBons);

                        Instructions insts = new Instructions();

                        // nbpages counts documents and labels together; for example 3 documents
                        // and 40 labels give 43. libelle is cut to 254 characters.
                        insts.Add(new InstructionInsert("prepaimpression", new Field[] { new Field("statut", 1),
                                                                                         new Field("no_magasin", no_magasin),
                                                                                         new Field("typeimpression", 0),
                                                                                         new Field("no_etiquette", planche.NoEtiq),
                                                                                         new Field("datepreparation", DateTime.Now),
                                                                                         new Field("libelle", FormatString.TruncateWithGlyph(planche.PlancheEtiquette.GetName(LoadPack.CurrentCulture), 254)),
                                                                                         new Field("nbpages", nbBons + nbEtiqs), 
                                                                                         new Field("nbetiquettes", nbEtiqs),
                                                                                         new Field("paramsxml", travail.ToXml()) }));

                        // Sent at normal priority as an Http_Json job addressed only to this
                        // store. The returned NoReturns supplies the internal number of the new
                        // prepaimpression row, which is used in the log line.
                        NoReturns res = ctx.SendToReplicateur(insts, RepCommon.Constantes.RepPriorities.Normal, RepCommon.Constantes.JobTypes.Http_Json, new string[] { no_magasin });

                        // Placeholder {4} is the page count, the last argument. The whole line is
                        // cut to 80 characters.
                        string logs = FormatString.TruncateWithGlyph(LoadPack.StringFormat("Création de la préparation n°{0} - {1} ({4} page(s)), le {2}, par {3}.",
                                                    ProcedureFormatage.PCode(ctx.UserParams, null, res.ReturnNoReturn("prepaimpression").No_Interne),
                                                    planche.PlancheEtiquette.GetName(LoadPack.CurrentCulture),
                                                    DateTime.Now.ToShortDateString(),
                                                    ctx.UserParams.Username.Style(),
                                                    nbBons + nbEtiqs), 80);

                        ctx.Logs.Info(logs);
                    }
                }

                Instructions instmsg = new Instructions();

                // Any exception while building or sending a store's message is caught and dropped,
                // so the other stores are still notified and the inserted preparations stand.
                foreach (string mag in mags)
                {
                    // Insertion message d'information
                    try
                    {
                        IMail.MetierMsg msg = new IMail.MetierMsg(LoadPack.Translate("Gestionnaire d\'impressions"),
                                                                  LoadPack.Translate("Vous avez des étiquettes à imprimer !"));

                        // The user-configured preparation message is converted to HTML and
                        // appended to the body.
                        msg.Append(args.PrepaMsg.Transform2HTML());

                        msg.Priority = RepGestionBase.Utilitaire.IMessage.IMailPriorities.CRITICAL;

                        // Sent as a system message addressed to the store by its number.
                        msg.SystemSend(ctx, IMail.TypeInfoSyst.MAGASIN, mag);
                    } catch {}
                }

                ctx.Logs.Info(LoadResources.LoadPack.Translate("Fin du traitement"));
            }
        }

        /// <summary>
        /// Returns the distinct modele.no_etiquette values used by matching detail lines of this
        /// document type, or an empty array when no row matches. It applies the same table chain,
        /// type condition, quantity test, user filter and document/line restrictions as
        /// CreatePlanchesForMvt. It leaves out the promotion joins and the RestrictToEtqNo
        /// handling.
        /// </summary>
        public static string[] ObtainEtiquetteForMvt(ContexteMetier ctx, MetierMvt.TypeRealMvt typeBon, IEnumerable<string> bons = null, IEnumerable<string> lignes = null, string xmlFilterBons = null, ParamsEtiqEdit args = null)
        {
            if (args == null)
                args = new ParamsEtiqEdit(ctx.UserParams);

            // Column names for the document and line restrictions, chosen per document type below.
            string no_bon = null;
            string no_ligne = null;

            // The FROM part is built first; the SELECT clause is inserted in front of it later.
            StringBuilder query = new StringBuilder();
            query.Append(" FROM ");

            // Set for the mvtdet table chain, where the document type must be matched explicitly
            // in the WHERE clause.
            bool detmagasin = false;

            // Cde, Livre, Mvt and Atelier read the detmvt chain, and ViPr reads detcde.
            // Expedition, ControleInventaire, Hault and any unlisted value use the mvtdet chain.
            switch (typeBon)
            {
                case MetierMvt.TypeRealMvt.Cde:
                case MetierMvt.TypeRealMvt.Livre:
                case MetierMvt.TypeRealMvt.Mvt:
                case MetierMvt.TypeRealMvt.Atelier:
                    no_bon = "ligmvt.no_entmvt";
                    no_ligne = "detmvt.no_ligmvt";
                    query.Append("detmvt LEFT JOIN ligmvt ON (ligmvt.no_ligmvt = detmvt.no_ligmvt) LEFT JOIN entmvt ON (entmvt.no_entmvt = ligmvt.no_entmvt) LEFT JOIN article ON (article.no_article = detmvt.no_article)");
                    break;
                case MetierMvt.TypeRealMvt.ViPr:
                    no_bon = "ligcde.no_entcde";
                    no_ligne = "detcde.no_ligcde";
                    query.Append("detcde LEFT JOIN ligcde ON (ligcde.no_ligcde = detcde.no_ligcde) LEFT JOIN entcde ON (entcde.no_entcde = ligcde.no_entcde) LEFT JOIN article ON (article.no_article = detcde.no_article)");
                    break;
                case MetierMvt.TypeRealMvt.Expedition:
                case MetierMvt.TypeRealMvt.ControleInventaire:
                case MetierMvt.TypeRealMvt.Hault:
                default:
                    detmagasin = true;
                    no_bon = "mvtlig.no_mvtmagasin";
                    no_ligne = "mvtdet.no_mvtlig";
                    query.Append("mvtdet LEFT JOIN mvtlig ON (mvtlig.no_mvtlig = mvtdet.no_mvtlig) LEFT JOIN mvtmagasin ON (mvtmagasin.no_mvtmagasin = mvtlig.no_mvtmagasin) LEFT JOIN article ON (article.no_article = mvtdet.no_article)");
                    break;
            }

            StringBuilder select = new StringBuilder();
            select.Append("SELECT DISTINCT modele.no_etiquette ");
            // Inserting at index 0 puts the SELECT before the " FROM " appended first.
            query.Insert(0, select);

            // Reaches the label format through article, critmod and modele. These are left joins,
            // so a detail row without a model still appears, with a null format.
            query.Append(" LEFT JOIN critmod ON (critmod.no_critmod = article.no_critmod)");
            query.Append(" LEFT JOIN modele ON (modele.no_modele = critmod.no_modele)");
            query.Append(" LEFT JOIN marque ON (marque.no_marque = modele.no_marque)");

            query.Append(" WHERE ");

            if (detmagasin)
            {
                // Inventory control accepts rows typed either ControleInventaire or AControler,
                // requiring the detail and header to match each other.
                if (typeBon == MetierMvt.TypeRealMvt.ControleInventaire)
                    query.AppendFormat("((mvtdet.t_typeent = {0} AND mvtmagasin.typeent = {0}) or (mvtdet.t_typeent = {1} AND mvtmagasin.typeent = {1}))", (int)MetierMvt.TypeRealMvt.ControleInventaire, (int)MetierMvt.TypeRealMvt.AControler);
                else
                    query.AppendFormat("mvtdet.t_typeent = {0} AND mvtmagasin.typeent = {0}", (int)typeBon);
            }
            else
            {
                // A constant true condition lets every following condition start with " AND ".
                query.Append("true");
            }

            // With ForcedQty the CASE yields ForcedQty only when the type's quantity is positive,
            // otherwise 0. A line therefore qualifies when both are positive; for example,
            // quantity 4 with ForcedQty 1 gives 1 > 0.
            if (args.ForcedQty != null)
            {
                query.AppendFormat(" AND (CASE WHEN ({0}) > 0 THEN {1} ELSE 0 END) > 0", ConfigurationPlanche.GetQtyStringFor(typeBon), args.ForcedQty);
            }
            else
            {
                query.AppendFormat(" AND {0} > 0", ConfigurationPlanche.GetQtyStringFor(typeBon));
            }
                
            UserFilterComponent filterBons = new UserFilterComponent(ctx.Pool, ctx.UserParams);
            filterBons.AddBuiltinCategories();
            // The filter component receives the query built so far, before the user filter and the
            // ID restrictions are added.
            filterBons.FilterQuery(query.ToString());

            // A supplied XML filter replaces the component's current filter before SQLFilter is
            // read.
            if (xmlFilterBons != null)
                filterBons.XMLFilter = xmlFilterBons;

            if (filterBons.SQLFilter != "")
            {
                query.Append(" AND ");
                query.Append(filterBons.SQLFilter);
            }
                
            // Restricts to the given document numbers using the column chosen in the switch.
            if (bons != null)
            {
                query.Append(" AND ");
                query.Append(no_bon);
                query.Append(" IN (");
                query.Append(StringSQL.GenerationIN(bons));
                query.Append(")");
            }
                
            // Restricts to the given line numbers in the same way.
            if (lignes != null)
            {
                query.Append(" AND ");
                query.Append(no_ligne);
                query.Append(" IN (");
                query.Append(StringSQL.GenerationIN(lignes));
                query.Append(")");
            }
                
            var etqs = new List<string>();

            // The callback reads column 0 of every row into etqs; Execute runs the query with the
            // context's progress tracker.
            SQLDirectReader etqReader = new SQLDirectReader(ctx.Pool, query.ToString())
                                     .OnData(delegate(SQLDirectReader reader, SQLReaderResult result)
                                     {
                                        while (result.DataReader.Read())
                                        {
                                            etqs.Add(result.DataReader.GetString(0));
                                        }
                                     });

            etqReader.Execute(ctx.ProgressTraitment);

            return etqs.ToArray();
        }

        /// <summary>
        /// Groups matching detail lines into label sheets and fully configures each one. Each
        /// PlancheEtiquette gets its format variant, a title, sorting and interleave options.
        /// Optionally the sheets are also sent as print preparations. Split rules come from args:
        /// CutAtMarque, CutAtMagasin, SoldePromotion, PrintToEtqNo and RestrictToEtqNo.
        /// </summary>
        public static PlancheResult[] CreatePlanchesForMvt(ContexteMetier ctx, MetierMvt.TypeRealMvt typeBon, 
                                                           IEnumerable<string> bons = null, IEnumerable<string> lignes = null, string xmlFilterBons = null, 
                                                           ParamsEtiqEdit args = null, bool sendPrepa = false)
        {
            if (args == null)
                args = new ParamsEtiqEdit(ctx.UserParams);
                
            // Groups keyed by the string composed in the reader callback; the values are returned
            // in this dictionary's enumeration order.
            var planches = new Dictionary<string, PlancheResult>();
                
            string no_bon = null;
            string no_ligne = null;

            StringBuilder query = new StringBuilder();
            query.Append(" FROM ");

            bool detmagasin = false;
            // cmd_mag and code_ent are the store and document-code columns for the chosen table
            // chain, selected at positions 3 and 5.
            string cmd_mag = null;
            string code_ent = null;

            switch (typeBon)
            {
                case MetierMvt.TypeRealMvt.Cde:
                case MetierMvt.TypeRealMvt.Livre:
                case MetierMvt.TypeRealMvt.Mvt:
                case MetierMvt.TypeRealMvt.Atelier:
                    no_bon = "ligmvt.no_entmvt";
                    no_ligne = "detmvt.no_ligmvt";
                    cmd_mag = "entmvt.no_magasin";
                    code_ent = "entmvt.code_ent";
                    query.Append("detmvt LEFT JOIN ligmvt ON (ligmvt.no_ligmvt = detmvt.no_ligmvt) LEFT JOIN entmvt ON (entmvt.no_entmvt = ligmvt.no_entmvt) LEFT JOIN article ON (article.no_article = detmvt.no_article)");
                    break;
                case MetierMvt.TypeRealMvt.ViPr:
                    no_bon = "ligcde.no_entcde";
                    no_ligne = "detcde.no_ligcde";
                    cmd_mag = "entcde.no_magasin";
                    code_ent = "entcde.code_ent";
                    query.Append("detcde LEFT JOIN ligcde ON (ligcde.no_ligcde = detcde.no_ligcde) LEFT JOIN entcde ON (entcde.no_entcde = ligcde.no_entcde) LEFT JOIN article ON (article.no_article = detcde.no_article)");
                    break;
                case MetierMvt.TypeRealMvt.Expedition:
                case MetierMvt.TypeRealMvt.ControleInventaire:
                case MetierMvt.TypeRealMvt.Hault:
                default:
                    detmagasin = true;
                    no_bon = "mvtlig.no_mvtmagasin";
                    no_ligne = "mvtdet.no_mvtlig";
                    cmd_mag = "mvtmagasin.no_magasin";
                    code_ent = "mvtmagasin.code_ent";
                    query.Append("mvtdet LEFT JOIN mvtlig ON (mvtlig.no_mvtlig = mvtdet.no_mvtlig) LEFT JOIN mvtmagasin ON (mvtmagasin.no_mvtmagasin = mvtlig.no_mvtmagasin) LEFT JOIN article ON (article.no_article = mvtdet.no_article)");
                    break;
            }

            StringBuilder select = new StringBuilder();

            // Column order is fixed and read by index in the callback: 0 format, 1 article, 2
            // brand, 3 store, 4 line, 5 document code. SoldePromotion adds 6 for no_soldeentete
            // and 7 for the promotion flag.
            select.Append("SELECT DISTINCT modele.no_etiquette, article.no_article, marque.no_marque, ");
            select.Append(cmd_mag);
            select.Append(", ");
            select.Append(no_ligne);
            select.Append(", ");
            select.Append(code_ent);

            /*** SOLDES / PROMOTIONS ***/
            if (args.SoldePromotion)
            {
                select.Append(", soldeentete.no_soldeentete, soldeentete.promotion");
            }
            /*** FIN SOLDES / PROMOTIONS ***/

            query.Insert(0, select);

            query.Append(" LEFT JOIN critmod ON (critmod.no_critmod = article.no_critmod)");
            query.Append(" LEFT JOIN modele ON (modele.no_modele = critmod.no_modele)");
            query.Append(" LEFT JOIN marque ON (marque.no_marque = modele.no_marque)");

            /*** SOLDES / PROMOTIONS ***/
            if (args.SoldePromotion)
            {
                // Only non-quarantined price and store entries are joined. A header joins only
                // when it is a store sale currently within its date range; otherwise columns 6 and
                // 7 are null for that row.
                query.Append("LEFT JOIN soldeprix ON (soldeprix.no_article = article.no_article and soldeprix.quarantaine = 0)");
                query.Append("LEFT JOIN soldemagasin ON (soldemagasin.no_soldemagasin = soldeprix.no_soldemagasin and soldemagasin.quarantaine = 0)");
                query.Append("LEFT JOIN soldeentete ON (soldeentete.no_soldeentete = soldemagasin.no_soldeentete AND (soldeentete.quarantaine = 0 AND soldeentete.magasin = TRUE AND CURRENT_DATE BETWEEN soldeentete.date_debut AND soldeentete.date_fin))");
            }
            /*** FIN SOLDES / PROMOTIONS ***/

            query.Append(" WHERE ");
            
            if (detmagasin)
            {
                if (typeBon == MetierMvt.TypeRealMvt.ControleInventaire)
                    query.AppendFormat("((mvtdet.t_typeent = {0} AND mvtmagasin.typeent = {0}) or (mvtdet.t_typeent = {1} AND mvtmagasin.typeent = {1}))", (int)MetierMvt.TypeRealMvt.ControleInventaire, (int)MetierMvt.TypeRealMvt.AControler);
                else
                    query.AppendFormat("mvtdet.t_typeent = {0} AND mvtmagasin.typeent = {0}", (int)typeBon);
            }
            else
            {
                query.Append("true");
            }

            if (args.ForcedQty != null)
            {
                query.AppendFormat(" AND (CASE WHEN ({0}) > 0 THEN {1} ELSE 0 END) > 0", ConfigurationPlanche.GetQtyStringFor(typeBon), args.ForcedQty);
            }
            else
            {
                query.AppendFormat(" AND {0} > 0", ConfigurationPlanche.GetQtyStringFor(typeBon));
            }
                
            UserFilterComponent filterBons = new UserFilterComponent(ctx.Pool, ctx.UserParams);
            filterBons.AddBuiltinCategories();
            filterBons.FilterQuery(query.ToString());

            if (xmlFilterBons != null)
                filterBons.XMLFilter = xmlFilterBons;

            // Restricts the "Etiquettes" filter category to this single format by excluding all
            // values, then including this one.
            if (!String.IsNullOrEmpty(args.RestrictToEtqNo))
            {
                filterBons.ExcludeAll("Etiquettes");
                filterBons.Include("Etiquettes", args.RestrictToEtqNo);
            }

            if (filterBons.SQLFilter != "")
            {
                query.Append(" AND ");
                // The sale tables are joined only when SoldePromotion is set. Swapping their
                // COALESCE quarantine expressions for the literal 0 keeps the filter free of
                // references to those tables.
                string filter = filterBons.SQLFilter
                                          .Replace("COALESCE(soldeentete.quarantaine, 0)", "0")
                                          .Replace("COALESCE(soldemagasin.quarantaine, 0)", "0")
                                          .Replace("COALESCE(soldeprix.quarantaine, 0)", "0");
                query.Append(filter);
            }
                
            // If the generated list is "0" or empty, the restriction is left out and no document
            // filter is applied.
            if (bons != null && StringSQL.GenerationIN(bons) != "0" && StringSQL.GenerationIN(bons).Length > 0)
            {
                query.Append(" AND ");
                query.Append(no_bon);
                query.Append(" IN (");
                query.Append(StringSQL.GenerationIN(bons));
                query.Append(")");
            }
                
            // The same rule applies to the line list: a "0" or empty list adds no line
            // restriction.
            if (lignes != null && StringSQL.GenerationIN(lignes) != "0" && StringSQL.GenerationIN(lignes).Length > 0)
            {
                query.Append(" AND ");
                query.Append(no_ligne);
                query.Append(" IN (");
                query.Append(StringSQL.GenerationIN(lignes));
                query.Append(")");
            }

            if (args.SoldePromotion)
            {
                // In PostgreSQL ascending order puts null headers last, so an article's sale rows
                // are read before its row without a sale. The skip in the callback depends on that
                // order.
                query.Append(" ORDER BY soldeentete.no_soldeentete ASC");  // ORDER BY ... nécessaire quand il y a plusieurs soldes sur un même article, afin de bien prioriser les soldes "magasin" sur les "vitrine"
            }

            var etiqFormats = new HashSet<string>();

            SQLDirectReader plancheReader = new SQLDirectReader(ctx.Pool, query.ToString())
                                     .OnData(delegate(SQLDirectReader reader, SQLReaderResult result)
                                     {
                                        // Articles already placed on a promotion or sale group,
                                        // tracked during this read.
                                        var articlesWithPromo = new HashSet<string>();

                                         while (result.DataReader.Read())
                                         {
                                            reader.CancelCheck();

                                            string noArticle = result.DataReader.GetString(1);
                                            string noEtq = result.DataReader.GetString(0);

                                            // PrintToEtqNo sends every row to that single format,
                                            // overriding the model's own.
                                            if (args.PrintToEtqNo != null)
                                                noEtq = args.PrintToEtqNo;

                                            // Example: format "12" with brand "5", store "3" and a
                                            // promotion gives the key "12-5-3-P".
                                            string key = noEtq;
                                                
                                            if (args.CutAtMarque)
                                                key += "-" + result.DataReader.GetString(2);
                                                
                                            // sendPrepa forces a split by store because
                                            // CreatePrepa accepts only one store per sheet.
                                            if (args.CutAtMagasin || sendPrepa)
                                                key += "-" + result.DataReader.GetString(3);
                                                
                                            if (args.SoldePromotion)
                                            {
                                                // A row with no sale is dropped if the same article
                                                // already got a sale row, so the article is not also
                                                // put on a normal sheet.
                                                if (result.DataReader.GetString(6) == null) //soldeentete (null => pas de promotion/solde associés à cetca)
                                                {
                                                    if (articlesWithPromo.Contains(noArticle))
                                                        continue;
                                                }
                                                else
                                                {
                                                    articlesWithPromo.Add(noArticle);

                                                    // The suffix keeps promotions and sales for the same
                                                    // format on separate sheets.
                                                    if (result.DataReader.GetBoolean(7)) //c'est une promotion
                                                        key += "-P";
                                                    else //c'est un solde
                                                        key += "-S";
                                                }
                                            }

                                            if (!planches.ContainsKey(key)) 
                                            {
                                                // PromoSolde and TypeSolde are filled only here,
                                                // from the row that creates the group.
                                                PlancheResult res = new PlancheResult(noEtq);

                                                if (args.SoldePromotion)
                                                {
                                                    if (result.DataReader.GetString(6) != null)
                                                    {
                                                        if (res.PromoSolde == null)
                                                            res.PromoSolde = new List<string>();

                                                        if (!res.PromoSolde.Contains(result.DataReader.GetString(6)))
                                                            res.PromoSolde.Add(result.DataReader.GetString(6));

                                                        if (result.DataReader.GetBoolean(7)) //c'est une promotion
                                                            res.TypeSolde = "P";
                                                        else //c'est un solde
                                                            res.TypeSolde = "S";
                                                    }
                                                }
                                                
                                                planches.Add(key, res);
                                                etiqFormats.Add(noEtq);
                                            }
                                                
                                            // The sets remove duplicates, so an article or store
                                            // repeated across rows is stored once.
                                            planches[key].Articles.Add(noArticle);
                                            planches[key].Marques.Add(result.DataReader.GetString(2));
                                            planches[key].Magasins.Add(result.DataReader.GetString(3));
                                            planches[key].LignesBons.Add(result.DataReader.GetString(4));
                                            planches[key].CodesBons.Add(result.DataReader.GetString(5));
                                         }
                                     });
            plancheReader.Execute(ctx.ProgressTraitment);

            LibWrapper wMarques = null;

            if (args.CutAtMarque)
            {
                // Brand names are looked up by number; Declare registers every needed number
                // before FetchLibelle is used in the title loop.
                wMarques = new LibWrapper(new ManagedReports.Elements.EMSQLQuery("SELECT marque.no_marque::VARCHAR, '', marque.nom FROM marque"));

                foreach (PlancheResult planche in planches.Values)
                {
                    foreach (string no in planche.Marques)
                    {
                        wMarques.Declare(no);
                    }
                }
            }

            LibWrapper wMags = null;
    
            if (args.CutAtMagasin || sendPrepa)
            {
                // Store codes are loaded under the same condition that later adds the store part
                // of the title.
                wMags = new LibWrapper(new ManagedReports.Elements.EMSQLQuery("SELECT magasin.no_magasin::VARCHAR, '', magasin.code_magasin FROM magasin"));

                foreach (PlancheResult planche in planches.Values)
                {
                    foreach (string no in planche.Magasins)
                    {
                        wMags.Declare(no);
                    }
                }
            }

            var promotions = new HashSet<string>();

            if (args.SoldePromotion)
            {
                // Collects the numbers of non-quarantined headers flagged as promotions.
                plancheReader = new SQLDirectReader(ctx.Pool, "SELECT no_soldeentete FROM soldeentete WHERE promotion = TRUE and quarantaine = 0")
                        .OnData(delegate(SQLDirectReader reader, SQLReaderResult result)
                                {
                                    while (result.DataReader.Read())
                                    {
                                        promotions.Add(result.DataReader.GetString(0));
                                    }
                                });

                plancheReader.Execute(ctx.ProgressTraitment);
            }

            PlancheResult[] values = new PlancheResult[planches.Count];
            planches.Values.CopyTo(values, 0);

            foreach (PlancheResult planche in values)
            {
                // Loads the format's Normal, Solde and Solde2 layouts along with its label text,
                // Libelle.
                Etiquettes etqs = PlancheEtiquettes.LoadEtiquetteFormat(ctx.ProgressTraitment, ctx.Pool, planche.NoEtiq, false);
                
                ConfigurationPlanche plan = new ConfigurationPlanche();

                // The sheet query gets the same document, line and user filters and the same
                // quantity expression as the grouping query, limited to this group's articles. The
                // format number is passed only when PrintToEtqNo does not override it.
                plan.ConstructPlancheMvt(ctx.ProgressTraitment, ctx.UserParams, ctx.Pool, etqs.Normal, typeBon, bons, lignes, planche.Articles, filterBons.XMLFilter, 
                                         args.ForcedQty == null ? null : string.Format("CASE WHEN ({0}) > 0 THEN {1} ELSE 0 END", ConfigurationPlanche.GetQtyStringFor(typeBon), args.ForcedQty), 
                                         args.PrintToEtqNo == null ? planche.NoEtiq : null, planche.PromoSolde, args.Vitrine);
                
                // Sale groups get NoDemarque 1 and the layout matching TypeSolde: Solde2 for "P",
                // Solde for "S", and Normal for any other value.
                if (planche.PromoSolde != null && planche.PromoSolde.Count > 0)
                {
                    plan.NoDemarque = 1;
                    
                    switch (planche.TypeSolde)
                    {
                        case "P": //promo
                            plan.Etiquette = etqs.Solde2;
                            break;
                        case "S": //solde
                            plan.Etiquette = etqs.Solde;
                            break;
                        default:
                            plan.Etiquette = etqs.Normal;
                            break;
                    }
                }
                else
                {
                    plan.Etiquette = etqs.Normal;
                }

                // CreatePlanche runs after Etiquette is chosen so that the sheet uses the selected
                // layout.
                planche.PlancheEtiquette = plan.CreatePlanche(ctx);
                
                StringBuilder titre = new StringBuilder();
                // Title example: "Etq. de <type>, au format <format name in lowercase> / <code> /
                // <code> - MAG <store code> - <BRAND>".
                titre.Append(LoadPack.StringFormat("Etq. de {0}, au format {1}", typeBon.ReturnDescription(), etqs.Libelle.ToLower()));
                
                foreach (string codeBon in planche.CodesBons)
                {
                    titre.Append(" / ");
                    // Document codes are converted with Convert.ToInt64, so a non-numeric code
                    // throws here.
                    titre.Append(ProcedureFormatage.PCode(ctx.UserParams, null, Convert.ToInt64(codeBon)));
                }
                
                if (args.CutAtMagasin || sendPrepa)
                {
                    foreach (string noMag in planche.Magasins)
                    {
                        titre.Append(" - ");
                        titre.Append(LoadPack.StringFormat("MAG {0}", wMags.FetchLibelle(noMag, ctx).Libelle));
                    }
                }
                
                if (args.CutAtMarque)
                {
                    foreach (string noMarque in planche.Marques)
                    {
                        titre.Append(" - ");
                        titre.Append(wMarques.FetchLibelle(noMarque, ctx).Libelle.ToUpper());
                    }
                }
                
                planche.PlancheEtiquette.SetName(titre.ToString());
                
                // Sorting and interleave settings are resolved through args.Get, and the
                // calculation options are copied as given.
                planche.PlancheEtiquette.ConfigurationTravail.SortingStock = args.Get(args.StringTri);
                planche.PlancheEtiquette.ConfigurationTravail.EtiquettesIntercalairesStock = args.Get(args.StringIntercalaire);
                planche.PlancheEtiquette.ConfigurationTravail.CalculOptions = args.PlancheOptions;
            }

            // Runs only after every PlancheEtiquette is configured, since CreatePrepa reads them.
            if (sendPrepa)
                CreatePrepa(ctx, values, args);

            return values;
        }

    }
}
