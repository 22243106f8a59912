/*
 * Imports transfer lines into movement documents and saves them all together. ImportationTransfert
 * sorts the lines by criteria key and groups them by CalculCleUniciteImport into the MetierMvt
 * documents held in DicMetierMvt. When a key first appears, the method creates and configures a
 * document for it; when a line's tag matches stored orders, that document is switched to an
 * order-linked type. Each line then sets per-size quantities, and a document is closed when the
 * criteria key changes or the loop ends. Afterwards every document is committed; on cancellation
 * or error every one is rolled back. The two AJour wrappers delegate to
 * ImportationTransfertAJourX, differing in mode flag, coefficient and preparation.
 */
using logger;

using LoadResources;



using RepCommon;
using RepCommon.Constantes;

using RepGestionBase;
using RepGestionBase.Replication;

using RepGestionSQL;

using RepMetier;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using TemplateObjet;

using static LoadResources.LoadPack;
using ManagedReports;

namespace norteRo.Metier.Mouvement
{
    public partial class MetierMvt : CMetier, IOptionOArondi
    {
        /// <summary>
        /// Importation d'une ligne de bon
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="DicLignes"></param>
        /// <param name="DicMetierMvt"></param>
        /// <param name="Libelle"></param>
        /// <param name="ListInsPlus"></param>
        public static void ImportationTransfert(RepGestionBase.ContexteMetier ContexteMetier, Dictionary<string, LigneTra> DicLignes, Dictionary<string, MetierMvt> DicMetierMvt, string Libelle, decimal Coef_Pa, TypeUniversalMvt TypeUniversalMvt = TypeUniversalMvt.Aucun, PolitiqueDeSaisie PolitiqueDeSaisie = PolitiqueDeSaisie.Aucune, Instructions ListInsPlus = null, ULog ULog = null, bool ClotureAuto = true, bool AutoCoef = false)
        {
            // Falls back to the context's log when no ULog is passed; this log goes to
            // ControlMetier and to the journal writing run on closing.
            ULog Log = ULog ?? ContexteMetier.Logs;
            ContexteMetier.ProgressTraitment.Stats.ClearSteps();
            ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(
                LoadPack.Translate("Pré-calcul du bon"),
                LoadPack.Translate("Préparation de la validation du bon"), true));
            ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(
                LoadPack.Translate("Enregistrement des données dans la base"), LoadPack.Translate("Enregistre les données des bons dans la base.\nAucune donnée ne sera réellement enregistrée avant la fin de cette opération"), true));
            // Starts step 0 with the total number of lines, counting skipped lines too.
            ContexteMetier.ProgressTraitment.Stats.ChangeToStep(0, DicLignes.Count);
            // hTagCde maps each order tag to every matching order number; hTagMAgasin maps it to
            // the shop of the first row read for that tag.
            Dictionary<string, List<long>> hTagCde = new Dictionary<string, List<long>>();
            Dictionary<string, long> hTagMAgasin = new Dictionary<string, long>();
            List<LigneTra> LigneTras = new List<LigneTra>();
            LigneTras.AddRange(DicLignes.Values);
            // Sorting puts lines with equal criteria keys next to each other, which the key-change
            // closing below relies on: keys B, A, B become A, B, B, so the document closes once
            // between A and B instead of twice.
            LigneTras.Sort((x, y) => CalculCleUniciteCritereImport(x).CompareTo(CalculCleUniciteCritereImport(y)));

            try
            {
                // These three values carry over between iterations; when a key change is detected,
                // MvtTra still refers to the previous line's document, which is the one closed.
                string LastCle = null;
                MetierMvt MvtTra = null;
                bool LignesOk = false;
                foreach (LigneTra ligneTra in LigneTras)
                {
                    // Checked once per line, so a cancel request takes effect between lines and
                    // lands in the outer CancelException handler.
                    ContexteMetier.ProgressTraitment.CancelCheck();
                    // A line with no sizes creates no document, adds no header and never triggers
                    // a close.
                    if (ligneTra.Tailles.Count == 0) continue;

                    // Only a document that actually received quantities is closed. LastCle holds
                    // the key of the last line that received quantities, so only a key change closes.
                    if (LignesOk && LastCle != CalculCleUniciteCritereImport(ligneTra))
                    {
                        MvtTra._ForceSauveEntete = true;
                        MvtTra.OnAvantSauvegarde(ContexteMetier);
                        MvtTra.BlockSauvegarde();
                        LignesOk = false;
                        LastCle = CalculCleUniciteCritereImport(ligneTra);
                    }
                    // Each order tag is looked up in the database only once; an empty tag never
                    // links to an order. A tag with no matching order gets an empty list and no
                    // shop, so the branch below does not treat it as linked.
                    if (ligneTra.TagCde != "")
                        if (!hTagCde.ContainsKey(ligneTra.TagCde))
                        {
                            hTagCde.Add(ligneTra.TagCde, new List<long>());
                            // Single quotes are doubled to keep the tag inside the SQL string
                            // literal; every returned order is added, but only the first row sets
                            // the shop.
                            ContexteMetier.SQLReader($"SELECT no_entcde, no_magasin FROM entcde WHERE tag = '{ligneTra.TagCde.Replace("'", "''")}'",
                                (SQLReaderResult data) =>
                                {
                                    hTagCde[ligneTra.TagCde].Add(data.DataReader.GetInt64(0));
                                    if (!hTagMAgasin.ContainsKey(ligneTra.TagCde))
                                        hTagMAgasin.Add(ligneTra.TagCde, data.DataReader.GetInt64(1));
                                });
                        }

                    // Lines sharing this key share one document; each further line only adds a
                    // header for its shop pair.
                    string key = CalculCleUniciteImport(ligneTra);
                    MvtTransfert mvtTransfert;
                    if (!DicMetierMvt.ContainsKey(key))
                    {
                        MagicNumber MvtTraNo1, MvtTraNo2;

                        // Only a tag that matched at least one order changes the document type and
                        // links orders.
                        if (ligneTra.TagCde != "" && hTagMAgasin.ContainsKey(ligneTra.TagCde))
                        {
                            // The type passed in overrides the line's own type unless it is Aucun.
                            TypeUniversalMvt tt = TypeUniversalMvt == TypeUniversalMvt.Aucun ? ligneTra.TypeUniversalMvt : TypeUniversalMvt;
                            switch (tt)
                            {
                                // Emission and reception types become EmissionVteCdeTra, linked to
                                // all orders of the tag, with the tag's shop as receiver.
                                case TypeUniversalMvt.EmissionTra:
                                case TypeUniversalMvt.EmissionVteTra:
                                case TypeUniversalMvt.ReceptionTra:
                                case TypeUniversalMvt.ReceptionAchTra:
                                    tt = TypeUniversalMvt.EmissionVteCdeTra;
                                    MvtTra = CreateMvt(ContexteMetier, tt);
                                    MvtTra.AddBonCde(ContexteMetier, hTagCde[ligneTra.TagCde].ToArray());
                                    MvtTra.SetMagasinReception(hTagMAgasin[ligneTra.TagCde]);
                                    break;
                                // Internal order and preparation types become PrepaVteCdeTra,
                                // linked the same way.
                                case TypeUniversalMvt.CommandInterne:
                                case TypeUniversalMvt.PrepaTra:
                                case TypeUniversalMvt.CommandInterneVte:
                                case TypeUniversalMvt.PrepaTraVte:
                                    tt = TypeUniversalMvt.PrepaVteCdeTra;
                                    MvtTra = CreateMvt(ContexteMetier, tt);
                                    MvtTra.AddBonCde(ContexteMetier, hTagCde[ligneTra.TagCde].ToArray());
                                    MvtTra.SetMagasinReception(hTagMAgasin[ligneTra.TagCde]);
                                    break;

                                // Any other type is created as is, without order links.
                                default:
                                    MvtTra = CreateMvt(ContexteMetier, tt);
                                    break;
                            }
                        }
                        else
                        {
                            MvtTra = CreateMvt(ContexteMetier, TypeUniversalMvt == TypeUniversalMvt.Aucun ? ligneTra.TypeUniversalMvt : TypeUniversalMvt);
                        }

                        // Clears the shop selection, then selects only the emitting and receiving
                        // shops of this line.
                        MvtTra.SetAllMagasins(false);
                        MvtTra.SetMagasins(Convert.ToInt64(ligneTra.No_MagasinE), true);
                        MvtTra.SetMagasins(Convert.ToInt64(ligneTra.No_MagasinR), true);
                        MvtTra.SetMvtEntCoefPa(Coef_Pa);
                        MvtTra.SetMvtEntDateValeur(ligneTra.DateTra);
                        MvtTra.SetMvtEntNoCollection(Convert.ToInt64(ligneTra.No_Collection));
                        MvtTra.SetMvtEntLibelle(Libelle);

                        if (PolitiqueDeSaisie != PolitiqueDeSaisie.Aucune)
                            MvtTra.SetMvtEntPolitiqueDeSaisie(PolitiqueDeSaisie);

                        // on informe l'entete de la politique de prix à appliquer
                        if (ligneTra.PolitiquePrixCession != -1)
                        {
                            MvtTra.SetMvtEntPolitiquePrixCession((PolitiquePrixCession)ligneTra.PolitiquePrixCession, ContexteMetier);
                        }
                        if (ligneTra.PolitiquePrixBoutique != -1)
                        {
                            MvtTra.SetMvtEntPolitiquePrixBoutique((PolitiquePrixBoutique)ligneTra.PolitiquePrixBoutique);
                        }
                        // AddEnteteTransfert yields one or two movement numbers; when the second
                        // is null, only the first gets the transfer tag.
                        MvtTra.AddEnteteTransfert(Convert.ToInt64(ligneTra.No_MagasinE), Convert.ToInt64(ligneTra.No_MagasinR), out MvtTraNo1, out MvtTraNo2);
                        MvtTra.SetMvtMagasinsTag(MvtTraNo1, ligneTra.TagTra);
                        if (MvtTraNo2 != null)
                            MvtTra.SetMvtMagasinsTag(MvtTraNo2, ligneTra.TagTra);

                        // premier passage
                        if (ControlMetier(MvtTra, Log, DicMetierMvt, ContexteMetier))
                            return;

                        MvtTra.SetAutoCoefficient(AutoCoef);
                        // The document is registered before its transaction opens, so the rollback
                        // and commit loops below reach it.
                        DicMetierMvt.Add(key, MvtTra);
                        // The close handler works on the document created here, held in its own
                        // variable. ClotureAuto is read when closing happens.
                        MetierMvt mvtCloture = MvtTra;
                        // Opens the document's transaction and hooks its closing event.
                        MvtTra.BeginTransation(ContexteMetier, true, true).InterContexteTransaction.EvCloture += (sender, e) => {
                            if (ClotureAuto)
                            {
                                // desactive le log
                                mvtCloture.SetValideMvt(ContexteMetier, false);
                                // force l'écriture journal
                                Dictionary<string, MetierMvt> dt = new Dictionary<string, MetierMvt>();
                                // EcritureJournalNegatif takes a dictionary, so the single
                                // document is wrapped in a one-entry one.
                                dt.Add("", mvtCloture);
                                EcritureJournalNegatif(ContexteMetier, true, dt, Log);
                            }
                        };

                    }
                    else
                    {
                        // An existing document receives another header for this shop pair, then
                        // SetCoefMvtMagasin recomputes its shop coefficients.
                        MvtTra = DicMetierMvt[key];
                        MagicNumber MvtTraNo1, MvtTraNo2;
                        MvtTra.AddEnteteTransfert(Convert.ToInt64(ligneTra.No_MagasinE), Convert.ToInt64(ligneTra.No_MagasinR), out MvtTraNo1, out MvtTraNo2);
                        MvtTra.SetMvtMagasinsTag(MvtTraNo1, ligneTra.TagTra);
                        if (MvtTraNo2 != null)
                            MvtTra.SetMvtMagasinsTag(MvtTraNo2, ligneTra.TagTra);
                        MvtTra.SetCoefMvtMagasin();
                    }

                    // A linked line receives this document's movement numbers only once, while its
                    // list is still empty.
                    if (ligneTra.LienLigneTra != null && ligneTra.LienLigneTra.No_MvtMagasinsLien.Count == 0)
                    {
                        ligneTra.LienLigneTra.No_MvtMagasinsLien.AddRange(MvtTra.GetMvtMagasinsMagicField());
                    }
                    MvtTra.AddLien(ligneTra.No_MvtMagasinsLien);

                    // LignesOk is false at the start of each run of lines with the same criteria
                    // key, so criteria are loaded once per run.
                    if (!LignesOk)
                        MvtTra.LoadCritMod(ContexteMetier, ligneTra.No_CritMod);

                    // Fetches the requested-quantity line for this shop pair and criteria; a null
                    // result sets nothing and leaves LignesOk unchanged.
                    mvtTransfert = MvtTra.GetTransfert(Convert.ToInt64(ligneTra.No_MagasinE),
                                                                            Convert.ToInt64(ligneTra.No_MagasinR),
                                                                            Convert.ToInt64(ligneTra.No_CritMod), MvtTransfert.TypeLigneAffiche.Demande);

                    if (mvtTransfert != null)
                    {
                        foreach (LigneTra.CTailles taille in ligneTra.Tailles.Values)
                        {
                            // Each size's quantity is written at its position index.
                            mvtTransfert.SetQuantite(ContexteMetier, taille.Ordre, taille.Qte);
                        }
                        LignesOk = true;
                        LastCle = CalculCleUniciteCritereImport(ligneTra);
                    }
                }

                // Closes the last document, because the loop closes a document only when the key
                // changes.
                if (LignesOk)
                {
                    MvtTra._ForceSauveEntete = true;
                    MvtTra.OnAvantSauvegarde(ContexteMetier);
                    MvtTra.BlockSauvegarde();
                }

                try
                {
                    if (ListInsPlus != null)
                    {
                        // Because of the break, SauvegardeParBlock (block size 30) runs only for
                        // the first document in enumeration order.
                        foreach (MetierMvt v in DicMetierMvt.Values)
                        {
                            var saveJobTypes = v.JobTypes;
                            try
                            {
                                v.SauvegardeParBlock(30, ListInsPlus, new string[0]); break;
                            }
                            finally
                            {
                                // JobTypes is restored in the finally block, whether the save
                                // succeeds or throws.
                                v.JobTypes = saveJobTypes;
                            }
                        }
                    }

                    foreach (MetierMvt v in DicMetierMvt.Values)
                    {
                        // Each document is committed only after every line has been processed and
                        // the optional save has run.
                        v.Commit();
                    }
                }
                catch (CancelException)
                {
                    // A cancel during saving or committing rolls every document back and is not
                    // rethrown.
                    foreach (MetierMvt v in DicMetierMvt.Values)
                    {
                        v.RollBack();
                    }
                }
                catch
                {
                    // Other errors roll back and rethrow; the outer handler then calls RollBack a
                    // second time on each document.
                    foreach (MetierMvt v in DicMetierMvt.Values)
                    {
                        v.RollBack();
                    }
                    throw;
                }
            }
            catch (CancelException)
            {
                // A cancel while lines are being processed rolls every registered document back,
                // and the caller gets no exception.
                foreach (MetierMvt v in DicMetierMvt.Values)
                {
                    v.RollBack();
                }
            }
            catch
            {
                foreach (MetierMvt v in DicMetierMvt.Values)
                {
                    // Rolls back every registered document, then rethrows the original error to
                    // the caller.
                    v.RollBack();
                }
                throw;
            }
        }


        public static void ImportationTransfertAJourCommande(RepGestionBase.ContexteMetier ContexteMetier, Dictionary<string, LigneTra> DicLignes, Dictionary<string, MetierMvt> DicMetierMvt, string Libelle, decimal Coef_Pa, List<long> BonCdes, bool Reliquat, bool Preparation, DateTime? DateValidite, Dictionary<string, RefErreur> DicModeleErreur, Instructions ListInsPlus = null, ULog ulog = null)
        {
            // Order mode: passes the given coefficient and preparation flag, and true as the mode
            // flag.
            ImportationTransfertAJourX(ContexteMetier, DicLignes, DicMetierMvt, Libelle, Coef_Pa, BonCdes, Reliquat, Preparation, DateValidite, ListInsPlus, ulog, true, DicModeleErreur);
        }

        public static void ImportationTransfertAJourTransfert(RepGestionBase.ContexteMetier ContexteMetier, Dictionary<string, LigneTra> DicLignes, Dictionary<string, MetierMvt> DicMetierMvt, string Libelle, List<long> BonTra, bool Reliquat, DateTime? DateValidite, Dictionary<string, RefErreur> DicModeleErreur, Instructions ListInsPlus = null, ULog ulog = null)
        {
            // Transfer mode: passes -1 as coefficient, false for preparation and false as the mode
            // flag.
            ImportationTransfertAJourX(ContexteMetier, DicLignes, DicMetierMvt, Libelle, -1, BonTra, Reliquat, false, DateValidite, ListInsPlus, ulog, false, DicModeleErreur);
        }
    }
}
