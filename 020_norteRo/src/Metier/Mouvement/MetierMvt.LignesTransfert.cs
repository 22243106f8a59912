/*
 * Builds the per-store row layout of a transfer grid, the size columns of the current model, and
 * the validation of stock transfers, as part of MetierMvt. GetTransferts picks the rows from the
 * header type and creates store headers through AddEnteteTransfert. It then lists an emitter block
 * followed by one block per receiving store, linking receiver Demande rows to emitter rows. The
 * emitter block length is kept in _NLigne, which GetNbParMagasin returns. GetTailles fills the
 * size slots and GetMvtTaille caches them in _Listaille under MutexRead. SetValideMvt routes
 * validation by header type; for emission and reception it holds MutexRead, opens a transaction,
 * marks and reads linked store movements, recalculates prices, saves in blocks and commits,
 * rolling back on failure or cancel.
 */
using LoadResources;
using RepCommon;
using RepMetier;
using RepGestionBase;
using RepGestionBase.Replication;
using System;
using System.Collections.Generic;
using System.Linq;
using TemplateObjet;
using TemplateObjet.ParamsControl;
using System.Threading;



namespace norteRo.Metier.Mouvement
{
    public partial class MetierMvt : RepMetier.CMetier, IOptionOArondi
    {
        //Ordre d'affichage
        public MvtTransfert.TypeLigneAffiche AutoTypeLigneAffiche(MvtTransfert.TypeLigneAffiche TypeLigne)
        {
            // When IsRecCdeParTra() is false the flags come back unchanged; otherwise each of the
            // two order-quantity flag pairs is forced to follow its stock flag.
            if (IsRecCdeParTra())
            {
                // Example: Stock|Vte becomes Stock|Vte|QtTotalCdeTra|QtCdeTra. Without Stock, both
                // flags are cleared even if the caller set them, so they never show without their
                // stock row.
                if ((TypeLigne & MvtTransfert.TypeLigneAffiche.Stock) == MvtTransfert.TypeLigneAffiche.Stock)
                { // Si le stock est dispo
                    TypeLigne |= MvtTransfert.TypeLigneAffiche.QtTotalCdeTra;
                    TypeLigne |= MvtTransfert.TypeLigneAffiche.QtCdeTra;
                }
                else
                { // Si le stock n'est pas demandé on s'assure de ne pas afficher de redondance
                    TypeLigne = TypeLigne & ~MvtTransfert.TypeLigneAffiche.QtCdeTra;
                    TypeLigne = TypeLigne & ~MvtTransfert.TypeLigneAffiche.QtTotalCdeTra;
                }

                // Same rule for the closing pair: StockFin pulls in QtTotalCdeTraRes and
                // QtCdeTraRes, and its absence strips them. The pairs are independent, so Stock
                // without StockFin gives only the opening pair.
                if ((TypeLigne & MvtTransfert.TypeLigneAffiche.StockFin) == MvtTransfert.TypeLigneAffiche.StockFin)
                { // Si le stock est dispo
                    TypeLigne |= MvtTransfert.TypeLigneAffiche.QtTotalCdeTraRes;
                    TypeLigne |= MvtTransfert.TypeLigneAffiche.QtCdeTraRes;
                }
                else
                { // Si le stock n'est pas demandé on s'assure de ne pas afficher de redondance
                    TypeLigne = TypeLigne & ~MvtTransfert.TypeLigneAffiche.QtCdeTraRes;
                    TypeLigne = TypeLigne & ~MvtTransfert.TypeLigneAffiche.QtTotalCdeTraRes;
                }
            }
            
            return TypeLigne;
        }

        /// <summary>
        /// Retourne la longueur de la ligne type.
        /// </summary>
        /// <param name="TypeLigne">Le type de ligne</param>
        /// <returns>le nombre de ligne</returns>
        public int GetNbParMagasin(MvtTransfert.TypeLigneAffiche TypeLigne)
        {
            // _NLigne is cleared and then set to the emitter block length by GetTransferts. While
            // it is 0 (before any call, or after a quote, customer order or sale layout, which has
            // no emitter block), the count is derived from the flags instead.
            if (_NLigne == 0) // Pas besoins d'un mutex puisqu'on est soit dans le new, soit dans un truc d'écriture (update d'un mvt)
            {
                TypeLigne = AutoTypeLigneAffiche(TypeLigne);
                int NbParMagasin = 0;
                // Counts each enum value whose bits are all present in the adjusted flags, so a
                // combined enum member also counts once when all its bits are set.
                foreach (MvtTransfert.TypeLigneAffiche enumval in Enum.GetValues(typeof(MvtTransfert.TypeLigneAffiche)))
                {
                    if ((TypeLigne & enumval) == enumval)
                    {
                        NbParMagasin++;
                    }
                }
                return NbParMagasin++;
            }
            // This is the emitter block length from the last GetTransferts. In emission and
            // reception layouts, receiver blocks can differ in length, since their optional order
            // rows depend on each store.
            return _NLigne;
        }

        /// <summary>
        /// RAzi pour une nouvelle enumeration des transferts en origine windev
        /// </summary>
        /// <param name="NoMagasinEmetteur"></param>
        /// <param name="TypeLigne"></param>
        /// <returns></returns>
        public List<MvtTransfert> GetTransferts(string NoMagasinEmetteur, MvtTransfert.TypeLigneAffiche TypeLigne)
        {
            // Convert.ToInt64 turns a null string into 0 and throws FormatException on non-numeric
            // text. A number not in _HashMagasin yields an empty list from the long overload.
            return GetTransferts(Convert.ToInt64(NoMagasinEmetteur), TypeLigne);
        }

        /// <summary>
        /// True only when the critmod row has a no_critmod and _DicCritModMagPosTailleQteCde holds
        /// an entry for that critmod under this store. A null no_critmod gives false.
        /// </summary>
        private bool IsCdeDansMagasin(TClassTable Critmod, long No_Magasin)
        {
            if (Critmod["no_critmod"] != null)
            {
                long No_CritMod = (long)Critmod["no_critmod"];
                if (_DicCritModMagPosTailleQteCde.ContainsKey(No_CritMod) && _DicCritModMagPosTailleQteCde[No_CritMod].ContainsKey(No_Magasin))
                {
                    //Il y a eu demande de ce magasin.
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when exactly one store has entries for this critmod, whichever store it is.
        /// Combined with IsCdeDansMagasin, the emitter gets its own order rows only when it
        /// requested and at least one other store also did.
        /// </summary>
        public bool IsCdeDansMagasinUnique(TClassTable Critmod)
        {
            if (Critmod["no_critmod"] != null)
            {
                long No_CritMod = (long)Critmod["no_critmod"];
                if (_DicCritModMagPosTailleQteCde.ContainsKey(No_CritMod) && _DicCritModMagPosTailleQteCde[No_CritMod].Count == 1)
                {
                    //Il y a eu demande de ce magasin.
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Retourne la liste des lignes de transferts.
        /// </summary>
        /// <param name="NoMagasinEmetteur">Le No du Magasin à afficher en colonne 1</param>
        /// <param name="TypeLigne">Le type de ligne à afficher</param>
        /// <returns>La liste des lignes</returns>
        public List<MvtTransfert> GetTransferts(long NoMagasinEmetteur, MvtTransfert.TypeLigneAffiche TypeLigne)
        {
            // The list gets the adjusted flags, so it shares AutoTypeLigneAffiche's view of which
            // order-quantity rows are shown.
            ListMvtTransfert Lmvt = new ListMvtTransfert(AutoTypeLigneAffiche(TypeLigne));
            // No current model, or an emitter outside _HashMagasin, returns an empty list without
            // touching _NLigne.
            if (_ModeleEnCours == null || !_HashMagasin.Contains(NoMagasinEmetteur))
                return Lmvt;
            
            TClassTable clCritmod = null;
            // Only the first critmod row is used. With none, clCritmod stays null and is passed as
            // null to every row.
            foreach (TClassTable t in _ModeleEnCours.GetTables("critmod"))
            {
                clCritmod = t;
                break;
            }
                        
            TClassTables Magasins = _MvtEnt.GetTables("mvtmagasin");
            List<long> lDest = new List<long>();
            MagicNumber mn;
            MagicNumber mnl;
            // This first pass creates store headers and collects the stores that get a block.
            // Transfer-like types pair the emitter with each other store. Quote, customer order
            // and sale types register every store on its own, emitter included, with a null
            // partner. Other header types add nothing, so no rows are built and the list stays
            // empty.
            switch (GetMvtEntTypeEntConfiguration())
            {
                case TypeRealMvt.CommandeInterne:
                case TypeRealMvt.EmissionStock:
                case TypeRealMvt.ReceptionStock:                    
                    foreach (long NoMagasinRecepteur in _HashMagasin)
                    {
                        if (NoMagasinEmetteur != NoMagasinRecepteur)
                        {
                            // Only the call matters here; both outputs are discarded.
                            AddEnteteTransfert(NoMagasinEmetteur, (object)NoMagasinRecepteur, out mn, out mnl);
                            lDest.Add(NoMagasinRecepteur);
                        }
                    }
                    break;
                case TypeRealMvt.Devis:
                case TypeRealMvt.CommmandeClient:
                case TypeRealMvt.VenteClient:                    
                    foreach (long NoMagasin in _HashMagasin)
                    {
                        AddEnteteTransfert(NoMagasin, null, out mn, out mnl);
                        lDest.Add(NoMagasin);
                    }
                    break;
            }
            // Store blocks follow the order given by _SortSaisie, not the enumeration order of
            // _HashMagasin.
            lDest.Sort(new _SortSaisie(this));
            // Read once and used both for the emitter layout and for the sense of the emitter
            // rows.
            bool QtCdeTra = IsRecCdeParTra();
            // Cleared before building, so a layout without an emitter block leaves it at 0 and
            // GetNbParMagasin falls back to counting flags.
            _NLigne = 0;
            switch (GetMvtEntTypeEntConfiguration())
            {
                case TypeRealMvt.EmissionStock:
                case TypeRealMvt.ReceptionStock:
                    {
                    // Emitter rows are debit rows, except when orders are received by transfer,
                    // where they carry no sense.
                    SensMvt sensTr = SensMvt.Debit;
                    if (QtCdeTra)
                        sensTr = SensMvt.Aucun;
                    Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.Cde, (long)NoMagasinEmetteur, clCritmod, (int)sensTr));
                    Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.QciM, (long)NoMagasinEmetteur, clCritmod, (int)sensTr));
                    Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.Liv, (long)NoMagasinEmetteur, clCritmod, (int)sensTr));
                    Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.PerfVte, (long)NoMagasinEmetteur, clCritmod, (int)sensTr));
                    Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.Vte, (long)NoMagasinEmetteur, clCritmod, (int)sensTr));
                    // Kept in a variable because receiver Demande rows link to it. Under QtCdeTra
                    // it is replaced below by the total-order row.
                    MvtTransfert stockorigin = new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.Stock, (long)NoMagasinEmetteur, clCritmod, (int)sensTr);
                    Lmvt.Add(stockorigin); // Le stock doit exister.... donc il est mémorisé dans une variable
                    // Created here but added only after the Demande rows, which need a reference
                    // to it.
                    MvtTransfert qtemagfinorigin = new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.StockFin, (long)NoMagasinEmetteur, clCritmod, (int)sensTr);
                    if (QtCdeTra)
                    {
                        MvtTransfert qttotal = new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.QtTotalCdeTra, (long)NoMagasinEmetteur, clCritmod, (int)sensTr);
                        Lmvt.Add(qttotal);
                        // From here on, receiver Demande rows link to the total-order row instead
                        // of the plain Stock row.
                        stockorigin = qttotal;
                        // The emitter gets order rows only when it has requested quantities and at
                        // least one other store has too. As sole requester the dictionary count is
                        // 1, so the rows are skipped.
                        bool sanscdemagasin = IsCdeDansMagasin(clCritmod, NoMagasinEmetteur) && !IsCdeDansMagasinUnique(clCritmod);// ET "Factor-isation" de raccourci du calcul
                        if (sanscdemagasin)
                        {
                            Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.QtCdeTra, (long)NoMagasinEmetteur, clCritmod, (int)sensTr));
                        }
                        //enfin bas la suite des colonnes, on fait les colonnes d'origines. Car besoins des 2 colonnes stock, parce qu'utilisé par les colonnes suivantes.
                        Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.Demande, (long)NoMagasinEmetteur, clCritmod, (int)sensTr, (object)NoMagasinEmetteur, true, qttotal, qtemagfinorigin));
                        if (sanscdemagasin)
                        {
                            Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.QtCdeTraRes, (long)NoMagasinEmetteur, clCritmod, (int)sensTr));
                        }
                        // Always added under QtCdeTra, unlike QtCdeTraRes. With both optional rows
                        // the emitter block has 13 rows: Cde, QciM, Liv, PerfVte, Vte, Stock,
                        // QtTotalCdeTra, QtCdeTra, Demande, QtCdeTraRes, QtTotalCdeTraRes,
                        // StockFin and QteStockFinAttente. Without the optional rows it has 11,
                        // and without QtCdeTra it has 9.
                        Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.QtTotalCdeTraRes, (long)NoMagasinEmetteur, clCritmod, (int)sensTr));
                    }
                    else
                    {
                        Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.Demande, (long)NoMagasinEmetteur, clCritmod, (int)sensTr));
                    }
                    Lmvt.Add(qtemagfinorigin);
                    Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.QteStockFinAttente, (long)NoMagasinEmetteur, clCritmod, (int)sensTr));


                    // Records the emitter block length before receiver rows are appended;
                    // GetNbParMagasin returns this value.
                    _NLigne = Lmvt.Count; //setnlignes
                    foreach (long NoMagasinRecepteur in lDest)
                    {
                        // Receiver rows use sense +1 and, from the Stock row on, carry the emitter
                        // number as partner.
                        Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.Cde, NoMagasinRecepteur, clCritmod, +1));
                        Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.QciM, NoMagasinRecepteur, clCritmod, +1));
                        Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.Liv, NoMagasinRecepteur, clCritmod, +1));
                        Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.PerfVte, NoMagasinRecepteur, clCritmod, +1));
                        Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.Vte, NoMagasinRecepteur, clCritmod, +1));
                        Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.Stock, NoMagasinRecepteur, clCritmod, +1, (object)NoMagasinEmetteur)); // qui sera remplacé a l'init, ne créer pas créer le magasin
                        // Unlike the emitter, only this store's own request is checked: neither
                        // uniqueness nor QtCdeTra is consulted.
                        bool sanscdemagasin = IsCdeDansMagasin(clCritmod, NoMagasinRecepteur);
                        if (sanscdemagasin) // ET "Factor-isation" de raccourci du calcul
                        {
                            Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.QtCdeTra, NoMagasinRecepteur, clCritmod, +1, (object)NoMagasinEmetteur));
                        }
                        // Links to stockorigin (the Stock row, or QtTotalCdeTra under QtCdeTra)
                        // and to the emitter's StockFin row.
                        Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.Demande, NoMagasinRecepteur, clCritmod, +1, (object)NoMagasinEmetteur, true, stockorigin, qtemagfinorigin));
                        if (sanscdemagasin)
                        {
                            Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.QtCdeTraRes, NoMagasinRecepteur, clCritmod, +1, (object)NoMagasinEmetteur));
                        }
                        Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.StockFin, NoMagasinRecepteur, clCritmod, +1, (object)NoMagasinEmetteur));
                        Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.QteStockFinAttente, NoMagasinRecepteur, clCritmod, +1, (object)NoMagasinEmetteur));
                    }
                    break;
                    }
                case TypeRealMvt.CommandeInterne:
                    { 
                        // Emitter rows here use the constructor without a sense argument; receiver
                        // rows below pass 0.
                        Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.Cde, (long)NoMagasinEmetteur, clCritmod));
                        Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.QciM, (long)NoMagasinEmetteur, clCritmod));
                        Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.Liv, (long)NoMagasinEmetteur, clCritmod));
                        Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.PerfVte, (long)NoMagasinEmetteur, clCritmod));
                        Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.Vte, (long)NoMagasinEmetteur, clCritmod));

                        MvtTransfert stockorigin = new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.Stock, (long)NoMagasinEmetteur, clCritmod);
                        Lmvt.Add(stockorigin); // Le stock doit exister.... donc il est mémorisé dans une variable
                        MvtTransfert qtemagfinorigin = new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.StockFin, (long)NoMagasinEmetteur, clCritmod);
                        // Holds the emitter's QtTotalCdeTraRes row when orders are received by
                        // transfer, and stays null otherwise.
                        MvtTransfert stockfinto = null;
                        if (QtCdeTra)
                        {
                            MvtTransfert qttotal = new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.QtTotalCdeTra, (long)NoMagasinEmetteur, clCritmod);
                            stockorigin = qttotal;
                            Lmvt.Add(qttotal);

                            bool sanscdemagasin = IsCdeDansMagasin(clCritmod, NoMagasinEmetteur) && !IsCdeDansMagasinUnique(clCritmod); // ET "Factor-isation" de raccourci du calcul
                            if (sanscdemagasin)
                            {
                                Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.QtCdeTra, (long)NoMagasinEmetteur, clCritmod));
                            }
                            //enfin bas la suite des colonnes, on fait les colonnes d'origines. Car besoins des 2 colonnes stock, parce qu'utilisé par les colonnes suivantes.
                            Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.Demande, (long)NoMagasinEmetteur, clCritmod));
                            if (sanscdemagasin)
                            {
                                Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.QtCdeTraRes, (long)NoMagasinEmetteur, clCritmod));
                            }
                            stockfinto = new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.QtTotalCdeTraRes, (long)NoMagasinEmetteur, clCritmod);
                            Lmvt.Add(stockfinto);
                        }
                        else
                        {
                            Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.Demande, (long)NoMagasinEmetteur, clCritmod));
                        }
                        Lmvt.Add(qtemagfinorigin);
                        // After StockFin has been added, the variable is re-pointed, so receiver
                        // Demande rows link to QtTotalCdeTraRes instead. In the emission and
                        // reception layout they keep StockFin.
                        if (QtCdeTra) qtemagfinorigin = stockfinto;
                        Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.QteStockFinAttente, (long)NoMagasinEmetteur, clCritmod));

                        // Same role as in the emission layout: the emitter block length returned
                        // by GetNbParMagasin.
                        _NLigne = Lmvt.Count; //setnlignes
                        foreach (long NoMagasinRecepteur in lDest)
                        {
                            // Receiver blocks here always have 9 rows and no order-quantity rows,
                            // whatever the emitter block contains.
                            Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.Cde, NoMagasinRecepteur, clCritmod));
                            Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.QciM, NoMagasinRecepteur, clCritmod));
                            Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.Liv, NoMagasinRecepteur, clCritmod));
                            Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.PerfVte, NoMagasinRecepteur, clCritmod));
                            Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.Vte, NoMagasinRecepteur, clCritmod));
                            Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.Stock, NoMagasinRecepteur, clCritmod, 0, (object)NoMagasinEmetteur));
                            // Demande links to stockorigin and to qtemagfinorigin as re-pointed
                            // above.
                            Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.Demande, NoMagasinRecepteur, clCritmod, 0, (object)NoMagasinEmetteur, true, stockorigin, qtemagfinorigin));
                            Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.StockFin, NoMagasinRecepteur, clCritmod, 0, (object)NoMagasinEmetteur));
                            Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.QteStockFinAttente, NoMagasinRecepteur, clCritmod, 0, (object)NoMagasinEmetteur));
                        }
                        break;
                    }
                case TypeRealMvt.Devis:
                case TypeRealMvt.CommmandeClient:
                    // No emitter block here. Every store, emitter included, gets the same 9 rows,
                    // and _NLigne stays 0.
                    foreach (long NoMagasinRecepteur in lDest)
                    {
                        Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.Cde, NoMagasinRecepteur, clCritmod));
                        Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.QciM, NoMagasinRecepteur, clCritmod));
                        Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.Liv, NoMagasinRecepteur, clCritmod));
                        Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.PerfVte, NoMagasinRecepteur, clCritmod));
                        Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.Vte, NoMagasinRecepteur, clCritmod));
                        MvtTransfert stockorigin = new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.Stock, NoMagasinRecepteur, clCritmod);
                        Lmvt.Add(stockorigin);
                        MvtTransfert qtemagfinorigin = new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.StockFin, NoMagasinRecepteur, clCritmod);
                        // Each store's Demande links to that store's own Stock and StockFin rows,
                        // with no partner. StockFin is created first and added after Demande.
                        Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.Demande, NoMagasinRecepteur, clCritmod, 0, null, true, stockorigin, qtemagfinorigin));
                        Lmvt.Add(qtemagfinorigin);
                        Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.QteStockFinAttente, NoMagasinRecepteur, clCritmod));
                    }
                    break;
                case TypeRealMvt.VenteClient:
                    // Sale rows are outgoing (-1), or incoming (+1) for the RetrocessionAvoir
                    // sub-type.
                    int Sens = -1;
                    if (GetMvtEntSousTypeConfiguration() == TypeUniversalMvt.RetrocessionAvoir)
                        Sens = +1;
                    foreach (long NoMagasinRecepteur in lDest)
                    {
                        Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.Cde, NoMagasinRecepteur, clCritmod, Sens));
                        Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.QciM, NoMagasinRecepteur, clCritmod, Sens));
                        Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.Liv, NoMagasinRecepteur, clCritmod, Sens));
                        Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.PerfVte, NoMagasinRecepteur, clCritmod, Sens));
                        Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.Vte, NoMagasinRecepteur, clCritmod, Sens));
                        MvtTransfert stockorigin = new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.Stock, NoMagasinRecepteur, clCritmod, Sens);
                        Lmvt.Add(stockorigin);
                        MvtTransfert qtemagfinorigin = new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.StockFin, NoMagasinRecepteur, clCritmod, Sens);
                        // Same layout and links as quotes and customer orders, but every row
                        // carries Sens.
                        Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.Demande, NoMagasinRecepteur, clCritmod, Sens, null, true, stockorigin, qtemagfinorigin));
                        Lmvt.Add(qtemagfinorigin);
                        Lmvt.Add(new MvtTransfert(this, MvtTransfert.TypeLigneAffiche.QteStockFinAttente, NoMagasinRecepteur, clCritmod, Sens));
                    }
                    break;
            }
            return Lmvt;
        }


        /// <summary>
        /// Sets qt_cde to 0 on every detail row of every line of every store movement of the
        /// header; only qt_cde is written.
        /// </summary>
        public void SupresssionAll()
        {
            foreach (var mem in _MvtEnt.GetTables("mvtmagasin"))
                foreach (var lig in mem.GetTables("mvtlig"))
                    foreach (var det in lig.GetTables("mvtdet"))
                            det["qt_cde"] = 0;
        }

        /// <summary>
        /// Builds a single row for an emitter/receiver pair, Demande by default, and returns null
        /// when no model is loaded.
        /// </summary>
        public MvtTransfert GetTransfert(long NoMagasinEmetteur, long NoMagasinRecepteur, long No_CritMod, MvtTransfert.TypeLigneAffiche Type = MvtTransfert.TypeLigneAffiche.Demande)
        {
            if (_ModeleEnCours == null)
                return null;
            TClassTable clCritmod = null;
            // Only the first critmod row is checked. If its no_critmod differs, the loop stops and
            // clCritmod stays null. Unboxing a null no_critmod to long throws.
            foreach (TClassTable t in _ModeleEnCours.GetTables("critmod"))
            {
                if ((long)t["no_critmod"] != No_CritMod)
                    break;
                clCritmod = t;
                break;
            }


            TClassTables Magasins = _MvtEnt.GetTables("mvtmagasin");
            MagicNumber NoMagasinSens;
            MagicNumber NoMagasinSensPar;
            // AddEnteteTransfert supplies the header numbers for the pair. When the second one is
            // non-null, its sub-type gives the returned row's sense; otherwise the first one's
            // does.
            AddEnteteTransfert(NoMagasinEmetteur, (object)NoMagasinRecepteur, out NoMagasinSens, out NoMagasinSensPar);
            if (NoMagasinSensPar != null)
            {
                // The emitter-side row is built with the first header's sense but not kept; only
                // the receiver row is returned.
                new MvtTransfert(this, Type, NoMagasinEmetteur, clCritmod, (int)_RetourSens(GetMvtMagasinsSousType(NoMagasinSens)));
                return new MvtTransfert(this, Type, NoMagasinRecepteur, clCritmod, (int)_RetourSens(GetMvtMagasinsSousType(NoMagasinSensPar)), (object)NoMagasinEmetteur, true);
            }
            else
            {
                // With no partner header, the receiver row takes its sense from the single header.
                return new MvtTransfert(this, Type, NoMagasinRecepteur, clCritmod, (int)_RetourSens(GetMvtMagasinsSousType(NoMagasinSens)), (object)NoMagasinEmetteur, true);
            }
        }

        /// <summary>
        /// Returns NombreMaxTaille slots numbered 1 to n and fills them from the current model's
        /// size grid.
        /// </summary>
        public List<MvtTaille> GetTailles()
        {
            // les taille avec l'ordre == 0 ou l'ordre inconnu font toujours partie de la grille, sauf si la fin de la grille est deja atteinte mais en ordre
            // les taille sans utilisation sont ignoré, sauf si le modele de configuration impose une taille fixe, alors les tailles seront affiché mais blanche.
            List<MvtTaille> Listaille = new List<MvtTaille>();
            for (int i = 0; i < _ParamsValues.LocalComportement.NombreMaxTaille; i++)
            {
                Listaille.Add(new MvtTaille(this, i + 1, false));
            }
            // The slots are created outside the lock; only reading the model and _DicDispo happens
            // under MutexRead.
            lock (MutexRead)
            {
                if (_ModeleEnCours != null)
                {
                    // Only the first critmod row is read; it supplies t_dispo and the first part
                    // of the availability key.
                    TClassTable CrMod = _ModeleEnCours.GetTables("critmod")[0];
                    bool ADispo = false;
                    // ADispo comes from t_dispo only when LocalComportement.ADispo is set;
                    // otherwise it stays false for every slot.
                    if (_ParamsValues.LocalComportement.ADispo)
                        ADispo = (bool)CrMod["t_dispo"];
                    
                    long No_CritMod = (long)CrMod["no_critmod"];
                    for (int i = 0; i < _ParamsValues.LocalComportement.NombreMaxTaille; i++)
                    {
                        Listaille[i]._ADispo = ADispo;
                    }
                    foreach (TClassTable GrTailles in _ModeleEnCours.GetTable("grille_taille").GetTables("taille"))
                    {
                        // Grid order is 1-based. An ordre of 0 or below becomes negative and falls
                        // back to the first slot with no size yet, or to NombreMaxTaille (outside
                        // the grid) when all slots are taken. Example with 3 slots: sizes with
                        // ordre 2, 0 and 5 land in index 1 and index 0, and the last is skipped.
                        int Ordre = (int)GrTailles["ordre"] - 1;
                        if (Ordre < 0)
                        {
                            Ordre = Listaille.FindIndex(t => t._libtaille == null);
                            if (Ordre < 0)
                                Ordre = _ParamsValues.LocalComportement.NombreMaxTaille;
                        }
                        // Sizes past the grid are dropped. An explicit order can overwrite a slot
                        // filled earlier by a size without order.
                        if (Ordre < _ParamsValues.LocalComportement.NombreMaxTaille)
                        {
                            Listaille[Ordre]._libtaille = GrTailles;
                            // Availability is keyed by no_critmod and no_libtaille joined with a
                            // dash: critmod 12 and libtaille 7 give "12-7". A size without an
                            // entry keeps its default.
                            string key = string.Format("{0}-{1}", No_CritMod, (long)GrTailles["no_libtaille"]);
                            if (_DicDispo.ContainsKey(key))
                                Listaille[Ordre]._DispoTaille = _DicDispo[key];
                        }
                    }
                }
            }

            return Listaille;
        }

        /// <summary>
        /// Retourne la taille en fonction de son ordre (en base 1 !!!! => de 1 à n)
        /// </summary>
        /// <param name="Ordre"></param>
        /// <returns></returns>
        private MvtTaille GetMvtTaille(int Ordre)
        {
            // An order outside 1 to NombreMaxTaille returns null before any lock is taken.
            if (Ordre <= 0 || Ordre > _ParamsValues.LocalComportement.NombreMaxTaille)
                return null;
            lock (MutexRead)
            {
                // Built once and cached, and this method never rebuilds it. The lock is
                // re-entrant, so GetTailles can take MutexRead again from inside.
                if (_Listaille == null)
                {
                    _Listaille = GetTailles();
                }
                return _Listaille[Ordre - 1];
            }
        }


        public static string PSousType(IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] Reader)
        {
            try
            {
                // Reader[0] is read as the numeric sub-type, and its enum description is cut at
                // the first '=' and trimmed; a description "A = B" gives "A".
                return EnumDescription.ReturnDescription((TypeUniversalMvt)Convert.ToInt32(Reader[0])).Split(new char[]{'='})[0].Trim();
            }
            catch
            {
                //Nothing
            }
            // Any exception during conversion, lookup or splitting, including an empty Reader,
            // ends in an empty string.
            return "";
        }

        /// <summary>
        /// Pour les mvt transfert direct Emetteur / receptionneur et transfert emetteur/autoriseur.
        /// Ce qui ne se fait pas dans les autres cas (geré dans la deuxieme passe du calcul des prix pour ces dernieres).
        /// </summary>
        /// <param name="ContexteMetier"></param>

        #region Validation et premier passe du calcul des prix.
        public void SetValideMvt(ContexteMetier ContexteMetier, bool conserverprix = false)
        {
            // Only emission, reception, internal order, quote, customer order and sale are
            // handled; other header types do nothing.
            switch (GetMvtEntTypeEntConfiguration())
            {
                case TypeRealMvt.EmissionStock:
                case TypeRealMvt.ReceptionStock:
                    // When IsRecCdeParTraLaVraix holds, orders are updated first, before the
                    // transfer itself is processed.
                    if (IsRecCdeParTraLaVraix())
                    {
                        MiseAJourDesCde(ContexteMetier);
                    }
                    _MiseAJourTransfert(ContexteMetier, conserverprix);
                    break;
                case TypeRealMvt.CommandeInterne:
                case TypeRealMvt.Devis:
                case TypeRealMvt.CommmandeClient:
                    // Quotes and customer orders go through the same path as internal orders.
                    _MiseAJourCommandeInterne(ContexteMetier, conserverprix);
                    break;
                case TypeRealMvt.VenteClient:
                    _MiseAJourVente(ContexteMetier, conserverprix);
                    break;
            }
        }

        private void _MiseAJourTransfert(ContexteMetier ContexteMetier, bool conserverprix)
        {
            // Held across the whole transaction. The matching Exit is in the finally below,
            // wrapped so that a failing Exit does not replace an earlier exception.
            Monitor.Enter(MutexRead);
            try
            {
                TClassTables Magasins = _MvtEnt.GetTables("mvtmagasin");
                ContexteMetier.ProgressTraitment.Stats.ClearSteps();
                // Two progress steps: pre-calculation, then writing to the database. Step 0 is
                // sized by the number of store movements.
                ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Pré-calcul du bon"), LoadPack.Translate("Préparation de la validation du bon"), true));
                ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Enregistrement des données dans la base"), LoadPack.Translate("Enregistre les données des bons dans la base.\nAucune donnée ne sera réellement enregistrée avant la fin de cette opération"), true));
                ContexteMetier.ProgressTraitment.Stats.ChangeToStep(0, Magasins.Count);
                // The transaction must be open before __MiseAJourTransfert runs, because that
                // method commits or rolls it back itself.
                BeginTransation(ContexteMetier, true, true);
                try
                {
                    __MiseAJourTransfert(ContexteMetier, conserverprix);
                }
                catch (CancelException)
                {
                    // A cancel is rolled back and swallowed, so the caller returns normally; any
                    // other error is rolled back and rethrown.
                    RollBack();
                }
                catch
                {
                    RollBack();
                    throw;
                }
            }
            finally 
            {
                try
                {
                    Monitor.Exit(MutexRead);
                }
                catch { }
            }
        }
        private void __MiseAJourTransfert(ContexteMetier ContexteMetier, bool conserverprix)
        {
            // Set when an emitted direct transfer is read; it is passed to _ReCalCulDesPrix as the
            // linked-store flag.
            bool RetroDesMagasinsLiesNecessaire = false;

            // Collects instructions per key through _LectureMvtMagasinTraDirect; each entry is
            // saved as its own block after the price recalculation.
            Dictionary<long, Instructions> di = new Dictionary<long, Instructions>();
            TClassTables Magasins = _MvtEnt.GetTables("mvtmagasin");
            List<TClassTable> Lmagsurvalide = new List<TClassTable>();
            foreach (TClassTable mag in Magasins)
            {
                ContexteMetier.ProgressTraitment.CancelCheck();
                // Only store movements whose maj is Nothing are validated. They are dated today
                // and collected for _ReCalCulDesPrix before their maj may change below.
                if ((OpMaj)mag["maj"] == OpMaj.Nothing)
                {
                    Lmagsurvalide.Add(mag); // j'y gagne en temps
                    mag["datevalidation"] = DateTime.Now.Date;

                    // The high 16 bits of the sub-type carry the TypeRealMvt, so (EmissionStock <<
                    // 16) | 3 gives EmissionStock. The low bits are ignored here.
                    switch ((TypeRealMvt)((int)GetMvtMagasinsSousType(mag.MagicNumber)>>16))
                    {
                        case TypeRealMvt.TmpReception:
                            break;
                        case TypeRealMvt.EmissionStock:
                            switch (GetMvtEntPolitiqueDeSaisie())
                            {
                                case PolitiqueDeSaisie.TransfertDirectEmetteurControleRecepteur:
                                case PolitiqueDeSaisie.TransfertDirect:
                                    // Without its own no_mvtmagasin, the movement keeps maj
                                    // Nothing and nothing is read for it.
                                    if (mag["no_mvtmagasin"] == null)
                                    {
                                        break;
                                    }
                                    // Marked for update before the linked store's movement is read
                                    // into di.
                                    mag["maj"] = OpMaj.Update;
                                    long NoMagasinLie = (long)mag["no_magasinlien"];
                                    _LectureMvtMagasinTraDirect(ContexteMetier, (long)mag["no_mvtmagasin"], (long)mag["no_magasin"], NoMagasinLie, (TypeRealMvt)mag["typeent"], di);
                                    RetroDesMagasinsLiesNecessaire = true;
                                    break;
                            }
                            break;
                        case TypeRealMvt.ReceptionStock:
                            switch (GetMvtEntPolitiqueDeSaisie())
                            {
                                case PolitiqueDeSaisie.TransfertDirectEmetteurControleRecepteur:
                                    // When the receiver controls the transfer, the reception is
                                    // only marked UpdatePriorized and no linked movement is read.
                                    mag["maj"] = OpMaj.UpdatePriorized;
                                    break;
                                case PolitiqueDeSaisie.TransfertDirect:
                                    if (mag["no_mvtmagasin"] == null)
                                        break;
                                    mag["maj"] = OpMaj.Update;
                                    // Same reading as for emission, but it does not set the
                                    // linked-store flag for the price recalculation.
                                    _LectureMvtMagasinTraDirect(ContexteMetier, (long)mag["no_mvtmagasin"], (long)mag["no_magasin"], (long)mag["no_magasinlien"], (TypeRealMvt)mag["typeent"], di);
                                    break;
                            }
                            break;
                       }
                }
            }
            // Runs before the price recalculation and the per-entry block saves, in that order.
            BlockSauvegarde();
            // Receives the movements collected above, the instructions, the linked-store flag and
            // conserverprix unchanged.
            _ReCalCulDesPrix(ContexteMetier, GetMvtEntNoMvtEnt(), di, Lmagsurvalide, RetroDesMagasinsLiesNecessaire, conserverprix);
            foreach(var v in di)
            {
                ContexteMetier.ProgressTraitment.CancelCheck();
                // Each di entry is saved with its key as text, with a cancel check before each
                // save.
                SauvegardeParBlock(30, v.Value, new string[] { v.Key.ToString() }, null, null);
            }
            try
            {
                // A cancel or an error during commit rolls back. A cancel is swallowed here; other
                // errors go up to _MiseAJourTransfert.
                Commit();
            }
            catch (CancelException)
            {
                RollBack();
            }
            catch
            {
                RollBack();
                throw;
            }
        }
        #endregion Validation et premier passe du calcul des prix.
    }
}
