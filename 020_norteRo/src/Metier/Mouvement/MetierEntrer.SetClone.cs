/*
 * Builds new stock documents from existing ones and from stock and order data, all inside one
 * database transaction. SetClone reloads the current document and turns that copy into a
 * cancellation, a draft or a copy for another collection or store. It then rebuilds the copy's
 * lines from the source. SuppressionDesNegatif and AjustementSurVente build adjustment receptions
 * that bring negative article stock back to zero. ReceptionAuto, fed by ReceptionManuelInit,
 * builds a reception from the open quantities of orders. Each routine marks its document En_Cours,
 * saves in groups through the main context while reading rows on a second connection, and clears
 * the flag only in the last save before Commit.
 */
using logger;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using RepMetier;
using System;
using System.Text;
using TemplateObjet;
using TemplateObjet.ParamsControl;
using LoadResources;
using TemplateObjet.API;

namespace norteRo.Metier.Mouvement
{
    public partial class MetierEntrer : CMetier, IOptionOArondi
    {
        /// <summary>
        /// Clones the loaded document as a new one inside a transaction that it opens itself. type
        /// picks the loader: "cde" for orders, "mvt" for receptions, and any other value returns at
        /// once with nothing done. CloneType picks what the copy becomes. no_collection and PaCoef,
        /// when given, override the collection and purchase-price coefficient of the copy.
        /// no_magasin, when given, moves every copied line to that store. AutoCloture decides
        /// whether the copy is closed once the commit succeeds.
        /// </summary>
        public void SetClone(ContexteMetier ContexteMetier, string type, CloneType CloneType
            , bool AutoCloture = true, long? no_collection = null, long? no_magasin = null
            , decimal? PaCoef = null)
        {
            // Everything runs under MutexRead, so two clones on this instance cannot mix their
            // line loads into the shared _Entete.
            lock (MutexRead)
            {
                string info = "";
                // Trimming and lower-casing means " CDE " is accepted, and info is only used in
                // log text.
                switch (type.ToLower().Trim())
                {
                    case "cde":
                        info = "commande(s)";
                        break;
                    case "mvt":
                        info = "réception(s)";
                        break;
                    default:
                        return;
                }
                // valsql only adds the draft wording to the creation log; it is empty for every
                // other CloneType.
                string valsql = "";
                if (CloneType == CloneType.Brouillon)
                { valsql = "en brouillon(s)"; }

                // A cancellation skips the "Clonage" log line, but it still gets the creation log
                // written on commit.
                if (CloneType != CloneType.Annule)//Log
                {
                    string CodeEnts = GetNomCodeEnts();
                    string Collection = (string)ContexteMetier.SQLReader($"SELECT libelle FROM collection WHERE no_collection = {GetAllNoCollection()}");

                    ContexteMetier.Logs.Info($"Clonage du(es) bon(s) de {info} : {CodeEnts} de la collection {Collection}");
                }

                // Two progress steps are registered up front: one for preparing the document and
                // one for writing it to the base.
                ContexteMetier.ProgressTraitment.Stats.ClearSteps();
                ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Pré-calcul du bon"), LoadPack.Translate("Préparation de l'annulation du bon"), true));
                ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Enregistrement des données dans la base"), LoadPack.Translate("Enregistre les données des bons dans la base.\nAucune donnée ne sera réellement enregistrée avant la fin de cette opération"), true));

                MetierEntrer metierentrerClone = null;
                // The handler runs only after the commit. It captures metierentrerClone by
                // reference, so it logs and closes the copy assigned further down, not the null
                // set here.
                ContexteMetier.Transaction(true, false).EvCloture += delegate (object sender, ContexteMetier.ContextEventCommitArgs e)
                {
                    string CodeEnts = metierentrerClone.GetNomCodeEnts();
                    string Collection = (string)ContexteMetier.SQLReader($"SELECT libelle FROM collection WHERE no_collection = {metierentrerClone.GetAllNoCollection()}");

                    ContexteMetier.Logs.Info($"Création du(es) bon(s) de {info} {valsql} : {CodeEnts} de la collection {Collection}");
                    if (AutoCloture)
                    {
                        metierentrerClone.Cloture(ContexteMetier);
                    }
                };
                try
                {
                    // The copy is a fresh load of the same entmulti for the same stores, so
                    // editing it never changes this instance, which later serves as the source of
                    // the lines.
                    switch (type.ToLower().Trim())
                    {
                        case "cde":
                            metierentrerClone = LoadCommand(ContexteMetier, Magasins(), GetAllEntMulti().Value);
                            break;
                        case "mvt":
                            metierentrerClone = LoadReception(ContexteMetier, Magasins(), GetAllEntMulti().Value);
                            break;
                        default:
                            return;
                    }

                    // If the source still has a pending update flag, nothing is cloned. The
                    // transaction opened above is rolled back before returning.
                    if (metierentrerClone.GetAllFlagMaj() > OpMaj.Aucun)
                    {
                        ContexteMetier.RollBack();
                        return;
                    }

                    // Only Annule has its own case; Brouillon, CollectionMagasin and any other
                    // value share the default path.
                    switch (CloneType)
                    {
                        case CloneType.Annule:
                            // The reloaded source is first saved as cancelled with no tag. The
                            // same object is then turned into the new counter-document by
                            // CloneNew.
                            metierentrerClone.SetAllAnnulation(true, false);
                            metierentrerClone.SetAllTag("");
                            metierentrerClone.Sauvegarde(ContexteMetier);
                            // Each header's libelle is set to the "Annulation du bon" text, using
                            // that header's formatted code_ent.
                            foreach (TClassTable tct in (TClassTable)metierentrerClone._Entete)
                            { tct["libelle"] = LoadPack.StringFormat("Annulation du bon : {0}", RepCommon.ProcedureFormatage.PCode(null, null, tct["code_ent"])); }
                            metierentrerClone.CloneNew();
                            // The new document is still marked as a cancellation but with the
                            // second flag set, and it keeps no no_entech link.
                            metierentrerClone.SetAllAnnulation(true, true);
                            metierentrerClone.SetAction(false);
                            metierentrerClone.SetAllNoEntech(null);
                            break;
                        default:
                            // A cancelled source that still has a no_entech is first saved without
                            // that link and tag. The values are then restored on the object, so
                            // the copy carries them but the stored source does not.
                            if (CloneType == CloneType.CollectionMagasin && metierentrerClone.GetAllAnnulation() && metierentrerClone.GetAllNoEntech() != null)
                            {
                                long? NoEnTech = metierentrerClone.GetAllNoEntech();
                                string Tag = metierentrerClone.GetAllTag();
                                metierentrerClone.SetAllNoEntech(null); metierentrerClone.SetAllTag("");
                                metierentrerClone.Sauvegarde(ContexteMetier);
                                metierentrerClone.SetAllNoEntech(NoEnTech); metierentrerClone.SetAllTag(Tag);
                            }
                            // CloneNew gives every header a new identity and a recalculated
                            // entmulti. From here on, saves create a new document instead of
                            // updating the source.
                            metierentrerClone.CloneNew();
                            metierentrerClone.SetAllAnnulation(false, false);
                            metierentrerClone.SetAction(false);
                            if (no_collection != null)
                            { metierentrerClone.SetAllNoCollection(no_collection.Value); }
                            if (PaCoef != null)
                            { metierentrerClone.SetAllCoefPa(PaCoef.Value); }
                            // A draft loses its no_entech link and tag, so it starts unattached.
                            if (CloneType == CloneType.Brouillon)
                            {
                                metierentrerClone.SetAllNoEntech(null);
                                metierentrerClone.SetAllTag("");
                            }
                            break;
                    }

                    // En_Cours stays set through every intermediate save and is reset only in the
                    // final save before Commit.
                    metierentrerClone.SetAllFlagMaj(OpMaj.En_Cours);
                    // Rows are read on a second connection while the loads and saves in the
                    // callback run on ContexteMetier and its open transaction.
                    using (ContexteMetier ContexteMetier1 = ContexteMetier.GetNewConnexion())
                    {
                        string magasins = "";
                        // Without a target store, one row is returned per distinct ligmulti of
                        // this entmulti across the stores in Magasins().
                        if (no_magasin == null)
                        {
                            magasins = $@"SELECT distinct l.ligmulti  
                                FROM lig{TypeText} as l
                                LEFT JOIN ent{TypeText} e USING(no_ent{TypeText})
                                WHERE e.no_magasin IN({StringSQL.GenerationIN(Magasins())}) and e.entmulti = {GetAllEntMulti()}
                                ORDER BY l.ligmulti ";
                        }
                        else
                        {
                            // With a target store, one row is returned per line number of the
                            // single header from GetOneNoEntete(), and lines are loaded one by
                            // one.
                            magasins = $@"SELECT distinct l.no_lig{TypeText} 
                                FROM lig{TypeText} as l
                                LEFT JOIN ent{TypeText} e USING(no_ent{TypeText})
                                WHERE e.no_magasin IN({StringSQL.GenerationIN(Magasins())}) and e.no_ent{TypeText} = {GetOneNoEntete()}
                                ORDER BY l.no_lig{TypeText}";
                        }
                        // The callback runs once per row. Each time, it loads that group into this
                        // instance, clears the copy's lines, rebuilds them and saves them.
                        ContexteMetier1.SQLReader(magasins, delegate (SQLReaderResult data)
                        {
                            // Both branches without a target store load by ligmulti, so only
                            // no_magasin decides between LoadLigMulti and LoadLigneNoLigne.
                            if (CloneType == CloneType.Annule && no_magasin == null)
                            {
                                // Without a target store, a cancellation reloads by ligmulti.
                                LoadLigMulti(ContexteMetier, data.DataReader.GetInt64(0), true);
                            }
                            else
                            {
                                if (no_magasin == null) 
                                {
                                    LoadLigMulti(ContexteMetier, data.DataReader.GetInt64(0), true);
                                }
                                else //ligne dans lien
                                {
                                    LoadLigneNoLigne(ContexteMetier, data.DataReader.GetInt64(0));
                                }
                            }
                            // The copy's lines are cleared before each group, so it holds only the
                            // lines rebuilt for the current row when it is saved.
                            metierentrerClone.ResetLigne(false);

                            // The copy gets the source's _MetierModele, which is the same object
                            // used below to look up a CritMod for articles in the target store.
                            metierentrerClone._MetierModele = _MetierModele;
                            // One AutoMulti instance is shared by every line built for this row,
                            // and it computes their new ligmulti.
                            AutoMulti atm = new AutoMulti("ligmulti");
                            foreach (TClassTable metmag in (TClassTable)metierentrerClone._Entete)
                            {
                                foreach (TClassTable enth in (TClassTable)_Entete)
                                {
                                    // ChangeMagasin runs for each pair of headers, whenever the
                                    // copy header's store is not the target store.
                                    if (no_magasin != null)
                                    {
                                        if ((long)metmag["no_magasin"] != no_magasin)
                                        { metierentrerClone.ChangeMagasin((long)metmag["no_magasin"], no_magasin.Value); }
                                    }

                                    // Without a target, lines only go into the copy header of the
                                    // same store: source store 3 feeds copy header 3 only. With a
                                    // target, every source header's lines go into every copy
                                    // header.
                                    if (((long)metmag["no_magasin"] == (long)enth["no_magasin"] && no_magasin == null) || no_magasin != null)
                                    {
                                        TClassTables metmagdet = metmag.GetTables("lig" + TypeText);
                                        foreach (TClassTable dth in (TClassTable)enth.GetTables("lig" + TypeText))
                                        {
                                            // The new line is linked to the source line's full
                                            // content and set to write mode. CloneNew then gives
                                            // it its own identity.
                                            TClassTable ClasTableLigne = metmagdet.AddNewClassTable();
                                            ClasTableLigne.LienTClassTableFull(dth);
                                            ClasTableLigne.TypeRW = TypeRW.Write;
                                            ClasTableLigne.CloneNew();
                                            ClasTableLigne.AddAutoCalcul(atm);
                                            // ligmulti is nulled so the shared AutoMulti computes
                                            // a new one, and the line starts not cancelled while
                                            // keeping the source code_ligne.
                                            ClasTableLigne["ligmulti"] = null;
                                            ClasTableLigne["annulation"] = false;
                                            ClasTableLigne["code_ligne"] = dth["code_ligne"];


                                            switch (CloneType)
                                            {
                                                // Every non-null quantity is negated so the copy
                                                // offsets the original: qt_cde 10 becomes -10 and
                                                // qt_liv 4 becomes -4.
                                                case CloneType.Annule:
                                                    foreach (TClassTable det in (TClassTable)ClasTableLigne.GetTables("det" + TypeText))
                                                    {
                                                        if (det["qt_liv"] != null)
                                                        { det["qt_liv"] = -(int)det["qt_liv"]; }
                                                        if (det["qt_cde"] != null)
                                                        { det["qt_cde"] = -(int)det["qt_cde"]; }
                                                        if (det["qt_ann"] != null)
                                                        { det["qt_ann"] = -(int)det["qt_ann"]; }
                                                        if (det["qt_lcde"] != null)
                                                        { det["qt_lcde"] = -(int)det["qt_lcde"]; }
                                                        if (det["qt_reliquat"] != null)
                                                        { det["qt_reliquat"] = -(int)det["qt_reliquat"]; }

                                                    }
                                                    // continue moves on to the next source line, so a
                                                    // cancellation line skips the PaCoef price update
                                                    // and the target-store article mapping below.
                                                    continue;
                                                // A draft keeps only the ordered quantity.
                                                // Cancelled, linked-order and remaining quantities
                                                // become 0, and qt_liv is reset only when
                                                // _TypeEntrer is Cde.
                                                case CloneType.Brouillon:
                                                    foreach (TClassTable det in (TClassTable)ClasTableLigne.GetTables("det" + TypeText))
                                                    {
                                                        if (det["qt_ann"] != null)
                                                        { det["qt_ann"] = 0; }
                                                        if (det["qt_lcde"] != null)
                                                        { det["qt_lcde"] = 0; }
                                                        if (det["qt_reliquat"] != null)
                                                        { det["qt_reliquat"] = 0; }
                                                        if (det["qt_liv"] != null && _TypeEntrer == TypeEntrer.Cde)
                                                        { det["qt_liv"] = 0; }
                                                    }
                                                    break;
                                            }
                                            // PaCoef rebuilds both purchase prices from the
                                            // pre-coefficient prices: pa_hc 12.50 with PaCoef 2
                                            // gives pa 25.00, and pa2 is computed the same way
                                            // from pa_hc2.
                                            if (PaCoef != null)
                                            {
                                                foreach (TClassTable det in (TClassTable)ClasTableLigne.GetTables("det" + TypeText))
                                                {
                                                    det["pa"] = PaCoef * (decimal)det["pa_hc"];
                                                    det["pa2"] = PaCoef * (decimal)det["pa_hc2"];
                                                }
                                            }
                                            // Each detail's article is swapped for the article
                                            // with the same size and model criteria in the target
                                            // store.
                                            if (no_magasin != null)
                                            {
                                                foreach (TClassTable det in (TClassTable)ClasTableLigne.GetTables("det" + TypeText))
                                                {
                                                    TClassTable article = det.GetTable("article");
                                                    long Libtaille = (long)article["no_libtaille"];
                                                    // no_libtaille is copied onto the detail before the
                                                    // article row is re-read, and the value comes from
                                                    // the source article.
                                                    det["no_libtaille"] = Libtaille;
                                                    // The article table is re-read with a filter on
                                                    // size, critmod and target store; IsPrimaryKey below
                                                    // tells whether a row was found.
                                                    article.Read(ContexteMetier, new ChampWhere("article", $"article.no_libtaille = {Libtaille} and article.no_critmod = {article["no_critmod"]} and article.no_magasin = {no_magasin}", "", ""));
                                                    if (!article.IsPrimaryKey)
                                                    {
                                                        // If the target store has no such article, the
                                                        // line's CritMod is used, or fetched from
                                                        // _MetierModele and cached on the line, to create
                                                        // the article. The detail is then linked to the new
                                                        // article.
                                                        MetierModele.CritMod cr = (MetierModele.CritMod)ClasTableLigne["metiermodele.critmod"];
                                                        if (cr == null)
                                                        {
                                                            cr = _MetierModele.GetCritMod((long)ClasTableLigne["no_critmod"]);
                                                            det.Parent["metiermodele.critmod"] = cr;
                                                        }
                                                        article = cr.AddArticle(ContexteMetier, no_magasin.Value, Libtaille);
                                                        det.GetTable("article").LienTClassTable(article);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Each group is saved as soon as it is built. Nothing is final until
                            // the Commit after the reader finishes, and an exception from here
                            // reaches the rollback below.
                            metierentrerClone.Sauvegarde(ContexteMetier, true);
                        });
                    }
                    // The last save writes the copy's headers with the flag back at Aucun. Commit
                    // then fires the EvCloture handler registered earlier.
                    metierentrerClone.SetAllFlagMaj(OpMaj.Aucun);
                    metierentrerClone.Sauvegarde(ContexteMetier);
                    ContexteMetier.Commit();
                }
                catch (CancelException)
                { ContexteMetier.RollBack(); }
                catch
                { ContexteMetier.RollBack(); throw; }
            }
        }

        /// <summary>
        /// Creates one adjustment reception that returns to zero every negative article stock
        /// outside quarantine, across all stores. It returns the log of the "SUP-NEG" session. With
        /// no negative stock, it logs that and returns before any transaction is opened.
        /// </summary>
        public static ULogInfo SuppressionDesNegatif(ContexteMetier ContexteMetier)
        {
            using (ContexteMetier.UseLog("SUP-NEG", true, true, false, false, null))
            {
                ContexteMetier.Logs.Info(LoadPack.Translate("Suppression des négatifs"));

                //--------------------------------------------------
                MetierEntrer metierentrer = CreateReception(ContexteMetier);
                // The reception uses the user's default collection, is dated now, and is typed as
                // an adjustment. It stays En_Cours until its last save.
                metierentrer.SetAllNoCollection(Convert.ToInt64(ContexteMetier.UserParams.LocalComportement.CollectionDefaut));
                metierentrer.SetAllDateEnt(DateTime.Now);
                metierentrer.SetAllFlagType(TypeMvt.Ajustement);
                metierentrer.SetAllFlagMaj(OpMaj.En_Cours);
                metierentrer.SetAllLibelle(LoadPack.Translate("Ajustement de stocks négatifs"));

                // One header is added per store that has at least one negative, non-quarantined
                // article in a non-quarantined store.
                ContexteMetier.SQLReader($@"SELECT distinct a.no_magasin
                                        FROM article as a
                                        LEFT JOIN magasin as m USING(no_magasin)
                                        WHERE a.stock < 0 and m.quarantaine = 0 and a.quarantaine = 0
                                        ORDER BY  a.no_magasin", delegate (SQLReaderResult data)
                 {
                     metierentrer.AddEntete(data.DataReader.GetInt64(0), new long?());
                 });
                if (metierentrer.Magasins().Count == 0)
                {
                    ContexteMetier.Logs.Info(LoadPack.Translate("Il y a aucun stock négatif"));
                    return SUlogInfo.GetUlogInfo(ContexteMetier.Logs);
                }
                //--------------------------------------------------
                ContexteMetier.Transaction(true, false).EvCloture += delegate (object sender, ContexteMetier.ContextEventCommitArgs e)
                {
                    metierentrer.Cloture(ContexteMetier);

                    string SQQ = $@"SELECT code_ent, collection.libelle 
                                                            FROM entmvt 
                                                            LEFT JOIN collection USING(no_collection) 
                                                            WHERE no_entmvt in({(StringSQL.GenerationIN(metierentrer.GetNoEntetes()))})";
                    ContexteMetier.SQLReader(SQQ, delegate (SQLReaderResult data)
                    {
                        ContexteMetier.Logs.Info(LoadPack.StringFormat("Bon n° {0} [{1}] créé."
                            , ProcedureFormatage.PCode(ContexteMetier.UserParams, null, data.DataReader.GetString(0))
                            , data.DataReader.GetString(1)));
                    });
                };
                try
                {
                    //Ligne
                    long? oldcritmode = null;
                    using (ContexteMetier ContexteMetier1 = ContexteMetier.GetNewConnexion())
                    {
                        // Rows are ordered by critmod and then store, so every article of one
                        // model is handled together before the pending lines are saved.
                        ContexteMetier1.SQLReader($@"SELECT a.stock, a.no_magasin, a.no_critmod, a.no_article
                                        FROM article as a
                                        LEFT JOIN magasin as m USING(no_magasin)
                                        WHERE a.stock < 0 and m.quarantaine = 0 and a.quarantaine = 0
                                        ORDER BY a.no_critmod, a.no_magasin", delegate (SQLReaderResult data)
                         {
                             int qt = data.DataReader.GetInt32(0);
                             long no_critmod = data.DataReader.GetInt64(2);
                             long no_article = data.DataReader.GetInt64(3);
                             // A change of critmod triggers a save of the lines gathered so far,
                             // so each save holds one model's lines across stores.
                             if ((oldcritmode != null) && (oldcritmode != no_critmod))
                             { metierentrer.Sauvegarde(ContexteMetier, true); }
                             oldcritmode = no_critmod;
                             // The detail quantity is the opposite of the stock: a stock of -3
                             // gives Qte 3, which brings the article back to 0.
                             metierentrer.GetAddLignes(ContexteMetier, no_critmod, data.DataReader.GetInt64(1))[0].AddDetail(ContexteMetier1, no_article).Qte = -qt;
                         });
                    }
                    // oldcritmode stays null only if the reader returned no row. In that case the
                    // final save is skipped, but Commit still runs.
                    if (oldcritmode != null)
                    {
                        metierentrer.SetAllFlagMaj(OpMaj.Aucun);
                        metierentrer.Sauvegarde(ContexteMetier, true);
                    }
                    ContexteMetier.Commit();
                }
                catch (CancelException)
                { ContexteMetier.RollBack(); }
                catch (Exception e)
                {
                    ContexteMetier.Logs.Error(LoadPack.Translate("Annulation de la mise à jour"));
                    ContexteMetier.Logs.Error(e.ToString());
                    ContexteMetier.RollBack();
                }
                ContexteMetier.Logs.Info(LoadPack.Translate("Ajustement terminé"));
                return SUlogInfo.GetUlogInfo(ContexteMetier.Logs);
            }
        }

        /// <summary>
        /// After the base clone, each header's entmulti is cleared and handed to a new AutoMulti.
        /// The copy then computes its own entmulti rather than keeping the source's. SetClone
        /// relies on this for headers and uses the same pattern for line ligmulti.
        /// </summary>
        public override void CloneNew()
        {
            base.CloneNew();
            AutoMulti atm = new AutoMulti("entmulti");
            foreach (TClassTable enth in (TClassTable)_Entete)
            {
                enth["entmulti"] = null;
                enth.AddAutoCalcul(atm);
            }
        }
        /// <summary>
        /// Creates a correction reception for a single store that returns its negative
        /// non-quarantined article stock to zero. It is dated DateDeb and labelled with the period
        /// and today's date. Errors are logged and rolled back, not rethrown.
        /// </summary>
        public static void AjustementSurVente(ContexteMetier ContexteMetier, long no_magasin, DateTime DateDeb, DateTime DateFin)
        {
            ContexteMetier.Logs.Info(LoadPack.Translate("Correction par ajustement"));
            string textlib = "";
            // Equal dates give the single-day label; otherwise the label names both ends of the
            // period.
            if (DateDeb == DateFin)
            {
                textlib = LoadPack.StringFormat("Correction sur négatif du {0:d} fait le {1:d}", DateDeb, DateTime.Today);
            }
            else
            {
                textlib = LoadPack.StringFormat("Correction sur négatif du {0:d} au {1:d} fait le {2:d}", DateDeb, DateFin, DateTime.Today);
            }
            //--------------------------------------------------
            MetierEntrer metierentrer = CreateReception(ContexteMetier);
            metierentrer.AddEntete(Convert.ToInt64(no_magasin), null);
            // The purchase-price coefficient is fixed at 1 for this correction.
            metierentrer.SetAllCoefPa(1);
            metierentrer.SetAllDateEnt(DateDeb);
            metierentrer.SetAllFlagType(TypeMvt.Correction);
            metierentrer.SetAllLibelle(textlib);
            metierentrer.SetAllFlagMaj(OpMaj.En_Cours);
            
            //--------------------------------------------------
            ContexteMetier.Transaction(true, false).EvCloture += delegate (object sender, ContexteMetier.ContextEventCommitArgs e)
            {

                // Closing and logging happen only when IsCreation() is false, which skips the case
                // where the reader found no negative stock and nothing was saved.
                if (!metierentrer.IsCreation())
                {
                    metierentrer.Cloture(ContexteMetier);
                    string SQQ = $@"SELECT code_ent, collection.libelle 
                                                            FROM entmvt 
                                                            LEFT JOIN collection USING(no_collection) 
                                                            WHERE no_entmvt in({(StringSQL.GenerationIN(metierentrer.GetNoEntetes()))})";
                    ContexteMetier.SQLReader(SQQ, delegate (SQLReaderResult data)
                    {
                        ContexteMetier.Logs.Info(LoadPack.StringFormat("Bon n° {0} [{1}] créé."
                            , ProcedureFormatage.PCode(ContexteMetier.UserParams, null, data.DataReader.GetString(0))
                            , data.DataReader.GetString(1)));
                    });
                }
            };
            try
            {
                //Ligne
                long? oldcritmode = null;
                using (ContexteMetier ContexteMetier1 = ContexteMetier.GetNewConnexion())
                {
                    // The query is limited to no_magasin. Rows are still ordered by critmod, so
                    // each model's lines are saved together.
                    ContexteMetier1.SQLReader($@"SELECT a.stock, a.no_magasin, a.no_critmod, a.no_article
                                        FROM article as a
                                        LEFT JOIN magasin as m USING(no_magasin)
                                        WHERE a.stock < 0 and m.quarantaine = 0 and a.quarantaine = 0 and no_magasin = {no_magasin}
                                        ORDER BY a.no_critmod, a.no_magasin", delegate (SQLReaderResult data)
                     {
                         int qt = data.DataReader.GetInt32(0);
                         long no_critmod = data.DataReader.GetInt64(2);
                         long no_article = data.DataReader.GetInt64(3);

                         if ((oldcritmode != null) && (oldcritmode != no_critmod))
                         {
                             metierentrer.Sauvegarde(ContexteMetier, true);
                         }
                         oldcritmode = no_critmod;
                         // Lines always go to no_magasin's header, and a stock of -5 gives Qte 5.
                         metierentrer.GetAddLignes(ContexteMetier, no_critmod, no_magasin)[0].AddDetail(ContexteMetier, no_article).Qte = -qt;
                     });
                }
                if (oldcritmode != null)
                {
                    metierentrer.SetAllFlagMaj(OpMaj.Aucun);
                    metierentrer.Sauvegarde(ContexteMetier, true);
                }
                ContexteMetier.Commit();
            }
            catch (CancelException)
            { ContexteMetier.RollBack(); }
            catch (Exception e)
            {
                ContexteMetier.Logs.Error(LoadPack.Translate("Annulation de la mise à jour"));
                ContexteMetier.Logs.Error(e.ToString());
                ContexteMetier.RollBack();
            }
        }

        /// <summary>
        /// Builds a reception from the remaining open quantities of the order lines chosen by
        /// WhereQuerie. no_magasinrec, when set, receives everything in that one store. Headers
        /// come from ReceptionManuelInit. Lines are saved per ligmulti and committed together;
        /// errors are logged and rolled back, not rethrown.
        /// </summary>
        public void ReceptionAuto(ContexteMetier ContexteMetier, long? no_magasinrec, string WhereQuerie)
        {
            ReceptionManuelInit(ContexteMetier, no_magasinrec, WhereQuerie);
            //--------------------------------------------------
            ContexteMetier.Transaction(true, false).EvCloture += delegate (object sender, ContexteMetier.ContextEventCommitArgs e)
            {
            };
            try
            {
                //Ligne
                using (ContexteMetier ContexteMetier1 = ContexteMetier.GetNewConnexion())
                {
                    long? ligmultiold = null;
                    // Only details with something left to receive are read: qt_cde 10, qt_liv 4
                    // and qt_ann 1 give qcde 5, and a result of 0 or less is skipped. Ordering by
                    // ligmulti keeps each model group contiguous.
                    ContexteMetier1.SQLReader($@"SELECT l.ligmulti, c.no_modele, a.no_critmod, e.no_magasin, l.no_ligcde, a.no_libtaille, (d.qt_cde - d.qt_liv - d.qt_ann) AS qcde , d.pa_hc, d.pa, d.pv, d.pvht, d.no_detcde, e.coef_pa
                        FROM detcde AS d 
                        LEFT JOIN ligcde AS l USING(no_ligcde) 
                        LEFT JOIN entcde AS e USING(no_entcde) 
                        LEFT JOIN article AS a USING(no_article)                        
                        LEFT JOIN critmod AS c on(c.no_critmod = a.no_critmod)                     
                        WHERE {WhereQuerie} AND (d.qt_cde - d.qt_liv - d.qt_ann) > 0 
                        ORDER BY l.ligmulti, l.no_ligcde", delegate (SQLReaderResult data)
                     {
                         long no_critmod;
                         long no_magasin;
                         long no_ligcde;
                         long no_libtaille;
                         Ligne ligne;

                         long ligmulti = data.DataReader.GetInt64(0);
                         // When ligmulti changes, the previous group is saved first, and then a
                         // new line is started for the new row's model.
                         if ((ligmultiold != null) && (ligmulti != ligmultiold))
                         { Sauvegarde(ContexteMetier, true); }
                         if (ligmultiold == null || ligmulti != ligmultiold)
                         {
                             AddLigne(ContexteMetier, data.DataReader.GetInt64(1));
                             ligmultiold = ligmulti;
                         }

                         no_critmod = data.DataReader.GetInt64(2);
                         no_magasin = data.DataReader.GetInt64(3);

                         // With a receiving store set, every row goes to that store instead of the
                         // order's own store.
                         if (no_magasinrec.HasValue)
                         { no_magasin = no_magasinrec.Value; }

                         ligne = GetAddLignes(ContexteMetier, no_critmod, no_magasin)[0];

                         no_ligcde = data.DataReader.GetInt64(4);

                         // A reception line takes the order line number of its first row. A later
                         // row with a different number throws, and the generic catch rolls the
                         // whole reception back.
                         if (ligne.No_LigCde == null)
                         { ligne.No_LigCde = no_ligcde; }
                         else if (ligne.No_LigCde != no_ligcde)
                         { throw new UEG_Exception(0x01000003, "Les lignes de commandes ne sont pas identique"); }

                         no_libtaille = data.DataReader.GetInt64(5);
                         Detail det = ligne.AddDetail(ContexteMetier, null, no_libtaille);
                         det.Qte = data.DataReader.GetInt32(6);
                         // PCF takes the order's pa_hc. If this reception's coefficient differs
                         // from the order's coef_pa, PA is recomputed: pa_hc 8 with coefficient
                         // 1.5 gives 12. Otherwise the order's pa is copied.
                         det.PCF = data.DataReader.GetDecimal(7);
                         decimal PaCoef = data.DataReader.GetDecimal(12);
                         if (GetAllCoefPa() != PaCoef)
                         { det.PA = det.PCF * GetAllCoefPa(); }
                         else
                         { det.PA = data.DataReader.GetDecimal(8); }
                         det.SetPV(data.DataReader.GetDecimal(9), data.DataReader.GetDecimal(10));
                         // Each detail keeps the number of the order detail it receives.
                         det.No_DetCde = data.DataReader.GetInt64(11);
                     });
                    // The last group is saved here, because the in-loop save only runs when a new
                    // ligmulti appears.
                    if (ligmultiold != null)
                    { Sauvegarde(ContexteMetier, true); }
                }
                ContexteMetier.Commit();
            }
            catch (CancelException)
            { ContexteMetier.RollBack(); }
            catch (Exception e)
            {
                ContexteMetier.Logs.Error(LoadPack.Translate("Annulation de la mise à jour"));
                ContexteMetier.Logs.Error(e.ToString());
                ContexteMetier.RollBack();
            }
        }

        /// <summary>
        /// Adds one header per distinct row of store, order and supplier matched by WhereQuerie.
        /// no_magasinrec, when set, replaces the store. Each row sets the supplier on all headers,
        /// so the last row's supplier applies to every header.
        /// </summary>
        public void ReceptionManuelInit(ContexteMetier ContexteMetier, long? no_magasinrec, string WhereQuerie)
        {
            lock (this)
            {
                ContexteMetier.SQLReader($@"SELECT distinct no_magasin, no_entcde, no_fournisseur FROM entcde as e LEFT JOIN ligcde as l USING(no_entcde) WHERE {WhereQuerie}", delegate (SQLReaderResult data)
                {
                    long no_magasin = data.DataReader.GetInt64(0);
                    if (no_magasinrec != null)
                    { no_magasin = no_magasinrec.Value; }
                    AddEntete(no_magasin, data.DataReader.GetInt64(1));
                    SetAllNoFournisseur(data.DataReader.GetInt64(2));
                });
            }
        }

        /// <summary>
        /// Returns the translated entry-screen title for seven movement types, and an empty string
        /// for any other type.
        /// </summary>
        public static string TextType(TypeMvt TypeMvt)
        {
            switch (TypeMvt)
            {
                case TypeMvt.Inventaire: return LoadPack.Translate("Saisie des ajustements");
                case TypeMvt.Reintegration: return LoadPack.Translate("Saisie des retours fournisseur");
                case TypeMvt.ChangementPrix: return LoadPack.Translate("Saisie des changements de prix");
                case TypeMvt.Etiquette: return LoadPack.Translate("Saisie des demandes d'étiquettes");
                case TypeMvt.SferaVENTE: return LoadPack.Translate("Saisie des reprises de stocks");
                case TypeMvt.Direct: return LoadPack.Translate("Saisie des réceptions directes");
                case TypeMvt.Tarifer: return LoadPack.Translate("Saisie des tarifications");
                default:
                    break;
            }
            return "";
        }

    }
}
