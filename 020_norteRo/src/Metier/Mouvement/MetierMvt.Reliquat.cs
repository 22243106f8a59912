/*
 * Computes the quantities still open on store transfer movements (qt_cde minus qt_mvtcde minus
 * qt_a, per article model, emitting and receiving store and size) and turns them into new
 * movements. CalculReliquats reads the detail rows into a shared dictionary grouped by model and
 * store pair, then by size order. MiseTransfert and GenerationAvoir each check the movement
 * headers, fold that dictionary into per-line, per-size totals and hand them to an import routine
 * inside a transaction that they commit or roll back. GenerationAvoir swaps the two stores so the
 * remainder returns to the emitter, and also calls MiseTransfert in the same try block. Both open
 * and close their own progress log only when the caller passes none, and both hook a journal write
 * onto the transaction's EvCloture event.
 */
namespace norteRo.Metier.Mouvement
{
    using LoadResources;
    using logger;
    using RepCommon;
    using RepGestionBase;
    using RepGestionBase.Replication;
    using RepGestionSQL;
    using RepMetier;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlTypes;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Text;
    using TemplateObjet;
    using TemplateObjet.API;

    public partial class MetierMvt : RepMetier.CMetier, IOptionOArondi
    {
        /// <summary>
        /// Avoir du reliquat des transferts ( qte transférée - qte réelle)
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="No_MvtMagasins"></param>
        public static void AvoirSurReliquat(ContexteMetier ContexteMetier, List<long> No_MvtMagasins)
        {
            var no = new NoReturns();
            // Collection 0, an empty label and a fresh dictionary are passed; the label is not
            // null, so the header query never replaces it with the movement's libelle, and the
            // dictionary is filled by CalculReliquats inside GenerationAvoir.
            GenerationAvoir(ContexteMetier, No_MvtMagasins, 0, "", new Dictionary<string, Dictionary<int, List<InfoTra>>>());
        }

        /// <summary>
        /// Calcul les reliquats de transfert ( qte transférée - qte réelle)
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="No_MvtMagasins"></param>
        /// <param name="DicTra"></param>
        /// <param name="Qte"></param>
        private static void CalculReliquats(ContexteMetier ContexteMetier, List<long> No_MvtMagasins, Dictionary<string, Dictionary<int, List<InfoTra>>> DicTra, bool Qte = false)
        {
            StringBuilder loSQLCompBLig = new StringBuilder();
            // One row per detail line; when typeent equals the CASE value, the linked store and
            // the store trade places, so the emitting store always lands in column 1 and the
            // receiving store in column 2, whichever side the movement was recorded on.
            loSQLCompBLig.Append("SELECT c.no_critmod, CASE WHEN mm.typeent = x'80'::int THEN mm.no_magasinlien ELSE " +
                " mm.no_magasin END, CASE WHEN mm.typeent = x'80'::int THEN mm.no_magasin ELSE " +
                " mm.no_magasinlien END, lt.ordre, GREATEST(d.qt_cde - d.qt_mvtcde - d.qt_a, 0), lt.no_libtaille, l.no_mvtlig, mm.no_magasin, mm.coef_pa, mm.no_collection, mm.datevaleur, mm.no_mvtmagasin ");
            loSQLCompBLig.Append("FROM mvtdet AS d ");
            loSQLCompBLig.Append("LEFT JOIN mvtlig AS l ON(l.no_mvtlig = d.no_mvtlig) ");
            loSQLCompBLig.Append("LEFT JOIN mvtmagasin AS mm ON(mm.no_mvtmagasin = l.no_mvtmagasin) ");
            loSQLCompBLig.Append("LEFT JOIN mvtent AS e ON(mm.no_mvtent = e.no_mvtent) ");
            loSQLCompBLig.Append("LEFT JOIN article AS a ON(a.no_article = d.no_article) ");

            loSQLCompBLig.Append("LEFT JOIN critmod AS c ON(c.no_critmod = a.no_critmod) ");
            loSQLCompBLig.Append("LEFT JOIN libtaille AS lt ON(lt.no_libtaille = a.no_libtaille) ");
            // Only rows whose open quantity is strictly positive are kept, so a fully moved line
            // adds nothing; rows come in code_ligne order, which is the order they are appended to
            // each size list.
            loSQLCompBLig.AppendFormat(
                "WHERE mm.no_mvtmagasin IN({0}) AND d.qt_cde - d.qt_mvtcde - d.qt_a > 0 ORDER BY l.code_ligne",
                StringSQL.GenerationIN(No_MvtMagasins));

            ContexteMetier.SQLReader(
                loSQLCompBLig.ToString(),
                (SqlDataResult) =>
                {
                    // Column 4, the open quantity, is passed only when Qte is true; MiseTransfert
                    // calls with the default false, so its entries get 0 there, while
                    // GenerationAvoir passes true.
                    InfoTra CurTra = new InfoTra(
                    SqlDataResult.DataReader.GetInt64(0),
                    SqlDataResult.DataReader.GetInt64(1),
                    SqlDataResult.DataReader.GetInt64(2),
                    SqlDataResult.DataReader.GetInt32(3),
                    Qte ? SqlDataResult.DataReader.GetInt32(4) : 0,
                    0, // zéro ici pour pas questionner le lot
                    0,
                    SqlDataResult.DataReader.GetInt64(5),
                    SqlDataResult.DataReader.GetInt64(6),
                    SqlDataResult.DataReader.GetInt64(7),
                    SqlDataResult.DataReader.GetDecimal(8),
                    SqlDataResult.DataReader.GetInt64(9),
                    SqlDataResult.DataReader.GetDateTime(10),
                    SqlDataResult.DataReader.GetInt64(11));

                    // Key joins model, emitting and receiving store, e.g. model 12 sent from store
                    // 3 to store 7 gives "12-3-7"; rows from different movements with the same
                    // triple share one entry.
                    string StrMagasin = string.Format("{0}-{1}-{2}", CurTra.No_Critmod, CurTra.No_MagasinE, CurTra.No_MagasinR);

                    if (!DicTra.ContainsKey(StrMagasin))
                    {
                        DicTra.Add(StrMagasin, new Dictionary<int, List<InfoTra>>());
                    }

                    // Sizes are keyed by their display order; every row of that order is kept
                    // in its list, so the rows of several movements all count.
                    if (!DicTra[StrMagasin].ContainsKey(CurTra.Ordre))
                    {
                        DicTra[StrMagasin].Add(CurTra.Ordre, new List<InfoTra>());
                    }
                    DicTra[StrMagasin][CurTra.Ordre].Add(CurTra);
                });
        }

        /// <summary>
        /// Applies open quantities of transfer or internal-order movements: unless Reliquat is set,
        /// DicTra is first filled by CalculReliquats with the open-quantity column left at 0;
        /// headers are then checked, DicTra is summed per store triple and size, and the order or
        /// transfer import runs in a transaction.
        /// </summary>
        private static ULogInfo MiseTransfert(ContexteMetier ContexteMetier, List<long> No_MvtMagasins, DateTime? Date, long No_Collection, string Libelle, decimal Coef, bool Reliquat, bool Preparation, Dictionary<string, Dictionary<int, List<InfoTra>>> DicTra, List<long> NoMvtEnts, ULog ULog = null)
        {
            StringBuilder loSQLCompBLig;
            if (!Reliquat)
            {
                // When Reliquat is true this is skipped, so DicTra must already hold the rows
                // supplied by the caller.
                CalculReliquats(ContexteMetier, No_MvtMagasins, DicTra);
            }

            loSQLCompBLig = new StringBuilder();
            loSQLCompBLig.Append("SELECT mm.typeent, mm.datevaleur, mm.maj, e.libelle, mm.no_collection, mm.soustype  ");
            loSQLCompBLig.Append("FROM mvtmagasin AS mm ");
            loSQLCompBLig.Append("LEFT JOIN mvtent AS e ON(e.no_mvtent = mm.no_mvtent) ");
            // Only headers whose typeent is 32 or 128 come back; any other id in No_MvtMagasins
            // gets no header check.
            loSQLCompBLig.AppendFormat("WHERE mm.no_mvtmagasin IN({0}) and (mm.typeent = 32 or mm.typeent = 128)",
                StringSQL.GenerationIN(No_MvtMagasins));

            // Set when any header is an internal order; it picks the import branch below and is
            // passed to the journal.
            var cde = false;

            ProgressTraitment.LogSwitch wait = null;
            try
            {
                // When a log is supplied the caller owns it, so wait stays null and finally
                // neither writes the closing line nor disposes anything.
                if (ULog == null)
                {
                    wait = ContexteMetier.UseLog("Transfert", true, true, false, false);
                    ULog = ContexteMetier.Logs;
                    ULog.Info(LoadPack.Translate("Mise à jour de transfert"));
                }
                ContexteMetier.SQLReader(loSQLCompBLig.ToString(),
                    (SqlDataResult) =>
                    {
                        var lettre = (TypeRealMvt)SqlDataResult.DataReader.GetInt32(0);
                        var lettresous = SqlDataResult.DataReader.GetInt32(5);

                        OpMaj opmaj = (OpMaj)SqlDataResult.DataReader.GetInt32(2);

                        // A null label takes the libelle of the first header read; later rows
                        // leave it unchanged.
                        if (Libelle == null)
                            Libelle = SqlDataResult.DataReader.GetString(3);

                        // Internal orders must be in Ajout state, stock receptions or emissions in
                        // ALiquider; each return leaves only the callback for that row, so a
                        // warning is logged and reading goes on with the next header.
                        if (lettre == TypeRealMvt.CommandeInterne)
                        {
                            cde = true;
                            if (!(opmaj == OpMaj.Ajout))
                            {
                                ULog.Warning(
                                    LoadPack.Translate("Les bons de préparations de transferts ou de commandes internes en brouillons ou en erreur ne peuvent être contrôlés ou validés"));
                                return;
                            }
                        }
                        else if (lettre == TypeRealMvt.ReceptionStock || lettre == TypeRealMvt.EmissionStock)
                        {
                            if (!(opmaj == OpMaj.ALiquider))
                            {
                                ULog.Warning(LoadPack.Translate("Seuls les bons en attente de validation peuvent être contrôlés ou validés"));
                                return;
                            }
                        }
                        else
                        {
                            ULog.Warning(
                                LoadPack.Translate("Les bons doivent être des commandes internes ou des bons de réceptions de transferts en attente de validation"));
                            return;
                        }
                    });

                var riche = new Instructions();
                var DicLigneTra = new Dictionary<string, LigneTra>();
                var dicMetierMvt = new Dictionary<string, MetierMvt>();

                // Flattens DicTra into one LigneTra per model and store pair, keyed by the same
                // "model-E-R" string, with one size entry per order; e.g. two rows of order 3
                // whose Qte() give 2 and 5 leave Tailles["3"].Qte at 7.
                foreach (var keyDic in DicTra)
                {
                    foreach (var LstTra in keyDic.Value)
                    {
                        string strTaille = LstTra.Key.ToString();
                        foreach (InfoTra CurTra in LstTra.Value)
                        {
                            string StrMagasin = string.Format("{0}-{1}-{2}", CurTra.No_Critmod, CurTra.No_MagasinE, CurTra.No_MagasinR);

                            if (!DicLigneTra.ContainsKey(StrMagasin))
                            {
                                // Date, collection and coefficient are fixed by the first row of
                                // the triple; the row's DateValeur is used only when Date is null,
                                // and No_Collection comes from the parameter, not from the row.
                                DicLigneTra.Add(StrMagasin, new LigneTra
                                {
                                    No_MagasinE = CurTra.No_MagasinE.ToString(),
                                    No_MagasinR = CurTra.No_MagasinR.ToString(),
                                    No_CritMod = CurTra.No_Critmod.ToString(),
                                    DateTra = Date == null ? (DateTime)CurTra.DateValeur : (DateTime)Date,
                                    No_Collection = No_Collection.ToString(),
                                    Coef_Pa = CurTra.Coef_Pa

                                });
                            }
                            var CurTraTailles = DicLigneTra[StrMagasin].Tailles;


                            if (!CurTraTailles.ContainsKey(strTaille))
                            {
                                CurTraTailles.Add(strTaille, new LigneTra.CTailles(CurTra.Ordre)
                                {
                                    Qte = 0,
                                    No_LibTaille = CurTra.No_LibTaille
                                });
                            }
                            CurTraTailles[strTaille].Qte += CurTra.Qte();

                        }
                    }
                }

                var dicModeleErreur = new Dictionary<string, RefErreur>();

                // Subscribed before the import so that EcritureJournal, when the transaction
                // raises EvCloture, sees the movements and error models the import stored in
                // dicMetierMvt and dicModeleErreur.
                ContexteMetier.Transaction().EvCloture += (sender, e) =>
                    {
                        EcritureJournal(ContexteMetier, dicMetierMvt, ULog, No_MvtMagasins, true, cde,
                            dicModeleErreur, NoMvtEnts);
                    };

                try
                {
                    // The internal-order import also receives Coef and Preparation; the transfer
                    // import takes neither.
                    if (cde)
                    {
                        ImportationTransfertAJourCommande(ContexteMetier, DicLigneTra, dicMetierMvt, Libelle, Coef, No_MvtMagasins, Reliquat, Preparation, Date, dicModeleErreur, riche, ULog);
                    }
                    else
                    {
                        ImportationTransfertAJourTransfert(ContexteMetier, DicLigneTra, dicMetierMvt, Libelle, No_MvtMagasins, Reliquat, Date, dicModeleErreur, riche, ULog);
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
            finally
            {
                if (wait != null)
                {
                    ULog.Info(LoadPack.Translate("Traitement terminé"));
                    wait.Dispose();
                }
            }
            // Summary of the log actually used, whether supplied by the caller or opened here.
            return TemplateObjet.API.SUlogInfo.GetUlogInfo(ULog);
        }

        /// <summary>
        /// Génération des avoirs sur reliquat
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="No_MvtMagasins"></param>
        /// <param name="Libelle"></param>
        /// <param name="No_Collection"></param>
        /// <param name="DicTra"></param>
        /// <param name="ULog"></param>
        private static ULogInfo GenerationAvoir(ContexteMetier ContexteMetier, List<long> No_MvtMagasins, long No_Collection, string Libelle, Dictionary<string, Dictionary<int, List<InfoTra>>> DicTra, ULog ULog = null)
        {
            StringBuilder loSQLCompBLig;
            // Qte is true here, so each InfoTra carries the open quantity read from column 4.
            CalculReliquats(ContexteMetier, No_MvtMagasins, DicTra, true);

            loSQLCompBLig = new StringBuilder();

            loSQLCompBLig.Append("SELECT mm.typeent, mm.datevaleur, mm.maj, e.libelle, mm.no_collection  ");
            loSQLCompBLig.Append("FROM mvtmagasin AS mm ");
            loSQLCompBLig.Append("LEFT JOIN mvtent AS e ON(e.no_mvtent = mm.no_mvtent) ");
            loSQLCompBLig.AppendFormat("WHERE mm.no_mvtmagasin IN({0}) and (mm.typeent = 32 or mm.typeent = 128)",
                StringSQL.GenerationIN(No_MvtMagasins));

            // Never set to true in this method, so the journal is always written with cde false.
            bool cde = false;
            ProgressTraitment.LogSwitch wait = null;
            try
            {
                if (ULog == null)
                {
                    wait = ContexteMetier.UseLog("Transfert", true, true, false, false);
                    ULog = ContexteMetier.Logs;
                    ULog.Info(LoadPack.Translate("retour des reliquats de transfert dans le magasin émetteur"));
                }
                ContexteMetier.SQLReader(loSQLCompBLig.ToString(),
                    (SqlDataResult) =>
                    {
                        int lettre32l = SqlDataResult.DataReader.GetInt32(0);
                        OpMaj opmaj = (OpMaj)SqlDataResult.DataReader.GetInt32(2);

                        if (Libelle == null)
                            Libelle = SqlDataResult.DataReader.GetString(3);

                        // Only typeent 128 in ALiquider state passes; a 32 header gets the second
                        // warning, and as above return skips just that row.
                        if (lettre32l == 128)
                        {
                            if (!(opmaj == OpMaj.ALiquider))
                            {
                                ULog.Warning(LoadPack.Translate("Seuls les bons en attente de validation peuvent être contrôlés ou validés"));
                                return;
                            }
                        }
                        else
                        {
                            ULog.Warning(LoadPack.Translate("Les bons doivent être des bons de réceptions de transfert en attente de validation "));
                            return;
                        }
                    });

                var riche = new Instructions();
                var DicLigneTra = new Dictionary<string, LigneTra>();
                var dicMetierMvt = new Dictionary<string, MetierMvt>();

                foreach (var keyDic in DicTra)
                {
                    foreach (var LstTra in keyDic.Value)
                    {
                        string strTaille = LstTra.Key.ToString();
                        foreach (InfoTra CurTra in LstTra.Value)
                        {
                            // Unlike MiseTransfert the key also holds collection and date,
                            // receiving store first; {4:d} formats the short date, so rows of the
                            // same day merge while different days or collections make separate
                            // lines.
                            string StrMagasin = string.Format("{0}-{1}-{2}-{3}-{4:d}", CurTra.No_Critmod, CurTra.No_MagasinR, CurTra.No_MagasinE, CurTra.No_Collection, CurTra.DateValeur);

                            if (!DicLigneTra.ContainsKey(StrMagasin))
                            {
                                DicLigneTra.Add(StrMagasin, new LigneTra
                                {
                                    No_MagasinE = CurTra.No_MagasinR.ToString(),
                                    No_MagasinR = CurTra.No_MagasinE.ToString(),
                                    No_CritMod = CurTra.No_Critmod.ToString(),
                                    DateTra = (DateTime)CurTra.DateValeur,
                                    No_Collection = CurTra.No_Collection.ToString(),
                                    Coef_Pa = CurTra.Coef_Pa
                                });
                            }
                            var CurTraTailles = DicLigneTra[StrMagasin].Tailles;


                            if (!CurTraTailles.ContainsKey(strTaille))
                            {
                                CurTraTailles.Add(strTaille, new LigneTra.CTailles(CurTra.Ordre)
                                {
                                    Qte = 0,
                                    No_LibTaille = CurTra.No_LibTaille
                                });
                            }
                            CurTraTailles[strTaille].Qte += CurTra.Qte();
                            // AddRange keeps duplicates, so a linked movement id carried by
                            // several rows of the same line appears several times.
                            DicLigneTra[StrMagasin].No_MvtMagasinsLien.AddRange(CurTra.No_MvtMagasinsLien);

                        }
                    }
                }
                var dicModeleErreur = new Dictionary<string, RefErreur>();

                ContexteMetier.Transaction().EvCloture += (sender, e) =>
                {
                    // The journal gets an empty entry-id list here, whereas MiseTransfert passes
                    // its NoMvtEnts.
                    EcritureJournal(ContexteMetier, dicMetierMvt, ULog, No_MvtMagasins, true, cde,
                        dicModeleErreur, new List<long>());
                };

                try
                {
                    // Called with a null date, -1 and false, and with this ULog so it reuses the
                    // open log; it sits in the same try as the return import, so an exception from
                    // either reaches the RollBack here.
                    MiseTransfert(ContexteMetier, No_MvtMagasins, null, No_Collection, Libelle, -1, false, new List<long>(), ULog);
                    // Imports the swapped lines as EmissionRet movements with TransfertDirect
                    // entry policy and 1 as the fourth value.
                    ImportationTransfert(ContexteMetier, DicLigneTra, dicMetierMvt, Libelle, 1, TypeUniversalMvt.EmissionRet, PolitiqueDeSaisie.TransfertDirect, null, ULog, true);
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
            finally
            {
                if (wait != null)
                {
                    ULog.Info(LoadPack.Translate("Traitement terminé"));
                    wait.Dispose();
                }
            }
            return TemplateObjet.API.SUlogInfo.GetUlogInfo(ULog);
        }
    }
}
