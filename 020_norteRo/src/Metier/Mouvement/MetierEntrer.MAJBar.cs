/*
 * Turns stock receptions and scanned barcode files into stored stock entries. LoadReceptionMulti
 * and LoadReceptionMultiEnt load every reception header that shares one entmulti group.
 * ImportAEParDIC builds a reception from a nested dictionary inside the caller's transaction.
 * MAJBar lowercases its type and maps it to a table prefix (fileblock) and a log action. When a
 * price-change header names a sale header, MAJBar only queues per-store replicator instructions
 * and flags the scanned rows. Otherwise it reads the scanned rows ordered by critmod, saves the
 * entry at each critmod change, flags the ent…bar header (maj 2, quarantaine 1) through the
 * replicator and commits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RepMetier;
using RepGestionBase;
using RepCommon;
using System.Data;
using RepGestionSQL;
using System.Security.Cryptography;
using RepGestionBase.Replication;
using System.Data.OleDb;
using System.Data.Common;
using Npgsql;
using TemplateObjet;
using System.Windows.Forms;
using LoadResources;
using TemplateObjet.API;
using RepClient;
using logger;

namespace norteRo.Metier.Mouvement
{
    /// <summary>
    /// Métier de gestion des entrée dans le stock
    /// </summary>
    public partial class MetierEntrer: CMetier, IOptionOArondi
    {
        /// <summary>
        /// Loads into one reception object every entmvt header whose entmulti equals the given
        /// group. A non-null No_Ents narrows the load to those header numbers, using the IN list
        /// built by StringSQL.GenerationIN.
        /// </summary>
        static public MetierEntrer LoadReceptionMulti(ContexteMetier ContexteMetier, long entmulti, List<long> No_Ents = null)
        {
            string inCondition = "";
            // A null list leaves inCondition empty, so the filter is on entmulti alone.
            if(No_Ents != null)
            {
                inCondition = string.Format(" and entmvt.no_entmvt IN({0})", RepCommon.StringSQL.GenerationIN(No_Ents.AsEnumerable()));
            }
            MetierEntrer ent = null;
            // The object is created as a Reception with the context's user parameters before Load
            // fills it from the WHERE clause.
            ent = new MetierEntrer(ContexteMetier, TypeEntrer.Reception, ContexteMetier.UserParams);
            ent.Load(ContexteMetier, new ChampWhere("entmvt", string.Format("entmvt.entmulti = {0}{1}", entmulti, inCondition)));


            return ent;
        }

        /// <summary>
        /// Finds the entmulti of the single header No_EntMvt through a subquery, then loads every
        /// header of that group. A header number that matches no row gives an empty subquery, so
        /// nothing matches.
        /// </summary>
        static public MetierEntrer LoadReceptionMultiEnt(ContexteMetier ContexteMetier, long No_EntMvt)
        {
            MetierEntrer ent = null;
            ent = new MetierEntrer(ContexteMetier, TypeEntrer.Reception, ContexteMetier.UserParams);
            ent.Load(ContexteMetier, new ChampWhere("entmvt", string.Format("entmvt.entmulti IN(SELECT entmulti FROM entmvt where no_entmvt = {0})", No_EntMvt)));

         
            return ent;
        }

        /// <summary>
        /// Permet d'importer des articles en réception à partir d'un dictionnaire
        /// </summary>
        /// <param name="dicMvt"> le premier élement correspond au no_article et le deuxième est un dictionnaire dont la clé est le no_soldemagasin et la valeur est la qte réceptionnée</param>
        static public MetierEntrer ImportAEParDIC(ContexteMetier ContexteMetier, long no_magasin, Dictionary<long, Dictionary<long, int>> dicMvt, string Libelle)
        {
            // Every header added later gets the same type (Reception combined with AE_Vente),
            // label, current date and OpMaj.All update flag through these SetAll calls.
            MetierEntrer metierentrer = CreateReception(ContexteMetier);
            metierentrer.SetAllFlagType(TypeMvt.Reception | TypeMvt.AE_Vente);
            metierentrer.SetAllLibelle(Libelle);
            metierentrer.SetAllDateEnt(DateTime.Now);
            metierentrer.SetAllFlagMaj(OpMaj.All);

            // Registered before any data is written, this handler runs when the transaction raises
            // EvCloture. It calls Cloture, then logs the reception code and collection label of
            // every group that contains one of the created headers.
            ContexteMetier.Transaction().EvCloture += delegate (object sender, RepGestionBase.ContexteMetier.ContextEventCommitArgs e)
            {
                metierentrer.Cloture(ContexteMetier);
                ContexteMetier.SQLReader(string.Format("SELECT DISTINCT e.code_ent, co.libelle FROM entmvt AS e " +
                    "LEFT JOIN collection AS co USING(no_collection) " +
                    "WHERE e.entmulti IN(SELECT entmulti FROM entmvt WHERE no_entmvt IN({0}))", StringSQL.GenerationIN(metierentrer.GetNoEntetes())), data =>
                        {
                            // Column 0 is code_ent, formatted through ProcedureFormatage.PCode,
                            // and column 1 is the collection label.
                            ContexteMetier.Logs.Info(LoadPack.StringFormat("Création ou modification du bon de réception N° {0} de la collection {1}",
                                ProcedureFormatage.PCode(ContexteMetier.UserParams, null, data.DataReader.GetInt64(0)), data.DataReader.GetString(1)));
                        });
            };

            try
            {
                // A single header is opened for the given store, and all articles of the
                // dictionary go into it.
                metierentrer.AddEntete(no_magasin, null);

                foreach (KeyValuePair<long,Dictionary<long, int>> no_article_dic in dicMvt)
                {
                    // AddLigne returns a list, and only its first line is used. Each outer key is
                    // an article number and gets one line.
                    MetierEntrer.Ligne line = metierentrer.AddLigne(ContexteMetier, null, no_article_dic.Key, null)[0];

                    foreach (KeyValuePair<long, int> qte in no_article_dic.Value)
                    {
                        // Each inner entry adds a detail for its soldemagasin number, sets the
                        // received quantity and takes the purchase price from APamp.
                        Detail d = line.AddDetail(ContexteMetier, null, qte.Key, null, null, null, null);
                        d.Qte = qte.Value;
                        d.PA = d.APamp;
                    }
                    // Saving after each article still happens inside the same transaction, since
                    // the commit comes only after the loop.
                    metierentrer.Sauvegarde(ContexteMetier);
                }

                // The flag is cleared to 0 and saved once more before the commit, so the rows end
                // up with maj 0.
                metierentrer.SetAllFlagMaj(0);
                metierentrer.Sauvegarde(ContexteMetier);

                ContexteMetier.Commit();
            }
            catch (CancelException exc)
            {
                ContexteMetier.RollBack();
            }
            catch (Exception exc)
            {
                ContexteMetier.RollBack();
                throw exc;
            }


            // Returned in every non-throwing case, including after a cancelled and rolled-back
            // import.
            return metierentrer;
        }

        /// <summary>
        /// Permet de mettre a jour les fichiers EB
        /// </summary>
        /// <param name="Type"> reccde, rec, mvt, prix</param>
        public static ULogInfo MAJBar(string Type, ContexteReplicateur ContexteMetier, long NoEntBar, bool ForceMaj, Dictionary<string, string> ListNo_Fournisseurs)
        {
            // Lowercasing makes the type match case-insensitive. By default fileblock equals the
            // type and forms the table names, for example "prix" gives prixcode and entprixbar.
            Type = Type.ToLower();
            string fileblock = Type;
            string s_action = "";
            switch (Type)
            {
                // "reccde" shares the reception tables, so fileblock becomes "rec" while Type
                // stays "reccde" for the later branches.
                case "reccde":
                    s_action = "MAJ-RCDE"; fileblock = "rec"; break;
                case "rec":
                    s_action = "MAJ-MVT";  break;
                case "mvt":
                    s_action = "MAJ-RF"; break;
                case "prix":
                    s_action = "MAJ-CHCP"; break;
                default:
                    // An unknown type only logs a warning and returns the current log. No query
                    // runs and no transaction is touched.
                    ContexteMetier.Logs.Warning(LoadPack.Translate("Type de mise à jour inconnu : " + Type));
                    return new ULogInfo(ContexteMetier.Logs);
            }
            // Every log entry written below belongs to the action scope opened by UseLog, which
            // closes when the block ends.
            using (ContexteMetier.UseLog(s_action))
                {
                    ULog ulog = ContexteMetier.Logs;
                    // These locals are filled by the switch below. no_soldeentete is set only in
                    // the "prix" branch, so the store-balance branch can run only for price
                    // changes.
                    long? no_soldeentete = null;
                    int? ndemarque = null;
                    MetierRecCde metierreccde = null;

                    switch (Type)
                    {
                        case "reccde":
                            ulog.Info(LoadPack.Translate("Mise à jour du fichier réception sur commandes"));
                            // Fetches the order headers linked to this reception file through
                            // lienrecbar.
                            List<long> no_ents = ContexteMetier.SqlQueryListInt64(string.Format(@"SELECT no_entcde 
                                                    FROM lienrecbar AS l 
                                                    WHERE no_entrecbar = {0}", NoEntBar));
                            // With linked orders, the update goes through an order-based reception
                            // object. It takes its store from entrecbar and copies label, date,
                            // collection, price coefficient and type from a header built by
                            // addenteteMAJBar. Without linked orders, metierreccde stays null and
                            // the plain entry path below is used.
                            if (no_ents.Count > 0)
                            {
                                metierreccde = new MetierRecCde();
                                metierreccde.AddEntCde(ContexteMetier, no_ents);
                                metierreccde.SetMagasinReception((long?)ContexteMetier.SQLReader(string.Format("SELECT no_magasin FROM entrecbar WHERE no_entrecbar = {0}", NoEntBar)));

                                MetierEntrer me = addenteteMAJBar(Type, ContexteMetier, NoEntBar);
                                metierreccde.SetAllLibelle(me.GetAllLibelle());
                                metierreccde.SetAllDateEnt(me.GetAllDateEnt());
                                metierreccde.SetDefautNoCollection((long)me.GetAllNoCollection());
                                metierreccde.SetAllCoefPa(me.GetAllCoefPa());
                                metierreccde.SetAllFlagType(TypeMvt.Reception_surCommande);

                            }

                            break;
                        case "rec":
                            ulog.Info(LoadPack.Translate("Mise à jour du fichier réception"));
                            break;
                        case "mvt":
                            ulog.Info(LoadPack.Translate("Début de la mise à jour du fichier retour fournisseur"));
                            break;
                        case "prix":
                            ulog.Info(LoadPack.Translate("Mise à jour du fichier de changement de prix"));
                            // Reads the sale header and markdown number of the price-change file.
                            // NULL columns stay null, and a missing row leaves both null, so the
                            // plain entry path is taken.
                            ContexteMetier.SQLReader(string.Format("SELECT no_soldeentete AS e_no_soldeentete, ndemarque AS e_ndemarque FROM entprixbar WHERE no_entprixbar = {0}", NoEntBar),
                                delegate(SQLReaderResult data)
                                {
                                    // colonnes : e_no_soldeentete, e_ndemarque
                                    no_soldeentete = data.DataReader.IsDBNull(0) ? null : (long?)data.DataReader.GetInt64(0);
                                    ndemarque = data.DataReader.IsDBNull(1) ? null : (int?)data.DataReader.GetInt64(1);
                                });
                            break;
                    }

                    // Taken only for a price-change file that names a sale header. It marks
                    // scanned rows per delivery store instead of building a stock entry, and
                    // always returns from inside.
                    if (no_soldeentete != null)
                    {
                        StringBuilder sbcode = new StringBuilder();
                        // With fileblock "prix" this selects t.no_prixcode from prixcode, joined
                        // to entprixbar. The price columns are added only for the "prix" type.
                        sbcode.AppendFormat("SELECT DISTINCT t.no_{0}code AS t_no_code, t.code AS t_code, cc.no_critmod as cc_no_critmod, cc.no_libtaille as cc_no_libtaille, ", fileblock);
                        switch (Type)
                        {
                            case "prix":
                                sbcode.Append("t.pv AS t_pv, a.pva as t_pva, "); break;

                        }

                        // c_code is the smallest code matching the scanned value, either exactly
                        // under the article condition or, for a type 2 code, the scanned value
                        // with its last character removed.
                        sbcode.AppendFormat("(SELECT min(c.code) FROM code AS c WHERE (c.code = t.code AND {0}) or (c.code = substr(t.code ,1 , length(btrim(t.code)) - 1) and c.type = 2))  AS c_code, ", RepCommon.ConditionCode.RetourWhereArticle("c"));

                        sbcode.Append("a.no_article AS a_no_article, no_soldemagasin as sm_no_soldemagasin, a.no_magasin as a_no_magasin, " +
                                        " mag.code_magasin AS mag_codemag, ");
                        // cpt counts the codes sharing c.code that meet the article condition,
                        // which gives the number of articles behind one barcode.
                        sbcode.AppendFormat("c.type, mod.code_modele, n1.libelle AS niv1, n2.libelle AS niv2, n3.libelle AS niv3, n4.libelle AS niv4, lt.libelle AS taille, (SELECT COUNT(*) FROM code AS c1 WHERE c1.code = c.code AND ({0})) AS cpt, marq.no_marque as marq_no_marque, mag.nom as magnom, mag.ville, mag.t_nomsociete ", RepCommon.ConditionCode.RetourWhereArticle("c1"));
                        sbcode.AppendFormat("FROM {0}code AS t ", fileblock);
                        sbcode.AppendFormat("LEFT JOIN ent{0}bar AS entt USING(no_ent{0}bar)", fileblock);
                        sbcode.AppendFormat("LEFT JOIN code AS c ON ((c.code = t.code AND {0}) or (c.code = substr(t.code ,1 , length(btrim(t.code)) - 1) and c.type = 2)) ", RepCommon.ConditionCode.RetourWhereArticle("c"));
                        sbcode.Append("LEFT JOIN critcode AS cc ON (cc.no_code = c.no_code) ");
                        sbcode.Append("LEFT JOIN soldeentete AS se USING(no_soldeentete) ");
                        sbcode.Append("LEFT JOIN soldemagasin AS sm USING(no_soldeentete)  ");
                        // Articles are matched per store of the sale header's balances
                        // (soldemagasin), so one scanned code can return a row per store.
                        sbcode.Append("LEFT JOIN article AS a ON (a.no_critmod = cc.no_critmod AND a.no_libtaille = cc.no_libtaille AND sm.no_magasin = a.no_magasin) ");
                        sbcode.Append("LEFT JOIN critmod AS crit ON (cc.no_critmod = crit.no_critmod) ");
                        sbcode.Append("LEFT JOIN niveau1 AS n1 ON (n1.no_niveau1 = crit.no_niveau1) ");
                        sbcode.Append("LEFT JOIN niveau2 AS n2 ON (n2.no_niveau2 = crit.no_niveau2) ");
                        sbcode.Append("LEFT JOIN niveau3 AS n3 ON (n3.no_niveau3 = crit.no_niveau3) ");
                        sbcode.Append("LEFT JOIN niveau4 AS n4 ON (n4.no_niveau4 = crit.no_niveau4) ");
                        sbcode.Append("LEFT JOIN libtaille AS lt ON (lt.no_libtaille = cc.no_libtaille) ");
                        sbcode.Append("LEFT JOIN modele AS mod ON (crit.no_modele = mod.no_modele) ");
                        sbcode.Append("LEFT JOIN magasin AS mag ON (sm.no_magasin = mag.no_magasin) ");
                        sbcode.Append("LEFT JOIN marque AS marq ON (marq.no_marque = mod.no_marque) ");
                        // Keeps the rows of this file that are not quarantined, in stores that are
                        // not quarantined, and either in the file's own store or in any store when
                        // the file has no store.
                        sbcode.AppendFormat("WHERE t.no_ent{0}bar = {1} AND t.quarantaine = {2} AND mag.quarantaine = 0 and (sm.no_magasin = entt.no_magasin or entt.no_magasin is null)", fileblock, NoEntBar, (int)RepCommon.Constantes.Quarantaine.False);
                        // Without ForceMaj, only rows whose maj is still False or EnCours are
                        // taken, so rows already processed are skipped.
                        if(!ForceMaj)
                            sbcode.AppendFormat("AND ( t.maj = '{0}' OR t.maj = '{1}' ) ", (int)RepCommon.Constantes.FlagMaj.False, (int)RepCommon.Constantes.FlagMaj.EnCours);
                        // Ordering by critmod, then libtaille, keeps the rows of one model
                        // together.
                        sbcode.Append("ORDER BY cc.no_critmod, cc.no_libtaille");
                        // Logs completion when the transaction closes. The same message is also
                        // written after the try block.
                        ContexteMetier.Transaction().EvCloture += delegate (object sender, RepGestionBase.ContexteMetier.ContextEventCommitArgs e)
                        {
                            ulog.Info(LoadPack.Translate("Mise à jour terminée"));
                        };

                        // insupdateflag carries the header flag update. insmag holds one
                        // instruction list per target store, keyed by store number.
                        Instructions insupdateflag = new Instructions();
                        Dictionary<long, Instructions> insmag = new Dictionary<long, Instructions>();
                        try
                        {
                            // The rows are read on a separate connection while the callback runs
                            // its own statements on ContexteMetier.
                            using (RepGestionBase.ContexteMetier connexioninterne = ContexteMetier.GetNewConnexion())
                            {
                                connexioninterne.SQLReader(sbcode.ToString(), delegate(SQLReaderResult data)
                                {
                                    // colonnes : t_no_code, t_code, cc_no_critmod, cc_no_libtaille, t_pv, t_pva, c_code, a_no_article, sm_no_soldemagasin, a_no_magasin, mag_codemag, c.type, code_modele, niv1, niv2, niv3, niv4, taille, cpt, marq_no_marque, magnom, ville, t_nomsociete
                                    long no_code = data.ReaderValue.GetInt64("t_no_code");
                                    // Collects the distinct non-null soldemagasin numbers that
                                    // ReaderValue returns for the current row.
                                    HashSet<long> hcode = new HashSet<long>(data.ReaderValue.GetLong("sm_no_soldemagasin").Where(x => x.HasValue).Select(x => x.Value));

                                    if (hcode.Count > 0)
                                    {

                                        // Code articulé par magasin de livraison
                                        foreach (KeyValuePair<long, Instructions> s in insmag)
                                        {
                                            s.Value.Add(new InsUpdateMagic(fileblock + "code", new InstructionCondition(InstructionCondition.TestEqual("no_" + fileblock + "code", no_code)), new Field("maj", (int)RepCommon.Constantes.FlagMaj.EnCours)));
                                        }

                                        // Per-store handling only applies when the client manages
                                        // several stores.
                                        if (RepCommon.Client.ClientLocator.Instance.GetClient().GerantMultimagasin)
                                        {
                                            
                                            foreach (long? no_soldemagasin in hcode)
                                            {
                                                if (no_soldemagasin != null)
                                                {                                                
                                                    long no_magasin = data.ReaderValue.GetInt64("a_no_magasin");

                                                    // Stores other than MagasinSonde get their own
                                                    // instruction list, created on first use, marking
                                                    // the code EnCours for later replication.
                                                    if ((int)RepCommon.Client.ClientLocator.Instance.GetClient().MagasinSonde != no_magasin)
                                                    {
                                                        if (!insmag.ContainsKey(no_magasin)) insmag[no_magasin] = new Instructions();
                                                        insmag[no_magasin].Add(new InsUpdateMagic(fileblock + "code", new InstructionCondition(InstructionCondition.TestEqual("no_" + fileblock + "code", no_code)), new Field("maj", (int)RepCommon.Constantes.FlagMaj.EnCours)));
                                                    }
                                                    else
                                                    {
                                                        Upd upd = new Upd();

                                                        // For the MagasinSonde store itself, the stock
                                                        // thresholds of the balance (scdesira, scmaxi,
                                                        // scmini, ssmaxi, ssmini) are set to 0 directly.
                                                        // This happens only when that store has puremploye
                                                        // set, or when more than one store has puremploye =
                                                        // 1.
                                                        if (Convert.ToBoolean(ContexteMetier.SQLReader(string.Format("SELECT puremploye FROM magasin WHERE no_magasin={0}", RepCommon.Client.ClientLocator.Instance.GetClient().MagasinSonde)))
                                                            || Convert.ToInt64(ContexteMetier.SQLReader(string.Format("SELECT count(*) FROM magasin WHERE puremploye = 1", no_magasin))) > 1)
                                                        {                                                                                                                              
                                                            Sql sql = new Sql(Sql.SqlType.Update);
                                                            sql.Table("soldemagasin");
                                                            sql.Values(new List<ISqlData>() { new ValField("soldemagasin", "scdesira", 0), new ValField("soldemagasin", "scmaxi", 0), new ValField("soldemagasin", "scmini", 0), new ValField("soldemagasin", "ssmaxi", 0), new ValField("soldemagasin", "ssmini", 0) });                                                                
                                                            upd.Table(sql);
                                                            upd.Where(new CondField("soldemagasin", "no_soldemagasin", (long)no_soldemagasin, CondField.OpType.OpEquals));
                                                            ContexteMetier.SQLReaderNonQuery(upd.GetSql());
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                    }
                                });
                            }

                            // on met à jour tout les magasin incriminés
                            foreach (KeyValuePair<long, Instructions> s in insmag)
                            {
                                // Each store's instructions are sent as a Save job addressed to
                                // that store number as a string, so store 7 gets target "7".
                                ContexteMetier.SendToReplicateur(100, s.Value, RepCommon.Constantes.RepPriorities.Normal, RepCommon.Constantes.JobTypes.Save, new string[] { s.Key.ToString() });                                    
                            }

                            // The price-change header is marked maj 2 and quarantaine 1 by its
                            // number and sent as a Filtre job before the commit.
                            insupdateflag.Add(new InsUpdateMagic("ent" + fileblock + "bar",
                                    new Field[] { new Field("maj", 2), new Field("quarantaine", 1) },
                                    NoEntBar));
                            ContexteMetier.SendToReplicateur(100, insupdateflag, RepCommon.Constantes.RepPriorities.Normal, RepCommon.Constantes.JobTypes.Filtre);
                            ContexteMetier.Commit();
                        }
                        catch (CancelException exc)
                        {
                            ContexteMetier.RollBack();
                        }
                        catch (Exception exc)
                        {
                            ulog.Error(LoadPack.Translate("Annulation de la mise à jour"));
                            ulog.Error(exc.ToString());
                            ContexteMetier.RollBack();
                        }

                        ulog.Info(LoadPack.Translate("Mise à jour terminée"));

                        return SUlogInfo.GetUlogInfo(ulog);
                    }

                    // When bEt holds, the header built below is stored under key 0.
                    Dictionary<long, MetierEntrer> dicFournisseur = new Dictionary<long, MetierEntrer>();

                    MetierEntrer metierentrer = null;

                    bool bEt = false;

                    // The plain entry object is built only when no order-based reception was set
                    // up. For "mvt" this always happens, which the mvt branch of the query relies
                    // on when it reads metierentrer.
                    if (metierreccde == null)
                    {
                        metierentrer = addenteteMAJBar(Type, ContexteMetier, NoEntBar);
                        // bEt is true only when the header type is exactly one of three
                        // combinations: the ExDepot entry movement, a bare Reception, or
                        // E_Inventaire.
                        bEt = metierentrer.GetAllMvtFlagType() == (TypeMvt.Mouvement | TypeMvt.Entree | TypeMvt.AE | TypeMvt.ExDepot) || metierentrer.GetAllMvtFlagType() == (TypeMvt.Reception) || metierentrer.GetAllMvtFlagType() == (TypeMvt.E_Inventaire);
                        if (bEt)
                            dicFournisseur.Add(0, metierentrer);
                    }


                    StringBuilder sbcodeMvt = new StringBuilder();
                    sbcodeMvt.AppendFormat("SELECT DISTINCT t.no_{0}code AS t_no_code, t.code AS t_code, ", fileblock);

                    switch (Type)
                    {
                        case "reccde":
                        case "rec":
                            // Receptions take the scanned quantities, purchase and sale prices,
                            // and the article's pa_hc as a_pa.
                            sbcodeMvt.Append("t.qte_d AS t_qte_d, t.qte_m AS t_qte_m, t.pa AS t_pa, t.pv AS t_pv, a.pa_hc AS a_pa, ");
                            break;

                        case "mvt":
                            sbcodeMvt.Append("t.qte_d AS t_qte_d, t.qte_m AS t_qte_m, 0 AS t_pa, 0 AS t_pv,  ");
                            // For supplier returns the purchase and sale prices are zero. a_pa
                            // comes from pamp for a Reception|AE|Sortie header, from pa for
                            // Reception|AS|Sortie, and from pa_hc for any other type.
                            switch (metierentrer.GetAllMvtFlagType())
                            {
                                case TypeMvt.Reception | TypeMvt.AE | TypeMvt.Sortie:
                                    sbcodeMvt.Append("a.pamp AS a_pa, ");
                                    break;
                                case TypeMvt.Reception | TypeMvt.AS | TypeMvt.Sortie:
                                    sbcodeMvt.Append("a.pa AS a_pa, ");
                                    break;
                                default:
                                    sbcodeMvt.Append("a.pa_hc AS a_pa, ");
                                    break;
                            }

                            break;
                        case "prix":
                            // A price change without a sale header uses the article stock as
                            // quantity and the scanned sale price.
                            sbcodeMvt.Append("a.stock AS t_qte_d, 0 AS t_qte_m, 0 AS t_pa, t.pv AS t_pv, a.pa_hc AS a_pa,");
                            break;

                    }

                    sbcodeMvt.AppendFormat("(SELECT min(c.code) FROM code AS c WHERE (c.code = t.code AND {0}) or (c.code = substr(t.code ,1 , length(btrim(t.code)) - 1) and c.type = 2))  AS c_code, ", RepCommon.ConditionCode.RetourWhereArticle("c"));
                    sbcodeMvt.Append("cc.no_critmod AS cc_no_critmod, cc.no_libtaille AS cc_no_libtaille, "); 
                    sbcodeMvt.Append("a.no_article AS a_no_article, mag.code_magasin AS mag_codemag, a.stock AS a_stock, ");
                    sbcodeMvt.Append("a.pva AS pt_pv, lfm.nofournisseur AS lfm_no_fournisseur, ");
                    sbcodeMvt.AppendFormat("c.type, mod.code_modele, n1.libelle AS niv1, n2.libelle AS niv2, n3.libelle AS niv3, n4.libelle AS niv4, lt.libelle AS taille, (SELECT COUNT(*) FROM code AS c1 WHERE c1.code = c.code AND ({0})) AS cpt, marq.no_marque as marq_no_marque, mag.nom as magnom, mag.ville, mag.t_nomsociete, a.pvaht AS pt_pvht ", RepCommon.ConditionCode.RetourWhereArticle("c1"));
                    sbcodeMvt.AppendFormat("FROM {0}code AS t ", fileblock);
                    sbcodeMvt.AppendFormat("LEFT JOIN ent{0}bar AS entt USING(no_ent{0}bar)", fileblock);
                    sbcodeMvt.AppendFormat("LEFT JOIN code AS c ON ((c.code = t.code AND {0}) or (c.code = substr(t.code ,1 , length(btrim(t.code)) - 1) and c.type = 2)) ", RepCommon.ConditionCode.RetourWhereArticle("c"));
                    sbcodeMvt.Append("LEFT JOIN critcode AS cc ON (cc.no_code = c.no_code) ");
                    // Articles are matched to the file's store, or to any store when the file has
                    // none, so a store-less file can return one row per store.
                    sbcodeMvt.Append("LEFT JOIN article AS a ON (a.no_critmod = cc.no_critmod AND a.no_libtaille = cc.no_libtaille AND (entt.no_magasin = a.no_magasin or entt.no_magasin is null)) ");
                    sbcodeMvt.Append("LEFT JOIN critmod AS crit ON (cc.no_critmod = crit.no_critmod) ");
                    sbcodeMvt.Append("LEFT JOIN niveau1 AS n1 ON (n1.no_niveau1 = crit.no_niveau1) ");
                    sbcodeMvt.Append("LEFT JOIN niveau2 AS n2 ON (n2.no_niveau2 = crit.no_niveau2) ");
                    sbcodeMvt.Append("LEFT JOIN niveau3 AS n3 ON (n3.no_niveau3 = crit.no_niveau3) ");
                    sbcodeMvt.Append("LEFT JOIN niveau4 AS n4 ON (n4.no_niveau4 = crit.no_niveau4) ");
                    sbcodeMvt.Append("LEFT JOIN libtaille AS lt ON (lt.no_libtaille = cc.no_libtaille) ");
                    sbcodeMvt.Append("LEFT JOIN modele AS mod ON (crit.no_modele = mod.no_modele) ");
                    sbcodeMvt.Append("LEFT JOIN magasin AS mag ON (entt.no_magasin = mag.no_magasin or a.no_magasin = mag.no_magasin) ");
                    sbcodeMvt.Append("LEFT JOIN marque AS marq ON (marq.no_marque = mod.no_marque) ");

                    sbcodeMvt.Append("LEFT JOIN (");
                    sbcodeMvt.Append("SELECT DISTINCT ma.no_marque, ");
                    sbcodeMvt.Append("(");
                    // lfm gives each brand one supplier: the single supplier linked in
                    // lienfourmarque when there is exactly one link, otherwise the brand's own
                    // no_fournisseur. Links to 5 and 8 give the brand's supplier, and no link also
                    // gives it.
                    sbcodeMvt.Append("CASE WHEN count(fm.no_fournisseur) = 1 THEN MIN(fm.no_fournisseur) ELSE ma.no_fournisseur END");
                    sbcodeMvt.Append(") as nofournisseur ");
                    sbcodeMvt.Append("FROM marque As ma ");
                    sbcodeMvt.Append("LEFT JOIN lienfourmarque fm ON(fm.no_marque = ma.no_marque) ");
                    sbcodeMvt.Append("GROUP BY ma.no_marque, ma.no_fournisseur ");
                    sbcodeMvt.Append(") AS lfm ON(lfm.no_marque = marq.no_marque) ");
                    // Same row filters as the price branch, but without any store-balance
                    // condition.
                    sbcodeMvt.AppendFormat("WHERE t.no_ent{0}bar = {1} AND t.quarantaine = {2} and mag.quarantaine = 0", fileblock, NoEntBar, (int)RepCommon.Constantes.Quarantaine.False);
                    if (!ForceMaj) 
                        sbcodeMvt.AppendFormat(" AND ( t.maj = '{0}' OR t.maj = '{1}' ) ", (int)RepCommon.Constantes.FlagMaj.False, (int)RepCommon.Constantes.FlagMaj.EnCours);
                    // Rows of one critmod must be consecutive, because the callback detects a new
                    // model only when critmod changes from the previous row.
                    sbcodeMvt.Append("ORDER BY cc.no_critmod, cc.no_libtaille");

                    // This state lives across callback rows: the current critmod, the current
                    // line, the queued replicator instructions and the codes rejected for a wrong
                    // supplier.
                    long? old_no_critmod = null;
                    MetierEntrer.Ligne lines = null;
                    Instructions ins = new Instructions();
                    HashSet<long> diccode = new HashSet<long>();
                    ContexteMetier.Transaction().EvCloture += delegate(object sender, RepGestionBase.ContexteMetier.ContextEventCommitArgs e)
                    {
                        ulog.Info(LoadPack.Translate("Mise à jour terminée"));
                    };
                    try
                    {
                        HashSet<long> hcode = new HashSet<long>();
                        using (RepGestionBase.ContexteMetier connexioninterne = ContexteMetier.GetNewConnexion())
                        {
                            connexioninterne.SQLReader(sbcodeMvt.ToString(), delegate(SQLReaderResult data)
                            {

                                // colonnes : t_no_code, t_code, t_qte_d, t_qte_m, t_pa, t_pv, a_pa, c_code, cc_no_critmod, cc_no_libtaille, a_no_article, mag_codemag, a_stock, pt_pv, lfm_no_fournisseur, type, code_modele, niv1, niv2, niv3, niv4, taille, cpt, marq_no_marque, magnom, ville, t_nomsociete, pt_pvht
                                long no_code = data.ReaderValue.GetInt64("t_no_code");
                                // cpt arrives as a nullable value, and a NULL count is taken as 0.
                                int cptmagasin = Convert.ToInt32(data.ReaderValue.GetLong("cpt").First() ?? 0);
                                bool bfilet = false;
                                // hcode is rebuilt for every row, so store numbers never carry
                                // over between rows.
                                hcode = new HashSet<long>();

                                // Runs on the first row and on every change of critmod. A NULL
                                // critmod also counts as a change on each such row.
                                if(old_no_critmod == null || old_no_critmod != data.ReaderValue.GetLongNullable("cc_no_critmod"))
                                {

                                    // Before switching to the next model, the entry built so far
                                    // is saved with OpMaj.No. The last model is saved after the
                                    // reader ends.
                                    if(old_no_critmod != null && metierentrer != null)
                                    {
                                        metierentrer.SetAllFlagMaj(RepCommon.OpMaj.No);
                                        metierentrer.Sauvegarde(ContexteMetier);
                                    }
                                    old_no_critmod = data.ReaderValue.GetLongNullable("cc_no_critmod");
                                    // bfilet is true only on the first row of a model with a
                                    // non-null critmod, so the checks under it run once per model.
                                    bfilet = old_no_critmod != null;

                                    if (bfilet)
                                    {
                                        // Builds a label from the model code cut to 20 characters,
                                        // then each level and size. Non-blank values are joined
                                        // with "/ " separators, where Skip(1) drops the leading
                                        // separator, so values A and B give "A /  B".
                                        string libelle = data.ReaderValue.GetHstring("code_modele").FirstOrDefault().Trunc(20) + " " +
                                             string.Join(" ", data.ReaderValue.GetHstring("niv1").Where(x => x.Trim() != "").SelectMany(x => new string[] { "/ ", x } ).Skip(1))+ " " +
                                             string.Join(" ", data.ReaderValue.GetHstring("niv2").Where(x => x.Trim() != "").SelectMany(x => new string[] { "/ ", x }).Skip(1)) + " " +
                                             string.Join(" ", data.ReaderValue.GetHstring("niv3").Where(x => x.Trim() != "").SelectMany(x => new string[] { "/ ", x }).Skip(1)) + " " +
                                             string.Join(" ", data.ReaderValue.GetHstring("niv4").Where(x => x.Trim() != "").SelectMany(x => new string[] { "/ ", x }).Skip(1)) + " " +
                                             string.Join(" ", data.ReaderValue.GetHstring("taille").Where(x => x != null && x.Trim() != "").SelectMany(x => new string[] { "/ ", x }).Skip(1));
                                        
                                        if (lines != null) 
                                            metierentrer.RemoveLigne(lines);
                                    }
                                }

                                foreach (long no_soldemagasin in data.ReaderValue.GetHashLong("sm_no_soldemagasin"))
                                {
                                    hcode.Add(no_soldemagasin);
                                }
                                
                                // The checks below need at least one collected soldemagasin
                                // number, and through bfilet they run only on a model's first row.
                                if (hcode.Count > 0)
                                {
                                    // si cest un code Articulé par défaut
                                    if (bfilet)
                                    {
                                        // When the barcode matches several articles, a code is
                                        // added to the line. An update setting the matching
                                        // scanned rows to EnCours is queued, with its condition
                                        // combined by Or.
                                        if (cptmagasin > 1)
                                        {
                                            MetierEntrer.LigneCode lc = lines.AddCode(data.ReaderValue.GetLongNullable("cc_no_critmod"), data.ReaderValue.GetLongNullable("cc_no_libtaille"));
                                            InstructionCondition icondition = new InstructionCondition(lc.GetCond(lines.AddCodes(), true));
                                            icondition.LastType = RepGestionBase.Replication.InstructionCondition.OpType.Or;
                                            ins.Add(new InsUpdateMagic(fileblock + "code", icondition, new Field("maj", (int)RepCommon.Constantes.FlagMaj.EnCours)));
                                        }

                                        // si c un code filet il faut préparer le code barre que l'on mettra dans l'entete
                                        if (ListNo_Fournisseurs.Keys.Contains(data.ReaderValue.GetLongNullable("lfm_no_fournisseur").FirstOrDefault().Value.ToString()))
                                        {
                                            long nocodefilet = data.ReaderValue.GetInt64("t_no_code");
                                            // Clearing bfilet here has no effect on later rows,
                                            // since it is recomputed for each row.
                                            bfilet = false;
                                            // The supplier number is read as a string to look it
                                            // up again among the keys of ListNo_Fournisseurs.
                                            if (ListNo_Fournisseurs.ContainsKey(data.ReaderValue.GetHstringNullable("lfm_no_fournisseur").First()))
                                            {
                                                // Only the ExDepot entry type records the supplier
                                                // and its barcode as the net code of the header.
                                                if (metierentrer.GetAllMvtFlagType() == (TypeMvt.Mouvement | TypeMvt.Entree | TypeMvt.AE | TypeMvt.ExDepot))
                                                {
                                                    metierentrer.SetCodeFilet(Convert.ToInt64(data.ReaderValue.GetHstringNullable("lfm_no_fournisseur").First()), data.ReaderValue.GetHstring("c_code").First());
                                                }
                                                // A supplier whose value differs from the value
                                                // under key "0" is a candidate for rejection.
                                                if (ListNo_Fournisseurs[data.ReaderValue.GetHstring("lfm_no_fournisseur").First()] != ListNo_Fournisseurs["0"])
                                                {
                                                    // When key "0" exists and the row carries several
                                                    // different supplier values, firstnofourn becomes
                                                    // "0" and the line is kept. Values 5,5 stay "5" and
                                                    // are rejected, while values 5,8 give "0".
                                                    string firstnofourn = data.ReaderValue.GetHstring("lfm_no_fournisseur").First();
                                                    if (ListNo_Fournisseurs.ContainsKey("0"))
                                                    {
                                                        foreach (string s in data.ReaderValue.GetHstring("lfm_no_fournisseur"))
                                                        {
                                                            if (s != firstnofourn)
                                                            {
                                                                firstnofourn = "0";
                                                            }
                                                        }
                                                    }
                                                    // Rejection logs a warning, marks every code of the
                                                    // line with maj 3, removes the line from the entry
                                                    // and records the scanned code number in diccode.
                                                    if (firstnofourn != "0")
                                                    {
                                                        string code = data.ReaderValue.GetHstring("c_code").First();
                                                        ulog.Warning(LoadPack.StringFormat(
                                                            "Le code barre {0} ne correspond pas au bon fournisseur, article {1} supprimé de la réception",
                                                            code, metierentrer.GetEtiquette(lines)));

                                                        ins.Add(new InsUpdateMagic(fileblock + "code", new InstructionCondition(lines.AddCodes().Select(code0 => code0.GetCond(null, true))), new Field("maj", 3)));
                                                        metierentrer.RemoveLigne(lines);
                                                        diccode.Add(no_code);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            
                            });
                        }

                        // Saves the last model, since the reader callback only saves a model when
                        // the next one begins.
                        if (old_no_critmod != null && metierentrer != null)
                        {
                            metierentrer.SetAllFlagMaj(RepCommon.OpMaj.No);
                            metierentrer.Sauvegarde(ContexteMetier);
                        }
                        
                        // The order-based reception is saved once, after all rows are read.
                        if (metierreccde != null)
                        {
                            metierreccde.Sauvegarde(ContexteMetier);
                        }

                        // The file header flag is appended after the per-code updates, so all of
                        // them go to the replicator as one Filtre job before the commit.
                        ins.Add(new InsUpdateMagic("ent" + fileblock + "bar",
                            new Field[] { new Field("maj", 2), new Field("quarantaine", 1) },
                            NoEntBar));
                        ContexteMetier.SendToReplicateur(100, ins, RepCommon.Constantes.RepPriorities.Normal, RepCommon.Constantes.JobTypes.Filtre);
                        ContexteMetier.Commit();

                    }
                    catch (CancelException exc)
                    {
                        ContexteMetier.RollBack();
                    }
                    catch (Exception exc)
                    {
                        ulog.Error(LoadPack.Translate("Annulation de la mise à jour"));
                        ulog.Error(exc.ToString());
                        ContexteMetier.RollBack();
                    }

                    // Logged whatever the outcome, then the log summary is returned to the caller.
                    ulog.Info(LoadPack.Translate("Mise à jour terminée"));

                    return SUlogInfo.GetUlogInfo(ulog);
                }
        }
    }
}
