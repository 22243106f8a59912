/*
 * Keeps one model's stock articles across stores in memory, lets ideal-stock quantities be spread
 * over sizes, models and stores, and turns the changes into database instructions. LoadFromCritMod
 * must run first: it clears everything, builds the model and its size grid, then loads the
 * filtered stores and the model's articles. Each article goes through AddNewArticle into three
 * indexes kept in step: by model, by store, and by (model, store, size) key. Public methods take
 * _Mutex, and because C# locks are reentrant, methods calling one another under it do not block.
 * Sauvegarder emits instructions only for articles whose ideal stock changed.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using RepGestionBase;
using TemplateObjet;
using System.Data;
using System.Data.SqlClient;
using RepGestionSQL;
using InfosReaders;
using GestionBase;
using RepGestionBase.Replication;
using static GestionBase.ClassWrite;
using norteRo.StockMini;
using ExtractionWindow;
using LienSGBDM;
using System.Text;

namespace StockIdeal
{
    /// <summary>
    /// Le gestionnaire de stock.
    /// </summary>
    public class ManageStockI : IEnumerable<KeyValuePair<String, List<StockArticle>>>
    {
        /// <summary>
        /// Le modèle actif (avec filtre)
        /// </summary>
        private SModele _Modele;
        /// <summary>
        /// Size grid of the loaded model, built in LoadFromCritMod from _Modele.No_Grille_Taille;
        /// GetLibTaille searches it to check a size before a new article is inserted.
        /// </summary>
        private TGrille_Taille _GrilleTaille;

        /// <summary>
        /// Le modèle actif (avec filtre)
        /// </summary>
        public SModele Modele
        {
            // Set by LoadFromCritMod and null before it has run; its CritMods collection is
            // trimmed there to the entries that have at least one article.
            get { lock (_Mutex) { return _Modele; } }
        }

        public TGrille_Taille GrilleTaille
        {
            // Unlike Modele, read without taking _Mutex; GetLibTaille reaches the grid through
            // this property.
            get { return _GrilleTaille; }
        }

        /// <summary>
        /// La liste des magasins actifs (avec filtre)
        /// </summary>
        public Dictionary<String, Magasin> MagasinsList
        {
            // Hands out the result of AutoObject.StaticClone applied to _Magasins rather than the
            // field itself, taken under the lock while a load may be refilling the dictionary.
            get { lock (_Mutex) {return (Dictionary<String, Magasin>)AutoObject.StaticClone(_Magasins); } }
        }

        /// <summary>
        /// La monnaie dans laquelle on travaille.
        /// </summary>
        private String _MonnaieDefaut = "";
        /// <summary>
        /// Mutex pour rendre méthodes Thread-Safe
        /// </summary>
        private readonly object _Mutex = new object();
        /// <summary>
        /// La liste de tous les magasins actifs (avec filtres)
        /// </summary>
        private Dictionary<String, Magasin> _Magasins = new Dictionary<string, Magasin>();
        /// <summary>
        /// la liste des articles actifs par critère d'ajout (avec filtre)
        /// </summary>
        private Dictionary<String, List<StockArticle>> _ArtsByCrit = new Dictionary<string, List<StockArticle>>();
        /// <summary>
        /// la liste des articles actifs par magasin d'ajout (avec filtre)
        /// </summary>
        private Dictionary<String, List<StockArticle>> _ArtsByMag = new Dictionary<string, List<StockArticle>>();
        /// <summary>
        /// La liste des articles actifs (avec filtres)
        /// </summary>
        private Dictionary<CleArticle, StockArticle> _ArtsByKey = new Dictionary<CleArticle, StockArticle>();
        
        /// <summary>
        /// Constructeur
        /// </summary>
        public ManageStockI()
        {
            // Read once at construction; Sauvegarder passes it to the price search as the default
            // currency alongside each store's own currency.
            _MonnaieDefaut = Parametre.CurrentUser.Params.Comportement.MonnaieDefaut;
        }

        #region LoadFromCritMod
        /// <summary>
        /// ContexteMetier supplies the connection pool and the progress object used by both readers
        /// below.
        /// </summary>
        public void LoadFromCritMod(ContexteMetier ContexteMetier, String No_CritMod)
        {
            // The whole load runs under the lock, so other callers wait until the three article
            // indexes, the store list and the model have all been rebuilt.
            lock (_Mutex)
            {
                // Everything is emptied first, so a second load starts from nothing and no article
                // of the previously loaded model remains in any index.
                _ArtsByCrit.Clear();
                _ArtsByKey.Clear();
                _ArtsByMag.Clear();

                _Magasins.Clear();

                //Initialisation de la requete des magasins
                StringBuilder sbMagasins = new StringBuilder();
                sbMagasins.Append("SELECT m.no_magasin AS m_no_mag, m.nom AS m_nom,  m.ordermagasin AS m_ordermagasin, m.code_magasin AS m_code_mag, m.ville AS m_ville, m.t_nomsociete AS s_nom ");
                sbMagasins.Append("FROM magasin AS m ");

                // The filter component receives the base store query; when it yields a non-empty
                // SQL condition, that condition becomes the WHERE clause, otherwise every row of
                // magasin is read.
                FrontEndFilterComponent filter = new FrontEndFilterComponent();
                filter.FilterQuery(sbMagasins.ToString());
                if (filter.SQLFilter != "")
                {
                    sbMagasins.Append(" WHERE ");
                    sbMagasins.Append(filter.SQLFilter);
                }



				// Its raw handler builds the model for No_CritMod and then the size grid named by
				// that model, both from the reader it is given.
				SQLDirectReader SqlMagasinReader = new SQLDirectReader(ContexteMetier.Pool);
                SqlMagasinReader.RawTraitement += delegate(SQLDirectReader Reader)
                {
                    _Modele = SModele.CreateModeleOnCritmod(No_CritMod, Reader);
                    _GrilleTaille = TGrille_Taille.CreateGrille_Taille(_Modele.No_Grille_Taille, Reader);
                };
                // Executed before the combined query because the article branch of that query
                // reads _Modele.CritMods.
                SqlMagasinReader.Execute(ContexteMetier.ProgressTraitment);

                //Initialisation de la requete des articles
                StringBuilder sbArticles = new StringBuilder();
                sbArticles.Append("SELECT a.no_article AS a_no_article, a.no_libtaille AS a_no_libtaille, a.no_critmod AS a_no_critmod, ");
                sbArticles.Append("a.no_magasin AS a_no_magasin, a.stock AS a_stock, a.qsm AS a_mini, ");
                sbArticles.Append("a.pa AS a_pa, a.pa_hc AS a_pa_hc, a.qvt AS a_qvt, a.pva AS p_pv, ");
                sbArticles.Append("l.libelle AS l_libelle, l.ordre AS l_ordre, l.no_grille_taille AS l_no_grilletaille ");
                sbArticles.Append("FROM article AS a ");
                sbArticles.Append("LEFT JOIN libtaille AS l ON (a.no_libtaille = l.no_libtaille) ");
                // The critmod number is embedded as a literal with each quote doubled, e.g. AB'C
                // becomes 'AB''C'; a null number is turned into an empty string first.
                sbArticles.AppendFormat("WHERE a.no_critmod = '{0}' ", (No_CritMod ?? "").Replace("'", "''"));



                // Query UIDs; the result handler switches on them to tell store rows from article
                // rows.
                const int SELECT_MAGASINS = 0;
                const int SELECT_ARTICLES = 1;

                SQLQuery[] Querys = new SQLQuery[]
                {
                    new SQLQuery(SELECT_MAGASINS, sbMagasins.ToString()),
                    new SQLQuery(SELECT_ARTICLES, sbArticles.ToString())
                };
				// Both queries share one reader; the handler receives a result whose Query.UID
				// says which of the two it holds.
				SQLDirectReader SqlReader = new SQLDirectReader(ContexteMetier.Pool, Querys);
                
                SqlReader.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                {
                    switch (SqlDataResult.Query.UID)
                    {
                        //Récupération des Magasins
                        case SELECT_MAGASINS:
                            while (SqlDataResult.DataReader.Read())
                            {
                                // Cancellation is checked once per row read.
                                Reader.CancelCheck();

                                String NoMag = SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("m_no_mag"));

                                // A store number seen twice keeps only its first row.
                                if (!_Magasins.ContainsKey(NoMag))
                                {
                                    _Magasins.Add(NoMag, new Magasin(
                                        NoMag,
                                        SqlDataResult.DataReader.GetInt32(SqlDataResult.DataReader.GetOrdinal("m_ordermagasin")),
                                        SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("m_code_mag")),
                                        SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("m_nom")),
                                        SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("s_nom")),
                                        SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("m_ville"))));
                                }
                            }
                            
                            break;

                        //Récupération des articles
                        case SELECT_ARTICLES:

                            while (SqlDataResult.DataReader.Read())
                            {
                                Reader.CancelCheck();

                                // Each row becomes a StockArticle keyed by (critmod, size) with
                                // its article number; the store is assigned separately below
                                // because that key carries no store.
                                StockArticle Art = new StockArticle(
                                       new ArticleKey(SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("a_no_critmod")),
                                            SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("a_no_libtaille"))), 
                                            SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("a_no_article")), null, 0);

                                Art.Stock = SqlDataResult.DataReader.GetInt32(SqlDataResult.DataReader.GetOrdinal("a_stock"));
                                Art.StockIdeal = SqlDataResult.DataReader.GetInt32(SqlDataResult.DataReader.GetOrdinal("a_mini"));
                                // StockIdealOrigin keeps the loaded value; Sauvegarder writes only
                                // articles whose StockIdeal no longer equals it.
                                Art.StockIdealOrigin = Art.StockIdeal;
                                Art.QteVendue = SqlDataResult.DataReader.GetInt32(SqlDataResult.DataReader.GetOrdinal("a_qvt"));
                                Art.PA = SqlDataResult.DataReader.GetDecimal(SqlDataResult.DataReader.GetOrdinal("a_pa"));
                                Art.PAHC = SqlDataResult.DataReader.GetDecimal(SqlDataResult.DataReader.GetOrdinal("a_pa_hc"));
                                Art.PV = SqlDataResult.DataReader.GetDecimal(SqlDataResult.DataReader.GetOrdinal("p_pv"));
                                Art.No_Magasin = SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("a_no_magasin"));

                                // Registers the article in all three indexes; a second row with
                                // the same critmod, store and size makes AddNewArticle throw.
                                this.AddNewArticle(Art);
                            }

                            //Retire du modèle les critères qui n'ont aucun article
                            List<GestionBase.ClassWrite.SCritMod> CritmatToRem = new List<GestionBase.ClassWrite.SCritMod>();
                            // Model entries are matched by No_Interne against the critmod numbers
                            // seen on articles; those without any article are collected first and
                            // removed in a second loop, so the collection is not changed while
                            // foreach walks it.
                            foreach (GestionBase.ClassWrite.SCritMod Crit in _Modele.CritMods)
                            {
                                if (!_ArtsByCrit.ContainsKey(Crit.No_Interne))
                                    CritmatToRem.Add(Crit);
                            }

                            foreach (GestionBase.ClassWrite.SCritMod CritSup in CritmatToRem)
                                _Modele.CritMods.Remove(CritSup);
                            break;
                    }
                };

                SqlReader.Execute(ContexteMetier.ProgressTraitment);
            }
        }
        #endregion

        /// <summary>
        /// Retourne true si un magasin est actif (il contient des articles)
        /// </summary>
        /// <param name="NoMagasin"></param>
        /// <returns></returns>
        public bool IsMagasinActif(String NoMagasin)
        {
            lock (_Mutex)
            {
                // A store counts as active only once an article has been added for it; a store
                // read from the magasin query without any article gives false.
                if (_ArtsByMag.ContainsKey(NoMagasin))
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Retourne un magasin selon le No_Magasin.
        /// </summary>
        /// <param name="no_mag"></param>
        /// <returns></returns>
        public Magasin GetMagasinFromNo(string no_mag)
        {
            lock (_Mutex)
            {
                // An unknown number throws a plain Exception with a translated message instead of
                // returning null.
                if (_Magasins.ContainsKey(no_mag)) return _Magasins[no_mag];
                throw new Exception(LoadResources.LoadPack.Translate("Le numéro de magasin n'existe pas."));
            }
        }

        /// <summary>
        /// Retourne la taille selon le No_LibTaille fournit (pas de lock car la fonction est appelé d'une fonction déjà lock).
        /// </summary>
        /// <param name="No_LibTaille"></param>
        /// <returns></returns>
        private TLibTaille GetLibTaille(string No_LibTaille)
        {
            // Linear search of the grid's sizes by No_Interne; null means the size is absent from
            // the loaded grid, which makes Sauvegarder skip a new article.
            foreach (TLibTaille Taille in GrilleTaille.LibTailles)
            {
                if (Taille.No_Interne == No_LibTaille) return Taille;
            }

            return null;
        }

        #region AddNewArticle
        /// <summary>
        /// Ajoute un nouvel article
        /// </summary>
        /// <param name="Art"></param>
        private void AddNewArticle(StockArticle Art)
        {
            // Only empty strings are rejected; these three values are the keys of the three
            // indexes.
            if (Art.Key.NoCritmod == "")
                throw new ArgumentException(LoadResources.LoadPack.Translate("Le numéro de Critmod ne peut pas être nul !"), "Art.Key.NoCritmod");
            if (Art.Key.NoLibTaille == "")
                throw new ArgumentException(LoadResources.LoadPack.Translate("Le numéro de LibTaille ne peut pas être nul !"), "Art.Key.NoLibTaille");
            if (Art.No_Magasin == "") 
                throw new ArgumentException(LoadResources.LoadPack.Translate("Le numéro de Magasin ne peut pas être nul !"), "Art.Key.NoMagasin");

            // Per-model and per-store lists are created on first use.
            if (!_ArtsByCrit.ContainsKey(Art.Key.NoCritmod))
                _ArtsByCrit.Add(Art.Key.NoCritmod, new List<StockArticle>());

            if(!_ArtsByMag.ContainsKey(Art.No_Magasin))
                _ArtsByMag.Add(Art.No_Magasin, new List<StockArticle>());
     
            // The keyed dictionary is filled first: Add throws ArgumentException on a duplicate
            // (critmod, store, size), and at that point neither list has received the article, so
            // a duplicate leaves the lists without it.
            _ArtsByKey.Add(new CleArticle(Art.Key.NoCritmod, Art.No_Magasin, Art.Key.NoLibTaille), Art);
            _ArtsByCrit[Art.Key.NoCritmod].Add(Art);
            _ArtsByMag[Art.No_Magasin].Add(Art);
        }

        #endregion

        #region GetArticlesFromCritMag
        /// <summary>
        /// Retourne la liste des articles quant à leur critère et leur magasin d'ajout.
        /// </summary>
        /// <param name="No_Critmod"></param>
        /// <param name="No_Magasin"></param>
        /// <returns></returns>
        public List<StockArticle> GetArticlesFromCritMag(String No_Critmod, String No_Magasin)
        {
            lock (_Mutex)
            {
                List<StockArticle> Liste = new List<StockArticle>();

                // Empty strings act as wildcards: both set gives that model's articles in that
                // store, both empty gives every article, one empty gives all articles of the
                // other. The result is a new list, so callers may add articles while iterating it.
                if (No_Critmod != "" && No_Magasin != "")
                {
                    if (_ArtsByCrit.ContainsKey(No_Critmod))
                    {
                        foreach (StockArticle Article in _ArtsByCrit[No_Critmod])
                        {
                            if (Article.No_Magasin == No_Magasin)
                                Liste.Add(Article);
                        }
                    }
                }
                else if (No_Critmod == "" && No_Magasin == "")
                {
                    foreach (KeyValuePair<CleArticle, StockArticle> kp in _ArtsByKey)
                        Liste.Add(kp.Value);
                }
                else if (No_Critmod != "" && No_Magasin == "")
                {
                    // Unlike the first branch, the model must already have articles here: indexing
                    // a missing key throws KeyNotFoundException.
                    foreach (StockArticle Article in _ArtsByCrit[No_Critmod])
                        Liste.Add(Article);
                }
                else if (No_Critmod == "" && No_Magasin != "")
                {
                    // The store must already have articles, for the same reason as the branch
                    // above.
                    foreach (StockArticle Article in _ArtsByMag[No_Magasin])
                        Liste.Add(Article);
                }

                return Liste;
            }
        }
        #endregion

        #region GetArticle
        /// <summary>
        /// Renvoi l'article possédant la clé indiquée ou null si l'article n'existe pas.
        /// </summary>
        /// <param name="ArtKey"></param>
        /// <returns></returns>
        private StockArticle GetArticle(CleArticle ArtKey)
        {
            lock (_Mutex)
            {
                // Returns null rather than throwing; CreateOrUpdateQteIdeale and CopyLine use that
                // to decide whether to create the article.
                if (_ArtsByKey.ContainsKey(ArtKey))
                    return _ArtsByKey[ArtKey];

                return null;
            }
        }
        #endregion

        #region CreateOrUpdateQteIdeale
        /// <summary>
        /// Permet de définir une nouvelle quantite ideale pour STockIdeale
        /// </summary>
        /// <param name="ArtKey">Clé de l'article</param>
        /// <param name="Qte">Nouvelle quantité</param>
        public void CreateOrUpdateQteIdeale(CleArticle ArtKey, int Qte)
        {
            lock ( _Mutex )
            {
				StockArticle Art = this.GetArticle(ArtKey);
                if (Art == null)
                {
                    // A missing (critmod, store, size) is created on the fly; the store is set
                    // before AddNewArticle because that method rejects an empty store and indexes
                    // the article by it.
                    Art = new StockArticle(new ArticleKey(ArtKey.NoCritmod, ArtKey.NoLibTaille), 0);
                    Art.No_Magasin = ArtKey.NoMagasin;
                    Art.StockIdeal = Qte;
                    this.AddNewArticle(Art);
                }
                // For an existing article this is the actual update; for a new one it repeats the
                // values just set.
                Art.No_Magasin = ArtKey.NoMagasin;
                Art.StockIdeal = Qte;
            }
        }
        #endregion

        #region CopyLine
        /// <summary>
        /// Copies ideal stocks size by size from the line (source critmod, source store) to the
        /// line (destination critmod, destination store), matching articles by size number.
        /// </summary>
        private void CopyLine(String src_NoCritmod, string src_NoMag, String dst_NoCritmod, String dst_NoMag, bool bOverwrite)
        {
            lock (_Mutex)
            {
                // Overwrite mode: every destination article of that model and store is set to 0,
                // then each source size is copied, creating missing ones. Example: source S=3, M=5
                // and destination S=2, L=4 give S=3, M=5, L=0. The destination model must already
                // have articles, as _ArtsByCrit is indexed directly, and must differ from the
                // source line, since the zeroing pass would otherwise clear the values before they
                // are read; the MakeSame methods skip that pair.
                if (bOverwrite)
                {
                    foreach (StockArticle ArtSrc in _ArtsByCrit[dst_NoCritmod])
                    {
                        if (ArtSrc.No_Magasin == dst_NoMag) ArtSrc.StockIdeal = 0;
                    }
                    foreach (StockArticle ArtDst in GetArticlesFromCritMag(src_NoCritmod, src_NoMag))
                    {
                        CreateOrUpdateQteIdeale(new CleArticle(dst_NoCritmod, dst_NoMag, ArtDst.Key.NoLibTaille), ArtDst.StockIdeal);
                    }
                }
                else
                {
                    // Fill mode: a destination size takes the source value only when its own ideal
                    // stock is 0, so source S=3, M=5 and destination S=2, M=0 give S=2, M=5.
                    // Destination sizes absent from the source are left alone.
                    foreach (StockArticle ArtDst in GetArticlesFromCritMag(src_NoCritmod, src_NoMag))
                    {
                        CleArticle ArtDstKey = new CleArticle(dst_NoCritmod, dst_NoMag, ArtDst.Key.NoLibTaille);
                        StockArticle ArtDstObj = GetArticle(ArtDstKey);

                        // A missing destination size is created with its store set before
                        // AddNewArticle indexes it; whether it is then filled depends on the
                        // StockIdeal it starts with.
                        if (ArtDstObj == null)
                        {
                            ArtDstObj = new StockArticle(new ArticleKey(ArtDstKey.NoCritmod, ArtDstKey.NoLibTaille), 0);
                            ArtDstObj.No_Magasin = ArtDstKey.NoMagasin;
                            AddNewArticle(ArtDstObj);
                        }
                        ArtDstObj.No_Magasin = ArtDstKey.NoMagasin;
                        if (ArtDstObj.StockIdeal == 0)
                        {
                            ArtDstObj.StockIdeal = ArtDst.StockIdeal;
                        }
                    }
                }
            }
        }
        #endregion

        #region MakeSame
        /// <summary>
        /// Permet de copier les stocks idéaux d'un couple (article, magasin) dans tous les couples (aticle, autres magasins)
        /// </summary>
        /// <param name="MakeSameTraitment">La barre de progression</param>
        /// <param name="no_crit">numéro base de l'article</param>
        /// <param name="no_mag">numéro du magasin</param>
        public void MakeSameOneCritInEachMag(ProgressTraitment MakeSameTraitment, String no_crit, String no_mag)
        {
            lock (_Mutex)
            {
                // Overwrites the same model's line in every other store with the source line;
                // cancellation is checked after each complete copy, never in the middle of one.
                foreach (String key in _Magasins.Keys)
                {
                    if (key != no_mag)
                    {
                        CopyLine(no_crit, no_mag, no_crit, key, true);
                        MakeSameTraitment.CancelCheck();
                    }
                }
            }
        }

        /// <summary>
        /// Permet de copier les stocks idéaux d'un couple (article, magasin) dans les couples (autres articles, magasin)
        /// </summary>
        /// <param name="MakeSameTraitment">La barre de progression</param>
        /// <param name="no_crit">numéro base de l'article</param>
        /// <param name="no_mag">numéro du magasin</param>
        public void MakeSameAllCritInOneMag(ProgressTraitment MakeSameTraitment, String no_crit, String no_mag)
        {
            lock (_Mutex)
            {
                // Overwrites the same store's line for each other entry of the loaded model,
                // naming the destination by the entry's No_Critmod.
                foreach (SCritMod key in _Modele.CritMods)
                {
                    if (key.No_Critmod != no_crit)
                    {
                        CopyLine(no_crit, no_mag, key.No_Critmod, no_mag, true);
                        MakeSameTraitment.CancelCheck();
                    }
                }
            }
        }

        /// <summary>
        /// Permet de copier les stocks idéaux d'un couple (article, magasin) dans tous les couples (autres articles, autres magasins)
        /// </summary>
        /// <param name="MakeSameTraitment">La barre de progression</param>
        /// <param name="no_crit">numéro base de l'article</param>
        /// <param name="no_mag">numéro du magasin</param>
        public void MakeSameAllCritInEachMag(ProgressTraitment MakeSameTraitment, String no_crit, String no_mag)
        {
            lock (_Mutex)
            {
                // Every (model, store) pair except the source pair itself is overwritten: with 3
                // model entries and 4 stores that makes 11 copies.
                foreach( SCritMod key_crit in _Modele.CritMods)
                {
                    foreach (String key_mag in _Magasins.Keys)
                    {
                        if (key_crit.No_Critmod != no_crit || key_mag != no_mag)
                        {
                            CopyLine(no_crit, no_mag, key_crit.No_Critmod, key_mag, true);
                            MakeSameTraitment.CancelCheck();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Permet de copier les stocks idéaux d'un couple (article, magasin) dans les stocks idéaux vides de tous les couples (autres articles, autres magasins) 
        /// </summary>
        /// <param name="MakeSameTraitment">La barre de progression</param>
        /// <param name="no_crit">numéro base de l'article</param>
        /// <param name="no_mag">numéro du magasin</param>
        public void MakeSameAllEmptyFields(ProgressTraitment MakeSameTraitment, String no_crit, String no_mag)
        {
            lock (_Mutex)
            {
                // Same walk as MakeSameAllCritInEachMag, but CopyLine runs in fill mode, so only
                // destination sizes whose ideal stock is 0 receive the source value.
                foreach (SCritMod key_crit in _Modele.CritMods)
                {
                    foreach (String key_mag in _Magasins.Keys)
                    {
                        if (key_crit.No_Critmod != no_crit || key_mag != no_mag)
                        {
                            CopyLine(no_crit, no_mag, key_crit.No_Critmod, key_mag, false);
                            MakeSameTraitment.CancelCheck();
                        }
                    }
                }
            }
        }
        #endregion

        #region MakeSameAllTailles
        /// <summary>
        /// Permet de donner le même stock idéal à toutes les tailles d'un couple (article, magasin).
        /// </summary>
        /// <param name="no_crit">numéro base de l'article</param>
        /// <param name="no_mag">numéro du magasin</param>
        /// <param name="valeur">le stock idéal à appliquer</param>
        public void MakeSameAllTailles(ProgressTraitment MakeSameTraitment, String no_crit, String no_mag, int valeur )
        {
            lock (_Mutex)
            {
                // Applies valeur to each size of the given model and store that already has an
                // article; sizes with no article in that line are not visited, so none is added.
                // Cancellation is checked once, after the whole loop.
                foreach (StockArticle ArtDst in GetArticlesFromCritMag(no_crit, no_mag))
            {
                CleArticle ArtDstKey = new CleArticle(no_crit, no_mag, ArtDst.Key.NoLibTaille);
                StockArticle ArtDstObj = GetArticle(ArtDstKey);

                if (ArtDstObj == null)
                {
                    ArtDstObj = new StockArticle(new ArticleKey(ArtDstKey.NoCritmod, ArtDstKey.NoLibTaille),0);
                    AddNewArticle(ArtDstObj);
                }
                ArtDstObj.StockIdeal = valeur;
            }
                MakeSameTraitment.CancelCheck();
            }
        }
        #endregion

        #region Sauvegarder
        /// <summary>
        /// Sauvegarde des données
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <returns></returns>
        public Instructions Sauvegarder(ContexteMetier ContexteMetier)
        {
            lock (_Mutex)
            {
                // Only builds the instruction list; nothing is written to the database here, and
                // StockIdealOrigin is not reset, so a second call without reloading yields the
                // same instructions again.
                Instructions Instrs = new Instructions();

                foreach (StockArticle Article in _ArtsByKey.Values)
                {
                        if (Article.StockIdeal != Article.StockIdealOrigin)
                        {
                            // Si c'est un article qui existe déjà on effectue l'update direct en base sinon on l'inssert mais après avoir récupérer les informations nécessaire.
                            if (Article.NoArticle != "")
                            {
                                // Si c'est un article qui existe déjà on effectue l'update direct en base.
                                Field a = new Field("qsm", Article.StockIdeal);
                                // Existing article: a single-field update of qsm on table article,
                                // identified by its article number.
                                Instrs.Add(new InsUpdateMagic("article", new Field[] { a }, Article.NoArticle));
                            }
                            else
                            {
                                InstArticle InstArticle;

                                // Takes the lock this thread already holds, which C# allows.
                                lock ( _Mutex)
                                {
                                    // Si le lib taille est null on oublie cette article
                                    if (GetLibTaille(Article.Key.NoLibTaille) == null)
                                        continue;

                                    // Finds the model entry whose No_Interne equals the article's
                                    // critmod; its Pm value feeds the price search.
                                    SCritMod Critmod = null;
                                    foreach (SCritMod Crit in _Modele.CritMods)
                                    {
                                        if (Article.Key.NoCritmod == Crit.No_Interne)
                                        {
                                            Critmod = Crit;
                                            break;
                                        }
                                    }

                                    // Le magasin doit être présent dans le cas d'un article nouveau.
                                    InfosReaders.InfosMagasin InfosMagasin = SGBDM.Magasins.GetByNo(Article.No_Magasin);

                                    // Pour trouver des prix on va instancier une méthode de calcul de prix.
                                    InstArticle.GuessPrice Pricer = new InstArticle.GuessPrice();
                                    // The price search uses the store's currency, the default
                                    // currency read at construction and the user's decimal
                                    // setting; on success its PA, PCF and PVA become the article's
                                    // PA, PAHC and PV, which the insert below then carries. A
                                    // failed search aborts the whole save with a UEG_Exception, so
                                    // no list is returned.
                                    if (Pricer.FindPrice(ContexteMetier, Critmod.Pm, Article.Key.NoCritmod, Article.No_Magasin, Article.Key.NoLibTaille, InfosMagasin.Monnaie.NoMonnaie , _MonnaieDefaut, Parametre.CurrentUser.Params.Comportement.TailleDecimal))
                                    {
                                        if (Pricer != null)
                                        {
                                            Article.PA = Pricer.PA;
                                            Article.PAHC = Pricer.PCF;
                                            Article.PV = Pricer.PVA;
                                        }
                                    }
                                    else
                                    {
                                        throw new logger.UEG_Exception(150994958);
                                    }
                                }//Fin lock

                                //Le creer/update
                                InstArticle = new InstArticle(
                                    new Field("no_article", Article.NoArticle),
                                    new Field("no_critmod", Article.Key.NoCritmod),
                                    new Field("no_magasin", Article.No_Magasin),
                                    new Field("no_libtaille", Article.Key.NoLibTaille),
                                    new Field("qsm", Article.StockIdeal),
                                    new Field("pa", Article.PA),
                                    new Field("pa_hc", Article.PAHC),
                                    new Field("pva", Article.PV)
                                );
                                Instrs.Add(InstArticle);
                            }
                        }
                }
                return Instrs;
            }
        }
        #endregion

        #region Implementations IEnumerator
        public IEnumerator<KeyValuePair<String, List<StockArticle>>> GetEnumerator()
        {
            lock (_Mutex)
            {
                // Enumerates the per-store index, one entry per store with its articles; the lock
                // is held only while the enumerator is created, not during the iteration.
                return _ArtsByMag.GetEnumerator();
            }
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            lock (_Mutex)
            {
                // Non-generic form of the same per-store enumeration.
                return _ArtsByMag.GetEnumerator();
            }
        }
        #endregion
    }
}
