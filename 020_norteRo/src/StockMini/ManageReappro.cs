/*
 * Computes store restocking for articles that fall below their alert stock, and turns the result
 * into stock transfers and supplier orders. ComputeReappro runs a fixed sequence: read depot
 * codes, load the articles needing stock, load every store's article for the same critmods, rank
 * receiving and emitting stores, deduct quantities still open on unreplicated orders, generate
 * transfers, and order what transfers left short. The steps share StockArticle objects through
 * dictionaries keyed by ArticleKey and then by store number. Each step mutates quantities the next
 * one reads, so the order matters. Callers learn of created documents through the CreateTransfert
 * and CreateCde events.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

using TemplateObjet;
using TemplateObjet.ParamsControl;

using RepGestionBase;
using RepGestionSQL;
using RepCommon;

using norteRo.Metier.Mouvement;

using Filters;

using logger;

using Npgsql;

using LoadResources;

namespace norteRo.StockMini
{
    /// <summary>
    /// Each instance holds the state of one computation. _ArtRPrioritaires, _ArtEPrioritaires,
    /// _Articles and _ArtsAlreadySupplying are filled during ComputeReappro and never cleared, so a
    /// second run on the same instance still sees entries from the first.
    /// </summary>
    public class ManageReappro
    {
        private RepEnvironment _Environment;

        private const int _LignesBlocInstructions = 10;

        private string NomReappro = LoadResources.LoadPack.Translate("Réappro.\nsur stocks d'alerte");

        /// <summary>
        /// Run settings read by every step. The Arguments setter replaces the whole object, so it
        /// must be set before ComputeReappro.
        /// </summary>
        private ReapproArgs _Args = new ReapproArgs();
        private Dictionary<string, bool> _NoArtsNeedingReappro;
        /// <summary>
        /// Articles to restock, keyed by critmod and size, then by store number. AddNewArticle
        /// fills it from LoadArticles; a later row for the same key and store replaces the earlier
        /// one.
        /// </summary>
        private Dictionary<ArticleKey, Dictionary<string, StockArticle>> _ArtsNeedingReappro = new Dictionary<ArticleKey, Dictionary<string, StockArticle>>();
        /// <summary>
        /// Every store's article for the critmods in _No_Critmods, keyed the same way. These are
        /// the candidates that can send stock, built by LoadArticlesReappro with new StockArticle
        /// objects.
        /// </summary>
        private Dictionary<ArticleKey, Dictionary<string, StockArticle>> _ArtsSupplyingReappro = new Dictionary<ArticleKey, Dictionary<string, StockArticle>>();
        /// <summary>
        /// Articles by article number, where the first object added wins; LoadArticles adds before
        /// LoadArticlesReappro. Smoothing and the depot pass look up depot articles here through
        /// No_Article_Depot.
        /// </summary>
        private Dictionary<string, StockArticle> _Articles = new Dictionary<string, StockArticle>();
        /// <summary>
        /// DonneeArt table handed to each StockArticle. LoadArticles creates it anew, so
        /// LoadArticlesReappro must run after it to share the same table.
        /// </summary>
        private Dictionary<string, DonneeArt> _DicArticle;

        /// <summary>
        /// Receivers that got a priority rank (OrdrePrio) in PrepareArtToReappro. Only these take
        /// part in transfers and orders.
        /// </summary>
        private Dictionary<ArticleKey, Dictionary<string, StockArticle>> _ArtRPrioritaires = new Dictionary<ArticleKey, Dictionary<string, StockArticle>>();
        /// <summary>
        /// Emitters that got a priority rank. Only these are scanned as sources in the transfer
        /// passes.
        /// </summary>
        private Dictionary<ArticleKey, Dictionary<string, StockArticle>> _ArtEPrioritaires = new Dictionary<ArticleKey, Dictionary<string, StockArticle>>();
        /// <summary>
        /// Distinct critmods of the articles to restock, collected in PrepareArtToReappro. It
        /// limits the emitter query to an IN list and is passed to the automatic and saved priority
        /// calculations.
        /// </summary>
        private List<string> _No_Critmods = new List<string>();
        /// <summary>
        /// Brand number to supplier numbers, read from lienfourmarque; GenerateCommandes uses the
        /// first entry. For brands with several suppliers, ComputeReappro may replace the list with
        /// the single active supplier of highest priority.
        /// </summary>
        private Dictionary<string, List<string>> _MarqFourns = new Dictionary<string, List<string>>();
        /// <summary>
        /// In ComputeReappro, Cde skips transfers and Tra skips orders, while Both runs both. The
        /// long names are aliases with the same values.
        /// </summary>
        public enum MethReappro { Tra, Cde, Both, Transfert = Tra, Commande = Cde, TransferCommande = Both }
        /// <summary>
        /// How a safety reserve is added on top of the minimum: none, a fixed number of units, or a
        /// percentage of StockIdeal rounded up. The long names are aliases.
        /// </summary>
        public enum StockSecu { Aucun, Fixe, Pourcentage, SecuFixe = Fixe, SecuPourcent = Pourcentage }
        /// <summary>
        /// Set only when GenerateTransferts hands at least one transfer line to the import.
        /// </summary>
        private bool _Transferts = false;
        public object Tag;
        /// <summary>
        /// Raised after the order transaction commits, once for each order that was not skipped by
        /// the franco check.
        /// </summary>
        public event CreateCdeEventHandler CreateCde = null;
        /// <summary>
        /// Raised for each movement code produced by the transfer import, together with the
        /// collection label.
        /// </summary>
        public event CreateTransfertEventHandler CreateTransfert = null;
        public ReapproArgs Arguments
        {
            get { return _Args; }
            set { _Args = value; }
        }
        /// <summary>
        /// False until LoadArticles keeps at least one article. ComputeReappro stops right after
        /// loading while it is false.
        /// </summary>
        public bool ReapproNeeded
        {
            get { return _ArtsNeedingReappro.Count > 0; }
        }
        /// <summary>
        /// Emitting article number to the quantity still open on unreplicated orders.
        /// CheckExistingTransferts subtracts it from the emitters' Stock and QteDispo.
        /// </summary>
        private Dictionary<string, int> _ArtsAlreadySupplying = new Dictionary<string, int>();

        public bool Transferts
        {
            get { return _Transferts; }
        }

        /// <summary>
        /// Depot numbers read from magasin.code_depot. In the automatic and saved priority modes,
        /// PrepareArtToReappro never ranks these stores as receivers.
        /// </summary>
        private List<string> _MagasinsExcluPrio = new List<string>();
        /// <summary>
        /// Set after each order is saved, before the commit. It can therefore be true even when the
        /// transaction is rolled back afterwards.
        /// </summary>
        private bool _Commandes = false;
        public bool Commandes
        {
            get { return _Commandes; }
        }

        public ManageReappro(RepEnvironment Environment)
        {
            _Environment = Environment;
        }

        /// <summary>
        /// SQL fragment with the sales start date as {0}: the non-negative stock plus every sale
        /// from that date up to yesterday, floored at 0. When no sale row matches, SUM yields NULL
        /// and so does the addition; GREATEST ignores NULLs in PostgreSQL, so the result is 0.
        /// </summary>
        private static string rechercheVente = "GREATEST(GREATEST(a.stock, 0) + (SELECT SUM(d.qt_vte) FROM detvte AS d WHERE date_vte >= '{0}' AND date_vte < now()::date AND d.no_article = a.no_article), 0)";
        /// <summary>
        /// Builds the shared SELECT with all its joins but no WHERE, so callers must append one.
        /// a_stock is stock minus qrev, floored at 0. With Args null, sales mode is off and the
        /// movement flag uses the any-movement test.
        /// </summary>
        public static string GetBaseQuery(IParamsValues UserParams, ReapproArgs Args)
        {
            StringBuilder sbq = new StringBuilder();
            // LoadArticles and LoadArticlesReappro read these column aliases by name, so renaming
            // one breaks both readers.
            sbq.Append("SELECT a.no_article AS a_no_article, a.no_libtaille AS a_no_libtaille, a.no_critmod AS a_no_critmod, ");
            sbq.Append("a.no_magasin AS a_no_magasin, GREATEST(a.stock - a.qrev, 0) AS a_stock, ");
            // In sales mode, a_mini becomes the rechercheVente expression for DateVte, and a_cde
            // is 0, so no pending quantity is deducted from the need.
            if (Args != null && Args.Vente)
            {
                sbq.Append("0 AS a_cde, ");
                sbq.AppendFormat(rechercheVente, RepCommon.StringSQL.FormatSQLDate(Args.DateVte));
            }
            else
            {
				// Otherwise a_cde is the sum of cde, qcip and qtrarep, which LoadArticles deducts
				// from the need, and the minimum is qsm.
				sbq.Append("(a.cde + a.qcip + a.qtrarep) AS a_cde, ");
                sbq.Append("a.qsm");
            }
            sbq.Append(" AS a_mini");
            sbq.Append(", mod.no_marque AS marq_no_marque, ");
            sbq.Append("a.pa AS a_pa, a.pa_hc AS a_pa_hc, a.pva AS p_pv, a.pvaht AS p_pvht,  ");
            sbq.Append("l.libelle AS l_libelle, l.ordre AS l_ordre, l.no_grille_taille AS l_no_grilletaille, ");
            // art_depot is the article with the same critmod and size in the store's depot
            // (magasin.code_depot). It is NULL when the depot has no such article.
            sbq.Append("a2.no_article AS art_depot, ");
            // a_asmvt is true when any article of the same critmod in the same store has a
            // non-zero std, qlv, qrc or qvt. With MvtVenteUnique it is instead true when the
            // summed qvt reaches NbVente; for example, NbVente 3 with qvt 1 and 2 gives true.
            if (Args == null || (Args != null && !Args.MvtVenteUnique))
                sbq.Append("(SELECT (bool_or(aa.std <> 0) or bool_or(aa.qlv <> 0) or bool_or(aa.qrc <> 0) or bool_or(aa.qvt <> 0)) FROM article AS aa WHERE aa.no_critmod = a.no_critmod AND aa.no_magasin = a.no_magasin) as a_asmvt ");
            else
                sbq.AppendFormat("(SELECT sum(aa.qvt) >= {0} FROM article AS aa WHERE aa.no_critmod = a.no_critmod AND aa.no_magasin = a.no_magasin) as a_asmvt ", Args.NbVente);
            sbq.Append("FROM article AS a LEFT JOIN critmod AS c ON (a.no_critmod = c.no_critmod) ");
            sbq.Append("LEFT JOIN magasin AS mag ON (a.no_magasin = mag.no_magasin) ");
            // The left self-join keeps every row even without a depot article. When code_depot is
            // the store itself, art_depot is the row's own article, a case LoadArticles clears.
            sbq.Append("LEFT JOIN article AS a2 ON (a.no_critmod = a2.no_critmod AND a.no_libtaille = a2.no_libtaille AND a2.no_magasin = mag.code_depot) ");
            sbq.Append("LEFT JOIN modele AS mod ON (mod.no_modele = c.no_modele) ");
            sbq.Append("LEFT JOIN libtaille AS l ON (a.no_libtaille = l.no_libtaille) ");
            sbq.Append("LEFT JOIN taxe AS tax1 ON (mod.no_groupe_taxe = tax1.no_groupe_taxe AND mag.no_pays = tax1.no_pays AND tax1.ordre = 1) ");
            sbq.Append("LEFT JOIN tauxtaxe AS tt1 ON (tt1.no_taxe = tax1.no_taxe AND ");
            // Tax rates must be valid today and have quarantaine 0. tax1 takes the tax of order 1
            // and tax2 the tax of order 10, for the model's tax group and the store's country.
            sbq.AppendFormat("tt1.date_debut <= '{1}' AND tt1.date_fin >= '{1}' AND tt1.no_taxe = tax1.no_taxe AND tt1.quarantaine = '{0}') ", 0, StringSQL.FormatSQLDate(DateTime.Now));
            sbq.Append("LEFT JOIN taxe AS tax2 ON (mod.no_groupe_taxe = tax2.no_groupe_taxe AND mag.no_pays = tax2.no_pays AND tax2.ordre = 10) ");
            sbq.Append("LEFT JOIN tauxtaxe AS tt2 ON (tt2.no_taxe = tax2.no_taxe AND ");
            sbq.AppendFormat("tt2.date_debut <= '{1}' AND tt2.date_fin >= '{1}' AND tt2.no_taxe = tax2.no_taxe AND tt2.quarantaine = '{0}') ", 0, StringSQL.FormatSQLDate(DateTime.Now));
            return sbq.ToString();
        }
        /// <summary>
        /// Appends to the base query the threshold filter plus the caller's condition. The
        /// condition must be plain SQL without a leading AND; an empty string adds nothing.
        /// </summary>
        public string GetQuery(string condition)
        {
            StringBuilder bq = new StringBuilder();
            bq.Append(GetBaseQuery(this._Environment.UserParams, _Args));

            // sousselect is the threshold expression compared with stock: qsm by default, the
            // sales expression in sales mode, or the forced minimum.
            string sousselect = "a.qsm";
            if (_Args.Vente)
            {
                sousselect = string.Format(rechercheVente, RepCommon.StringSQL.FormatSQLDate(_Args.DateVte));
            }
            else
            {
                // In the SQL, a forced minimum replaces qsm only when it is above 0, while
                // LoadArticles applies it from 0 upward. With ForcedStockMini 0, rows are still
                // selected against qsm, and their loaded ideal then becomes 0.
                if ((!_Args.LissageStockMini && _Args.ForcedStockMini > 0) || (_Args.LissageStockMini && sousselect == "0"))
                {
                    sousselect = _Args.ForcedStockMini.ToString();
                }
            }
            bq.Append("WHERE ");
            // Without smoothing or sales mode, a row is kept only when its stock is under the
            // threshold plus the reserve. With qsm 10, Fixe 2 keeps stock up to 11, and
            // Pourcentage 20 keeps stock under ceil(10 + 10 * 20 / 100.0) = 12, so also up to 11.
            if (!_Args.Lissage && !_Args.Vente)
            {
                switch (_Args.StockSecuType)
                {
                    case StockSecu.Aucun:
                        if (_Args.Lissage || _Args.Vente)
                        {
                            bq.AppendFormat("true ");
                        }
                        else
                        {
                            bq.AppendFormat("GREATEST(a.stock, 0) < {0} ", sousselect);
                        }

                        break;
                    case StockSecu.Fixe:
                        bq.AppendFormat("(GREATEST(a.stock, 0) < {0} + {1} )", sousselect, _Args.StockSecuValue);
                        break;
                    case StockSecu.Pourcentage:
                        bq.AppendFormat("(GREATEST(a.stock, 0) < ceil({0} + {0} * {1} / 100.0)) ", sousselect, _Args.StockSecuValue);
                        break;
                }
            }
            else
            {
                // Smoothing and sales mode select every row here. LoadArticles then keeps those
                // with a positive need, or all of them when smoothing.
                bq.AppendFormat("true ", new object[0]);
            }
            if (!_Args.Vente)
            {
                // Unless the forced mode is on, only articles with a positive qsm are considered.
                if (!_Args.ForceStockMiniWhen0)
                {
                    bq.Append("AND a.qsm > 0 ");
                }
                // In forced mode, a ForceStockMiniInfA above 0 further limits the rows to a qsm
                // strictly below it.
                if (_Args.ForceStockMiniWhen0 && _Args.ForceStockMiniInfA > 0)
                {
                    string truc = string.Format("AND a.qsm < {0} ", _Args.ForceStockMiniInfA);
                    bq.Append(truc);
                }
            }
            if (condition != "")
            {
                bq.Append("AND ");
                bq.Append(condition);
            }
            return bq.ToString();
        }
        /// <summary>
        /// Collects each distinct depot number referenced by stores into _MagasinsExcluPrio,
        /// skipping null, empty and "0" values.
        /// </summary>
        private void CheckDepots(ProgressTraitment LoadingTraitment, ISqlConnectionsPool SqlPool)
        {
            SQLDirectReader readerDepot = new SQLDirectReader(SqlPool, "SELECT code_depot FROM magasin");
            readerDepot.DatasTraitment += (Reader, SqlDataResult) =>
            {
                while (SqlDataResult.DataReader.Read())
                {
                    string nomag = SqlDataResult.DataReader.GetString(0);
                    if (nomag != null)
                    {
                        if (nomag != "0")
                        {
                            if (nomag != "")
                            {
                                if (!_MagasinsExcluPrio.Contains(nomag))
                                {
                                    _MagasinsExcluPrio.Add(nomag);
                                }
                            }
                        }
                    }
                }
            };
            readerDepot.Execute(LoadingTraitment);
        }
        /// <summary>
        /// Runs GetQuery with the user filter and turns each row into a StockArticle with its need,
        /// reserve and surplus. The handler resets _ArtsNeedingReappro, _NoArtsNeedingReappro and
        /// _DicArticle before reading, so only this read populates them.
        /// </summary>
        private void LoadArticles(ProgressTraitment LoadingTraitment, ISqlConnectionsPool SqlPool, string Condition)
        {
            SQLDirectReader reader = new SQLDirectReader(SqlPool, this.GetQuery(Condition));
			reader.QueryTimeOut = 1800000;
            reader.DatasTraitment += (Reader, SqlDataResult) =>
            {
                _ArtsNeedingReappro.Clear();
                _NoArtsNeedingReappro = new Dictionary<string, bool>();
                _DicArticle = new Dictionary<string, DonneeArt>();

                while (SqlDataResult.DataReader.Read())
                {
                    Reader.CancelCheck();
                    StockArticle SArt = new StockArticle(
                        new ArticleKey(
                            SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("a_no_critmod")),
                            SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("a_no_libtaille"))
                            ),
                        SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("a_no_article")),
                        _DicArticle,
                        SqlDataResult.DataReader.GetInt32(SqlDataResult.DataReader.GetOrdinal("l_ordre"))
                        );
                    SArt.Stock = SqlDataResult.DataReader.GetInt32(SqlDataResult.DataReader.GetOrdinal("a_stock"));
                    SArt.StockIdeal = SqlDataResult.DataReader.GetInt32(SqlDataResult.DataReader.GetOrdinal("a_mini"));
                    // The forced minimum overrides the loaded one when smoothing of the minimum is
                    // off and the forced value is 0 or more. With that smoothing on, it overrides
                    // only where the loaded minimum is 0. StockIdealOrigin keeps the value before
                    // smoothing or depot rules lower StockIdeal.
                    if ((!_Args.LissageStockMini && _Args.ForcedStockMini >= 0) || (_Args.LissageStockMini && SArt.StockIdeal == 0))
                    {
                        SArt.StockIdeal = _Args.ForcedStockMini;
                    }
                    SArt.StockIdealOrigin = SArt.StockIdeal;
                    // Only a positive pending quantity is recorded. A value of 0 or below leaves
                    // QteAlreadyOrdered unchanged.
                    if (SqlDataResult.DataReader.GetInt32(SqlDataResult.DataReader.GetOrdinal("a_cde")) > 0)
                    {
                        SArt.QteAlreadyOrdered = SqlDataResult.DataReader.GetInt32(SqlDataResult.DataReader.GetOrdinal("a_cde"));
                    }
                    SArt.PA = SqlDataResult.DataReader.GetDecimal(SqlDataResult.DataReader.GetOrdinal("a_pa"));
                    SArt.PAHC = SqlDataResult.DataReader.GetDecimal(SqlDataResult.DataReader.GetOrdinal("a_pa_hc"));
                    SArt.PV = SqlDataResult.DataReader.GetDecimal(SqlDataResult.DataReader.GetOrdinal("p_pv"));
                    SArt.PVHT = SqlDataResult.DataReader.GetDecimal(SqlDataResult.DataReader.GetOrdinal("p_pvht"));
                    SArt.NoMarque = SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("marq_no_marque"));
                    SArt.No_Article_Depot = SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("art_depot"));
                    SArt.No_Magasin = SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("a_no_magasin"));
                    SArt.SansMouvement = SqlDataResult.DataReader.GetBoolean(SqlDataResult.DataReader.GetOrdinal("a_asmvt"));
                    // An article that is itself the depot article has no separate depot to draw
                    // from, so the depot pass and smoothing treat it as having none.
                    if (SArt.No_Article_Depot == SArt.NoArticle)
                    {
                        SArt.No_Article_Depot = null;
                    }
                    // Percentage example: StockIdeal 7 with value 15 gives ceil(7 * 15 / 100.0) =
                    // ceil(1.05) = 2 units of reserve.
                    switch (_Args.StockSecuType)
                    {
                        case StockSecu.Aucun:
                            SArt.QteReserve = 0;
                            break;
                        case StockSecu.Fixe:
                            SArt.QteReserve = _Args.StockSecuValue;
                            break;
                        case StockSecu.Pourcentage:
                            SArt.QteReserve = Convert.ToInt32(Math.Ceiling(SArt.StockIdeal * _Args.StockSecuValue / 100.0));
                            break;
                    }
                    // With the SansMouvement option, rows whose a_asmvt is false need nothing.
                    // Otherwise need = ideal + reserve - stock - already ordered; for example, 10
                    // + 2 - 4 - 3 = 5.
                    if (_Args.SansMouvement && !SArt.SansMouvement)
                    {
                        SArt.QteNeeded = 0;
                    }
                    else
                    {
                        SArt.QteNeeded = SArt.StockIdeal + SArt.QteReserve - SArt.Stock - SArt.QteAlreadyOrdered;
                    }
                    // QteDispo is the surplus over ideal plus reserve, and it is negative for
                    // short articles: 4 - (10 + 2) = -8 in the same example.
                    SArt.QteDispo = SArt.Stock - (SArt.StockIdeal + SArt.QteReserve);
                    // Only articles with a positive need are kept, except in smoothing mode, which
                    // keeps every row so its stock can be pooled and redistributed.
                    if (SArt.QteNeeded > 0 || _Args.Lissage)
                    {
                        this.AddNewArticle(SArt);
                        if (!_Articles.ContainsKey(SArt.NoArticle))
                        {
                            _Articles.Add(SArt.NoArticle, SArt);
                        }
                        if (!_NoArtsNeedingReappro.ContainsKey(SArt.NoArticle))
                        {
                            _NoArtsNeedingReappro.Add(SArt.NoArticle, false);
                        }
                    }
                }
            };
            reader.Execute(LoadingTraitment);
        }
        /// <summary>
        /// Builds the emitter query limited to the critmods in _No_Critmods. With Condition true,
        /// it also keeps only stock above qsm plus the reserve. The shown caller passes false, so
        /// every store's article of those critmods is returned.
        /// </summary>
        public string GetQueryArtReappro(bool Condition)
        {
            StringBuilder bq = new StringBuilder();
            bq.Append(GetBaseQuery(this._Environment.UserParams, _Args));
            bq.AppendFormat(
                "WHERE a.no_critmod IN ({0}) ",
                RepCommon.StringSQL.GenerationIN(_No_Critmods)
                );
            if (Condition)
            {
                bq.Append("AND ");
                switch (_Args.StockSecuType)
                {
                    case StockSecu.Aucun:
                        bq.Append("GREATEST(a.stock, 0) > a.qsm ");
                        break;
                    case StockSecu.Fixe:
                        bq.AppendFormat("(GREATEST(a.stock, 0) > a.qsm + {0}) ", _Args.StockSecuValue);
                        break;
                    case StockSecu.Pourcentage:
                        bq.AppendFormat("(GREATEST(a.stock, 0) > a.qsm * {0}) ", _Args.StockSecuValue / 100);
                        break;
                }
            }
            return bq.ToString();
        }
        /// <summary>
        /// Loads every store's article for the collected critmods as potential emitters. It
        /// computes the same quantities as LoadArticles, except that it neither records the pending
        /// quantity nor clears a depot self-reference. It then loads each brand's suppliers.
        /// </summary>
        private void LoadArticlesReappro(ProgressTraitment LoadingTraitment, ISqlConnectionsPool SqlPool)
        {
            SQLDirectReader reader = new SQLDirectReader(SqlPool, this.GetQueryArtReappro(false));
            reader.DatasTraitment += (Reader, SqlDataResult) =>
            {
                // Cleared first, so only this read fills the emitter map.
                _ArtsSupplyingReappro.Clear();
                while (SqlDataResult.DataReader.Read())
                {
                    Reader.CancelCheck();
                    ArticleKey newKey = new ArticleKey(
                            SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("a_no_critmod")),
                            SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("a_no_libtaille"))
                            );
                    StockArticle SArt = new StockArticle(
                        newKey,
                        SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("a_no_article")),
                        _DicArticle,
                        SqlDataResult.DataReader.GetInt32(SqlDataResult.DataReader.GetOrdinal("l_ordre"))
                        );
                    SArt.Stock = SqlDataResult.DataReader.GetInt32(SqlDataResult.DataReader.GetOrdinal("a_stock"));
                    int tempMini = SqlDataResult.DataReader.GetInt32(SqlDataResult.DataReader.GetOrdinal("a_mini"));
                    // Same override rule for the forced minimum as in LoadArticles.
                    if ((!_Args.LissageStockMini && _Args.ForcedStockMini >= 0) || (_Args.LissageStockMini && tempMini == 0))
                    {
                        tempMini = _Args.ForcedStockMini;
                    }
                    SArt.StockIdeal = tempMini;
                    SArt.StockIdealOrigin = SArt.StockIdeal;
                    SArt.PA = SqlDataResult.DataReader.GetDecimal(SqlDataResult.DataReader.GetOrdinal("a_pa"));
                    SArt.PAHC = SqlDataResult.DataReader.GetDecimal(SqlDataResult.DataReader.GetOrdinal("a_pa_hc"));
                    SArt.PV = SqlDataResult.DataReader.GetDecimal(SqlDataResult.DataReader.GetOrdinal("p_pv"));
                    SArt.PVHT = SqlDataResult.DataReader.GetDecimal(SqlDataResult.DataReader.GetOrdinal("p_pvht"));
                    SArt.NoMarque = SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("marq_no_marque"));
                    SArt.No_Article_Depot = SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("art_depot"));
                    SArt.No_Magasin = SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("a_no_magasin"));
                    SArt.SansMouvement = SqlDataResult.DataReader.GetBoolean(SqlDataResult.DataReader.GetOrdinal("a_asmvt"));
                    switch (_Args.StockSecuType)
                    {
                        case StockSecu.Aucun:
                            SArt.QteReserve = 0;
                            break;
                        case StockSecu.Fixe:
                            SArt.QteReserve = _Args.StockSecuValue;
                            break;
                        case StockSecu.Pourcentage:
                            SArt.QteReserve = Convert.ToInt32(Math.Ceiling(SArt.StockIdeal * _Args.StockSecuValue / 100.0));
                            break;
                    }
                    if (_Args.SansMouvement && !SArt.SansMouvement)
                    {
                        SArt.QteNeeded = 0;
                    }
                    else
                    {
                        SArt.QteNeeded = SArt.StockIdeal + SArt.QteReserve - SArt.Stock - SArt.QteAlreadyOrdered;
                    }
                    SArt.QteDispo = SArt.Stock - (SArt.StockIdeal + SArt.QteReserve);

                    // A later row for the same key and store replaces the earlier one.
                    if (_ArtsSupplyingReappro.ContainsKey(newKey))
                    {
                        if (_ArtsSupplyingReappro[newKey].ContainsKey(SArt.No_Magasin))
                        {
                            _ArtsSupplyingReappro[newKey][SArt.No_Magasin] = SArt;
                        }
                        else
                        {
                            _ArtsSupplyingReappro[newKey].Add(SArt.No_Magasin, SArt);
                        }
                    }
                    else
                    {
                        Dictionary<string, StockArticle> dico = new Dictionary<string, StockArticle>();
                        dico.Add(SArt.No_Magasin, SArt);
                        _ArtsSupplyingReappro.Add(newKey, dico);
                    }
                    // Articles already added by LoadArticles keep their earlier object in
                    // _Articles.
                    if (!_Articles.ContainsKey(SArt.NoArticle))
                    {
                        _Articles.Add(SArt.NoArticle, SArt);
                    }
                }
            };
            reader.Execute(LoadingTraitment);

            // Chargement des marques et de leur fournisseurs principaux

            string queryMarq = "SELECT DISTINCT lfm.no_marque AS lfm_nomarq, lfm.no_fournisseur AS lfm_nofourn FROM lienfourmarque AS lfm LEFT JOIN marque AS m ON (m.no_marque = lfm.no_marque)";
            // DISTINCT makes each brand-supplier pair appear once. There is no ORDER BY, so a
            // brand's first supplier depends on the row order the database returns.
            SQLDirectReader readerMarq = new SQLDirectReader(SqlPool, queryMarq);
            readerMarq.DatasTraitment += (Reader, SqlDataResult) =>
            {
                _MarqFourns.Clear();
                while (SqlDataResult.DataReader.Read())
                {
                    Reader.CancelCheck();
                    string nomarq = SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("lfm_nomarq"));
                    string nofourn = SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("lfm_nofourn"));
                    if (!this._MarqFourns.ContainsKey(nomarq))
                    {
                        this._MarqFourns.Add(nomarq, new List<string>());
                    }
                    this._MarqFourns[nomarq].Add(nofourn);
                }
            };
            readerMarq.Execute(LoadingTraitment);
        }
        /// <summary>
        /// Adds or replaces the entry for the article's key and store in _ArtsNeedingReappro. An
        /// empty critmod or size number is rejected with ArgumentException before anything is
        /// stored.
        /// </summary>
        internal void AddNewArticle(StockArticle Art)
        {
            if (Art.Key.NoCritmod == "")
            {
                throw new ArgumentException(LoadPack.Translate("Le numéro de Critmod ne peut pas être nul !"), "Art.Key.NoCritmod");
            }
            if (Art.Key.NoLibTaille == "")
            {
                throw new ArgumentException(LoadPack.Translate("Le numéro de LibTaille ne peut pas être nul !"), "Art.Key.NoLibTaille");
            }
            if (_ArtsNeedingReappro.ContainsKey(Art.Key))
            {
                if (_ArtsNeedingReappro[Art.Key].ContainsKey(Art.No_Magasin))
                {
                    _ArtsNeedingReappro[Art.Key][Art.No_Magasin] = Art;
                }
                else
                {
                    _ArtsNeedingReappro[Art.Key].Add(Art.No_Magasin, Art);
                }
            }
            else
            {
                Dictionary<string, StockArticle> dic = new Dictionary<string, StockArticle>();
                dic.Add(Art.No_Magasin, Art);
                _ArtsNeedingReappro.Add(Art.Key, dic);
            }
        }
        /// <summary>
        /// Runs the whole computation. The steps must stay in this order because each one reads
        /// quantities written by the previous ones, and orders only cover receivers still short
        /// after transfers.
        /// </summary>
        public void ComputeReappro(ContexteReplicateur ctx)
        {
            ProgressTraitment LoadingTraitment = ctx.ProgressTraitment;
            ISqlConnectionsPool SqlPool = ctx.Pool;

            ProgressStats Stats = LoadingTraitment.Stats;
            // Five progress steps are declared, indexed 0 to 4 by the ChangeToStep calls below.
            Stats.ClearSteps();
            Stats.AddStep(new ProgressStep("Traitement", "", true));
            Stats.AddStep(new ProgressStep("Traitement", "", true));
            Stats.AddStep(new ProgressStep("Traitement", "", true));
            Stats.AddStep(new ProgressStep("Traitement", "", true));
            Stats.AddStep(new ProgressStep("Traitement", "", true));
            Stats.ChangeToStep(0, 3);
            Stats.CurrentNbMade++;

            // The user filter is built from the stored XML filter against the base query's
            // columns. Its SQL text is appended to the article query as an extra condition.
            UserFilterComponent Filter = new UserFilterComponent(_Environment.Daemon.SqlPool, _Environment.UserParams, "");
            Filter.FilterQuery(GetBaseQuery(_Environment.UserParams, _Args));
            Filter.XMLFilter = _Args.XMLFilter;
            // Depot numbers must be known before PrepareArtToReappro excludes them from receiver
            // ranking.
            CheckDepots(LoadingTraitment, SqlPool);
            LoadArticles(LoadingTraitment, SqlPool, Filter.SQLFilter);

            // With nothing to restock, no transfer or order is made and both result flags stay
            // false.
            if (_ArtsNeedingReappro.Count == 0)
                return;

            Stats.ChangeToStep(1, 3);
            Stats.CurrentNbMade++;
            // Ranks receivers and emitters and loads the emitters. CheckExistingTransferts needs
            // _ArtEPrioritaires to be filled first.
            PrepareArtToReappro(LoadingTraitment, SqlPool);
            Stats.ChangeToStep(2, 3);
            CheckExistingTransferts(LoadingTraitment, SqlPool);
            Stats.ChangeToStep(3, 3);

            // Transfers run for every method except Cde, and only when there are both ranked
            // receivers and ranked emitters. The connection taken from the pool is released by
            // Delock in finally, even when generation throws.
            if (_Args.MethodeReappro != MethReappro.Cde)
            {
                if (_ArtRPrioritaires.Count > 0 && _ArtEPrioritaires.Count > 0)
                {
                    IDbConnection SqlConnection = SqlPool.GetConnection(LoadingTraitment);
                    try
                    {
                        GenerateTransferts(LoadingTraitment, SqlConnection, Stats);
                    }
                    finally
                    {
                        SqlPool.Delock(SqlConnection);
                    }
                }
            }

            Stats.ChangeToStep(4, 3);
            // Orders are needed only if some ranked receiver still has a positive QteNeeded after
            // transfers.
            bool AllRprioOk = true;

            foreach (KeyValuePair<ArticleKey, Dictionary<string, StockArticle>> dico in _ArtRPrioritaires)
            {
                foreach (KeyValuePair<string, StockArticle> Art in dico.Value)
                {
                    if (Art.Value.QteNeeded > 0)

                    {
                        AllRprioOk = false;
                        break;
                    }
                }
                if (!AllRprioOk)
                {
                    break;
                }
            }
            // Orders are generated for every method except Tra.
            if (!AllRprioOk && this._Args.MethodeReappro != MethReappro.Tra)
            {
                // on réécrit _MarqFourns avec le fournisseur "priorisé" de chaque marque
                Dictionary<string, Fournisseur> DF = new Dictionary<string, Fournisseur>();
                _Args.PrioritesFournisseur.LoadAllFourns(LoadingTraitment, _Environment.UserParams, "", SqlPool);
                
                foreach (KeyValuePair<string, List<string>> D in this._MarqFourns)
                {
                    // Only brands with several suppliers are narrowed. If the highest-priority
                    // supplier is inactive, the brand keeps its loaded list and its first entry.
                    if (D.Value.Count > 1)
                    {
                        Fournisseur F = _Args.PrioritesFournisseur.GetHighestPrio(D.Value);
                        if (F.Actif)
                        {
                            DF.Add(D.Key, F);
                        }
                    }
                }

                // Supplier table for the franco check. Entries from the priority list are added
                // first, so they win over the fournisseur rows read next, which add every other
                // supplier with its franco amount.
                Dictionary<string, Fournisseur> dicfournisseur = new Dictionary<string, Fournisseur>();
                foreach (Fournisseur fourn in _Args.PrioritesFournisseur.Fournisseurs)
                {
                    if (!dicfournisseur.ContainsKey(fourn.No_Fournisseur))
                    {
                        dicfournisseur.Add(fourn.No_Fournisseur, fourn);
                    }
                }

                SQLDirectReader readerFourn = new SQLDirectReader(SqlPool, "SELECT no_fournisseur, franco FROM fournisseur");
                readerFourn.DatasTraitment += (SQLDirectReader sender, SQLReaderResult data) =>
                {
                    while (data.DataReader.Read())
                    {
                        Fournisseur fourn = new Fournisseur(data.DataReader.GetString(0), data.DataReader.GetDecimal(1));
                        if (!dicfournisseur.ContainsKey(fourn.No_Fournisseur))
                        {
                            dicfournisseur.Add(fourn.No_Fournisseur, fourn);
                        }
                    }
                };
                readerFourn.Execute(LoadingTraitment);

                foreach (var item in DF)
                {
                    List<string> frs = new List<string>();
                    frs.Add(item.Value.No_Fournisseur);
                    _MarqFourns[item.Key] = frs;
                }

                // Franco turns on the minimum-value check against each supplier's franco amount.
                GenerateCommandes(ctx, Stats, dicfournisseur, _Args.Franco);
            }
        }

        /// <summary>
        /// Ranks receivers and emitters. In forced mode the ranks come from the sorted store lists.
        /// Otherwise, a per-critmod list of store codes, computed or read back by CalculPrioReapro,
        /// decides them. Emitters are loaded in between because ranking needs them.
        /// </summary>
        private void PrepareArtToReappro(ProgressTraitment LoadingTraitment, ISqlConnectionsPool SqlPool)
        {
            // Store code to store number for the receiving stores. Only codes present here can be
            // used from the automatic or saved lists.
            Dictionary<string, string> codeMagasin = new Dictionary<string, string>();
            List<Magasin> MagR = new List<Magasin>(_Args.PrioritesMagasin.MagasinsR.Values);
            MagR.Sort(new Comparison<Magasin>(Magasin.SortByPrioriteR));
            List<Magasin> MagE = new List<Magasin>(_Args.PrioritesMagasin.MagasinsE.Values);
            _No_Critmods.Clear();
            // i is the 1-based position in the sorted receiver list. It also counts inactive
            // stores, so ranks can have gaps.
            int i = 0;
            foreach (Magasin mag in MagR)
            {
                i++;
                if (!codeMagasin.ContainsKey(mag.Code_Magasin))
                {
                    codeMagasin.Add(mag.Code_Magasin, mag.No_Magasin);
                }

                // In forced mode only active receivers pass. In the other modes every store
                // passes, but only to collect critmods, and ranking is left to the code after the
                // switch.
                if (mag.ActifR || _Args.TypePriorite != (int)TypePrio.ForcedPrio)
                {
                    foreach (KeyValuePair<ArticleKey, Dictionary<string, StockArticle>> articlesmagasin in _ArtsNeedingReappro)
                    {
                        if (!_No_Critmods.Contains(articlesmagasin.Key.NoCritmod))
                        {
                            _No_Critmods.Add(articlesmagasin.Key.NoCritmod);
                        }
                        // Forced mode: each article to restock in this store gets the store's
                        // position as OrdrePrio and joins _ArtRPrioritaires.
                        if (_Args.TypePriorite == (int)TypePrio.ForcedPrio)
                        {
                            foreach (KeyValuePair<string, StockArticle> artmag in articlesmagasin.Value)
                            {
                                if (artmag.Value.No_Magasin == mag.No_Magasin)
                                {
                                    artmag.Value.OrdrePrio = i;
                                    if (_ArtRPrioritaires.ContainsKey(artmag.Value.Key))
                                    {
                                        if (!_ArtRPrioritaires[artmag.Value.Key].ContainsKey(artmag.Value.No_Magasin))
                                        {
                                            _ArtRPrioritaires[artmag.Value.Key].Add(artmag.Value.No_Magasin, artmag.Value);
                                        }
                                    }
                                    else
                                    {
                                        _ArtRPrioritaires.Add(artmag.Value.Key, new Dictionary<string, StockArticle>());
                                        _ArtRPrioritaires[artmag.Value.Key].Add(artmag.Value.No_Magasin, artmag.Value);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Needs the _No_Critmods collected by the loop above.
            this.LoadArticlesReappro(LoadingTraitment, SqlPool);

            // codemag pour magasin auquel on supp les . et les 0 devant en cas de dupplication.
            Dictionary<string, string> DicCodeTrim = null;
            // DicCodeTrim maps a critmod to a dot-separated list of store codes in priority order.
            // It stays null in forced mode, which the code after the switch skips.
            switch ((TypePrio)_Args.TypePriorite)
            {
                case TypePrio.AutoPrio:
                    CalculPrioReapro calculAuto = new CalculPrioReapro();
                    DicCodeTrim = calculAuto.Calcul(_Environment.Daemon.SqlPool, LoadingTraitment, _No_Critmods, _Environment.UserParams, _Args.DateRefVte, _Args.DateRefMvt, _Args.SansMouvement);
                    break;
                case TypePrio.ForcedPrio:
                    // Forced mode continues i from the number of receiver stores and lowers it
                    // after each active emitter, so emitters get descending ranks. With 4 receiver
                    // stores and 3 active emitters, the ranks are 4, 3 and 2.
                    MagE.Sort(new Comparison<Magasin>(Magasin.SortByPrioriteE));
                    foreach (Magasin mag in MagE)
                    {
                        if (mag.ActifE)
                        {
                            foreach (KeyValuePair<ArticleKey, Dictionary<string, StockArticle>> articlesmagasin in _ArtsSupplyingReappro)
                            {
                                foreach (KeyValuePair<string, StockArticle> artmag in articlesmagasin.Value)
                                {
                                    if (mag.No_Magasin == artmag.Key)
                                    {
                                        artmag.Value.OrdrePrio = i;
                                        // With AppAutreMagasin and DepotSpecial, an emitter that
                                        // is not an active receiver gets a zero ideal. All its
                                        // stock beyond the reserve then becomes surplus it can
                                        // send.
                                        if (_Args.AppAutreMagasin && _Args.DepotSpecial && !mag.ActifR)
                                        {
                                            artmag.Value.StockIdeal = 0;
                                            artmag.Value.StockIdealOrigin = 0;
                                            artmag.Value.QteDispo = artmag.Value.Stock - (artmag.Value.StockIdeal + artmag.Value.QteReserve);
                                        }
                                        if (_ArtEPrioritaires.ContainsKey(artmag.Value.Key))
                                        {
                                            if (!_ArtEPrioritaires[artmag.Value.Key].ContainsKey(artmag.Value.No_Magasin))
                                            {
                                                _ArtEPrioritaires[artmag.Value.Key].Add(artmag.Value.No_Magasin, artmag.Value);
                                            }
                                        }
                                        else
                                        {
                                            _ArtEPrioritaires.Add(artmag.Value.Key, new Dictionary<string, StockArticle>());
                                            _ArtEPrioritaires[artmag.Value.Key].Add(artmag.Value.No_Magasin, artmag.Value);
                                        }
                                    }
                                }
                            }
                            i--;
                        }
                    }
                    break;
                case TypePrio.SavedPrio:
                    CalculPrioReapro calculSaved = new CalculPrioReapro();

                    DicCodeTrim = calculSaved.GetCodesReappro(_Environment.Daemon.SqlPool, LoadingTraitment, _No_Critmods, _Environment.UserParams);
                    break;
                default:
                    throw new NotImplementedException("Type de priorité non définie !");

            }
            // Automatic and saved modes: ranks follow the position of each store code in the
            // critmod's list.
            if (_Args.TypePriorite != (int)TypePrio.ForcedPrio)
            {
                foreach (KeyValuePair<ArticleKey, Dictionary<string, StockArticle>> Dic in _ArtsSupplyingReappro)
                {
                    if (DicCodeTrim.ContainsKey(Dic.Key.NoCritmod))
                    {
                        string prioMag = DicCodeTrim[Dic.Key.NoCritmod];
                        if (prioMag != null)
                        {
                            if (prioMag.Trim() != "")
                            {
                                List<string> codeTrims = new List<string>();
                                // Codes are trimmed and stripped of leading zeros before lookup,
                                // so "003.010" gives "3" and "10". Codes unknown to the receiver
                                // list are dropped.
                                foreach (string code in prioMag.Split('.'))
                                {
                                    string codeTrim = code.Trim().TrimStart('0');
                                    if (codeMagasin.ContainsKey(codeTrim))
                                    {
                                        codeTrims.Add(codeTrim);
                                    }
                                }
                                // Receivers are ranked 1, 2 and so on by list position, counting
                                // inactive and depot stores too. Only active, non-depot stores
                                // with an article to restock at this key are added. MagasinsR must
                                // contain every kept code.
                                i = 0;
                                foreach (string codeT in codeTrims)
                                {
                                    string noMag = codeMagasin[codeT];
                                    i++;
                                    if (_Args.PrioritesMagasin.MagasinsR[codeT].ActifR)
                                    {
                                        if (!_MagasinsExcluPrio.Contains(noMag))
                                        {
                                            if (_ArtsNeedingReappro.ContainsKey(Dic.Key))
                                            {
                                                if (_ArtsNeedingReappro[Dic.Key].ContainsKey(noMag))
                                                {
                                                    StockArticle SArt = _ArtsNeedingReappro[Dic.Key][noMag];
                                                    SArt.OrdrePrio = i;
                                                    if (_ArtRPrioritaires.ContainsKey(SArt.Key))
                                                    {
                                                        if (!_ArtRPrioritaires[SArt.Key].ContainsKey(SArt.No_Magasin))
                                                        {
                                                            _ArtRPrioritaires[SArt.Key].Add(SArt.No_Magasin, SArt);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        _ArtRPrioritaires.Add(SArt.Key, new Dictionary<string, StockArticle>());
                                                        _ArtRPrioritaires[SArt.Key].Add(SArt.No_Magasin, SArt);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                // The reverse pass counts down from the list length, so each
                                // emitter gets the same rank as its position; with three codes,
                                // the last gets 3 and the first 1. An emitter must be active, and
                                // its code must exist in MagasinsE.
                                codeTrims.Reverse();
                                i++;
                                foreach (string codeT in codeTrims)
                                {
                                    string noMag = codeMagasin[codeT];
                                    i--;
                                    if (_ArtsSupplyingReappro.ContainsKey(Dic.Key)
                                        && _Args.PrioritesMagasin.MagasinsE[codeT].ActifE)
                                    {
                                        if (_ArtsSupplyingReappro[Dic.Key].ContainsKey(noMag))
                                        {
                                            StockArticle SArt = _ArtsSupplyingReappro[Dic.Key][noMag];
                                            SArt.OrdrePrio = i;
                                            // Same zero-ideal rule as in forced mode, for emitters
                                            // that are not active receivers.
                                            if (_Args.AppAutreMagasin && _Args.DepotSpecial && !_Args.PrioritesMagasin.MagasinsR[codeT].ActifR)
                                            {
                                                SArt.StockIdeal = 0;
                                                SArt.StockIdealOrigin = 0;
                                                SArt.QteDispo = SArt.Stock - (SArt.StockIdeal + SArt.QteReserve);
                                            }
                                            if (_ArtEPrioritaires.ContainsKey(SArt.Key))
                                            {
                                                if (!_ArtEPrioritaires[SArt.Key].ContainsKey(SArt.No_Magasin))
                                                {
                                                    _ArtEPrioritaires[SArt.Key].Add(SArt.No_Magasin, SArt);
                                                }
                                            }
                                            else
                                            {
                                                _ArtEPrioritaires.Add(SArt.Key, new Dictionary<string, StockArticle>());
                                                _ArtEPrioritaires[SArt.Key].Add(SArt.No_Magasin, SArt);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reduces emitters' Stock and QteDispo by the quantities still open on unreplicated
        /// movements of the order type. The query is skipped in sales mode.
        /// </summary>
        private void CheckExistingTransferts(ProgressTraitment LoadingTraitment, ISqlConnectionsPool SqlPool)
        {
            if (!_Args.Vente)
            {
                StringBuilder existingCdes = new StringBuilder();
                // A line's open quantity is qt_cde minus qt_mvtcde minus qt_a, kept only when
                // positive. It is summed per ordered article and per the article of the same
                // critmod and size in the linked store (no_magasinlien).
                existingCdes.Append("SELECT d.no_article AS d_no_articlec, a.no_article AS d_no_articled, (SUM(d.qt_cde) - SUM(d.qt_mvtcde) - SUM(d.qt_a)) AS qte ");
                existingCdes.Append("FROM mvtdet AS d LEFT JOIN mvtlig AS l ON (d.no_mvtlig = l.no_mvtlig) ");
                existingCdes.Append("LEFT JOIN mvtmagasin AS mm ON (mm.no_mvtmagasin = l.no_mvtmagasin) ");
                existingCdes.Append("LEFT JOIN article AS ad ON (ad.no_article = d.no_article) ");
                existingCdes.Append("LEFT JOIN article AS a ON (a.no_critmod = l.no_critmod AND a.no_magasin = mm.no_magasinlien AND a.no_libtaille = ad.no_libtaille) ");
                existingCdes.AppendFormat("WHERE  (d.qt_cde - d.qt_mvtcde - d.qt_a) > 0 AND (mm.typeent = {0} AND mm.maj = {1})",
                    (int)RepCommon.TypePresEnt.TpeCommande,
                    (int)Mouvement_MajEtat.Mouvement_Etat_NonReplique
                    );
                existingCdes.Append("GROUP BY d.no_article, a.no_article");
                SQLDirectReader readerExistingCdes = new SQLDirectReader(SqlPool, existingCdes.ToString());
                readerExistingCdes.DatasTraitment += this.readerExistingCdes_DatasTraitment;
                readerExistingCdes.Execute(LoadingTraitment);
            }

            // The copied dictionaries are shallow, so adjusting item.Value changes the shared
            // emitter objects. Emitters under a key with no ranked receiver are not adjusted.
            foreach (KeyValuePair<ArticleKey, Dictionary<string, StockArticle>> PrioDico in _ArtRPrioritaires)
            {
                Dictionary<string, StockArticle> ArtRRef = new Dictionary<string, StockArticle>(this._ArtRPrioritaires[PrioDico.Key]);
                Dictionary<string, StockArticle> ArtERef = (_ArtEPrioritaires.ContainsKey(PrioDico.Key)) ? new Dictionary<string, StockArticle>(this._ArtEPrioritaires[PrioDico.Key]) : new Dictionary<string, StockArticle>();

                foreach (var item in ArtERef)
                {
                    if (_ArtsAlreadySupplying.ContainsKey(item.Value.NoArticle))
                    {
                        item.Value.QteDispo = item.Value.QteDispo - _ArtsAlreadySupplying[item.Value.NoArticle];
                        item.Value.Stock = item.Value.Stock - _ArtsAlreadySupplying[item.Value.NoArticle];
                    }
                }
            }
        }
        /// <summary>
        /// Accumulates positive open quantities per linked-store article; several rows for the same
        /// article add up.
        /// </summary>
        private void readerExistingCdes_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
        {
            while (SqlDataResult.DataReader.Read())
            {
                Reader.CancelCheck();
                string tempNoArticleEmetteur = "";
                int tempQte = 0;
                tempNoArticleEmetteur = SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("d_no_articled"));
                string tempNoArticleRecepteur = SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("d_no_articlec"));
                tempQte = SqlDataResult.DataReader.GetInt32(SqlDataResult.DataReader.GetOrdinal("qte"));
                if (tempQte > 0 && tempNoArticleEmetteur != null)
                {
                    if (!_ArtsAlreadySupplying.ContainsKey(tempNoArticleEmetteur))
                    {
                        _ArtsAlreadySupplying.Add(tempNoArticleEmetteur, tempQte);
                    }
                    else
                    {
                        _ArtsAlreadySupplying[tempNoArticleEmetteur] += tempQte;
                    }
                }
            }
        }
        /// <summary>
        /// Smoothing: for each key with both ranked receivers and ranked emitters, it pools the
        /// stock of depots, receiving stores and other ranked emitting stores. It then caps each
        /// eligible receiver's ideal at an even share of that pool.
        /// </summary>
        private void CalculLissage(Dictionary<ArticleKey, Dictionary<string, StockArticle>> Dic, Dictionary<ArticleKey, Dictionary<string, StockArticle>> DicAutre)
        {
            foreach (KeyValuePair<ArticleKey, Dictionary<string, StockArticle>> dico in Dic)
            {
                if (_ArtRPrioritaires.ContainsKey(dico.Key) && _ArtEPrioritaires.ContainsKey(dico.Key))
                {
                    int QntTot = 0;
                    List<string> ArtsTraites = new List<string>();
                    List<StockArticle> ArtsRDispo = new List<StockArticle>();
                    int nbMagasin = 0;
					// Stores already counted, so that a store appearing as both receiver and
					// emitter is not counted twice.
					HashSet<string> nomagsOccup = new HashSet<string>();
					
                    foreach (StockArticle SArticleRepProp in dico.Value.Values)
                    {
                        // on prend que les articles actifs et non filtrés par le filtre utilisateur
                        if (SArticleRepProp.OrdrePrio >= 0 || SArticleRepProp.No_Article_Depot == SArticleRepProp.NoArticle)
                        {
                            // Each depot is counted once. Its ideal and reserve drop to 0, which
                            // makes its whole stock available to send.
                            if (SArticleRepProp.No_Article_Depot != null)
                            {
                                if (!ArtsTraites.Contains(SArticleRepProp.No_Article_Depot))
                                {
                                    StockArticle SArticleDepot = _Articles[SArticleRepProp.No_Article_Depot];
                                    QntTot += SArticleDepot.Stock;
                                    ArtsTraites.Add(SArticleRepProp.No_Article_Depot);

                                    SArticleDepot.StockIdeal = 0;
                                    SArticleDepot.QteReserve = 0;
                                    SArticleDepot.QteNeeded = SArticleDepot.StockIdeal + SArticleDepot.QteReserve - SArticleDepot.Stock - SArticleDepot.QteAlreadyOrdered;
                                    SArticleDepot.QteDispo = SArticleDepot.Stock - (SArticleDepot.StockIdeal + SArticleDepot.QteReserve);
                                }
                            }
                            // An article that is its own depot article is not counted as a store
                            // sharing the pool.
                            if (SArticleRepProp.No_Article_Depot != SArticleRepProp.NoArticle)
                            {
                                QntTot += SArticleRepProp.Stock;
                                nbMagasin++;
								nomagsOccup.Add(SArticleRepProp.No_Magasin);
                            }
                        }

                        // Every receiver joins the list, eligible or not, so those left out get a
                        // zero ideal below.
                        ArtsRDispo.Add(SArticleRepProp);
                    }
                    // Sorted by ascending OrdrePrio, so the stores ranked first receive the
                    // remainder units.
                    ArtsRDispo.Sort(delegate(StockArticle x, StockArticle y) { return x.OrdrePrio.CompareTo(y.OrdrePrio); });
                    
					if (DicAutre.ContainsKey(dico.Key))
                    {
						foreach(StockArticle saE in  DicAutre[dico.Key].Values) {
							// Emitting stores not yet counted, ranked, and not already counted as
							// a depot add their stock and count as stores sharing the pool.
							if (!nomagsOccup.Contains(saE.No_Magasin) && saE.OrdrePrio >= 0 && !ArtsTraites.Contains(saE.NoArticle)) {
								QntTot += saE.Stock;
								nomagsOccup.Add(saE.No_Magasin);
								nbMagasin++;
							}
						}
                    }

                    // Share and remainder: a pool of 17 over 5 stores gives 3 each with 2 left, so
                    // the first two eligible receivers by rank may hold 4 and the rest 3. With no
                    // store counted, the share stays 0.
                    int QteMoyDepot = 0;
                    int SupMoy = 0;
                    if (nbMagasin != 0)
                    {
                        QteMoyDepot = QntTot / nbMagasin;
                        SupMoy = QntTot % nbMagasin;
                    }
                    foreach (StockArticle SArticleRepProp in ArtsRDispo)
                    {
                        if (SArticleRepProp.OrdrePrio >= 0 && SArticleRepProp.No_Article_Depot != SArticleRepProp.NoArticle)
                        {
                            if (!_Args.SansMouvement || SArticleRepProp.SansMouvement)
                            {
                                int Sup = 0;
                                if (SupMoy > 0)
                                {
                                    Sup = 1;
                                    SupMoy--;
                                }
                                // The share only lowers an ideal, never raises it. The reserve is
                                // dropped, and need and surplus are recomputed.
                                if (SArticleRepProp.StockIdeal > (QteMoyDepot + Sup))
                                {
                                    SArticleRepProp.StockIdeal = (QteMoyDepot + Sup);
                                }
                                SArticleRepProp.QteReserve = 0;
                                SArticleRepProp.QteNeeded = SArticleRepProp.StockIdeal + SArticleRepProp.QteReserve - SArticleRepProp.Stock - SArticleRepProp.QteAlreadyOrdered;
                                SArticleRepProp.QteDispo = SArticleRepProp.Stock - (SArticleRepProp.StockIdeal + SArticleRepProp.QteReserve);
                            }
                            else
                            {
                                // A receiver failing the SansMouvement option keeps nothing: an
                                // ideal of 0 makes its whole stock surplus.
                                SArticleRepProp.StockIdeal = 0;
                                SArticleRepProp.QteReserve = 0;
                                SArticleRepProp.QteNeeded = SArticleRepProp.StockIdeal + SArticleRepProp.QteReserve - SArticleRepProp.Stock - SArticleRepProp.QteAlreadyOrdered;
                                SArticleRepProp.QteDispo = SArticleRepProp.Stock - (SArticleRepProp.StockIdeal + SArticleRepProp.QteReserve);
                            }
                        }
                        else
                        {
                            // Unranked receivers and depot articles get the same zero ideal.
                            SArticleRepProp.StockIdeal = 0;
                            SArticleRepProp.QteReserve = 0;
                            SArticleRepProp.QteNeeded = SArticleRepProp.StockIdeal + SArticleRepProp.QteReserve - SArticleRepProp.Stock - SArticleRepProp.QteAlreadyOrdered;
                            SArticleRepProp.QteDispo = SArticleRepProp.Stock - (SArticleRepProp.StockIdeal + SArticleRepProp.QteReserve);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Groups transfer quantities by critmod, emitting store and receiving store. As a struct
        /// with string fields, its default equality compares the three values.
        /// </summary>
        private struct CritMagsIndex
        {
            public string No_Critmod;
            public string No_MagE;
            public string No_MagR;

            public CritMagsIndex(string crit, string magE, string magR)
            {
                this.No_Critmod = crit;
                this.No_MagE = magE;
                this.No_MagR = magR;
            }
        }
        /// <summary>
        /// Collects transfer lines by critmod and store pair, each line holding quantities per size
        /// order.
        /// </summary>
        private class _lTransfert
        {
            public Dictionary<CritMagsIndex, _lLigneTransfert> Lignes = new Dictionary<CritMagsIndex, _lLigneTransfert>();
            public void Add(CritMagsIndex Index, _lDetailTransfert Detail)
            {
                if (Lignes.ContainsKey(Index))
                {
                    Lignes[Index].Add(Detail);
                }
                else
                {
                    _lLigneTransfert Nouv = new _lLigneTransfert();
                    Nouv.Add(Detail);
                    Lignes.Add(Index, Nouv);
                }
            }
        }
        /// <summary>
        /// Size details keyed by size order; a second detail with the same order adds its quantity
        /// to the first.
        /// </summary>
        private class _lLigneTransfert
        {
            public Dictionary<int, _lDetailTransfert> Tailles = new Dictionary<int, _lDetailTransfert>();
            public void Add(_lDetailTransfert DetailToAdd)
            {
                if (Tailles.ContainsKey(DetailToAdd.Ordre))
                {
                    Tailles[DetailToAdd.Ordre].Add(DetailToAdd);
                }
                else
                {
                    Tailles.Add(DetailToAdd.Ordre, DetailToAdd);
                }
            }
        }
        private class _lDetailTransfert
        {
            public int Ordre = 0;
            public string No_Taille;
            public int Qte_D = 0;
            public decimal PAD;
            public decimal PAC;
            public decimal PaModif;
            public decimal PVD;
            public decimal PVC;
            public _lDetailTransfert(int Ordre, int Qte_D)
            {
                this.Ordre = Ordre;
                this.Qte_D = Qte_D;
            }
            /// <summary>
            /// Merging is only allowed for the same size order; otherwise it throws
            /// ArgumentException.
            /// </summary>
            public void Add(_lDetailTransfert OtherDetail)
            {
                if (this.Ordre != OtherDetail.Ordre)
                    throw new System.ArgumentException("void Add(_lDetailTransfert OtherDetail)");
                this.Qte_D += OtherDetail.Qte_D;
            }
        }
        /// <summary>
        /// One pending move of Qte units from Art_Exp to Art_Dest.
        /// </summary>
        private class Transfert
        {
            public StockArticle Art_Exp;
            public StockArticle Art_Dest;
            public int Qte;
        }

        /// <summary>
        /// Emitting and receiving store pair. It defines no equality of its own, so as a dictionary
        /// key it compares by reference. A newly built pair is never found as an existing key, even
        /// with the same store numbers.
        /// </summary>
        private class CoupleMags
        {
            public string NoMagE = "";
            public string NoMagR = "";
            public CoupleMags(string NoMagE, string NoMagR)
            {
                this.NoMagE = NoMagE;
                this.NoMagR = NoMagR;
            }
        }
        /// <summary>
        /// Quantity per store. CompareTo is reversed, so List.Sort orders by descending quantity:
        /// 2, 5, 3 becomes 5, 3, 2.
        /// </summary>
        private class QteMag : IComparable<QteMag>
        {
            public int Qte;
            public string No_Mag = "";
            public QteMag(string nomag, int qte)
            {
                this.No_Mag = nomag;
                this.Qte = qte;
            }
            public int CompareTo(QteMag x)
            {
                return x.Qte.CompareTo(this.Qte);
            }
        }
        /// <summary>
        /// Moves stock one unit at a time between ranked stores, then re-pairs emitters and
        /// receivers by their totals and imports the resulting transfers. When smoothing is on, it
        /// first lowers receivers' ideals.
        /// </summary>
        private void GenerateTransferts(ProgressTraitment LoadingTraitment, IDbConnection SqlConnection, ProgressStats Stats)
        {
            if (_Args.Lissage)
            {
                CalculLissage(_ArtsNeedingReappro, _ArtsSupplyingReappro);
            }


            Dictionary<ArticleKey, Dictionary<CoupleMags, Transfert>> DicLignes = new Dictionary<ArticleKey, Dictionary<CoupleMags, Transfert>>();

            int totnb = 0;
            int progno = 0;
            // Keys without both ranked receivers and ranked emitters get no transfer lines.
            foreach (KeyValuePair<ArticleKey, Dictionary<string, StockArticle>> doarticle in _ArtsNeedingReappro)
            {
                Dictionary<CoupleMags, Transfert> databuffer = new Dictionary<CoupleMags, Transfert>();
                totnb++;
                if (_ArtRPrioritaires.ContainsKey(doarticle.Key) && _ArtEPrioritaires.ContainsKey(doarticle.Key))
                {
                    progno++;
                    bool Again = true;
                    // Depot pass: each pass gives one unit to every receiver still in need whose
                    // depot article has stock, until a pass moves nothing. With depot stock 3 and
                    // receivers A and B needing 2 each, A, B, then A are served, and B stays 1
                    // short. Unlike the later passes, this also lowers the depot's Stock.
                    if (_Args.DepotSpecial)
                    {
                        while (Again)
                        {
                            Again = false;
                            foreach (KeyValuePair<string, StockArticle> doRprio in _ArtRPrioritaires[doarticle.Key])
                            {
                                if (doRprio.Value.QteNeeded > 0)
                                {
                                    if (doRprio.Value.No_Article_Depot != null)
                                    {
                                        if (_Articles.ContainsKey(doRprio.Value.No_Article_Depot))
                                        {
                                            StockArticle SArt = _Articles[doRprio.Value.No_Article_Depot];
                                            if (SArt.Stock > 0)
                                            {
                                                Again = true;
                                                Transfert NewTransfert = new Transfert();
                                                NewTransfert.Art_Dest = doRprio.Value;
                                                NewTransfert.Art_Exp = SArt;
                                                NewTransfert.Qte = 1;
                                                doRprio.Value.QteNeeded -= NewTransfert.Qte;
                                                doRprio.Value.QteDispo += NewTransfert.Qte;
                                                SArt.QteDispo -= NewTransfert.Qte;
                                                SArt.QteNeeded += NewTransfert.Qte;
                                                SArt.Stock -= NewTransfert.Qte;
                                                CoupleMags tempCouple = new CoupleMags(SArt.No_Magasin, doRprio.Value.No_Magasin);
                                                if (databuffer.ContainsKey(tempCouple))
                                                {
                                                    databuffer[tempCouple].Qte += NewTransfert.Qte;
                                                }
                                                else
                                                {
                                                    databuffer.Add(tempCouple, NewTransfert);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // On fait circuler les articles entre magasins en utilisant les stocks idéaux comme premier filtre
                    foreach (KeyValuePair<string, StockArticle> doRprio in _ArtRPrioritaires[doarticle.Key])
                    {
                        // The first pass counts only the part of the need above the receiver's
                        // reserve, that is ideal - stock - already ordered. With ideal 10, reserve
                        // 2 and stock 6, the need is 6 and the pass stops after 4 units.
                        if (doRprio.Value.QteNeeded > 0 && doRprio.Value.QteNeeded - doRprio.Value.QteReserve > 0)
                        {
                            bool Ok = false;
                            do
                            {
                                Again = false;
                                // Each sweep takes one unit from every emitter in another store
                                // that has surplus over ideal plus reserve. It stops when the
                                // receiver is covered or no emitter has surplus left.
                                foreach (KeyValuePair<string, StockArticle> doEprio in _ArtEPrioritaires[doarticle.Key])
                                {
                                    if (doEprio.Value.QteDispo > 0)
                                    {
                                        if (doRprio.Value.No_Magasin != doEprio.Value.No_Magasin)
                                        {
                                            Again = true;
                                            CoupleMags tempCouple = new CoupleMags(doEprio.Value.No_Magasin, doRprio.Value.No_Magasin);
                                            Transfert NewTransfert = new Transfert();
                                            if (!databuffer.ContainsKey(tempCouple))
                                            {
                                                NewTransfert.Art_Dest = doRprio.Value;
                                                NewTransfert.Art_Exp = doEprio.Value;
                                                NewTransfert.Qte = 1;
                                                databuffer.Add(tempCouple, NewTransfert);
                                            }
                                            else
                                            {
                                                databuffer[tempCouple].Qte++;
                                            }
                                            UpdateStockArticle(doEprio.Value, doRprio.Value, 1);
                                            if (doRprio.Value.QteNeeded - doRprio.Value.QteReserve <= 0)
                                            {
                                                Ok = true;
                                                Again = false;
                                                break;
                                            }
                                        }
                                    }
                                }
                            } while (Again);
                            // If the receiver is still short, emitters may also give from their
                            // reserve, down to their ideal.
                            if (!Ok)
                            {
                                do
                                {
                                    Again = false;
                                    foreach (KeyValuePair<string, StockArticle> doEprio in _ArtEPrioritaires[doarticle.Key])
                                    {
                                        if (doEprio.Value.QteDispo + doEprio.Value.QteReserve > 0)
                                        {
                                            if (doRprio.Value.No_Magasin != doEprio.Value.No_Magasin)
                                            {
                                                Again = true;
                                                CoupleMags tempCouple = new CoupleMags(doEprio.Value.No_Magasin, doRprio.Value.No_Magasin);
                                                Transfert NewTransfert = new Transfert();
                                                if (!databuffer.ContainsKey(tempCouple))
                                                {
                                                    NewTransfert.Art_Dest = doRprio.Value;
                                                    NewTransfert.Art_Exp = doEprio.Value;
                                                    NewTransfert.Qte = 1;
                                                    databuffer.Add(tempCouple, NewTransfert);
                                                }
                                                else
                                                {
                                                    databuffer[tempCouple].Qte++;
                                                }
                                                UpdateStockArticle(doEprio.Value, doRprio.Value, 1);
                                                if (doRprio.Value.QteNeeded - doRprio.Value.QteReserve <= 0)
                                                {
                                                    Ok = true;
                                                    Again = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                } while (Again);
                            }
                        }
                    }
                    // On fait circuler les articles entre magasins en utilisant le seuil critique modifié comme filtre
                    if (_Args.StockSecuType != StockSecu.Aucun)
                    {
                        // With a safety stock, receivers are then filled up to the full need
                        // including the reserve, first from emitters' surplus.
                        foreach (KeyValuePair<string, StockArticle> doRprio in _ArtRPrioritaires[doarticle.Key])
                        {
                            bool Ok = false;
                            if (doRprio.Value.QteNeeded > 0)
                            {
                                do
                                {
                                    Again = false;
                                    foreach (KeyValuePair<string, StockArticle> doEprio in _ArtEPrioritaires[doarticle.Key])
                                    {
                                        if (doEprio.Value.QteDispo > 0)
                                        {
                                            if (doRprio.Value.No_Magasin != doEprio.Value.No_Magasin)
                                            {
                                                Again = true;
                                                CoupleMags tempCouple = new CoupleMags(doEprio.Value.No_Magasin, doRprio.Value.No_Magasin);
                                                Transfert NewTransfert = new Transfert();
                                                if (!databuffer.ContainsKey(tempCouple))
                                                {
                                                    NewTransfert.Art_Dest = doRprio.Value;
                                                    NewTransfert.Art_Exp = doEprio.Value;
                                                    NewTransfert.Qte = 1;
                                                    databuffer.Add(tempCouple, NewTransfert);
                                                }
                                                else
                                                {
                                                    databuffer[tempCouple].Qte++;
                                                }
                                                UpdateStockArticle(doEprio.Value, doRprio.Value, 1);
                                                if (doRprio.Value.QteNeeded <= 0)
                                                {
                                                    Ok = true;
                                                    Again = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                } while (Again);
                                if (!Ok)
                                {
                                    do
                                    {
                                        Again = false;
                                        foreach (KeyValuePair<string, StockArticle> doEprio in _ArtEPrioritaires[doarticle.Key])
                                        {
                                            // When drawing from emitters' reserve, scanning stops
                                            // at the first emitter, in dictionary enumeration
                                            // order, whose rank is not above the receiver's.
                                            if (doEprio.Value.OrdrePrio <= doRprio.Value.OrdrePrio)
                                            {
                                                break;
                                            }
                                            if (doEprio.Value.QteDispo + doEprio.Value.QteReserve > 0)
                                            {
                                                if (doRprio.Value.No_Magasin != doEprio.Value.No_Magasin)
                                                {
                                                    Again = true;
                                                    CoupleMags tempCouple = new CoupleMags(doEprio.Value.No_Magasin, doRprio.Value.No_Magasin);
                                                    Transfert NewTransfert = new Transfert();
                                                    if (!databuffer.ContainsKey(tempCouple))
                                                    {
                                                        NewTransfert.Art_Dest = doRprio.Value;
                                                        NewTransfert.Art_Exp = doEprio.Value;
                                                        NewTransfert.Qte = 1;
                                                        databuffer.Add(tempCouple, NewTransfert);
                                                    }
                                                    else
                                                    {
                                                        databuffer[tempCouple].Qte++;
                                                    }
                                                    UpdateStockArticle(doEprio.Value, doRprio.Value, 1);
                                                    if (doRprio.Value.QteNeeded <= 0)
                                                    {
                                                        Again = false;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    } while (Again);
                                }
                            }
                        }
                    }

                    // Totals per emitting store and per receiving store for this key. The unit
                    // moves are then discarded and rebuilt as fewer, larger transfers.
                    Dictionary<string, QteMag> QteDepart = new Dictionary<string, QteMag>();

                    Dictionary<string, QteMag> QteArrive = new Dictionary<string, QteMag>();

                    foreach (KeyValuePair<CoupleMags, Transfert> trans in databuffer)
                    {
                        if (QteDepart.ContainsKey(trans.Key.NoMagE))
                        {
                            QteDepart[trans.Key.NoMagE].Qte += trans.Value.Qte;
                        }
                        else
                        {
                            QteDepart.Add(trans.Key.NoMagE, new QteMag(trans.Key.NoMagE, trans.Value.Qte));
                        }
                        if (QteArrive.ContainsKey(trans.Key.NoMagR))
                        {
                            QteArrive[trans.Key.NoMagR].Qte += trans.Value.Qte;
                        }
                        else
                        {
                            QteArrive.Add(trans.Key.NoMagR, new QteMag(trans.Key.NoMagR, trans.Value.Qte));
                        }
                    }

                    databuffer.Clear();

                    List<QteMag> MagEPrio = new List<QteMag>(QteDepart.Values);
                    List<QteMag> MagRPrio = new List<QteMag>(QteArrive.Values);

                    // Both lists are sorted by descending quantity.
                    MagEPrio.Sort();
                    MagRPrio.Sort();

                    // Receivers, largest first, are matched in a single transfer with an emitter
                    // whose remaining total equals theirs exactly.
                    foreach (QteMag mag in MagRPrio)
                    {
                        int qte = mag.Qte;
                        StockArticle SArt = _ArtRPrioritaires[doarticle.Key][mag.No_Mag];

                        bool Truc = false;
                        bool Goodenought = false;
                        foreach (KeyValuePair<string, StockArticle> doEprio in _ArtEPrioritaires[doarticle.Key])
                        {
                            if (QteDepart.ContainsKey(doEprio.Value.No_Magasin))
                            {
                                Truc = true;
                                QteMag qm = QteDepart[doEprio.Value.No_Magasin];
                                if (qm.Qte == qte)
                                {
                                    Transfert NewTransfert = new Transfert();
                                    NewTransfert.Qte = qte;
                                    NewTransfert.Art_Dest = SArt;
                                    NewTransfert.Art_Exp = _ArtsSupplyingReappro[new ArticleKey(SArt.Key.NoCritmod, SArt.Key.NoLibTaille)][qm.No_Mag];
                                    qm.Qte -= NewTransfert.Qte;
                                    if (qm.No_Mag != SArt.No_Magasin)
                                    {
                                        databuffer.Add(new CoupleMags(qm.No_Mag, SArt.No_Magasin), NewTransfert);
                                    }
                                    Goodenought = true;
                                    break;
                                }
                            }
                        }
                        // Reached only when no ranked emitter store has a departure total, for
                        // example when every unit came from a depot that is not a ranked emitter.
                        if (!Truc)
                        {
                            foreach (QteMag qm in MagEPrio)
                            {
                                if (qm.Qte == qte)
                                {
                                    Transfert NewTransfert = new Transfert();
                                    NewTransfert.Qte = qte;
                                    NewTransfert.Art_Dest = SArt;
                                    NewTransfert.Art_Exp = _ArtsSupplyingReappro[new ArticleKey(SArt.Key.NoCritmod, SArt.Key.NoLibTaille)][qm.No_Mag];
                                    qm.Qte -= NewTransfert.Qte;
                                    if (qm.No_Mag != SArt.No_Magasin)
                                    {
                                        databuffer.Add(new CoupleMags(qm.No_Mag, SArt.No_Magasin), NewTransfert);
                                    }
                                    Goodenought = true;
                                    break;
                                }
                            }
                            // With no exact match, it takes from the largest emitters in turn,
                            // each giving the lesser of its remainder and what is still needed.
                            if (!Goodenought)
                            {
                                foreach (QteMag qm in MagEPrio)
                                {
                                    Transfert NewTransfert = new Transfert();
                                    NewTransfert.Art_Dest = SArt;
                                    NewTransfert.Art_Exp = _ArtsSupplyingReappro[new ArticleKey(SArt.Key.NoCritmod, SArt.Key.NoLibTaille)][qm.No_Mag];
                                    if (qte >= qm.Qte)
                                    {
                                        NewTransfert.Qte = qm.Qte;
                                    }
                                    else
                                    {
                                        NewTransfert.Qte = qte;
                                    }
                                    // A pair with the same store on both sides is not recorded,
                                    // though the quantities are still deducted.
                                    if (qm.No_Mag != SArt.No_Magasin)
                                    {
                                        databuffer.Add(new CoupleMags(qm.No_Mag, SArt.No_Magasin), NewTransfert);
                                    }
                                    qm.Qte -= NewTransfert.Qte;
                                    qte -= NewTransfert.Qte;
                                    if (qte == 0)
                                    {
                                        Goodenought = true;
                                        break;
                                    }
                                }
                            }
                        }
                        // In the usual no-exact-match case, the same greedy split runs over the
                        // emitters ranked for this key. With emitters 5 and 2 and receivers 4 and
                        // 3, the first receiver gets 4 from the first emitter; the second gets 1
                        // from the first and 2 from the second.
                        if (!Goodenought)
                        {
                            foreach (QteMag qm in MagEPrio)
                            {
                                if (_ArtEPrioritaires.ContainsKey(doarticle.Key))
                                {
                                    if (_ArtEPrioritaires[doarticle.Key].ContainsKey(qm.No_Mag))
                                    {
                                        StockArticle SArticle = _ArtEPrioritaires[doarticle.Key][qm.No_Mag];
                                        Transfert NewTransfert = new Transfert();
                                        NewTransfert.Art_Dest = SArt;
                                        NewTransfert.Art_Exp = SArticle;
                                        if (qte >= qm.Qte)
                                        {
                                            NewTransfert.Qte = qm.Qte;
                                        }
                                        else
                                        {
                                            NewTransfert.Qte = qte;
                                        }
                                        qm.Qte -= NewTransfert.Qte;
                                        if (qm.No_Mag != SArt.No_Magasin)
                                        {
                                            databuffer.Add(new CoupleMags(qm.No_Mag, SArt.No_Magasin), NewTransfert);
                                        }
                                        qte -= NewTransfert.Qte;
                                        if (qte <= 0)
                                        {
                                            break;
                                        }
                                    }
                                }

                            }
                        }
                    }



                    // Every key with both ranked receivers and ranked emitters adds an entry,
                    // possibly an empty one.
                    DicLignes.Add(doarticle.Key, databuffer);
                }
            }

            // Flattens the lines into one group per critmod, emitting store and receiving store,
            // with quantities and prices per size order.
            _lTransfert QuantiteTransfert = new _lTransfert();
            foreach (KeyValuePair<ArticleKey, Dictionary<CoupleMags, Transfert>> dic in DicLignes)
            {
                foreach (KeyValuePair<CoupleMags, Transfert> trans in dic.Value)
                {
                    _lLigneTransfert tempLignes = new _lLigneTransfert();
                    StockArticle SArtE = trans.Value.Art_Exp;
                    StockArticle SArtR = trans.Value.Art_Dest;
                    // Zero-quantity moves left by the split are dropped here.
                    if (trans.Value.Qte > 0)
                    {
                        // The size detail is keyed by the emitter's size order and keeps the
                        // purchase and sale prices of both sides. The edited purchase price starts
                        // at the emitter's.
                        _lDetailTransfert tempDetail = new _lDetailTransfert(SArtE.OrdreTaille, trans.Value.Qte);
                        tempDetail.No_Taille = dic.Key.NoLibTaille;
                        tempDetail.PAD = SArtE.PA;
                        tempDetail.PAC = SArtR.PA;
                        tempDetail.PaModif = tempDetail.PAD;
                        tempDetail.PVD = SArtE.PV;
                        tempDetail.PVC = SArtR.PV;
                        CritMagsIndex tempIndex = new CritMagsIndex(dic.Key.NoCritmod, trans.Value.Art_Exp.No_Magasin, trans.Value.Art_Dest.No_Magasin);
                        if (!QuantiteTransfert.Lignes.ContainsKey(tempIndex))
                        {
                            tempLignes.Add(tempDetail);
                            QuantiteTransfert.Lignes.Add(tempIndex, tempLignes);
                        }
                        else
                        {
                            QuantiteTransfert.Lignes[tempIndex].Add(tempDetail);
                        }
                    }
                }
            }
            // With no line, _Transferts stays false and nothing is imported.
            if (QuantiteTransfert.Lignes.Count == 0)
            {
                return;
            }
            this._Transferts = true;
            // Progress step 3 is resized to the number of lines, and every line is dated today.
            Stats.ChangeToStep(3, QuantiteTransfert.Lignes.Count);
            DateTime DateMvt = DateTime.Now.Date;
            Dictionary<string, MetierMvt.LigneTra> DicLineTra = new Dictionary<string, MetierMvt.LigneTra>();
            Dictionary<string, MetierMvt> DicTransfert = new Dictionary<string, MetierMvt>();
            foreach (var item in QuantiteTransfert.Lignes)
            {
                MetierMvt.LigneTra tempLigneTra = new MetierMvt.LigneTra();
                tempLigneTra.No_Collection = this._Environment.UserParams.LocalComportement.CollectionDefaut;
                tempLigneTra.DateTra = DateMvt;
                tempLigneTra.No_CritMod = item.Key.No_Critmod;
                tempLigneTra.No_MagasinE = item.Key.No_MagE;
                tempLigneTra.No_MagasinR = item.Key.No_MagR;
                // One transfer line per group, keyed critmod-emitter-receiver, which is unique
                // because the groups are.
                string Run = string.Format("{0}-{1}-{2}", item.Key.No_Critmod, item.Key.No_MagE, item.Key.No_MagR);
                foreach (var taille in item.Value.Tailles.Values)
                {
                    MetierMvt.LigneTra.CTailles Tails = new MetierMvt.LigneTra.CTailles(taille.Ordre);
                    Tails.Qte = taille.Qte_D;
                    // Size numbers must parse as long for the import.
                    Tails.No_LibTaille = Convert.ToInt64(taille.No_Taille);
                    tempLigneTra.Tailles.Add(taille.No_Taille, Tails);
                }
                DicLineTra.Add(Run, tempLigneTra);
            }
            ContexteReplicateur ctx2 = new ContexteReplicateur(LoadingTraitment, this._Environment, SqlConnection);
            // Creates the transfer movements on the locked connection. DicTransfert receives the
            // created movements, which are read below for the event.
            MetierMvt.ImportationTransfert(ctx2, DicLineTra, DicTransfert, string.Format("Transferts pour réappro. du {0}", DateTime.Now), 1, _Args.TypeUniversalMvt, MetierMvt.PolitiqueDeSaisie.Aucune, null, null, _Args.ClotureAuto, true);

            if (CreateTransfert != null && DicTransfert.Count > 0)
            {
                // Collection labels are read once per collection number and cached for later
                // events.
                Dictionary<long, string> CodeCollection = new Dictionary<long, string>();
                List<long> Collections = new List<long>();
                foreach (var item in DicTransfert.Values)
                {
                    foreach (var codeEnt in item.GetListCodeEnt())
                    {
                        if (!CodeCollection.ContainsKey(item.GetMvtEntNoCollection()))
                        {
                            CodeCollection.Add(item.GetMvtEntNoCollection(), ctx2.SQLReader(string.Format("SELECT libelle FROM collection WHERE no_collection = {0}", item.GetMvtEntNoCollection())).ToString());
                        }
                        // One event per movement code, formatted by ProcedureFormatage.PCode, with
                        // the collection label.
                        CreateTransfert(this, new CreateTransfertEventArgs(ProcedureFormatage.PCode(_Environment.UserParams, null, codeEnt), string.Format("{0}", CodeCollection[item.GetMvtEntNoCollection()])));
                    }
                }
            }
        }
        /// <summary>
        /// Event data for a created order. At the raise site, Collection receives the order's label
        /// from GetAllLibelle.
        /// </summary>
        public class CreateCdeEventArgs
        {
            public string CodeCommande = "";
            public string Collection = "";
            public CreateCdeEventArgs(string CodeCommande, string Collection)
            {
                this.CodeCommande = CodeCommande;
                this.Collection = Collection;
            }
        }
        public delegate void CreateCdeEventHandler(ManageReappro Source, CreateCdeEventArgs Args);
        /// <summary>
        /// Event data for a created transfer movement: its formatted code and the collection label.
        /// </summary>
        public class CreateTransfertEventArgs
        {
            public string CodeTransfert = "";
            public string Collection = "";
            public CreateTransfertEventArgs(string CodeTransfert, string Collection)
            {
                this.CodeTransfert = CodeTransfert;
                this.Collection = Collection;
            }
        }
        public delegate void CreateTransfertEventHandler(ManageReappro Source, CreateTransfertEventArgs Args);
        /// <summary>
        /// Books qte units from emitter to receiver without touching Stock: the receiver's surplus
        /// rises and its need falls, and the emitter's move the opposite way. With 1 unit, emitter
        /// surplus 3 and need -3 become 2 and -2, and receiver -5 and 5 become -4 and 4.
        /// </summary>
        private void UpdateStockArticle(StockArticle ArticleE, StockArticle ArticleR, int qte)
        {
            ArticleR.QteDispo += qte;
            ArticleR.QteNeeded -= qte;
            ArticleE.QteDispo -= qte;
            ArticleE.QteNeeded += qte;
        }
        /// <summary>
        /// Leaves the last row's first two columns as a string pair in ContextReturnData, or null
        /// when there is no row.
        /// </summary>
        private void readInfosEntTrans_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
        {
            Reader.ContextReturnData = null;
            while (SqlDataResult.DataReader.Read())
            {
                Reader.CancelCheck();
                Reader.ContextReturnData = new string[] { SqlDataResult.DataReader.GetString(0), SqlDataResult.DataReader.GetString(1) };
            }
        }

        /// <summary>
        /// Builds one supplier order per store and brand supplier for every ranked receiver still
        /// short, saves the orders in one transaction, and reports them once committed. Any failure
        /// rolls everything back and rethrows the error wrapped in an Exception with the message
        /// RollBack.
        /// </summary>
        private void GenerateCommandes(ContexteReplicateur ctx, ProgressStats Stats, Dictionary<string, Fournisseur> DicFournisseur, bool Franco)
        {
            Dictionary<string, MetierEntrer> dicCommande = new Dictionary<string, MetierEntrer>();
            Dictionary<string, decimal> dicPht = new Dictionary<string, decimal>();
            Dictionary<string, List<KeyValuePair<string, StockArticle>>> dicartstore = new Dictionary<string, List<KeyValuePair<string, StockArticle>>>();
            foreach (KeyValuePair<ArticleKey, Dictionary<string, StockArticle>> articlesmagasin in _ArtRPrioritaires)
            {
                foreach (KeyValuePair<string, StockArticle> artmag in articlesmagasin.Value)
                {
                    if (artmag.Value.QteNeeded > 0)
                    {
                        // Every brand with a need must have at least one supplier; otherwise the
                        // whole run stops with UEG_Exception.
                        if (!_MarqFourns.ContainsKey(artmag.Value.NoMarque))
                        {
                            throw new UEG_Exception(150995054, new object[] { LoadResources.LoadPack.Translate("Une des marques traitées n'a pas de fournisseur") });
                        }
                        // Group key store-supplier, so an order never mixes stores or suppliers.
                        string indexdic = string.Format("{0}-{1}", artmag.Value.No_Magasin, _MarqFourns[artmag.Value.NoMarque][0]);

                        if (!dicCommande.ContainsKey(indexdic))
                        {
                            MetierEntrer DEntrer = MetierEntrer.CreateCommand(ctx);
                            DEntrer.AddEntete(Convert.ToInt64(artmag.Value.No_Magasin), null);
                            DEntrer.SetAllNoFournisseur(Convert.ToInt64(_MarqFourns[artmag.Value.NoMarque][0]));
                            dicCommande.Add(indexdic, DEntrer);
                            // Running order value is need times PAHC; for example, 3 × 12.50 + 2 ×
                            // 20 = 77.50. It is later checked against the supplier's franco.
                            dicPht.Add(indexdic, artmag.Value.QteNeeded * artmag.Value.PAHC);
                            dicartstore.Add(indexdic, new List<KeyValuePair<string, StockArticle>>());
                        }
                        else
                        {
                            dicPht[indexdic] += artmag.Value.QteNeeded * artmag.Value.PAHC;
                        }
                        dicartstore[indexdic].Add(artmag);
                    }
                }
            }
            Stats.ChangeToStep(4, dicCommande.Count);
            List<MetierEntrer> cdesIgnorees = new List<MetierEntrer>();
            // When ClotureAuto is set, closing runs from the transaction's EvCloture event and
            // skips the orders in cdesIgnorees.
            ctx.Transaction(true, false).EvCloture += (sender, e) =>
            {
                if (this.Arguments.ClotureAuto)
                {
                    foreach (MetierEntrer DEntrer in dicCommande.Values)
                    {
                        if (!cdesIgnorees.Contains(DEntrer))
                            DEntrer.Cloture(ctx);
                    }
                }
            };
            try
            {
                foreach (MetierEntrer DEntrer in dicCommande.Values)
                {
                    // The key is rebuilt from the order's store and supplier numbers. It finds
                    // dicPht and dicartstore only when those numbers format back to the strings
                    // used for indexdic; after Convert.ToInt64, a store number "07" would come
                    // back as 7 and miss.
                    string nomagasin = string.Format("{0}-{1}", DEntrer.GetOneNoMagasin(), DEntrer.GetAllNoFournisseur());
                    // With a minimum order value required, orders under a positive threshold are
                    // skipped and not saved. They are neither closed nor reported to CreateCde
                    // listeners.
                    if (Franco)
                    {
                        string nofourn = DEntrer.GetAllNoFournisseur().ToString();
                        if (DicFournisseur.ContainsKey(nofourn))
                        {
                            // With franco 150 and a total of 120 the order is skipped; a franco of
                            // 0 never skips.
                            if (DicFournisseur[nofourn].Franco > 0M && dicPht[nomagasin] < DicFournisseur[nofourn].Franco)
                            {
                                cdesIgnorees.Add(DEntrer);
                                continue;
                            }
                        }
                    }

                    DEntrer.SetAllLibelle(string.Format("Commandes pour réappro. du {0}", DateTime.Now));
                    DEntrer.SetAllFlagType(TypeCde.TypeCdeUniversalCde);
                    DEntrer.SetAllDateEnt(DateTime.Now);
                    DEntrer.SetAllNoCollection(Convert.ToInt64(ctx.UserParams.LocalComportement.CollectionDefaut));
                    Stats.CurrentNbMade++;

                    List<KeyValuePair<string, StockArticle>> dicartmags = dicartstore[nomagasin];
                    // Sorted by critmod, so each critmod yields one order line. The order is saved
                    // each time a new critmod starts and once more at the end.
                    dicartmags.Sort(delegate(KeyValuePair<string, StockArticle> x, KeyValuePair<string, StockArticle> y) { return x.Value.Key.NoCritmod.CompareTo(y.Value.Key.NoCritmod); });
                    string critmodligne = "";
                    MetierEntrer.Ligne DEntree = null;
                    foreach (KeyValuePair<string, StockArticle> artentree in dicartmags)
                    {
                        if (critmodligne != artentree.Value.Key.NoCritmod)
                        {
                            if (critmodligne != "")
                            {
                                DEntrer.Sauvegarde(ctx, true);
                            }
                            critmodligne = artentree.Value.Key.NoCritmod;
                            DEntree = DEntrer.AddLigne(ctx, null, Convert.ToInt64(artentree.Value.Key.NoCritmod))[0];
                            // Each line takes DatePrevLivraison as its expected delivery date.
                            DEntree.DatePrev = new DateTime?(this._Args.DatePrevLivraison.Date);
                        }
                        MetierEntrer.Detail DLigneE = DEntree.AddDetail(ctx, Convert.ToInt64(artentree.Value.NoArticle));
                        // The quantity ordered is the whole remaining need, and both the purchase
                        // price and PCF take PAHC.
                        DLigneE.Qte = artentree.Value.QteNeeded;
                        DLigneE.PA = artentree.Value.PAHC;
                        DLigneE.SetPV(new decimal?(artentree.Value.PV), new decimal?(artentree.Value.PVHT));
                        DLigneE.PCF = artentree.Value.PAHC;
                    }
                    if (critmodligne != "")
                    {
                        DEntrer.Sauvegarde(ctx, true);
                    }
                    this._Commandes = true;
                }
                // Events are raised only after the commit succeeds, so listeners never see orders
                // that were rolled back.
                ctx.Commit();
                if (this.CreateCde != null)
                {
                    foreach (MetierEntrer DEntrer in dicCommande.Values)
                    {
                        if (!cdesIgnorees.Contains(DEntrer))
                            this.CreateCde(this, new CreateCdeEventArgs(DEntrer.GetOneCodeEnt().ToString(), DEntrer.GetAllLibelle()));
                    }
                }
            }
            catch (Exception DException)
            {
                ctx.RollBack();
                throw new Exception("RollBack", DException);
            }
        }
    }
}
