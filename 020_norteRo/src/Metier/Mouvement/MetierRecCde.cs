/*
 * Turns requested received quantities, keyed by store, model criterion and size, into reception
 * documents matched against purchase orders. Callers register orders with AddEntCde, quantities
 * and prices with Add and AddPaMonnaies, and shared settings with the Set methods, then call
 * Sauvegarde. Sauvegarde forces open orders to maj 2. For each size it runs a chain of queries,
 * from the closest order match to the loosest, and CalCommande spreads the quantity over the
 * returned rows, building one reception per order. Leftover quantity goes on the last reception
 * touched, and each reception with lines is saved, then saved again with its flag reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using norteRo.Metier.Mouvement;
using RepGestionBase;
using RepGestionBase.Replication;
using logger;
using RepCommon;
using RepGestionSQL;
using norteRo.Metier.BaseSetup;
using Constantes = RepCommon.Constantes;

namespace norteRo.Metier.Mouvement
{
    /// <summary>
    /// Collects received quantities and settings, then builds and saves one MetierEntrer reception
    /// per matched order. The requested items and receptions pile up in instance fields across
    /// calls, and nothing in this class clears them.
    /// </summary>
    public class MetierRecCde
    {
        /// <summary>
        /// Builds a WHERE fragment on aliases e and l. Option 0 filters on entmulti, or on
        /// no_entcde when entmulti is null. Option 1 adds optional store and code_ligne bounds to
        /// that filter, and option 2 lists order line numbers. Any other option returns an empty
        /// string, and so do options 0 and 2 when their argument is missing.
        /// </summary>
        public static string ReceptionAutoWhere(int option, long? EntMultiCde = null, long? No_EntCde = null, List<long> noLigcdes = null, long? no_magasincde = null, long? ligdeb = null, long? ligfin = null )
        {
            String SQLwhere = "";

            switch (option)
            {
                case 0:
                    if (EntMultiCde != null)
                    {
                        SQLwhere = string.Format("e.annulation = false and e.entmulti = '{0}'", EntMultiCde.Value);
                    }
                    else
                        if (No_EntCde != null)
                        {
                            SQLwhere = string.Format("e.annulation = false and e.no_entcde = '{0}'", No_EntCde.Value);
                        }
                    break;
                case 1:
                    if (EntMultiCde != null)
                    {
                        SQLwhere = string.Format("e.annulation = false and e.entmulti = '{0}'", EntMultiCde.Value);
                    }
                    else
                        if (No_EntCde != null)
                        {
                            SQLwhere = string.Format("e.annulation = false and e.no_entcde = '{0}'", No_EntCde.Value);
                        }
                    // These conditions are appended with a leading AND, so they extend whichever
                    // order filter was chosen above.
                    if (no_magasincde != null)
                    {
                        SQLwhere += string.Format(" AND e.no_magasin = '{0}'", no_magasincde);
                    }
                    if (ligdeb != null)
                    {
                        // Example: ligdeb 10 and ligfin 20 append " AND l.code_ligne >= '10' AND
                        // l.code_ligne <= '20'".
                        SQLwhere += string.Format(" AND l.code_ligne >= '{0}'", ligdeb);
                    }
                    if (ligfin != null)
                    {
                        SQLwhere += string.Format(" AND l.code_ligne <= '{0}'", ligfin);
                    }
                    break;
                case 2:
                    if (noLigcdes != null)
                    {
                        // The list contents come from RepCommon.StringSQL.GenerationIN; with a
                        // null list nothing is built.
                        SQLwhere = string.Format("e.annulation = false and l.no_ligcde IN({0})",  RepCommon.StringSQL.GenerationIN(noLigcdes));
                    }
                    break;
            }

            return SQLwhere;
        }
        /// <summary>
        /// Requested quantity and prices for one store, criterion and size. Qte is what the caller
        /// asked for and UseQTE what has been placed on receptions so far, so Qte - UseQTE is the
        /// remainder that every query pass and CalCommande check before placing more.
        /// </summary>
        class infodetail
        {
            public int Qte;
            public int UseQTE = 0;
            public Nullable<long> No_Magasin;
            public Nullable<decimal> PCF;
            public Nullable<decimal> PA;
            public Nullable<decimal> PVTTC;
            public Nullable<decimal> PVHT;
            public Nullable<long> No_Monnaie;
            /// <summary>
            /// Second-currency prices, written by AddPaMonnaies and by no other member.
            /// </summary>
            public Nullable<decimal> PCF2;
            public Nullable<decimal> PA2;
            public Nullable<decimal> PVTTC2;
            public Nullable<decimal> PVHT2;
        }
        /// <summary>
        /// Requested items indexed by store, then criterion number, then size number. Add and
        /// AddPaMonnaies store a null store under key 0, so key 0 means no store was given.
        /// </summary>
        Dictionary<Nullable<long>, Dictionary<long, Dictionary<long, infodetail>>> _ListMaj = new Dictionary<Nullable<long>, Dictionary<long, Dictionary<long, infodetail>>>();

        /// <summary>
        /// Receptions keyed by order number and filled by CalCommande. Key 0 holds the single
        /// reception built without an order when nothing matched.
        /// </summary>
        Dictionary<long, MetierEntrer> _DicReception = new Dictionary<long, MetierEntrer>();

        /// <summary>
        /// Store forced onto every detail by CalCommande when it is non-null and non-zero; it is
        /// also the store of the no-order reception.
        /// </summary>
        Nullable<long> _No_Magasin;

        /// <summary>
        /// When set, _DefautCollection replaces the order's collection on new receptions.
        /// SetAllNoCollection sets both fields, while SetDefautNoCollection sets only this one and
        /// leaves existing receptions unchanged.
        /// </summary>
        Nullable<long> _DefautCollection;
        Nullable<long> _No_Collection;

        /// <summary>
        /// These defaults are copied into every reception created later, and the SetAll methods
        /// also push new values to receptions that already exist.
        /// </summary>
        decimal _Frais = 0M;

        List<long> _ListNoEntCde = new List<long>();

        TypeMvt _TypeMvt = TypeMvt.COMMANDE;

        decimal _CoefPa = 1M;
        DateTime _DateEnt = DateTime.Now;

        string _Libelle = "";
        string _Tag = "";

        MetierMonnaiesParites _MetierMonnaiesParites;

        public MetierRecCde()
        {
        }
        /// <summary>
        /// Registers one order number for Sauvegarde's queries, ignoring a number already listed.
        /// </summary>
        public void AddEntCde(ContexteMetier ContexteMetier, long No_EntCde)
        {
            if (!_ListNoEntCde.Contains(No_EntCde))
                _ListNoEntCde.Add(No_EntCde);
        }
        /// <summary>
        /// Adds each number in turn and skips ones already present, so the order of first
        /// appearance is kept.
        /// </summary>
        public void AddEntCde(ContexteMetier ContexteMetier, List<long> No_EntCdes)
        {
            foreach (long NoEntCde in No_EntCdes)
            {
                if (!_ListNoEntCde.Contains(NoEntCde))
                    _ListNoEntCde.Add(NoEntCde);
            }
        }
        /// <summary>
        /// Loads the numbers of every order whose tag matches and adds them through the list
        /// overload. Single quotes in the tag are doubled before it goes into the SQL text.
        /// </summary>
        public void AddEntCde(ContexteMetier ContexteMetier, string Tag)
        {
            this.AddEntCde(ContexteMetier, ContexteMetier.SqlQueryListInt64(string.Format("SELECT no_entcde FROM entcde WHERE tag = '{0}'", (Tag ?? "").Replace("'", "''"))));
        }
        /// <summary>
        /// Adds to the quantity for one store, criterion and size, creating any missing dictionary
        /// level. Prices are overwritten, not merged. Example: Add(5, 3, 2) then Add(5, 3, 4, PA:
        /// 10m) gives Qte 6 and PA 10, and a third call without PA resets PA to null.
        /// </summary>
        public void Add(long No_CritMod, long No_LibTaille, int Qte, Nullable<long> No_Magasin = null, Nullable<decimal> PCF = null, Nullable<decimal> PA = null, Nullable<decimal> PVTTC = null, Nullable<decimal> PVHT = null)
        {
            // A missing store becomes key 0, which CalCommande and Sauvegarde treat as having no
            // store preference.
            if (No_Magasin == null)
                No_Magasin = 0;
                
            if (!_ListMaj.ContainsKey(No_Magasin))
                _ListMaj.Add(No_Magasin, new Dictionary<long, Dictionary<long, infodetail>>());
            if (!_ListMaj[No_Magasin].ContainsKey(No_CritMod))
                _ListMaj[No_Magasin].Add(No_CritMod, new Dictionary<long, infodetail>());
            if (!_ListMaj[No_Magasin][No_CritMod].ContainsKey(No_LibTaille))
                _ListMaj[No_Magasin][No_CritMod].Add(No_LibTaille, new infodetail());

            _ListMaj[No_Magasin][No_CritMod][No_LibTaille].Qte += Qte;

            _ListMaj[No_Magasin][No_CritMod][No_LibTaille].No_Magasin = No_Magasin;
            _ListMaj[No_Magasin][No_CritMod][No_LibTaille].PCF = PCF;
            _ListMaj[No_Magasin][No_CritMod][No_LibTaille].PA = PA;
            _ListMaj[No_Magasin][No_CritMod][No_LibTaille].PVTTC = PVTTC;
            _ListMaj[No_Magasin][No_CritMod][No_LibTaille].PVHT = PVHT;
        }
        /// <summary>
        /// Records prices in another currency for the same key without touching Qte. An entry
        /// created here alone has Qte 0, so Sauvegarde's remainder checks skip it.
        /// </summary>
        public void AddPaMonnaies(long No_CritMod, long No_LibTaille, long No_Monnaie, Nullable<long> No_Magasin = null, Nullable<decimal> PCF = null, Nullable<decimal> PA = null, Nullable<decimal> PVTTC = null, Nullable<decimal> PVHT = null)
        {
            if (No_Magasin == null)
                No_Magasin = 0;

            if (!_ListMaj.ContainsKey(No_Magasin))
                _ListMaj.Add(No_Magasin, new Dictionary<long, Dictionary<long, infodetail>>());
            if (!_ListMaj[No_Magasin].ContainsKey(No_CritMod))
                _ListMaj[No_Magasin].Add(No_CritMod, new Dictionary<long, infodetail>());
            if (!_ListMaj[No_Magasin][No_CritMod].ContainsKey(No_LibTaille))
                _ListMaj[No_Magasin][No_CritMod].Add(No_LibTaille, new infodetail());

            _ListMaj[No_Magasin][No_CritMod][No_LibTaille].No_Monnaie = No_Monnaie;

            _ListMaj[No_Magasin][No_CritMod][No_LibTaille].No_Magasin = No_Magasin;
            _ListMaj[No_Magasin][No_CritMod][No_LibTaille].PCF2 = PCF;
            _ListMaj[No_Magasin][No_CritMod][No_LibTaille].PA2 = PA;
            _ListMaj[No_Magasin][No_CritMod][No_LibTaille].PVTTC2 = PVTTC;
            _ListMaj[No_Magasin][No_CritMod][No_LibTaille].PVHT2 = PVHT;
        }
        /// <summary>
        /// Gathers the header numbers of every reception built so far; the list is empty before
        /// Sauvegarde has created any.
        /// </summary>
        public List<long> GetNoEntetes()
        {
            List<long> Retour = new List<long>();
            foreach (var Reception in _DicReception.Values)
            {
                Retour.AddRange(Reception.GetNoEntetes());
            }
            return Retour;
        }
        /// <summary>
        /// Closes each reception built so far; receptions added afterwards are not covered.
        /// </summary>
        public void Cloture(ContexteMetier contexteMetier)
        {
            foreach (var Reception in _DicReception.Values)
            {
                Reception.Cloture(contexteMetier);
            }
        }
        /// <summary>
        /// The type is also stored so that receptions CalCommande creates later take it. The
        /// no-order reception is the exception: it is always set to BL_POINTAGE.
        /// </summary>
        public void SetAllFlagType(TypeMvt lBD)
        {
            _TypeMvt = lBD;
            foreach (var Reception in _DicReception.Values)
            {
                Reception.SetAllFlagType(lBD);
            }
        }
        /// <summary>
        /// Not pushed to existing receptions. CalCommande and the no-order fallback read it when
        /// they place quantities.
        /// </summary>
        public void SetMagasinReception(Nullable<long> No_Magasin)
        {
            _No_Magasin = No_Magasin;
        }
        public void SetAllCoefPa(decimal CoefPa)
        {
            _CoefPa = CoefPa;
            foreach (var Reception in _DicReception.Values)
            {
                Reception.SetAllCoefPa(_CoefPa);
            }
        }
        public void SetAllDateEnt(DateTime DateEnt)
        {
            _DateEnt = DateEnt;
            foreach (var Reception in _DicReception.Values)
            {
                Reception.SetAllDateEnt(_DateEnt);
            }
        }
        /// <summary>
        /// Only receptions created later see this collection; existing ones keep theirs.
        /// </summary>
        public void SetDefautNoCollection(long No_Collection)
        {
            _DefautCollection = No_Collection;
        }
        public void SetAllNoCollection(long No_Collection)
        {
            _DefautCollection = No_Collection;
            _No_Collection = No_Collection;
            foreach (var Reception in _DicReception.Values)
            {
                Reception.SetAllNoCollection(_No_Collection.Value);
            }
        }
        public void SetAllFrais(decimal Frais)
        {
            _Frais = Frais;
            foreach (var Reception in _DicReception.Values)
            {
                Reception.SetAllFrais(_Frais);
            }
        }
        public void SetAllLibelle(string Libelle)
        {
            _Libelle = Libelle;
            foreach (var Reception in _DicReception.Values)
            {
                Reception.SetAllLibelle(_Libelle);
            }
        }
        public void SetAllTag(string Tag)
        {
            _Tag = Tag;
            foreach (var Reception in _DicReception.Values)
            {
                Reception.SetAllTag(_Tag);
            }
        }
        public void SetDoubleMonnaie(MetierMonnaiesParites MetierMonnaiesParites)
        {
            _MetierMonnaiesParites = MetierMonnaiesParites;
        }
        /// <summary>
        /// Builds and saves receptions for everything given through Add. When dicqteCde is
        /// supplied, it maps order detail numbers to quantities already taken and is updated as the
        /// first query pass places quantities, so a caller can carry consumption across runs.
        /// </summary>
        public void Sauvegarde(ContexteMetier contexteMetier, Dictionary<long, int> dicqteCde = null)
        {
            List<MetierEntrer> b = new List<MetierEntrer>();
            // maj drops to 0 as soon as one listed order has maj below 2. cptcde counts the orders
            // found, and that count later decides whether the supplier warning is logged.
            int maj = 2;
            int cptcde = 0;
            List<long[]> entcdemaj = new List<long[]>();

            contexteMetier.SQLReader(string.Format(@"SELECT e.maj, no_entcde, no_magasin
                                   FROM entcde as e                                    
                                   WHERE no_entcde IN({0}) ", RepCommon.StringSQL.GenerationIN(_ListNoEntCde)), (data) =>
                                   {
                                       // Orders not yet at maj 2 are remembered with their store,
                                       // so the forced update can be addressed to that store.
                                       if (data.DataReader.GetInt32(0) < 2)
                                       {
                                           maj = 0;
                                           entcdemaj.Add(new long[] { data.DataReader.GetInt64(1), data.DataReader.GetInt64(2) });
                                       }
                                       cptcde++;
                                   });
            // Each open order gets a high-priority replication job that sets maj to 2 and is
            // addressed to the order's store.
            if (maj == 0)
            {
                contexteMetier.Logs.Warning("Tous les bons de commande ne sont pas clôturés");
                contexteMetier.Logs.Warning("Le programme force la clôture des bons de commande");
                foreach (var s in entcdemaj)
                    contexteMetier.SendToReplicateur(new InsUpdateMagic("entcde", new Field[] {new Field("maj", 2)}, s[0]),
                            Constantes.RepPriorities.HAUTE, Constantes.JobTypes.GENERATION_AUTO, new string[] { s[1].ToString() }, false);
            }
            // With no order found, the query passes have nothing to match, so quantities can only
            // go to the no-order reception.
            if (cptcde == 0)
                contexteMetier.Logs.Warning("Aucune commande de trouvée");

            foreach (var magKV in _ListMaj)
            {
                foreach (var critKV in magKV.Value)
                {
                    // listm gathers the receptions touched for this criterion across all its
                    // sizes. It decides both where leftovers go and which receptions are saved.
                    List<MetierEntrer> listm = new List<MetierEntrer>();

                    foreach (var tailKV in critKV.Value)
                    {
                        // Each size gets its own connection for its query passes, closed by the
                        // using block.
                        using (var ct = contexteMetier.GetNewConnexion())
                        {
                            #region Commande
                            // First pass: order details for this criterion and size that still
                            // have quantity outstanding, earliest delivery first. The earliest
                            // order is filled first, and each row caps what it can take.
                            ct.SQLReader(string.Format(@"SELECT e.no_magasin, e.no_entcde, d.no_detcde, d.qt_cde - d.qt_liv - d.qt_ann, d.pa_hc, d.pa, d.pv, d.pvht, l.no_ligcde, e.no_fournisseur, a.no_libtaille, e.no_collection
                                   FROM entcde as e 
                                   LEFT JOIN ligcde as l USING(no_entcde)
                                   LEFT JOIN detcde as d USING(no_ligcde)
                                   LEFT JOIN article as a USING(no_article)
                                   WHERE no_entcde IN({0}) and l.no_critmod = {1} and a.no_libtaille = {2} AND (d.qt_cde - d.qt_liv - d.qt_ann > 0)
                                   ORDER BY date_liv asc", RepCommon.StringSQL.GenerationIN(_ListNoEntCde), critKV.Key, tailKV.Key), (data) =>
                            {
                                CalCommande(contexteMetier, tailKV, critKV, magKV, listm, data, dicqteCde);

                            });
                            #endregion

                            // Second pass, only while quantity remains: the same rows without the
                            // outstanding filter and with the quantity column null, so CalCommande
                            // applies no cap. The first row takes the whole remainder. Example:
                            // Qte 10 with 6 placed, and the first row here takes 4.
                            if (tailKV.Value.Qte - tailKV.Value.UseQTE > 0)
                            {
                                #region Commande pas de va des articles
                                ct.SQLReader(string.Format(@"SELECT e.no_magasin, e.no_entcde, d.no_detcde, null, d.pa_hc, d.pa, d.pv, d.pvht, l.no_ligcde, e.no_fournisseur, a.no_libtaille, e.no_collection
                                   FROM entcde as e 
                                   LEFT JOIN ligcde as l USING(no_entcde)
                                   LEFT JOIN detcde as d USING(no_ligcde)
                                   LEFT JOIN article as a USING(no_article)
                                   WHERE no_entcde IN({0}) and l.no_critmod = {1} and a.no_libtaille = {2}
                                   ORDER BY date_liv asc", RepCommon.StringSQL.GenerationIN(_ListNoEntCde), critKV.Key, tailKV.Key), (data) =>
                                             {
                                                 CalCommande(contexteMetier, tailKV, critKV, magKV, listm, data);
                                             });
                                #endregion
                            }

                            // Third pass: order lines for the criterion even when no detail exists
                            // for this size. The detail and price columns are null, so the detail
                            // gets no order detail number and its prices come from the caller's
                            // values or from PCF.
                            if (tailKV.Value.Qte - tailKV.Value.UseQTE > 0)
                            {
                                #region Commande pas de va des lignes de prix
                                ct.SQLReader(string.Format(@"SELECT e.no_magasin, e.no_entcde, null, null, null, null, null, null, l.no_ligcde, e.no_fournisseur, null, e.no_collection
                                   FROM entcde as e 
                                   LEFT JOIN ligcde as l USING(no_entcde)                                  
                                   WHERE no_entcde IN({0}) and l.no_critmod = {1}
                                   ORDER BY date_liv asc", RepCommon.StringSQL.GenerationIN(_ListNoEntCde), critKV.Key, tailKV.Key), (data) =>
                                             {
                                                 CalCommande(contexteMetier, tailKV, critKV, magKV, listm, data);
                                             });
                                #endregion
                            }

                            // Fourth pass: models reachable through the order supplier's brand
                            // links, priced from the store's article for this size. No order line
                            // is returned, so the line is keyed on the criterion alone.
                            if (tailKV.Value.Qte - tailKV.Value.UseQTE > 0)
                            {
                                #region Commande pas en magasin
                                ct.SQLReader(string.Format(@"SELECT e.no_magasin, e.no_entcde, null, null, a.pa_hc, a.pa, a.pva, a.pvaht, null, e.no_fournisseur, null, e.no_collection
                                   FROM entcde as e 
                                   LEFT JOIN lienfourmarque as f USING(no_fournisseur)
                                   LEFT JOIN modele as m USING(no_marque)
                                   LEFT JOIN critmod as c USING(no_modele)
                                   LEFT JOIN article as a on(c.no_critmod = a.no_critmod and a.no_magasin = e.no_magasin and a.no_libtaille = {2})
                                   WHERE no_entcde IN({0}) and c.no_critmod = {1}
                                   ORDER BY e.date_ent asc", RepCommon.StringSQL.GenerationIN(_ListNoEntCde), critKV.Key, tailKV.Key), (data) =>
                                             {
                                                 CalCommande(contexteMetier, tailKV, critKV, magKV, listm, data);
                                             });
                                #endregion
                            }

                            // Quantity still unplaced while orders exist means no order's supplier
                            // carries this model. The model code, its level labels and the size
                            // label are logged as a warning.
                            if (tailKV.Value.Qte - tailKV.Value.UseQTE > 0)
                            {
                                if (cptcde > 0)
                                {
                                    ct.SQLReader(string.Format(@"SELECT code_modele, n1.libelle as niv1, n2.libelle as niv2, n3.libelle as niv3, n4.libelle as niv4, lt.libelle as taille
                                   FROM modele as m 
                                   LEFT JOIN critmod as c USING(no_modele)
                                   LEFT JOIN niveau1 as n1 USING(no_niveau1)
                                   LEFT JOIN niveau2 as n2 USING(no_niveau2)
                                   LEFT JOIN niveau3 as n3 USING(no_niveau3)
                                   LEFT JOIN niveau4 as n4 USING(no_niveau4)
                                   LEFT JOIN libtaille as lt ON(lt.no_libtaille = {2})
                                   WHERE c.no_critmod = {1}
                                   ", RepCommon.StringSQL.GenerationIN(_ListNoEntCde), critKV.Key, tailKV.Key), (data) =>
                                    {
                                        contexteMetier.Logs.Warning(LoadResources.LoadPack.StringFormat("Le modèle [{0} {1} {2}] ne peut être réceptionné dans l'une des commandes sélectionnées car les fournisseurs ne sont pas compatibles", data.DataReader.GetString(data.DataReader.GetOrdinal("code_modele")).ToUpper(),
                                            TemplateObjet.API.FormatString.SansChaineVide(LireTexte(data, "niv1"), LireTexte(data, "niv2"), LireTexte(data, "niv3"), LireTexte(data, "niv4")), LireTexte(data, "taille").ToUpper()));
                                    });
                                }
                            }
                        }
                    }
                    #region Dans des receptions pas de va
                    // No order matched this criterion. With a forced store and a default supplier,
                    // a single reception under key 0 is built once and reused for every such
                    // criterion.
                    if (listm.Count == 0 && _No_Magasin != null && no_fournisseur != null)
                    {
                        if (!_DicReception.ContainsKey(0))
                        {
                            MetierEntrer Reception = null;
                            Reception = MetierEntrer.CreateReception(contexteMetier);
                            Reception.SetAllNoFournisseur(no_fournisseur);
                            Reception.SetAllDateEnt(_DateEnt);
                            Reception.SetAllCoefPa(_CoefPa);
                            Reception.SetAllFlagType(TypeMvt.BL_POINTAGE);
                            // The collection falls back to the user's local default when no
                            // default collection was set.
                            if (_DefautCollection == null)
                                Reception.SetAllNoCollection(Convert.ToInt64(contexteMetier.UserParams.LocalComportement.CollectionDefaut));
                            else
                                Reception.SetAllNoCollection(_DefautCollection.Value);
                            Reception.SetAllFrais(_Frais);
                            Reception.SetAllTag(_Tag);
                            Reception.SetAllLibelle(_Libelle);
                            // The cast -1 flag stays until the closing loop of Sauvegarde sets RAS
                            // and saves again.
                            Reception.SetAllFlagMaj((OpMaj)(-1));
                            Reception.AddEntete(_No_Magasin.Value, null);
                            _DicReception.Add(0, Reception);
                        }
                        if (!listm.Contains(_DicReception[0]))
                            listm.Add(_DicReception[0]);
                    }
                    #endregion

                    // Places any quantity the query passes left over on a reception already in
                    // listm, so each size with a remainder is filled.
                    if (listm.Count > 0)
                    {
                        #region Maj détail des commandes
                        foreach (var tailKV in critKV.Value)
                        {
                            using (var ct = contexteMetier.GetNewConnexion())
                            {
                                if (tailKV.Value.Qte - tailKV.Value.UseQTE <= 0)
                                    continue;


                                // The target defaults to the reception added last; with a non-zero
                                // store key, the last reception whose store matches is preferred.
                                // Example: listm A(store 3), B(5), C(3) with key 3 gives C; key 7
                                // also gives C, as the default.
                                MetierEntrer reception = listm[listm.Count - 1];
                                if (magKV.Key != null)
                                {
                                    if (magKV.Key != 0)
                                    {
                                        for (int i = listm.Count - 1; i >= 0; i--)
                                        {
                                            MetierEntrer mEn = listm[i];
                                            if (mEn.GetOneNoMagasin() == magKV.Key)
                                            {
                                                reception = mEn;
                                                break;
                                            }
                                        }
                                    }
                                }

                                // Gets the first line for the criterion, then the detail for the
                                // size, creating each if missing. The remainder is added on top of
                                // any quantity CalCommande already put there.
                                MetierEntrer.Detail detcde = reception.GetAddLignes(contexteMetier, critKV.Key)[0].AddDetail(contexteMetier, null, tailKV.Key);
                                detcde.Qte += tailKV.Value.Qte - tailKV.Value.UseQTE;

                                // UseQTE grows by the detail's total quantity, which brings this
                                // size's remainder to zero or below.
                                tailKV.Value.UseQTE += detcde.Qte;

                                #region Maj PA/PCF
                                // PA takes the first available of: the explicit PA, the caller PCF
                                // times the reception coefficient, or the detail PCF times a
                                // coefficient that is positive and not 1. Otherwise the detail
                                // keeps its PA.
                                if (tailKV.Value.PA != null)
                                    detcde.PA = tailKV.Value.PA.Value;
                                else if (tailKV.Value.PCF != null)
                                    detcde.PA = tailKV.Value.PCF.Value * reception.GetAllCoefPa();
                                else if (reception.GetAllCoefPa() != 1M && reception.GetAllCoefPa() > 0)
                                    detcde.PA = detcde.PCF * reception.GetAllCoefPa();
                                #endregion
                            }
                        }
                        #endregion

                        #region Mise à jour des Tarifs, Pa, Pv
                        // Receptions without lines are skipped. A reception used by several
                        // criteria is saved after each of them and recorded once in b.
                        foreach (MetierEntrer meri in listm)
                        {
                            if (meri.GetLignes().Count == 0)
                                continue;

                            meri.Sauvegarde(contexteMetier, true);

                            if (!b.Contains(meri))
                                b.Add(meri);
                        }
                        #endregion
                    }
                }
            }

            // Saves every reception saved above a second time, after setting its update flag to
            // RAS.
            foreach (MetierEntrer meri in b)
            {
                meri.SetAllFlagMaj(OpMaj.RAS);
                meri.Sauvegarde(contexteMetier, true);
            }

        }
        /// <summary>
        /// Applies one query row to one requested size: picks the store, finds or creates the
        /// order's reception, caps the quantity by what the order detail still has, and fills the
        /// detail. Column layout: 0 store, 1 order, 2 detail, 3 outstanding, 4 to 7 prices, 8 order
        /// line, 9 supplier, 11 collection.
        /// </summary>
        private void CalCommande(ContexteMetier contexteMetier, KeyValuePair<long, infodetail> tailKV, KeyValuePair<long, Dictionary<long, infodetail>> critKV, KeyValuePair<Nullable<long>, Dictionary<long, Dictionary<long, infodetail>>> magKV, List<MetierEntrer> listm, SQLReaderResult data, Dictionary<long, int> dicqteCde = null)
        {
            // Once the size is fully placed, later rows of the same query are ignored.
            if (tailKV.Value.Qte - tailKV.Value.UseQTE <= 0)
                return;

            ///Mag stock
            long no_magasin = data.DataReader.GetInt64(0);
            // Store priority: the row's store, then a non-zero request key, then a non-zero forced
            // store, with the last one set winning. Example: row 3, key 5, forced 7 gives 7; with
            // no forced store it gives 5.
            if (magKV.Key != null)
            {
                if (magKV.Key != 0)
                    no_magasin = magKV.Key.Value;
            }
            if (_No_Magasin != null)
            {
                if (_No_Magasin != 0)
                    no_magasin = _No_Magasin.Value;
            }

            ///Commande
            long no_entcde = data.DataReader.GetInt64(1);
            Nullable<long> no_ligcde = null;
            if (!data.DataReader.IsDBNull(8))
                no_ligcde = data.DataReader.GetInt64(8);

            MetierEntrer Reception = null;
            // One reception per order number, created with the current shared settings and the
            // order's supplier and store.
            if (!_DicReception.ContainsKey(no_entcde))
            {
                Reception = MetierEntrer.CreateReception(contexteMetier);
                Reception.SetAllNoFournisseur(data.DataReader.GetInt64(9));
                Reception.SetAllDateEnt(_DateEnt);
                Reception.SetAllCoefPa(_CoefPa);
                Reception.SetAllFlagType(_TypeMvt);
                Reception.SetAllFrais(_Frais);
                Reception.SetAllTag(_Tag);
                Reception.SetAllLibelle(_Libelle);
                Reception.SetAllFlagMaj((OpMaj)(-1));
                Reception.AddEntete(no_magasin, no_entcde);

                // The order's own collection is used unless a default collection was set.
                if (_DefautCollection == null)
                    Reception.SetAllNoCollection(data.DataReader.GetInt64(11));
                else
                    Reception.SetAllNoCollection(_DefautCollection.Value);

                _DicReception.Add(no_entcde, Reception);
            }
            else
            {
                Reception = _DicReception[no_entcde];
            }
            if (!listm.Contains(Reception))
                listm.Add(Reception);

            ///No detcde
            Nullable<long> no_detcde = null;
            // MaxValue means no cap; it stays when the row has no outstanding quantity.
            int qtedetcde = Int32.MaxValue;
            if (!data.DataReader.IsDBNull(2))
            {
                no_detcde = data.DataReader.GetInt64(2);
            }
            if (!data.DataReader.IsDBNull(3))
            {
                // Outstanding on the order detail, minus what dicqteCde says earlier placements
                // took. Example: 10 outstanding and 4 taken gives 6. With 8 requested and 0
                // placed, ajqte is 6, leaving 2 for the next row.
                qtedetcde = data.DataReader.GetInt32(3);

                if (dicqteCde != null && no_detcde != null)
                {
                    if (dicqteCde.ContainsKey(no_detcde.Value))
                        qtedetcde -= dicqteCde[no_detcde.Value];
                }

                // A consumed detail adds no line or detail, although the reception was already
                // added to listm above.
                if (qtedetcde <= 0)
                    return;
            }

            // The line is found by criterion and order line. A line without an order line adopts
            // this one, and a line tied to a different order line raises an exception, so one
            // reception line never mixes two order lines.
            MetierEntrer.Ligne ligrec = Reception.GetAddLignes(contexteMetier, critKV.Key, null, no_ligcde)[0];
            if (ligrec.No_LigCde == null)
                ligrec.No_LigCde = no_ligcde;
            else if (ligrec.No_LigCde != no_ligcde)
                throw new UEG_Exception(16777219, new object[] { "Les lignes de commandes ne sont pas identique" });

            MetierEntrer.Detail detcde = ligrec.AddDetail(contexteMetier, null, tailKV.Key);

            // Takes the smaller of what the detail offers and what remains to place.
            int ajqte = Math.Min(qtedetcde, tailKV.Value.Qte - tailKV.Value.UseQTE);
            // Records the amount against the order detail, so later placements sharing dicqteCde
            // see it as used.
            if (dicqteCde != null && no_detcde != null)
            {
                if (!dicqteCde.ContainsKey(no_detcde.Value))
                    dicqteCde.Add(no_detcde.Value, 0);
                dicqteCde[no_detcde.Value] += ajqte;
            }
            detcde.Qte += ajqte;

             #region Maj PA/PCF
            /// Attention pas de pa et pcf récupéré depuis les prix
             if (tailKV.Value.PCF != null)
                detcde.PCF = tailKV.Value.PCF.Value;
            else if (!data.DataReader.IsDBNull(3))
                detcde.PCF = data.DataReader.GetDecimal(4);

            // PCF was just set from the caller, or else from the order's pa_hc on rows that have
            // an outstanding quantity, which only the first pass returns. PA takes the first
            // available of: caller PA, caller PCF times the coefficient, the detail PCF times a
            // coefficient that is positive and not 1, the row's pa, then the detail PCF.
            if (tailKV.Value.PA != null)
                detcde.PA = tailKV.Value.PA.Value;
            else if (tailKV.Value.PCF != null)
                detcde.PA = tailKV.Value.PCF.Value * Reception.GetAllCoefPa();
            else if (Reception.GetAllCoefPa() != 1M && Reception.GetAllCoefPa() > 0)
                detcde.PA = detcde.PCF * Reception.GetAllCoefPa();
            else if (!data.DataReader.IsDBNull(5))
                detcde.PA = data.DataReader.GetDecimal(5);
            else
                detcde.PA = detcde.PCF;

            // Either price may be given alone; SetPV keeps the one the shop uses.
            if (tailKV.Value.PVTTC != null || tailKV.Value.PVHT != null)
                detcde.SetPV(tailKV.Value.PVTTC, tailKV.Value.PVHT);
            else if (!data.DataReader.IsDBNull(6) || !data.DataReader.IsDBNull(7))
                detcde.SetPV(data.DataReader.IsDBNull(6) ? (decimal?)null : data.DataReader.GetDecimal(6), data.DataReader.IsDBNull(7) ? (decimal?)null : data.DataReader.GetDecimal(7));

            #endregion

            // Links the detail to the order detail of the latest row that placed quantity on it;
            // the link is null when that row had none.
            detcde.No_DetCde = no_detcde;

            // Only the quantity placed by this row is counted.
            tailKV.Value.UseQTE += ajqte;
        }
        /// <summary>
        /// Reads a text column by name and returns an empty string for DB null, so the warning text
        /// can be uppercased.
        /// </summary>
        private static string LireTexte(SQLReaderResult data, string colonne)
        {
            int i = data.DataReader.GetOrdinal(colonne);
            return data.DataReader.IsDBNull(i) ? "" : data.DataReader.GetString(i);
        }
        /// <summary>
        /// Supplier for the no-order reception; while it is null, Sauvegarde skips that fallback.
        /// </summary>
        Nullable<long> no_fournisseur = null;
        public void SetFourniseurDefaut(long no_fournisseur)
        {
            // A supplier number of 0 is treated as no supplier.
            if (no_fournisseur == 0)
                this.no_fournisseur = null;
            else
                this.no_fournisseur = no_fournisseur;
        }
    }
}
