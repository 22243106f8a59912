/*
 * Turns a barcode transfer header (enttrabar) into stock-transfer movements, and reads movement
 * detail rows to queue per-store quantity updates. The public MiseTransfertBarre overloads pass
 * one shared ULog by ref to the private worker. The worker totals the scanned lines with
 * CalculInfoTra and reads the header. It groups the lines into LigneTra dictionaries, direct or
 * split through a depot, and queues tracode and enttrabar updates in one Instructions list. It
 * registers EcritureJournal on transaction closure, runs either the control path or
 * ImportationTransfert, then commits or rolls back.
 */
using piu_Systeme;
namespace norteRo.Metier.Mouvement
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    using RepGestionBase;
    using RepGestionBase.Replication;

    using RepGestionSQL;

    using RepMetier;
    using RepCommon;



    using TemplateObjet;



    using logger;
    using norteRo.Metier;
    using LoadResources;




    /// <summary>
    /// Classe de gestion des mouvements
    /// </summary>
    public partial class MetierMvt : CMetier,
        IOptionOArondi
    {

        /// <summary>
        /// Reads every mvtdet row of movement No_MvtMagasin and queues instructions per store in
        /// DicOperation; nothing is executed here. The outstanding quantity is qt_cde - qt_mvtcde -
        /// qt_a. Example: qt_cde 10, qt_mvtcde 3, qt_a 2 gives 5, so qt_a is raised by 5 to 7,
        /// which closes the gap. When No_MagasinLien is given, rows with t_typeent 32 or 128 also
        /// queue article counter updates for the linked store.
        /// </summary>
        private void _LectureMvtMagasinAnnulation(ContexteMetier ContexteMetier, long No_MvtMagasin, long No_Magasin, object No_MagasinLien, Dictionary<long, Instructions> DicOperation, OpMaj OpMaj)
        {
            // The select list is read by ordinal below (0 no_mvtdet, 1 qt_cde, 2 no_libtaille, 3
            // no_critmod, 4 qt_mvtcde, 5 t_typeent, 6 qt_a), so reordering it means changing every
            // GetXxx index.
            SQLDirectReader DirectReader = new SQLDirectReader(ContexteMetier.Pool, string.Format("SELECT d.no_mvtdet, d.qt_cde, a.no_libtaille, a.no_critmod, d.qt_mvtcde, d.t_typeent, d.qt_a FROM mvtdet AS d LEFT JOIN mvtlig AS l ON(l.no_mvtlig = d.no_mvtlig) LEFT JOIN article AS a On(a.no_article = d.no_article) WHERE l.no_mvtmagasin = {0}", No_MvtMagasin));
            // Rows are consumed in this handler, which Execute on the last line of the method
            // invokes; the lambda writes straight into the caller's DicOperation.
            DirectReader.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler((Reader, SqlDataResult) =>
            {

                while (SqlDataResult.DataReader.Read())
                {
                    // Checked once per row, so a cancellation requested through the progress
                    // treatment stops the read between rows.
                    Reader.CancelCheck();
                    int Qte = SqlDataResult.DataReader.GetInt32(1);
                    int qt_mvtcde = SqlDataResult.DataReader.GetInt32(4);
                    int qt_a = SqlDataResult.DataReader.GetInt32(6);

                    // Rows whose quantities already balance produce no instruction at all, not
                    // even for the linked store.
                    if (Qte - qt_mvtcde - qt_a != 0)
                    {
                        // Each store's Instructions list is created on first use, so the key for
                        // No_Magasin appears only if some row is outstanding.
                        if (!DicOperation.ContainsKey(No_Magasin))
                        {
                            DicOperation.Add(No_Magasin, new Instructions());
                        }
                        // The row is targeted by its no_mvtdet key, and the "+" operator adds the
                        // remainder to the stored qt_a rather than overwriting it.
                        DicOperation[No_Magasin].Add(new InsUpdateMagic("mvtdet",
                            new[]
                                    {
                                        new UField("qt_a", Qte - qt_mvtcde - qt_a, "+")
                                        }, SqlDataResult.DataReader.GetString(0)));

                        // The t_typeent 32 case lowers the linked store's qcip for the same size
                        // and critmod by the remainder, and only when OpMaj is not Aucun; with
                        // Aucun nothing is queued for it.
                        if (No_MagasinLien != null &&
                            SqlDataResult.DataReader.GetInt32(5) == 32)
                        {
                            if (OpMaj != OpMaj.Aucun)
                            {
                                if (!DicOperation.ContainsKey((long)No_MagasinLien))
                                {
                                    DicOperation.Add((long)No_MagasinLien, new Instructions());
                                }
                                // Article rows are matched by store, size label and critmod, so
                                // every article row of the linked store with that size and critmod
                                // gets the same decrement.
                                var ins = new InsUpdateConditionMagic("article",
                                    new[]
                                    {
                                        new UField("qcip", -(Qte - qt_mvtcde - qt_a),
                                                   "+")
                                        },
                                    "no_magasin = {0} AND no_libtaille = {1} AND no_critmod = {2}",
                                    new Field("no_magasin", (long)No_MagasinLien),
                                    new Field("no_libtaille", SqlDataResult.DataReader.GetString(2)),
                                    new Field("no_critmod", SqlDataResult.DataReader.GetString(3)))
                                               {
                                                   Erreur = false,
                                                   MAJUpdate = false
                                               };

                                DicOperation[(long)No_MagasinLien].Add(ins);
                            }
                        }
                        else if (No_MagasinLien != null &&
                                 SqlDataResult.DataReader.GetInt32(5) == 128)
                        {
                            if (!DicOperation.ContainsKey((long)No_MagasinLien))
                            {
                                DicOperation.Add((long)No_MagasinLien, new Instructions());
                            }

                            // With an OpMaj set, the linked store's qtraem is lowered by the
                            // remainder, mirroring qcip in the 32 case.
                            if (OpMaj != OpMaj.Aucun)
                            {

                                InsUpdateConditionMagic InsUpdateConditionMagic = new InsUpdateConditionMagic("article",
                                    new[]
                                            {
                                                new UField("qtraem", -(Qte - qt_mvtcde - qt_a),
                                                           "+")
                                                },
                                    "no_magasin = {0} AND no_libtaille = {1} AND no_critmod = {2}",
                                    new Field("no_magasin", (long)No_MagasinLien),
                                    new Field("no_libtaille", SqlDataResult.DataReader.GetString(2)),
                                    new Field("no_critmod", SqlDataResult.DataReader.GetString(3)))
                                                                    {
                                                                        Erreur = false,
                                                                        MAJUpdate = false
                                                                    };
                                DicOperation[(long)No_MagasinLien].Add(InsUpdateConditionMagic);
                            }
                            else if (OpMaj == OpMaj.Aucun)
                            {
                                // With OpMaj Aucun, qtrarep is raised (not lowered) by the
                                // remainder on the article rows of No_Magasin. The instruction is
                                // still placed in the linked store's list.
                                InsUpdateConditionMagic InsUpdateConditionMagic = new InsUpdateConditionMagic("article",
                                   new[]
                                            {
                                                new UField("qtrarep", Qte - qt_mvtcde - qt_a,
                                                           "+")
                                                },
                                   "no_magasin = {0} AND no_libtaille = {1} AND no_critmod = {2}",
                                   new Field("no_magasin", No_Magasin),
                                   new Field("no_libtaille", SqlDataResult.DataReader.GetString(2)),
                                   new Field("no_critmod", SqlDataResult.DataReader.GetString(3)))
                                                   {
                                                       Erreur = false,
                                                       MAJUpdate = false
                                                   };
                                DicOperation[(long)No_MagasinLien].Add(InsUpdateConditionMagic);
                            }
                        }
                    }
                }
            });
            DirectReader.Execute(ContexteMetier.ProgressTraitment);
        }

        /// <summary>
        /// Queues, for every mvtdet row of movement No_MvtMagasin and with no quantity test, an
        /// increase of qt_a by that row's qt_cde under No_Magasin. Example: qt_cde 4 adds 4 to qt_a
        /// whatever it held before.
        /// </summary>
        private void _LectureMvtMagasinClone(ContexteMetier ContexteMetier, long No_MvtMagasin, long No_Magasin, Dictionary<long, Instructions> DicOperation)
        {
            SQLDirectReader DirectReader = new SQLDirectReader(ContexteMetier.Pool, string.Format("SELECT d.no_mvtdet, d.qt_cde, a.no_libtaille, a.no_critmod, d.qt_mvtcde, d.qt_a FROM mvtdet AS d LEFT JOIN mvtlig AS l ON(l.no_mvtlig = d.no_mvtlig) LEFT JOIN article AS a On(a.no_article = d.no_article) WHERE l.no_mvtmagasin = {0}", No_MvtMagasin));
            DirectReader.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler((Reader, SqlDataResult) =>
            {

                while (SqlDataResult.DataReader.Read())
                {
                    Reader.CancelCheck();
                    int Qte = SqlDataResult.DataReader.GetInt32(1);

                    // The No_Magasin list is created on the first row read, so an empty movement
                    // leaves DicOperation untouched.
                    if (!DicOperation.ContainsKey(No_Magasin))
                    {
                        DicOperation.Add(No_Magasin, new Instructions());
                    }
                    DicOperation[No_Magasin].Add(new InsUpdateMagic("mvtdet",
                        new[]
                                    {
                                        new UField("qt_a", Qte, "+")
                                    }, SqlDataResult.DataReader.GetString(0)));

                }
            });
            DirectReader.Execute(ContexteMetier.ProgressTraitment);
        }

        /// <summary>
        /// Processes each header in list order through one shared ULog. The first call that opens a
        /// log stores it in ULog, and later calls append to that same log. With an empty list
        /// GetUlogInfo receives null.
        /// </summary>
        public static TemplateObjet.API.ULogInfo MiseTransfertBarre(ContexteMetier ContexteMetier, List<string> No_EntTraBars, bool Reliquat, List<long> NoMvtMagasins)
        {
            ULog ULog = null;
            foreach (var item in No_EntTraBars)
            {
                MiseTransfertBarre(ContexteMetier, item, Reliquat, ref ULog, NoMvtMagasins);
            }
            return TemplateObjet.API.SUlogInfo.GetUlogInfo(ULog);
        }

        /// <summary>
        /// Single-header entry point; it starts with no log, so the worker opens and closes one
        /// itself.
        /// </summary>
        public static TemplateObjet.API.ULogInfo MiseTransfertBarre(ContexteMetier ContexteMetier, string No_EntTraBar, bool Reliquat, List<long> NoMvtMagasins)
        {
            ULog ULog = null;
            MiseTransfertBarre(ContexteMetier, No_EntTraBar, Reliquat, ref ULog, NoMvtMagasins);
            return TemplateObjet.API.SUlogInfo.GetUlogInfo(ULog);
        }

        /// <summary>
        /// ULog is by ref so a batch caller keeps the log the first call created. Qte == 0 logs
        /// "nothing to update" and stops. Qte_m == 0 logs only the unknown-barcode warnings.
        /// Otherwise everything runs inside one transaction that is committed, or rolled back on
        /// any exception.
        /// </summary>
        private static void MiseTransfertBarre(ContexteMetier ContexteMetier, string No_EntTraBar, bool Reliquat, ref ULog ULog, List<long> NoMvtMagasins)
        {
            // Scanned lines are grouped by an outer string key, then an int line index, then
            // InfoTra entries. DicCodeEAN maps barcodes that matched nothing to their requested
            // quantity. Qte and Qte_m are totals that CalculInfoTra fills by ref.
            Dictionary<string, Dictionary<int, List<InfoTra>>> Dictionary = new Dictionary<string, Dictionary<int, List<InfoTra>>>();
            Dictionary<string, int> DicCodeEAN = new Dictionary<string, int>();
            int Qte = 0;
            int Qte_m = 0;

            CalculInfoTra(ContexteMetier, Dictionary, DicCodeEAN, ref Qte, ref Qte_m, No_EntTraBar);

            // When no quantity was read, the log is opened only long enough to record that. ULog
            // is still assigned, so a batch caller gets a log even if no header had data.
            if (Qte == 0)
            {
                using (ContexteMetier.UseLog("Transfert"))
                {
                    ULog = ContexteMetier.Logs;
                    ULog.Info("Rien a mettre a jour".Translate());
                }
                return;
            }
            StringBuilder SBreq = new StringBuilder();
            SBreq.Append("SELECT e.soustype, e.date, e.maj, e.libelle, e.no_collection, e.coef_pa  ");
            SBreq.Append("FROM enttrabar AS e ");
            // Single quotes are doubled to keep the header number inside the SQL literal; a null
            // number becomes an empty string.
            SBreq.AppendFormat("WHERE e.no_enttrabar = '{0}'", (No_EntTraBar ?? "").Replace("'", "''"));
            // These defaults stay in place if the header row is not found: type Aucun, Date
            // MinValue, OpMaj Aucun, CoefPA 1.
            TypeUniversalMvt TypeUniversalMvt = TypeUniversalMvt.Aucun;
            DateTime Date = DateTime.MinValue;
            OpMaj OpMaj = OpMaj.Aucun;
            string Libelle = "";
            string No_Collection = "";
            decimal CoefPA = 1;
            // Each row read overwrites all six values, so if several rows came back the last one
            // would win.
            ContexteMetier.SQLReader(SBreq.ToString(), (SqlDataResult) =>
                {
                    TypeUniversalMvt = (TypeUniversalMvt)SqlDataResult.DataReader.GetInt32(0);
                    Date = SqlDataResult.DataReader.GetDateTime(1);
                    OpMaj = (OpMaj)SqlDataResult.DataReader.GetInt32(2);
                    Libelle = SqlDataResult.DataReader.GetString(3);
                    No_Collection = SqlDataResult.DataReader.GetString(4);
                    CoefPA = SqlDataResult.DataReader.GetDecimal(5);
                });

            // Set only when this call opens the log itself, so only that call disposes it in the
            // finally; in a batch, later calls leave it alone.
            ProgressTraitment.LogSwitch LogSwitch = null;

            try
            {
                if (null == ULog)
                {
                    LogSwitch = ContexteMetier.UseLog("Transfert");
                    ULog = ContexteMetier.Logs;
                    ULog.Info("Mise à jour de transfert".Translate());
                }
                // A lambda cannot capture a ref parameter, so the closure handler registered below
                // uses this local copy of the log.
                ULog ulog = ULog;

                ULog.Info("Mise à jour de transfert :  {0}".StringFormat(Libelle));

                foreach (var infoTra in DicCodeEAN)
                {
                    ULog.Warning("Quantité(s) demandé(s) {0} pour le code barres inconnu {1}".StringFormat(infoTra.Value, infoTra.Key));
                }

                // Returning here still runs the finally, which closes a log this call opened.
                if (Qte_m == 0)
                {
                    return;
                }

                Instructions Instructions = new Instructions();
                Dictionary<string, LigneTra> LigneTras = new Dictionary<string, LigneTra>();
                Dictionary<string, LigneTra> LigneTras_MagCI = new Dictionary<string, LigneTra>();
                Dictionary<string, LigneTra> LigneTras_Prepa = new Dictionary<string, LigneTra>();

                Dictionary<string, MetierMvt> DicMetierMvt = new Dictionary<string, MetierMvt>();
                Dictionary<string, long?> dicSociete = new Dictionary<string, long?>();
                // Every InfoTra is summed into LigneTras directly, or split into an
                // emitter-to-depot line (LigneTras_MagCI) and a depot-to-receiver line
                // (LigneTras_Prepa).
                foreach (var KeyValuePair in Dictionary)
                {
                    foreach (var KeyValuePair1 in KeyValuePair.Value)
                    {
                        string LineIndex = KeyValuePair1.Key.ToString();
                        foreach (InfoTra InfoTra in KeyValuePair1.Value)
                        {
                            // dicSociete caches one depot lookup per emitter-receiver pair, so the
                            // query runs once per pair, not once per line.
                            string clemagasin = String.Format("{0}-{1}", InfoTra.No_MagasinE, InfoTra.No_MagasinR);
                            if (!dicSociete.ContainsKey(clemagasin))
                            {
                                // The query returns true when the stores' no_societe values
                                // compare equal and the emitter's code_depot differs from the
                                // receiver. That case stores null, meaning no split. Otherwise the
                                // emitter's code_depot is stored, or null when it is DB null.
                                if (ContexteMetier.UserParams.LocalComportement.OptionsRRTParDepot)
                                {
                                    ContexteMetier.SQLReader(String.Format("SELECT (no_societe = COALESCE((SELECT no_societe FROM magasin WHERE no_magasin = {1} AND code_depot <> {0}), no_societe)) and code_depot IS DISTINCT FROM {1}, code_depot FROM magasin WHERE no_magasin = {0}", InfoTra.No_MagasinE, InfoTra.No_MagasinR), data =>
                                    {
                                        dicSociete.Add(clemagasin, data.DataReader.GetBoolean(0) ? null : data.DataReader.IsDBNull(1) ? (long?)null : data.DataReader.GetInt64(1));
                                    });
                                }
                                else
                                {
                                    dicSociete.Add(clemagasin, null);
                                }
                            }



                            // Movement lines are keyed by critmod, emitter and receiver. Example:
                            // critmod 12 from store 3 to store 7 gives "12-3-7", and all its sizes
                            // share one LigneTra.
                            string Keys = String.Format("{0}-{1}-{2}", InfoTra.No_Critmod, InfoTra.No_MagasinE, InfoTra.No_MagasinR);
                            // Lines go direct for control types, when no depot is cached, or when
                            // the depot is already the emitter or receiver. Otherwise they are
                            // split through it: emitter 3, receiver 7, depot 5 gives 3→5 and 5→7.
                            if (TypeUniversalMvt == TypeUniversalMvt.ControleTraCI || TypeUniversalMvt == TypeUniversalMvt.ControleTraRE || !dicSociete[clemagasin].HasValue || InfoTra.No_MagasinE == dicSociete[clemagasin] || InfoTra.No_MagasinR == dicSociete[clemagasin])
                            {
                                if (!LigneTras.ContainsKey(Keys))
                                {
                                    LigneTras.Add(Keys, new LigneTra()
                                    {
                                        No_MagasinE = InfoTra.No_MagasinE.ToString(),
                                        No_MagasinR = InfoTra.No_MagasinR.ToString(),
                                        No_CritMod = InfoTra.No_Critmod.ToString(),
                                        DateTra = Date,
                                        No_Collection = No_Collection,
                                        Coef_Pa = InfoTra.Coef_Pa
                                    });
                                }

                                if (!LigneTras[Keys].Tailles.ContainsKey(LineIndex))
                                {
                                    // A size entry starts at zero and keeps the InfoTra's Ordre
                                    // and size label from the first line seen for that index.
                                    LigneTras[Keys].Tailles.Add(LineIndex, new LigneTra.CTailles(InfoTra.Ordre) { Qte = 0, No_LibTaille = InfoTra.No_LibTaille });
                                }
                                // Several InfoTra with the same key and line index add up into one
                                // size quantity.
                                LigneTras[Keys].Tailles[LineIndex].Qte += InfoTra.Qte();
                            }
                            else 
                            {
                                if (!LigneTras_MagCI.ContainsKey(Keys))
                                {
                                    // The emitter-to-depot leg always uses coefficient 1, whatever
                                    // the line's own Coef_Pa.
                                    LigneTras_MagCI.Add(Keys, new LigneTra()
                                    {
                                        No_MagasinE = InfoTra.No_MagasinE.ToString(),
                                        No_MagasinR = dicSociete[clemagasin].ToString(),
                                        No_CritMod = InfoTra.No_Critmod.ToString(),
                                        DateTra = Date,
                                        No_Collection = No_Collection,
                                        Coef_Pa = 1
                                    });
                                }

                                if (!LigneTras_MagCI[Keys].Tailles.ContainsKey(LineIndex))
                                {
                                    LigneTras_MagCI[Keys].Tailles.Add(LineIndex, new LigneTra.CTailles(InfoTra.Ordre) { Qte = 0, No_LibTaille = InfoTra.No_LibTaille });
                                }
                                LigneTras_MagCI[Keys].Tailles[LineIndex].Qte += InfoTra.Qte();

                                if (!LigneTras_Prepa.ContainsKey(Keys))
                                {
                                    LigneTras_Prepa.Add(Keys, new LigneTra()
                                    {
                                        No_MagasinE = dicSociete[clemagasin].ToString(),
                                        No_MagasinR = InfoTra.No_MagasinR.ToString(),
                                        No_CritMod = InfoTra.No_Critmod.ToString(),
                                        DateTra = Date,
                                        No_Collection = No_Collection,
                                        Coef_Pa = InfoTra.Coef_Pa
                                    });
                                    // The link is set only when the depot-to-receiver line is
                                    // first created. The MagCI line with the same key was created
                                    // just above, so the indexer finds it.
                                    LigneTras_MagCI[Keys].LienLigneTra = LigneTras_Prepa[Keys];
                                }

                                if (!LigneTras_Prepa[Keys].Tailles.ContainsKey(LineIndex))
                                {
                                    LigneTras_Prepa[Keys].Tailles.Add(LineIndex, new LigneTra.CTailles(InfoTra.Ordre) { Qte = 0, No_LibTaille = InfoTra.No_LibTaille });
                                }
                                LigneTras_Prepa[Keys].Tailles[LineIndex].Qte += InfoTra.Qte();
                            }

                            // Where Qte_d differs from Qte_m, the tracode row's qte_m is set to
                            // Qte_d and its maj to OV, queued with the movements.
                            if (InfoTra.Qte_d != InfoTra.Qte_m)
                            {
                                Instructions.Add(new InsUpdateMagic("tracode",
                                            new[]
                                                {
                                                    new Field("qte_m", InfoTra.Qte_d),
                                                    new Field("maj", (int)OpMaj.OV)
                                                }, InfoTra.No_Tracode.ToString()));
                            }
                        }
                    }
                }

                // The header is marked maj OV and quarantaine 1 in the same Instructions list, so
                // it is written together with the movements.
                Instructions.Add(new InsUpdateMagic("enttrabar",
                    new[]
                            {
                                new Field("maj", (int) OpMaj.OV),
                                new Field("quarantaine", 1)
                            }, No_EntTraBar));

                Dictionary<string, RefErreur> dicModeleErreur = new Dictionary<string, RefErreur>();
                List<long> mvtmagasins = new List<long>();
                bool Cde = false;
                bool negatif = false;
                // The handler captures the variables, not their values. So mvtmagasins, negatif,
                // Cde and dicModeleErreur are read as they stand when the transaction closes,
                // after the code below has set them.
                ContexteMetier.Transaction(true).EvCloture += (sender, e) => EcritureJournal(ContexteMetier, DicMetierMvt, ulog, mvtmagasins, negatif, Cde, dicModeleErreur, NoMvtMagasins);

                try
                {
                    int NoMouvement;
                    int OpMaj2;
                    if (TypeUniversalMvt == TypeUniversalMvt.ControleTraCI || TypeUniversalMvt == TypeUniversalMvt.ControleTraRE)
                    {
                        // Both start at -2 and are overwritten by ControlEntTraBar through ref
                        // before the switch reads them.
                        NoMouvement = -2;
                        OpMaj2 = -2;
                        // A false result ends the method here; the finally still closes a log this
                        // call opened.
                        if (!ControlEntTraBar(ContexteMetier, No_EntTraBar, ULog, mvtmagasins, ref NoMouvement, ref OpMaj2, null))
                        {
                            // On a pas besoin d'aller plus loin
                            return;
                        }


                        // Only reception and internal-command movement types act. Any other value
                        // leaves negatif and Cde false for the closure handler.
                        switch ((TypeRealMvt)NoMouvement)
                        {
                            case TypeRealMvt.ReceptionFournisseur:
                            case TypeRealMvt.ReceptionStock:
                                switch ((OpMaj)OpMaj2)
                                {
                                    // A reception header with OpMaj Oa updates the existing
                                    // transfer; OV leaves it unchanged, but negatif is still set.
                                    case OpMaj.Oa:
                                        ImportationTransfertAJourTransfert(ContexteMetier, LigneTras, DicMetierMvt, Libelle, mvtmagasins, Reliquat, Date, dicModeleErreur, Instructions, ULog);
                                        break;
                                    case OpMaj.OV:
                                        break;
                                }
                                negatif = true;
                                Cde = false;
                                break;
                            case TypeRealMvt.CommandeInterne:
                                ImportationTransfertAJourCommande(ContexteMetier, LigneTras, DicMetierMvt, Libelle, -1, mvtmagasins, Reliquat, false, Date, dicModeleErreur, Instructions, ULog);
                                negatif = true;
                                Cde = true;
                                break;
                        }
                    }
                    else
                    {
                        bool sscis = false;
                        // sscis is true only when the header coefficient is exactly 1, and it is
                        // passed to the direct and depot-to-receiver calls.
                        if (CoefPA == 1)
                        {
                            sscis = true;
                        }

                        if (LigneTras.Count > 0)
                        {
                            ImportationTransfert(ContexteMetier, LigneTras, DicMetierMvt, Libelle, CoefPA, TypeUniversalMvt, PolitiqueDeSaisie.Aucune, Instructions, ULog, true, sscis);
                        }

                        if (LigneTras_MagCI.Count > 0)
                        {
                            Dictionary<string, MetierMvt> dicMvtMagCI = new Dictionary<string, MetierMvt>();
                            // The emitter-to-depot leg is always imported as EmissionRet with
                            // coefficient 1 and TransfertDirect. Keys get "-1" so they can't clash
                            // with direct keys in DicMetierMvt, where Add would throw on a
                            // duplicate.
                            ImportationTransfert(ContexteMetier, LigneTras_MagCI, dicMvtMagCI, Libelle, 1, TypeUniversalMvt.EmissionRet, PolitiqueDeSaisie.TransfertDirect, Instructions, ULog, true, false);
                            foreach (KeyValuePair<string, MetierMvt> keyValuePair in dicMvtMagCI)
                            {
                                DicMetierMvt.Add(keyValuePair.Key + "-1", keyValuePair.Value);
                            }
                        }
                        if (LigneTras_Prepa.Count > 0)
                        {
                            // A coefficient of 1 becomes -1 for the depot-to-receiver leg; any
                            // other coefficient is passed unchanged.
                            if (CoefPA == 1)
                            {
                                CoefPA = -1;
                            }
                            Dictionary<string, MetierMvt> dicMvtPrepa = new Dictionary<string, MetierMvt>();
                            ImportationTransfert(ContexteMetier, LigneTras_Prepa, dicMvtPrepa, Libelle, CoefPA, TypeUniversalMvt.EmissionVteTra, PolitiqueDeSaisie.Aucune, Instructions, ULog, true, sscis);
                            foreach (KeyValuePair<string, MetierMvt> keyValuePair in dicMvtPrepa)
                            {
                                // The "-2" suffix keeps these keys apart from both the direct keys
                                // and the "-1" keys.
                                DicMetierMvt.Add(keyValuePair.Key + "-2", keyValuePair.Value);
                            }
                        }

                        // The real movement type sits in the high 16 bits: a value of 0x00030005
                        // shifted right by 16 gives 3.
                        switch ((TypeRealMvt)((int)TypeUniversalMvt >> 16))
                        {
                            case TypeRealMvt.ReceptionFournisseur:
                            case TypeRealMvt.AjustementStock:
                            case TypeRealMvt.EmissionStock:
                            case TypeRealMvt.ReceptionStock:
                            case TypeRealMvt.VenteClient:
                                negatif = true;
                                break;
                        }
                        // Every non-control header sets Cde, whatever its type.
                        Cde = true;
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
                if (LogSwitch != null)
                {
                    ULog.Info("Traitement terminé".Translate());
                    LogSwitch.Dispose();
                }
            }
        }

    }
}
