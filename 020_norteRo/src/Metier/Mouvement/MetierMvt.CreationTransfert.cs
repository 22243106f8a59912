/*
 * Builds and loads transfer movements between stores. LectureBonMaj reads the remaining quantities
 * of order headers into LigneTra lines, grouped by criterion and store pair. CreateTransfert and
 * AjoutTailleTranfert turn those lines into MetierMvt objects, sharing one MetierMvt per
 * CalculCleUnicite key through the DicMetierMvt dictionary the caller passes in. Each new
 * MetierMvt begins a transaction when it is created, and once quantities are applied,
 * OnAvantSauvegarde then BlockSauvegarde are called. Row updates and link inserts are not run
 * here; they are queued as Instructions under a store key for the caller. The static loaders and
 * CreateMvt overloads build MetierMvt instances from the database or from a movement type.
 */
using logger;
using Npgsql;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using RepMetier;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace norteRo.Metier.Mouvement
{
    public partial class MetierMvt : RepMetier.CMetier, IOptionOArondi
    {
        /// <summary>
        /// Splits the still-unallocated total qtetotal against one ordered size taillecde.Qte. It
        /// returns the moved quantity in mvt, the quantity credited to the order in mvtcde, and a
        /// leftover in a. It updates qtetotal and taillecde.Qte in place so the next call sees what
        /// remains. Comparisons use absolute values, so negative quantities are matched by
        /// magnitude.
        /// </summary>
        private static void CalculMiseAJour(bool Reliquat, LigneTra.CTailles taillecde, int fin, ref int qtetotal, ref int mvt, ref int mvtcde, ref int a)
        {
            // With fin <= 0 this is the last size, so the whole remaining total goes here even
            // beyond the order. For example, qtetotal=7 and Qte=5 give mvt=7, mvtcde=5, and both
            // counters become 0.
            if (fin <= 0 && Math.Abs(qtetotal) >= Math.Abs(taillecde.Qte))
            {
                mvt = qtetotal;
                mvtcde = taillecde.Qte;
                a = 0;
                qtetotal = 0;
                taillecde.Qte = 0;
            }
            else if (Math.Abs(qtetotal) >= Math.Abs(taillecde.Qte))
            {
                // Not the last size, so only the ordered amount is taken. For example, qtetotal=7
                // and Qte=5 give mvt=5, mvtcde=5 and qtetotal=2, which carries over to the next
                // size.
                qtetotal = qtetotal - taillecde.Qte;
                mvt = taillecde.Qte;
                mvtcde = taillecde.Qte;
                a = 0;
                taillecde.Qte = 0;
            }
            else if (Math.Abs(qtetotal) > 0)
            {
                // The total covers only part of the size. For example, qtetotal=3 and Qte=5 give
                // mvt=mvtcde=3, Qte=2 and qtetotal=0.
                mvt = qtetotal;
                mvtcde = qtetotal;
                taillecde.Qte -= qtetotal;
                qtetotal = 0;
                // With Reliquat the unserved 2 stay on the order and a is 0; otherwise the 2 are
                // reported in a.
                if (Reliquat)
                    a = 0;
                else
                    a = taillecde.Qte;
            }
            else
            {
                // Nothing left to allocate. With Reliquat the size keeps its full Qte; otherwise
                // the whole Qte is moved into a and Qte becomes 0.
                if (Reliquat)
                {
                    mvt = 0;
                    mvtcde = 0;
                    a = 0;
                }
                else
                {
                    mvt = 0;
                    mvtcde = 0;
                    a = taillecde.Qte;
                    taillecde.Qte = 0;
                }
            }
        }

        /// <summary>
        /// Counts, for each size Ordre, how many size entries carry it across all lines. For
        /// example, lines with sizes {1,2} and {1} give {1:2, 2:1}.
        /// </summary>
        private static Dictionary<int, int> CleTaille(Dictionary<long, LigneTra> DicCde)
        {
            Dictionary<int, int> DicTaille = new Dictionary<int, int>();
            foreach (LigneTra ligne in DicCde.Values)
            {
                foreach (LigneTra.CTailles Taille in ligne.Tailles.Values)
                {
                    if (!DicTaille.ContainsKey(Taille.Ordre))
                    {
                        DicTaille.Add(Taille.Ordre, 1);
                    }
                    else
                    {
                        DicTaille[Taille.Ordre] += 1;
                    }
                }
            }
            return DicTaille;
        }

        /// <summary>
        /// Reads the detail rows of the given mvtmagasin ids and fills two caller-owned
        /// dictionaries. dicEnteteParMag maps a store to its mvtmagasin ids. dicCde maps
        /// "critmod-emitter-receiver" to LigneTra lines keyed by mvtmagasin, with one CTailles per
        /// detail row.
        /// </summary>
        private static void LectureBonMaj(ContexteMetier ContexteMetier, Dictionary<string, Dictionary<long, LigneTra>> dicCde, Dictionary<long, HashSet<long>> dicEnteteParMag, DateTime? DateValidite, List<long> BonCdes)
        {
            StringBuilder SBSql = new StringBuilder();
            // For typeent given as hex 80, which is the 128 in the WHERE clause, store and linked
            // store are swapped. This puts the emitter always in column 2 and the receiver always
            // in column 3.
            SBSql.Append("SELECT l.no_critmod, mm.no_mvtmagasin, CASE WHEN mm.typeent = x'80'::int THEN mm.no_magasinlien ELSE ");
            SBSql.Append(" mm.no_magasin END, CASE WHEN mm.typeent = x'80'::int THEN mm.no_magasin ELSE ");
            SBSql.Append(" mm.no_magasinlien END, ");
            // Column 5 is the quantity still open on the order: ordered minus already moved minus
            // qt_a. The reader below depends on this column order, up to index 21.
            SBSql.Append("lt.ordre, d.qt_cde - d.qt_mvtcde - d.qt_a, d.pcf, d.paht, d.pvttc, d.manuel, d.tarification, d.no_mvtdet, mm.no_collection, mm.soustype, d.pvht, e.politiqueprixcession, e.politiqueprixboutique, a.no_libtaille, c.pm, mm.no_magasin, mm.coef_pa, mm.datevaleur ");
            SBSql.Append("FROM mvtmagasin AS mm ");
            SBSql.Append("LEFT JOIN mvtent AS e ON(mm.no_mvtent = e.no_mvtent) ");
            SBSql.Append("LEFT JOIN mvtlig AS l ON(mm.no_mvtmagasin = l.no_mvtmagasin) ");
            SBSql.Append("LEFT JOIN mvtdet AS d ON(d.no_mvtlig = l.no_mvtlig) ");
            SBSql.Append("LEFT JOIN article AS a ON(d.no_article = a.no_article) ");
            SBSql.Append("LEFT JOIN libtaille AS lt ON(a.no_libtaille = lt.no_libtaille) ");
            SBSql.Append("LEFT JOIN critmod AS c ON(l.no_critmod = c.no_critmod) ");
            // Only types 32 and 128 are read. Ordering by code_ligne sets the order in which lines
            // and sizes are added.
            SBSql.AppendFormat("WHERE mm.no_mvtmagasin IN({0}) and (typeent = 32 or typeent = 128) ORDER BY l.code_ligne", StringSQL.GenerationIN(BonCdes));

            ContexteMetier.SQLReader(SBSql.ToString(), delegate (SQLReaderResult SqlDataResult)
            {
                long No_CritMod = SqlDataResult.DataReader.GetInt64(0);
                long No_MvtMagasin = SqlDataResult.DataReader.GetInt64(1);
                long No_MagasinE = SqlDataResult.DataReader.GetInt64(2);
                long No_MagasinR = SqlDataResult.DataReader.GetInt64(3);
                int ordre = SqlDataResult.DataReader.GetInt32(4);
                long No_Magasin = SqlDataResult.DataReader.GetInt64(19);
                decimal coef_pa = SqlDataResult.DataReader.GetDecimal(20);
                // This grouping uses the raw mm.no_magasin (column 19), not the swapped emitter or
                // receiver.
                if (!dicEnteteParMag.ContainsKey(No_Magasin))
                {
                    dicEnteteParMag.Add(No_Magasin, new HashSet<long>());
                }
                if (!dicEnteteParMag[No_Magasin].Contains(No_MvtMagasin))
                {
                    dicEnteteParMag[No_Magasin].Add(No_MvtMagasin);
                }
                TypeUniversalMvt typeUniversalMvt = (TypeUniversalMvt)SqlDataResult.DataReader.GetInt32(13);
                // Lines with the same criterion and the same emitter/receiver pair share a key.
                // Inside that key, each mvtmagasin gets its own LigneTra.
                string key = string.Format("{0}-{1}-{2}", No_CritMod, No_MagasinE, No_MagasinR);
                if (!dicCde.ContainsKey(key))
                {
                    dicCde.Add(key, new Dictionary<long, LigneTra>());
                }
                LigneTra LigneTra = null;
                // Header-level fields are taken from the first row seen for this mvtmagasin; later
                // rows only add sizes.
                if (!dicCde[key].ContainsKey(No_MvtMagasin))
                {
                    LigneTra = new LigneTra();
                    LigneTra.No_CritMod = No_CritMod.ToString();
                    LigneTra.TypeUniversalMvt = typeUniversalMvt;
                    LigneTra.No_MagasinE = No_MagasinE.ToString();
                    LigneTra.No_MagasinR = No_MagasinR.ToString();
                    LigneTra.Coef_Pa = coef_pa;
                    LigneTra.No_Collection = SqlDataResult.DataReader.GetInt64(12).ToString();
                    LigneTra.No_MvtMagasin = No_MvtMagasin;
                    LigneTra.PolitiquePrixBoutique = SqlDataResult.DataReader.GetInt32(16);
                    LigneTra.PolitiquePrixCession = SqlDataResult.DataReader.GetInt32(15);
                    LigneTra.Pm = SqlDataResult.DataReader.GetBoolean(18);
                    // A supplied DateValidite overrides the header's datevaleur for every line.
                    LigneTra.DateTra = !DateValidite.HasValue ? SqlDataResult.DataReader.GetDateTime(21) : DateValidite.Value;
                    dicCde[key].Add(No_MvtMagasin, LigneTra);
                }
                else
                {
                    LigneTra = dicCde[key][No_MvtMagasin];
                }
                // Each detail row becomes one size, keyed by its ordre as text.
                LigneTra.CTailles LigneTaille = new LigneTra.CTailles(ordre);
                LigneTaille.Qte = SqlDataResult.DataReader.GetInt32(5);
                LigneTaille.Pa_hcE = SqlDataResult.DataReader.GetDecimal(6);
                LigneTaille.PaE = SqlDataResult.DataReader.GetDecimal(7);
                LigneTaille.PvE = SqlDataResult.DataReader.GetDecimal(8);
                LigneTaille.PvHt = SqlDataResult.DataReader.GetDecimal(14);
                LigneTaille.Manuel = SqlDataResult.DataReader.GetInt32(9);
                LigneTaille.Tarification = SqlDataResult.DataReader.GetInt32(10);
                LigneTaille.No_LibTaille = SqlDataResult.DataReader.GetInt64(17);
                LigneTaille.No_MvtDet = SqlDataResult.DataReader.GetInt64(11);
                LigneTra.Tailles.Add(ordre.ToString(), LigneTaille);
            });
        }


        /// <summary>
        /// Queues the update of one size of an existing transfer. The MetierMvt for the line's key
        /// is loaded once from the database and cached in DicMetierMvt. The quantity itself is
        /// applied through instructions added to dicInsParmagasin.
        /// </summary>
        private static void AjoutTailleTranfert(ContexteMetier ContexteMetier, string No_MvtMagasin, LigneTra LigneTra, Dictionary<string, MetierMvt> DicMetierMvt, int ordre, int qte, Dictionary<string, Instructions> dicInsParmagasin, bool OptionsModificationEmetteur)
        {
            // A zero quantity produces neither a load nor an instruction.
            if (qte == 0)
                return;
            string NoMagCli = "";
            string NoMagSrc = "";
            NoMagSrc = LigneTra.No_MagasinE;
            NoMagCli = LigneTra.No_MagasinR;
            string cleunicite = CalculCleUnicite(LigneTra);
            MetierMvt MetierTransfert = null;
            if (!DicMetierMvt.ContainsKey(cleunicite))
            {
                // First use of this key loads the header, limited to this mvtmagasin and its
                // mirror row. It then begins a transaction that stays open for later calls sharing
                // the key.
                MetierTransfert = LoadFromMetierMvtMagasinSeulement(ContexteMetier, No_MvtMagasin);
                DicMetierMvt.Add(cleunicite, MetierTransfert);
                MetierTransfert.BeginTransation(ContexteMetier, true, true);
            }
            else
            {
                MetierTransfert = DicMetierMvt[cleunicite];
            }
            MetierTransfert.LoadCritMod(ContexteMetier, LigneTra.No_CritMod);
            MvtTransfert MvtTransfert = MetierTransfert.GetTransfert(Convert.ToInt64(NoMagSrc), Convert.ToInt64(NoMagCli), Convert.ToInt64(LigneTra.No_CritMod), MvtTransfert.TypeLigneAffiche.Demande);
            if (MvtTransfert != null)
            {
                MvtPrixTra PrixTra = MetierTransfert.GetPrixTra(Convert.ToInt64(NoMagSrc), Convert.ToInt64(NoMagCli), Convert.ToInt64(LigneTra.No_CritMod));
                norteRo.Metier.Mouvement.MetierMvt.LigneTra.CTailles Taille = LigneTra.Tailles[ordre.ToString()];
                MagicNumber Emetteur, Reseption;
                // Size ordre is set to 1 with flag true, and this call yields the magic numbers of
                // the emitter and receiver detail rows. The real quantity qte is written only by
                // the queued updates below.
                MvtTransfert.SetQuantite(ContexteMetier, ordre, 1, true, out Emetteur, out Reseption);
                // For these sale and retrocession subtypes, a size whose Manuel has bit 2 set
                // carries its own PvHt into the boutique price.
                switch (MetierTransfert.GetMvtEntSousTypeConfiguration())
                {
                    case TypeUniversalMvt.CommandInterneVte:
                    case TypeUniversalMvt.PrepaTraVte:
                    case TypeUniversalMvt.PrepaVteCdeTra:
                    case TypeUniversalMvt.EmissionVteTra:
                    case TypeUniversalMvt.EmissionVteCdeTra:
                    case TypeUniversalMvt.ReceptionAchTra:
                    case TypeUniversalMvt.ReceptionAchCdeTra:
                    case TypeUniversalMvt.Retrocession:
                    case TypeUniversalMvt.RetrocessionAvoir:
                        if ((Taille.Manuel & 2) == 2)
                            PrixTra.PvBoutiqueHT = Taille.PvHt;
                        break;
                }
                // The header save is forced and the pre-save step runs before further saves are
                // blocked. This same sequence ends CreateTransfert.
                MetierTransfert._ForceSauveEntete = true;
                MetierTransfert.OnAvantSauvegarde(ContexteMetier);
                MetierTransfert.BlockSauvegarde();

                // The receiver row gets qt_cde set to 0 and qte applied to qt_mvt with the '+'
                // operator.
                AddIns(dicInsParmagasin, NoMagCli, new InsUpdateMagic("mvtdet", new Field[] { new Field("qt_cde", 0), new UField("qt_mvt", qte, "+", "") }, Reseption));
                // The emitter row always gets an update that sets qt_cde to 0. The quantity is
                // applied only when OptionsModificationEmetteur is set; otherwise it applies 0.
                if (OptionsModificationEmetteur)
                {
                    AddIns(dicInsParmagasin, NoMagSrc, new InsUpdateMagic("mvtdet", new Field[] { new Field("qt_cde", 0), new UField("qt_mvt", qte, "+", "") }, Emetteur));
                }
                else
                {
                    AddIns(dicInsParmagasin, NoMagSrc, new InsUpdateMagic("mvtdet", new Field[] { new Field("qt_cde", 0), new UField("qt_mvt", 0, "+", "") }, Emetteur));
                }
            }
        }

        /// <summary>
        /// Groups instructions per store number, creating the list the first time a store is seen.
        /// </summary>
        private static void AddIns(Dictionary<string, Instructions> dicInsParmagasin, string No_Magasin, Instruction Instruction)
        {
            if (!dicInsParmagasin.ContainsKey(No_Magasin))
            {
                dicInsParmagasin.Add(No_Magasin, new Instructions());
            }
            dicInsParmagasin[No_Magasin].Add(Instruction);
        }

        /// <summary>
        ///     Creation d'un mouvement de transfert
        /// </summary>
        /// <param name="ContexteMetier">contexte metier</param>
        /// <param name="DicLignes">le dictionnaire de la cde:cle=concat magavecscritere vals=lignetra</param>
        /// <param name="ulog">le logger</param>
        /// <param name="Libelle">le libelle</param>
        /// <param name="Preparation">bool pource si on est en preparation ou en emissionetquesictrav</param>
        private static void CreateTransfert(ContexteMetier ContexteMetier, Dictionary<string, LigneTra> DicLignes, ULog ulog, Dictionary<string, HashSet<long>> Diclienlien, decimal Coef_Pa, string Libelle, bool Preparation, Dictionary<string, Instructions> DicInsParmagasin, Dictionary<string, MetierMvt> DicMetierMvt)
        {
            // Each LigneTra with at least one size is applied to the MetierMvt for its key, which
            // is created on first use. If ControlMetier rejects a new movement, the whole loop
            // stops and every cached movement is rolled back.
            foreach (LigneTra LigneTra in DicLignes.Values)
            {
                // Gives the user a chance to cancel between lines.
                ContexteMetier.ProgressTraitment.CancelCheck();
                if (LigneTra.Tailles.Count > 0)
                {
                    String NoMagSrc = "";
                    String NoMagCli = "";
                    NoMagSrc = LigneTra.No_MagasinE;
                    NoMagCli = LigneTra.No_MagasinR;
                    string cleunicite = CalculCleUnicite(LigneTra);
                    MetierMvt Mvt = null;
                    // A new movement is built only for a key not yet in DicMetierMvt. Lines
                    // sharing emitter, receiver, collection, date and tag therefore go into one
                    // movement.
                    if (!DicMetierMvt.ContainsKey(cleunicite))
                    {
                        switch (LigneTra.TypeUniversalMvt)
                        {
                            case TypeUniversalMvt.CommandInterne:
                            case TypeUniversalMvt.CommandInterneVte:
                            case TypeUniversalMvt.PrepaTra:
                            case TypeUniversalMvt.PrepaTraVte:
                            case TypeUniversalMvt.PrepaVteCdeTra:
                                // Plain types (CommandInterne or PrepaTra) with Coef_Pa of 1 or -1
                                // give a plain transfer. Any other coefficient or a sale type
                                // gives the sale variant. For example, PrepaTra with Coef_Pa 1.2
                                // in preparation gives PrepaTraVte.
                                if (Preparation)
                                {
                                    if ((LigneTra.TypeUniversalMvt == TypeUniversalMvt.CommandInterne || LigneTra.TypeUniversalMvt == TypeUniversalMvt.PrepaTra)
                                        && (Coef_Pa == 1 || Coef_Pa == -1))
                                    {
                                        Mvt = CreateMvt(ContexteMetier, TypeUniversalMvt.PrepaTra);
                                    }
                                    else
                                    {
                                        Mvt = CreateMvt(ContexteMetier, TypeUniversalMvt.PrepaTraVte);
                                    }
                                }
                                else
                                {
                                    if ((LigneTra.TypeUniversalMvt == TypeUniversalMvt.CommandInterne || LigneTra.TypeUniversalMvt == TypeUniversalMvt.PrepaTra)
                                        && (Coef_Pa == 1 || Coef_Pa == -1))
                                    {
                                        Mvt = CreateMvt(ContexteMetier, TypeUniversalMvt.EmissionTra);
                                    }
                                    else
                                    {
                                        Mvt = CreateMvt(ContexteMetier, TypeUniversalMvt.EmissionVteTra);
                                    }
                                }
                                break;
                            // Both return types produce an EmissionRet movement.
                            case TypeUniversalMvt.EmissionRet:
                            case TypeUniversalMvt.ReceptionRet:
                                Mvt = CreateMvt(ContexteMetier, TypeUniversalMvt.EmissionRet);
                                break;
                            default:
                                // Here only exactly 1 counts as plain; -1 gives EmissionVteTra.
                                if (Coef_Pa == 1)
                                    Mvt = CreateMvt(ContexteMetier, TypeUniversalMvt.EmissionTra);
                                else
                                    Mvt = CreateMvt(ContexteMetier, TypeUniversalMvt.EmissionVteTra);
                                break;
                        }
                        // Only the two stores of the transfer are enabled on the movement.
                        Mvt.SetAllMagasins(false);
                        Mvt.SetMagasins(Convert.ToInt64(NoMagSrc), true);
                        Mvt.SetMagasins(Convert.ToInt64(NoMagCli), true);
                        // A coefficient of 0 or below falls back to the coefficient read from the
                        // line's header.
                        if (Coef_Pa > 0)
                            Mvt.SetMvtEntCoefPa(Coef_Pa);
                        else
                            Mvt.SetMvtEntCoefPa(LigneTra.Coef_Pa);
                        Mvt.SetMvtEntDateValeur(LigneTra.DateTra);
                        Mvt.SetMvtEntNoCollection(Convert.ToInt64(LigneTra.No_Collection));
                        Mvt.SetMvtEntLibelle(Libelle);
                        // -1 means no policy was read, so the movement keeps its own default.
                        if (LigneTra.PolitiquePrixCession != -1)
                            Mvt.SetMvtEntPolitiquePrixCession((PolitiquePrixCession)LigneTra.PolitiquePrixCession, ContexteMetier);
                        if (LigneTra.PolitiquePrixBoutique != -1)
                            Mvt.SetMvtEntPolitiquePrixBoutique((PolitiquePrixBoutique)LigneTra.PolitiquePrixBoutique);
                        MagicNumber ACreer;
                        MagicNumber ACreerLien;
                        // Creates the transfer header and returns the magic number of the row to
                        // create. When a linked row is also created, its magic number comes back
                        // in ACreerLien, otherwise null.
                        Mvt.AddEnteteTransfert(Convert.ToInt64(NoMagSrc), Convert.ToInt64(NoMagCli), out ACreer, out ACreerLien);
                        Mvt.SetMvtMagasinsTag(ACreer, LigneTra.TagTra);
                        if (ACreerLien != null)
                        {
                            Mvt.SetMvtMagasinsTag(ACreerLien, LigneTra.TagTra);
                        }
                        // Diclienlien uses the same "critmod-emitter-receiver" format as the
                        // dicCde keys in LectureBonMaj.
                        string cleLien = string.Format("{0}-{1}-{2}", LigneTra.No_CritMod, NoMagSrc, NoMagCli);
                        if (Diclienlien.ContainsKey(cleLien))
                        {
                            string cleLienMag = string.Format("{0}-{1}", NoMagSrc, NoMagCli);
                            if (!DicInsParmagasin.ContainsKey(cleLienMag))
                            {
                                DicInsParmagasin.Add(cleLienMag, new Instructions());
                            }
                            foreach (long t in Diclienlien[cleLien])
                            {
                                // Each referenced mvtmagasin t is linked to the new header through
                                // its magic number. These inserts are queued under an
                                // "emitter-receiver" key, not under the single store number that
                                // AddIns uses.
                                DicInsParmagasin[cleLienMag].Add(new InstInsertLienMagic("mvtmagasinlien", new Field[] { new MagicField("no_mvtmagasinvers", "", ACreer.Magic), new Field("no_mvtmagasinref", t) }, false));
                                if (ACreerLien != null)
                                {
                                    DicInsParmagasin[cleLienMag].Add(new InstInsertLienMagic("mvtmagasinlien", new Field[] { new MagicField("no_mvtmagasinvers", "", ACreerLien.Magic), new Field("no_mvtmagasinref", t) }, false));
                                }
                            }
                        }

                        // Checked before the new movement is cached. On error every cached
                        // movement, this one included, is rolled back and the method returns.
                        if (ControlMetier(Mvt, ulog, DicMetierMvt, ContexteMetier))
                        {
                            return;
                        }

                        DicMetierMvt.Add(cleunicite, Mvt);
                        Mvt._ForceSauveEntete = true;
                        // When the transaction closes, the movement is marked not valid through
                        // SetValideMvt(false).
                        Mvt.BeginTransation(ContexteMetier, true, true).InterContexteTransaction.EvCloture += (sender, e) =>
                         {
                             Mvt.SetValideMvt(ContexteMetier, false);
                         };
                    }
                    else
                    {
                        Mvt = DicMetierMvt[cleunicite];
                    }
                    Mvt.LoadCritMod(ContexteMetier, LigneTra.No_CritMod);
                    MvtTransfert MvtTransfert = Mvt.GetTransfert(Convert.ToInt64(NoMagSrc), Convert.ToInt64(NoMagCli), Convert.ToInt64(LigneTra.No_CritMod), MvtTransfert.TypeLigneAffiche.Demande);
                    if (MvtTransfert != null)
                    {
                        MvtPrixTra PrixTra = Mvt.GetPrixTra(Convert.ToInt64(NoMagSrc), Convert.ToInt64(NoMagCli), Convert.ToInt64(LigneTra.No_CritMod));
                        foreach (norteRo.Metier.Mouvement.MetierMvt.LigneTra.CTailles Taille in LigneTra.Tailles.Values)
                        {
                            // Only the first size is inspected because of the unconditional break.
                            // Its Manuel bit 2 makes the selling price manual in preparation, or
                            // the cost price manual otherwise.
                            if ((Taille.Manuel & 2) == 2)
                            {
                                if (Preparation)
                                    Mvt.SetPvManuel(true);
                                else
                                    Mvt.SetPcManuel(true);
                            }
                            break;
                        }
                        // Zero quantities are skipped. All sizes share one PrixTra, so the PvHt of
                        // the last non-zero size is the one kept.
                        foreach (norteRo.Metier.Mouvement.MetierMvt.LigneTra.CTailles Taille in LigneTra.Tailles.Values)
                        {
                            if (Taille.Qte != 0)
                            {
                                MvtTransfert.SetQuantite(ContexteMetier, Taille.Ordre, Taille.Qte);
                                if (!Preparation)
                                    PrixTra.PVMagE = Taille.PvHt;
                                else
                                    PrixTra.PvBoutiqueHT = Taille.PvHt;
                            }
                        }
                        Mvt._ForceSauveEntete = true;
                        Mvt.OnAvantSauvegarde(ContexteMetier);
                        Mvt.BlockSauvegarde();
                    }
                }
            }
        }

        /// <summary>
        /// Returns true and rolls back and clears every cached movement if ListCheckData reports
        /// any error. Only the first error is logged. With a null ulog no check is made and the
        /// result is false.
        /// </summary>
        private static bool ControlMetier(MetierMvt MetierMvt, ULog ulog, Dictionary<string, MetierMvt> DicMetierMvt, ContexteMetier ContexteMetier)
        {
            if (ulog != null)
            {
                foreach (int er in MetierMvt.ListCheckData(ContexteMetier))
                {
                    ulog.Warning(MetierMvt.DescriptionError(er));
                    foreach (MetierMvt m in DicMetierMvt.Values)
                    {
                        m.RollBack();
                    }
                    DicMetierMvt.Clear();
                    return true;
                }
            }
            return false;
        }

        private static string CalculCleUniciteImport(LigneTra ligneTra)
        {
            // Only arguments 2 to 4 are used, so the two stores are absent from this key. The date
            // uses the short "d" format of the current culture.
            return string.Format("{2}-{3:d}-{4}", ligneTra.No_MagasinE, ligneTra.No_MagasinR, ligneTra.No_Collection, ligneTra.DateTra, ligneTra.TagTra);
        }

        private static string CalculCleUnicite(LigneTra ligneTra)
        {
            // Groups movements by emitter, receiver, collection, short date and tag. For example,
            // stores 12 and 34, collection 5 and tag T give "12-34-5-", the short date, then "-T".
            return string.Format("{0}-{1}-{2}-{3:d}-{4}", ligneTra.No_MagasinE, ligneTra.No_MagasinR, ligneTra.No_Collection, ligneTra.DateTra, ligneTra.TagTra);
        }

        private static string CalculCleUniciteCritereImport(LigneTra ligneTra)
        {
            // Same key as the import key, with the criterion added last.
            return string.Format("{2}-{3:d}-{4}-{5}", ligneTra.No_MagasinE, ligneTra.No_MagasinR, ligneTra.No_Collection, ligneTra.DateTra, ligneTra.TagTra, ligneTra.No_CritMod);
        }

        private static string CalculCleUniciteCritere(LigneTra ligneTra)
        {
            // Same as CalculCleUnicite with the criterion appended, giving one key per criterion
            // inside a movement.
            return string.Format("{0}-{1}-{2}-{3:d}-{4}-{5}", ligneTra.No_MagasinE, ligneTra.No_MagasinR, ligneTra.No_Collection, ligneTra.DateTra, ligneTra.TagTra, ligneTra.No_CritMod);
        }

        /// <summary>
        /// Builds a price-grouping key from the first size only. A Manuel value that matches no
        /// listed combination, or a line with no sizes, yields an empty string.
        /// </summary>
        private static string CalculClePrix(LigneTra LigneTra)
        {
            string cleunicite = "";
            foreach (norteRo.Metier.Mouvement.MetierMvt.LigneTra.CTailles Taille in LigneTra.Tailles.Values)
            {
                // Manuel is read as SaisiePrix flags. The combined cases key on both cost and
                // selling price and ignore the policies.
                switch ((SaisiePrix)Taille.Manuel)
                {
                    case SaisiePrix.Auto:
                        cleunicite = string.Format("Auto{0}-{1}-{2}", LigneTra.PolitiquePrixBoutique, LigneTra.PolitiquePrixCession, Taille.Tarification);
                        break;
                    case SaisiePrix.FixePc:
                        cleunicite = string.Format("FixePc{0}-{1}", LigneTra.PolitiquePrixBoutique, Taille.PaR);
                        break;
                    case SaisiePrix.FixePv:
                        cleunicite = string.Format("FixePv{0}-{1}", LigneTra.PolitiquePrixCession, Taille.PvR);
                        break;
                    case SaisiePrix.FixePvDepot:
                        cleunicite = string.Format("FixePvDepot{0}-{1}", LigneTra.PolitiquePrixCession, Taille.PvR);
                        break;
                    case SaisiePrix.FixePc | SaisiePrix.FixePv:
                        cleunicite = string.Format("FixePcFixePv{0}-{1}", Taille.PaR, Taille.PvR);
                        break;
                    case SaisiePrix.FixePc | SaisiePrix.FixePvDepot:
                        cleunicite = string.Format("FixePcFixePvDepot{0}-{1}", Taille.PaR, Taille.PvR);
                        break;
                }
                break;
            }
            return cleunicite;
        }

        /// <summary>
        /// Turns an id string into plain invariant digits, or "NULL" if it does not parse. A
        /// comparison with NULL then selects no row.
        /// </summary>
        private static string EntierSQL(string Valeur)
        {
            long Nombre;
            return long.TryParse(Valeur, out Nombre) ? Nombre.ToString(CultureInfo.InvariantCulture) : "NULL";
        }

        /// <summary>
        /// Doubles single quotes and maps null to empty text for use inside the quoted literals
        /// below.
        /// </summary>
        private static string TexteSQL(string Valeur)
        {
            return (Valeur ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Loads one whole header with all its store rows. The stores are loaded before and after
        /// Load, with the flags changed between the two calls.
        /// </summary>
        public static MetierMvt LoadFromMetierMvtEnt(ContexteMetier Contexte, string No_MvtEnt)
        {
            MetierMvt MetierUniversel = new MetierMvt(Contexte.UserParams, TypeRealMvt.Aucune);
            MetierUniversel.LoadMagasins(Contexte, false, true);
            MetierUniversel.Load(Contexte,
            new ChampWhere("mvtent",
            string.Format("mvtent.no_mvtent = {0}", EntierSQL(No_MvtEnt))));
            MetierUniversel.LoadMagasins(Contexte, false, false);
            return MetierUniversel;
        }

        /// <summary>
        /// Finds the header through one of its mvtmagasin rows and loads all of its store rows.
        /// </summary>
        public static MetierMvt LoadFromMetierMvtMagasin(ContexteMetier Contexte, string No_MvtMagasin)
        {
            MetierMvt MetierUniversel = new MetierMvt(Contexte.UserParams, TypeRealMvt.Aucune);
            MetierUniversel.LoadMagasins(Contexte, false, true);
            MetierUniversel.Load(Contexte,
            new ChampWhere("mvtent",
            string.Format("mvtent.no_mvtent = (SELECT no_mvtent FROM mvtmagasin WHERE no_mvtmagasin = {0})", EntierSQL(No_MvtMagasin))));
            MetierUniversel.LoadMagasins(Contexte, false, false);
            return MetierUniversel;
        }

        /// <summary>
        /// Loads the header of one mvtmagasin but restricts store rows to that row and its mirror.
        /// The mirror is in the same header, has store and linked store swapped, and has the
        /// opposite sens. For example, store 1 linked to 2 with sens 1 pairs with store 2 linked to
        /// 1 with sens -1.
        /// </summary>
        public static MetierMvt LoadFromMetierMvtMagasinSeulement(ContexteMetier Contexte, string No_MvtMagasin)
        {
            MetierMvt MetierUniversel = new MetierMvt(Contexte.UserParams, TypeRealMvt.Aucune);
            MetierUniversel.LoadMagasins(Contexte, false, true);
            MetierUniversel.Load(Contexte,
            new ChampWhere("mvtent",
                string.Format("mvtent.no_mvtent = (SELECT no_mvtent FROM mvtmagasin WHERE no_mvtmagasin = {0})", EntierSQL(No_MvtMagasin))),
            new ChampWhere("mvtmagasin",
            string.Format("mvtmagasin.no_mvtmagasin = {0} OR mvtmagasin.no_mvtmagasin IN(SELECT m2.no_mvtmagasin FROM mvtmagasin AS m LEFT JOIN mvtmagasin As m2 ON(m2.no_mvtent = m.no_mvtent AND m.no_magasin = m2.no_magasinlien AND m.no_magasinlien = m2.no_magasin AND m2.sens = -m.sens) WHERE m.no_mvtmagasin = {0})", EntierSQL(No_MvtMagasin))));
            MetierUniversel.LoadMagasins(Contexte, false, false);
            return MetierUniversel;
        }

        /// <summary>
        /// Same restricted load as LoadFromMetierMvtMagasinSeulement, but the row is found by tag.
        /// </summary>
        public static MetierMvt LoadFromMetierMvtTag(ContexteMetier Contexte, string Tag)
        {
            MetierMvt MetierUniversel = new MetierMvt(Contexte.UserParams, TypeRealMvt.Aucune);
            MetierUniversel.LoadMagasins(Contexte, false, true);
            long cpt = 0;
            Contexte.SQLReader(
            string.Format("SELECT count(*) FROM mvtmagasin WHERE tag = '{0}'", TexteSQL(Tag)),
            delegate(SQLReaderResult data)
            {
                cpt = data.DataReader.GetInt64(0);
            });
            // Returns null unless exactly one row has this tag. Otherwise the scalar subquery
            // below would return NULL or fail on multiple rows in PostgreSQL.
            if (cpt != 1)
                return null;
            MetierUniversel.Load(Contexte,
            new ChampWhere("mvtent",
            string.Format("mvtent.no_mvtent = (SELECT no_mvtent FROM mvtmagasin WHERE tag = '{0}')", TexteSQL(Tag))),
            new ChampWhere("mvtmagasin",
            string.Format("mvtmagasin.tag = '{0}' OR mvtmagasin.no_mvtmagasin IN(SELECT m2.no_mvtmagasin FROM mvtmagasin AS m LEFT JOIN mvtmagasin As m2 ON(m2.no_mvtent = m.no_mvtent AND m.no_magasin = m2.no_magasinlien AND m.no_magasinlien = m2.no_magasin AND m2.sens = -m.sens) WHERE m.tag = '{0}')", TexteSQL(Tag)))
                );
            MetierUniversel.LoadMagasins(Contexte, false, false);
            return MetierUniversel;
        }

        /// <summary>
        /// New empty movement configured by its real type, with stores loaded for creation.
        /// </summary>
        public static MetierMvt CreateMvt(ContexteMetier Contexte, TypeRealMvt TypeRealMvt)
        {
            MetierMvt MetierUniversel = new MetierMvt(Contexte.UserParams, TypeRealMvt.Aucune);
            MetierUniversel.SetMvtEntTypeEntConfiguration(TypeRealMvt);
            MetierUniversel.LoadMagasins(Contexte, true, true);
            return MetierUniversel;
        }

        /// <summary>
        /// New empty movement configured by its universal subtype. CreateTransfert builds its
        /// movements with this overload.
        /// </summary>
        public static MetierMvt CreateMvt(ContexteMetier Contexte, TypeUniversalMvt TypeUniversalMvt)
        {
            MetierMvt MetierUniversel = new MetierMvt(Contexte.UserParams, TypeRealMvt.Aucune);
            MetierUniversel.SetMvtEntSousType(TypeUniversalMvt, Contexte);
            MetierUniversel.LoadMagasins(Contexte, true, true);
            return MetierUniversel;
        }

        /// <summary>
        /// Same as the subtype overload, then attaches the given order numbers given as strings.
        /// </summary>
        public static MetierMvt CreateMvt(ContexteMetier Contexte, TypeUniversalMvt TypeUniversalMvt, string[] NoBonsCde)
        {
            MetierMvt MetierUniversel = new MetierMvt(Contexte.UserParams, TypeRealMvt.Aucune);
            MetierUniversel.SetMvtEntSousType(TypeUniversalMvt, Contexte);
            MetierUniversel.LoadMagasins(Contexte, true, true);
            MetierUniversel.SetBonCde(Contexte, NoBonsCde);
            return MetierUniversel;
        }

        /// <summary>
        /// Same as the string overload, with the order numbers given as longs.
        /// </summary>
        public static MetierMvt CreateMvt(ContexteMetier Contexte, TypeUniversalMvt TypeUniversalMvt, long[] NoBonsCde)
        {
            MetierMvt MetierUniversel = new MetierMvt(Contexte.UserParams, TypeRealMvt.Aucune);
            MetierUniversel.SetMvtEntSousType(TypeUniversalMvt, Contexte);
            MetierUniversel.LoadMagasins(Contexte, true, true);
            MetierUniversel.SetBonCde(Contexte, NoBonsCde);
            return MetierUniversel;
        }

        /// <summary>
        /// Bare movement with no user parameters, no type and no stores loaded.
        /// </summary>
        public static MetierMvt CreateMvt()
        {
            MetierMvt MetierUniversel = new MetierMvt(null, TypeRealMvt.Aucune);
            return MetierUniversel;
        }
    }
}
