/*
 * Fills the price columns of movement detail rows from article data and the movement's store
 * settings, and builds the price-transfer entries listed for entry. SetPrix reads the header row
 * (the detail's grand-parent) and looks up the article for the row's store. For some subtypes it
 * also looks up the linked store's article. It then sets no_article, pcf and some of paht, pvht
 * and pvttc through GetPAHT, GetPCHT and SetPvModificationDepot. GetPCHT picks a source column by
 * cession policy, scales it by the store coefficient in CalculPvE, then rounds or converts
 * currency in CalculPrixCoef. GetPrixTra and GetPrixTras build MvtPrixTra objects per store,
 * critmod row and size from the current model and the shared store dictionaries.
 */
using LoadResources;
using logger;
using Npgsql;
using RepClient;
using RepCommon;
using RepGestionBase.Replication;
using RepGestionSQL;
using RepMetier;
using System.Collections.Generic;
using TemplateObjet.ParamsControl;
using norteRo.Metier.BaseSetup;

namespace norteRo.Metier.Mouvement
{
    public partial class MetierMvt : CMetier, IOptionOArondi
        {
            /// <summary>
            /// Prices one detail row; store, linked store and subtype come from the header reached
            /// as mvtdet.Parent.Parent. Every branch looks up the article by store, critmod magic
            /// number and order. When none is found, no_article and pcf stay untouched, though the
            /// reception branches still go on to the linked store's article.
            /// </summary>
            private void SetPrix(TClassTable mvtdet, MagicNumber MagicCritmod)
            {
                // These casts unbox, so each column must hold exactly this type; a null or a
                // differently typed value throws here before any price is touched.
                int lOrdre = (int)mvtdet["ordre"];
                long lNo_Magasin = (long)mvtdet.Parent.Parent["no_magasin"];
                // Held as object and unboxed only in the branches that use the linked store, so
                // headers without a linked store still work for other subtypes; those branches
                // throw when it is null.
                object lNo_MagasinLien = mvtdet.Parent.Parent["no_magasinlien"];
                SaisiePrix lMode = (SaisiePrix)mvtdet["manuel"];
                // True means the purchase-side price may be recomputed. It turns false only for an
                // existing row whose manuel flags include FixePc; a row in creation is always
                // priced even with the flag set.
                bool PCHTManuel = true;
                if ((lMode & SaisiePrix.FixePc) == SaisiePrix.FixePc && !mvtdet.IsCreation)
                {
                    PCHTManuel = false;
                }

                // Same rule for FixePv, which guards the sale-side columns (pvttc, and pvht in
                // some branches) and is passed on to SetPvModificationDepot.
                bool PVTTCManuel = true;
                if ((lMode & SaisiePrix.FixePv) == SaisiePrix.FixePv && !mvtdet.IsCreation)
                {
                    PVTTCManuel = false;
                }

                // Declared outside the switch so the check after it can see which article, if any,
                // the branch used.
                TClassTable Article = null;

                // Branches differ only in which columns are computed, under which guard, and
                // whether the linked store's article supplies the price; all of them copy
                // no_article and pcf from the found article.
                switch ((TypeUniversalMvt)mvtdet.Parent.Parent["soustype"])
                {
                    case TypeUniversalMvt.CommandInterne:
                    case TypeUniversalMvt.PrepaTra:
                    case TypeUniversalMvt.EmissionTra:
                    case TypeUniversalMvt.EmissionCorrectionAutoTra:
                        {
                            // Internal command and transfer emission: paht takes the raw policy
                            // value, while pvht goes through GetPCHT with no store ids, so only
                            // coefficient and rounding apply, never currency conversion.
                            Article = GetArticle(lNo_Magasin, MagicCritmod, lOrdre);
                            if (Article != null)
                            {
                                mvtdet["no_article"] = Article["no_article"];
                                mvtdet["pcf"] = Article["pa_hc"];
                                GetPAHT(Article, mvtdet, "paht");
                                GetPCHT(Article, mvtdet, "pvht");
                            }
                        }
                        break;
                    // Return emission forces the Pamp policy on the linked article for pvht,
                    // ignoring the header policy. Both store ids are passed so a currency
                    // difference between them can be converted.
                    case TypeUniversalMvt.EmissionRet:
                        {
                            Article = GetArticle(lNo_Magasin, MagicCritmod, lOrdre);
                            if (Article != null)
                            {
                                mvtdet["no_article"] = Article["no_article"];
                                mvtdet["pcf"] = Article["pa_hc"];
                                GetPAHT(Article, mvtdet, "paht");

                                // Unboxing the linked store id throws if the header has none; the
                                // linked article is fetched with the same critmod and order as the
                                // row's own.
                                TClassTable ArticleLien = GetArticle((long)lNo_MagasinLien, MagicCritmod, lOrdre);
                                if (ArticleLien != null)
                                {
                                    GetPCHT(ArticleLien, mvtdet, "pvht", lNo_Magasin, (long)lNo_MagasinLien, PolitiquePrixCession.Pamp);
                                }
                            }
                        }
                        break;
                    // Same flow as return emission, but the cession price comes from the linked
                    // article's pa instead of pamp.
                    case TypeUniversalMvt.ReceptionRet:
                        {
                            Article = GetArticle(lNo_Magasin, MagicCritmod, lOrdre);
                            if (Article != null)
                            {
                                mvtdet["no_article"] = Article["no_article"];
                                mvtdet["pcf"] = Article["pa_hc"];
                                GetPAHT(Article, mvtdet, "paht");

                                TClassTable ArticleLien = GetArticle((long)lNo_MagasinLien, MagicCritmod, lOrdre);
                                if (ArticleLien != null)
                                {
                                    GetPCHT(ArticleLien, mvtdet, "pvht", lNo_Magasin, (long)lNo_MagasinLien, PolitiquePrixCession.Pa);
                                }
                            }
                        }
                        break;
                    // Transfer receptions: pvttc first gets this store's pva, then
                    // SetPvModificationDepot may replace pcf and pvttc from the linked article.
                    // The linked lookup runs even when Article is null.
                    case TypeUniversalMvt.ReceptionTra:
                    case TypeUniversalMvt.ReceptionCorrectionAutoTra:
                        {
                            Article = GetArticle(lNo_Magasin, MagicCritmod, lOrdre);
                            if (Article != null)
                            {
                                mvtdet["no_article"] = Article["no_article"];
                                mvtdet["pcf"] = Article["pa_hc"];
                                if (PVTTCManuel)
                                {
                                    mvtdet["pvttc"] = Article["pva"];
                                }
                            }

                            TClassTable ArticleLien = GetArticle((long)lNo_MagasinLien, MagicCritmod, lOrdre);
                            if (ArticleLien != null)
                            {
                                SetPvModificationDepot(mvtdet, ArticleLien, PVTTCManuel, lNo_Magasin, (long)lNo_MagasinLien);
                                // Here paht is computed by GetPCHT rather than GetPAHT, so the
                                // header coefficient and currency conversion apply to the linked
                                // article's value.
                                GetPCHT(ArticleLien, mvtdet, "paht", lNo_Magasin, (long)lNo_MagasinLien);
                            }
                        }
                        break;
                    // Internal sale command and preparation: pvht is recomputed only when the
                    // sale-side flag allows it, while paht is always refreshed.
                    case TypeUniversalMvt.CommandInterneVte:
                    case TypeUniversalMvt.PrepaTraVte:
                        {
                            Article = GetArticle(lNo_Magasin, MagicCritmod, lOrdre);
                            if (Article != null)
                            {
                                mvtdet["no_article"] = Article["no_article"];
                                mvtdet["pcf"] = Article["pa_hc"];
                                GetPAHT(Article, mvtdet, "paht");
                                if (PVTTCManuel)
                                {
                                    GetPCHT(Article, mvtdet, "pvht");
                                }
                            }
                        }
                        break;
                    // These sale transfer emissions guard pvht with the purchase-side flag
                    // PCHTManuel, not PVTTCManuel, so FixePc freezes pvht on existing rows.
                    case TypeUniversalMvt.PrepaVteCdeTra:
                    case TypeUniversalMvt.EmissionVteTra:
                    case TypeUniversalMvt.EmissionVteCdeTra:
                        {
                            Article = GetArticle(lNo_Magasin, MagicCritmod, lOrdre);
                            if (Article != null)
                            {
                                mvtdet["no_article"] = Article["no_article"];
                                mvtdet["pcf"] = Article["pa_hc"];
                                GetPAHT(Article, mvtdet, "paht");

                                if (PCHTManuel)
                                {
                                    GetPCHT(Article, mvtdet, "pvht");
                                }
                            }
                        }
                        break;
                    // Purchase transfer receptions follow the transfer reception flow, except that
                    // paht is recomputed only when PCHTManuel. An existing row flagged FixePc
                    // keeps its entered value.
                    case TypeUniversalMvt.ReceptionAchTra:
                    case TypeUniversalMvt.ReceptionAchCdeTra:
                        {
                            Article = GetArticle(lNo_Magasin, MagicCritmod, lOrdre);
                            if (Article != null)
                            {
                                mvtdet["no_article"] = Article["no_article"];
                                mvtdet["pcf"] = Article["pa_hc"];
                                if (PVTTCManuel)
                                {
                                    mvtdet["pvttc"] = Article["pva"];
                                }
                            }

                            TClassTable ArticleLien = GetArticle((long)lNo_MagasinLien, MagicCritmod, lOrdre);
                            if (ArticleLien != null)
                            {
                                SetPvModificationDepot(mvtdet, ArticleLien, PVTTCManuel, lNo_Magasin, (long)lNo_MagasinLien);
                                if (PCHTManuel)
                                {
                                    GetPCHT(ArticleLien, mvtdet, "paht", lNo_Magasin, (long)lNo_MagasinLien);
                                }
                            }
                        }
                        break;
                    // Quote, customer order and wholesale put the GetPCHT result into pvttc
                    // instead of pvht.
                    case TypeUniversalMvt.Devis:
                    case TypeUniversalMvt.CdeClient:
                    case TypeUniversalMvt.VteEnGros:
                        {
                            Article = GetArticle(lNo_Magasin, MagicCritmod, lOrdre);
                            if (Article != null)
                            {
                                mvtdet["no_article"] = Article["no_article"];
                                mvtdet["pcf"] = Article["pa_hc"];
                                GetPAHT(Article, mvtdet, "paht");
                                if (PVTTCManuel)
                                {
                                    GetPCHT(Article, mvtdet, "pvttc");
                                }
                            }
                        }
                        break;
                    // Retrocession and its credit note: paht from policy, pvht through GetPCHT
                    // when the sale-side flag allows.
                    case TypeUniversalMvt.Retrocession:
                    case TypeUniversalMvt.RetrocessionAvoir:
                        {
                            Article = GetArticle(lNo_Magasin, MagicCritmod, lOrdre);
                            if (Article != null)
                            {
                                mvtdet["no_article"] = Article["no_article"];
                                mvtdet["pcf"] = Article["pa_hc"];
                                GetPAHT(Article, mvtdet, "paht");
                                if (PVTTCManuel)
                                {
                                    GetPCHT(Article, mvtdet, "pvht");
                                }
                            }
                        }
                        break;
                    // Any other subtype: paht gets coefficient and rounding through GetPCHT, and
                    // pvttc is copied raw from pva when allowed.
                    default:
                        {
                            Article = GetArticle(lNo_Magasin, MagicCritmod, lOrdre);
                            if (Article != null)
                            {
                                mvtdet["no_article"] = Article["no_article"];
                                mvtdet["pcf"] = Article["pa_hc"];
                                GetPCHT(Article, mvtdet, "paht");
                                if (PVTTCManuel)
                                {
                                    mvtdet["pvttc"] = Article["pva"];
                                }
                            }
                        }
                        break;
                }

                // For an article still in creation, no_article is also copied through the
                // data-field accessors, in addition to the indexer assignment made in the branch.
                if (Article != null && Article.IsCreation)
                {
                    mvtdet.SetChampDonnee("no_article", Article.GetChampDonnee("no_article"));
                }
            }


            /// <summary>
            /// Dans le cas d'une modification pour un dépôt
            /// </summary>
            /// <param name="MvtDet"></param>
            /// <param name="ArticleLien"></param>
            /// <param name="PvManuel"></param>
            /// <param name="No_Magasin"></param>
            /// <param name="No_MagasinLien"></param>
            private void SetPvModificationDepot(TClassTable MvtDet, TClassTable ArticleLien, bool PvManuel, long No_Magasin, long No_MagasinLien)
            {
                // pcf is replaced by the linked article's pa_hc only when IsDepot reports the
                // linked store, given its currency, as a depot of this store.
                if (_DicNomMagasins[No_Magasin].IsDepot(No_MagasinLien, _DicNomMagasins[No_MagasinLien].No_Monnaies))
                {
                    MvtDet["pcf"] = ArticleLien["pa_hc"];
                }

                // pvttc comes from the linked article only when recomputation is allowed, the
                // header boutique policy is PvDepot and the depot test holds again.
                if (PvManuel && GetMvtEntPolitiquePrixBoutique() == PolitiquePrixBoutique.PvDepot &&
                    _DicNomMagasins[No_Magasin].IsDepot(No_MagasinLien, _DicNomMagasins[No_MagasinLien].No_Monnaies))
                {
                    // Masking FixePv off before adding it makes the sum act as a bitwise OR;
                    // adding to an already set bit would carry into another flag. Setting FixePv
                    // stops later calls from recomputing pvttc once the row is no longer new.
                    MvtDet["manuel"] = ((int)MvtDet["manuel"] & ~(int)SaisiePrix.FixePv) + (int)SaisiePrix.FixePv;
                    MvtDet["pvttc"] = ArticleLien["pva"];
                }
                else
                {
                    // Every other case clears FixePv, including a call with PvManuel false because
                    // the flag was set, so the next call treats pvttc as free again.
                    MvtDet["manuel"] = (int)MvtDet["manuel"] & ~(int)SaisiePrix.FixePv;
                }
            }

            /// <summary>
            /// Writes a price into column Champ of the detail row. The optional store ids only
            /// select currencies, with 0 meaning none. A policy other than Aucune overrides the one
            /// read from the header.
            /// </summary>
            private void GetPCHT(TClassTable Article, TClassTable MvtDet, string Champ, long No_MagasinLien = 0, long No_Magasin = 0, PolitiquePrixCession ForcePolitiquePrixCession = PolitiquePrixCession.Aucune)
            {
                long lNo_MonnaiesLien = 0;
                long lNo_Monnaies = 0;

                // A currency id left at 0 makes CalculPrixCoef skip conversion, so calls without
                // stores only scale and round.
                if (No_MagasinLien != 0)
                {
                    lNo_MonnaiesLien = _DicNomMagasins[No_MagasinLien].No_Monnaies;
                }
                if (No_Magasin != 0)
                {
                    lNo_Monnaies = _DicNomMagasins[No_Magasin].No_Monnaies;
                }

                // Aucune means no forced policy, so the movement store's own policy from the
                // header decides.
                if (ForcePolitiquePrixCession == PolitiquePrixCession.Aucune)
                {
                    ForcePolitiquePrixCession = GetMvtMvtMagasinPolitiquePrixCession(MvtDet.Parent.Parent);
                }
                switch (ForcePolitiquePrixCession)
                {
                    // Pamp, Pcf, Pa and Pva always overwrite Champ. The Manuel variants and the
                    // default case fill it only when empty, so a value already on the row
                    // survives.
                    case PolitiquePrixCession.Pamp:
                        MvtDet[Champ] = CalculPvE((decimal)Article["pamp"], lNo_MonnaiesLien, lNo_Monnaies, MvtDet.Parent.Parent);
                        break;
                    case PolitiquePrixCession.Pcf:
                        MvtDet[Champ] = CalculPvE((decimal)Article["pa_hc"], lNo_MonnaiesLien, lNo_Monnaies, MvtDet.Parent.Parent);
                        break;
                    case PolitiquePrixCession.Pa:
                        MvtDet[Champ] = CalculPvE((decimal)Article["pa"], lNo_MonnaiesLien, lNo_Monnaies, MvtDet.Parent.Parent);
                        break;
                    // Tarification copies the article column named from the row's tarification as
                    // is: no coefficient, rounding or conversion. Aucune has no column, so it
                    // throws instead.
                    case PolitiquePrixCession.Tarification:
                        Tarification tarification = (Tarification)MvtDet["tarification"];

                        if (tarification == Tarification.Aucune)
                        {
                            throw new UEG_Exception(16777378, LoadPack.Translate("La tarification ne peut être de type aucune"));
                        }
                        else
                        {
                            MvtDet[Champ] = (decimal)Article[GetNomTarification(tarification)];
                        }
                        break;
                    case PolitiquePrixCession.ManuelPamp:
                        if (MvtDet[Champ] == null)
                        {
                            MvtDet[Champ] = CalculPvE((decimal)Article["pamp"], lNo_MonnaiesLien, lNo_Monnaies, MvtDet.Parent.Parent);
                        }
                        break;
                    case PolitiquePrixCession.ManuelPa:
                        if (MvtDet[Champ] == null)
                        {
                            MvtDet[Champ] = CalculPvE((decimal)Article["pa"], lNo_MonnaiesLien, lNo_Monnaies, MvtDet.Parent.Parent);
                        }
                        break;
                    case PolitiquePrixCession.ManuelPcf:
                        if (MvtDet[Champ] == null)
                        {
                            MvtDet[Champ] = CalculPvE((decimal)Article["pa_hc"], lNo_MonnaiesLien, lNo_Monnaies, MvtDet.Parent.Parent);
                        }
                        break;
                    // The source store's EnHT setting picks pvaht or pva. A null pvaht is written
                    // back into the article row as 0, so this call also changes the article.
                    case PolitiquePrixCession.Pva:
                        long lNo_MagasinSource = (long)MvtDet.Parent.Parent["no_magasin"];
                        if (_DicNomMagasins[lNo_MagasinSource].EnHT)
                        {
                            if (Article["pvaht"] == null) //pas de prix HT
                            {
                                Article["pvaht"] = 0;
                            }
                            MvtDet[Champ] = CalculPvE((decimal)Article["pvaht"], lNo_MonnaiesLien, lNo_Monnaies, MvtDet.Parent.Parent);
                        }
                        else
                        {
                            MvtDet[Champ] = CalculPvE((decimal)Article["pva"], lNo_MonnaiesLien, lNo_Monnaies, MvtDet.Parent.Parent);
                        }
                        break;
                    // Same source choice as Pva, applied only when Champ is still empty.
                    case PolitiquePrixCession.ManuelPva:
                        if (MvtDet[Champ] == null)
                        {
                            long lNo_MagasinSource_ = (long)MvtDet.Parent.Parent["no_magasin"];
                            if (_DicNomMagasins[lNo_MagasinSource_].EnHT)
                            {
                                if (Article["pvaht"] == null) //pas de prix HT
                                {
                                    Article["pvaht"] = 0;
                                }
                                MvtDet[Champ] = CalculPvE((decimal)Article["pvaht"], lNo_MonnaiesLien, lNo_Monnaies, MvtDet.Parent.Parent);
                            }
                            else
                            {
                                MvtDet[Champ] = CalculPvE((decimal)Article["pva"], lNo_MonnaiesLien, lNo_Monnaies, MvtDet.Parent.Parent);
                            }
                        }
                        break;
                    // Any other policy, including Aucune still returned by the header lookup,
                    // fills an empty Champ from pamp through the coefficient.
                    default:
                        if (MvtDet[Champ] == null)
                        {
                            MvtDet[Champ] = CalculPvE((decimal)Article["pamp"], lNo_MonnaiesLien, lNo_Monnaies, MvtDet.Parent.Parent);
                        }
                        break;
                }
            }

            /// <summary>
            /// Applies the header store coefficient before rounding or conversion. For example,
            /// 8.50 with coefficient 1.2 gives 10.20, which CalculPrixCoef then rounds.
            /// </summary>
            private decimal CalculPvE(decimal Valeur, long No_MonnaiesLien, long No_Monnaies, TClassTable MvtMagasin)
            {
                return CalculPrixCoef(Valeur * GetMvtMagasinCoefPa(MvtMagasin), No_MonnaiesLien, No_Monnaies);
            }

            /// <summary>
            /// Rounds to the local decimal setting, or to 4 places whenever a unit model other than
            /// Aucun is active.
            /// </summary>
            private decimal CalculPrixCoef(decimal Valeur, long No_MonnaiesLien, long No_Monnaies)
            {
                int lTailleDecimal = _ParamsValues.LocalComportement.TailleDecimal;
                if (GetModeleUnite() != SystemeMetrique.Aucun)
                {
                    lTailleDecimal = 4;

                }
                // With either id at 0, or both equal, the value is only rounded; conversion needs
                // two distinct non-zero currency ids.
                if (No_Monnaies == 0 || No_MonnaiesLien == 0 || No_MonnaiesLien == No_Monnaies)
                {
                    return System.Math.Round(Valeur, lTailleDecimal);
                }
                else
                {
                    // Both ids must be present in _DicMonnaies. Conversion and rounding are left
                    // to the linked currency's ToConvert, given the target currency and the
                    // decimal size.
                    MetierMonnaiesParites lMonnaiesLien = _DicMonnaies[No_MonnaiesLien];
                    MetierMonnaiesParites lMonnaies = _DicMonnaies[No_Monnaies];


                    //1 unité de mauvaise monnaie doit en vaut autant que x d'unité de la bonne
                    // ex: l'unité devient euro et on a des lives , un livre doit en valoir 3 donc il faut multiplier par 3
                    return lMonnaiesLien.ToConvert(Valeur, lMonnaies, lTailleDecimal);
                }
            }

            /// <summary>
            /// Builds a column name by offsetting the enum's integer value from 'a': value 0 gives
            /// "pva", value 2 gives "pvc". Values past 25 give non-letter characters.
            /// </summary>
            private string GetNomTarification(Tarification Tarification)
            {
                return "pv" + ((char)('a' + (int)Tarification)).ToString();
            }

            /// <summary>
            /// Purchase price: Pamp, Pcf and Pa copy the raw article value with no coefficient,
            /// rounding or conversion. Any other header policy fills Champ from pamp only when it
            /// is empty.
            /// </summary>
            private void GetPAHT(TClassTable Article, TClassTable MvtDet, string Champ)
            {
                PolitiquePrixCession lPolitiquePrixCession = GetMvtMvtMagasinPolitiquePrixCession(MvtDet.Parent.Parent);


                switch (lPolitiquePrixCession)
                {
                    case PolitiquePrixCession.Pamp:
                        MvtDet[Champ] = (decimal)Article["pamp"];
                        break;
                    case PolitiquePrixCession.Pcf:
                        MvtDet[Champ] = (decimal)Article["pa_hc"];
                        break;
                    case PolitiquePrixCession.Pa:
                        MvtDet[Champ] = (decimal)Article["pa"];
                        break;
                    default:
                        if (MvtDet[Champ] == null)
                        {
                            MvtDet[Champ] = (decimal)Article["pamp"];
                        }
                        break;
                }
            }



            /// <summary>
            /// Obtenir le prix de transfert d'un mouvement
            /// </summary>
            /// <param name="NoMagasinEmetteur"></param>
            /// <param name="NoMagasinRecepteur"></param>
            /// <param name="No_Critmod"></param>
            /// <returns></returns>
            public MvtPrixTra GetPrixTra(long NoMagasinEmetteur, long NoMagasinRecepteur, long No_Critmod)
            {//pour la saisie du mvt selon les critère du mouvement type
                // Without a loaded model there are no critmod rows to search, so the result is
                // null, as it is when no row matches.
                if (_ModeleEnCours == null)
                {
                    return null;
                }

                TClassTables Tables = _ModeleEnCours.GetTables("critmod");
                TClassTable Critmod = null;
                // Rows still in creation are skipped; the first stored row with the requested
                // no_critmod wins, and later duplicates are ignored.
                foreach (TClassTable Data in Tables)
                {
                    if (!Data.IsCreation && (long)Data["no_critmod"] == No_Critmod)//no_critmod rajouté depuis le clone
                    {
                        Critmod = Data;
                        break;
                    }
                }
                if (Critmod != null)
                {
                    return GetPrixTra(NoMagasinEmetteur, NoMagasinRecepteur, Critmod);
                }
                else
                {
                    return null;
                }
            }

            public MvtPrixTra GetPrixTra(long NoMagasinEmetteur, long NoMagasinRecepteur, TClassTable Critmod)
            {//pour la saisie du mvt selon les critère du mouvement type
                // Wraps the single receiver in a set to reuse the list builder. The first entry is
                // returned, which for a size-tracked critmod row is the first non-blank size.
                HashSet<long> Hash = new HashSet<long>();
                Hash.Add(NoMagasinRecepteur);

                List<MvtPrixTra> oList = GetPrixTras(NoMagasinEmetteur, Hash, Critmod);

                if (oList.Count > 0)
                {
                    return oList[0];
                }
                else
                {
                    return null;
                }
            }

            /// <summary>
            /// Construction des information de MetierMvtPrixTra pour les objets à  afficher pour la saisie
            /// </summary>
            /// <param name="NoMagasinEmetteur"></param>
            /// <returns></returns>
            public List<MvtPrixTra> GetPrixTras(long NoMagasinEmetteur)
            {//saisie manuelle
                // Covers every store in _HashMagasin and all critmod rows, with no filter.
                return GetPrixTras(NoMagasinEmetteur, _HashMagasin);
            }

            /// <summary>
            /// Construction des information de MetierMvtPrixTra pour les objets à  afficher pour la saisie
            /// </summary>
            /// <param name="NoMagasinEmetteur"></param>
            /// <param name="HashMagasin"></param>
            /// <param name="Critmod"></param>
            /// <returns></returns>
            private List<MvtPrixTra> GetPrixTras(long NoMagasinEmetteur, HashSet<long> HashMagasin, TClassTable Critmod = null)
            {
                // Boxed so movement kinds without an emitting store can set it to null; that null
                // then flows into the key and into each MvtPrixTra.
                object lNo_MagasinEmetteur = NoMagasinEmetteur;
                List<MvtPrixTra> oList = new List<MvtPrixTra>();

                if (_ModeleEnCours == null)
                {
                    return oList;
                }
                TClassTables Datas = _ModeleEnCours.GetTables("critmod");
                List<MvtTaille> Tailles = null;
                SensMvt Sens = SensMvt.Aucun;

                // Direction and emitter depend on the configuration type. Types not listed keep
                // Aucun and keep the emitter.
                switch (GetMvtEntTypeEntConfiguration())
                {
                    case TypeRealMvt.EmissionStock:
                    case TypeRealMvt.ReceptionStock:
                        Sens = SensMvt.Credit;
                        break;
                    case TypeRealMvt.CommandeInterne:
                        Sens = SensMvt.Aucun;
                        break;
                    case TypeRealMvt.Tarification:
                    case TypeRealMvt.Etiquette:
                    case TypeRealMvt.CommandeFournisseur:
                    case TypeRealMvt.Devis:
                    case TypeRealMvt.CommmandeClient:
                        Sens = SensMvt.Aucun;
                        lNo_MagasinEmetteur = null;
                        break;
                    case TypeRealMvt.VenteClient:
                        if (GetMvtEntSousTypeConfiguration() == TypeUniversalMvt.RetrocessionAvoir)
                        {
                            Sens = SensMvt.Credit;
                            lNo_MagasinEmetteur = null;
                        }
                        else
                        {
                            Sens = SensMvt.Debit;
                            lNo_MagasinEmetteur = null;
                        }
                        break;
                    case TypeRealMvt.ReceptionFournisseur:
                        Sens = SensMvt.Credit;
                        lNo_MagasinEmetteur = null;
                        break;
                    case TypeRealMvt.AjustementStock:
                        Sens = SensMvt.Credit;
                        lNo_MagasinEmetteur = null;
                        break;
                }


                // A key is built for each target store and looked up in _DicMvtMagasin; a store
                // with no entry adds nothing to the list.
                foreach (long No_Magasin in HashMagasin)
                {
                    string cle = "";

                    switch (GetMvtEntTypeEntConfiguration())
                    {
                        // The emitter is never null for these types, so the emitting store itself
                        // is always skipped. Internal command keys put the emitter first and the
                        // target last.
                        case TypeRealMvt.CommandeInterne:
                            if (lNo_MagasinEmetteur != null && NoMagasinEmetteur == No_Magasin)
                            {
                                continue;
                            }
                            else
                            {
                                cle = _CleMag(NoMagasinEmetteur, (int)Sens, No_Magasin);
                            }
                            break;
                        // Stock emission and reception put the target store first and the emitter
                        // last, the reverse of internal command keys.
                        case TypeRealMvt.EmissionStock:
                        case TypeRealMvt.ReceptionStock:
                            if (lNo_MagasinEmetteur != null && NoMagasinEmetteur == No_Magasin)
                            {
                                continue;
                            }
                            else
                            {
                                cle = _CleMag(No_Magasin, (int)Sens, lNo_MagasinEmetteur);
                            }
                            break;

                        // Every other type keys on the target store alone, with a null emitter.
                        default:
                            cle = _CleMag(No_Magasin, (int)Sens, null);
                            break;
                    }

                    if (_DicMvtMagasin.ContainsKey(cle))
                    {
                        foreach (TClassTable MvtCrit in Datas)
                        {
                            // A null Critmod selects every row; otherwise rows match by
                            // MagicNumber.Magic, not by no_critmod.
                            if (Critmod == null || Critmod.MagicNumber.Magic == MvtCrit.MagicNumber.Magic)
                            {
                                // An unsized critmod row gives one entry with a null size.
                                if ((bool)MvtCrit["pm"] == false)//le mouvement n'a aucune taille ou n'est pas potentiellement taillé
                                {
                                    MvtPrixTra tsurf = new MvtPrixTra(this, No_Magasin, lNo_MagasinEmetteur, (int)Sens, MvtCrit, null);
                                    oList.Add(tsurf);
                                }
                                else//ou potentiellement taillé
                                {
                                    // Sizes are loaded on first need and reused for every store
                                    // and row in this call.
                                    if (Tailles == null)
                                    {
                                        Tailles = GetTailles();
                                    }

                                    foreach (MvtTaille Taille in Tailles)
                                    {
                                        // Sizes whose name is blank after trimming are left out; a
                                        // null name would throw here.
                                        if (Taille.libTaille.Trim() != "")
                                        {
                                            MvtPrixTra tsurf = new MvtPrixTra(this, No_Magasin, lNo_MagasinEmetteur, (int)Sens, MvtCrit, Taille);
                                            oList.Add(tsurf);
                                        }//Pour une taille ayant pour nom "", on ne la prend pas dans le compte
                                    }
                                }
                            }
                        }
                    }
                }
                return oList;
            }
        }
}
