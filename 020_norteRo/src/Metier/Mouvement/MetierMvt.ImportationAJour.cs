/*
 * Applies imported transfer or order quantities to the open slips they match, then queues the
 * resulting database updates and new movements. Imported lines keyed "critmod-emitter-receiver"
 * are matched to slip lines that LectureBonMaj reads. Each size quantity is spread over the
 * matching slips by CalculMiseAJour, whose three parts are written to mvtdet and to the article
 * counters. Sizes that no slip holds are either gathered into merged lines per unicity key or
 * reported in DicModeleErreur. When Cde is set, the merged lines become new movements through
 * CreateTransfert, possibly routed through a depot; otherwise one movement carries the slip
 * updates. Queued instructions are saved through the first MetierMvt and each movement is
 * committed, with every movement rolled back on failure.
 */
using System;
using System.Collections.Generic;
using LoadResources;
using Npgsql;
using logger;
using RepCommon.Constantes;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using RepMetier;
using TemplateObjet;

namespace norteRo.Metier.Mouvement
{
    public partial class MetierMvt : CMetier, IOptionOArondi
    {
        /// <summary>
        /// DicLignes is both input and output: outside Reliquat mode it is padded with zero lines
        /// before processing. DicMetierMvt receives every movement created here and is the list
        /// that gets committed or rolled back. Coef_Pa, Libelle and Preparation are only passed on
        /// to CreateTransfert. DicModeleErreur collects quantities that could not be placed. A
        /// CancelException ends the import quietly after rollback, while any other exception
        /// propagates after rollback.
        /// </summary>
        private static void ImportationTransfertAJourX(ContexteMetier ContexteMetier, Dictionary<string, LigneTra> DicLignes, Dictionary<string, MetierMvt> DicMetierMvt, string Libelle, decimal Coef_Pa, List<long> BonCdes, bool Reliquat, bool Preparation, DateTime? DateValidite, Instructions ListInsPlus, ULog ulog, bool Cde, Dictionary<string, RefErreur> DicModeleErreur)
        {
            // Progress is reset to two steps, precomputation and database write, and step 0 is
            // sized by the number of imported lines.
            ContexteMetier.ProgressTraitment.Stats.ClearSteps();
            ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Pré-calcul du bon"), LoadPack.Translate("Préparation de la validation du bon"), value: true));
            ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Enregistrement des données dans la base"), LoadPack.Translate("Enregistre les données des bons dans la base.\nAucune donnée ne sera réellement enregistrée avant la fin de cette opération"), value: true));
            ContexteMetier.ProgressTraitment.Stats.ChangeToStep(0, DicLignes.Count);
            try
            {
                GetNomMagasin(ContexteMetier);
                // bonsLignes maps the same "critmod-emitter-receiver" key used by DicLignes to the
                // matching line of each slip. bons groups slip (mvtmagasin) numbers by store and
                // is used at the end to queue slip status updates.
                Dictionary<string, Dictionary<long, LigneTra>> bonsLignes = new Dictionary<string, Dictionary<long, LigneTra>>();
                Dictionary<long, HashSet<long>> bons = new Dictionary<long, HashSet<long>>();
                // LectureBonMaj fills both dictionaries from the slips, given DateValidite and the
                // BonCdes list.
                LectureBonMaj(ContexteMetier, bonsLignes, bons, DateValidite, BonCdes);
                // instructionsMaj holds queued updates keyed by store number, and that key is
                // split on '-' when saved. mvtMagasins collects, per line key, the slips touched
                // in Cde mode for CreateTransfert. lignesTransfert holds one merged line per
                // CalculCleUniciteCritere key, gathering sizes to be created as new lines.
                Dictionary<string, Instructions> instructionsMaj = new Dictionary<string, Instructions>();
                Dictionary<string, HashSet<long>> mvtMagasins = new Dictionary<string, HashSet<long>>();
                Dictionary<string, LigneTra> lignesTransfert = new Dictionary<string, LigneTra>();
                Dictionary<string, Instructions> instructionsBons;
                // Outside backorder mode, every open slip line and size missing from the import is
                // added with a zero quantity. Each one is then closed as missing rather than left
                // open: the zero-quantity guard further down skips sizes only in backorder mode, so
                // CalculMiseAJour puts what the slip still holds into qt_a.
                if (!Reliquat)
                {
                    foreach (Dictionary<long, LigneTra> lignesBon in bonsLignes.Values)
                    {
                        foreach (LigneTra ligneBon in lignesBon.Values)
                        {
                            // For example, critmod 1200 sent from store 3 to store 7 gives
                            // "1200-3-7", which is the format DicLignes keys must match.
                            string cle = $"{ligneBon.No_CritMod}-{ligneBon.No_MagasinE}-{ligneBon.No_MagasinR}";
                            if (!DicLignes.ContainsKey(cle))
                            {
                                // A slip line with no imported counterpart gets a zero-quantity
                                // clone of itself, so each of its sizes still goes through the
                                // update loop.
                                LigneTra ligneVide = ligneBon.CloneZero();
                                DicLignes.Add(cle, ligneVide);
                                continue;
                            }
                            // When the line was imported, only its missing sizes get zero clones;
                            // sizes already present keep their imported quantities. Size keys are
                            // the size Ordre as a string.
                            foreach (LigneTra.CTailles tailleBon in ligneBon.Tailles.Values)
                            {
                                if (!DicLignes[cle].Tailles.ContainsKey(tailleBon.Ordre.ToString()))
                                {
                                    DicLignes[cle].Tailles.Add(tailleBon.Ordre.ToString(), tailleBon.CloneZero());
                                }
                            }
                        }
                    }
                }
                foreach (LigneTra ligne in DicLignes.Values)
                {
                    string cleLigne = $"{ligne.No_CritMod}-{ligne.No_MagasinE}-{ligne.No_MagasinR}";
                    // An imported line that no slip matches produces no update; each of its sizes
                    // is reported with its imported quantity.
                    if (!bonsLignes.ContainsKey(cleLigne))
                    {
                        foreach (LigneTra.CTailles taille in ligne.Tailles.Values)
                        {
                            RefErreur.Add(DicModeleErreur, new RefErreur(ligne.No_CritMod, taille.No_LibTaille, ligne.No_MagasinR, ligne.No_MagasinE, taille.Qte));
                        }
                        continue;
                    }
                    // compteTailles holds one counter per size Ordre from CleTaille. Each slip
                    // holding the size decrements it just before CalculMiseAJour, so the value
                    // passed reaches the last such slip already decremented. A key being present
                    // also tells the later check that some slip of this key handles that size.
                    Dictionary<int, int> compteTailles = CleTaille(bonsLignes[cleLigne]);
                    foreach (KeyValuePair<long, LigneTra> bon in bonsLignes[cleLigne])
                    {
                        int qteTotale = 0;
                        foreach (LigneTra.CTailles taille in ligne.Tailles.Values)
                        {
                            // In backorder mode, sizes whose remaining quantity is zero, either
                            // consumed by an earlier slip or imported as zero, are skipped.
                            if (taille.Qte == 0 && Reliquat)
                            {
                                continue;
                            }
                            // cleUnicite stays empty unless the Cde block or one of the new-size
                            // branches sets it, and lignesTransfert is only read after one of them
                            // has done so.
                            string cleUnicite = "";
                            if (Cde)
                            {
                                // In Cde mode every slip of this key feeds a merged line per
                                // unicity key. The first slip enters as a zero clone, and later
                                // slips contribute only the sizes the merged line lacks. A moved
                                // size object is shared, so zeroing its Qte and No_MvtDet
                                // afterwards means it sits in the merged line with zero quantity
                                // and no detail row.
                                cleUnicite = CalculCleUniciteCritere(bon.Value);
                                if (!lignesTransfert.ContainsKey(cleUnicite))
                                {
                                    lignesTransfert.Add(cleUnicite, bon.Value.CloneZero());
                                }
                                else
                                {
                                    foreach (KeyValuePair<string, LigneTra.CTailles> tailles in bon.Value.Tailles)
                                    {
                                        if (!lignesTransfert[cleUnicite].Tailles.ContainsKey(tailles.Key))
                                        {
                                            lignesTransfert[cleUnicite].Tailles.Add(tailles.Key, tailles.Value);
                                            tailles.Value.Qte = 0;
                                            tailles.Value.No_MvtDet = 0L;
                                        }
                                    }
                                    // Slips merged under one unicity key must share the same price
                                    // key; a mismatch aborts the whole import with error
                                    // 150995046.
                                    if (CalculClePrix(bon.Value) != CalculClePrix(lignesTransfert[cleUnicite]))
                                    {
                                        throw new UEG_Exception(150995046, new object[0]);
                                    }
                                }
                            }
                            // This slip holds the size, so its existing detail row is updated.
                            if (bon.Value.Tailles.ContainsKey(taille.Ordre.ToString()))
                            {
                                compteTailles[taille.Ordre]--;
                                LigneTra.CTailles tailleMaj = bon.Value.Tailles[taille.Ordre.ToString()];
                                int Qte_TraOK = 0;
                                int Qte_TraManq = 0;
                                int Qte_TraRel = 0;
                                // The remaining imported quantity is passed by ref, so whatever
                                // CalculMiseAJour leaves in taille.Qte is what the next slip of
                                // this key sees. Qte_TraOK, Qte_TraManq and Qte_TraRel become this
                                // slip's qt_mvt, qt_mvtcde and qt_a.
                                CalculMiseAJour(Reliquat, bon.Value.Tailles[taille.Ordre.ToString()], compteTailles[taille.Ordre], ref taille.Qte, ref Qte_TraOK, ref Qte_TraManq, ref Qte_TraRel);
                                if (Cde)
                                {
                                    // The Qte_TraOK kept on the slip is also added to the matching
                                    // size of the merged line that CreateTransfert will turn into
                                    // a movement.
                                    lignesTransfert[cleUnicite].Tailles[taille.Ordre.ToString()].Qte += Qte_TraOK;
                                }
                                // Only non-zero parts are written, so a slip size with nothing to
                                // change gets no mvtdet update.
                                List<Field> champs = new List<Field>();
                                if (Qte_TraOK != 0)
                                {
                                    champs.Add(new UField("qt_mvt", Qte_TraOK));
                                }
                                if (Qte_TraManq != 0)
                                {
                                    champs.Add(new UField("qt_mvtcde", Qte_TraManq));
                                    // The article counter drops by Qte_TraManq + Qte_TraRel:
                                    // qtraem on the emitter store for transfers, or qcip on the
                                    // receiver store in Cde mode. For example, Manq 2 and Rel 1
                                    // give −3 here, and the qt_a branch below then skips its own
                                    // update because Manq is not zero. With Manq 0 and Rel 1, that
                                    // branch applies −1 instead, so each slip size changes the
                                    // counter once.
                                    if (!Cde)
                                    {
                                        InsUpdateConditionMagic ins = new InsUpdateConditionMagic("article", new UField[1]
                                        {
                                            new UField("qtraem", -(Qte_TraManq + Qte_TraRel))
                                        }, "no_magasin = {0} AND no_libtaille = {1} AND no_critmod = {2}", new Field[3]
                                        {
                                        new Field("no_magasin", bon.Value.No_MagasinE),
                                        new Field("no_libtaille", tailleMaj.No_LibTaille),
                                        new Field("no_critmod", bon.Value.No_CritMod)
                                        });
                                        ins.Erreur = false;
                                        ins.MAJUpdate = false;
                                        // Article updates are queued under the store whose row
                                        // they change, here the emitter.
                                        AddIns(instructionsMaj, bon.Value.No_MagasinE, ins);
                                    }
                                    else
                                    {
                                        InsUpdateConditionMagic ins2 = new InsUpdateConditionMagic("article", new UField[1]
                                        {
                                            new UField("qcip", -(Qte_TraManq + Qte_TraRel))
                                        }, "no_magasin = {0} AND no_libtaille = {1} AND no_critmod = {2}", new Field[3]
                                        {
                                        new Field("no_magasin", bon.Value.No_MagasinR),
                                        new Field("no_libtaille", tailleMaj.No_LibTaille),
                                        new Field("no_critmod", bon.Value.No_CritMod)
                                        });
                                        ins2.Erreur = false;
                                        ins2.MAJUpdate = false;
                                        AddIns(instructionsMaj, bon.Value.No_MagasinR, ins2);
                                    }
                                }
                                // For transfers with OptionsModificationEmetteur set, the
                                // emitter's mirror detail row is set to qt_mvt = Qte_TraOK −
                                // Qte_TraManq, for example OK 5 and Manq 2 give 3. The subquery
                                // finds the mirror mvtmagasin, which has the same no_mvtent,
                                // swapped stores and opposite sens. It then picks the detail row
                                // for this critmod and for the emitter's article of this size.
                                if (!Cde && Qte_TraManq < Qte_TraOK && ContexteMetier.UserParams.GetBool("OptionsModificationEmetteur"))
                                {
                                    InsUpdateConditionMagic ins3 = new InsUpdateConditionMagic("mvtdet", new UField[1]
                                    {
                                    new UField("qt_mvt", Qte_TraOK - Qte_TraManq)
                                    }, "no_mvtdet IN(SELECT no_mvtdet FROM mvtdet AS d LEFT JOIN mvtlig AS l ON(d.no_mvtlig = l.no_mvtlig) LEFT JOIN article AS a ON(d.no_article  = a.no_article) WHERE l.no_mvtmagasin IN(SELECT m2.no_mvtmagasin FROM mvtmagasin AS m LEFT JOIN mvtmagasin As m2 ON(m2.no_mvtent = m.no_mvtent AND m.no_magasin = m2.no_magasinlien AND m.no_magasinlien = m2.no_magasin AND m2.sens = -m.sens) WHERE m.no_mvtmagasin = {0}) AND l.no_critmod = {1} AND a.no_magasin = {2} AND a.no_libtaille = {3})", new Field[4]
                                    {
                                    new Field("no_mvtmagasin", bon.Value.No_MvtMagasin),
                                    new Field("no_critmod", bon.Value.No_CritMod),
                                    new Field("no_magasin", bon.Value.No_MagasinE),
                                    new Field("no_libtaille", tailleMaj.No_LibTaille)
                                    });
                                    ins3.Erreur = false;
                                    AddIns(instructionsMaj, bon.Value.No_MagasinE, ins3);
                                }
                                if (Qte_TraRel != 0)
                                {
                                    champs.Add(new UField("qt_a", Qte_TraRel));
                                    // This branch only acts when Qte_TraManq is zero, since a
                                    // non-zero Qte_TraManq already included Qte_TraRel in its
                                    // counter update above.
                                    if (Qte_TraManq == 0)
                                    {
                                        if (!Cde)
                                        {
                                            InsUpdateConditionMagic ins4 = new InsUpdateConditionMagic("article", new UField[1]
                                            {
                                            new UField("qtraem", -(Qte_TraManq + Qte_TraRel))
                                            }, "no_magasin = {0} AND no_libtaille = {1} AND no_critmod = {2}", new Field[3]
                                            {
                                            new Field("no_magasin", bon.Value.No_MagasinE),
                                            new Field("no_libtaille", tailleMaj.No_LibTaille),
                                            new Field("no_critmod", bon.Value.No_CritMod)
                                            });
                                            ins4.Erreur = false;
                                            ins4.MAJUpdate = false;
                                            AddIns(instructionsMaj, bon.Value.No_MagasinE, ins4);
                                        }
                                        else
                                        {
                                            InsUpdateConditionMagic ins5 = new InsUpdateConditionMagic("article", new UField[1]
                                            {
                                            new UField("qcip", -(Qte_TraManq + Qte_TraRel))
                                            }, "no_magasin = {0} AND no_libtaille = {1} AND no_critmod = {2}", new Field[3]
                                            {
                                            new Field("no_magasin", bon.Value.No_MagasinR),
                                            new Field("no_libtaille", tailleMaj.No_LibTaille),
                                            new Field("no_critmod", bon.Value.No_CritMod)
                                            });
                                            ins5.Erreur = false;
                                            ins5.MAJUpdate = false;
                                            AddIns(instructionsMaj, bon.Value.No_MagasinR, ins5);
                                        }
                                    }
                                }
                                if (!Cde && !bon.Value.Pm)
                                {
                                    decimal paE = tailleMaj.PaE;
                                    decimal pvE = tailleMaj.PvE;
                                    qteTotale += Qte_TraOK;
                                    int manuel = tailleMaj.Manuel;
                                }
                                // The slip's mvtdet row is updated by its No_MvtDet, queued under
                                // the receiver store.
                                if (champs.Count > 0)
                                {
                                    AddIns(instructionsMaj, bon.Value.No_MagasinR, new InsUpdateMagic("mvtdet", champs.ToArray(), tailleMaj.No_MvtDet.ToString()));
                                    // In Cde mode the slip number is recorded under this line key,
                                    // so CreateTransfert receives every slip touched for it.
                                    if (Cde)
                                    {
                                        if (!mvtMagasins.ContainsKey(cleLigne))
                                        {
                                            mvtMagasins.Add(cleLigne, new HashSet<long>());
                                        }
                                        if (!mvtMagasins[cleLigne].Contains(bon.Value.No_MvtMagasin))
                                        {
                                            mvtMagasins[cleLigne].Add(bon.Value.No_MvtMagasin);
                                        }
                                    }
                                    else if (Qte_TraOK != 0)
                                    {
                                        Fields fields = new Fields();
                                        fields.Add(new Field("no_mvtdet", tailleMaj.No_MvtDet));
                                        fields.Add(new Field("qt_mvt", Qte_TraOK));
                                        fields.Add(new Field("qt_mvtcde", Qte_TraManq));
                                        fields.Add(new Field("datevaleur", (!DateValidite.HasValue) ? bon.Value.DateTra : DateValidite.Value));
                                        AddIns(instructionsMaj, bon.Value.No_MagasinR, new InsInsertMagic("mvtdetdate", fields.ToArray()));
                                    }
                                }
                                continue;
                            }
                            // The slip lacks this size. Skipping when the Ordre is counted leaves
                            // the size to the slip that holds it, or to the slip that already
                            // attached it as a new size.
                            if (compteTailles.ContainsKey(taille.Ordre))
                            {
                                continue;
                            }
                            // In Cde mode a size that no slip holds joins the merged line. Without
                            // Pm it is built by Metamorphose from the merged line's first size,
                            // using the imported Ordre, No_LibTaille and Qte. With Pm the imported
                            // size object itself is used. An entry already present for that Ordre
                            // is kept.
                            if (Cde)
                            {
                                if (!bon.Value.Pm)
                                {
                                    LigneTra.CTailles nouvelleTaille = null;
                                    foreach (LigneTra.CTailles modele in lignesTransfert[cleUnicite].Tailles.Values)
                                    {
                                        nouvelleTaille = modele.Metamorphose(taille.Ordre, taille.No_LibTaille, taille.Qte);
                                        break;
                                    }
                                    if (!lignesTransfert[cleUnicite].Tailles.ContainsKey(taille.Ordre.ToString()))
                                    {
                                        lignesTransfert[cleUnicite].Tailles.Add(taille.Ordre.ToString(), nouvelleTaille);
                                    }
                                }
                                else if (!lignesTransfert[cleUnicite].Tailles.ContainsKey(taille.Ordre.ToString()))
                                {
                                    lignesTransfert[cleUnicite].Tailles.Add(taille.Ordre.ToString(), taille);
                                }
                                if (!mvtMagasins.ContainsKey(cleLigne))
                                {
                                    mvtMagasins.Add(cleLigne, new HashSet<long>());
                                }
                                if (!mvtMagasins[cleLigne].Contains(bon.Value.No_MvtMagasin))
                                {
                                    mvtMagasins[cleLigne].Add(bon.Value.No_MvtMagasin);
                                }
                                continue;
                            }
                            // For transfers, a size no slip holds becomes a new size when IsTLR is
                            // set, or when segmentation is off or both stores are in
                            // MagasinsSegmentation. Otherwise it is reported as an error.
                            if (ContexteMetier.IsTLR)
                            {
                                cleUnicite = CalculCleUniciteCritere(bon.Value);
                                if (!lignesTransfert.ContainsKey(cleUnicite))
                                {
                                    lignesTransfert.Add(cleUnicite, bon.Value.CloneZero());
                                }
                                else if (CalculClePrix(bon.Value) != CalculClePrix(lignesTransfert[cleUnicite]))
                                {
                                    throw new UEG_Exception(150995046, new object[0]);
                                }
                                if (!bon.Value.Pm)
                                {
                                    // The template prefers a size already backed by a detail row
                                    // (No_MvtDet not 0) and falls back to the first size of the
                                    // merged line.
                                    LigneTra.CTailles nouvelleTaille = null;
                                    foreach (LigneTra.CTailles modele in lignesTransfert[cleUnicite].Tailles.Values)
                                    {
                                        if (modele.No_MvtDet != 0)
                                        {
                                            nouvelleTaille = modele.Metamorphose(taille.Ordre, taille.No_LibTaille, taille.Qte);
                                            break;
                                        }
                                    }
                                    if (nouvelleTaille == null)
                                    {
                                        foreach (LigneTra.CTailles modele in lignesTransfert[cleUnicite].Tailles.Values)
                                        {
                                            nouvelleTaille = modele.Metamorphose(taille.Ordre, taille.No_LibTaille, taille.Qte);
                                            break;
                                        }
                                    }
                                    lignesTransfert[cleUnicite].Tailles.Add(taille.Ordre.ToString(), nouvelleTaille);
                                    // Registering the Ordre in compteTailles makes every later
                                    // slip of this key skip the size at the presence check, so it
                                    // is added only once.
                                    compteTailles.Add(taille.Ordre, 1);
                                    decimal paE2 = nouvelleTaille.PaE;
                                    decimal pvE2 = nouvelleTaille.PvE;
                                    int manuel2 = nouvelleTaille.Manuel;
                                    qteTotale += taille.Qte;
                                }
                                else
                                {
                                    lignesTransfert[cleUnicite].Tailles.Add(taille.Ordre.ToString(), taille);
                                    compteTailles.Add(taille.Ordre, 1);
                                }
                                // AjoutTailleTranfert receives the slip number, the merged line,
                                // the size Ordre and quantity, and the instructionsMaj queue. It
                                // also receives the OptionsModificationEmetteur setting.
                                AjoutTailleTranfert(ContexteMetier, bon.Value.No_MvtMagasin.ToString(), lignesTransfert[cleUnicite], DicMetierMvt, taille.Ordre, taille.Qte, instructionsMaj, ContexteMetier.UserParams.GetBool("OptionsModificationEmetteur"));
                            }
                            else if (!ContexteMetier.IsSegmentation || (ContexteMetier.MagasinsSegmentation.Contains(Convert.ToInt64(bon.Value.No_MagasinE)) && ContexteMetier.MagasinsSegmentation.Contains(Convert.ToInt64(bon.Value.No_MagasinR))))
                            {
                                cleUnicite = CalculCleUniciteCritere(bon.Value);
                                if (!lignesTransfert.ContainsKey(cleUnicite))
                                {
                                    lignesTransfert.Add(cleUnicite, bon.Value.CloneZero());
                                }
                                else if (CalculClePrix(bon.Value) != CalculClePrix(lignesTransfert[cleUnicite]))
                                {
                                    throw new UEG_Exception(150995046, new object[0]);
                                }
                                if (!bon.Value.Pm)
                                {
                                    LigneTra.CTailles nouvelleTaille = null;
                                    foreach (LigneTra.CTailles modele in lignesTransfert[cleUnicite].Tailles.Values)
                                    {
                                        if (modele.No_MvtDet != 0)
                                        {
                                            nouvelleTaille = modele.Metamorphose(taille.Ordre, taille.No_LibTaille, taille.Qte);
                                            break;
                                        }
                                    }
                                    if (nouvelleTaille == null)
                                    {
                                        foreach (LigneTra.CTailles modele in lignesTransfert[cleUnicite].Tailles.Values)
                                        {
                                            nouvelleTaille = modele.Metamorphose(taille.Ordre, taille.No_LibTaille, taille.Qte);
                                            break;
                                        }
                                    }
                                    lignesTransfert[cleUnicite].Tailles.Add(taille.Ordre.ToString(), nouvelleTaille);
                                    compteTailles.Add(taille.Ordre, 1);
                                    decimal paE3 = nouvelleTaille.PaE;
                                    decimal pvE3 = nouvelleTaille.PvE;
                                    int manuel3 = nouvelleTaille.Manuel;
                                    qteTotale += taille.Qte;
                                }
                                else
                                {
                                    lignesTransfert[cleUnicite].Tailles.Add(taille.Ordre.ToString(), taille);
                                    compteTailles.Add(taille.Ordre, 1);
                                }
                                AjoutTailleTranfert(ContexteMetier, bon.Value.No_MvtMagasin.ToString(), lignesTransfert[cleUnicite], DicMetierMvt, taille.Ordre, taille.Qte, instructionsMaj, ContexteMetier.UserParams.GetBool("OptionsModificationEmetteur"));
                            }
                            else
                            {
                                // Stores excluded by segmentation: the size is reported with its
                                // imported quantity and nothing is written for it.
                                RefErreur.Add(DicModeleErreur, new RefErreur(ligne.No_CritMod, taille.No_LibTaille, ligne.No_MagasinR, ligne.No_MagasinE, taille.Qte));
                            }
                        }
                    }
                }
                // instructionsBons holds slip status updates per store; only the non-Cde branch
                // fills it.
                instructionsBons = new Dictionary<string, Instructions>();
                if (Cde)
                {
                    // Without OptionsRRTParDepot, or in Preparation, every merged line becomes a
                    // movement in one CreateTransfert call. Otherwise each store pair may be
                    // routed through a depot.
                    if (!ContexteMetier.UserParams.LocalComportement.OptionsRRTParDepot || Preparation)
                    {
                        CreateTransfert(ContexteMetier, lignesTransfert, ulog, mvtMagasins, Coef_Pa, Libelle, Preparation, instructionsMaj, DicMetierMvt);
                    }
                    else
                    {
                        // dicSociete caches, per "emitter-receiver" pair, the depot to route
                        // through, with null meaning direct. The three line dictionaries hold
                        // direct legs, emitter-to-depot legs and depot-to-receiver legs, keyed
                        // "critmod-emitter-receiver".
                        Dictionary<string, long?> dicSociete = new Dictionary<string, long?>();
                        Dictionary<string, LigneTra> lignesDirectes = new Dictionary<string, LigneTra>();
                        Dictionary<string, LigneTra> lignesVersDepot = new Dictionary<string, LigneTra>();
                        Dictionary<string, LigneTra> lignesDepuisDepot = new Dictionary<string, LigneTra>();
                        foreach (LigneTra lignes in lignesTransfert.Values)
                        {
                            string clemagasin = $"{lignes.No_MagasinE}-{lignes.No_MagasinR}";
                            if (!dicSociete.ContainsKey(clemagasin))
                            {
                                if (ContexteMetier.UserParams.LocalComportement.OptionsRRTParDepot)
                                {
                                    long magasinE = Convert.ToInt64(lignes.No_MagasinE);
                                    long magasinR = Convert.ToInt64(lignes.No_MagasinR);
                                    // This runs one query per store pair. A true first column
                                    // means direct (null). Otherwise the emitter's code_depot is
                                    // used, or null if it has none. The column is true when the
                                    // emitter's no_societe equals the receiver's, and the
                                    // emitter's code_depot is not the receiver. The receiver's
                                    // company only counts when its code_depot is set and differs
                                    // from the emitter; otherwise the emitter is compared with
                                    // itself.
                                    ContexteMetier.SQLReader($"SELECT (no_societe = COALESCE((SELECT no_societe FROM magasin WHERE no_magasin = {magasinR} AND code_depot <> {magasinE}), no_societe)) and code_depot IS DISTINCT FROM {magasinR}, code_depot FROM magasin WHERE no_magasin = {magasinE}", delegate (SQLReaderResult data)
                                    {
                                        Dictionary<string, long?> societes = dicSociete;
                                        string cleSociete = clemagasin;
                                        object result;
                                        if (!data.DataReader.GetBoolean(0))
                                        {
                                            long? depot;
                                            if (!data.DataReader.IsDBNull(1))
                                            {
                                                depot = data.DataReader.GetInt64(1);
                                                result = depot;
                                            }
                                            else
                                            {
                                                depot = null;
                                                result = depot;
                                            }
                                        }
                                        else
                                        {
                                            long? depot = null;
                                            result = depot;
                                        }
                                        societes.Add(cleSociete, (long?)result);
                                    });
                                }
                                else
                                {
                                    long? aucunDepot = null;
                                    dicSociete.Add(clemagasin, aucunDepot);
                                }
                            }
                            string cleCritere = $"{lignes.No_CritMod}-{lignes.No_MagasinE}-{lignes.No_MagasinR}";
                            // A pair goes direct when it has no depot or when the depot is one of
                            // its two stores. The copied line shares the size objects and keeps
                            // Coef_Pa and the movement type. Only the first line per key is kept.
                            if (!dicSociete[clemagasin].HasValue || dicSociete[clemagasin].ToString() == lignes.No_MagasinE || dicSociete[clemagasin].ToString() == lignes.No_MagasinR)
                            {
                                if (lignesDirectes.ContainsKey(cleCritere))
                                {
                                    continue;
                                }
                                LigneTra ligneDirecte = new LigneTra();
                                ligneDirecte.No_MagasinE = lignes.No_MagasinE.ToString();
                                ligneDirecte.No_MagasinR = lignes.No_MagasinR.ToString();
                                ligneDirecte.No_CritMod = lignes.No_CritMod.ToString();
                                ligneDirecte.DateTra = lignes.DateTra;
                                ligneDirecte.No_Collection = lignes.No_Collection.ToString();
                                ligneDirecte.Coef_Pa = lignes.Coef_Pa;
                                ligneDirecte.TypeUniversalMvt = lignes.TypeUniversalMvt;
                                foreach (KeyValuePair<string, LigneTra.CTailles> tailleLigne in lignes.Tailles)
                                {
                                    ligneDirecte.Tailles.Add(tailleLigne.Key, tailleLigne.Value);
                                }
                                lignesDirectes.Add(cleCritere, ligneDirecte);
                                continue;
                            }
                            // A routed line becomes two legs: emitter to depot with Coef_Pa 1 and
                            // EmissionRet, then depot to receiver with the original Coef_Pa and
                            // type. Both legs share the same size objects, so they carry identical
                            // quantities.
                            if (!lignesVersDepot.ContainsKey(cleCritere))
                            {
                                LigneTra ligneVersDepot = new LigneTra();
                                ligneVersDepot.No_MagasinE = lignes.No_MagasinE.ToString();
                                ligneVersDepot.No_MagasinR = dicSociete[clemagasin].ToString();
                                ligneVersDepot.No_CritMod = lignes.No_CritMod.ToString();
                                ligneVersDepot.DateTra = lignes.DateTra;
                                ligneVersDepot.No_Collection = lignes.No_Collection.ToString();
                                ligneVersDepot.Coef_Pa = 1;
                                ligneVersDepot.TypeUniversalMvt = TypeUniversalMvt.EmissionRet;
                                foreach (KeyValuePair<string, LigneTra.CTailles> tailleLigne in lignes.Tailles)
                                {
                                    ligneVersDepot.Tailles.Add(tailleLigne.Key, tailleLigne.Value);
                                }
                                lignesVersDepot.Add(cleCritere, ligneVersDepot);
                            }
                            if (!lignesDepuisDepot.ContainsKey(cleCritere))
                            {
                                LigneTra ligneDepuisDepot = new LigneTra();
                                ligneDepuisDepot.No_MagasinE = dicSociete[clemagasin].ToString();
                                ligneDepuisDepot.No_MagasinR = lignes.No_MagasinR.ToString();
                                ligneDepuisDepot.No_CritMod = lignes.No_CritMod.ToString();
                                ligneDepuisDepot.DateTra = lignes.DateTra;
                                ligneDepuisDepot.No_Collection = lignes.No_Collection.ToString();
                                ligneDepuisDepot.Coef_Pa = lignes.Coef_Pa;
                                ligneDepuisDepot.TypeUniversalMvt = lignes.TypeUniversalMvt;
                                foreach (KeyValuePair<string, LigneTra.CTailles> tailleLigne in lignes.Tailles)
                                {
                                    ligneDepuisDepot.Tailles.Add(tailleLigne.Key, tailleLigne.Value);
                                }
                                lignesDepuisDepot.Add(cleCritere, ligneDepuisDepot);
                            }
                        }
                        if (lignesDirectes.Count > 0)
                        {
                            // Direct legs are created without Preparation and go straight into
                            // DicMetierMvt.
                            CreateTransfert(ContexteMetier, lignesDirectes, ulog, mvtMagasins, Coef_Pa, Libelle, Preparation: false, instructionsMaj, DicMetierMvt);
                        }
                        if (lignesVersDepot.Count > 0)
                        {
                            Dictionary<string, HashSet<long>> mvtMagasinsVersDepot = new Dictionary<string, HashSet<long>>();
                            // Slip lists are rekeyed to match the leg lines. For example
                            // "1200-3-7" with depot 9 becomes "1200-3-9" here and "1200-9-7" for
                            // the depot-to-receiver leg.
                            foreach (KeyValuePair<string, HashSet<long>> mvtMagasin in mvtMagasins)
                            {
                                string[] parts = mvtMagasin.Key.Split('-');
                                string cleMagasins = $"{parts[1]}-{parts[2]}";
                                if (dicSociete.ContainsKey(cleMagasins))
                                {
                                    string cleDepot = $"{parts[0]}-{parts[1]}-{dicSociete[cleMagasins]}";
                                    if (!mvtMagasinsVersDepot.ContainsKey(cleDepot))
                                    {
                                        mvtMagasinsVersDepot.Add(cleDepot, new HashSet<long>());
                                    }
                                    foreach (long noMvtMagasin in mvtMagasin.Value)
                                    {
                                        if (!mvtMagasinsVersDepot[cleDepot].Contains(noMvtMagasin))
                                        {
                                            mvtMagasinsVersDepot[cleDepot].Add(noMvtMagasin);
                                        }
                                    }
                                    continue;
                                }
                                foreach (long noMvtMagasin in mvtMagasin.Value)
                                {
                                    if (!mvtMagasinsVersDepot[mvtMagasin.Key].Contains(noMvtMagasin))
                                    {
                                        mvtMagasinsVersDepot[mvtMagasin.Key].Add(noMvtMagasin);
                                    }
                                }
                            }
                            // Each leg fills its own dictionary, which is merged into DicMetierMvt
                            // with suffix "-1" or "-2" so keys from the separate CreateTransfert
                            // calls cannot collide.
                            Dictionary<string, MetierMvt> metierMvtsVersDepot = new Dictionary<string, MetierMvt>();
                            CreateTransfert(ContexteMetier, lignesVersDepot, ulog, mvtMagasinsVersDepot, Coef_Pa, Libelle, Preparation: false, instructionsMaj, metierMvtsVersDepot);
                            foreach (KeyValuePair<string, MetierMvt> metier in metierMvtsVersDepot)
                            {
                                DicMetierMvt.Add(metier.Key + "-1", metier.Value);
                            }
                        }
                        if (lignesDepuisDepot.Count > 0)
                        {
                            Dictionary<string, MetierMvt> metierMvtsDepuisDepot = new Dictionary<string, MetierMvt>();
                            Dictionary<string, HashSet<long>> mvtMagasinsDepuisDepot = new Dictionary<string, HashSet<long>>();
                            foreach (KeyValuePair<string, HashSet<long>> mvtMagasin in mvtMagasins)
                            {
                                string[] parts = mvtMagasin.Key.Split('-');
                                string cleMagasins = $"{parts[1]}-{parts[2]}";
                                if (dicSociete.ContainsKey(cleMagasins))
                                {
                                    string cleDepot = $"{parts[0]}-{dicSociete[cleMagasins]}-{parts[2]}";
                                    if (!mvtMagasinsDepuisDepot.ContainsKey(cleDepot))
                                    {
                                        mvtMagasinsDepuisDepot.Add(cleDepot, new HashSet<long>());
                                    }
                                    foreach (long noMvtMagasin in mvtMagasin.Value)
                                    {
                                        if (!mvtMagasinsDepuisDepot[cleDepot].Contains(noMvtMagasin))
                                        {
                                            mvtMagasinsDepuisDepot[cleDepot].Add(noMvtMagasin);
                                        }
                                    }
                                    continue;
                                }
                                foreach (long noMvtMagasin in mvtMagasin.Value)
                                {
                                    if (!mvtMagasinsDepuisDepot[mvtMagasin.Key].Contains(noMvtMagasin))
                                    {
                                        mvtMagasinsDepuisDepot[mvtMagasin.Key].Add(noMvtMagasin);
                                    }
                                }
                            }
                            CreateTransfert(ContexteMetier, lignesDepuisDepot, ulog, mvtMagasinsDepuisDepot, Coef_Pa, Libelle, Preparation: false, instructionsMaj, metierMvtsDepuisDepot);
                            foreach (KeyValuePair<string, MetierMvt> metier in metierMvtsDepuisDepot)
                            {
                                DicMetierMvt.Add(metier.Key + "-2", metier.Value);
                            }
                        }
                    }
                }
                else
                {
                    // Without Cde, one movement of TypeRealMvt.Aucune under key "" carries every
                    // queued update. The closing event of its transaction validates it with
                    // SetValideMvt, without keeping prices.
                    MetierMvt metierMvt = CreateMvt(ContexteMetier, TypeRealMvt.Aucune);
                    DicMetierMvt.Add("", metierMvt);
                    metierMvt.BeginTransation(ContexteMetier, true, true).InterContexteTransaction.EvCloture += delegate
                    {
                        metierMvt.SetValideMvt(ContexteMetier, conserverprix: false);
                    };
                    foreach (KeyValuePair<long, HashSet<long>> bonMagasin in bons)
                    {
                        // Stores with no slips are skipped, so no empty instruction list is
                        // created for them.
                        if (bonMagasin.Value.Count <= 0)
                        {
                            continue;
                        }
                        string noMagasin = bonMagasin.Key.ToString();
                        if (!instructionsBons.ContainsKey(noMagasin))
                        {
                            instructionsBons.Add(noMagasin, new Instructions());
                        }
                        foreach (long noMvtMagasin in bonMagasin.Value)
                        {
                            // maj is set to 2 only when t_qt_cde − t_qt_mvtcde − t_qt_a is zero or
                            // less. For example, 10 ordered with 7 in qt_mvtcde and 3 in qt_a
                            // gives 0, so the slip is updated, while 10, 7 and 2 give 1 and leave
                            // it unchanged.
                            InsUpdateConditionMagic majBon = new InsUpdateConditionMagic("mvtmagasin", new Field[1]
                            {
                            new Field("maj", 2)
                            }, "no_mvtmagasin = {0} AND (t_qt_cde - t_qt_mvtcde - t_qt_a) <= 0", new Field[1]
                            {
                            new Field("no_mvtmagasin", noMvtMagasin)
                            });
                            majBon.Erreur = false;
                            instructionsBons[noMagasin].Add(majBon);
                            if (!Cde)
                            {
                                // The slip datevaleur becomes the later of its t_dateoriginale and
                                // the earliest mvtdetdate of its details, or its current
                                // datevaleur when it has none.
                                Field champDate = new Field("datevaleur", "GREATEST(COALESCE((SELECT min(dd.datevaleur) FROM mvtdetdate AS dd LEFT JOIN mvtdet AS d USING(no_mvtdet) LEFT JOIN mvtlig AS l USING(no_mvtlig) WHERE l.no_mvtmagasin = mvtmagasin.no_mvtmagasin), mvtmagasin.datevaleur), mvtmagasin.t_dateoriginale)");
                                champDate.IsNumeric = true;
                                majBon = new InsUpdateConditionMagic("mvtmagasin", new Field[1]
                                {
                                champDate
                                }, "no_mvtmagasin = {0}", new Field[1]
                                {
                                new Field("no_mvtmagasin", noMvtMagasin)
                                });
                                majBon.Erreur = false;
                                instructionsBons[noMagasin].Add(majBon);
                            }
                        }
                    }
                }
                // Saving runs in a fixed order: ListInsPlus, then instructionsMaj, then
                // instructionsBons, each in blocks of 30 and each through the first MetierMvt
                // only. After that every movement is committed.
                try
                {
                    if (ListInsPlus != null && ListInsPlus.Count > 0)
                    {
                        foreach (KeyValuePair<string, MetierMvt> metier in DicMetierMvt)
                        {
                            // JobTypes is saved and restored around the call, even if the save
                            // throws.
                            JobTypes jobTypes = metier.Value.JobTypes;
                            try
                            {
                                metier.Value.SauvegardeParBlock(30, ListInsPlus, new string[0]);
                            }
                            finally
                            {
                                metier.Value.JobTypes = jobTypes;
                            }
                            break;
                        }
                    }
                    if (instructionsMaj.Count > 0)
                    {
                        foreach (KeyValuePair<string, MetierMvt> metier in DicMetierMvt)
                        {
                            foreach (KeyValuePair<string, Instructions> instructions in instructionsMaj)
                            {
                                if (instructions.Value.Count > 0)
                                {
                                    // The store-number key, split on '-', is passed as the store
                                    // list for this block of instructions.
                                    metier.Value.SauvegardeParBlock(30, instructions.Value, instructions.Key.Split('-'));
                                }
                            }
                            break;
                        }
                    }
                    if (instructionsBons.Count > 0)
                    {
                        foreach (KeyValuePair<string, MetierMvt> metier in DicMetierMvt)
                        {
                            foreach (KeyValuePair<string, Instructions> instructions in instructionsBons)
                            {
                                if (instructions.Value.Count > 0)
                                {
                                    metier.Value.SauvegardeParBlock(30, instructions.Value, instructions.Key.Split('-'));
                                }
                            }
                            break;
                        }
                    }
                    foreach (KeyValuePair<string, MetierMvt> metier in DicMetierMvt)
                    {
                        metier.Value.Commit();
                    }
                }
                catch (CancelException)
                {
                    foreach (MetierMvt metier in DicMetierMvt.Values)
                    {
                        metier.RollBack();
                    }
                }
                catch
                {
                    foreach (MetierMvt metier in DicMetierMvt.Values)
                    {
                        metier.RollBack();
                    }
                    throw;
                }
            }
            catch (CancelException)
            {
                foreach (MetierMvt metier in DicMetierMvt.Values)
                {
                    metier.RollBack();
                }
            }
            catch
            {
                foreach (MetierMvt metier in DicMetierMvt.Values)
                {
                    metier.RollBack();
                }
                throw;
            }
        }
    }
}
