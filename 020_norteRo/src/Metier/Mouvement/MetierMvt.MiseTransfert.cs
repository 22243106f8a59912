/*
 * Posts scanned or outstanding quantities against store transfer movements. Barcode quantities are
 * merged, matched to a model, a size and a sending and receiving store through SQL lookups, and
 * grouped into LigneTra lines keyed by model and store pair. These lines then go to the import or
 * control routines inside the business transaction. The control path first uses ControlMvtMagasins
 * to check that every selected movement has one shared type and an update state of at least 1. The
 * journal entry is written when the transaction raises EvCloture, using flags set by the branch
 * taken, and unknown codes and per-model update errors come back as MAJCBErreur entries.
 * MiseTransfert instead reads the outstanding ordered quantity of each movement detail and
 * forwards it to another overload, which AnnulationReliquat also calls with an empty quantity map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RepGestionBase;
using NpgsqlTypes;
using System.Data;
using System.Text;
using LoadResources;
using TemplateObjet.API;
using logger;
using TemplateObjet;
using RepGestionBase.Replication;
using System.Xml.Serialization;
using RepGestionSQL;
using RepCommon;
using piu_Systeme;

namespace norteRo.Metier.Mouvement
{
    public partial class MetierMvt : RepMetier.CMetier, IOptionOArondi
    {
        /// <summary>
        /// Permet de mettre à jour un transfert de marchandise en créant le BL ou en annulant le reliquat si le flux intra en mouvement
        /// </summary>
        /// <param name="ContexteMetier">Contexte du transfert</param>
        /// <param name="CodeBarres">Listes des codes barres en quantité</param>
        /// <param name="NoMvtMagasin">Le mouvement magasin sinon -1</param>
        /// <param name="ULog">Le logger</param>
        /// <param name="DateValeur">La date de valeur</param>
        /// <param name="Reliquat">Creation du reliquat en CDE</param>
        /// <param name="typeuniversalmvt">Type de maj</param>
        /// <param name="libelle">Libellé de la commande</param>
        /// <returns>Retourne Faux si Codes barres non trouvés ou mise à jour annulée sinon OK</returns>
        public static Tuple<bool, List<MAJCBErreur>> MiseTransfertBarre(ContexteMetier ContexteMetier, List<CodeQte> CodeBarres, long NoMvtMagasin, ref ULog ULog, DateTime DateValeur, Boolean Reliquat = true, TypeUniversalMvt typeuniversalmvt = TypeUniversalMvt.ControleTraCI, String libelle = "", decimal CoefPA = 1, Instructions InsExterieur = null)
        {
            // Error entries returned to the caller. Unknown codes are added first and model update
            // errors after the commit, so this list can be non-empty even when the result flag is
            // true.
            List<MAJCBErreur> list = new List<MAJCBErreur>();
            // Merges the input by trimmed code and sums the quantities: entries "A1 " with 2 and
            // "A1" with 3 become one "A1" entry with 5. Each entry is a new CodeQte, so the
            // caller's objects and list are not changed by the summing or by the removals
            // CalculInfoTra makes on this dictionary.
            Dictionary<String, CodeQte> dicbarres = new Dictionary<string, CodeQte>();
            foreach (var item in CodeBarres)
            {
                var code = item.Code.Trim();
                if (dicbarres.ContainsKey(code))
                {
                    dicbarres[code].Qte += item.Qte;
                }
                else
                {
                    dicbarres.Add(code, new CodeQte(code, item.Qte));
                }
            }

            // DicTra groups resolved lines by the key "critmod-sending store-receiving store" and
            // then by size order. dic2 receives the codes that matched no model, with their summed
            // quantities.
            Dictionary<String, Dictionary<int, List<InfoTra>>> DicTra = new Dictionary<string, Dictionary<int, List<InfoTra>>>();
            Dictionary<String, int> dic2 = new Dictionary<string, int>();
            // NbrCode counts every row the code lookup returned, and TotCode only the rows that
            // resolved to a model. CalculInfoTra adds to the values passed in, so both must start
            // at zero.
            int NbrCode = 0; int TotCode = 0;
            CalculInfoTra(ContexteMetier, DicTra, dic2, ref NbrCode, ref TotCode, dicbarres, NoMvtMagasin);

            // No row at all means none of the codes exists in the code table. Each original entry
            // is reported, untrimmed and once per occurrence, before any log is opened.
            if (NbrCode == 0)
            {
                foreach (var item in CodeBarres)
                {
                    list.Add(new MAJCBErreur(item.Code, "référence non trouvée dans le transfert indiqué", null));
                }
                return new Tuple<bool, List<MAJCBErreur>>(false, list); ;
            }

            ProgressTraitment.LogSwitch r = null;
            try
            {
                // When the caller gave no logger, a "Transfert" log is opened and handed back
                // through the ref parameter. r records that this call owns the log, and only then
                // does the finally block close it.
                if (ULog == null)
                {
                    r = ContexteMetier.UseLog("Transfert");

                    ULog = ContexteMetier.Logs;
                    // ULog now refers to the context's log, the same object the finally block
                    // writes to before disposing r.
                    ULog.Info(LoadPack.Translate("Mise à jour de transfert"));
                }

                ULog ulog = ULog;
                ulog.Info(LoadPack.StringFormat("Mise à jour de transfert :  {0}", libelle));
                // Codes that matched no model are logged and reported, but they do not stop the
                // update of the other codes.
                foreach (var item in dic2)
                {
                    ulog.Warning(LoadPack.StringFormat("Quantité(s) demandé(s) {0} pour le code barres inconnu {1}", item.Value, item.Key));
                    list.Add(new MAJCBErreur(item.Key, "référence non trouvée dans le transfert indiqué", null));
                }

                // Codes were found but none resolved to a model, so there is nothing to post. The
                // finally block still closes a log opened here.
                if (TotCode == 0)
                {
                    return new Tuple<bool, List<MAJCBErreur>>(false, list);
                }

                // DicLTra merges the InfoTra entries into one LigneTra per model and store pair,
                // with one size entry per order. dicMetierMvt is passed both to the update
                // routines and to EcritureJournal.
                Dictionary<string, LigneTra> DicLTra = new Dictionary<string, LigneTra>();
                Dictionary<string, MetierMvt> dicMetierMvt = new Dictionary<string, MetierMvt>();

                foreach (var item in DicTra)
                {
                    foreach (var i in item.Value)
                    {
                        String orde = i.Key.ToString();
                        foreach (var ii in i.Value)
                        {
                            // The key is built from the same three fields as in CalculInfoTra, so
                            // each DicTra group maps to exactly one LigneTra.
                            String clef = String.Format("{0}-{1}-{2}", ii.No_Critmod, ii.No_MagasinE, ii.No_MagasinR);
                            if (!DicLTra.ContainsKey(clef))
                            {
                                // Header values come from the first InfoTra of the key. The date
                                // is always DateValeur, not a value read from the database.
                                LigneTra tra = new LigneTra();
                                tra.No_MagasinE = ii.No_MagasinE.ToString();
                                tra.No_MagasinR = ii.No_MagasinR.ToString();
                                tra.No_CritMod = ii.No_Critmod.ToString();
                                tra.DateTra = DateValeur;
                                tra.No_Collection = ii.No_Collection.ToString();
                                tra.Coef_Pa = ii.Coef_Pa;
                                DicLTra.Add(clef, tra);
                            }

                            // Sizes are keyed by the order converted to text, and the quantities
                            // of every InfoTra sharing an order are summed. For example, entries
                            // of 2 and 1 for order 3 give Tailles["3"].Qte = 3.
                            if (!DicLTra[clef].Tailles.ContainsKey(orde))
                            {
                                var t = new LigneTra.CTailles(ii.Ordre);
                                t.Qte = 0;
                                t.No_LibTaille = ii.No_LibTaille;
                                DicLTra[clef].Tailles.Add(orde, t);
                            }

                            DicLTra[clef].Tailles[orde].Qte += ii.Qte();
                        }
                    }
                }

                // A new Instructions object is used when none comes from outside, so the routines
                // below never receive null.
                if (InsExterieur == null) InsExterieur = new Instructions();
                Dictionary<string, RefErreur> dicModeleErreur = new Dictionary<string, RefErreur>();
                // The list starts with the single requested movement. ControlMvtMagasins empties
                // it and refills it with the ids it validates.
                List<long> mvtmagasins = new List<long>();
                mvtmagasins.Add(NoMvtMagasin);
                // Cde and negatif are set by the branch taken below. The closure reads them only
                // when the event fires, so it sees those final values rather than the initial
                // false.
                Boolean Cde = false;
                Boolean negatif = false;
                // The journal is not written here but when the transaction raises EvCloture. The
                // handler is attached before any update runs and receives the originally requested
                // movement id in its own list.
                ContexteMetier.Transaction().EvCloture += (sender, e) =>
                {
                    List<long> toto = new List<long> { NoMvtMagasin };
                    EcritureJournal(ContexteMetier, dicMetierMvt, ulog, mvtmagasins, negatif, Cde, dicModeleErreur,toto);
                };

                try
                {
                    // Control modes first validate the movement. TypeEnt and Maj start at -2, the
                    // value left when no row is read.
                    if (typeuniversalmvt == TypeUniversalMvt.ControleTraCI || typeuniversalmvt == TypeUniversalMvt.ControleTraRE)
                    {
                        int TypeEnt = -2;
                        int Maj = -2;
                        if (!ControlMvtMagasins(ContexteMetier, ulog, mvtmagasins, ref TypeEnt, ref Maj))
                        {
                            // Validation failed and the messages went only to the log, so the
                            // error list is returned as null here.
                            return new Tuple<bool, List<MAJCBErreur>>(false, null);
                        }

                        // TypeEnt is the shared type of the validated movements, cast to
                        // TypeRealMvt.
                        switch ((TypeRealMvt)TypeEnt)
                        {
                            case TypeRealMvt.ReceptionFournisseur:
                            case TypeRealMvt.ReceptionStock:
                                // Maj 1 updates the transfer from the grouped lines. Maj 2 and any
                                // other value post nothing, yet the flags below are still set.
                                switch (Maj)
                                {
                                    case 1://Contrôle
                                        // The grouped lines, the Reliquat flag and DateValeur are
                                        // applied to the validated movements.
                                        ImportationTransfertAJourTransfert(ContexteMetier, DicLTra, dicMetierMvt, libelle, mvtmagasins, Reliquat, DateValeur, dicModeleErreur, InsExterieur, ulog);
                                        break;
                                    case 2:
                                        break;
                                }
                                // Receptions set negatif but not Cde for the journal write.
                                Cde = false;
                                negatif = true;
                                break;

                            // Internal orders go through the command update instead, which also
                            // sets Cde for the journal.
                            case TypeRealMvt.CommandeInterne:
                                ImportationTransfertAJourCommande(ContexteMetier, DicLTra, dicMetierMvt, libelle, -1, mvtmagasins, Reliquat, false, DateValeur, dicModeleErreur, InsExterieur, ulog);
                                Cde = true;
                                negatif = true;
                                break;

                            // Other entry types post nothing and leave both flags false.
                            default:
                                break;
                        }
                    }
                    else //Importation de mouvements
                    {
                        // Import modes create movements directly from the grouped lines, using
                        // CoefPA and no entry policy.
                        ImportationTransfert(ContexteMetier, DicLTra, dicMetierMvt, libelle, CoefPA, typeuniversalmvt, PolitiqueDeSaisie.Aucune, InsExterieur, ulog, true);

                        // The real movement type sits in the upper 16 bits of the universal type.
                        // For example, a value of 0x00050002 shifts right by 16 to give 5.
                        var typereal = (TypeRealMvt)((int)typeuniversalmvt >> 16);
                        switch (typereal)
                        {
                            case TypeRealMvt.ReceptionFournisseur:
                            case TypeRealMvt.VenteClient:
                            case TypeRealMvt.EmissionStock:
                            case TypeRealMvt.ReceptionStock:
                            case TypeRealMvt.AjustementStock:
                                negatif = true;
                                break;
                            default:
                                break;
                        }
                        // Every import sets Cde, whatever the real type is.
                        Cde = true;
                        
                    }
                    // Commit is reached only when no exception escaped the update.
                    ContexteMetier.Commit();
                }
                catch (CancelException)
                {
                    // A cancellation is rolled back and returns false with the errors collected so
                    // far. Any other exception is rolled back and rethrown.
                    ContexteMetier.RollBack();
                    return new Tuple<bool, List<MAJCBErreur>>(false, list);
                }
                catch
                {
                    ContexteMetier.RollBack();
                    throw;
                }

                // dicModeleErreur is filled by the update routines. Each of its entries is mapped
                // back to a barcode through its model and size.
                if (dicModeleErreur.Count > 0)
                {
                    List<String> codefinduspecifique = new List<string>();
                    foreach (var item in CodeBarres)
                    {
                        // For this lookup, codes are trimmed and stripped of leading zeros, so
                        // "000123" is searched as "123".
                        codefinduspecifique.Add(item.Code.Trim().TrimStart(new char[] { '0' }));
                    }

                    // convert maps the model id as text to size id and then to code. When a model
                    // and size have several codes, only the first row read is kept.
                    Dictionary<String, Dictionary<long, string>> convert = new Dictionary<string, Dictionary<long, string>>();
                    ContexteMetier.SQLReader(String.Format("SELECT code, no_critmod, no_libtaille FROM critcode LEFT JOIN code ON (code.no_code = critcode.no_code) WHERE code IN ({0})", StringSQL.GenerationINCote(codefinduspecifique)), row =>
                    {
                        String code = row.DataReader.GetString(0);
                        String critmod = row.DataReader.GetInt64(1).ToString();
                        long libtaille = row.DataReader.GetInt64(2);

                        if (!convert.ContainsKey(critmod))
                        {
                            convert.Add(critmod, new Dictionary<long, string>());
                        }
                        if (!convert[critmod].ContainsKey(libtaille))
                        {
                            convert[critmod].Add(libtaille, code);
                        }
                    });

                    // Errors whose model and size match none of the looked-up codes are not
                    // reported.
                    foreach (var item in dicModeleErreur)
                    {
                        if (convert.ContainsKey(item.Value.No_Critmod))
                            if (convert[item.Value.No_Critmod].ContainsKey(item.Value.No_LibTaille))
                            {
                                list.Add(new MAJCBErreur(convert[item.Value.No_Critmod][item.Value.No_LibTaille], "erreur de mise à jour", item.Value));
                            }
                    }
                }
            }
            finally
            {
                // Only a log opened by this call is closed. A logger supplied by the caller stays
                // open.
                if (r != null)
                {
                    ULog.Info(LoadPack.Translate("Traitement terminé"));
                    r.Dispose();
                }
            }
            // True means the update ran, even if the list holds unknown codes or model errors.
            return new Tuple<bool, List<MAJCBErreur>>(true, list); ;
        }

        /// <summary>
        /// Appends to mvtmagasins every store movement linked to barcode transfer header
        /// No_EntTraBar and checks that they share one type and one update state. Unlike
        /// ControlMvtMagasins, it does not clear the list first, and it reports through MetierDiff
        /// rows when a list is given.
        /// </summary>
        static Boolean ControlEntTraBar(ContexteMetier ContexteMetier, String No_EntTraBar, ULog ulog, List<long> mvtmagasins, ref int TypeEnt, ref int Maj, List<MetierDiff> list = null)
        {
            StringBuilder sb;
            sb = new StringBuilder();

            long noEntTraBar;
            // A value that does not parse leaves 0, so the query then looks for header 0.
            long.TryParse(No_EntTraBar, out noEntTraBar);

            sb.Append("SELECT DISTINCT t.no_mvtmagasin, mm.typeent, mm.maj, e.libelle ");
            sb.Append("FROM tralienbar AS t ");
            sb.Append("LEFT JOIN mvtmagasin AS mm ON(mm.no_mvtmagasin = t.no_mvtmagasin) ");
            sb.Append("LEFT JOIN enttrabar AS e ON(e.no_enttrabar = t.no_enttrabar) ");
            sb.AppendFormat("WHERE t.no_enttrabar = {0}", noEntTraBar);

            int typeent = -2;
            int maj = -2;
            Boolean testerreur = false;
            string libelle = "";
            ContexteMetier.SQLReader(sb.ToString(), SqlDataResult =>
            {
                libelle = SqlDataResult.DataReader.GetString(3);
                // A row whose type or state differs from the earlier rows marks the failure and is
                // skipped. Reading continues, and later rows that match are still added.
                if (typeent != -2 && typeent != SqlDataResult.DataReader.GetInt32(1))
                {
                    MetierDiffErreur(list, ulog, LoadPack.StringFormat("{0} : Tous les bons doivent être du même type", libelle));
                    testerreur = true;
                    return;
                }

                if (maj != -2 && maj != SqlDataResult.DataReader.GetInt32(2))
                {
                    MetierDiffErreur(list, ulog, LoadPack.StringFormat("{0} : Tous les bons doivent dans le même état de mise à jour", libelle));
                    testerreur = true;
                    return;
                }

                // Only rows matching the first row's type and state are stored and added to the
                // list.
                typeent = SqlDataResult.DataReader.GetInt32(1);
                maj = SqlDataResult.DataReader.GetInt32(2);
                mvtmagasins.Add(SqlDataResult.DataReader.GetInt64(0));
            });

            // TypeEnt and Maj are assigned before the checks, so the caller receives them even
            // when the method returns false.
            TypeEnt = typeent;
            Maj = maj;

            if (testerreur)
            {
                return false;
            }

            // The count also covers ids that were already in the list, because it is not cleared
            // here. libelle is still empty when no row was read.
            if (mvtmagasins.Count == 0)
            {
                MetierDiffWarning(list, ulog, LoadPack.StringFormat("{0} : Aucun bon sélectionne ne peut être contrôlé ou validé", libelle));
                return false;
            }

            // Maj below 1 is rejected, including the -2 left when no row was read but the list
            // already held ids.
            if (maj < 1)
            {
                MetierDiffWarning(list, ulog, LoadPack.StringFormat("{0} : Les bons en brouillons ou en erreur ne peuvent être contrôlés ou validés", libelle));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Always logs the message as a warning. When a MetierDiff list is given, it also adds an
        /// error row.
        /// </summary>
        private static void MetierDiffErreur(List<MetierDiff> list, ULog ulog, string donne)
        {
            ulog.Warning(donne);
            if (list != null)
            {
                list.Add(new MetierDiff(new object[] { LoadPack.Translate("Erreur de validation"), "", "", "", "" }, new object[] { 0, "" }, new object[2], donne, RepGestionBase.Utilitaire.Typeligne.Erreur));
            }
        }

        /// <summary>
        /// Same as MetierDiffErreur, but the added row is typed Information instead of Erreur.
        /// </summary>
        private static void MetierDiffWarning(List<MetierDiff> list, ULog ulog, string donne)
        {
            ulog.Warning(donne);
            if (list != null)
            {
                list.Add(new MetierDiff(new object[] { LoadPack.Translate("Erreur de validation"), "", "", "", "" }, new object[] { 0, "" }, new object[2], donne, RepGestionBase.Utilitaire.Typeligne.Information));
            }
        }

        /// <summary>
        /// Validates the movements whose ids are in mvtmagasins, using the same type and state
        /// rules as ControlEntTraBar. Here the messages go only to the log.
        /// </summary>
        static Boolean ControlMvtMagasins(ContexteMetier ContexteMetier, ULog ulog, List<long> mvtmagasins, ref int TypeEnt, ref int Maj)
        {
            StringBuilder sb;
            sb = new StringBuilder();

            sb.Append("SELECT DISTINCT mm.no_mvtmagasin, mm.typeent, mm.maj, e.libelle ");
            sb.Append("FROM mvtmagasin AS mm ");
            sb.Append("LEFT JOIN mvtent AS e USING(no_mvtent) ");
            // The IN list is built before Clear below, which empties the same list. Refilling it
            // from the rows read drops any id that has no mvtmagasin row.
            sb.AppendFormat("WHERE mm.no_mvtmagasin IN({0})", StringSQL.GenerationIN(mvtmagasins));
            mvtmagasins.Clear();

            int typeent = -2;
            int maj = -2;
            Boolean testerreur = false;
            string libelle = "";
            ContexteMetier.SQLReader(sb.ToString(), SqlDataResult =>
            {
                libelle = SqlDataResult.DataReader.GetString(3);
                if (typeent != -2 && typeent != SqlDataResult.DataReader.GetInt32(1))
                {
                    ulog.Warning(LoadPack.StringFormat("{0} : Tous les bons doivent être du même type", libelle));
                    testerreur = true;
                    return;
                }

                if (maj != -2 && maj != SqlDataResult.DataReader.GetInt32(2))
                {
                    ulog.Warning(LoadPack.StringFormat("{0} : Tous les bons doivent dans le même état de mise à jour", libelle));
                    testerreur = true;
                    return;
                }

                typeent = SqlDataResult.DataReader.GetInt32(1);
                maj = SqlDataResult.DataReader.GetInt32(2);
                mvtmagasins.Add(SqlDataResult.DataReader.GetInt64(0));
            });

            // As in ControlEntTraBar, the values read are returned even when validation fails.
            TypeEnt = typeent;
            Maj = maj;

            if (testerreur)
            {
                return false;
            }

            if (mvtmagasins.Count == 0)
            {
                ulog.Warning(LoadPack.StringFormat("{0} : Aucun bon sélectionne ne peut être contrôlé ou validé", libelle));
                return false;
            }

            // This is reached only after a row was read, so it rejects an update state of 0 or
            // below shared by all rows.
            if (maj < 1)
            {
                ulog.Warning(LoadPack.StringFormat("{0} : Les bons en brouillons ou en erreur ne peuvent être contrôlés ou validés", libelle));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Alimente le Dictionnaire DicTra
        /// </summary>
        /// <param name="DicTra">Le dictionnaire des trans a alimenter</param>
        /// <param name="Cpt">Compteur des ligne de qte</param>
        /// <param name="No_EntTraBar">L'id TB soot No_Entent.</param>
        static void CalculInfoTra(ContexteMetier ContexteMetier, Dictionary<String, Dictionary<int, List<InfoTra>>> DicTra, Dictionary<String, int> DicCodeErreur, ref int Cpt, ref int Cpt2, String No_EntTraBar)
        {
            // Works on local copies that are written back after the read, because a lambda cannot
            // capture ref parameters.
            int cptzr = Cpt;
            int cptzr2 = Cpt2;

            long noEntTraBar;
            // An id that does not parse becomes 0.
            long.TryParse(No_EntTraBar, out noEntTraBar);

            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT c.no_critmod, t.no_magasinlien, t.no_magasin, lt.ordre, t.qte_d, t.qte_m, t.no_tracode, t.code, lt.no_libtaille, e.coef_pa ");
            sb.Append("FROM enttrabar AS e ");
            sb.Append("LEFT JOIN tracode AS t ON(e.no_enttrabar = t.no_enttrabar) ");
            // A transfer code matches an article code in one of two ways. It can match directly
            // under the ConditionCode filter, or, for codes of type 2, after its last character is
            // dropped, so "12345" matches the stored code "1234".
            sb.AppendFormat("LEFT JOIN code AS co ON((co.code = t.code AND {0}) or (co.code = substr(t.code ,1 , length(btrim(t.code)) - 1) and co.type = 2)) ", ConditionCode.RetourWhereArticle("co"));
            sb.Append("LEFT JOIN critcode AS cc ON(co.no_code = cc.no_code) ");
            sb.Append("LEFT JOIN critmod AS c ON(c.no_critmod = cc.no_critmod) ");
            sb.Append("LEFT JOIN libtaille AS lt ON(lt.no_libtaille = cc.no_libtaille) ");
            // Only lines with a positive qte_d and quarantaine 0 are read.
            sb.AppendFormat("WHERE e.no_enttrabar = {0} AND t.qte_d > 0 and t.quarantaine = 0", noEntTraBar);

            ContexteMetier.SQLReader(sb.ToString(), SqlDataResult =>    
            {
                // A line whose code resolves to no model adds its qte_d to the unknown codes,
                // summed per trimmed code.
                if (SqlDataResult.DataReader.IsDBNull(0))
                {
                    var codebarre = SqlDataResult.DataReader.GetString(7).Trim();
                    if (!DicCodeErreur.ContainsKey(codebarre))
                    {
                        DicCodeErreur.Add(codebarre, 0);
                    }
                    DicCodeErreur[codebarre] += SqlDataResult.DataReader.GetInt32(4);
                }
                else
                {
                    // The second argument gets no_magasinlien and the third gets no_magasin. The
                    // barcode overload swaps them for every type except ReceptionStock. Both qte_d
                    // and qte_m are kept in the entry.
                    InfoTra infotra = new InfoTra(SqlDataResult.DataReader.GetInt64(0), SqlDataResult.DataReader.GetInt64(1), SqlDataResult.DataReader.GetInt64(2), SqlDataResult.DataReader.GetInt32(3), SqlDataResult.DataReader.GetInt32(4), SqlDataResult.DataReader.GetInt32(5), SqlDataResult.DataReader.GetInt64(6), SqlDataResult.DataReader.GetInt64(8), 0, SqlDataResult.DataReader.GetInt64(1), SqlDataResult.DataReader.GetDecimal(9), 0);
                    String clef = String.Format("{0}-{1}-{2}", infotra.No_Critmod, infotra.No_MagasinE, infotra.No_MagasinR);
                    if (!DicTra.ContainsKey(clef))
                    {
                        DicTra.Add(clef, new Dictionary<int, List<InfoTra>>());
                    }

                    if (!DicTra[clef].ContainsKey(infotra.Ordre))
                    {
                        DicTra[clef].Add(infotra.Ordre, new List<InfoTra>());
                    }

                    DicTra[clef][infotra.Ordre].Add(infotra);
                    cptzr2++;
                }
                // Cpt counts every line read, and Cpt2 counts only the lines that resolved to a
                // model.
                cptzr++;
            });

            Cpt = cptzr;
            Cpt2 = cptzr2;
        }

        /// <summary>
        /// Alimente le Dictionnaire DicTra
        /// </summary>
        /// <param name="DicTra">Le dictionnaire des trans a alimenter</param>
        /// <param name="Cpt">Compteur des ligne de qte</param>
        static void CalculInfoTra(ContexteMetier ContexteMetier, Dictionary<String, Dictionary<int, List<InfoTra>>> DicTra, Dictionary<String, int> DicCodeErreur, ref int Cpt, ref int Cpt2, Dictionary<String,CodeQte> dicbarres, long No_MvtMagasin)
        {
            // The codes to look up are the merged keys. Every row also carries the columns of the
            // single store movement No_MvtMagasin.
            List<string> respon = new List<string>();
            foreach (var item in dicbarres.Values)
            {
                respon.Add(item.Code);
            }

            int cptzr = Cpt;
            int cptzr2 = Cpt2;

            var sb = new StringBuilder();

            sb.Append("SELECT c.no_critmod, mm.no_magasinlien, mm.no_magasin, lt.ordre, 0, 0, 0, co.code, lt.no_libtaille, mm.coef_pa, mm.no_collection, mm.typeent ");
            sb.Append("FROM code AS co ");
            sb.Append("LEFT JOIN critcode AS cc ON(co.no_code = cc.no_code) ");
            sb.Append("LEFT JOIN critmod AS c ON(c.no_critmod = cc.no_critmod) ");
            sb.Append("LEFT JOIN libtaille AS lt ON(lt.no_libtaille = cc.no_libtaille) ");
            // The movement is joined on a constant, so every row carries the same movement's
            // stores, coefficient, collection and type.
            sb.AppendFormat("LEFT JOIN mvtmagasin AS mm ON(mm.no_mvtmagasin = {0}) ", No_MvtMagasin);
            sb.Append("LEFT JOIN mvtent AS e USING(no_mvtent) ");
            sb.AppendFormat("WHERE co.code IN({0})", StringSQL.GenerationINCote(respon));


            ContexteMetier.SQLReader(sb.ToString(), SqlDataResult =>
            {
                // The quantity is taken once per code and its entry removed. If a code returns
                // several rows, only the first carries the quantity and the rest get 0.
                string codebarre = SqlDataResult.DataReader.GetString(7).Trim();
                int qte = 0;
                if(dicbarres.ContainsKey(codebarre))
                {
                    qte = dicbarres[codebarre].Qte;
                    dicbarres.Remove(codebarre);
                }

                // A code present in the table but linked to no model counts as unknown, with its
                // quantity.
                if (SqlDataResult.DataReader.IsDBNull(0))
                {
                    if (!DicCodeErreur.ContainsKey(codebarre))
                    {
                        DicCodeErreur.Add(codebarre, 0);
                    }
                    DicCodeErreur[codebarre] += qte;
                }
                else
                {
                    // For ReceptionStock the sender is no_magasinlien and the receiver is
                    // no_magasin; every other type takes them the other way round. The scanned
                    // quantity goes into the first quantity field.
                    var type = (TypeRealMvt)SqlDataResult.DataReader.GetInt32(11);
                    InfoTra infotra = new InfoTra(SqlDataResult.DataReader.GetInt64(0), type == TypeRealMvt.ReceptionStock ? SqlDataResult.DataReader.GetInt64(1) : SqlDataResult.DataReader.GetInt64(2),type == TypeRealMvt.ReceptionStock ? SqlDataResult.DataReader.GetInt64(2): SqlDataResult.DataReader.GetInt64(1), SqlDataResult.DataReader.GetInt32(3), qte, 0, 0, SqlDataResult.DataReader.GetInt64(8), 0, SqlDataResult.DataReader.GetInt64(1), SqlDataResult.DataReader.GetDecimal(9), SqlDataResult.DataReader.GetInt64(10));
                    String clef = String.Format("{0}-{1}-{2}", infotra.No_Critmod, infotra.No_MagasinE, infotra.No_MagasinR);
                    if (!DicTra.ContainsKey(clef))
                    {
                        DicTra.Add(clef, new Dictionary<int, List<InfoTra>>());
                    }

                    if (!DicTra[clef].ContainsKey(infotra.Ordre))
                    {
                        DicTra[clef].Add(infotra.Ordre, new List<InfoTra>());
                    }

                    DicTra[clef][infotra.Ordre].Add(infotra);
                    cptzr2++;
                }
                cptzr++;
            });

            // Entries still in dicbarres were not found in the code table at all. They also become
            // unknown codes, without counting in Cpt.
            foreach (var item in dicbarres.Values)
            {
                if (!DicCodeErreur.ContainsKey(item.Code))
                {
                    DicCodeErreur.Add(item.Code, 0);
                }
                DicCodeErreur[item.Code] += item.Qte;
            }

            Cpt = cptzr;
            Cpt2 = cptzr2;
        }


        /// <summary>
        /// Mise à jour du transfert
        /// </summary>
        /// <param name="ContexteMetier">Le contexte Metier</param>
        /// <param name="No_MvtMagasins">Le numéro de mouvement a mettre à jour</param>
        public static ULogInfo MiseTransfert(ContexteMetier ContexteMetier, List<long> No_MvtMagasins, DateTime? Date, Int64 No_Collection, string Libelle, decimal Coef, bool Preparation, List<long> NoMvtEnts, ULog ULog = null)
        {
            // Reads, for each detail of the given movements, the quantity still outstanding:
            // qt_cde minus qt_mvtcde minus qt_a, keeping only positive values. For example, 10, 6
            // and 1 leave 3.
            StringBuilder sb = new StringBuilder();

            // Stores are oriented by type. When typeent equals x'80', the sender is no_magasinlien
            // and the receiver no_magasin; otherwise the two are reversed.
            sb.Append("SELECT c.no_critmod, CASE WHEN mm.typeent = x'80'::int THEN mm.no_magasinlien ELSE  mm.no_magasin END, CASE WHEN mm.typeent = x'80'::int THEN mm.no_magasin ELSE  mm.no_magasinlien END, lt.ordre, d.qt_cde - d.qt_mvtcde - d.qt_a, lt.no_libtaille, l.no_mvtlig, mm.no_magasin, mm.coef_pa, mm.datevaleur ");
            sb.Append("FROM mvtdet AS d ");
            sb.Append("LEFT JOIN mvtlig AS l ON(l.no_mvtlig = d.no_mvtlig) ");
            sb.Append("LEFT JOIN mvtmagasin AS mm ON(mm.no_mvtmagasin = l.no_mvtmagasin) ");
            sb.Append("LEFT JOIN mvtent AS e ON(mm.no_mvtent = e.no_mvtent) ");
            sb.Append("LEFT JOIN article AS a ON(a.no_article = d.no_article) ");
            sb.Append("LEFT JOIN critmod AS c ON(c.no_critmod = a.no_critmod) ");
            sb.Append("LEFT JOIN libtaille AS lt ON(lt.no_libtaille = a.no_libtaille) ");
            // Ordering by code_ligne makes each size list follow the movement's line order.
            sb.AppendFormat("WHERE mm.no_mvtmagasin IN({0}) AND d.qt_cde - d.qt_mvtcde - d.qt_a > 0 ORDER BY l.code_ligne", StringSQL.GenerationIN(No_MvtMagasins));


            int cpt = 0;
            Dictionary<String, Dictionary<int, List<InfoTra>>> dicTra = new Dictionary<string, Dictionary<int, List<InfoTra>>>();
            ContexteMetier.SQLReader(sb.ToString(), SqlDataResult =>
            {
                // Each entry also keeps the movement line id, the movement's own store, its
                // coefficient and its value date.
                InfoTra infotra = new InfoTra(SqlDataResult.DataReader.GetInt64(0), SqlDataResult.DataReader.GetInt64(1), SqlDataResult.DataReader.GetInt64(2), SqlDataResult.DataReader.GetInt32(3), SqlDataResult.DataReader.GetInt32(4), 0, 0, SqlDataResult.DataReader.GetInt64(5), SqlDataResult.DataReader.GetInt64(6), SqlDataResult.DataReader.GetInt64(7), SqlDataResult.DataReader.GetDecimal(8), 0, SqlDataResult.DataReader.GetDateTime(9));
                String clef = String.Format("{0}-{1}-{2}", infotra.No_Critmod, infotra.No_MagasinE, infotra.No_MagasinR);
                if (!dicTra.ContainsKey(clef))
                {
                    dicTra.Add(clef, new Dictionary<int, List<InfoTra>>());
                }

                if (!dicTra[clef].ContainsKey(infotra.Ordre))
                {
                    dicTra[clef].Add(infotra.Ordre, new List<InfoTra>());
                }

                dicTra[clef][infotra.Ordre].Add(infotra);
                cpt++;
            });

            // With nothing outstanding, a supplied logger gets the message and the method returns
            // at once. Without one, a temporary log records the message and the call below still
            // runs with an empty map.
            if (cpt == 0)
            {
                if (ULog == null)
                {
                    using (var r = ContexteMetier.UseLog("Transfert"))
                    {
                        ContexteMetier.Logs.Info(LoadPack.Translate("Aucune quantité a mettre à jour"));
                    }
                }
                else
                {
                    ULog.Info(LoadPack.Translate("Aucune quantité a mettre à jour"));
                    // Only this branch returns early, with the ULogInfo built from the supplied
                    // logger.
                    return SUlogInfo.GetUlogInfo(ULog);
                }
            }

            // Passes true in the position where AnnulationReliquat passes false, together with the
            // grouped outstanding quantities.
            return MiseTransfert(ContexteMetier, No_MvtMagasins, Date, No_Collection, Libelle, Coef, true, Preparation, dicTra, NoMvtEnts, ULog);
        }

        /// <summary>
        /// Annulation du reliquat du transfert
        /// </summary>
        /// <param name="ContexteMetier">Le contexte Metier</param>
        /// <param name="No_MvtMagasins">Le numéro de mouvement a mettre à jour</param>
        public static ULogInfo AnnulationReliquat(ContexteMetier ContexteMetier, long No_MvtMagasins)
        {
            // Wraps the single id in a one-element list for the list overload.
            List<long> list = new List<long>();
            list.Add(No_MvtMagasins);
            return AnnulationReliquat(ContexteMetier, list);
        }

        /// <summary>
        /// Annulation du reliquat du transfert
        /// </summary>
        /// <param name="ContexteMetier">Le contexte Metier</param>
        /// <param name="No_MvtMagasins">Le numéro de mouvement a mettre à jour</param>
        public static ULogInfo AnnulationReliquat(ContexteMetier ContexteMetier, List<long> No_MvtMagasins)
        {
            // Calls the same MiseTransfert overload as the quantity path, with no date, collection
            // 0, an empty label and coefficient -1. Both flags are false, and it passes an empty
            // quantity map and no entry ids.
            return MiseTransfert(ContexteMetier, No_MvtMagasins, null, 0, "", -1, false, false, new Dictionary<string, Dictionary<int, List<InfoTra>>>(), new List<long>());
        }

        public static void AvoirSurReliquat(ContexteMetier ContexteMetier, long No_MvtMagasins)
        {
            // Wraps the single id in a one-element list and delegates to the list overload of
            // AvoirSurReliquat.
            List<long> list = new List<long>();
            list.Add(No_MvtMagasins);
            AvoirSurReliquat(ContexteMetier, list);
        }
    }
}
