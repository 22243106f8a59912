/*
 * Checks stock alert rules every n-th daemon tick and marks the articles whose sales breach a
 * rule, then mails the new alerts, one mail per rule. The file also holds the row holder for one
 * rule and a cron task that runs the replenishment computation. EntryPoint loads the active rules
 * into a dictionary. For each rule it deletes alert_article rows whose article no longer matches
 * the rule's filter. It then compares the remaining articles' sales with their stock, writes
 * insert or update instructions, and builds the mail from the lines gathered for that rule. The
 * rule query, the filter component and every operation share one pooled connection, which is
 * released at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using TemplateObjet;

using RepGestionSQL;
using RepGestionBase;
using RepGestionBase.Replication;

using RepCommon;
using logger;

using piu_Systeme.IMail;
using piu_Systeme.Utilitaire;

using LoadResources;
using System.Data;
using Filters;


namespace norteRo.StockMini
{

    /// <summary>
    /// Each call counts one tick, and _NbTicks keeps the count between calls. The same instance
    /// must therefore be reused across ticks for the interval to apply: a fresh instance only runs
    /// when the interval is 1 or less.
    /// </summary>
    public class ScanStockIdealAlerts
    {
        /// <summary>
        /// Supplies the environment, the SQL pool and the mail context for each scan.
        /// </summary>
        private ReplicationDaemon _ParentDaemon;
        /// <summary>
        /// Passed to every query and operation, and CancelCheck is polled for each row read.
        /// </summary>
        private ProgressTraitment _Traitment;
        private int _NbTicks;


        public ScanStockIdealAlerts(ProgressTraitment Traitment, ReplicationDaemon ParentDaemon)
            : base()
        {
            _ParentDaemon = ParentDaemon;
            _Traitment = Traitment;
        }

        /// <summary>
        /// The environment is rebuilt on every call, including skipped ones, because the interval
        /// is read from its user parameters.
        /// </summary>
        public void EntryPoint()
        {
            #region Initialisation

            RepEnvironment Env = _ParentDaemon.CreateEnvironment();
            _NbTicks++;

            // Example with IntervalleVerifAlertesStock = 5: calls 1 to 4 return here, and call 5
            // passes and resets the counter. The scan therefore runs once every five calls; with a
            // value of 1 or less it runs on every call.
            if (_NbTicks > 0 && _NbTicks < Env.UserParams.GetInt32("IntervalleVerifAlertesStock"))
                return;


            _NbTicks = 0;

            // The finally block returns this connection to the pool even when a query, an
            // operation or an unknown alert type throws.
            IDbConnection Connection = Env.Daemon.SqlPool.GetConnection(_Traitment);
            try
            {
                #region Liste des Alertes

                // Rules are keyed by no_alerte; listeAlertes collects the mail lines of the rule
                // being processed.
                Dictionary<string, Alerte> dicoAlertes = new Dictionary<string, Alerte>();
                List<string> listeAlertes = new List<string>();

                // Keeps rules that are not quarantined and are still within nb_jours days of their
                // date; nb_jours = 0 keeps a rule with no end.
                string Query = "SELECT a.no_alerte, a.date, a.filtre, a.nb_jours, a.type_alerte, a.valeur, a.libelle FROM alerte AS a WHERE a.quarantaine = 0 "
                + " AND (a.date + a.nb_jours >= current_date OR a.nb_jours = 0)";
                SQLDirectReader DirectQuery = new SQLDirectReader(Connection, Query);
                // The callback fills dicoAlertes, and the loop below reads the dictionary only
                // after Execute has run.
                DirectQuery.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                {
                    while (SqlDataResult.DataReader.Read())
                    {
                        _Traitment.CancelCheck();

                        Alerte alerte = new Alerte();
                        alerte.date = SqlDataResult.DataReader.GetDateTime(1);
                        alerte.XmlFilter = SqlDataResult.DataReader.GetString(2);
                        alerte.jours = SqlDataResult.DataReader.GetInt32(3);
                        // The alert kind comes from the type_alerte column. The valeur column
                        // holds the ParamsAlerte XML, whose Coefficient sets the threshold.
                        alerte.type = (TypeAlerte)SqlDataResult.DataReader.GetInt32(4);
                        alerte.param = ParamsAlerte.LoadFromXML(SqlDataResult.DataReader.GetString(5));
                        alerte.libelle = SqlDataResult.DataReader.GetString(6);

                        // Add throws on a repeated no_alerte, so rule numbers must be distinct.
                        dicoAlertes.Add(SqlDataResult.DataReader.GetString(0), alerte);
                    }
                };
                DirectQuery.Execute(_Traitment);

                #endregion

                #region Liste des Articles en alertes


                // Each rule is handled in full (cleanup, evaluation, writes and mail) before the
                // next rule starts.
                foreach (KeyValuePair<string, Alerte> kvp in dicoAlertes)
                {
                    string no_alerte = kvp.Key;

                    // première requête : Obtenir nbVente, nombre en stock et no_articles concernés
                    StringBuilder QueryVentes = new StringBuilder();

                    // Columns are read by position below: 0 is the sales sum, 1 the article, 2 the
                    // stock floored at 0, 3 the existing alert_article row, and 4 to 6 the model
                    // code, size label and store name used in the mail line.
                    QueryVentes.Append("SELECT SUM(dv.qt_vte), a.no_article, GREATEST(a.stock, 0), aa.no_alerte_article, m.code_modele, lt.libelle, mag.nom ");
                    QueryVentes.Append("FROM article AS a ");
                    // Only sale lines with maj = 2 dated after the rule's reference date are
                    // counted; an article without such lines keeps its row, with a NULL sum read
                    // as 0 sales.
                    QueryVentes.AppendFormat("LEFT JOIN detvte AS dv ON (a.no_article = dv.no_article AND dv.date_vte > '{0}' AND dv.maj = 2) ", StringSQL.FormatSQLDate(kvp.Value.date));
                    QueryVentes.Append("LEFT JOIN critmod AS c ON (a.no_critmod = c.no_critmod) ");
                    QueryVentes.Append("LEFT JOIN modele AS m ON (c.no_modele = m.no_modele) ");
                    QueryVentes.AppendFormat("LEFT JOIN alerte_article AS aa ON (a.no_article = aa.no_article AND aa.no_alerte = '{0}') ", kvp.Key);
                    QueryVentes.Append("LEFT JOIN libtaille AS lt ON (a.no_libtaille = lt.no_libtaille) ");
                    QueryVentes.Append("LEFT JOIN magasin AS mag ON (a.no_magasin = mag.no_magasin) ");

                    // The component gets the base query before its WHERE clause. SQLFilter is read
                    // only after XMLFilter is set, and an empty SQLFilter adds no condition.
                    FilterComponent fc = new UserFilterComponent(new SqlDirectConnection(Env.Daemon.SqlPool, Connection), Env.UserParams);
                    fc.FilterQuery(QueryVentes.ToString());
                    fc.XMLFilter = kvp.Value.XmlFilter;

                    // Articles already flagged for this rule are left out, so an article gives at
                    // most one mail line per rule while its flag stays set.
                    QueryVentes.Append("WHERE (COALESCE(aa.enAlerte, false) = false) ");
                    if (fc.SQLFilter != "")
                    {
                        QueryVentes.Append(" AND ");
                        QueryVentes.Append(fc.SQLFilter);
                    }
                    // Grouping by every selected column gives one row per article, with its sales
                    // summed.
                    QueryVentes.Append("GROUP BY aa.no_alerte, a.no_article, GREATEST(a.stock, 0), aa.no_alerte_article, m.code_modele, lt.libelle, mag.nom");

                    // 2éme requête : Obtenir les no_alerte_article à supprimer.

                    StringBuilder DelAlerte = new StringBuilder("SELECT DISTINCT no_alerte_article FROM alerte_article AS aa ");
                    DelAlerte.Append("WHERE aa.no_article NOT IN (SELECT a.no_article FROM article AS a ");
                    DelAlerte.Append("LEFT JOIN detvte AS dv ON (a.no_article = dv.no_article) ");
                    DelAlerte.Append("LEFT JOIN critmod AS c ON (a.no_critmod = c.no_critmod) ");
                    DelAlerte.Append("LEFT JOIN modele AS m ON (c.no_modele = m.no_modele) ");
                    DelAlerte.Append("LEFT JOIN libtaille AS lt ON (a.no_libtaille = lt.no_libtaille) ");
                    DelAlerte.Append("LEFT JOIN magasin AS mag ON (a.no_magasin = mag.no_magasin) ");
                    // Picks this rule's alert_article rows whose article no longer matches the
                    // rule's filter (a rule without a filter takes every article, as above).
                    DelAlerte.AppendFormat("WHERE {0}) AND aa.no_alerte = {1}", fc.SQLFilter != "" ? fc.SQLFilter : "true", no_alerte);

                    List<string> noAlerteArtADel = new List<string>();

                    SQLDirectReader DirectQueryForDel = new SQLDirectReader(Env.Daemon.SqlPool, DelAlerte.ToString());
                    DirectQueryForDel.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                    {
                        while (SqlDataResult.DataReader.Read())
                        {
                            noAlerteArtADel.Add(SqlDataResult.DataReader.GetString(0));

                        }
                    };
                    DirectQueryForDel.Execute(_Traitment);

                    // Deletes are sent in batches of 30: with 65 rows to remove, the loop sends 30
                    // and then 30, and the call after the loop sends the last 5.
                    Instructions instrDel = new Instructions();

                    foreach (string noAlerteArticle in noAlerteArtADel)
                    {
                        instrDel.Add(new InstructionDelete("alerte_article", noAlerteArticle));

                        // n instructions d'un coup :
                        if (instrDel.Count > 29)
                        {
                            new Operation() { Instructions = { instrDel } }.TraitementOperation(_Traitment, Env, Connection);

                            instrDel = new Instructions();
                        }
                    }
                    if (instrDel.Count > 0)
                        new Operation() { Instructions = { instrDel } }.TraitementOperation(_Traitment, Env, Connection);

                    Instructions instructionsAlertes = new Instructions();
                    // These field sets are built once per rule. Updates set enalerte and restamp
                    // date_debut with this scan's time. Inserts also carry no_alerte, and
                    // no_article is set for each row.
                    Fields champsUpdate = new Fields();
                    champsUpdate.Add(new Field("enalerte", true));
                    champsUpdate.Add(new Field("date_debut", StringSQL.FormatSQLDateTime(DateTime.Now)));
                    Fields champsInsert = new Fields();
                    champsInsert.Add(new Field("no_alerte", kvp.Key));
                    champsInsert.Add(new Field("date_debut", StringSQL.FormatSQLDateTime(DateTime.Now)));
                    champsInsert.Add(new Field("enalerte", true));

                    SQLDirectReader DirectQueryB = new SQLDirectReader(Env.Daemon.SqlPool, QueryVentes.ToString());
                    DirectQueryB.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                    {
                        while (SqlDataResult.DataReader.Read())
                        {
                            _Traitment.CancelCheck();

                            int ventes = SqlDataResult.DataReader.GetInt32(0);
                            string noArticle = SqlDataResult.DataReader.GetString(1);
                            // Adding back the sales since the rule date gives the stock before
                            // those sales: a floored stock of 6 with 4 sales gives 10.
                            int qte_stock = SqlDataResult.DataReader.GetInt32(2) + ventes;
                            string noAlerteArticle = SqlDataResult.DataReader.GetString(3);
                            // The same champsInsert object is reused for every row: Add replaces
                            // its no_article field, and each InstructionInsert copies the fields.
                            champsInsert.Add(new Field("no_article", noArticle));

                            switch (dicoAlertes[no_alerte].type)
                            {
                                case TypeAlerte.PourcentVentesStock:
                                    // Fires when sales exceed Coefficient times that stock: with
                                    // Coefficient 0.3, 4 > 0.3 × 10 = 3, so it fires.
                                    if (ventes > dicoAlertes[no_alerte].param.Coefficient * qte_stock)
                                    {
                                        listeAlertes.Add(string.Format("Une alerte de type '{0}' a été déclenchée sur le modèle {1} de taille {2} pour le magasin {3}.",
                                            kvp.Value.libelle, SqlDataResult.DataReader.GetString(4), SqlDataResult.DataReader.GetString(5), SqlDataResult.DataReader.GetString(6)));
                                        // A null row number means the article has no alert_article
                                        // row for this rule yet, so one is inserted; otherwise the
                                        // existing row is set back in alert.
                                        if (noAlerteArticle == null)
                                            instructionsAlertes.Add(new InstructionInsert("alerte_article", champsInsert));
                                        else
                                            instructionsAlertes.Add(new InstructionUpdate("alerte_article", champsUpdate, noAlerteArticle));
                                    }
                                    break;
                                case TypeAlerte.PourcentNonVentesStock:
                                    // Fires only from the day after the rule date, and only while
                                    // sales stay below Coefficient times stock: with Coefficient
                                    // 0.5, 4 < 0.5 × 10 = 5, so it fires.
                                    if (DateTime.Today > dicoAlertes[no_alerte].date.Date && ventes < dicoAlertes[no_alerte].param.Coefficient * qte_stock)
                                    {
                                        listeAlertes.Add(string.Format("Une alerte de type '{0}' a été déclenchée sur le modèle {1} de taille {2} pour le magasin {3}.",
                                            kvp.Value.libelle, SqlDataResult.DataReader.GetString(4), SqlDataResult.DataReader.GetString(5), SqlDataResult.DataReader.GetString(6)));
                                        if (noAlerteArticle == null)
                                            instructionsAlertes.Add(new InstructionInsert("alerte_article", champsInsert));
                                        else
                                            instructionsAlertes.Add(new InstructionUpdate("alerte_article", champsUpdate, noAlerteArticle));
                                    }
                                    break;
                                default:
                                    // An unknown type throws from inside the reader callback.
                                    // Rules processed before it keep their writes and mails.
                                    throw (new NotImplementedException("Type d'alerte inconnu"));
                            }
                        }
                    };
                    DirectQueryB.Execute(_Traitment);

                    // Mail is sent per rule, with the lines of that rule only: listeAlertes is
                    // emptied once its mail is sent.
                    if (instructionsAlertes.Count > 0)
                    {
                        // Les alertes générent des messages à envoyer
                        new Operation() { Instructions = { instructionsAlertes } }.TraitementOperation(_Traitment, Env, Connection);

                        // Faire générer le/les mails d'information des alertes
                        ContexteReplicateur Ctx = new ContexteReplicateur(_Traitment, _ParentDaemon.CreateEnvironment(), Connection);
                        // Each instruction is added together with one mail line, so the list is
                        // not empty whenever this mail is built.
                        MetierMsg Message = new MetierMsg(LoadPack.ProductName, LoadPack.Translate("Alertes de stock"));
                        Message.AppendLine(LoadPack.Translate("Bonjour,"));
                        Message.AppendLine("");
                        Message.AppendLine(LoadPack.Translate("Vous recevez ce message pour vous prévenir que de nouvelles alertes de stock ont été déclenchées dont voici la liste :"));
                        foreach (string msg in listeAlertes)
                        {
                            Message.AppendLine(msg);
                        }
                        Message.AppendLine(LoadPack.StringFormat("Si vous ne souhaitez plus recevoir ce type de message désabonnez vous de la liste '{0}'", 
                            EnumDescription.ReturnDescription(TypeInfoSyst.debit_Stock)));
                        
                        // The same debit_Stock value selects the send list and names the list in
                        // the unsubscribe line above.
                        Message.SystemSend(Ctx, TypeInfoSyst.debit_Stock);
                        listeAlertes.Clear();
                    }
                }

            }
            #endregion

                #endregion
            finally
            {
                Env.Daemon.SqlPool.Delock(Connection);
            }

        }
    }

    /// <summary>
    /// One rule row from the alerte table, used by the evaluation loop; every field the loop uses
    /// is overwritten from the row read.
    /// </summary>
    internal class Alerte
    {
        public DateTime date = DateTime.Now;
        public int jours;
        public TypeAlerte type;
        public ParamsAlerte param;
        public string XmlFilter = "";
        public string libelle = "";
    }
    /// <summary>
    /// Runs ManageReappro with this task's configured ReapproArgs and reports the outcome in
    /// OutArgs.Message.
    /// </summary>
    public class TacheCronReappro : CronTacheWithArgs<ReapproArgs>
    {
        protected override void Run(ContexteReplicateur ctx, CronTache.CronTacheRunOutArgs OutArgs)
        {
            OutArgs.IsError = false;

            ManageReappro Reappro = new ManageReappro(ctx.RepEnvironment);
            Reappro.Arguments = _Configuration;
            // OutArgs is attached as the Tag of the computation.
            Reappro.Tag = OutArgs;

            // Each generated transfer or order appends one line to the output message.
            Reappro.CreateTransfert += delegate(ManageReappro Source, ManageReappro.CreateTransfertEventArgs Args)
            {
                OutArgs.Message += LoadPack.StringFormat("* le bon de transfert {0} a été généré dans la collection {1}.",
                                                Args.CodeTransfert, Args.Collection) + "\n";
            };

            Reappro.CreateCde += delegate(ManageReappro Source, ManageReappro.CreateCdeEventArgs Args)
            {

                OutArgs.Message += LoadPack.StringFormat("* le bon de commande {0} a été généré dans la collection {1}.",
                                               Args.CodeCommande.FormatNoInterne(), Args.Collection) + "\n";
            };


            Reappro.ComputeReappro(ctx);
            // Both checks below assign rather than append, so in these two cases the message
            // becomes a single sentence and any appended lines are dropped.
            if (!Reappro.ReapproNeeded)
            {
                OutArgs.Message = LoadPack.Translate("Aucun article n'a besoin d'être réapprovisionné.");
            }
            else if (!(Reappro.Transferts || Reappro.Commandes))
            {
                OutArgs.Message = LoadPack.Translate("Aucun article n'a pu être réapprovisionné.");
            }
        }
    }
}
