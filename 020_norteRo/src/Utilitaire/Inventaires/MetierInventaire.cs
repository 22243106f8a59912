/*
 * Business object for one or more inventory headers (invent) and their per-store rows
 * (invmagasin), built on CMetier's load and save events. After load, the handler rebuilds
 * _DicMagasin (store to invmagasin row) and attaches a reception MetierEntrer that the adjustment
 * code fills. That reception is either loaded from no_entmvt or created, and it is closed when a
 * save happens in the Finish state. PreparationInventaire first calls _ViewMagasin to copy the
 * history views into indexed temporary tables. It then rebuilds the expected stock of each article
 * as of the inventory date for every filtered store and writes invnewarticle and invnewcritmod
 * rows in one transaction. MasseDelete removes an inventory with its child rows.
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

using norteRo.Metier.Mouvement;


namespace norteRo.Utilitaire.Inventaires
{
    public partial class MetierInventaire : CMetier
    {
        /// <summary>
        /// Null until the load handler runs. AjustementAutomatique and _AjustementAutomatique do
        /// nothing while it is null.
        /// </summary>
        internal MetierEntrer _MetierEntrer = null;

        /// <summary>
        /// Entry 0 is the main header read by every getter. AddInvent adds further entries when
        /// PreparationInventaire splits an inventory by store.
        /// </summary>
        private TClassTables _Inventaires;

        /// <summary>
        /// The constructor is private: instances come from LoadInvent, CreateInvent and MAJInvBar.
        /// </summary>
        private MetierInventaire()
        {
            JobTypes = JobTypes.Inventaire;
            
            EvApresLoad += delegate(object sender, ContexteMetierForLoadEventArgs e)
            {
                // The store map is rebuilt from every header on each load. Dictionary.Add throws
                // if one store appears under two headers.
                _DicMagasin.Clear();
                if (_Inventaires[0]["no_entmvt"] != null)
                {
                    _MetierEntrer = MetierEntrer.LoadReceptionMultiEnt(e.ContexteMetier, (long)_Inventaires[0]["no_entmvt"]);

                }
                else
                {
                    // A new reception is typed Inventaire, marked multi, has no supplier and gets
                    // the default collection when one is set. Convert.ToInt64 throws on a
                    // non-numeric collection setting.
                    _MetierEntrer = MetierEntrer.CreateReception(e.ContexteMetier);
                    _MetierEntrer.SetAllFlagType(RepCommon.TypeMvt.Inventaire);
                    _MetierEntrer.SetAllMulti(true);
                    if (e.ContexteMetier.UserParams.LocalComportement.CollectionDefaut != "")
                        _MetierEntrer.SetAllNoCollection(Convert.ToInt64(e.ContexteMetier.UserParams.LocalComportement.CollectionDefaut));
                    _MetierEntrer.SetAllNoFournisseur(null);

                }
                _MetierEntrer.SetAllDateEnt(GetInventDate());
                string str = GetInventLibelle();
                // Reception labels are limited to 50 characters, so a 72-character inventory label
                // keeps its first 50.
                _MetierEntrer.SetAllLibelle(str.Substring(0, Math.Min(str.Length, 50)));
                foreach (TClassTable invent in _Inventaires)
                {
                    foreach (TClassTable invmagasin in invent.GetTables("invmagasin"))
                    {
                        _DicMagasin.Add((long)invmagasin["no_magasin"], invmagasin);
                        // One reception header is added per inventory store, so the reception
                        // covers exactly the stores loaded.
                        _MetierEntrer.AddEntete((long)invmagasin["no_magasin"], null);
                    }
                }
            };

            EvApresSauvegardeAvantCommit += delegate(object sender, ContexteMetierNoReturnsEnTransactionEventArgs e)
            {
                // Closing the reception happens after save but before commit, so it belongs to the
                // same transaction.
                if (GetInventState() == InventaireStates.Finish)
                {
                    if (_MetierEntrer != null)
                    {
                        _MetierEntrer.Cloture(e.ContexteMetier);
                    }
                }
            };

        }

        /// <summary>
        /// Code 10 is added once for each reception store that is no longer among the inventory
        /// stores; three missing stores give three entries.
        /// </summary>
        [ErreurAttribut("10 : La suppression d'un magasin de l'inventaire n'est pas possible après la réalisation d'un ajustement")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            List<int> errs = new List<int>();

            if (_MetierEntrer != null)
            {
                foreach (long no_magasin in _MetierEntrer.Magasins())
                {
                    if (!_DicMagasin.ContainsKey(no_magasin))
                        errs.Add(10);
                }
            }
            return errs;
        }

        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            // Creates the header collection; Ref_Invent attaches an invmagasin child collection to
            // each header row.
            _Inventaires = new TClassTables(Parent, new Ref_Invent(), ContexteCMetier);

            return new TClassTable[] { _Inventaires };
        }

        private static string EchappeSQL(string Valeur)
        {
            // Single quotes are doubled, so l'été becomes l''été; null is returned unchanged.
            return Valeur == null ? null : Valeur.Replace("'", "''");
        }

        #region API

        #region Get/Set

        public string GetInventLibelle()
        {
            return (string)_Inventaires[0]["libelle"];
        }

        public DateTime GetInventDate()
        {
            return (DateTime)_Inventaires[0]["date"];
        }

        public InventaireStates GetInventState()
        {
            return (InventaireStates)_Inventaires[0]["state"];
        }

        public string GetInventFiltreXML()
        {
            return (string)_Inventaires[0]["filtre"];
        }

        /// <summary>Monnaie de l'inventaire.[Selon configuration module Mouvement : Fonction de base potentiellement en lecture seule.]</summary>
        public long GetInventNoMonnaies()
        {
            return (long)_Inventaires[0]["no_monnaies"];
        }

        public long? GetInventNoInvent()
        {
            return (long?)_Inventaires[0]["no_invent"];
        }

        public long? GetInventNoEntMvt()
        {
            return (long?)_Inventaires[0]["no_entmvt"];
        }

        private bool GetInventNewFormat()
        {
            // The field is unboxed directly, so a null newformat throws NullReferenceException.
            return (bool)_Inventaires[0]["newformat"];
        }

        public void SetInventLibelle(string Libelle)
        {
            // The label is stored trimmed and lower-cased: " Été 2 " becomes "été 2".
            _Inventaires[0]["libelle"] = Libelle.Trim().ToLower();
        }

        public void SetInventDate(DateTime Date)
        {
            // Only the date part is kept, so 14:30 on a day is stored as midnight of that day.
            _Inventaires[0]["date"] = Date.Date;
        }

        public void SetInventState(InventaireStates InventaireStates)
        {
            // The state is stored as its integer value, which GetInventState casts back.
            _Inventaires[0]["state"] = (int)InventaireStates;
        }

        public void SetInventFiltreXML(string FiltreXML)
        {
            _Inventaires[0]["filtre"] = FiltreXML;
        }

        public void SetInventNoMonnaies(long No_Monnaies)
        {
            _Inventaires[0]["no_monnaies"] = (No_Monnaies);
        }

        public void SetInventNoEntMVt(long? No_EntMvt)
        {
            _Inventaires[0]["no_entmvt"] = (No_EntMvt);
        }

        private void SetInventNewFormat()
        {
            _Inventaires[0]["newformat"] = (true);
        }

        #endregion

        public static MetierInventaire LoadInvent(ContexteMetier ContexteMetier, string No_Invent)
        {
            MetierInventaire Out = new MetierInventaire();

            // The number is escaped and quoted in the invent condition.
            Out.Load(ContexteMetier,
                    new ChampWhere("invent", string.Format("invent.no_invent = '{0}'", EchappeSQL(No_Invent))));
            return Out;


        }
        public static MetierInventaire CreateInvent()
        {
            MetierInventaire Out = new MetierInventaire();
            // Adds one empty header so that index 0 exists for the setters.
            Out._Inventaires.AddNewClassTable();
            return Out;
        }
        #region enfants

        private class Ref_Invent : TRefTable
        {
            public Ref_Invent()
                : base("invent")
            {
                // Each invent row gets its invmagasin child collection, and SetLecture is called
                // for "stat" with 0.
                EvConstruction += delegate(object sender, EventArgsConstruction e)
                {
                    new TClassTables(e.Parent, new Ref_InvMagasin());
                    e.Parent.SetLecture("stat", 0);
                };


            }

        }
        private class Ref_InvMagasin : TRefTable
        {
            public Ref_InvMagasin()
                : base("invmagasin")
            {
                EvConstruction += delegate(object sender, EventArgsConstruction e)
                {

                };


            }

        }

        #endregion

        public static void MasseDelete(ContexteMetier ContexteMetier, long no)
        {
            // Nothing is deleted when IsDeleteMasseSQL returns false.
            if (!IsDeleteMasseSQL(ContexteMetier, "invent", no))
                return;
            ContexteMetier.Transaction(true);
            try
            {
                try
                {
                    // Old-format rows come first. Failures on invarticle and invcritmod are
                    // swallowed, so the deletion goes on without them.
                    DeleteMasseSQL(ContexteMetier, string.Format("SELECT no_invarticle FROM invarticle  WHERE no_invent = {0}", no), "invarticle");//Suppression des lignes articles
                }
                catch
                {

                }
                try
                {
                    DeleteMasseSQL(ContexteMetier, string.Format("SELECT no_invcritmod FROM invcritmod  WHERE no_invent = {0}", no), "invcritmod");
                }
                catch
                {

                }
           
                // The new-format tables have composite keys, so the pattern matches each row on
                // two columns taken from the selection.
                DeleteMasseSQL(ContexteMetier, string.Format("SELECT no_critmod, no_invent FROM invnewcritmod  WHERE no_invent = {0}", no), "invnewcritmod", "no_critmod = {0} and no_invent = {1}", "no_critmod", "no_invent");
                DeleteMasseSQL(ContexteMetier, string.Format("SELECT no_article, no_invmagasin FROM invnewarticle LEFT JOIN invmagasin using(no_invmagasin) WHERE no_invent = {0}", no), "invnewarticle", "no_article = {0} and no_invmagasin = {1}", "no_article", "no_invmagasin");


                // Child rows are removed before invmagasin, and invmagasin before the invent row.
                // Any failure from here on rolls back the whole deletion and is rethrown.
                DeleteMasseSQL(ContexteMetier, string.Format("SELECT no_invmagasin  FROM invmagasin  WHERE no_invent = {0}", no), "invmagasin");//Suppression de invmagasin 
                DeleteMasseSQL(ContexteMetier, "invent", no);

                ContexteMetier.Commit();
            }
            catch (Exception ex)
            {
                ContexteMetier.RollBack();
                throw ex;
            }
        }



        #endregion

        #region API static inventaire

        /// <summary>
        /// Runs only on the TLR. Without splitting, one header covers all stores; with
        /// UninvParMagasin and several stores, each store gets its own header, label and filter.
        /// ForceSaisieZero also resets qsi to 0. The whole preparation runs in one transaction, and
        /// a cancel leaves nothing written.
        /// </summary>
        public void PreparationInventaire(ContexteMetier ContexteMetier, bool UninvParMagasin = false, bool ForceSaisieZero = false)
        {
            if (!ContexteMetier.IsTLR)
            {
                throw new UEG_Exception(16777378, new object[] { LoadPack.Translate("La préaration de l'inventaire peut se faire que sur le TLR") });
            }
            Dictionary<long, long> monnaiesmagasin = new Dictionary<long, long>();
            Dictionary<long, string> magnom = new Dictionary<long, string>();

            ContexteMetier.ProgressTraitment.Stats.ClearSteps();

            ContexteMetier.ProgressTraitment.Stats.ChangeToStep(0, 0);
            ContexteMetier.ProgressTraitment.Stats.AddStep(new TemplateObjet.ProgressStep(LoadPack.Translate("Inventaire"), LoadPack.Translate("Calcule des inventaires"), true));
            ContexteMetier.ProgressTraitment.Stats.AddStep(new TemplateObjet.ProgressStep(LoadPack.Translate("Enregistrement des données dans la base"), LoadPack.Translate("Enregistre les données des inventaires dans la base.\nAucune donnée ne sera réellement enregistrée avant la fin de cette opération"), true));
            ContexteMetier.ProgressTraitment.Stats.ChangeToStep(0, 0);

            // Stays true in this method, so a negative computed stock is kept rather than raised
            // to 0.
            bool paramsmajnegatif = true;

            // The inventory filter XML is reused for every query; FilterQuery is called with each
            // query's FROM clause before SQLFilter is read.
            UserFilterComponent userFilter = ContexteMetier.CreateFilter();
            userFilter.XMLFilter = GetInventFiltreXML();

            userFilter.FilterQuery("FROM magasin");
            // Only non-quarantined stores that pass the filter are kept, along with their currency
            // and formatted name.
            string query = "SELECT no_magasin, no_monnaies, code_magasin, nom, ville, t_nomsociete FROM magasin WHERE quarantaine = 0";
            string cond = userFilter.SQLFilter;
            if (cond != "")
            {
                query += " AND " + cond;
            }
            List<long> magasins = new List<long>();
            ContexteMetier.SQLReader(query, delegate(SQLReaderResult data)
            {
                magasins.Add(data.DataReader.GetInt64(0));
                monnaiesmagasin.Add(data.DataReader.GetInt64(0), data.DataReader.GetInt64(1));
                magnom.Add(data.DataReader.GetInt64(0), ProcedureFormatage.PMagasin(ContexteMetier.UserParams, null, data.DataReader.GetInt32(2), data.DataReader.GetString(3), data.DataReader.GetString(4), data.DataReader.GetString(5)));
            });
            // With no store selected, the method returns before any transaction is opened.
            if (magasins.Count == 0)
                return;

            // The count of filtered articles becomes the progress total when headers are not
            // split.
            query = "SELECT count(*) FROM article LEFT JOIN critmod USING(no_critmod) LEFT JOIN modele USING(no_modele) WHERE modele.quarantaine = 0 and critmod.quarantaine = 0";
            userFilter.FilterQuery(" FROM article LEFT JOIN critmod USING(no_critmod) LEFT JOIN modele USING(no_modele) ");
            cond = userFilter.SQLFilter;
            if (cond != "")
            {
                query += " AND " + cond;
            }
            ContexteMetier.SQLReader(query, delegate(SQLReaderResult data)
            {
                ContexteMetier.ProgressTraitment.Stats.ChangeToStep(0, data.DataReader.GetInt64(0));
            });


            // cptentete indexes _Inventaires and advances only when splitting, so without
            // splitting every store uses header 0.
            int cptentete = 0;

            // stepNumber accumulates the number of saving blocks and becomes the total of step 1.
            int stepNumber = 0;

            string libelle = GetInventLibelle();

            BeginTransation(ContexteMetier, true, true);
            // These values zero an existing store's invnewarticle rows before they are recomputed.
            Fields fieldarticle = new Fields();
            fieldarticle.Add(new Field("qsr", 0));
            fieldarticle.Add(new Field("qsb", 0));
            fieldarticle.Add(new Field("qtransit", 0));
            if (ForceSaisieZero)
                fieldarticle.Add(new Field("qsi", 0));

            try
            {
                HashSet<string> critmods = new HashSet<string>();
                Instructions listeIArticle = new Instructions();
                foreach (long no_magasin in magasins)
                {
                    // The temporary history tables are rebuilt for every store.
                    _ViewMagasin(ContexteMetier, no_magasin);
                    // Without splitting, AddInvent(0) refreshes header 0 for each store. With
                    // splitting, each call beyond the existing headers creates a new one copying
                    // date, label and filter from header 0.
                    AddInvent(cptentete, monnaiesmagasin[no_magasin]);
                    // A split header gets the store name appended to its label, lower-cased, and a
                    // filter limited to this store.
                    if (UninvParMagasin && magasins.Count > 1)
                    {
                        _Inventaires[cptentete]["libelle"] = (libelle + " (" + magnom[no_magasin] + ")").ToLower();
                        UserFilterComponent userFilterMag = ContexteMetier.CreateFilter();
                        userFilterMag.XMLFilter = GetInventFiltreXML();

                        userFilterMag.FilterQuery(" FROM article LEFT JOIN critmod USING(no_critmod) LEFT JOIN modele USING(no_modele) ");
                        userFilterMag.ExcludeAll("Magasin");
                        userFilterMag.Include("Magasin", no_magasin.ToString());
                        _Inventaires[cptentete]["filtre"] = userFilterMag.XMLFilter;
                    }
                    
                    AddInvMagasin(no_magasin, cptentete);

                    BlockSauvegarde();
                    long total_article = 0;
                    // The per-store article count replaces the global total in the percentage. It
                    // is raised to 1 when zero so the division below never divides by zero.
                    if (UninvParMagasin)
                    {
                        query = string.Format("SELECT count(*) FROM article LEFT JOIN critmod USING(no_critmod) LEFT JOIN modele USING(no_modele) WHERE modele.quarantaine = 0 and critmod.quarantaine = 0 AND article.no_magasin = {0}", no_magasin);
                        userFilter.FilterQuery(" FROM article LEFT JOIN critmod USING(no_critmod) LEFT JOIN modele USING(no_modele) ");
                        cond = userFilter.SQLFilter;
                        if (cond != "")
                        {
                            query += " AND " + cond;
                        }
                        ContexteMetier.SQLReader(query, delegate(SQLReaderResult data)
                        {
                            total_article = data.DataReader.GetInt64(0);
                        });
                        
                        if(total_article==0)
                            total_article++;
                    }
                    // I. On construit la requte de selection SQL. 

                    StringBuilder mainSQL = new StringBuilder();

                    // Stock as of the inventory date is the current stock plus history quantities
                    // after that date. Sales, emissions and wholesale are added; receptions and
                    // other movements are subtracted. If the views return 3 sold and 5 received, a
                    // stock of 10 gives 10 + 3 − 5 = 8.
                    string stockReel = "a.stock + SUM(COALESCE(h.qte, 0))";

                    mainSQL.Append("SELECT ");
                    mainSQL.Append("a.no_article, ");
                    mainSQL.Append(stockReel);
                    mainSQL.Append(" AS stock, ");
                    // The unit cost is rebuilt by value. With stock 10 at 4.00, that is 40, and
                    // with paqte summing to −12 and a rebuilt stock of 8, SDIV gets (40 − 12) over
                    // 8, which is 3.5.
                    mainSQL.Append("SDIV(a.stock * a.pamp + SUM(COALESCE(h.paqte, 0)), ");
                    mainSQL.Append(stockReel);
                    mainSQL.Append(") AS pamp, ");
                    // Transit is qtraem plus theoretical reception transit minus theoretical
                    // emission transit after the date.
                    mainSQL.Append("a.qtraem + SUM(COALESCE(h.transit, 0)) ");
                    mainSQL.Append("FROM article AS a ");
                    mainSQL.Append("LEFT JOIN (");
                    // a) On joint les ventes sur le magasin courant.
                    mainSQL.Append("SELECT v.no_article, sum(v.qte) as qte, sum(v.paqte) as paqte, 0 as transit ");
                    // Each branch keeps only rows dated strictly after the inventory date, for
                    // articles of the current store.
                    mainSQL.AppendFormat("FROM _view_histo_vte AS v LEFT JOIN article AS a1 USING(no_article) WHERE v.datevaleur > '{0}' AND a1.no_magasin = {1} ", StringSQL.FormatSQLDate(GetInventDate()), no_magasin);
                    mainSQL.Append("GROUP BY v.no_article ");

                    // b) On joint les mouvements d'missions traites
                    mainSQL.Append(" UNION ALL ");
                    mainSQL.Append("SELECT e.no_article, sum(e.qte) as qte, sum(e.paqte) as paqte, 0 as transit ");
                    mainSQL.AppendFormat("FROM _view_histo_traemission AS e LEFT JOIN article AS a1 USING(no_article) WHERE e.datevaleur > '{0}' AND a1.no_magasin = {1} ", StringSQL.FormatSQLDate(GetInventDate()), no_magasin);
                    mainSQL.Append("GROUP BY e.no_article ");

                    // c) On joint les mouvements de rception en transit theorique.
                    mainSQL.Append(" UNION ALL ");
                    mainSQL.Append("SELECT t.no_article, 0 as qte, 0 as paqte, sum(t.qte) as transit ");
                    mainSQL.AppendFormat("FROM _view_histo_receptransit AS t LEFT JOIN article AS a1 USING(no_article) WHERE t.datevaleur > '{0}' AND a1.no_magasin = {1} ", StringSQL.FormatSQLDate(GetInventDate()), no_magasin);
                    mainSQL.Append("GROUP BY t.no_article ");

                    // d) On joint les mouvements d'mission en transit theorique.
                    mainSQL.Append(" UNION ALL ");
                    mainSQL.Append("SELECT t.no_article, 0 as qte, 0 as paqte, -sum(t.qte) as transit ");
                    mainSQL.AppendFormat("FROM _view_histo_traemissiontheorique AS t LEFT JOIN article AS a1 USING(no_article) WHERE t.datevaleur > '{0}' AND a1.no_magasin = {1} ", StringSQL.FormatSQLDate(GetInventDate()), no_magasin);
                    mainSQL.Append("GROUP BY t.no_article ");

                    // e) On joint les ventes gros sur le magasin courant.
                    mainSQL.Append(" UNION ALL ");
                    mainSQL.Append("SELECT g.no_article, sum(g.qte) as qte, sum(g.paqte) as paqte, 0 as transit ");
                    mainSQL.AppendFormat("FROM _view_histo_vtegros AS g LEFT JOIN article AS a1 USING(no_article) WHERE g.datevaleur > '{0}' AND a1.no_magasin = {1} ", StringSQL.FormatSQLDate(GetInventDate()), no_magasin);
                    mainSQL.Append("GROUP BY g.no_article ");

                    // f) On joint les rceptions sur le magasin courant.
                    mainSQL.Append(" UNION ALL ");
                    mainSQL.Append("SELECT r.no_article, -sum(r.qte) as qte, -sum(r.paqte) as paqte, 0 as transit ");
                    mainSQL.AppendFormat("FROM _view_histo_trareception AS r LEFT JOIN article AS a1 USING(no_article) WHERE r.datevaleur > '{0}' AND a1.no_magasin = {1} ", StringSQL.FormatSQLDate(GetInventDate()), no_magasin);
                    mainSQL.Append("GROUP BY r.no_article ");

                    // g) On joint les mvt sur le magasin courant.
                    mainSQL.Append(" UNION ALL ");
                    mainSQL.Append("SELECT m.no_article, -sum(m.qte) as qte, -sum(m.paqte) as paqte, 0 as transit ");
                    mainSQL.AppendFormat("FROM _view_histo_mvt AS m LEFT JOIN article AS a1 USING(no_article) WHERE m.datevaleur > '{0}' AND a1.no_magasin = {1} ", StringSQL.FormatSQLDate(GetInventDate()), no_magasin);
                    
                    
                    mainSQL.Append("GROUP BY m.no_article ");
                    mainSQL.Append(") AS h USING(no_article) ");
                    mainSQL.Append("LEFT JOIN critmod USING(no_critmod) ");
                    mainSQL.Append("LEFT JOIN modele USING(no_modele) ");
                    // FilterQuery sees the query before WHERE is appended, so the filter
                    // conditions can refer to a, critmod and modele.
                    userFilter.FilterQuery(mainSQL.ToString());
                    mainSQL.Append("WHERE modele.quarantaine = 0 AND critmod.quarantaine = 0");
                    if (userFilter.SQLFilter != "")
                    {
                        mainSQL.Append(" AND ");
                        mainSQL.Append(userFilter.SQLFilter);
                    }
                    // The store condition is appended after the filter, so it applies even when
                    // the filter is empty.
                    mainSQL.AppendFormat(" AND a.no_magasin = {0} ", no_magasin);
                    mainSQL.Append("GROUP BY a.no_article, a.stock, a.pamp, a.qtraem ");

                    StringBuilder secdSQL = new StringBuilder();
                    // Every non-quarantined model criterion passing the filter goes into
                    // invnewcritmod for this header, whether or not it produced article rows.
                    secdSQL.Append("SELECT c.no_critmod FROM critmod as c LEFT JOIN modele as m USING(no_modele) WHERE m.quarantaine = 0 AND c.quarantaine = 0");
                    userFilter.FilterQuery(secdSQL.ToString());
                    if (userFilter.SQLFilter != "")
                    {
                        secdSQL.Append(" AND ");
                        secdSQL.Append(userFilter.SQLFilter);
                    }
                    List<string> articles = new List<string>();
                    // A store already prepared has its percentage reset and all its invnewarticle
                    // rows zeroed, and these are flushed at once. Articles the recount no longer
                    // returns therefore keep zero quantities.
                    if (_DicMagasin[no_magasin]["no_invmagasin"] != null)
                    {
                        listeIArticle.Add(new InsUpdateMagic("invent", new Field[] { new Field("percentprepa", 0) }, _Inventaires[cptentete].GetMagicField("no_invent")));
                        listeIArticle.Add(new InstructionUpdateWithCondition("invnewarticle", fieldarticle.ToArray(), "no_invmagasin = {0}", new Field[] { new Field("no_invmagasin", (long)_DicMagasin[no_magasin]["no_invmagasin"]) }));

                        articles = new List<string>();


                        SauvegardeParBlock(100, listeIArticle, new string[] { no_magasin.ToString() });
                        listeIArticle.Clear();
                    }

                    // II. On traite les resultats de la requte.
                    Int64 oldp100 = 0;
                    long cpt_mag = 0;

                    // Each "_view_" becomes "_solid_view_", so the query reads the temporary
                    // tables built by _ViewMagasin.
                    ContexteMetier.SQLReader(mainSQL.ToString().Replace("_view_", "_solid_view_"), delegate(SQLReaderResult Data)
                    {

                        ContexteMetier.ProgressTraitment.Stats.CurrentNbMade++;
                        cpt_mag++;

                        long p100;

                        if (UninvParMagasin)
                        {

                            // With splitting, the percentage uses the store count: row 40 of 400
                            // gives (40 + 10) * 100 / 400 = 12.
                            p100 = (cpt_mag + 10) * 100 / (total_article);
                        }
                        else
                        {

                            p100 = (ContexteMetier.ProgressTraitment.Stats.CurrentNbMade + 10) * 100 / ContexteMetier.ProgressTraitment.Stats.CurrentNbToDo;
                        }
                        if (p100 != oldp100)
                        {
                            oldp100 = p100;
                           

                            listeIArticle.Add(new InsUpdateMagic("invent", new Field[] { new Field("percentprepa", Convert.ToInt64(p100)) }, _Inventaires[cptentete].GetMagicField("no_invent")));
                        }

                        long no_article = Data.DataReader.GetInt64(0);
                        int qsr = Data.DataReader.GetInt32(1);
                        decimal pamp = Data.DataReader.GetDecimal(2);
                        int qtraEm = Data.DataReader.GetInt32(3);

                        // Controle de cohrence.
                        if (qsr < 0)
                        {
                            if (paramsmajnegatif == false)
                            {
                                qsr = 0;
                            }
                        }
                        // Articles with zero stock and zero transit are skipped. Otherwise qsb
                        // starts equal to qsr.
                        if (qsr != 0 || qtraEm != 0)
                        {
                            // A stock outside ±10,000,000 is written as 0, while transit and the
                            // unit cost are written as computed.
                            if (qsr > 10000000 || qsr < -10000000)
                                qsr = 0;

                            Fields insertfields = new Fields();
                            insertfields.Add(new Field("no_article", no_article));
                            insertfields.Add(new Field("qsr", qsr));
                            insertfields.Add(_DicMagasin[no_magasin].GetMagicField("no_invmagasin"));
                            insertfields.Add(new Field("qsb", qsr));
                            insertfields.Add(new Field("pamp", pamp));
                            insertfields.Add(new Field("qtransit", qtraEm));
                            if (ForceSaisieZero)
                                insertfields.Add(new Field("qsi", 0));
                            articles.Add(no_article.ToString());
                            InstInsertToUpdateMagic ium = new InstInsertToUpdateMagic("invnewarticle", insertfields);
                            listeIArticle.Add(ium);
                        }

                    });

                    ContexteMetier.SQLReader(secdSQL.ToString(), delegate(SQLReaderResult Data)
                    {
                        string critmod = Data.DataReader.GetInt64(0).ToString();

                        // The critmod inserts are linked to the current header through its magic
                        // field. The set collects every critmod across all stores for the cleanup
                        // below.
                        InstInsertToUpdateMagic ium = new InstInsertToUpdateMagic("invnewcritmod ", new Field[] { new Field("no_critmod", critmod), _Inventaires[cptentete].GetMagicField("no_invent") });
                        listeIArticle.Add(ium);

                        if (!critmods.Contains(critmod))
                        {
                            critmods.Add(critmod);
                        }

                    });

                    if (UninvParMagasin)
                    {
                        listeIArticle.Add(new InsUpdateMagic("invent", new Field[] { new Field("percentprepa", 100) }, _Inventaires[cptentete].GetMagicField("no_invent")));
                    }
                    // Counts blocks of 100 rounded up: 250 queued instructions give 2 + 1 = 3
                    // blocks.
                    stepNumber += listeIArticle.Count / 100 + (listeIArticle.Count % 100 == 0 ? 0 : 1);

                    SauvegardeParBlock(100, listeIArticle, new string[] { no_magasin.ToString() });
                    listeIArticle.Clear();

                    if (UninvParMagasin)
                    {
                        cptentete++;
                    }
                }

                // An invmagasin row whose store is no longer selected is deleted on the server.
                foreach (TClassTable invmagsas in _DicMagasin.Values)
                {
                    if (invmagsas["no_invmagasin"] != null && !magasins.Contains((long)invmagsas["no_magasin"]))
                        listeIArticle.Add(new InstructionDelete("invmagasin", ((long)invmagsas["no_invmagasin"]).ToString())); // Efface l'objet sur le serveur.
                }

                foreach (TClassTable invent in _Inventaires)
                {
                    if (invent["no_invent"] != null)
                    {
                        // On ajoute uniquement les catgories ayant des articles dans l'inventaire.
                        List<string> critmodsinvent = new List<string>();
                        critmodsinvent.AddRange(critmods);
                        // Only headers that already have a number are cleaned. The cleanup removes
                        // their invnewcritmod rows for criteria not collected, and their
                        // invnewarticle rows whose article belongs to such a criterion.
                        InstructionDeleteMasse idm = new InstructionDeleteMasse("invnewcritmod", critmodsinvent, "no_invent = {1} AND no_critmod NOT IN({0})", new Field[] { new Field("no_invent", (long)invent["no_invent"]) });
                        listeIArticle.Add(idm);
                        idm = new InstructionDeleteMasse("invnewarticle", critmodsinvent, "no_article IN(SELECT no_article FROM article WHERE no_critmod NOT IN({0})) AND no_invmagasin IN(SELECT no_invmagasin FROM invmagasin WHERE no_invent = {1})", new Field[] { new Field("no_invent", (long)invent["no_invent"]) });
                        listeIArticle.Add(idm);
                    }

                    // Every header is left in state 2 with its preparation time set in UTC.
                    invent["state"] = 2;
                    invent["date_derniere_prepa"] = System.DateTime.Now.ToUniversalTime();
                }
                // The final instructions are saved one per block, so each one adds one step.
                stepNumber += listeIArticle.Count;
                SauvegardeParBlock(1, listeIArticle, new string[0]);
                // BlockSauvegarde is called after the header fields have been set, and before step
                // 1 is given its total and the commit runs.
                BlockSauvegarde();
                ContexteMetier.ProgressTraitment.Stats.ChangeToStep(1, stepNumber);


                try
                {
                    Commit();
                }
                catch (CancelException)
                {
                    RollBack();
                }
                catch (Exception ex)
                {
                    ContexteMetier.Logs.Error(ex);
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


        }


        /// <summary>
        /// A store already present is restored and its existing row is returned. Otherwise a new
        /// invmagasin row is added under header Cpt and registered in _DicMagasin.
        /// </summary>
        public MagicNumber AddInvMagasin(long No_Magasin, int Cpt = 0)
        {
            if (_DicMagasin.ContainsKey(No_Magasin))
            {
                _DicMagasin[No_Magasin].Restore();
                return _DicMagasin[No_Magasin].MagicNumber;

            }
            TClassTable Out = _Inventaires[Cpt].GetTables("invmagasin").AddNewClassTable();
            Out["no_magasin"] = No_Magasin;
            _DicMagasin.Add(No_Magasin, Out);
            return Out.MagicNumber;
        }
        /// <summary>
        /// An existing header at index Cpt is restored and refreshed with stat 1, the currency and
        /// the time. A higher index appends a new header copying date, label and filter from header
        /// 0.
        /// </summary>
        public MagicNumber AddInvent(int Cpt, long No_Monnaies)
        {

            if (_Inventaires.Count > Cpt)
            {
                _Inventaires[Cpt].Restore();
                _Inventaires[Cpt]["stat"] = 1;
                _Inventaires[Cpt]["no_monnaies"] = No_Monnaies;
                _Inventaires[Cpt]["date_derniere_prepa"] = System.DateTime.Now.ToUniversalTime();
                return _Inventaires[Cpt].MagicNumber;

            }
            TClassTable Out = _Inventaires.AddNewClassTable();
            Out["date"] = _Inventaires[0]["date"];
            Out["libelle"] = _Inventaires[0]["libelle"];
            Out["filtre"] = _Inventaires[0]["filtre"];
            Out["stat"] = 1;
            Out["no_monnaies"] = No_Monnaies;
            Out["date_derniere_prepa"] = System.DateTime.Now.ToUniversalTime();
            return Out.MagicNumber;
        }

        /// <summary>
        /// Maps store number to its invmagasin row. Rebuilt after each load and extended by
        /// AddInvMagasin; PreparationInventaire and ListCheckData read it.
        /// </summary>
        private Dictionary<long, TClassTable> _DicMagasin = new Dictionary<long, TClassTable>();

        /// <summary>
        /// Copies seven history views into LOCAL TEMPORARY tables named _solid_view_…, keeping only
        /// rows with non-zero qte, and indexes each on no_article. PreparationInventaire reads
        /// these tables instead of the views.
        /// </summary>
        private void _ViewMagasin(ContexteMetier ContexteMetier, long? No_Magasin)
        {
            string cond = No_Magasin == null ? "" : string.Format(" AND no_magasin = {0}", No_Magasin);

            // Each table is dropped first because the method runs once per store on the same
            // session, and CREATE would otherwise fail on the existing table.
            ContexteMetier.SQLReader("DROP TABLE IF EXISTS _solid_view_histo_vte", delegate(SQLReaderResult data)
            {

            });
            ContexteMetier.SQLReader(string.Format("CREATE LOCAL TEMPORARY TABLE _solid_view_histo_vte AS SELECT * FROM _view_histo_vte WHERE qte <> 0", cond), delegate(SQLReaderResult data)
            {

            });
            ContexteMetier.SQLReader("CREATE INDEX ix__solid_view_histo_vteno_article ON _solid_view_histo_vte USING btree(no_article)", delegate(SQLReaderResult data)
            {

            });

            ContexteMetier.SQLReader("DROP TABLE IF EXISTS _solid_view_histo_traemission", delegate(SQLReaderResult data)
            {

            });
            ContexteMetier.SQLReader(string.Format("CREATE LOCAL TEMPORARY TABLE _solid_view_histo_traemission AS SELECT * FROM _view_histo_traemission WHERE qte <> 0", cond), delegate(SQLReaderResult data)
            {

            });
            ContexteMetier.SQLReader("CREATE INDEX ix__solid_view_histo_traemissionno_article ON _solid_view_histo_traemission USING btree(no_article)", delegate(SQLReaderResult data)
            {

            });

            ContexteMetier.SQLReader("DROP TABLE IF EXISTS _solid_view_histo_receptransit", delegate(SQLReaderResult data)
            {

            });
            ContexteMetier.SQLReader(string.Format("CREATE LOCAL TEMPORARY TABLE _solid_view_histo_receptransit AS SELECT * FROM _view_histo_receptransit WHERE qte <> 0", cond), delegate(SQLReaderResult data)
            {

            });
            ContexteMetier.SQLReader("CREATE INDEX ix__solid_view_histo_receptransitno_article ON _solid_view_histo_receptransit USING btree(no_article)", delegate(SQLReaderResult data)
            {

            });

            ContexteMetier.SQLReader("DROP TABLE IF EXISTS _solid_view_histo_vtegros", delegate(SQLReaderResult data)
            {

            });
            ContexteMetier.SQLReader(string.Format("CREATE LOCAL TEMPORARY TABLE _solid_view_histo_vtegros AS SELECT * FROM _view_histo_vtegros WHERE qte <> 0", cond), delegate(SQLReaderResult data)
            {

            });
            ContexteMetier.SQLReader("CREATE INDEX ix__solid_view_histo_vtegrosno_article ON _solid_view_histo_vtegros USING btree(no_article)", delegate(SQLReaderResult data)
            {

            });

            ContexteMetier.SQLReader("DROP TABLE IF EXISTS _solid_view_histo_trareception", delegate(SQLReaderResult data)
            {

            });
            ContexteMetier.SQLReader(string.Format("CREATE LOCAL TEMPORARY TABLE _solid_view_histo_trareception AS SELECT * FROM _view_histo_trareception WHERE qte <> 0", cond), delegate(SQLReaderResult data)
            {

            });
            ContexteMetier.SQLReader("CREATE INDEX ix__solid_view_histo_trareceptionno_article ON _solid_view_histo_trareception USING btree(no_article)", delegate(SQLReaderResult data)
            {

            });

            ContexteMetier.SQLReader("DROP TABLE IF EXISTS _solid_view_histo_mvt", delegate(SQLReaderResult data)
            {

            });
            ContexteMetier.SQLReader(string.Format("CREATE LOCAL TEMPORARY TABLE _solid_view_histo_mvt AS SELECT * FROM _view_histo_mvt WHERE qte <> 0", cond), delegate(SQLReaderResult data)
            {

            });
            ContexteMetier.SQLReader("CREATE INDEX ix__solid_view_histo_mvtno_article ON _solid_view_histo_mvt USING btree(no_article)", delegate(SQLReaderResult data)
            {

            });

            ContexteMetier.SQLReader("DROP TABLE IF EXISTS _solid_view_histo_traemissiontheorique", delegate(SQLReaderResult data)
            {

            });
            ContexteMetier.SQLReader(string.Format("CREATE LOCAL TEMPORARY TABLE _solid_view_histo_traemissiontheorique AS SELECT * FROM _view_histo_traemissiontheorique WHERE qte <> 0", cond), delegate(SQLReaderResult data)
            {

            });
            ContexteMetier.SQLReader("CREATE INDEX ix__solid_view_histo_traemissiontheoriqueno_article ON _solid_view_histo_traemissiontheorique USING btree(no_article)", delegate(SQLReaderResult data)
            {

            });
        }

        #endregion
    }
}
