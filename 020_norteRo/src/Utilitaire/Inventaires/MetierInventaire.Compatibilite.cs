/*
 * Converts inventories kept in the older invarticle/invcritmod tables to the
 * invnewarticle/invnewcritmod layout, and builds the per-model size grid used for direct entry.
 * ConversionInventaire reads every old article row of the inventory in the current transaction. It
 * first registers each store through AddInvent/AddInvMagasin, which fill the shared
 * _Inventaires[0] and _DicMagasin. It then queues insert instructions for the new tables, and
 * deletions of the old rows after them. Every instruction goes through SauvegardeParBlock, and
 * nothing is committed until the last step. LoadCritmod runs up to four queries through one
 * SQLDirectReader and merges their rows into a SaisiesDirectes keyed by store and size position.
 */
using System;
using System.Text;
using System.Collections.Generic;

using logger;
using RepCommon;
using RepCommon.Constantes;
using RepMetier;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using Filters;
using TemplateObjet;
using TemplateObjet.API;
using LoadResources;


namespace norteRo.Utilitaire.Inventaires
{
    public partial class MetierInventaire
    {
        #region Compatibilité Inventaire
        /// <summary>Utilisé dans l'object CompatibleInventaire</summary>
        public Inventaire CompatibleInventaire = new Inventaire();

        /// <summary>Utilisé dans l'object CompatibleInventaire</summary>
        public void LoadCompatibleInventaire(ContexteMetier ContexteMetier)
        {

            // Columns are read by position, so indexes 0 to 4 in the callback must stay aligned
            // with the order of the SELECT list. The date arrives as text and is parsed by
            // StringSQL.FromSQLDateTime, and the callback runs once for each returned row.
            ContexteMetier.SQLReader(string.Format("SELECT i.no_invent, i.libelle, i.date, i.filtre, i.state, i.no_monnaies, e.entmulti, i.priv FROM invent AS i LEFT JOIN entmvt AS e ON (e.no_entmvt = i.no_entmvt) WHERE i.no_invent = '{0}'", GetInventNoInvent()), delegate(SQLReaderResult SqlDataResult)
            {
                CompatibleInventaire.NoInvent = SqlDataResult.DataReader.GetString(0);
                CompatibleInventaire.Name = SqlDataResult.DataReader.GetString(1);
                CompatibleInventaire.Date = StringSQL.FromSQLDateTime(SqlDataResult.DataReader.GetString(2));
                CompatibleInventaire.XMLFilter = SqlDataResult.DataReader.GetString(3);
                // The stored integer is cast directly to InventaireStates, so a value with no
                // matching member is kept as a bare number rather than rejected.
                CompatibleInventaire.State = (InventaireStates)SqlDataResult.DataReader.GetInt32(4);
            });

        }

        /// <summary>
        /// Returns true only after a successful commit. It returns false without touching the
        /// database when the inventory is already in the new format, has no number, or the context
        /// is not both TLR and admin. It also returns false after a CancelException, once the
        /// transaction is rolled back.
        /// </summary>
        public bool ConversionInventaire(ContexteMetier ContexteMetier)
        {
            // GetInventNewFormat unboxes the newformat field, so that field must be loaded and
            // non-null before this test runs.
            if (GetInventNewFormat() || _Inventaires[0]["no_invent"] == null || !ContexteMetier.IsTLR || !ContexteMetier.IsAdmin)
            {
                return false;
            }

            ContexteMetier.ProgressTraitment.Stats.ClearSteps();

            // The first ChangeToStep resets step 0 before the two steps are declared; the second
            // one makes step 0 current with a zero total, which the count query replaces later.
            ContexteMetier.ProgressTraitment.Stats.ChangeToStep(0, 0);
            ContexteMetier.ProgressTraitment.Stats.AddStep(new TemplateObjet.ProgressStep(LoadPack.Translate("Inventaire"), LoadPack.Translate("Conversion de inventaire"), true));
            ContexteMetier.ProgressTraitment.Stats.AddStep(new TemplateObjet.ProgressStep(LoadPack.Translate("Enregistrement des données dans la base"), LoadPack.Translate("Enregistre les données de l'inventaire dans la base.\nAucune donnée ne sera réellement enregistrée avant la fin de cette opération"), true));
            ContexteMetier.ProgressTraitment.Stats.ChangeToStep(0, 0);

            // Store number to currency number; AddInvent needs the currency the first time a store
            // is met in the article loop, and a store missing here makes the dictionary lookup
            // throw KeyNotFoundException.
            Dictionary<long, long> monnaiesmagasin = new Dictionary<long, long>();
            string query = "SELECT no_magasin, no_monnaies FROM magasin";
            ContexteMetier.SQLReader(query, delegate(SQLReaderResult data)
            {
                monnaiesmagasin.Add(data.DataReader.GetInt64(0), data.DataReader.GetInt64(1));
            });

            // The row count becomes CurrentNbToDo for step 0, which the percentage formula below
            // divides by. When the count is 0 the article callback never runs, so no division
            // takes place.
            query = string.Format("SELECT count(*) FROM invarticle where no_invent = {0}", GetInventNoInvent());
            ContexteMetier.SQLReader(query, delegate(SQLReaderResult data)
            {
                ContexteMetier.ProgressTraitment.Stats.ChangeToStep(0, data.DataReader.GetInt64(0));
            });

            // listeIArticle is the pending instruction buffer. magasins, critmods and invarticles
            // are kept so that each store, each model criterion and each old row id is handled
            // once.
            Instructions listeIArticle = new Instructions();
            HashSet<long> magasins = new HashSet<long>();
            HashSet<long> critmods = new HashSet<long>();
            HashSet<long> invarticles = new HashSet<long>();
            long oldp100 = 0;

            query = string.Format("SELECT no_invarticle, qsr, qsb, qsi, invarticle.pamp, decote, no_magasin, no_critmod, no_article FROM invarticle LEFT JOIN article USING (no_article) where no_invent =  {0}", GetInventNoInvent());
            // The first queued instruction resets percentprepa to 0 and state to 1 on the
            // inventory header, identified by its magic field so it resolves even before a number
            // is assigned.
            listeIArticle.Add(new InsUpdateMagic("invent", new Field[] { new Field("percentprepa", 0), new Field("state", 1) }, _Inventaires[0].GetMagicField("no_invent")));

            BeginTransation(ContexteMetier, true, true);
            try
            {
                ContexteMetier.SQLReader(query, delegate(SQLReaderResult data)
                {
                    ContexteMetier.ProgressTraitment.Stats.CurrentNbMade++;
                    // Integer percentage shifted ten rows ahead: with CurrentNbToDo 200, row 1
                    // gives (1 + 10) * 100 / 200 = 5 and row 50 gives 30.
                    long p100 = (ContexteMetier.ProgressTraitment.Stats.CurrentNbMade + 10) * 100 / ContexteMetier.ProgressTraitment.Stats.CurrentNbToDo;
                    // A header update is queued only when the integer percentage changes, so at
                    // most one percentprepa instruction is produced per distinct value.
                    if (p100 != oldp100)
                    {
                        oldp100 = p100;
                        listeIArticle.Add(new InsUpdateMagic("invent", new Field[] { new Field("percentprepa", p100) }, _Inventaires[0].GetMagicField("no_invent")));
                    }

                    long no_invarticle = data.DataReader.GetInt64(0);
                    int qsr = data.DataReader.GetInt32(1);
                    int qsb = data.DataReader.GetInt32(2);
                    int qsi = data.DataReader.GetInt32(3);
                    decimal pamp = data.DataReader.GetDecimal(4);
                    decimal decote = data.DataReader.GetDecimal(5);
                    long no_magasin = data.DataReader.GetInt64(6);
                    long no_critmod = data.DataReader.GetInt64(7);
                    long no_article = data.DataReader.GetInt64(8);

                    // The first row seen for a store refreshes header 0 with that store's currency
                    // and adds or restores its invmagasin row. BlockSauvegarde is called here,
                    // before any invnewarticle instruction refers to that invmagasin through its
                    // magic field.
                    if (!magasins.Contains(no_magasin))
                    {
                        AddInvent(0, monnaiesmagasin[no_magasin]);
                        AddInvMagasin(no_magasin, 0);
                        magasins.Add(no_magasin);
                        BlockSauvegarde();
                    }

                    // Rows whose three quantities are all zero create no invnewarticle row. They
                    // still add their id to invarticles and their criterion to critmods, so they
                    // are deleted and their category is carried over.
                    if (qsr != 0 || qsb != 0 || qsi != 0)
                    {
                        // Each quantity outside ±10,000,000 is replaced by 0 on its own. For
                        // example, qsr 20,000,000 with qsb 5 keeps qsb 5 and writes qsr 0.
                        if (qsr > 10000000 || qsr < -10000000)
                            qsr = 0;
                        if (qsb > 10000000 || qsb < -10000000)
                            qsb = 0;
                        if (qsi > 10000000 || qsi < -10000000)
                            qsi = 0;

                        Fields insertfields = new Fields();
                        insertfields.Add(new Field("no_article", no_article));
                        insertfields.Add(new Field("qsr", qsr));
                        // The invmagasin link is a magic field, so it can point to an invmagasin
                        // row created in the same batch that has no database number yet.
                        insertfields.Add(_DicMagasin[no_magasin].GetMagicField("no_invmagasin"));
                        insertfields.Add(new Field("qsb", qsb));
                        insertfields.Add(new Field("pamp", pamp));
                        insertfields.Add(new Field("qtransit", 0));
                        insertfields.Add(new Field("qsi", qsi));
                        insertfields.Add(new Field("decote", decote));
                        listeIArticle.Add(new InstInsertToUpdateMagic("invnewarticle", insertfields));
                    }

                    if (!invarticles.Contains(no_invarticle))
                    {
                        invarticles.Add(no_invarticle);
                    }

                    if (!critmods.Contains(no_critmod))
                    {
                        critmods.Add(no_critmod);
                        // Each distinct no_critmod is queued once for invnewcritmod, linked to
                        // header 0 through its magic field.
                        listeIArticle.Add(new InstInsertToUpdateMagic("invnewcritmod ", new Field[] { new Field("no_critmod", no_critmod), _Inventaires[0].GetMagicField("no_invent") }));
                    }

                    // The buffer is flushed once it holds 100 instructions. Everything in it is
                    // sent with the store of the current row as target, including header and
                    // category instructions queued earlier in the same block.
                    if (listeIArticle.Count >= 100)
                    {
                        SauvegardeParBlock(1000, listeIArticle, new string[] { no_magasin.ToString() });
                        listeIArticle.Clear();
                    }
                });

                // The closing header update sets percentprepa 100, state 2 and newformat true. It
                // is flushed with an empty store list, after every article row has been flushed.
                listeIArticle.Add(new InsUpdateMagic("invent", new Field[] { new Field("percentprepa", 100), new Field("state", 2), new Field("newformat", true) }, _Inventaires[0].GetMagicField("no_invent")));
                SauvegardeParBlock(1000, listeIArticle, new string[0]);
                listeIArticle.Clear();

                // Suppression des anciennes lignes articles.
                List<string> nos = new List<string>();
                // Old rows are deleted by id in chunks of at most 2000: 4500 ids give chunks of
                // 2000, 2000 and 500.
                foreach (long no_invarticle in invarticles)
                {
                    nos.Add(no_invarticle.ToString());
                    if (nos.Count >= 2000)
                    {
                        listeIArticle.Add(new InstructionDeleteMasse("invarticle", nos));
                        nos = new List<string>();
                    }
                }
                if (nos.Count > 0)
                {
                    listeIArticle.Add(new InstructionDeleteMasse("invarticle", nos));
                }
                // The list is replaced so the category ids below do not mix with the article ids
                // just queued.
                nos = new List<string>();
                // This flush uses block size 1 with priority AJ and job type Inventaire. The same
                // settings are used for the category deletions below.
                SauvegardeParBlock(1, listeIArticle, null, RepCommon.Constantes.RepPriorities.AJ, JobTypes.Inventaire, true);
                listeIArticle.Clear();

                // Suppression des anciennes catégories.
                foreach (long no_critmod in critmods)
                {
                    nos.Add(no_critmod.ToString());
                    if (nos.Count >= 2000)
                    {
                        // The condition pattern takes the joined id list as {0} and the inventory
                        // magic field as {1}, so only this inventory's invcritmod rows are
                        // removed.
                        listeIArticle.Add(new InstructionDeleteMasse("invcritmod", nos, "no_critmod IN({0}) and no_invent = {1}", new Field[] { _Inventaires[0].GetMagicField("no_invent") }));
                        nos = new List<string>();
                    }
                }
                if (nos.Count > 0)
                {
                    listeIArticle.Add(new InstructionDeleteMasse("invcritmod", nos, "no_critmod IN({0}) and no_invent = {1}", new Field[] { _Inventaires[0].GetMagicField("no_invent") }));
                }

                // After the id-based deletions, these condition-based deletes remove any remaining
                // invcritmod and invarticle rows of the inventory, including rows the article
                // query did not return.
                listeIArticle.Add(new InstructionDeleteWithCondition("invcritmod", "no_invent = {0} ", new Field[] { _Inventaires[0].GetMagicField("no_invent") }));
                listeIArticle.Add(new InstructionDeleteWithCondition("invarticle", "no_invent = {0} ", new Field[] { _Inventaires[0].GetMagicField("no_invent") }));
                SauvegardeParBlock(1, listeIArticle, null, RepCommon.Constantes.RepPriorities.AJ, JobTypes.Inventaire, true);
                listeIArticle.Clear();

                // Only this path returns true. A CancelException during commit rolls back and
                // falls through to return false, while any other error rolls back and propagates.
                try
                {
                    Commit();
                    return true;
                }
                catch (CancelException)
                {
                    RollBack();
                }
                catch
                {
                    RollBack();
                    throw;
                }
            }
            catch (CancelException)
            {
                RollBack();
            }
            catch
            {
                RollBack();
                throw;
            }
            return false;
        }

        #region Saisie directe

        /// <summary>
        /// Builds the size grid for one model criterion over every store allowed by the inventory
        /// filter. Sizes are placed by lt.ordre and filled with the inventory quantities. When
        /// LoadAjust is true and the inventory has a linked movement, the quantities already
        /// adjusted are added as well.
        /// </summary>
        public SaisiesDirectes LoadCritmod(ContexteMetier ContexteMetier, string NoCritmod, bool LoadAjust)
        {
            SaisiesDirectes Data = new SaisiesDirectes();

            StringBuilder query = new StringBuilder();
            StringBuilder queryproc = new StringBuilder();

            // Liste des magasins.
            string ChampSqlMagasin = ProcedureFormatage.ChampSqlMagasin("mag");

            queryproc.AppendLine("SELECT mag.no_magasin, ");
            queryproc.AppendLine(ChampSqlMagasin);
            queryproc.AppendLine("FROM magasin AS mag ");
            UserFilterComponent userFilter = ContexteMetier.CreateFilter();

            // FilterQuery receives the query text before the inventory filter XML is assigned;
            // SQLFilter is read afterwards and appended as a WHERE clause only when it is not
            // empty.
            userFilter.FilterQuery(queryproc.ToString());

            userFilter.XMLFilter = GetInventFiltreXML();
            if (userFilter.SQLFilter != "")
            {
                queryproc.AppendLine("WHERE ");
                queryproc.AppendLine(userFilter.SQLFilter);
            }

            // Column order used by case 0: article, store, size order, size label, barcode, size
            // number, stock defaulted to 0, then the store fields.
            query.AppendLine("SELECT a.no_article, mag.no_magasin, lt.ordre, lt.libelle, MIN(c.code) AS code, ");
            query.AppendLine("lt.no_libtaille, COALESCE(a.stock, 0), ");
            query.AppendLine(ChampSqlMagasin);
            query.AppendLine("FROM critcode AS cc ");
            query.AppendLine("LEFT JOIN code AS c USING(no_code) ");
            query.AppendLine("LEFT JOIN libtaille AS lt USING (no_libtaille) ");
            // Joining stores ON (true) pairs every size code with every store. The FULL JOIN then
            // attaches the store's article when one exists, and leaves no_article null when it
            // does not.
            query.AppendLine("LEFT JOIN magasin AS mag ON (true) ");
            query.AppendLine("FULL JOIN article AS a ON (cc.no_critmod = a.no_critmod AND cc.no_libtaille = a.no_libtaille and a.no_magasin = mag.no_magasin) ");
            // NoCritmod is escaped by EchappeSQL, and sizes with an empty label are excluded.
            query.AppendLine(string.Format("WHERE cc.no_critmod = '{0}' AND lt.libelle <> ''", EchappeSQL(NoCritmod)));
            userFilter.FilterQuery(query.ToString());
            userFilter.XMLFilter = GetInventFiltreXML();
            if (userFilter.SQLFilter != "")
            {
                query.AppendLine(" AND ");
                query.AppendLine(userFilter.SQLFilter);
            }

            query.AppendLine("GROUP BY a.no_article, mag.no_magasin, lt.ordre, lt.libelle, lt.no_libtaille, COALESCE(a.stock, 0), ");
            query.AppendLine(ChampSqlMagasin);
            // Groups where no code matched are dropped. MIN(c.code) keeps a single barcode when a
            // size has several.
            query.AppendLine("HAVING MIN(c.code) IS NOT NULL");

            query.AppendLine("ORDER BY mag.code_magasin,  lt.ordre");


            List<SQLQuery> queries = new List<SQLQuery>();
            // The numbers given to SQLQuery are the UIDs tested by the switch below. Rows with UID
            // 1 and 2 only update cells already created by the rows of UID 0.
            queries.Add(new SQLQuery(0, query.ToString()));
            queries.Add(new SQLQuery(99, queryproc.ToString()));
            // Quantities already stored in invnewarticle for this model in this inventory,
            // identified by store and article.
            queries.Add(new SQLQuery(1, string.Format("SELECT a.no_magasin, ia.no_article, ia.qsi, ia.qsr, ia.qsb, ia.no_invmagasin FROM invnewarticle AS ia LEFT JOIN invmagasin AS im USING(no_invmagasin) LEFT JOIN article AS a ON (a.no_article = ia.no_article) WHERE im.no_invent = '{1}' AND a.no_critmod = '{0}'", EchappeSQL(NoCritmod), GetInventNoInvent())));

            if (LoadAjust)//on charge si on veux afficher les ajustements
            {
                if (GetInventNoEntMvt() != null)
                {
                    // Delivered quantities of every movement that shares entmulti with the
                    // inventory's linked movement, for lines of this model.
                    queries.Add(new SQLQuery(2, string.Format("SELECT e.no_magasin, d.no_article, d.qt_liv FROM detmvt AS d LEFT JOIN ligmvt AS l ON (l.no_ligmvt = d.no_ligmvt) LEFT JOIN entmvt AS e ON (e.no_entmvt = l.no_entmvt) WHERE l.no_critmod = '{0}' AND e.entmulti in(SELECT entmulti from entmvt WHERE no_entmvt ='{1}')", EchappeSQL(NoCritmod), GetInventNoEntMvt())));
                }
            }
            SQLDirectReader reader = new SQLDirectReader(ContexteMetier.Pool, queries.ToArray());

            reader.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
            {
                switch (SqlDataResult.Query.UID)
                {
                    // Store query: creates a header for every filtered store, including stores
                    // with no article for the model. A store already present is skipped.
                    case 99:
                        while (SqlDataResult.DataReader.Read())
                        {
                            // CancelCheck runs on every row, so a cancel request stops reading
                            // inside a result set.
                            Reader.CancelCheck();

                            long no_magasin = SqlDataResult.DataReader.GetInt64(0);
                            SaisieDirecteEnteteInfos enteteinvs;
                            if (!Data.Entetes.ContainsKey(no_magasin))
                            {
                                enteteinvs = new SaisieDirecteEnteteInfos();
                                enteteinvs.No_Magasin = no_magasin;
                                enteteinvs.Nom_Magasin = ProcedureFormatage.PMagasin(ContexteMetier.UserParams, null, ProcedureFormatage.ExtractObjects(SqlDataResult.DataReader, 1, ProcedureFormatage.NbSqlField_Magasin));
                                Data.NoMagasins.Add(no_magasin);
                                Data.Entetes.Add(no_magasin, enteteinvs);
                            }
                        }
                        break;
                    case 0:

                        while (SqlDataResult.DataReader.Read())
                        {
                            Reader.CancelCheck();
                            SaisieDirecteEnteteInfos entandmagsai = null;
                            long no_magasin = SqlDataResult.DataReader.GetInt64(1);
                            // Size labels are keyed by size order; the first label read for an
                            // order is kept.
                            if (!Data.LibTailles.ContainsKey(SqlDataResult.DataReader.GetInt32(2)))
                            {
                                Data.LibTailles.Add(SqlDataResult.DataReader.GetInt32(2), SqlDataResult.DataReader.GetString(3));
                            }
                            // The grid query may meet a store before or after the store query has
                            // handled it, so the header is created here when missing and reused
                            // otherwise.
                            if (!Data.Entetes.ContainsKey(no_magasin))
                            {
                                entandmagsai = new SaisieDirecteEnteteInfos();
                                entandmagsai.No_Magasin = no_magasin;
                                entandmagsai.Nom_Magasin = ProcedureFormatage.PMagasin(ContexteMetier.UserParams, null, ProcedureFormatage.ExtractObjects(SqlDataResult.DataReader, 7, ProcedureFormatage.NbSqlField_Magasin));
                                Data.NoMagasins.Add(no_magasin);
                                Data.Entetes.Add(no_magasin, entandmagsai);
                            }
                            else
                            {
                               entandmagsai = Data.Entetes[no_magasin];
                            }
                            SaisieDirecteInfos infos = new SaisieDirecteInfos(entandmagsai);
                            
                            infos.PositionGrilleTaille = SqlDataResult.DataReader.GetInt32(2);
                            // A null article means the size exists for the model but this store
                            // has no article row for it.
                            infos.No_Article = SqlDataResult.DataReader.IsDBNull(0) ? (long?)null : SqlDataResult.DataReader.GetInt64(0);
                            infos.No_Magasin = no_magasin;
                            infos.Code_barres = SqlDataResult.DataReader.GetString(4).Trim();
                            infos.CurrentStock = SqlDataResult.DataReader.GetInt32(6);
                            infos.No_LibTaille = SqlDataResult.DataReader.GetInt64(5);
                            if (infos.No_Article != null)
                            {
                                // Reverse index from article to grid position, used by cases 1 and
                                // 2 to find the cell for a quantity row.
                                if (!entandmagsai.NoArticle_PositionGr.ContainsKey((long)(infos.No_Article)))
                                {
                                    entandmagsai.NoArticle_PositionGr.Add((long)(infos.No_Article), infos.PositionGrilleTaille);
                                }
                            }
                            
                            // Cells are keyed by size order. Two rows with the same order for one
                            // store make Dictionary.Add throw ArgumentException.
                            entandmagsai.Datas.Add(infos.PositionGrilleTaille, infos);
                            // The barcode list is shared by all stores, so the first store read
                            // fixes the barcode shown for each position.
                            if (!Data.CodesBarres.ContainsKey(infos.PositionGrilleTaille))
                            {
                                Data.CodesBarres.Add(infos.PositionGrilleTaille, infos.Code_barres);
                            }
                        }
                        break;
                    case 1:
                        while (SqlDataResult.DataReader.Read())
                        {
                            Reader.CancelCheck();
                            long no_magasin = SqlDataResult.DataReader.GetInt64(0);
                            long no_article = SqlDataResult.DataReader.GetInt64(1);
                            // Quantity rows whose store or article has no cell in the grid are
                            // ignored.
                            if (Data.Entetes.ContainsKey(no_magasin))
                            {
                                if (Data.Entetes[no_magasin].NoArticle_PositionGr.ContainsKey(no_article))
                                {
                                    SaisieDirecteInfos infs = Data.Entetes[no_magasin].Datas[Data.Entetes[no_magasin].NoArticle_PositionGr[no_article]];
                                    infs.No_InvMagasin = SqlDataResult.DataReader.GetInt64(5);
                                    // Quantities are added rather than assigned, so several rows
                                    // for one cell sum up. QSOI is set to the running QSI after
                                    // each addition.
                                    infs.QSI = infs.QSI + SqlDataResult.DataReader.GetInt32(2);
                                    infs.QSOI = infs.QSI;
                                    infs.QSR = infs.QSR + SqlDataResult.DataReader.GetInt32(3);
                                    infs.QSB = infs.QSB + SqlDataResult.DataReader.GetInt32(4);
                                }
                            }
                        }
                        break;
                    case 2:
                        while (SqlDataResult.DataReader.Read())
                        {
                            Reader.CancelCheck();
                            long no_magasin = SqlDataResult.DataReader.GetInt64(0);
                            long no_article = SqlDataResult.DataReader.GetInt64(1);
                            if (Data.Entetes.ContainsKey(no_magasin))
                            {
                                if (Data.Entetes[no_magasin].NoArticle_PositionGr.ContainsKey(no_article))
                                {
                                    SaisieDirecteInfos infs = Data.Entetes[no_magasin].Datas[Data.Entetes[no_magasin].NoArticle_PositionGr[no_article]];
                                    // QSOA is set equal to QSA after each row.
                                    // _AjustementAutomatique acts only when QSA differs from QSOA,
                                    // so loaded values produce no adjustment until QSA is changed.
                                    infs.QSA = infs.QSA + SqlDataResult.DataReader.GetInt32(2);
                                    infs.QSOA = infs.QSA;
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            };

            // Runs the queued queries and the handler above, reporting progress through the
            // context.
            reader.Execute(ContexteMetier.ProgressTraitment);

            return Data;
        }

        /// <summary>
        /// Builds an insert-or-update on invnewarticle keyed by no_invmagasin and no_article. The
        /// qsr value goes through a UField with the "+" operator, the same pattern _MAJInvBar uses
        /// for qsi, and ForceUpdateMaster is turned off.
        /// </summary>
        private static InstInsertToUpdateMagic InvArticleAddQSRQty(int QteOrdi, long? No_InvMagasin, long? No_Article)
        {
            Fields Fields = new Fields();
            Fields.Add(new UField("qsr", QteOrdi, "+", ""));

            Fields.Add(new Field("no_invmagasin", No_InvMagasin));
            Fields.Add(new Field("no_article", No_Article));

            InstInsertToUpdateMagic iium = new InstInsertToUpdateMagic("invnewarticle", Fields);
            iium.ForceUpdateMaster = false;
            return iium;
        }

        #endregion

        #endregion


        
    }
}
