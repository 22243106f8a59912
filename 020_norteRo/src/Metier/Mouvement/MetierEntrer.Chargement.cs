/*
 * Manages the product model behind an order or reception entry in MetierEntrer. It loads the lines
 * of one model, fills in missing sizes and their prices, computes paid-quantity coefficients and
 * keeps the planned date. It also saves the header, flags cancellation and builds loaded or empty
 * instances. Loading goes LoadModele → SetMetierModele (which calls LoadDispo) → Complement, which
 * rebuilds the per-critmod availability and caches the size list; ResetLigne and RazModele undo
 * that state. _DicMetierDisponibilite is the lock for the model, availability and size fields, and
 * _Entete is the lock for clearing lines. Header changes and mass date changes are sent as
 * instructions to the replicator.
 */
using LoadResources;
using logger;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using RepMetier;
using System;
using System.Collections.Generic;
using System.Text;
using static norteRo.Metier.Mouvement.MetierModele;
using Constantes = RepCommon.Constantes;

namespace norteRo.Metier.Mouvement
{
    /// <summary>
    /// Classe d'encapsule les différent type d'entrer 
    /// </summary>
    public partial class MetierEntrer : CMetier, IOptionOArondi
    {
        /// <summary>
        /// Sauvegarde en precisant une autre date de prévue 
        /// </summary>
        /// <param name="ContexteMetier"></param>
        public void SauveAutreDate(ContexteMetier ContexteMetier)
        {
            // This calls the base save directly rather than the override below, so ResetLigne does
            // not run and the lines stay loaded for reading their planned date and ligmulti.
            base.Sauvegarde(ContexteMetier, true);

            // Gives the first line's planned date, or _DatePre when there are no lines.
            DateTime? DatePrev = GetAllDatePre();

            if (DatePrev != null)
            {
                // Keeps the ligmulti of the first line only; it stays 0 when there are no lines.
                long ligmulti = 0;
                foreach(Ligne ligne in GetLignes())
                {
                    ligmulti = ligne.LigMulti;
                    break;
                }
                List<KeyValuePair<long, DateTime>> ligmultis = new List<KeyValuePair<long, DateTime>>();
                // Lists every (ligmulti, delivery date) pair of the order lines in the same
                // entmulti group and model. They are sorted by date and then by ligmulti, so the
                // loop below can find the pair that follows the current one.
                ContexteMetier.SQLReader(string.Format("SELECT date_liv, ligmulti FROM ligcde LEFT JOIN entcde USING (no_entcde) LEFT JOIN critmod USING (no_critmod) WHERE entmulti = {0} and no_modele = {1} ORDER BY date_liv, ligmulti ",
                    GetAllEntMulti(),
                    MetierModele.GetModeleNoModele()
                ), (data) =>
                {
                    ligmultis.Add(new KeyValuePair<long, DateTime>(data.DataReader.GetInt64(1), data.DataReader.GetDateTime(0)));
                });

                // With a single pair there is nothing else to move to, so the current lines are
                // kept.
                if (ligmultis.Count > 1)
                {
                    bool trouve = false;
                    foreach (KeyValuePair<long, DateTime> ligve in ligmultis)
                    {
                        // Picks the first pair after the current position: same date with a higher
                        // ligmulti, or any later date. Example: current day D with ligmulti 5 and
                        // pairs (D,3),(D,5),(D,7),(D+2,2): the first match is (D,7), so ligmulti 7
                        // is loaded.
                        if ((ligve.Value == DatePrev && ligve.Key > ligmulti) || (ligve.Value > DatePrev))
                        {
                            LoadLigMulti(ContexteMetier, ligve.Key, true);
                            trouve = true;
                            break;
                        }
                    }
                    
                    // When the current pair is the last one in the order, the search wraps round
                    // and loads the first pair of the list.
                    if (!trouve)
                    {
                        foreach (KeyValuePair<long, DateTime> ligve in ligmultis)
                        {
                            LoadLigMulti(ContexteMetier, ligve.Key, true);
                            break;
                        }
                    }
                    
                }
            }
        }
        #region methodes de chargement 
        /// <summary>
        /// Charge un ligne pour le No_Modele
        /// </summary>
        /// <param name="No_Modele"></param>
        /// <param name="DatePrev"></param>
        /// <returns></returns>
        public List<Ligne> LoadLigneModele(ContexteMetier ContexteMetier, long No_Modele, DateTime? DatePrev = null, bool ForceALL = false)
        {
            // ResetLigne empties the lines, _DatePre, the store/critmod dictionary and the model,
            // so the lines of a previous model never mix with the new ones.
            List<Ligne> lignes = new List<Ligne>();
            ResetLigne();

            // Sets _MetierModele, its availability and its sizes before reading lines, because
            // _CalCulDicLigneMagCrit and AllTaille below rely on them.
            LoadModele(ContexteMetier, No_Modele);

            // Only saved headers (IsPrimaryKey) can have lines in the database; unsaved ones are
            // skipped.
            foreach(TClassTable entlins in _Entete)
            {
                if (entlins.IsPrimaryKey)
                {
                    // The line table name is built from TypeText. With TypeText "cde" it is
                    // ligcde, joined to its header through no_entcde.
                    TClassTables systablel = entlins.GetTables("lig" + TypeText);

                    systablel.TypeRW = TypeRW.WRTable;
                    string and_datelow = "";
                    // The planned date narrows the search only for orders; reception lines are
                    // read for every date.
                    if (DatePrev != null && _TypeEntrer == TypeEntrer.Cde)
                    {
                        and_datelow = string.Format(" and lig{0}.date_liv = '{1}'", TypeText, StringSQL.FormatSQLDate((DateTime)DatePrev));
                    }
                    // Reads the lines of this header whose critmod belongs to the requested model,
                    // plus the optional delivery-date condition.
                    systablel.Read(ContexteMetier, new ChampWhere("lig" + TypeText, string.Format("lig{0}.no_critmod IN(SELECT no_critmod FROM critmod WHERE no_modele = {1}) and lig{0}.no_ent{0} = {2}{3}", TypeText, No_Modele, entlins["no_ent" + TypeText], and_datelow), "", ""));

                    _RemoveAutreMulti(systablel);

                    // Lines from every saved header go into one list, each wrapped in a Ligne
                    // bound to this entry.
                    foreach (TClassTable entl in systablel)
                    {
                        lignes.Add(new Ligne(entl, this));
                    }

                    if (systablel.Count > 0)
                    {
                        // The store/critmod dictionary is rebuilt per header from that header's
                        // no_magasin.
                        long No_Magasin = (long)entlins["no_magasin"];
                        _CalCulDicLigneMagCrit(No_Magasin, systablel);

                        // For a reception, only the first line's linked order line is passed to
                        // _SymcCommand, and only when it has one.
                        if (_TypeEntrer != TypeEntrer.Cde)
                        {
                            if (lignes[0].No_LigCde != null)
                            {
                                _SymcCommand(ContexteMetier, (long)lignes[0].No_LigCde);
                            }
                        }
                    }
                }
            }

            // With ForceALL, the returned list is replaced by what AddNewLigne gives, and those
            // lines get a detail for every size of the model.
            if (ForceALL)
            {
                lignes = AddNewLigne();
                AllTaille(ContexteMetier, lignes);
            }

            return lignes;
        }


        // ajoute les tailles manquante sur les ligné
        private void AllTaille(ContexteMetier ContexteMetier, List<Ligne> lignes, bool ChangerGrille = false)
        {
            // Without a loaded size list there is nothing to add, so the lines are left unchanged.
            if (Tailles == null)
            {
                return;
            }
                
            // A grid change is dropped as soon as any line is already saved, so the details of
            // saved lines are not cleared by this method.
            if (ChangerGrille)
            {
                foreach (Ligne ligne in lignes)
                {
                    if (ligne.IsPrimaryKey)
                    {
                        ChangerGrille = false;
                    
                        break;
                    }
                }
            }
            foreach (Ligne ligne in lignes)
            {
                if (ChangerGrille)
                {
                    // With a grid change still in force, each line loses its details before the
                    // sizes are added again.
                    ligne.ClearDetail();
                }
                Detail detailRef = null;
                Detail detailRefExist = null;
                // For a saved line that is not Pm, the reference detail is the last saved detail
                // in its list. The loop keeps overwriting, so the last one wins.
                if (ligne.IsPrimaryKey && !ligne.CritMod.Pm)
                {
                    foreach (Detail detail in ligne.GetDetails())
                    {
                        if (detail.IsPrimaryKey)
                        {
                            detailRef = detail;
                        }
                    }
                }
                // i is the position of the size in Tailles. Clone is set when the reference turns
                // up after the first size, because the sizes before it got no prices in this pass.
                int i = 0;
                bool Clone = false;
                
                foreach (MetierModele.Taille taille in Tailles)
                {
                   
                    // AddDetail is called for each size of Tailles, in the order of that list.
                    Detail det = ligne.AddDetail(ContexteMetier, null, taille.No_LibTaille);

                    // Once a reference exists, every later size takes its two sets of prices: PA,
                    // PV, PCF and PA2, PV2, PCF2.
                    if (detailRef != null)
                    {
                        det.PA = detailRef.PA;
                        det.PV = detailRef.PV;
                        det.PCF = detailRef.PCF;
                        det.PA2 = detailRef.PA2;
                        det.PV2 = detailRef.PV2;
                        det.PCF2 = detailRef.PCF2;
                    }
                    else if (!ligne.CritMod.Pm) //Si c'est un Pm on prend seulement le premier
                    {
                        // For a line that is not Pm, the first size whose article exists becomes
                        // the reference. Sizes without an article are remembered as a fallback,
                        // and the last such size is kept.
                        if (det.IsArticleExist)
                        {
                            detailRef = det;

                            if(i != 0)
                            {
                                Clone = true;
                            }
                        }
                        else
                        {
                            detailRefExist = det;
                        }
                    }

                    i++;
                }
                // When no size has an existing article, the last detail seen is used as the
                // reference and a second pass is forced.
                if(detailRef == null && detailRefExist != null)
                {
                    detailRef = detailRefExist;
                    Clone = true;
                }
                // The second pass gives every size, including those before the reference, the
                // reference prices. Example: sizes S, M, L with only M existing; S is passed
                // unpriced at i=0, M is found at i=1, so Clone is set and S, M and L all get M's
                // prices.
                if (Clone)
                {
                    foreach (Taille taille in Tailles)
                    {
                        Detail det = ligne.AddDetail(ContexteMetier, null, taille.No_LibTaille);

                        if (detailRef != null)
                        {
                            det.PA = detailRef.PA;
                            det.PV = detailRef.PV;
                            det.PCF = detailRef.PCF;
                            det.PA2 = detailRef.PA2;
                            det.PV2 = detailRef.PV2;
                            det.PCF2 = detailRef.PCF2;
                        }
                    }
                }
            }
        }
        #endregion


        #region methode si gratuit 
        /// <summary>
        /// Uses the detail's own line and size for the calculation.
        /// </summary>
        public decimal CalculCoefQteGratuite(bool Gratuitall, Detail Detail)
        {
            Detail.GetTaille();
            return CalculCoefQteGratuite(Gratuitall, Detail.Ligne, Detail.GetTaille());
        }

        /// <summary>
        /// Returns the paid share of a quantity, (Qte − free) / Qte, or 1 when the total is 0 or
        /// the free quantity is larger than the total. Example: Qte 10 with 2 free gives 8/10 =
        /// 0.8.
        /// </summary>
        public decimal CalculCoefQteGratuite(bool Gratuitall,
            Ligne Ligne,
            Taille Taille)
            
        {
            int Qtetotal, QteGratuitetotal;
            // With Gratuitall, the quantities of every line with the same MagicCritMod are added
            // together, across all headers of the entry.
            if (Gratuitall)
            {
  
                // For a Pm line with a size, only that size's detail is taken from each matching
                // line; lines without it add nothing.
                if (Ligne.CritMod.Pm && Taille != null)
                {
                    Qtetotal = 0;
                    QteGratuitetotal = 0;

                    foreach (Ligne ligne in GetLignes())
                    {
                        if (ligne.CritMod.MagicCritMod.Equals(Ligne.CritMod.MagicCritMod))
                        {
                            Detail Detail = ligne.GetDetail(Taille.No_LibTaille.Value);
                            if (Detail != null)
                            {
                                Qtetotal += Detail.Qte;
                                QteGratuitetotal += Detail.QteGratuite;
                            }
                        }
                    }

                    if (QteGratuitetotal <= Qtetotal && Qtetotal != 0)
                    {

                        return (Qtetotal - QteGratuitetotal) / (decimal)Qtetotal;
                    }
                    return 1;
                }
                else
                {
                    // Otherwise every detail of each matching line is added together.
                    Qtetotal = 0;
                    QteGratuitetotal = 0;
                    foreach (Ligne ligne in GetLignes())
                    {
                        if (ligne.CritMod.MagicCritMod.Equals(Ligne.CritMod.MagicCritMod))
                        {
                            foreach (Detail Detail in ligne.GetDetails())
                            {
                                Qtetotal += Detail.Qte;
                                QteGratuitetotal += Detail.QteGratuite;
                            }
                        }
                    }

                    if (QteGratuitetotal <= Qtetotal && Qtetotal != 0)
                    {

                        return (Qtetotal - QteGratuitetotal) / (decimal)Qtetotal;
                    }

                    return 1;
                }

            }
            else
            {
                // Without Gratuitall, only the given line counts. A Pm line with a size uses that
                // size's detail alone.
                if (Ligne.CritMod.Pm && Taille != null)
                {
                    Detail Detail = Ligne.GetDetail(Taille.No_LibTaille.Value);
                    if (Detail.QteGratuite <= Detail.Qte && Detail.Qte != 0)
                    {

                        return (Detail.Qte - Detail.QteGratuite) / (decimal)Detail.Qte;
                    }

                    return 1;
                }
                else
                {
                    // Otherwise the sums run over all details of the given line.
                    int Q = 0;
                    int QT = 0;

                    foreach (Detail Detail in Ligne.GetDetails())
                    {
                        Q += Detail.Qte;
                        QT += Detail.QteGratuite;
                    }

                    if (QT <= Q && Q != 0)
                    {

                        return (Q - QT) / (decimal)Q;
                    }

                    return 1;
                }


            }
        }

        #endregion

        #region methode pour enlever la taille 

        /// <summary>
        /// Acts only on a critmod not yet saved: it deletes each line sharing its MagicCritMod,
        /// then the critmod itself. A saved critmod is left untouched.
        /// </summary>
        public void RemoveCritMod(CritMod CritMod)
        {
            if (!CritMod.IsPrimaryKey)
            {
                foreach (Ligne lig in GetLignes())
                {
                    if (lig.CritMod.MagicCritMod.Equals(CritMod.MagicCritMod))
                    {
                        lig.Delete();
                    }
                }
                CritMod.Delete();
            }
        }

        #endregion

        #region gestion des dates sur les lignes 

        /// <summary>
        /// Sets the planned date, cut to the day, on every line. With ChangeDate false, lines that
        /// already have a date keep it, and _DatePre takes the date of the last such line; lines
        /// without a date get the new one.
        /// </summary>
        public void SetAllDatePre(DateTime? datePre, bool ChangeDate = true)
        {
            foreach (Ligne ligne in GetLignes())
            {
                if (!ChangeDate && ligne.DatePrev != null)
                {
                    _DatePre = ligne.DatePrev;
                    continue;
                }

                ligne.DatePrev = datePre == null ? null : (DateTime?)((DateTime)datePre).Date;

            }

            // _DatePre takes the new date when ChangeDate is set, or when no line supplied one.
            if (ChangeDate || _DatePre == null)
            {
                _DatePre = datePre == null ? null : (DateTime?)((DateTime)datePre).Date;
            }
        }

        /// <summary>
        /// Returns the first line's date even when it is null. _DatePre is used only when the entry
        /// has no lines.
        /// </summary>
        public DateTime? GetAllDatePre()
        {
            
            foreach (Ligne ligne in GetLignes())
            {
                return ligne.DatePrev;
            }
            return _DatePre;
        }
        #endregion

        #region metier Modele
        /// <summary>
        /// Return metiermodele 
        /// </summary>
        public MetierModele MetierModele
        {
            get { return _MetierModele; }
        }
        /// <summary>
        /// met à jour metier modele 
        /// </summary>
        /// <param name="MetierModele"></param>
        private void SetMetierModele(ContexteMetier ContexteMetier, MetierModele MetierModele)
        {
            // The model must be set before LoadDispo runs.
            _MetierModele = MetierModele;
            LoadDispo(ContexteMetier);
        }

        #endregion

        #region semble plus uitlisé
        public MetierDisponibilite GetMetierDisponibilite(long No_Critmod)
        {
            // Lookup by critmod number under the shared lock; it gives null when that critmod has
            // no availability loaded.
            lock (_DicMetierDisponibilite)
            {
                if (_DicMetierDisponibilite.ContainsKey(No_Critmod))
                {
                    return _DicMetierDisponibilite[No_Critmod];
                }
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Retourne le metier dispo de base 
        /// </summary>
        public MetierDisponibilite MetierDisponibilite
        {
            // This is the availability of the first critmod flagged Dispo that Complement found,
            // or null.
            get { lock(_DicMetierDisponibilite) { return _MetierDisponibilite; } }
        }

        /// <summary>
        /// Retourne les taille 
        /// </summary>
        public List<MetierModele.Taille> Tailles
        {
            get
            {
                lock (_DicMetierDisponibilite)
                {
                    // Lazily takes the model's current size list when none is cached. Complement
                    // and RazModele reset the cache.
                    if (_Tailles == null && _MetierModele != null)
                    {
                        _Tailles = _MetierModele._EncoursListeTaille;
                    }

                    return _Tailles;
                }
            }
        }

        #region quellques chargement de modele préen compte 

        // charge un critmod 
        private void LoadCritmod(ContexteMetier ContexteMetier, long No_CritMod)
        {
            // Each of these three loaders sets the model from a different source and then calls
            // Complement, so the availability and sizes match the new model.
            SetMetierModele(ContexteMetier, MetierModele.LoadFromCritMod(ContexteMetier, No_CritMod));
            Complement(ContexteMetier);
        }

        // charge un modele 
        private void LoadModele(ContexteMetier ContexteMetier, long No_Modele)
        {
            SetMetierModele(ContexteMetier, MetierModele.LoadFromModele(ContexteMetier, No_Modele));
            Complement(ContexteMetier);
        }

        // semble plus utilisé 
        private void LoadCritmodAll(ContexteMetier ContexteMetier, long No_CritMod)
        {
            SetMetierModele(ContexteMetier, MetierModele.LoadFromCritModAll(ContexteMetier, No_CritMod));
            Complement(ContexteMetier);
        }

        /// <summary>
        /// compeéter le dispo et la taille 
        /// </summary>
        private void Complement(ContexteMetier ContexteMetier)
        {
            // RazModele clears _MetierModele, so there is nothing left to complete.
            if (_MetierModele.IsCreation())
            {
                RazModele();
                return;
            }
            // The availability is rebuilt from scratch. Only critmods that have a number and the
            // Dispo flag are loaded, and the first of them becomes the base availability.
            // Dictionary.Add throws if two critmods share a number.
            lock (_DicMetierDisponibilite)
            {
                _DicMetierDisponibilite.Clear();
                _MetierDisponibilite = null;
                foreach (CritMod critMod in MetierModele.GetCritMods())
                {
                    if (critMod.No_CritMod != null && critMod.Dispo)
                    {
                        _DicMetierDisponibilite.Add((long)critMod.No_CritMod, MetierDisponibilite.LoadFromCritmod(ContexteMetier, (long)critMod.No_CritMod, false));
                        if (_MetierDisponibilite == null)
                        {
                            _MetierDisponibilite = _DicMetierDisponibilite[(long)critMod.No_CritMod];
                        }
                    }
                }
                // The size list is read from the model with its three option flags off, replacing
                // any cached list.
                _Tailles = _MetierModele.GetTailles(ContexteMetier, false, false, false);
            }
        }
        #endregion

        #region Mise a zero le modele
        /// <summary>
        /// Clears the model, its availability and the cached sizes under one lock, so readers of
        /// Tailles or MetierDisponibilite see either the full state or none of it.
        /// </summary>
        public void RazModele()
        {
            lock (_DicMetierDisponibilite)
            {
                _DicMetierDisponibilite.Clear();
                _MetierDisponibilite = null;
                _MetierModele = null;

                _Tailles = null;
            }
        }
        #endregion
        #region mise a jour globale sur tous les ligne 

        /// <summary>
        /// recup les qte 
        /// </summary>
        /// <param name="Qte"></param>
        /// <returns></returns>
        public object[] GetQte(decimal Qte)
        {
            // Returns the raw quantity and its display text. Without a model, the quantity is
            // shown in metres.
            if (_MetierModele == null)
            {
                return new object[] { Qte, ConvertionMetrique.AfficheQte(SystemeMetrique.SM_METRE, Qte) };
            }
            else
            {
                // For a supplier order, the quantity is converted from the model's sale size to
                // its purchase size before display; every other type shows it in the sale size.
                switch (GetAllMvtFlagType())
                {
                    case TypeMvt.CommandeFournisseur:
                        return new object[] { Qte, ConvertionMetrique.AfficheQte(_MetierModele.GetModeleUnite(), ConvertionMetrique.Convert(Qte, _MetierModele.GetModeleTailleEnVente(), _MetierModele.GetModeleTailleEnAchat()), _MetierModele.GetModeleTailleEnAchat()) };
                    default:
                        return new object[] { Qte, ConvertionMetrique.AfficheQte(_MetierModele.GetModeleUnite(), Qte, _MetierModele.GetModeleTailleEnVente()) };
                }
            }

        }

        /// <summary>
        /// The quantity and price factors are 1 unless a model is loaded and the entry is a
        /// supplier order. In that case ConvertionMetrique works them out from the unit and the
        /// purchase and sale sizes.
        /// </summary>
        public int FacteurQte()
        {
            if (_MetierModele == null)
            {
                return 1;
            }
            else
            {
                switch (GetAllMvtFlagType())
                {
                    case TypeMvt.CommandeFournisseur:
                        return ConvertionMetrique.FacteurQte(_MetierModele.GetModeleUnite(), _MetierModele.GetModeleTailleEnAchat(), _MetierModele.GetModeleTailleEnVente());
                    default:
                        return 1;
                }
            }

        }

        public int FacteurPv()
        {
            if (_MetierModele == null)
            {
                return 1;
            }
            else
            {
                switch (GetAllMvtFlagType())
                {
                    case TypeMvt.CommandeFournisseur:
                        return ConvertionMetrique.FacteurPv(_MetierModele.GetModeleUnite(), _MetierModele.GetModeleTailleEnAchat(), _MetierModele.GetModeleTailleEnVente());
                    default:
                        return 1;
                }
            }

        }

        #endregion

        #region met à jour ligmulti pour liG maitre quand on valide on reset le modele pour un utilisation prochaine 

        /// <summary>
        /// cree un modele pour commencer 
        /// </summary>
        /// <returns></returns>
        public MetierModele NewModele()
        {
            // ResetLigne drops the lines and the previous model before an empty model with a
            // single critmod is built.
            ResetLigne();
            _MetierModele = new MetierModele();
            CritMod cmod = _MetierModele.GetCritMod(_MetierModele.AddCritMod());
            // The season and the four levels all get the code 16384 with an empty label. The
            // collection comes from the entry's headers.
            cmod.SetSaison(16384, "");
            cmod.SetNiveau(1, 16384, "");
            cmod.SetNiveau(2, 16384, "");
            cmod.SetNiveau(3, 16384, "");
            cmod.SetNiveau(4, 16384, "");
            cmod.SetCollection(GetAllNoCollection(), "");
            
            return _MetierModele;
        }
        #endregion

        #region sauvergarde l'entete
        public void SauveEntete(ContexteMetier ContexteMetier)
        {
            // Only the last header in _Entete is checked; an entry without headers saves nothing.
            if (_Entete.Count > 0)
            {
                TClassTable ent = null;
                foreach (TClassTable entT in _Entete)
                {
                    ent = entT;
                }
                // An unsaved header has nothing to update and is skipped.
                if (!ent.IsPrimaryKey)
                {
                    return;
                }
                InsUpdateConditionMagic stockRepCondition = null;
                switch (_TypeEntrer)
                {
                    case TypeEntrer.Cde:

                        // Old and current values are compared as object references.
                        if ((object)ent.GetOldValue("libelle") != (object)ent["libelle"] ||
                            (object)ent.GetOldValue("date_ent") != (object)ent["date_ent"] ||
                            (object)ent.GetOldValue("flag_type") != (object)ent["flag_type"])
                        {
                            // The update targets every entcde row of the same entmulti, so each
                            // order in the group gets the same label, date and flag type.
                            stockRepCondition = new InsUpdateConditionMagic("entcde", new Field[]
                            {
                                new Field("libelle", (string)ent["libelle"]),
                                new Field("date_ent", StringSQL.FormatSQLDate((DateTime)ent["date_ent"])),
                                new Field("flag_type", System.Convert.ToInt32(ent["flag_type"]))
                            }, string.Format("entmulti = {0}", (long)ent["entmulti"]));
                        }
                        break;
                    // For a reception, only the label and date are sent, to entmvt rows sharing
                    // the entmulti.
                    case TypeEntrer.Reception:

                        if ((object)ent.GetOldValue("libelle") != (object)ent["libelle"] ||
                            (object)ent.GetOldValue("date_ent") != (object)ent["date_ent"])
                        {
                            stockRepCondition = new InsUpdateConditionMagic("entmvt", new Field[]
                            {
                                new Field("libelle", (string)ent["libelle"]),
                                new Field("date_ent", StringSQL.FormatSQLDate((DateTime)ent["date_ent"]))
                            }, string.Format("entmulti = {0}", (long)ent["entmulti"]));
                        }
                        break;
                }

                // Nothing is sent when no watched field changed.
                if (stockRepCondition != null)
                {
                    ContexteMetier.SendToReplicateur(stockRepCondition);
                }
                
            }
        }
        #endregion

        public override void Sauvegarde(ContexteMetier ContexteMetier, bool Reload = false)
        {
                // After the base save, ResetLigne clears the lines and the model, so the next use
                // of this entry starts from nothing.
                base.Sauvegarde(ContexteMetier, Reload);
                ResetLigne();
        }

        #region quelque raz
        private void ResetLigne(bool NotModele = false)
        {
            // Runs under the _Entete lock. NotModele true keeps the model, its availability and
            // sizes.
            lock (_Entete)
            {
                _DatePre = null;
                foreach (TClassTable classEnt in _Entete)
                {
                    classEnt.GetTables(LigTable).RemoveAll();
                }

                _DicLigneMagCrit.Clear();

                if (!NotModele)
                {
                    RazModele();
                }
            }
        }

        public void ResetCritmods()
        {
            // Deletes the model's critmods and empties the lines and the store/critmod dictionary,
            // but keeps the model and _DatePre.
            lock (_Entete)
            {
                MetierModele.DeleteCritMod();
                foreach (TClassTable classEnt in _Entete)
                {
                    classEnt.GetTables(LigTable).RemoveAll();
                }
                _DicLigneMagCrit.Clear();
            }
        }
        #endregion


        #region gestion de l'Annulation
        internal bool SetAllAnnulation(bool Annulation, bool Full = false)
        {
            // The flag is written on each header before any check, so it stays set even when the
            // method returns false.
            foreach (TClassTable classEnt in _Entete)
            {
                classEnt["annulation"] = Annulation;
            }

            // A full cancellation of a reception raises its flag type to the top of its band: up
            // to 63 becomes 63, 64–127 becomes 127 and 128–255 becomes 255. Anything above 255
            // returns false. Example: 70 becomes 127.
            if (Full && Annulation)
            {
                switch (_TypeEntrer)
                {
                    case TypeEntrer.Cde:
                        GetAllCdeFlagType();
                        break;
                    case TypeEntrer.Reception:
                        TypeMvt TypeMvt = GetAllMvtFlagType();

                        if (TypeMvt <= (TypeMvt)63)
                        {
                            SetAllFlagType((TypeMvt)63);
                        }
                        else if (TypeMvt > (TypeMvt)63 && (int)TypeMvt <= 127)
                        {
                            SetAllFlagType((TypeMvt)127);
                        }
                        else if ((int)TypeMvt > 127 && (int)TypeMvt <= 255)
                        {
                            SetAllFlagType((TypeMvt)255);
                        }
                        else
                        {
                            return false;
                        }
                        break;
                }
            }
            else if (_TypeEntrer != TypeEntrer.Cde)
            {
                // Outside a full cancellation, a reception whose flag type is above 255 returns
                // false. Orders give true.
                TypeMvt TypeMvt = GetAllMvtFlagType();

                if (TypeMvt > (TypeMvt)255)
                {
                    return false;
                }
            }

            return true;

        }

        /// <summary>
        /// Gere le fait de renvoyer a ok la premiere annulation
        /// </summary>
        /// <returns></returns>
        public bool GetAllAnnulation()
        {
            // Any header with annulation false makes the result false at once. Otherwise the first
            // non-null value is returned, and false when every header has null.
            foreach (TClassTable classEnt in _Entete)
            {
                if (classEnt["annulation"] != null && !(bool)classEnt["annulation"])
                {
                    return (bool)classEnt["annulation"];
                }
            }

            foreach (TClassTable classEnt in _Entete)
            {
                if (classEnt["annulation"] != null)
                {
                    return (bool)classEnt["annulation"];
                }
            }
            return false;
        }

        #endregion  

        /// <summary>
        /// Moves the delivery date of order lines from OldDate to NewDate within the given order
        /// headers. The lines can be narrowed by an XML user filter over modele and critmod.
        /// </summary>
        public static bool ChangementDateMassif(ContexteMetier ContexteMetier, DateTime OldDate, List<long> ListeEnt, string XLMFilter, DateTime NewDate)
        {
            string filter = "";
            Filters.UserFilterComponent UserFilter = ContexteMetier.CreateFilter();
            UserFilter.FilterQuery("FROM modele LEFT JOIN critmod USING(no_modele)");
            // The filter is added only when the XML is non-empty and gives a non-empty SQL
            // condition.
            if (XLMFilter != "" && XLMFilter != null)
            {
                UserFilter.XMLFilter = XLMFilter;
                if (UserFilter.SQLFilter != "")
                {
                    filter = string.Format(" and no_critmod IN(SELECT no_critmod FROM modele LEFT JOIN critmod USING(no_modele) WHERE {0})", UserFilter.SQLFilter);
                }
            }

            Dictionary<long, Instructions> Dicins = new Dictionary<long, Instructions>();
            // Lines are skipped when the same order and critmod already have a line on NewDate, so
            // a move never creates a second line for that critmod on that date.
            ContexteMetier.SQLReader(string.Format("SELECT no_ligcde, no_magasin FROM ligcde as l LEFT JOIN entcde USING(no_entcde) WHERE no_entcde IN({0}) and date_liv = '{1}'{2} and (SELECT count(*) FROM ligcde as l2 WHERE l2.date_liv = '{3}' and l2.no_entcde = l.no_entcde and l2.no_critmod = l.no_critmod) = 0",
                         StringSQL.GenerationIN(ListeEnt),
                         StringSQL.FormatSQLDate(OldDate),
                         filter,
                         StringSQL.FormatSQLDate(NewDate)
                ), (date) =>
                {
                    // Update instructions are grouped per store, with one group per no_magasin.
                    if (!Dicins.ContainsKey(date.DataReader.GetInt64(1)))
                    {
                        Dicins.Add(date.DataReader.GetInt64(1), new Instructions());
                    }
                    Dicins[date.DataReader.GetInt64(1)].Add(new InsUpdateMagic("ligcde", new Field("date_liv", NewDate), date.DataReader.GetInt64(0)));

                });

            if (Dicins.Count > 0)
            {
                foreach (KeyValuePair<long, Instructions> dic in Dicins)
                {
                    // Each group is sent separately, with its store number as the job argument.
                    ContexteMetier.SendToReplicateur(dic.Value, Constantes.RepPriorities.Normal, Constantes.JobTypes.Replication, new string[] { dic.Key.ToString() }, false);
                }
            }
            // The result is false whatever was sent.
            return false;
        }

        #region Fonction de CreateEnt

        public static MetierEntrer Create(ContexteMetier ContexteMetier, MetierMvt.TypeRealMvt typeEntete, List<long> No_EntCdes = null)
        {
            // Only supplier reception and supplier order are built here; any other type gives
            // null.
            switch (typeEntete)
            {
                case MetierMvt.TypeRealMvt.ReceptionFournisseur:

                    return CreateReception(ContexteMetier, No_EntCdes);

                case MetierMvt.TypeRealMvt.CommandeFournisseur:
                    return CreateCommand(ContexteMetier);
                    
            }

            return null;
        }

        #region fct Commande
        public static MetierEntrer CreateCommand(ContexteMetier ContexteMetier)
        {
            return new MetierEntrer(ContexteMetier, TypeEntrer.Cde, ContexteMetier.UserParams);
        }
        #endregion

        #region fct receptio
        public static MetierEntrer CreateReception(ContexteMetier ContexteMetier)
        {
            return new MetierEntrer(ContexteMetier, TypeEntrer.Reception, ContexteMetier.UserParams);
        }
        public static MetierEntrer CreateReception(ContexteMetier ContexteMetier, long? No_EntCde)
        {
            // A single order number is wrapped in a one-item list; null gives an empty reception.
            if (No_EntCde != null)
            {
                List<long> No_EntCdes = new List<long>();
                No_EntCdes.Add((long)No_EntCde);
                return CreateReception(ContexteMetier, No_EntCdes);
            }
            else
            {
                return CreateReception(ContexteMetier);
            }
        }

        public static MetierEntrer CreateReception(ContexteMetier ContexteMetier, List<long> No_EntCdes = null)
        {
            MetierEntrer stockEntBase = null;
            if (No_EntCdes == null)
            {
                stockEntBase = CreateReception(ContexteMetier);
            }
            else
            {
                // The order list is used only to check that all these orders share one supplier.
                // Zero or several distinct suppliers throw UEG_Exception.
                List<long> LNo_Fournisseur = ContexteMetier.SqlQueryListInt64(string.Format("SELECT distinct no_fournisseur FROM entcde WHERE no_entcde IN({0}) ", StringSQL.GenerationIN(No_EntCdes)));

                if (LNo_Fournisseur.Count != 1)
                {
                    throw new UEG_Exception(16777219,
                                "Il a plus d'un fournisseur dans cette réception de commandes");
                }

                stockEntBase = new MetierEntrer(ContexteMetier, TypeEntrer.Reception, ContexteMetier.UserParams);
            }
            return stockEntBase;
        }

        public static MetierEntrer CreateReception(ContexteMetier ContexteMetier, string TagCde = null)
        {
            List<long> No_EntCdes = null;
            // A non-empty tag selects the orders carrying it, with quotes doubled for the SQL
            // literal. A null or empty tag gives an empty reception.
            if (TagCde != null && TagCde != "")
            {
                No_EntCdes = ContexteMetier.SqlQueryListInt64(string.Format("SELECT no_entcde FROM entcde WHERE tag = '{0}'", TagCde.Replace("'", "''")));
                return CreateReception(ContexteMetier, No_EntCdes);
            }
            else
            {
                return CreateReception(ContexteMetier);
            }
        }
        #endregion
        #endregion

        #region Fonction de LoadEnt
        public static MetierEntrer LoadCommand(ContexteMetier ContexteMetier, long No_EntCde)
        {
            // Loads a single order header by its number.
            MetierEntrer stockEntBase = new MetierEntrer(ContexteMetier, TypeEntrer.Cde, ContexteMetier.UserParams);
            stockEntBase.Load(ContexteMetier, new ChampWhere("entcde", string.Format("entcde.no_entcde = {0}", No_EntCde), "", ""));
            return stockEntBase;
        }

        public static MetierEntrer LoadCommand(ContexteMetier ContexteMetier, List<long> No_Magasins, long entmult)
        {
            MetierEntrer stockEntBase = new MetierEntrer(ContexteMetier, TypeEntrer.Cde, ContexteMetier.UserParams);
            // Loads the order headers of one entmulti group, restricted to the given stores.
            stockEntBase.Load(ContexteMetier, new ChampWhere("entcde", string.Format("entcde.no_magasin IN({0}) and entcde.entmulti = {1}", StringSQL.GenerationIN(No_Magasins), entmult), "", ""));
            return stockEntBase;
        }

        public static MetierEntrer LoadCommandMulti(ContexteMetier ContexteMetier, long entmulti, List<long> No_Ents = null)
        {
            string filter = "";
            // Without No_Ents the whole entmulti group is loaded; otherwise only the listed orders
            // within it.
            if (No_Ents != null)
            {
                filter = string.Format(" and entcde.no_entcde IN({0})", StringSQL.GenerationIN(No_Ents));
            }
            MetierEntrer stockEntBase = new MetierEntrer(ContexteMetier, TypeEntrer.Cde, ContexteMetier.UserParams);
            stockEntBase.Load(ContexteMetier, new ChampWhere("entcde", string.Format("entcde.entmulti = {0}{1}", entmulti, filter), "", ""));
            return stockEntBase;
        }

        public static MetierEntrer LoadCommandMultiEnt(ContexteMetier ContexteMetier, long No_EntCde)
        {
            MetierEntrer stockEntBase = null;

            stockEntBase = new MetierEntrer(ContexteMetier, TypeEntrer.Cde, ContexteMetier.UserParams);
            // Loads every order header in the same entmulti group as the given order.
            stockEntBase.Load(ContexteMetier, new ChampWhere("entcde", string.Format("entcde.entmulti IN(SELECT entmulti FROM entcde where no_entcde = {0})", No_EntCde), "", ""));
            return stockEntBase;
        }
        #endregion

        #region Fonction de LoadMvt

        public static MetierEntrer LoadReception(ContexteMetier ContexteMetier, long No_EntMvt)
        {
            MetierEntrer stockEntBase = null;

            // Loads a single reception header by its number.
            stockEntBase = new MetierEntrer(ContexteMetier, TypeEntrer.Reception, ContexteMetier.UserParams);
            stockEntBase.Load(ContexteMetier, new ChampWhere("entmvt", string.Format("entmvt.no_entmvt = {0}", No_EntMvt), "", ""));
            return stockEntBase;
        }

        public static MetierEntrer LoadReception(ContexteMetier ContexteMetier, List<long> No_Magasins, long entmult)
        {
            MetierEntrer stockEntBase = new MetierEntrer(ContexteMetier, TypeEntrer.Reception, ContexteMetier.UserParams);
            // Loads the reception headers of one entmulti group, restricted to the given stores.
            stockEntBase.Load(ContexteMetier, new ChampWhere("entmvt", string.Format("entmvt.no_magasin IN({0}) and entmvt.entmulti = {1}", StringSQL.GenerationIN(No_Magasins), entmult), "", ""));
            return stockEntBase;
        }
        #endregion
    }
}
