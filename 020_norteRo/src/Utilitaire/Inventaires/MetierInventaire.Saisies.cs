/*
 * Performs batch work on new-format inventory rows. SaisieDecode writes one discount rate to every
 * invnewarticle row matched by a filter. _MAJInvBar, reached through MAJInvBar, adds the
 * quantities of a scanned barcode file (entinvbar/invcode) to invnewarticle and logs codes that
 * are unknown, duplicated or outside the inventory. AjustementAutomatique turns each non-zero qsi
 * − qsr gap into reception details on the shared _MetierEntrer and into replicated qsr increments.
 * Each writer opens a transaction, queues instructions through SauvegardeParBlock or the
 * replicator, and commits at the end; a CancelException rolls back. The SaisiesDirectes classes
 * hold the grid filled by LoadCritmod and reused here.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;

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
    public partial class MetierInventaire
    {
        /// <summary>
        /// Groups matched rows for SaisieDecode: outer key from column 2, inner key from column 1,
        /// values from column 0. NbTotal counts every row added and becomes the total of progress
        /// step 1.
        /// </summary>
        private class DecoteInfos
        {
            public Dictionary<string, Dictionary<string,List<string>>> NoInvArticleByMags = new Dictionary<string, Dictionary<string,List<string>>>();
            public int NbTotal = 0;
        }
        /// <summary>
        /// The decote argument is a percentage. It is divided by 100 and clamped to the range 0 to
        /// 1 before being written.
        /// </summary>
        public void SaisieDecode(ContexteMetier ContexteMetier, string xmlfilter, decimal decote)
        {
           

            // Column order matters to the callback: 0 no_article, 1 no_invmagasin, 2 no_magasin.
            // The modele and critmod joins exist so that the filter conditions appended below can
            // refer to them.
            string query = string.Format(@"SELECT ia.no_article,  ia.no_invmagasin, im.no_magasin
                                                     FROM invnewarticle AS ia 
                                                     LEFT JOIN invmagasin AS im USING(no_invmagasin)
                                                     LEFT JOIN article AS art ON (art.no_article = ia.no_article) 
                                                     LEFT JOIN critmod AS c ON (c.no_critmod = art.no_critmod) 
                                                     LEFT JOIN modele AS m ON (m.no_modele = c.no_modele) 
                                                     WHERE im.no_invent = '{0}'", GetInventNoInvent());

            FilterComponent filtre = ContexteMetier.CreateFilter();
            filtre.XMLFilter = xmlfilter;

            // FilterQuery is given the base query before SQLFilter is read; a non-empty filter is
            // appended with AND.
            filtre.FilterQuery(query);

            if (filtre.SQLFilter != "")
            {
                query += " AND " + filtre.SQLFilter;
            }

            ContexteMetier.ProgressTraitment.Stats.ClearSteps();
            ContexteMetier.ProgressTraitment.Stats.ChangeToStep(0, 0);
            ContexteMetier.ProgressTraitment.Stats.AddStep(new TemplateObjet.ProgressStep(LoadPack.Translate("Identification des articles concernés"), LoadPack.Translate("Le programme passe en revue les articles pouvant convenir à vos critères de recherche"), false));
            ContexteMetier.ProgressTraitment.Stats.AddStep(new TemplateObjet.ProgressStep(LoadPack.Translate("Mise à jour des décôtes"), LoadPack.Translate("Les décôtes de tous les articles trouvés sont mises à jour"), true));
            ContexteMetier.ProgressTraitment.Stats.AddStep(new TemplateObjet.ProgressStep(LoadPack.Translate("Enregistrement des données dans la base"), LoadPack.Translate("Enregistre les données de décote dans la base.\nAucune donnée ne sera réellement enregistrée avant la fin de cette opération"), true ));
            ContexteMetier.ProgressTraitment.Stats.ChangeToStep(0, 0);
            // 15 becomes 0.15, −5 is raised to 0 and 250 is lowered to 1.
            decote = decote / 100.0m;

            if (decote < 0)
            {
                decote = 0;
            }
            if (decote > 1)
            {
                decote = 1;
            }
            ContexteMetier.ProgressTraitment.Stats.ChangeToStep(0, 3);
            DecoteInfos infos = new DecoteInfos();

            ContexteMetier.SQLReader(query, delegate(SQLReaderResult SqlDataResult)
            {
                // no_mag receives column 1 (no_invmagasin) and no_article receives column 2
                // (no_magasin). The outer dictionary is therefore keyed by store, the inner one by
                // inventory-store row, and each list holds article numbers.
                string no_mag = SqlDataResult.DataReader.GetString(1);
                string no_article = SqlDataResult.DataReader.GetString(2);

                if (!infos.NoInvArticleByMags.ContainsKey(no_article))
                {
                    infos.NoInvArticleByMags.Add(no_article, new Dictionary<string, List<string>>());
                }
                if (!infos.NoInvArticleByMags[no_article].ContainsKey(no_mag))
                {
                    infos.NoInvArticleByMags[no_article].Add(no_mag, new List<string>());
                }
                infos.NoInvArticleByMags[no_article][no_mag].Add(SqlDataResult.DataReader.GetString(0));
                infos.NbTotal++;
            });

            // Step 1 counts one unit per update instruction queued below.
            ContexteMetier.ProgressTraitment.Stats.ChangeToStep(1, infos.NbTotal);

            Dictionary<string, Instructions> instmag = new Dictionary<string, Instructions>();

            BeginTransation(ContexteMetier, true, true);
            try
            {
              

                // One instruction list per outer key, that is per store, so each list can be sent
                // to its own store.
                foreach (KeyValuePair<string, Dictionary<string, List<string>>> infneinv in infos.NoInvArticleByMags)
                {
                    if (!instmag.ContainsKey(infneinv.Key))
                        instmag.Add(infneinv.Key, new Instructions());
                    foreach (KeyValuePair<string, List<string>> infs in infneinv.Value)
                    {
                        foreach (string noneinv in infs.Value)
                        {
                            // Each update matches one invnewarticle row by article and
                            // inventory-store row and sets its decote to the clamped fraction, for
                            // example 0.15.
                            instmag[infneinv.Key].Add(new InsUpdateConditionMagic("invnewarticle", new Field[] { new Field("decote", decote) },

                                                        "no_article = {0} and no_invmagasin = {1}",
                                                        new Field[] { new Field("no_article", noneinv),
                                                        new Field("no_invmagasin", infs.Key) }));
                            ContexteMetier.ProgressTraitment.Stats.CurrentNbMade++;
                        }
                    }
                }


                foreach (KeyValuePair<string, Instructions> instmaginneinvinst in instmag)
                {
                    // Each store's updates are saved in blocks of 1000, with that store number as
                    // target.
                    SauvegardeParBlock(1000, instmaginneinvinst.Value, new string[] { instmaginneinvinst.Key });
                 
                }

                // A cancel during commit rolls back and the method returns normally. Any other
                // error rolls back and is rethrown, and the outer catches apply the same rule to
                // errors raised while queuing.
                try
                {
                    Commit();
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
        }




        #region Import CodeBarL

        /// <summary>
        /// Adds one barcode file's counts to the inventory loaded on this instance, with
        /// _Inventaires holding the inventory referenced by the file. ForceMaj replaces the
        /// already-applied quantity instead of adding only the new part, and Nur restricts the rows
        /// to those whose no_invcode matches ContexteMetier.NUR. Warnings and errors go to the
        /// "MAJ-INV" log, which is returned summarized.
        /// </summary>
        private ULogInfo _MAJInvBar(ContexteMetier ContexteMetier, string NoEntInvBar, bool ForceMaj, bool Nur = false)
        {
            using (ContexteMetier.UseLog("MAJ-INV", true))
            {
                ULog ulog = ContexteMetier.Logs;

                ContexteMetier.ProgressTraitment.Stats.ClearSteps();

                ContexteMetier.ProgressTraitment.Stats.ChangeToStep(0, 0);
                ContexteMetier.ProgressTraitment.Stats.AddStep(new TemplateObjet.ProgressStep(LoadPack.Translate("Inventaire"), LoadPack.Translate("Calcule des inventaires"), true));
                ContexteMetier.ProgressTraitment.Stats.AddStep(new TemplateObjet.ProgressStep(LoadPack.Translate("Enregistrement des données dans la base"), LoadPack.Translate("Enregistre les données des inventaires dans la base.\nAucune donnée ne sera réellement enregistrée avant la fin de cette opération"), true));
                ContexteMetier.ProgressTraitment.Stats.ChangeToStep(0, 0);
                ulog.Info(LoadPack.Translate("Mise à jour du fichier inventaire"));
                // Variable de jointure
                string no_magasin = ContexteMetier.RepNoMagasin;

                // Set only when a CancelException is caught. The finally block then throws a new
                // CancelException after the error has been logged.
                bool HasCritique = false;
                try
                {
                    string libellefichier = "";
                    string noInvMagasin = "";



                    string magasin = "";
                    string libelleInvent = "";

                    // Reads the file header with its store, inventory and matching invmagasin row.
                    // Columns 2 and 6 to 8 feed the store name, and column 5 is the inventory's
                    // newformat flag.
                    ContexteMetier.SQLReader(string.Format("SELECT e.libelle, m.no_magasin, m.code_magasin, i.libelle, im.no_invmagasin, i.newformat, m.nom, m.ville, m.t_nomsociete FROM entinvbar AS e LEFT JOIN magasin AS m ON (m.no_magasin = e.no_magasin) LEFT JOIN invent AS i ON (i.no_invent = e.no_invent) LEFT JOIN invmagasin AS im ON (im.no_invent = e.no_invent AND im.no_magasin = m.no_magasin) WHERE e.no_entinvbar = '{0}'", EchappeSQL(NoEntInvBar)), delegate(SQLReaderResult data)
                    {

                        libellefichier = data.DataReader.GetString(0);
                        no_magasin = data.DataReader.GetString(1);
                        magasin = ProcedureFormatage.PMagasin(ContexteMetier.UserParams, null, data.DataReader.GetInt32(2), data.DataReader.GetString(6), data.DataReader.GetString(7), data.DataReader.GetString(8));
                        libelleInvent = data.DataReader.GetString(3);
                        noInvMagasin = data.DataReader.GetString(4);
                        // The two warnings are checked only when newformat is not null, that is
                        // when the file's inventory exists.
                        if (!data.DataReader.IsDBNull(5))
                        {
                            if (!data.DataReader.GetBoolean(5))
                            {
                                ulog.Warning(LoadPack.StringFormat("L'inventaire n'a pas le bon format"));
                            }
                            if (noInvMagasin == null)
                            {
                                ulog.Warning(LoadPack.Translate("L'inventaire disponible sur ce poste ou le magasin ne correspond pas!"));
                            }
                        }
                    });

                    // magasin stays empty only when the header query returned no row.
                    if (magasin == "")
                    {
                        ulog.Warning(LoadPack.Translate("Le fichier d'inventaire spécifié est introuvable !"));
                    }
                    // The import stops with a warning when the joined inventory label is null.
                    // When the header row itself is missing, libelleInvent stays empty rather than
                    // null, so processing continues.
                    if (libelleInvent == null)
                    {
                        ulog.Warning(LoadPack.StringFormat("Aucun inventaire n'a été sélectionné. La mise à jour du fichier «{0}» pour le magasin {1} n'est donc pas possible !", libellefichier, magasin));
                    }
                    else
                    {
                        ulog.Info(LoadPack.StringFormat("Fichier «{0}», concernant le magasin {1} et l'inventaire «{2}»...", libellefichier, magasin, libelleInvent));

                        // With Nur false the condition reads "True or …", so every non-quarantined
                        // code is counted. With Nur true only rows whose low 14 bits equal NUR are
                        // kept: 49155 & 16383 = 3 matches NUR 3.
                        ContexteMetier.SQLReader(string.Format("SELECT count(*) FROM invcode AS ic WHERE no_entinvbar = '{0}' and ic.quarantaine = 0 and ({1} or (ic.no_invcode & 16383) = {2})", EchappeSQL(NoEntInvBar), !Nur, ContexteMetier.NUR), delegate(SQLReaderResult data)
                        {

                            ContexteMetier.ProgressTraitment.Stats.ChangeToStep(0, data.DataReader.GetInt64(0));
                        });

                        HashSet<long> critmods = new HashSet<long>();
                        List<string> codesd = new List<string>();
                        List<string> codesi = new List<string>();

                        // requete d'import CB:
                        string query = string.Format(@"SELECT no_invcode, count(no_code) , cc.no_critmod, inc.no_critmod, ic.code, a.no_article, cc.no_libtaille, ic.qte_d, ic.qte_m
                                        FROM invcode AS ic
                                        LEFT JOIN code AS co ON((co.type <= 2 or co.type = 10) AND ic.code = co.code)
                                        LEFT JOIN critcode AS cc USING(no_code)
                                        LEFT JOIN invnewcritmod AS inc ON(inc.no_critmod = cc.no_critmod AND inc.no_invent = {1})
                                        LEFT JOIN article AS a ON(cc.no_critmod = a.no_critmod AND a.no_libtaille = cc.no_libtaille AND a.no_magasin = {2})

                                        WHERE no_entinvbar = '{0}' and ic.quarantaine = 0 and ({3} or (ic.no_invcode & 16383) = {4})", EchappeSQL(NoEntInvBar), GetInventNoInvent(), no_magasin, !Nur, ContexteMetier.NUR);
                        // Unless ForceMaj is set, codes already marked DejaTraite are left out, so
                        // a second normal run reads only new scans.
                        if (!ForceMaj)
                        {
                            query += string.Format(" AND maj <> '{0}'", Convert.ToInt32(RepCommon.OpMaj.DejaTraite));//dont update already updated
                        }
                        query += " GROUP BY no_invcode, cc.no_critmod, inc.no_critmod, ic.code, a.no_article, cc.no_libtaille";
                        Instructions imaginvent = new Instructions();
                        BeginTransation(ContexteMetier, true, true);

                        try
                        {

                            ContexteMetier.SQLReader(query, delegate(SQLReaderResult data)
                            {
                                string code = data.DataReader.GetString(4).Trim();
                                // No matching product code: the scan is recorded once as unknown
                                // and counted as done.
                                if (data.DataReader.IsDBNull(2))
                                {
                                    ContexteMetier.ProgressTraitment.Stats.CurrentNbMade++;
                                    if (!codesi.Contains(code))
                                    {
                                        codesi.Add(code);
                                    }
                                }
                                else if (data.DataReader.GetInt64(1) > 1)
                                {
                                    if (!codesd.Contains(code))
                                    {
                                        codesd.Add(code);
                                    }
                                }
                                else
                                {
                                    ContexteMetier.ProgressTraitment.Stats.CurrentNbMade++;
                                    long no_critmod = data.DataReader.GetInt64(2);

                                    // The code belongs to a model missing from invnewcritmod: the
                                    // model is recorded for the report at the end and no quantity
                                    // is written.
                                    if (data.DataReader.IsDBNull(3))
                                    {
                                        if (!critmods.Contains(no_critmod))
                                        {
                                            critmods.Add(no_critmod);
                                        }
                                    }
                                    else
                                    {
                                        string no_article = data.DataReader.GetString(5);

                                        // The article creation is queued only when the store has
                                        // no article for that size. The same MagicField is shared
                                        // with the invnewarticle row, so that row points to the
                                        // article created in the same batch.
                                        InstArticleSansPrix insart = new InstArticleSansPrix(no_critmod.ToString(), no_magasin, data.DataReader.GetString(6));
                                        MagicField mf = new MagicField("no_article", (no_article == null ? "" : no_article));
                                        insart.Fields.Add(mf);
                                        if (no_article == null)
                                            imaginvent.Add(insart);

                                        Fields InsertFields = new Fields();
                                        InsertFields.Add(mf);
                                        InsertFields.Add(new Field("no_invmagasin", noInvMagasin));

                                        int nv_qsi = 0;
                                        int qte_d = data.DataReader.GetInt32(7), qte_m = data.DataReader.GetInt32(8);
                                        // With ForceMaj, qte_d 12 adds 12 to qsi and sets qte_m to
                                        // 12. Otherwise qte_d 12 with qte_m 5 adds 7 to qsi and
                                        // raises qte_m by 7 to 12, so running the import again
                                        // adds nothing.
                                        if (ForceMaj)
                                        {
                                            nv_qsi = qte_d;
                                        }
                                        else
                                        {
                                            nv_qsi = qte_d - qte_m;
                                        }

                                        // A zero difference queues neither the qsi update nor the
                                        // invcode update.
                                        if (nv_qsi != 0)
                                        {


                                            InsertFields.Add(new UField("qsi", nv_qsi, "+", ""));
                    
                                            InstInsertToUpdateMagic iium = new InstInsertToUpdateMagic("invnewarticle", InsertFields);
                                            iium.ForceUpdateMaster = false;
                                            imaginvent.Add(iium);
                                            InsUpdateMagic iumu = new InsUpdateMagic("invcode", new Field[] { ForceMaj ? new Field("qte_m", nv_qsi) : new UField("qte_m", nv_qsi, "+", "") }, data.DataReader.GetString(0));
                                            imaginvent.Add(iumu);

                                        }

                                    }
                                }

                            });

                            // The file is marked with maj 2 and quarantaine 1 after every code has
                            // been queued. It is saved in the same transaction as the quantities.
                            imaginvent.Add(new InsUpdateMagic("entinvbar", new Field[] { new Field("maj", 2), new Field("quarantaine", 1) }, NoEntInvBar));
                            // All instructions are sent in blocks of 1000 with the file's store as
                            // target and job type Inventaire.
                            SauvegardeParBlock(1000, imaginvent, new string[] { no_magasin }, null, JobTypes.Inventaire); 

                            try
                            {
                                Commit();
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
                        // The warning lists are written after the transaction has ended, sorted
                        // and formatted by StringSQL.GenerationIN.
                        if (codesi.Count > 0)
                        {
                            List<string> codesisort = new List<string>(codesi);
                            codesisort.Sort();
                            ulog.Warning(LoadPack.StringFormat("Liste des codes barres inconnus dans l'inventaire : {0}", StringSQL.GenerationIN(codesisort)));
                        }
                        if (codesd.Count > 0)
                        {
                            List<string> codesdsort = new List<string>(codesd);
                            codesdsort.Sort();
                            ulog.Warning(LoadPack.StringFormat("Liste des codes barres en doublons ou de type \"double\" : {0}", StringSQL.GenerationIN(codesdsort)));
                       }
                        // The models collected above are looked up and logged one warning each,
                        // ordered by model code and level labels.
                        if (critmods.Count > 0)
                        {
                            ulog.Info(LoadPack.Translate("Les modèles suivants ne font pas partir de l'inventaire : "));
                            ContexteMetier.SQLReader(string.Format(@"SELECT mod.code_modele, n1.libelle AS niv1, n2.libelle AS niv2, n3.libelle AS niv3, n4.libelle AS niv4
                                                FROM critmod AS cm   
                                                LEFT JOIN modele AS mod ON (mod.no_modele = cm.no_modele) 
                                                LEFT JOIN niveau1 AS n1 ON (n1.no_niveau1 = cm.no_niveau1)
                                                LEFT JOIN niveau2 AS n2 ON (n2.no_niveau2 = cm.no_niveau2)
                                                LEFT JOIN niveau3 AS n3 ON (n3.no_niveau3 = cm.no_niveau3)
                                                LEFT JOIN niveau4 AS n4 ON (n4.no_niveau4 = cm.no_niveau4)
                                                WHERE cm.no_critmod IN({0}) 
                                                ORDER BY  mod.code_modele, n1.libelle, n2.libelle, n3.libelle, n4.libelle", StringSQL.GenerationIN(critmods)), delegate(SQLReaderResult data)
                            {
                                // Columns are read by name through GetOrdinal. The model code is
                                // upper-cased, then followed by the four level labels passed to
                                // FormatString.SansChaineVide.
                                ulog.Warning(LoadPack.StringFormat("{0} {1}", data.DataReader.GetString(data.DataReader.GetOrdinal("code_modele")).ToUpper(), FormatString.SansChaineVide(data.DataReader.GetString(data.DataReader.GetOrdinal("niv1")), data.DataReader.GetString(data.DataReader.GetOrdinal("niv2")), data.DataReader.GetString(data.DataReader.GetOrdinal("niv3")), data.DataReader.GetString(data.DataReader.GetOrdinal("niv4")))));
                            }
                            );
                        }

                        ulog.Info(LoadPack.Translate("Mise à jour terminée"));
                    }
                }
                catch (Exception toto)
                {
                    // Every exception in the InnerException chain is logged, with newlines turned
                    // into <br/> and the source and stack in italics. A CancelException is also
                    // flagged so that the finally block rethrows it.
                    if (toto is CancelException)
                    {
                        HasCritique = true;
                    }
                    while (toto != null)
                    {
                        ulog.Error(toto.Message.Replace("\n", "<br/>") + "<br/><br/><i>" + (toto.Source ?? "").Replace("\n", "<br/>") + (toto.StackTrace ?? "").Replace("\n", "<br/>") + "</i>");
                        toto = toto.InnerException;
                    }
                }
                finally
                {
                    // Throwing inside finally skips the return below, so a cancelled import
                    // reaches the caller as CancelException(false) after its errors are logged.
                    if (HasCritique)
                    {
                        throw new CancelException(false);
                    }
                }

                return SUlogInfo.GetUlogInfo(ulog);
            }

        }
        /// <summary>
        /// Loads only the inventory and the store referenced by the entinvbar row, through two
        /// subquery ChampWhere conditions. IsControleWhere is turned off before Load, then the work
        /// is handed to _MAJInvBar.
        /// </summary>
        public static ULogInfo MAJInvBar(ContexteMetier ContexteMetier, string No_EntInvbar, bool ForceMaj, bool Nur = false)
        {
            MetierInventaire metInv = new MetierInventaire();

            metInv.IsControleWhere = false;
            metInv.Load(ContexteMetier, new ChampWhere("invent", string.Format("invent.no_invent IN(SELECT no_invent FROM entinvbar WHERE no_entinvbar = '{0}')", EchappeSQL(No_EntInvbar))),
                                         new ChampWhere("invmagasin", string.Format("invmagasin.no_magasin IN(SELECT no_magasin FROM entinvbar WHERE no_entinvbar = '{0}')", EchappeSQL(No_EntInvbar)))
                                         );


            return metInv._MAJInvBar(ContexteMetier, No_EntInvbar, ForceMaj, Nur);

        }
        #endregion


        #region Compatibilité Ancienne version inventaire

        /// <summary>
        /// Grid returned by LoadCritmod. LibTailles and CodesBarres are keyed by size order,
        /// Entetes by store number, and NoMagasins keeps the stores in the order they were first
        /// met.
        /// </summary>
        public class SaisiesDirectes
        {
            public Dictionary<int, string> LibTailles = new Dictionary<int, string>();
            public List<long> NoMagasins = new List<long>();
            public Dictionary<long, SaisieDirecteEnteteInfos> Entetes = new Dictionary<long, SaisieDirecteEnteteInfos>();
            public Dictionary<int, string> CodesBarres = new Dictionary<int, string>();
        }
        /// <summary>
        /// One store column of the grid. Datas maps each size order to its cell, and
        /// NoArticle_PositionGr maps each article number back to that size order.
        /// </summary>
        public class SaisieDirecteEnteteInfos
        {
            public Dictionary<int, SaisieDirecteInfos> Datas = new Dictionary<int, SaisieDirecteInfos>();
            public Dictionary<long, int> NoArticle_PositionGr = new Dictionary<long, int>();
            public string Nom_Magasin = "";
            public long? No_Monnaies;
            public long? No_Magasin;
        

        }

        /// <summary>
        /// One grid cell. QSOI and QSOA hold values set alongside QSI and QSA, and QSA differing
        /// from QSOA is what _AjustementAutomatique treats as an adjustment to apply.
        /// </summary>
        public class SaisieDirecteInfos
        {
            public string Code_barres = "";
            public int PositionGrilleTaille;
            public long? No_Article;
            public long? No_InvMagasin;
            public long? No_LibTaille;
            public long? No_Magasin;
            public int QSB;
            public int QSR;
            public int QSI;
            public int QSOI;
            public int QSA;
            public int QSOA;
            public int CurrentStock;
            public readonly SaisieDirecteEnteteInfos Entete;

            public SaisieDirecteInfos(SaisieDirecteEnteteInfos entete)
            {
                Entete = entete;
            }
        }
        /// <summary>
        /// Column order read by AjustementAutomatique: 0 critmod, 1 invmagasin, 2 article, 3 size,
        /// 4 store, 5 size order, 6 the gap qsi − qsr, 7 store currency. The text ends before WHERE
        /// so the caller can add conditions.
        /// </summary>
        public const string QueryAjustement = @"SELECT a.no_critmod, ia.no_invmagasin, a.no_article, a.no_libtaille, a.no_magasin, l.ordre, ia.qsi - ia.qsr, mag.no_monnaies
                    FROM invnewarticle AS ia 
                    LEFT JOIN invmagasin AS im USING(no_invmagasin)  
                    LEFT JOIN article AS a ON (ia.no_article = a.no_article) 
                    LEFT JOIN libtaille AS l ON (l.no_libtaille = a.no_libtaille) 
                    LEFT JOIN critmod AS c ON (c.no_critmod = a.no_critmod) 
                    LEFT JOIN modele AS m ON (m.no_modele = c.no_modele) 
                    LEFT JOIN magasin AS mag ON (mag.no_magasin = a.no_magasin) 
                    ";

        public const string GetFilterQuery = "FROM article, critmod, modele";

        /// <summary>
        /// Returns at once when _MetierEntrer is null. Otherwise it groups the non-zero gaps of the
        /// inventory by model criterion, applies them one criterion at a time, and commits
        /// everything in a single transaction.
        /// </summary>
        public void AjustementAutomatique(ContexteMetier ContexteMetier, FilterComponent FilterComponent)
        {
            if (_MetierEntrer == null)
            {
                return;
            }
            string query = QueryAjustement + string.Format(" WHERE im.no_invent = '{0}' AND (ia.qsi - ia.qsr) <> 0", GetInventNoInvent());

            if (FilterComponent.SQLFilter != "")
            {
                // The filter is wrapped in parentheses so that any OR inside it stays within the
                // AND condition.
                query += " AND (" + FilterComponent.SQLFilter + ")";
            }

            Dictionary<long, List<SaisieDirecteInfos>> infos = new Dictionary<long, List<SaisieDirecteInfos>>();
            ContexteMetier.SQLReader(query, delegate(SQLReaderResult data)
            {
                long no_critmod = data.DataReader.GetInt64(0);
                if (!infos.ContainsKey(no_critmod))
                {
                    infos.Add(no_critmod, new List<SaisieDirecteInfos>());
                }
                List<SaisieDirecteInfos> listinfos = infos[no_critmod];
                long no_magasin = data.DataReader.GetInt64(4);
                // Each row gets its own header object holding its store and currency.
                SaisieDirecteEnteteInfos entete = new SaisieDirecteEnteteInfos() { No_Magasin = no_magasin, No_Monnaies = data.DataReader.GetInt64(7) };
                SaisieDirecteInfos sinfos = new SaisieDirecteInfos(entete);
                sinfos.No_InvMagasin = data.DataReader.GetInt64(1);
                sinfos.No_Article = data.DataReader.GetInt64(2);
                sinfos.No_LibTaille = data.DataReader.GetInt64(3);
                sinfos.No_Magasin = no_magasin;
                sinfos.PositionGrilleTaille = data.DataReader.GetInt32(5);
                // QSA takes the gap and QSOA 0, so every selected row counts as pending. With qsi
                // 8 and qsr 5 the detail quantity is 3 and qsr rises by 3 to 8, after which the
                // row is no longer selected.
                sinfos.QSA = data.DataReader.GetInt32(6);
                sinfos.QSOA = 0;
                listinfos.Add(sinfos);
            });


            // Progress counts model criteria, not rows.
            ContexteMetier.ProgressTraitment.Stats.ChangeToStep(0, infos.Count);
            // The handler is attached before any work, so _Message logs the produced vouchers when
            // the transaction fires EvCloture.
            ContexteMetier.Transaction(true).EvCloture += delegate(object sender, ContexteMetier.ContextEventCommitArgs e)
            {
                _Message(ContexteMetier);
            };

            try
            {
                foreach (KeyValuePair<long, List<SaisieDirecteInfos>> infkeyval in infos)
                {
                    // CancelCheck between criteria lets a cancel stop the loop before the next
                    // criterion is processed.
                    ContexteMetier.ProgressTraitment.CancelCheck();
                    _AjustementAutomatique(ContexteMetier, infkeyval.Key, infkeyval.Value);
                    ContexteMetier.ProgressTraitment.Stats.CurrentNbMade++;
                }
                ContexteMetier.Commit();
            }
            catch (CancelException)
            {
                ContexteMetier.RollBack();
            }
            catch
            {
                ContexteMetier.RollBack();
                throw;
            }
        }
        private void _Message(ContexteMetier ContexteMetier)
        {
            // Lists every entcde sharing entmulti with the headers of _MetierEntrer, with its
            // collection label, as one info line each.
            ContexteMetier.SQLReader(string.Format("SELECT DISTINCT e.code_ent, co.libelle FROM entcde AS e LEFT JOIN collection AS co USING(no_collection) WHERE e.entmulti IN(SELECT entmulti FROM entcde WHERE no_entcde IN({0}))", StringSQL.GenerationIN(_MetierEntrer.GetNoEntetes())), delegate(SQLReaderResult data)
            {
                ContexteMetier.Logs.Info(LoadPack.StringFormat("Stock corrigé par l'inventaire Bon {0} de la collection {1}", ProcedureFormatage.PCode(ContexteMetier.UserParams, null, data.DataReader.GetInt64(0)), data.DataReader.GetString(1)));
            });
        }
        /// <summary>
        /// Applies every cell whose QSA differs from QSOA for one model criterion. It adds a detail
        /// of that quantity to the reception line of the cell's store and queues a replicated qsr
        /// increment on invnewarticle. Saving the reception and sending the increments happen after
        /// the loop.
        /// </summary>
        public void _AjustementAutomatique(ContexteMetier ContexteMetier, long No_CritMod, List<SaisieDirecteInfos> Infos)
        {
            if (_MetierEntrer == null)
            {
                return;
            }

            // Tri par magasin.
            Infos.Sort(delegate(SaisieDirecteInfos x, SaisieDirecteInfos y)
            {
                return x.No_Magasin.Value.CompareTo(y.No_Magasin.Value);
            });

            // Loads the reception lines of this criterion into _MetierEntrer before GetLignes is
            // called.
            _MetierEntrer.LoadLigneCritmod(ContexteMetier, No_CritMod, null, true);
            long? lastmag = null;
            MetierEntrer.Ligne ligne = null;
            Dictionary<long?, Instructions> InstructionsMags = new Dictionary<long?, Instructions>();
            foreach (SaisieDirecteInfos info in Infos)
            {
                if (info.QSA != info.QSOA)//on ne fait que 1 insto vu que ce sont les même inventaires
                {


                    // The qsr increment needs the invmagasin number. Without it only the reception
                    // detail is created. Increments are grouped per store for replication.
                    if (info.No_InvMagasin != null)
                    {
                        if (!InstructionsMags.ContainsKey(info.No_Magasin))
                        {
                            InstructionsMags.Add(info.No_Magasin, new Instructions());
                        }
                        InstructionsMags[info.No_Magasin].Add(InvArticleAddQSRQty(info.QSA - info.QSOA, info.No_InvMagasin, info.No_Article));
                    }

                    // The line is fetched again only on a store change or when no line has been
                    // fetched yet; the first line returned for that store and criterion is used.
                    if (lastmag != info.No_Magasin || ligne == null)
                    {
                        lastmag = info.No_Magasin;
                        ligne = _MetierEntrer.GetLignes(info.No_Magasin, No_CritMod)[0];
                    }

                    MetierEntrer.Detail detail = null;
                    // A cell with an article is added by article number, and a cell without one by
                    // size number.
                    if (info.No_Article != null)
                    {
                        detail = ligne.AddDetail(ContexteMetier, info.No_Article);
                    }
                    else
                    {
                        detail = ligne.AddDetail(ContexteMetier, null, info.No_LibTaille);
                    }
                    detail.Qte = info.QSA - info.QSOA;
                    // QSOA is brought level with QSA, so a second call with the same objects adds
                    // nothing.
                    info.QSOA += (info.QSA - info.QSOA);
                }
            }

            // The reception is saved first. Then each store's increments are sent in batches of
            // 100 with priority AJ and job type Inventaire, targeting that store, and empty lists
            // are skipped.
            _MetierEntrer.Sauvegarde(ContexteMetier, true);
            foreach (KeyValuePair<long?, Instructions> instsmagnum in InstructionsMags)
            {
                if (instsmagnum.Value.Count != 0)
                {
                    ContexteMetier.SendToReplicateur(100, instsmagnum.Value, RepCommon.Constantes.RepPriorities.AJ, JobTypes.Inventaire, new string[] { instsmagnum.Key == null ? null : instsmagnum.Key.ToString() });//On envoie au magasin correspondant
                }
            }
            // When the inventory had no linked movement, the link to the reception just saved is
            // written to the inventory header through the replicator.
            if (_Inventaires[0]["no_entmvt"] == null)// si il n'y a pas d'entmvt
            {
                MagicField mfinvent = _MetierEntrer.RetourneLienEnter();
                if (mfinvent != null)
                {
                    ContexteMetier.SendToReplicateur(new InsUpdateMagic("invent", new Field[] { mfinvent }, GetInventNoInvent()), RepCommon.Constantes.RepPriorities.AJ, JobTypes.Inventaire);
                }
            }
        }

        /// <summary>
        /// Single-criterion form with its own transaction. A cancel rolls back silently, and any
        /// other error rolls back and propagates.
        /// </summary>
        public void AjustementAutomatique(ContexteMetier ContexteMetier, long No_CritMod, List<SaisieDirecteInfos> Infos)
        {
            ContexteMetier.Transaction(true).EvCloture += delegate(object sender, ContexteMetier.ContextEventCommitArgs e)
            {
                _Message(ContexteMetier);
            };

            try
            {
                _AjustementAutomatique(ContexteMetier, No_CritMod, Infos);
                ContexteMetier.Commit();
            }
            catch (CancelException)
            {
                ContexteMetier.RollBack();
            }
            catch
            {
                ContexteMetier.RollBack();
                throw;
            }
        }
        #endregion

        
    }
}
