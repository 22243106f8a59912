/*
 * Generates stock adjustment receptions or supplier return receptions from defective customer
 * returns, and clones or cancels command and reception documents. AjustementDefectueux reads the
 * qualifying sale details and groups them through ADD into store, model-criterion and article
 * trees. It flags those sale details for replication, then builds one reception per store through
 * Reception, all inside one transaction whose closing handler reports the created documents.
 * ChangmentDeX loads a document, may cancel it through Annulation, and clones it. Annulation
 * cancels a validated document with an Annule clone and a draft through AnnulationBrouillions; the
 * group cancel methods lock MutexRead and send each line through AnnuleLigne or
 * AnnuleReliquatLigne.
 */
using LoadResources;
using RepCommon;
using RepCommon.Constantes;
using RepGestionBase;
using Replication = RepGestionBase.Replication;
using RepGestionSQL;
using System;
using System.Collections.Generic;
using System.Linq;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace norteRo.Metier.Mouvement
{
    partial class MetierEntrer
    {
        /// <summary>
        /// One grouped defective return: the keys used to nest it (store, model criterion, article)
        /// plus supplier, prices and quantity from a single sale-detail row. Qt_Vte becomes a
        /// running sum when ADD merges later rows with the same keys.
        /// </summary>
        public class Ajustement
        {
            public Int64 No_Magasin;
            public Int64 No_Fournisseur;
            public Int64 No_CritMod;
            public Int64 No_Article;
            public decimal Pamp;
            public decimal PVA;
            public decimal PVAHT;
            public decimal PCF;
            /// <summary>
            /// Always negative when read, since the query keeps only rows with qt_vte &lt; 0. It is
            /// copied unchanged into the reception detail quantity.
            /// </summary>
            public Int32 Qt_Vte;
        }
        /// <summary>
        /// Handles defective returns not yet processed. The query keeps sale details that are
        /// defective, not yet flagged gdefectueux, have a negative quantity and maj = 2, and sit on
        /// non-cancelled lines. The brand must have exactly one non-quarantined supplier, so the
        /// joined supplier row is unambiguous. The commit handler appends its report to msg.
        /// </summary>
        public static void AjustementDefectueux(ContexteReplicateur ctx, System.Text.StringBuilder msg)
        {
            var query = new System.Text.StringBuilder();
            query.Append("SELECT f.gdefectueux, d.no_detvte, a.no_magasin, f.no_fournisseur, c.no_critmod, d.no_article, a.pamp, a.pva, d.qt_vte, a.pa_hc, a.pvaht ");
            query.Append("FROM detvte AS d ");
            query.Append("LEFT JOIN ligvte AS l USING(no_ligvte) ");
            query.Append("LEFT JOIN article AS a USING(no_article) ");
            query.Append("LEFT JOIN critmod AS c on(c.no_critmod = a.no_critmod) ");
            query.Append("LEFT JOIN modele AS m USING(no_modele) ");
            query.Append("LEFT JOIN lienfourmarque AS lf USING(no_marque) ");
            query.Append("LEFT JOIN fournisseur AS f on(f.no_fournisseur = lf.no_fournisseur) ");
            query.Append("WHERE l.annulation = false and d.quarantaine = 0 AND d.no_article is not null AND d.defectueux AND not d.gdefectueux AND d.qt_vte < 0 AND d.maj = 2 AND (SELECT count(*) FROM lienfourmarque LEFT JOIN fournisseur on(fournisseur.no_fournisseur = lienfourmarque.no_fournisseur) WHERE lienfourmarque.no_marque = m.no_marque AND fournisseur.quarantaine = 0) = 1 AND f.quarantaine = 0");
            // Sale-detail ids per store, collected for every row whatever the supplier mode, so
            // rows in mode Aucune are flagged too.
            var listdetvte = new Dictionary<Int64, List<Int64>>();
            // Adjustment tree, nested by store, then model criterion, then article.
            var dicAjustement = new Dictionary<Int64, Dictionary<Int64, Dictionary<Int64, Ajustement>>>();
            // Return tree: the same nesting one level deeper, keyed first by supplier, so each
            // supplier gets its own receptions.
            var dicreturn = new Dictionary<Int64, Dictionary<Int64, Dictionary<Int64, Dictionary<Int64, Ajustement>>>>();

            ctx.SQLReader(query.ToString(), data =>
            {
                // The supplier's defective-handling mode decides which tree, if any, receives the
                // row.
                var GDefectueux = (Metier.BaseSetup.MetierFournisseur.GDefectueux)data.DataReader.GetInt32(0);
                var No_magasin = data.DataReader.GetInt64(2);
                if (!listdetvte.ContainsKey(No_magasin))
                    listdetvte.Add(No_magasin, new List<Int64>());
                listdetvte[No_magasin].Add(data.DataReader.GetInt64(1));
                var a = new Ajustement();
                a.No_Magasin = No_magasin;
                a.No_Fournisseur = data.DataReader.GetInt64(3);
                a.No_CritMod = data.DataReader.GetInt64(4);
                a.No_Article = data.DataReader.GetInt64(5);
                a.Pamp = data.DataReader.GetDecimal(6);
                a.PVA = data.DataReader.GetDecimal(7);
                a.Qt_Vte = data.DataReader.GetInt32(8);
                // Column 9 is pa_hc and column 10 is pvaht, so the reader indices do not follow
                // the field order of Ajustement.
                a.PCF = data.DataReader.GetDecimal(9);
                a.PVAHT = data.DataReader.GetDecimal(10);
                switch (GDefectueux)
                {
                    case Metier.BaseSetup.MetierFournisseur.GDefectueux.Ajutement:
                        ADD(dicAjustement, a);
                        break;
                    case Metier.BaseSetup.MetierFournisseur.GDefectueux.RetourFour:
                        if (!dicreturn.ContainsKey(a.No_Fournisseur))
                            dicreturn.Add(a.No_Fournisseur, new Dictionary<Int64, Dictionary<Int64, Dictionary<Int64, Ajustement>>>());
                        ADD(dicreturn[a.No_Fournisseur], a);
                        break;
                    // Mode Aucune builds nothing, but the detail id is already in listdetvte and
                    // still gets flagged.
                    case Metier.BaseSetup.MetierFournisseur.GDefectueux.Aucune:
                        break;
                }
            });

            // The transaction is opened before the closing handler is attached and before any
            // reception is built, so every reception save runs inside it.
            var tx = ctx.Transaction(true, false);
            var Metiers = new List<MetierEntrer>();
            // Runs when the transaction closes. Each created MetierEntrer is closed with Cloture,
            // and its header ids are gathered so the new documents can be listed in msg with their
            // collection labels. When no document was created, msg gets a single notice instead.
            tx.EvCloture += new EventHandler<ContexteMetier.ContextEventCommitArgs>((object sender, ContexteMetier.ContextEventCommitArgs e) =>
            {
                var Ents = new List<Int64>();
                foreach (var Metier in Metiers)
                {
                    Ents.AddRange(Metier.GetNoEntetes());
                    Metier.Cloture(ctx);
                }
                if (Ents.Count > 0)
                {
                    query = new System.Text.StringBuilder();
                    query.Append("SELECT e.code_ent, c.libelle ");
                    query.Append("FROM entmvt AS e ");
                    query.Append("LEFT JOIN collection AS c USING(no_collection) ");
                    query.AppendFormat("WHERE no_entmvt IN({0}) ", StringSQL.GenerationIN(Ents));
                    ctx.SQLReader(query.ToString(), data =>
                    {
                        msg.AppendFormat(LoadPack.StringFormat("Création du bon {0} de la collection {1}\n", ProcedureFormatage.PCode(null, null, data.DataReader.GetInt64(0)), data.DataReader.GetString(1).ToUpper()));
                    });
                }
                else
                    msg.Append(LoadPack.Translate("Aucun défectueux à traiter"));
            });
            try
            {
                // Sends one replication batch per store, targeted at that store's key. It sets
                // gdefectueux on each of the store's details so the query no longer selects them.
                foreach (var Ent in listdetvte)
                {
                    var instructions = new RepGestionBase.Replication.Instructions();
                    foreach (var Detvte in Ent.Value)
                        instructions.Add(new Replication.InsUpdateMagic("detvte", new Replication.Field("gdefectueux", true), Detvte.ToString()));
                    ctx.SendToReplicateur(100, instructions, RepPriorities.PrioritySql, JobTypes.JobSql, new String[] { Ent.Key.ToString() });
                }
                // Adjustments carry a null supplier; returns are built once per supplier so that
                // each reception header holds it.
                if (dicAjustement.Count > 0)
                    Reception(ctx, dicAjustement, TypeMvt.Ajustement, null, Metiers);
                if (dicreturn.Count > 0)
                    foreach (var No_Fournisseur in dicreturn.Keys)
                        Reception(ctx, dicreturn[No_Fournisseur], TypeMvt.Retour, No_Fournisseur, Metiers);
                ctx.Commit();
            }
            catch (CancelException)
            {
                // A CancelException rolls back and ends quietly; any other exception rolls back
                // and is rethrown.
                ctx.RollBack();
            }
            catch
            {
                ctx.RollBack();
                throw;
            }
        }
        /// <summary>
        /// Inserts an Ajustement into a store/criterion/article tree and creates any missing level.
        /// When the article is already present, only its quantity grows and the first row's prices
        /// are kept. Example: rows of -1 and then -2 for the same store, criterion and article
        /// leave one entry with Qt_Vte -3.
        /// </summary>
        private static void ADD(Dictionary<Int64, Dictionary<Int64, Dictionary<Int64, Ajustement>>> dic, Ajustement Ajustement)
        {
          
            if (!dic.ContainsKey(Ajustement.No_Magasin))
                dic.Add(Ajustement.No_Magasin, new Dictionary<Int64, Dictionary<Int64, Ajustement>>());
            if (!dic[Ajustement.No_Magasin].ContainsKey(Ajustement.No_CritMod))
                dic[Ajustement.No_Magasin].Add(Ajustement.No_CritMod, new Dictionary<Int64, Ajustement>());
            if (!dic[Ajustement.No_Magasin][Ajustement.No_CritMod].ContainsKey(Ajustement.No_Article))
                dic[Ajustement.No_Magasin][Ajustement.No_CritMod].Add(Ajustement.No_Article, Ajustement);
            else
                dic[Ajustement.No_Magasin][Ajustement.No_CritMod][Ajustement.No_Article].Qt_Vte += Ajustement.Qt_Vte;
        }
        /// <summary>
        /// Builds one reception per store in dic, each with a single header carrying the local
        /// default collection, the current time, the movement type and the supplier. Each reception
        /// is added to List so the closing handler can close it. Each model criterion gets a line
        /// whose details take PCF, Pamp as PA2, both sale prices and the summed quantity.
        /// </summary>
        private static void Reception(ContexteReplicateur ctx, Dictionary<Int64, Dictionary<Int64, Dictionary<Int64, Ajustement>>> dic, TypeMvt TypeMvt, Int64? No_Fournisseur, List<MetierEntrer> List)
        {
            foreach (var No_Magasin in dic.Keys)
            {
                var Metier = CreateReception(ctx);
                List.Add(Metier);
                Metier.AddEntete(No_Magasin);
                Metier.SetAllNoCollection(Convert.ToInt64(ctx.UserParams.LocalComportement.CollectionDefaut));
                Metier.SetAllDateEnt(DateTime.Now);
                Metier.SetAllFlagType(TypeMvt);
                Metier.SetAllNoFournisseur(No_Fournisseur);
                foreach (var No_CritMod in dic[No_Magasin].Keys)
                {
                    // Only the first returned line, l[0], receives the details.
                    var l = Metier.AddLigne(ctx, null, No_CritMod);
                    foreach (var No_article in dic[No_Magasin][No_CritMod].Keys)
                    {
                        var key = dic[No_Magasin][No_CritMod][No_article];
                        var detail = l[0].AddDetail(ctx, No_article, PCF: key.PCF, PA2: key.Pamp);
                        detail.SetPV(key.PVA, key.PVAHT);
                        detail.Qte = key.Qt_Vte;

                    }
                    // Saves after each criterion's line, inside the criterion loop, rather than
                    // once per store.
                    Metier.Sauvegarde(ctx, true);
                }
            }
        }
        /// <summary>
        /// Loads a command ("cde") or a reception ("mvt"), then cancels it, makes a draft clone of
        /// it, or cancels and clones it, depending on CloneType. A single No_Ent takes priority
        /// over a group (Entmulti with No_Ents), and the group is used only when No_Magasin is
        /// null. Returns false for an unknown type, a document that does not load, or one that
        /// fails its clonability check. Otherwise it returns true, including after a
        /// CancelException rollback.
        /// </summary>
        public static bool ChangmentDeX(ContexteMetier ContexteMetier, String type, CloneType CloneType, Int64? No_Ent = null, Int64? Entmulti = null, List<Int64> No_Ents = null, Int64? No_Collection = null, Int64? No_Magasin = null, decimal? PaCoef = null)
        {
            // All log entries of the operation go to the "Clone" scope, which the using block
            // closes.
            using (ContexteMetier.UseLog("Clone", true, true, false, false, null))
            {
                MetierEntrer Metier = null;
                switch (type.ToLower().Trim())
                {
                    case "cde":
                        if (No_Ent.HasValue)
                            Metier = LoadCommand(ContexteMetier, No_Ent.Value);
                        else if (Entmulti.HasValue && !No_Magasin.HasValue)
                            Metier = LoadCommandMulti(ContexteMetier, Entmulti.Value, No_Ents);
                        break;
                    case "mvt":
                        if (No_Ent.HasValue)
                            Metier = LoadReception(ContexteMetier, No_Ent.Value);
                        else if (Entmulti.HasValue && !No_Magasin.HasValue)
                            Metier = LoadReceptionMulti(ContexteMetier, Entmulti.Value, No_Ents);
                        break;
                    default:
                        return false;
                }
                if (Metier == null)
                    return false;
                // For receptions whose movement type is Interne or above, other than the two
                // transfer types, and for inventories, the price coefficient is cleared so none
                // reaches SetClone.
                if (Metier._TypeEntrer == TypeEntrer.Reception)
                {
                    var FlagType = Metier.GetAllMvtFlagType();
                    if ((FlagType >= TypeMvt.Interne && FlagType != TypeMvt.TransfertEntree && FlagType != TypeMvt.TransfertSortie) || FlagType == TypeMvt.Inventaire)
                        PaCoef = null;
                }
                switch (CloneType)
                {
                    case CloneType.Annule:
                        // Annulation reloads the document from the same parameters; the Metier
                        // loaded here only serves the checks above.
                        Annulation(ContexteMetier, type, No_Ent, Entmulti, No_Ents);
                        break;
                    case CloneType.Brouillon:
                        if (!Metier.IsClonableBouillons())
                            return false;
                        ContexteMetier.Transaction(true, false);
                        try
                        {
                            if (Metier._TypeEntrer == TypeEntrer.Reception)
                            {
                                var FlagType = Metier.GetAllMvtFlagType();
                                // Receptions of type Reception, ReceptionFournisseur through
                                // ReceptionTransfert, or ReceptionDepot are cancelled in the same
                                // transaction before the draft clone is made. Other documents are
                                // left in place.
                                if (FlagType == TypeMvt.Reception || (FlagType >= TypeMvt.ReceptionFournisseur && FlagType <= TypeMvt.ReceptionTransfert) || FlagType == TypeMvt.ReceptionDepot)
                                    Annulation(ContexteMetier, type, No_Ent, Entmulti, No_Ents);
                            }
                            Metier.SetClone(ContexteMetier, type, CloneType.Brouillon, false, No_Collection, No_Magasin, PaCoef);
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
                        break;
                    case CloneType.CollectionMagasin:
                        if (!Metier.IsClonable())
                            return false;
                        ContexteMetier.Transaction(true, false);
                        try
                        {
                            // Cancelling and cloning share one transaction, so a failure in either
                            // step undoes both.
                            Annulation(ContexteMetier, type, No_Ent, Entmulti, No_Ents);
                            Metier.SetClone(ContexteMetier, type, CloneType.CollectionMagasin, true, No_Collection, No_Magasin, PaCoef);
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
                        break;
                }
            }
            return true;
        }
        /// <summary>
        /// Does nothing for an unknown type, a document that does not load, or one that is already
        /// cancelled. Unlike ChangmentDeX, the group path here does not depend on a store number.
        /// </summary>
        public static void Annulation(ContexteMetier ContexteMetier, String type, Int64? No_Ent = null, Int64? Entmulti = null, List<Int64> No_Ents = null)
        {
            MetierEntrer Metier = null;
            String TypeBon = "";
            switch (type.ToLower().Trim())
            {
                case "cde":
                    if (No_Ent.HasValue)
                        Metier = LoadCommand(ContexteMetier, No_Ent.Value);
                    else if (Entmulti.HasValue)
                        Metier = LoadCommandMulti(ContexteMetier, Entmulti.Value, No_Ents);
                    TypeBon = "commande(s)";
                    break;
                case "mvt":
                    if (No_Ent.HasValue)
                        Metier = LoadReception(ContexteMetier, No_Ent.Value);
                    else if (Entmulti.HasValue)
                        Metier = LoadReceptionMulti(ContexteMetier, Entmulti.Value, No_Ents);
                    TypeBon = "réception(s)";
                    break;
                default:
                    return;
            }
            if (Metier == null || Metier.GetAllAnnulation())
                return;
            // The codes and the collection label are used only in the log message.
            var Codes = Metier.GetNomCodeEnts();
            var Collection = (String)ContexteMetier.SQLReader(String.Format("SELECT libelle FROM collection WHERE no_collection = {0}", Metier.GetAllNoCollection()));
            if (Metier.GetAllFlagMaj() == OpMaj.Valide)
            {
                ContexteMetier.Logs.Info(LoadPack.Translate("Annulation par clônage du(es) bon(s) de {0} : {1} de la collection {2}"), TypeBon, Codes, Collection);
                Metier.SetClone(ContexteMetier, type, CloneType.Annule, true, null, null, null);
                return;
            }
            ContexteMetier.Logs.Info(LoadPack.Translate("Annulation (\"directe\") du(es) bon(s) de {0} : {1} de la collection {2}"), TypeBon, Codes, Collection);
            Metier.AnnulationBrouillions(ContexteMetier);
        }
        /// <summary>
        /// Cancels the remaining quantities of a command; any other type is ignored.
        /// </summary>
        public static void AnnulationReliquats(ContexteMetier ContexteMetier, String type, Int64 No_Ent)
        {
            if (type.ToLower().Trim() == "cde")
                LoadCommand(ContexteMetier, No_Ent).SetAnnuleReliquat(ContexteMetier);
        }
        /// <summary>
        /// Cancels what is left to deliver on each line of a validated command group; drafts are
        /// ignored. MutexRead is held for the whole run, and all line updates share one
        /// transaction.
        /// </summary>
        public void SetAnnuleReliquat(ContexteMetier ContexteMetier)
        {
            lock (MutexRead)
            {
                if (GetAllFlagMaj() != OpMaj.Valide)
                    return;
                ContexteMetier.ProgressTraitment.Stats.ClearSteps();
                ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Pré-calcul du bon"), LoadPack.Translate("Préparation de l'annulation du bon"), true));
                ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Enregistrement des données dans la base"), LoadPack.Translate("Enregistre les données des bons dans la base.\nAucune donnée ne sera réellement enregistrée avant la fin de cette opération"), true));
                ContexteMetier.Transaction(true, false);
                try
                {
                    using (var cnx = ContexteMetier.GetNewConnexion())
                    {
                        // TypeText supplies the table suffix. The query reads the line ids of
                        // every header in the group (its stores and entmulti) in ligmulti order,
                        // on a separate connection from GetNewConnexion, while each line is
                        // reloaded and saved through the context.
                        cnx.SQLReader(String.Format("SELECT l.no_lig{0} FROM lig{0} as l LEFT JOIN ent{0} e USING(no_ent{0}) WHERE e.no_magasin IN({1}) and e.entmulti = {2} ORDER BY l.ligmulti ", TypeText, StringSQL.GenerationIN(Magasins()), GetAllEntMulti()), data =>
                        {
                            AnnuleReliquatLigne(ContexteMetier, data.DataReader.GetInt64(0));
                        });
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
        }
        /// <summary>
        /// Sets each detail's cancelled quantity to the real ordered quantity minus the delivered
        /// one, then saves. Example: 10 ordered and 6 delivered gives Qt_Ann 4.
        /// </summary>
        private void AnnuleReliquatLigne(ContexteMetier ContexteMetier, Int64 no_ligne)
        {
            foreach (var Ligne in LoadNoLigne(ContexteMetier, no_ligne))
                foreach (var Detail in Ligne.GetDetails())
                    Detail.Qt_Ann = Detail.Qt_CdeReal - Detail.Qt_Liv;
            Sauvegarde(ContexteMetier, true);
        }
        /// <summary>
        /// Cancels a draft document group. Every line goes through AnnuleLigne, then all headers
        /// are marked cancelled, set to Valide and have their tag cleared before one save and
        /// commit. Because the group ends up Valide, any later call returns at once.
        /// </summary>
        public void AnnulationBrouillions(ContexteMetier ContexteMetier)
        {
            lock (MutexRead)
            {
                if (GetAllFlagMaj() == OpMaj.Valide)
                    return;
                ContexteMetier.ProgressTraitment.Stats.ClearSteps();
                ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Pré-calcul du bon"), LoadPack.Translate("Préparation de l'annulation du bon"), true));
                ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Enregistrement des données dans la base"), LoadPack.Translate("Enregistre les données des bons dans la base.\nAucune donnée ne sera réellement enregistrée avant la fin de cette opération"), true));
                ContexteMetier.Transaction(true, false);
                try
                {
                    using (var cnx = ContexteMetier.GetNewConnexion())
                    {
                        cnx.SQLReader(String.Format("SELECT l.no_lig{0} FROM lig{0} as l LEFT JOIN ent{0} e USING(no_ent{0}) WHERE e.no_magasin IN({1}) and e.entmulti = {2} ORDER BY l.ligmulti ", TypeText, StringSQL.GenerationIN(Magasins()), GetAllEntMulti()), data =>
                        {
                            AnnuleLigne(ContexteMetier, data.DataReader.GetInt64(0));
                        });
                    }
                    SetAllAnnulation(true, false);
                    SetAllFlagMaj(OpMaj.Valide);
                    SetAllTag("");
                    Sauvegarde(ContexteMetier, true);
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
        }
        private void AnnuleLigne(ContexteMetier ContexteMetier, Int64 no_ligne)
        {
            // Commands use the Commande type; other documents read their movement type from their
            // headers.
            var FlagType = TypeMvt.Commande;
            if (_TypeEntrer != TypeEntrer.Cde)
                FlagType = GetAllMvtFlagType();
            foreach (var Ligne in LoadNoLigne(ContexteMetier, no_ligne))
            {
                // Each line is flagged reliquat and Annulation, and its detail quantities are
                // cancelled through QteAnnule.
                Ligne.reliquat = true;
                foreach (var Detail in Ligne.GetDetails())
                {
                    Detail.QteAnnule();
                    // For transfers, every purchase, cost and sale price is zeroed as well.
                    if (FlagType == TypeMvt.TransfertEntree || FlagType == TypeMvt.TransfertSortie)
                    {
                        Detail.PA = 0;
                        Detail.PA2 = 0;
                        Detail.PCF = 0;
                        Detail.PCF2 = 0;
                        Detail.SetPV(0, 0);
                        Detail.SetPV2(0, 0);
                    }
                }
                Ligne.Annulation = true;
            }
            Sauvegarde(ContexteMetier, true);
        }
        /// <summary>
        /// Cancels one line according to the document state. On a validated document, only a
        /// command's remaining quantity is cancelled and a validated reception is left unchanged.
        /// On a draft, the whole line is cancelled. Unlike the group methods, this one takes no
        /// lock and opens no transaction.
        /// </summary>
        public void AutoAnnuleLigne(ContexteMetier ContexteMetier, Int64 no_ligne)
        {
            if (GetAllFlagMaj() == OpMaj.Valide)
            {
                if (_TypeEntrer == TypeEntrer.Cde)
                    AnnuleReliquatLigne(ContexteMetier, no_ligne);
            }
            else
                AnnuleLigne(ContexteMetier, no_ligne);
        }
    }
}
