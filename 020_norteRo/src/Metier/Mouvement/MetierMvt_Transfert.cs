/*
 * Computes per-size quantities for one transfer line, one figure for each display row type, such
 * as orders, sales, stock, requested quantities, remaining quantities and projected end stock, and
 * turns them into totals, sales-performance ratios and metric display pairs. Every figure is read
 * from dictionaries held by the parent _MetierMvt: per-store size rows in
 * _DicMagasinPosTailleArticle, transfer-order quantities keyed by no_critmod, and movement detail
 * rows in _DicMvtDet. How _DicMvtDet is walked and how each row is signed depend on the entry
 * configuration returned by GetMvtEntTypeEntConfiguration. Composite row types call GetQuantite
 * again for simpler types and combine the results. The totals and metric helpers loop over size
 * positions 1 to NombreMaxTaille and call GetQuantite for each.
 */
using RepCommon;
using RepGestionBase;
using RepMetier;
using System;
using System.Collections.Generic;
using RepGestionBase.Replication;
using piu_Systeme;

namespace norteRo.Metier.Mouvement
{
    public partial class MetierMvt : CMetier, IOptionOArondi
    {
        public partial class MvtTransfert : IMetierData
        {

            /// <summary>
            /// Returns the quantity of size position Ordre (1-based, as GetQuantiteTotal calls it
            /// with i + 1) for the row type asked, for this line's store _No_Magasin and article
            /// _CritMod.MagicNumber.Magic. RefExiste tells the caller whether any source data
            /// backed the value, so a displayed 0 can be told apart from a missing record.
            /// Composite row types call this method again with simpler types. None of those calls
            /// reaches back to the composite types, so the recursion always ends.
            /// </summary>
            public int GetQuantite(int Ordre, TypeLigneAffiche TypeLigneAffiche, ref bool RefExiste)
            {
                // The flag defaults to true. Lookup branches set it to false on a miss. Branches
                // that sum detail rows reset it to false and raise it only for a matched row that
                // is not IsCreation. The default branch leaves it true.
                RefExiste = true;

                switch (TypeLigneAffiche)
                {
                    #region case
                    case TypeLigneAffiche.Cde :

                        // Quantity already requested for this store. It is deducted from the order
                        // figure only when transfer orders are received through IsRecCdeParTra,
                        // and otherwise stays 0.
                        int DemandeMagUnique = 0;

                        if (_MetierMvt.IsRecCdeParTra())
                        {
                            bool nada = false;
                            // The existence flag of this nested lookup is discarded, so it cannot
                            // clear RefExiste for the order row.
                            DemandeMagUnique = GetQuantite(Ordre, TypeLigneAffiche.DemandeMagUnique, ref nada);
                        }

                        // All three key levels (store, article, size) are checked before indexing,
                        // because indexing a missing Dictionary key throws KeyNotFoundException
                        // instead of returning a default.
                        if (_MetierMvt._DicMagasinPosTailleArticle.ContainsKey(_No_Magasin) && _MetierMvt._DicMagasinPosTailleArticle[_No_Magasin].ContainsKey((long) _CritMod.MagicNumber.Magic) && _MetierMvt._DicMagasinPosTailleArticle[_No_Magasin][(long)_CritMod.MagicNumber.Magic].ContainsKey(Ordre))
                        {
                            // The cell is unboxed straight to int, so the "cde" column must hold a
                            // boxed int value.
                            int val =  (int) (_MetierMvt._DicMagasinPosTailleArticle[_No_Magasin][(long)_CritMod.MagicNumber.Magic][Ordre])["cde"]  - DemandeMagUnique;

                            // The ordered quantity minus the request is floored at 0. Example: cde
                            // 10 and request 4 give 6, but a request of 12 gives 0 instead of -2.
                            if(val<0)
                            {
                                val = 0;
                            }

                            int qcip =  (int)(_MetierMvt._DicMagasinPosTailleArticle[_No_Magasin][(long)_CritMod.MagicNumber.Magic][Ordre])["qcip"];
                            int qtrarep =  (int)(_MetierMvt._DicMagasinPosTailleArticle[_No_Magasin][(long)_CritMod.MagicNumber.Magic][Ordre])["qtrarep"];
                            // The "qcip" and "qtrarep" values are added after the floor, so they
                            // are never clamped. Example: floored 6 plus qcip 2 plus qtrarep 1
                            // returns 9.
                            return val + qcip + qtrarep;

                        }
                        else
                        {
                            // When there is no size row for this store, article or size, the
                            // result is 0 and marked as not existing.
                            RefExiste = false;
                            return 0;
                        }

                    // Returns the raw "qcim" column as is. QteStockFinAttente floors it at 0
                    // before subtracting it.
                    case TypeLigneAffiche.QciM:

                        if (_MetierMvt._DicMagasinPosTailleArticle.ContainsKey(_No_Magasin) && _MetierMvt._DicMagasinPosTailleArticle[_No_Magasin].ContainsKey((long)_CritMod.MagicNumber.Magic) && _MetierMvt._DicMagasinPosTailleArticle[_No_Magasin][(long)_CritMod.MagicNumber.Magic].ContainsKey(Ordre))
                        {
                            return (int)(_MetierMvt._DicMagasinPosTailleArticle[_No_Magasin][(long)_CritMod.MagicNumber.Magic][Ordre])["qcim"];
                        }
                        else
                        {
                            RefExiste = false;
                            return 0;
                        }
                    // Returns the raw "qvt" sales column. GetPerfVteTotal sums it across sizes as
                    // the numerator of the sales ratio.
                    case TypeLigneAffiche.Vte:


                        if (_MetierMvt._DicMagasinPosTailleArticle.ContainsKey(_No_Magasin) && _MetierMvt._DicMagasinPosTailleArticle[_No_Magasin].ContainsKey((long)_CritMod.MagicNumber.Magic) && _MetierMvt._DicMagasinPosTailleArticle[_No_Magasin][(long)_CritMod.MagicNumber.Magic].ContainsKey(Ordre))
                        {
                            return (int)(_MetierMvt._DicMagasinPosTailleArticle[_No_Magasin][(long)_CritMod.MagicNumber.Magic][Ordre])["qvt"];
                        }
                        else
                        {
                            RefExiste = false;
                            return 0;
                        }

                    // Delivered figure built from four columns of the same size row.
                    case TypeLigneAffiche.Liv:

                        if (_MetierMvt._DicMagasinPosTailleArticle.ContainsKey(_No_Magasin) && _MetierMvt._DicMagasinPosTailleArticle[_No_Magasin].ContainsKey((long)_CritMod.MagicNumber.Magic) && _MetierMvt._DicMagasinPosTailleArticle[_No_Magasin][(long)_CritMod.MagicNumber.Magic].ContainsKey(Ordre))
                        {
                            int qlv = (int)(_MetierMvt._DicMagasinPosTailleArticle[_No_Magasin][(long)_CritMod.MagicNumber.Magic][Ordre])["qlv"];
                            int qrc = (int)(_MetierMvt._DicMagasinPosTailleArticle[_No_Magasin][(long)_CritMod.MagicNumber.Magic][Ordre])["qrc"];
                            int qrd = (int)(_MetierMvt._DicMagasinPosTailleArticle[_No_Magasin][(long)_CritMod.MagicNumber.Magic][Ordre])["qrd"];
                            int qtrarep = (int)(_MetierMvt._DicMagasinPosTailleArticle[_No_Magasin][(long)_CritMod.MagicNumber.Magic][Ordre])["qtrarep"];
                            // qlv plus qrc minus qrd plus qtrarep. Example: 12 + 2 - 1 + 3 returns
                            // 16. No floor is applied here, so the result can be negative.
                            return qlv + qrc - qrd + qtrarep;
                        }
                        else
                        {
                            RefExiste = false;
                            return 0;
                        }

                    // Current stock column. StockFin starts from the same value, and
                    // GetPerfVteTotal uses it as the denominator share.
                    case TypeLigneAffiche.Stock:

                        if (_MetierMvt._DicMagasinPosTailleArticle.ContainsKey(_No_Magasin) && _MetierMvt._DicMagasinPosTailleArticle[_No_Magasin].ContainsKey((long)_CritMod.MagicNumber.Magic) && _MetierMvt._DicMagasinPosTailleArticle[_No_Magasin][(long)_CritMod.MagicNumber.Magic].ContainsKey(Ordre))
                        {
                            return (int)(_MetierMvt._DicMagasinPosTailleArticle[_No_Magasin][(long)_CritMod.MagicNumber.Magic][Ordre])["stock"];
                        }
                        else
                        {
                            RefExiste = false;
                            return 0;
                        }

                    // Total transfer-order quantity for the critmod and size, across all stores.
                    case TypeLigneAffiche.QtTotalCdeTra:

                        // Only the reception store returns this total. Every other store gets 0
                        // with RefExiste false. A null no_critmod also counts as missing.
                        if (_No_Magasin == _MetierMvt.GetMagasinReception() && _CritMod["no_critmod"] != null)
                        {
                            // Direct unboxing cast, so the "no_critmod" cell must hold a long.
                            long  no_critmod = (long)_CritMod["no_critmod"];
                            // This dictionary is keyed by critmod and size only, with no store
                            // level, which is why the store test above decides who sees the total.
                            if (_MetierMvt._DicCritModPosTailleQteCde.ContainsKey(no_critmod)  && _MetierMvt._DicCritModPosTailleQteCde[no_critmod].ContainsKey(Ordre))
                            {
                                return _MetierMvt._DicCritModPosTailleQteCde[no_critmod][Ordre];
                            }
                            else
                            {

                                RefExiste = false;
                                return 0;
                            }
                        }
                        else
                        {
                            RefExiste = false;
                            return 0;
                        }

                    // Per-store version of QtCdeTra. It reads critmod, then store, then size, and
                    // is not limited to the reception store.
                    case TypeLigneAffiche.QtCdeTra:

                        if (_CritMod["no_critmod"] != null)
                        {
                            long no_critmod = (long)_CritMod["no_critmod"];
                            if (_MetierMvt._DicCritModMagPosTailleQteCde.ContainsKey(no_critmod) && _MetierMvt._DicCritModMagPosTailleQteCde[no_critmod].ContainsKey(_No_Magasin) && _MetierMvt._DicCritModMagPosTailleQteCde[no_critmod][_No_Magasin].ContainsKey(Ordre))
                            {
                                return _MetierMvt._DicCritModMagPosTailleQteCde[no_critmod][_No_Magasin][Ordre];
                            }
                            else
                            {

                                RefExiste = false;
                                return 0;
                            }
                        }
                        else
                        {
                            RefExiste = false;
                            return 0;
                        }
                    // Transfer order still to be covered for this store: the order quantity
                    // combined with the single-store requested quantity.
                    case TypeLigneAffiche.QtCdeTraRes:
                        {
                            bool existCdeTra =false;
                            bool existDemande =false;
                            int val = 0;
                            // The result is order minus request when IsRecCdeParTraLaVraix holds.
                            // Otherwise it is order plus request. Example: order 8 and request 3
                            // give 5 in the first case and 11 in the second.
                            if(Metier.IsRecCdeParTraLaVraix())
                            {
                                val = GetQuantite(Ordre, TypeLigneAffiche.QtCdeTra, ref existCdeTra) - GetQuantite(Ordre, TypeLigneAffiche.DemandeMagUnique, ref existDemande);
                            }
                            else
                            {
                                val = GetQuantite(Ordre, TypeLigneAffiche.QtCdeTra, ref existCdeTra) + GetQuantite(Ordre, TypeLigneAffiche.DemandeMagUnique, ref existDemande);
                            }

                            // The row counts as existing when either source existed.
                            RefExiste = existCdeTra  || existDemande;
                            // Negative results are floored at 0. Example: order 2 and request 5
                            // under the subtracting mode give 0, not -3.
                            return val > 0 ? val : 0; ;
                        }
                    // Same as QtCdeTraRes but built on the cross-store total. It pairs that total
                    // with the Demande row type instead of DemandeMagUnique.
                    case TypeLigneAffiche.QtTotalCdeTraRes:
                        {
                            bool existCdeTra = false;
                            bool existDemande = false;
                            int val = 0;
                            // The subtract-or-add choice is made by the same IsRecCdeParTraLaVraix
                            // test as for the per-store variant.
                            if (Metier.IsRecCdeParTraLaVraix())
                            {
                                val = GetQuantite(Ordre, TypeLigneAffiche.QtTotalCdeTra, ref existCdeTra) - GetQuantite(Ordre, TypeLigneAffiche.Demande, ref existDemande);
                            }
                            else
                            {
                                val = GetQuantite(Ordre, TypeLigneAffiche.QtTotalCdeTra, ref existCdeTra) + GetQuantite(Ordre, TypeLigneAffiche.Demande, ref existDemande);
                            }

                            RefExiste = existCdeTra || existDemande;
                            return val > 0 ? val : 0; ;
                        }

                    // The row types from here down to DemandeMagUnique share one body, which sums
                    // a column of the movement detail rows. Only the column, the sign and the walk
                    // through _DicMvtDet differ.
                    case TypeLigneAffiche.Demande:
                    case TypeLigneAffiche.QtCde:
                    case TypeLigneAffiche.QtMvt:
                    case TypeLigneAffiche.QtA:
                    case TypeLigneAffiche.QtMvtCde:

                    case TypeLigneAffiche.DemandeMagUnique:
                        {
                            // Cleared here so that RefExiste ends up true only when at least one
                            // matched detail row is not IsCreation.
                            RefExiste = false;
                            int ret = 0;
                            // Defaults: unit multiplier and the ordered-quantity column. These
                            // stay in force when _Type matches none of the inner cases.
                            int change = 1;
                            string variable = "qt_cde";

                            // The column is picked from this line's own _Type field, not from the
                            // requested row type. The requested type only matters again in the
                            // IsRecCdeParTra test further down.
                            switch (this._Type)
                            {
                                case TypeLigneAffiche.Demande :
                                case TypeLigneAffiche.DemandeMagUnique :
                                    //DM2 #7666 Pour les déstockages il faut prendre en compte les quantités affichés en * -1
                                    change = _Sens;

                                    
                                    variable = "qt_cde";
                                    break;
                                case TypeLigneAffiche.QtCde:
                                    variable = "qt_cde";
                                    break;
                                case TypeLigneAffiche.QtMvt:
                                    variable = "qt_mvt";
                                    break;
                                case TypeLigneAffiche.QtA:
                                    variable = "qt_a";
                                    break;
                                case TypeLigneAffiche.QtMvtCde:
                                    variable = "qt_mvtcde";
                                    break;
                            }

                            // Each configuration stores detail rows under a different key layout
                            // in _DicMvtDet, so each one walks the dictionary in its own way.
                            switch (_MetierMvt.GetMvtEntTypeEntConfiguration())
                            {
                                case TypeRealMvt.EmissionStock:
                                case TypeRealMvt.ReceptionStock:
                                    {
                                        // _Demande indexes the article and store levels without
                                        // checking them, so both must be present before it is
                                        // called.
                                        if (_MetierMvt._DicMvtDet.ContainsKey(_CritMod.MagicNumber.Magic) && _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic].ContainsKey(_No_Magasin))
                                        {
                                            #region QT

                                            // Stock movements read
                                            // [article][store][sens][size][linked store] through
                                            // _Demande, using this line's own direction _Sens.
                                            _Demande(_CritMod.MagicNumber, _No_Magasin, _Sens, Ordre, ref ret, ref RefExiste, variable);

                                            // When transfer orders are received and the plain
                                            // Demande row is asked for, a second pass adds the
                                            // rows stored under direction -1.
                                            if(_MetierMvt.IsRecCdeParTra() && TypeLigneAffiche == TypeLigneAffiche.Demande)
                                            {
                                                // _Demande turns the multiplier for direction -1
                                                // into +1 in this mode, so these rows are added with
                                                // a positive sign, not subtracted.
                                                _Demande(_CritMod.MagicNumber, _No_Magasin, -1, Ordre, ref ret, ref RefExiste, variable);
                                            }

                                            #endregion
                                        }
                                        break;
                                    }
                                // Quotes, customer orders and customer sales read [article][linked
                                // store][sens][size][store], which is the reverse of the store
                                // order used for stock movements.
                                case TypeRealMvt.Devis:
                                case TypeRealMvt.CommmandeClient:
                                case TypeRealMvt.VenteClient:
                                    {

                                        if (_MetierMvt._DicMvtDet.ContainsKey(_CritMod.MagicNumber.Magic))
                                        {

                                            // A null _No_MagasinLien and a value of 0 are both
                                            // treated as having no linked store.
                                            if ((this._No_MagasinLien != null?(long)this._No_MagasinLien :0) != 0)
                                            {
                                                if (_MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic].ContainsKey( (long) _No_MagasinLien))
                                                {
                                                    change = 1;
                                                    // All three inner levels are checked before the row
                                                    // is read. If any is missing, nothing is added and
                                                    // RefExiste stays false.
                                                    if (_MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][(long)_No_MagasinLien].ContainsKey(_Sens) && _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][(long)_No_MagasinLien][_Sens].ContainsKey(Ordre) && _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][(long)_No_MagasinLien][_Sens][Ordre].ContainsKey(_No_Magasin))
                                                    {
                                                        TClassTable clatbl = _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][(long)_No_MagasinLien][_Sens][Ordre][_No_Magasin];

                                                        // Each value is cast to int and added with a
                                                        // positive sign in these configurations.
                                                        ret += (int)clatbl[variable] * change;
                                                        RefExiste = !clatbl.IsCreation || RefExiste;
                                                    }


                                                }
                                            }
                                            else
                                            {
                                                // Without a linked store, matching rows under every
                                                // linked-store key and every inner store key are
                                                // added, whichever store this line belongs to.
                                                foreach (long magLiaisonId in _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic].Keys)
                                                {
                                                    if (_MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic].ContainsKey(magLiaisonId) && _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][magLiaisonId].ContainsKey(_Sens) && _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][magLiaisonId][_Sens].ContainsKey(Ordre))
                                                    {
                                                        foreach (long magId in _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][magLiaisonId][_Sens][Ordre].Keys)
                                                        {
                                                            change = 1;
                                                            TClassTable clatbl = _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][magLiaisonId][_Sens][Ordre][(long)magId];

                                                            ret += (int)clatbl[variable] * change;
                                                            RefExiste = !clatbl.IsCreation || RefExiste;
                                                        }
                                                    }
                                                }

                                            }

                                        }

                                        break;
                                    }
                                // Internal orders use the same key layout as customer documents,
                                // but without a linked store each row is signed by which side of
                                // the link this store is on.
                                case TypeRealMvt.CommandeInterne:
                                    {

                                        if (_MetierMvt._DicMvtDet.ContainsKey(_CritMod.MagicNumber.Magic))
                                        {

                                            if ((this._No_MagasinLien != null ? (long)this._No_MagasinLien : 0) != 0)
                                            {
                                                if (_MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic].ContainsKey((long)_No_MagasinLien))
                                                {
                                                    change = 1;
                                                    if (_MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][(long)_No_MagasinLien].ContainsKey(_Sens) && _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][(long)_No_MagasinLien][_Sens].ContainsKey(Ordre) && _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][(long)_No_MagasinLien][_Sens][Ordre].ContainsKey(_No_Magasin))
                                                    {
                                                        TClassTable clatbl = _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][(long)_No_MagasinLien][_Sens][Ordre][_No_Magasin];

                                                        ret += (int)clatbl[variable] * change;
                                                        RefExiste = !clatbl.IsCreation || RefExiste;
                                                    }


                                                }
                                            }
                                            else
                                            {
                                                foreach (long magLiaisonId in _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic].Keys)
                                                {
                                                    if (_MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic].ContainsKey(magLiaisonId) && _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][magLiaisonId].ContainsKey(_Sens) && _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][magLiaisonId][_Sens].ContainsKey(Ordre))
                                                    {
                                                        foreach (long magId in _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][magLiaisonId][_Sens][Ordre].Keys)
                                                        {
                                                            // Rows whose outer key is this store count
                                                            // negatively. Rows where this store is only the
                                                            // inner key count positively, and rows for other
                                                            // stores are skipped. Example: a row of 10 keyed
                                                            // outer 5 and inner 7 gives -10 for store 5, +10 for
                                                            // store 7 and 0 for store 9.
                                                            if(_No_Magasin == magLiaisonId)
                                                            {
                                                                // The outer-key test comes first, so a row whose
                                                                // outer and inner keys are both this store is
                                                                // subtracted.
                                                                change = -1;
                                                            }
                                                            else if (magId != _No_Magasin)
                                                            {
                                                                continue;
                                                            }
                                                            else
                                                            {
                                                                change = 1;
                                                            }

                                                            TClassTable clatbl = _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][magLiaisonId][_Sens][Ordre][(long)magId];

                                                            ret += (int)clatbl[variable] * change;
                                                            RefExiste = !clatbl.IsCreation || RefExiste;
                                                        }
                                                    }
                                                }

                                            }

                                        }

                                        break;
                                    }
                            }

                            // Holds 0 with RefExiste false when the configuration matches no case
                            // or no row was found.
                            return ret;
                        }
                    // Projected end stock: the current stock column plus the signed movement
                    // quantities of this line's configuration.
                    case TypeLigneAffiche.StockFin:
                        {
                            // Unlike the other lookups, a missing size row leaves the base at 0
                            // and does not clear RefExiste.
                            int ret2 = 0;

                            if (_MetierMvt._DicMagasinPosTailleArticle.ContainsKey(_No_Magasin) && _MetierMvt._DicMagasinPosTailleArticle[_No_Magasin].ContainsKey((long)_CritMod.MagicNumber.Magic) && _MetierMvt._DicMagasinPosTailleArticle[_No_Magasin][(long)_CritMod.MagicNumber.Magic].ContainsKey(Ordre))
                            {
                                ret2 = (int)(_MetierMvt._DicMagasinPosTailleArticle[_No_Magasin][(long)_CritMod.MagicNumber.Magic][Ordre])["stock"];
                            }


                            // Configurations not listed below return the plain stock value.
                            switch (_MetierMvt.GetMvtEntTypeEntConfiguration())
                            {
                                case TypeRealMvt.EmissionStock:
                                case TypeRealMvt.ReceptionStock:
                                    {
                                        if (_MetierMvt._DicMvtDet.ContainsKey(_CritMod.MagicNumber.Magic) && _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic].ContainsKey(_No_Magasin))
                                        {
                                            #region QT

                                            // The values of this store's entry are per-direction
                                            // maps of size to rows. Every direction is visited,
                                            // not only _Sens.
                                            foreach (Dictionary<int, Dictionary<long, TClassTable>> item in _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][_No_Magasin].Values)
                                            {
                                                if (item.ContainsKey(Ordre))
                                                {
                                                    foreach (TClassTable mvtDet in item[Ordre].Values)
                                                    {
                                                        // The sign is read from the "sens" cell of the row's
                                                        // grandparent table, not from the dictionary key.
                                                        // The cell must hold a boxed int.
                                                        int sens = (int)mvtDet.Parent.Parent["sens"];

                                                        // Example: stock 20 with a row of 5 in direction 1
                                                        // and a row of 3 in direction -1 gives 20 + 5 - 3 =
                                                        // 22.
                                                        ret2 += (int)mvtDet["qt_cde"] * sens;

                                                        RefExiste = !mvtDet.IsCreation || RefExiste;

                                                    }
                                                }
                                            }

                                            #endregion
                                        }

                                        // For the reception store, with transfer orders received,
                                        // the requested quantity of the Demande row type is added
                                        // on top.
                                        if (_MetierMvt.IsRecCdeParTra() && this._No_Magasin == _MetierMvt.GetMagasinReception())
                                        {

                                                bool exist2 = false;

                                                // This nested call leaves RefExiste untouched,
                                                // because its existence flag goes to exist2.
                                                ret2 = ret2 + GetQuantite(Ordre, TypeLigneAffiche.Demande, ref exist2);
                                        }
                                        break;
                                    }
                                // Internal orders, quotes and customer orders share the signed
                                // rule used for internal orders above, applied to the "qt_cde"
                                // column.
                                case TypeRealMvt.CommandeInterne:
                                case TypeRealMvt.Devis:
                                case TypeRealMvt.CommmandeClient:

                                    {

                                        if (_MetierMvt._DicMvtDet.ContainsKey(_CritMod.MagicNumber.Magic))
                                        {
                                            // The initial -1 is always replaced inside the loop
                                            // before a row is used.
                                            int change = -1;
                                            foreach (long magLiaisonId in _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic].Keys)
                                            {
                                                if (_MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic].ContainsKey(magLiaisonId) && _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][magLiaisonId].ContainsKey(_Sens) && _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][magLiaisonId][_Sens].ContainsKey(Ordre))
                                                {
                                                    foreach (long magId in _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][magLiaisonId][_Sens][Ordre].Keys)
                                                    {
                                                        if(_No_Magasin == magLiaisonId)
                                                        {
                                                            change = -1;
                                                        }
                                                        else if (magId != _No_Magasin)
                                                        {
                                                            continue;
                                                        }
                                                        else
                                                        {
                                                            change = 1;
                                                        }

                                                        TClassTable clatbl = _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][magLiaisonId][_Sens][Ordre][magId];

                                                        ret2 += (int)clatbl["qt_cde"] * change;

                                                        RefExiste = !clatbl.IsCreation || RefExiste;

                                                    }
                                                }
                                            }

                                        }

                                        break;
                                    }
                                // For customer sales, every matching row is multiplied by this
                                // line's direction _Sens, whatever its store keys are.
                                case TypeRealMvt.VenteClient:
                                    {

                                        if (_MetierMvt._DicMvtDet.ContainsKey(_CritMod.MagicNumber.Magic))
                                        {
                                            foreach (long magLiaisonId in _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic].Keys)
                                            {
                                                if (_MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic].ContainsKey(magLiaisonId) && _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][magLiaisonId].ContainsKey(_Sens) && _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][magLiaisonId][_Sens].ContainsKey(Ordre))
                                                {
                                                    foreach( long magId in _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][magLiaisonId][_Sens][Ordre].Keys)
                                                    {
                                                        TClassTable clatbl = _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][magLiaisonId][_Sens][Ordre][magId];

                                                        ret2 += (int)clatbl["qt_cde"] * _Sens;

                                                        RefExiste = !clatbl.IsCreation || RefExiste;

                                                    }
                                                }
                                            }

                                        }

                                        break;
                                    }

                            }

                            return ret2;

                        }
                    // Remaining quantity per row: ordered minus "qt_mvtcde" minus "qt_a",
                    // multiplied by the sign of the configuration.
                    case TypeLigneAffiche.QteReste:
                        {
                            int ret3 = 0;
                            // Starts as this line's direction. Only the stock-movement branch
                            // keeps it, because the other branches set it to +1 or -1 before using
                            // it.
                            int change = _Sens;



                            switch (_MetierMvt.GetMvtEntTypeEntConfiguration())
                            {
                                case TypeRealMvt.EmissionStock:
                                case TypeRealMvt.ReceptionStock:
                                    {
                                        // All four levels (article, store, direction, size) are
                                        // checked before indexing, unlike the Demande path, which
                                        // relies on _Demande.
                                        if (_MetierMvt._DicMvtDet.ContainsKey(_CritMod.MagicNumber.Magic) && _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic].ContainsKey(_No_Magasin) && _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][_No_Magasin].ContainsKey(_Sens) && _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][_No_Magasin][_Sens].ContainsKey(Ordre))
                                        {
                                            #region QT


                                            // A missing linked store is looked up as key 0.
                                            long magLiaisonId = this._No_MagasinLien != null? (long)this._No_MagasinLien : 0;

                                            if (_MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][_No_Magasin][_Sens][Ordre].ContainsKey(magLiaisonId))
                                            {
                                                TClassTable clatbl = _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][_No_Magasin][_Sens][Ordre][magLiaisonId];

                                                // Example: qt_cde 10, qt_mvtcde 4 and qt_a 1 with
                                                // direction -1 give (10 - 4 - 1) * -1 = -5.
                                                ret3 += ((int)clatbl["qt_cde"] - (int)clatbl["qt_mvtcde"] - (int)clatbl["qt_a"]) * change;
                                                RefExiste = !clatbl.IsCreation || RefExiste;


                                            }
                                            else if (this._No_MagasinLien == null)
                                            {
                                                // Reached only when key 0 is missing and no linked
                                                // store is set, so every row of this direction and
                                                // size is summed. When a linked store is set but
                                                // missing, nothing is added.
                                                foreach (TClassTable clatbl2 in _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][_No_Magasin][_Sens][Ordre].Values)
                                                {
                                                    ret3 += ((int)clatbl2["qt_cde"] - (int)clatbl2["qt_mvtcde"] - (int)clatbl2["qt_a"]) * change;
                                                    RefExiste = !clatbl2.IsCreation || RefExiste;
                                                }

                                            }

                                            #endregion
                                        }
                                        break;
                                    }
                                case TypeRealMvt.Devis:
                                case TypeRealMvt.CommmandeClient:
                                case TypeRealMvt.VenteClient:
                                    {

                                        if (_MetierMvt._DicMvtDet.ContainsKey(_CritMod.MagicNumber.Magic))
                                        {

                                            // With a linked store, the row for this store under
                                            // that link is taken with a positive sign.
                                            if ((this._No_MagasinLien != null ? (long)this._No_MagasinLien : 0) != 0)
                                            {
                                                if (_MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic].ContainsKey((long)_No_MagasinLien))
                                                {
                                                    change = 1;
                                                    if (_MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][(long)_No_MagasinLien].ContainsKey(_Sens) && _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][(long)_No_MagasinLien][_Sens].ContainsKey(Ordre) && _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][(long)_No_MagasinLien][_Sens][Ordre].ContainsKey(_No_Magasin))
                                                    {
                                                        TClassTable clatbl = _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][(long)_No_MagasinLien][_Sens][Ordre][_No_Magasin];

                                                        ret3 += ((int)clatbl["qt_cde"] - (int)clatbl["qt_mvtcde"] - (int)clatbl["qt_a"]) * change;
                                                        RefExiste = !clatbl.IsCreation || RefExiste;
                                                    }


                                                }
                                            }
                                            else
                                            {
                                                foreach (long magLiaisonId in _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic].Keys)
                                                {
                                                    if (_MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic].ContainsKey(magLiaisonId) && _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][magLiaisonId].ContainsKey(_Sens) && _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][magLiaisonId][_Sens].ContainsKey(Ordre))
                                                    {
                                                        foreach (long magId in _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][magLiaisonId][_Sens][Ordre].Keys)
                                                        {
                                                            // Without a linked store, the same signing as for
                                                            // internal orders applies: subtract when this store
                                                            // is the outer key, add when it is the inner key,
                                                            // and skip other stores.
                                                            if(_No_Magasin == magLiaisonId)
                                                            {
                                                                change = -1;
                                                            }
                                                            else if (magId != _No_Magasin)
                                                            {
                                                                continue;

                                                            }
                                                            else
                                                            {
                                                                change = 1;
                                                            }

                                                            TClassTable clatbl = _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][magLiaisonId][_Sens][Ordre][(long)magId];

                                                            ret3 += ((int)clatbl["qt_cde"] - (int)clatbl["qt_mvtcde"] - (int)clatbl["qt_a"]) * change;
                                                            RefExiste = !clatbl.IsCreation || RefExiste;
                                                        }
                                                    }
                                                }

                                            }

                                        }

                                        break;
                                    }
                                // This repeats the customer-document rule above, for internal
                                // orders.
                                case TypeRealMvt.CommandeInterne:
                                    {

                                        if (_MetierMvt._DicMvtDet.ContainsKey(_CritMod.MagicNumber.Magic))
                                        {

                                            if ((this._No_MagasinLien != null ? (long)this._No_MagasinLien : 0) != 0)
                                            {
                                                if (_MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic].ContainsKey((long)_No_MagasinLien))
                                                {
                                                    change = 1;
                                                    if (_MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][(long)_No_MagasinLien].ContainsKey(_Sens) && _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][(long)_No_MagasinLien][_Sens].ContainsKey(Ordre) && _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][(long)_No_MagasinLien][_Sens][Ordre].ContainsKey(_No_Magasin))
                                                    {
                                                        TClassTable clatbl = _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][(long)_No_MagasinLien][_Sens][Ordre][_No_Magasin];

                                                        ret3 += ((int)clatbl["qt_cde"] - (int)clatbl["qt_mvtcde"] - (int)clatbl["qt_a"]) * change;
                                                        RefExiste = !clatbl.IsCreation || RefExiste;
                                                    }


                                                }
                                            }
                                            else
                                            {
                                                foreach (long magLiaisonId in _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic].Keys)
                                                {
                                                    if (_MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic].ContainsKey(magLiaisonId) && _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][magLiaisonId].ContainsKey(_Sens) && _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][magLiaisonId][_Sens].ContainsKey(Ordre))
                                                    {
                                                        foreach (long magId in _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][magLiaisonId][_Sens][Ordre].Keys)
                                                        {
                                                            if (magLiaisonId == _No_Magasin)
                                                            {
                                                                change = -1;
                                                            }
                                                            else if (magId != _No_Magasin)
                                                            {
                                                                continue;
                                                            }
                                                            else {
                                                                change = 1;
                                                            }

                                                            TClassTable clatbl = _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][magLiaisonId][_Sens][Ordre][magId];

                                                            ret3 += ((int)clatbl["qt_cde"] - (int)clatbl["qt_mvtcde"] - (int)clatbl["qt_a"]) * change;
                                                            RefExiste = !clatbl.IsCreation || RefExiste;
                                                        }
                                                    }
                                                }

                                            }

                                        }

                                        break;
                                    }
                            }

                            return ret3;
                        }

                    // Projected end stock net of pending incoming goods: end stock, minus floored
                    // qcim, plus floored order quantity.
                    case TypeLigneAffiche.QteStockFinAttente:
                        {

                            bool exQci = false;
                            int qci = GetQuantite(Ordre, TypeLigneAffiche.QciM, ref exQci);
                            // Every GetQuantite call first sets its flag to true, so the Cde call
                            // on the next line overwrites whatever StockFin leaves in RefExiste.
                            int stockFin = GetQuantite(Ordre, TypeLigneAffiche.StockFin, ref RefExiste);
                            int cde = GetQuantite(Ordre, TypeLigneAffiche.Cde, ref RefExiste);

                            // The final flag is the Cde lookup's existence, or the QciM lookup's.
                            RefExiste = RefExiste || exQci;
                            // Example: end stock 22, qcim 3 and order 9 give 22 - 3 + 9 = 28. A
                            // negative qcim of -2 counts as 0 and gives 31.
                            return stockFin - (qci > 0  ? qci : 0) + (cde > 0 ? cde : 0);
                        }
                    #endregion
                    // Row types without a case return 0, with RefExiste still true.
                    default:
                        {
                            return 0;
                        }
                }

            }


            /// <summary>
            /// Adds the variable column of this store's detail rows for one direction and size to
            /// qte, scaled by the direction. Callers must have checked that _DicMvtDet holds the
            /// article and store levels, because those two are indexed without a check here.
            /// </summary>
            private void _Demande(MagicNumber MagicCritmod, long No_Magasin, int Sens, int Ordre, ref int qte, ref bool RefExiste, string variable)
            {

                // The direction passed in is the multiplier, so rows under direction -1 are
                // normally subtracted.
                int change = Sens;

                // When transfer orders are received, any direction of 0 or less is counted as +1.
                // This is why the second Demande pass with -1 adds instead of subtracting.
                if(change <= 0 && _MetierMvt.IsRecCdeParTra())
                {
                    change = 1;
                }


                // The original Sens, not the adjusted multiplier, selects the dictionary entry.
                if (_MetierMvt._DicMvtDet[MagicCritmod.Magic][No_Magasin].ContainsKey(Sens) && _MetierMvt._DicMvtDet[MagicCritmod.Magic][No_Magasin][Sens].ContainsKey(Ordre))
                {
                    // Rows with no linked store are keyed under 0, so a null link is looked up as
                    // 0.
                    long magLiaison = this._No_MagasinLien != null ? (long)this._No_MagasinLien : 0;

                    // An exact match on the linked-store key takes that one row only.
                    if (_MetierMvt._DicMvtDet[MagicCritmod.Magic][No_Magasin][Sens][Ordre].ContainsKey(magLiaison))
                    {
                        TClassTable clatbl = _MetierMvt._DicMvtDet[MagicCritmod.Magic][No_Magasin][Sens][Ordre][magLiaison];

                        qte += (int)clatbl[variable] * change;
                        RefExiste = !clatbl.IsCreation || RefExiste;

                    }
                    else if (this._No_MagasinLien == null)
                    {
                        // Reached only without a linked store when key 0 is missing. Every row of
                        // this direction and size is then summed, whatever its key.
                        int s = Sens;

                        if (_MetierMvt._DicMvtDet[MagicCritmod.Magic][No_Magasin].ContainsKey(s) && _MetierMvt._DicMvtDet[MagicCritmod.Magic][No_Magasin][s].ContainsKey(Ordre))
                        {
                            foreach (TClassTable item in _MetierMvt._DicMvtDet[MagicCritmod.Magic][No_Magasin][s][Ordre].Values)
                            {
                                qte += (int)item[variable] * change;

                                RefExiste = !item.IsCreation || RefExiste;
                            }
                        }

                    }
                }
            }

            /// <summary>
            /// Sum over size positions 1 to NombreMaxTaille of the single-argument GetQuantite.
            /// Positions are passed 1-based.
            /// </summary>
            public int GetQuantiteTotal()
            {
                int ret = 0;

                for (int i = 0; i < _MetierMvt._ParamsValues.LocalComportement.NombreMaxTaille; i++)
                {
                    int qte = GetQuantite(i + 1);

                    ret += qte;

                }

                return ret;
            }

            /// <summary>
            /// Sum of one row type across all size positions. Existence flags are ignored, so sizes
            /// that are missing contribute 0.
            /// </summary>
            public int GetQuantiteTotal(TypeLigneAffiche TypeLigneAffiche)
            {
                bool nada = true;
                int ret = 0;

                for (int i = 0; i < _MetierMvt._ParamsValues.LocalComportement.NombreMaxTaille; i++)
                {
                    // Composite types are evaluated size by size, so the floors in QtCdeTraRes or
                    // Cde apply per size before summing. Example: sizes giving -2 and 5 add up to
                    // 0 + 5 = 5, not 3.
                    int qte = GetQuantite(i + 1, TypeLigneAffiche, ref nada);

                    ret += qte;

                }

                return ret;
            }


            /// <summary>
            /// Quantity of one size, returned as the two-element pair built by GetValeurMetrique.
            /// </summary>
            public object[] GetQuantiteMetrique(int Ordre)
            {


                int Qte = GetQuantite(Ordre);

                return GetValeurMetrique(Qte);
            }


            /// <summary>
            /// Total of the single-argument quantities over all sizes, as a metric pair.
            /// </summary>
            public object[] GetQuantiteMetriqueTotal()
            {

                int Qte = GetQuantiteTotal();


                return GetValeurMetrique(Qte);
            }

            /// <summary>
            /// Total of one row type, as a metric pair.
            /// </summary>
            public object[] GetQuantiteMetriqueTotal(TypeLigneAffiche TypeLigneAffiche)
            {

                // Summing per-size percentages would be meaningless, so PerfVte goes to
                // GetPerfVteTotal, which divides total sales by total sales plus stock.
                if (TypeLigneAffiche == TypeLigneAffiche.PerfVte)
                {
                    return GetPerfVteTotal(); 
                }
                int Qte = GetQuantiteTotal(TypeLigneAffiche);

                return GetValeurMetrique(Qte);
            }

            /// <summary>
            /// Per-size sales performance, returned as a decimal paired with the "%" label instead
            /// of a metric conversion.
            /// </summary>
            public object[] GetPerfVte(int Ordre)
            {
                bool nada = true;

                // The existence flag is not passed back to the caller.
                decimal dec = GetInfos(Ordre, TypeLigneAffiche.PerfVte, ref nada);

                return new object[] { dec,"%"};
            }

            /// <summary>
            /// Overall sales performance for the line: total sales divided by total sales plus
            /// total stock, across all size positions.
            /// </summary>
            public object[] GetPerfVteTotal()
            {
                decimal dec = 0;

                bool nada = true;

                int vente = 0;

                for (int i = 0; i < _MetierMvt._ParamsValues.LocalComportement.NombreMaxTaille; i++)
                {
                    // Sales come from the raw "qvt" column of each size. Sizes without a row add
                    // 0.
                    vente += GetQuantite(i + 1, TypeLigneAffiche.Vte, ref nada);

                }

                int stock = 0;

                for (int i = 0; i < _MetierMvt._ParamsValues.LocalComportement.NombreMaxTaille; i++)
                {
                    // Stock comes from the "stock" column of each size, read in a separate pass
                    // over the same positions.
                    stock += GetQuantite(i + 1, TypeLigneAffiche.Stock, ref nada);

                }

                // When sales plus stock is 0, for example when no size has a row, the result stays
                // 0 instead of dividing by zero.
                if(vente +stock != 0)
                {
                    // Casting to decimal makes the division fractional instead of integer.
                    // Example: sales 30 and stock 70 give 0.3. The value is a fraction, not
                    // multiplied by 100.
                    dec = vente / (decimal) (vente + stock);
                }



                // Same shape as GetPerfVte: the decimal value first, then the "%" label.
                return new object[] { dec, "%" };
            }

            /// <summary>
            /// Builds a pair with the raw integer quantity at index 0 and the unit-formatted
            /// quantity at index 1.
            /// </summary>
            public object[] GetValeurMetrique(int Valeur)
            {
                object[] ret = new object[2];


                ret[0] = Valeur;

                // The value is converted between the model's sale and purchase size settings, then
                // formatted with the model's unit and purchase setting by ConvertionMetrique.
                ret[1] = ConvertionMetrique.AfficheQte(_MetierMvt.GetModeleUnite(), ConvertionMetrique.Convert(Valeur, _MetierMvt.GetModeleTailleEnVente(), _MetierMvt.GetModeleTailleEnAchat()), _MetierMvt.GetModeleTailleEnAchat());


                return ret;
            }

            /// <summary>
            /// Reads the current pricing from the parent on each access. Nothing is cached on the
            /// line.
            /// </summary>
            public Tarification Tarification
            {
                get { return _MetierMvt.GetMvtEntTarificationEnCours(); }
            }

            /// <summary>
            /// Reads the current price-entry setting from the parent on each access.
            /// </summary>
            public SaisiePrix SaisiePrix
            {
                get { return _MetierMvt.GetSaisiePrixEnCours(); }
            }

            /// <summary>
            /// Shorter overload for callers that need neither the updated nor the deleted
            /// MagicNumber.
            /// </summary>
            public int SetQuantite(ContexteMetier ContexteMetier, int Ordre, int Qte)
            {
                MagicNumber magicNumberMaj;
                MagicNumber magicNumberSupp;
                // Passes false for the extra flag of the full overload and discards both out
                // MagicNumbers, so only the integer result reaches the caller.
                return SetQuantite(ContexteMetier, Ordre, Qte, false, out magicNumberMaj, out magicNumberSupp);
            }
        }
    }
}
