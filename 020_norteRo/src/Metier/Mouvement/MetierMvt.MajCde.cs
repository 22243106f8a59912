/*
 * Builds and edits a grid that spreads quantities still open on order lines into transfer entries
 * between stores, then hands those entries to transfer creation. LoadMetier keeps one MetierMvt
 * per movement header and reads the open lines for one model criterion and issuing store. It keeps
 * one Commande per line in _dicLigne, so repeated loads reuse the same objects and the quantities
 * typed into them. GetMagasinCdes exposes the current selection as MagasinCde rows (requested,
 * stock, entry, stock after), with four total rows in front, and entries land in
 * Commande.OrdreQte. MiseTransfert then groups every cached Commande by criterion, stores and size
 * order through CalculInfoTra and passes the groups on. LoadMetier, Clear, GetMagasinCdes and some
 * getters take MutexRead around _Commandes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using RepGestionBase;
using LoadResources;
using RepMetier;
using RepGestionSQL;
using RepCommon;
using TemplateObjet;
using static norteRo.Metier.Mouvement.MetierMvt.MajCde;
using logger;
using RepClient;
using TemplateObjet.API;
using LienSGBDM;
using InfosReaders;

namespace norteRo.Metier.Mouvement
{
    public partial class MetierMvt : CMetier, IOptionOArondi
    {


        public partial class MajCde : CMetier
        {
            //Pas de verif car il n'intervient pas sur l'affichage
            public override List<int> ListCheckData(ContexteMetier ContexteMetier)
            {
                // No check indexes are returned, so this step never reports a data problem.
                return new List<int>();
            }

            protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
            {
                // The only child class is one table bound to a Ref_MvtEnt built with 0.
                TClassTable MvtMagasin = new TClassTable(Parent, new Ref_MvtEnt(0), ContexteCMetier);
                return new TClassTable[] { MvtMagasin };
            }

            /// <summary>
            /// Returns the _MvtMagasins list itself, not a copy, so a caller's changes are also
            /// what MiseTransfert passes on.
            /// </summary>
            public List<long> GetMvtMagasins()
            {
                return _MvtMagasins;
            }
            public override bool IsCreation()
            {
                return false;
            }
            /// <summary>
            /// The loop only serves to take the first cached MetierMvt; with nothing cached yet the
            /// result is TypeRealMvt.Aucune.
            /// </summary>
            public TypeRealMvt GetMvtEntTypeEntConfiguration()
            {

                //Peu importe le mvt on a juste besoin d'un MetierMvt pour avoir le mvt entete
                foreach (MetierMvt metierMvt in _DicMetierMvt.Values)
                {
                    return metierMvt.GetMvtEntTypeEntConfiguration();
                }
                return TypeRealMvt.Aucune;
            }
            /// <summary>
            /// Size settings here and in GetModeleTailleEnVente come from the first loaded
            /// Commande, with 1 as the fallback when nothing is loaded or after Clear; unlike
            /// GetTailles, these reads do not take MutexRead.
            /// </summary>
            public int GetModeleTailleEnAchat()
            {
                if (_Commandes != null && _Commandes.Count > 0)
                {
                    return _Commandes[0].MetierMvt.GetModeleTailleEnAchat();
                }
                return 1;
            }
            public int GetModeleTailleEnVente()
            {
                if (_Commandes != null && _Commandes.Count > 0)
                {
                    return _Commandes[0].MetierMvt.GetModeleTailleEnVente();
                }
                return 1;
            }

            public List<MvtTaille> GetTailles()
            {
                List<MvtTaille> list = new List<MvtTaille>();

                // Under the lock, returns the first Commande's size list; with no Commande the
                // empty new list comes back.
                lock (MutexRead)
                {
                    if (_Commandes != null && _Commandes.Count > 0)
                    {
                        return _Commandes[0].MetierMvt.GetTailles();
                    }
                }
                return list;
            }

            public SystemeMetrique GetModeleUnite()
            {
                lock (MutexRead)
                {
                    if (_Commandes != null && _Commandes.Count > 0)
                    {
                        return _Commandes[0].MetierMvt.GetModeleUnite();
                    }
                }
                // Fallback unit when no Commande is loaded.
                return SystemeMetrique.Smu;
            }

            /// <summary>
            /// Makes the open lines of header No_MvtEnt, for criterion No_CritMod and issuing store
            /// No_MagasinE, the current _Commandes. A line already seen keeps its Commande from
            /// _dicLigne, so entries typed before survive a reload; _dicLigne is emptied neither
            /// here nor in Clear. With ActifLecture false, EvChangedModele is not raised.
            /// </summary>
            public void LoadMetier(ContexteMetier ContexteMetier, long No_CritMod, long No_MvtEnt, long No_MagasinE, bool ActifLecture = true)
            {
                lock (MutexRead)
                {
                    // The MetierMvt for a header is built once and reused on later loads of the
                    // same No_MvtEnt.
                    if (_DicMetierMvt.ContainsKey(No_MvtEnt) == false)
                    {
                        MetierMvt MetierMvt = MetierMvt.LoadFromMetierMvtEnt(ContexteMetier, No_MvtEnt.ToString());
                        MetierMvt.ControlMagasin = true;//Pour éviter les erreurs de stock dans le load

                        _DicMetierMvt.Add(No_MvtEnt, MetierMvt);
                    }
                    // LoadCritMod runs on every call, cached MetierMvt or not, before the line
                    // query.
                    _DicMetierMvt[No_MvtEnt].LoadCritMod(ContexteMetier, No_CritMod);

                    List<Commande> orders = new List<Commande>();
                    // Column 0 is the receiving store, and the WHERE clause requires the opposite
                    // store to equal No_MagasinE; which of no_magasin and no_magasinlien plays
                    // each role depends on typeent. Only lines with t_qt_cde - t_qt_mvtcde -
                    // t_qt_a above zero are kept, sorted by the receiving store's ordermagasin.
                    // Placeholders: {0} criterion, {1} issuing store, {2} header.
                    ContexteMetier.SQLReader(string.Format(
                                            @"SELECT CASE WHEN mm.typeent = x'80'::int THEN mm.no_magasin ELSE  mm.no_magasinlien  END, mm.no_magasin, l.no_mvtlig 
                                                            FROM mvtmagasin as mm 
                                                            LEFT JOIN mvtlig as l USING(no_mvtmagasin) 
                                                            LEFT JOIN magasin as m ON(m.no_magasin = CASE WHEN mm.typeent = x'80'::int THEN mm.no_magasin ELSE  mm.no_magasinlien  END)
                                                            WHERE (mm.typeent = x'80'::int or mm.typeent = x'20'::int) and 
                                                            (l.t_qt_cde - l.t_qt_mvtcde - l.t_qt_a) > 0 and
                                                            mm.no_mvtent = {2} and l.no_critmod = {0} and 
                                                            (CASE WHEN mm.typeent = x'80'::int THEN  mm.no_magasinlien  ELSE mm.no_magasin END) = {1}
                                                            ORDER BY m.ordermagasin",
                                                            No_CritMod,
                                                            No_MagasinE,
                                                            No_MvtEnt),
                                                            (SQLReaderResult data) =>
                                                            {
                                                                // Columns map to receiving store (0),
                                                                // mvtmagasin.no_magasin kept as No_MagasinRep (1)
                                                                // and the line id (2).
                                                                long No_MvtLig = data.DataReader.GetInt64(2);
                                                                long No_MagasinRep = data.DataReader.GetInt64(1);
                                                                             long No_MagasinR = data.DataReader.GetInt64(0);
                                                                 // A line already in _dicLigne keeps its first
                                                                 // Commande, with the stores and coefficient it was
                                                                 // first built with.
                                                                 if (_dicLigne.ContainsKey(No_MvtLig) == false)
                                                                {
                                                                    _dicLigne.Add(No_MvtLig, new Commande(_DicMetierMvt[No_MvtEnt], No_MagasinE, No_MagasinR, No_CritMod, No_MvtLig, No_MagasinRep, _DicMetierMvt[No_MvtEnt].GetMvtEntCoefPa()));
                                                                }
                                                                //Permet de comparer les références
                                                                orders.Add(_dicLigne[No_MvtLig]);

                                                            });
                    // The new list replaces the previous selection whole; earlier Commande objects
                    // stay reachable through _dicLigne.
                    _Commandes = orders;

                }
                // The event is raised after the lock is released.
                if (ActifLecture)
                {
                    if (EvChangedModele != null)
                    {
                        EvChangedModele(this, new EventArgs());
                    }
                }
            }

            /// <summary>
            /// Only the current selection is dropped; _dicLigne and its typed quantities stay, so
            /// MiseTransfert still uses them.
            /// </summary>
            public void Clear()
            {
                lock (MutexRead)
                {
                    _Commandes = null;
                }
            }

            /// <summary>
            /// Rows 0 to 3 are the totals (requested, stock, entry, stock after), followed by four
            /// rows per Commande in the order Demande, Stock, Saisie, StockApres. Example with
            /// Commandes A and B: 12 rows, A at 4 to 7 and B at 8 to 11. SetQuantiteTotal relies on
            /// this stride of 4. Rows are new objects on each call, but Saisie rows write into the
            /// shared Commande, so entries persist. A null _Commandes gives an empty list.
            /// </summary>
            public List<MagasinCde> GetMagasinCdes()
            {
                List<MagasinCde> list = new List<MagasinCde>();
                lock (MutexRead)
                {
                    if (_Commandes == null)
                    {
                        return list;
                    }

                    List<MagasinCde> magasinCdes = new List<MagasinCde>();
                    List<MagasinCde> magasinREP = new List<MagasinCde>();
                    foreach (Commande commande in _Commandes)
                    {
                        MagasinCde  REP= new MagasinCde(this, commande, MagasinCde.TypeLigne.Demande);
                        list.Add(REP);
                        magasinREP.Add(REP);
                        list.Add(new MagasinCde(this, commande, MagasinCde.TypeLigne.Stock));

                        MagasinCde Int = new MagasinCde(this, commande, MagasinCde.TypeLigne.Saisie);
                        list.Add(Int);
                       magasinCdes.Add(Int);

                        // The per-store stock-after row links only to its own entry row, so it
                        // shows stock plus that entry.
                        list.Add(new MagasinCde(this, commande, MagasinCde.TypeLigne.StockApres,  false, new MagasinCde[] { Int }));


                      
                     } 
                    
                    // Totals are built from the first Commande only: the break ends the loop after
                    // one pass, and an empty _Commandes adds no totals.
                    TypeRealMvt type = GetMvtEntTypeEntConfiguration();
                    foreach (Commande commande in _Commandes)
                    {
                        // Inserting at fixed indexes 0 to 3 puts the totals ahead of every
                        // per-store row.
                        list.Insert(0, new MagasinCde(this, commande, MagasinCde.TypeLigne.Demande, true, magasinREP.ToArray()));
                        list.Insert(1, new MagasinCde(this, commande, MagasinCde.TypeLigne.Stock, true));
                        list.Insert(2, new MagasinCde(this, commande, MagasinCde.TypeLigne.Saisie, true, magasinCdes.ToArray()));
                        // The total stock-after row subtracts all entries only for
                        // CommandeInterne; for other types its links are null and it shows plain
                        // stock.
                        list.Insert(3, new MagasinCde(this, commande, MagasinCde.TypeLigne.StockApres, true, (type == TypeRealMvt.CommandeInterne)?magasinCdes.ToArray():null));
                        break;
                    }
                    return list;
                }

            }

            /// <summary>
            /// When no line was ever loaded and a ULog is given, the message goes to it and the
            /// method returns at once. Without a ULog, the message goes to the Transfert log and
            /// processing continues with an empty grouping.
            /// </summary>
            public ULogInfo MiseTransfert(ContexteMetier ContexteMetier, DateTime Date, long No_Collection, string Libelle, decimal Coef, bool Reliquat,bool Preparation, List<long> NoMvtEnts, ULog ULog = null)
            {
            
                if (_dicLigne.Count == 0)
                {
                    if (ULog == null)
                    {
                        using (ContexteMetier.UseLog("Transfert"))
                            ContexteMetier.Logs.Info(LoadPack.Translate("Aucune quantité a mettre à jour"));
                    }
                    else
                    {
                        ULog.Info(LoadPack.Translate("Aucune quantité a mettre à jour"));
                        return SUlogInfo.GetUlogInfo(ULog);
                    }
                }
                Dictionary<string, Dictionary<int, List<InfoTra>>> DicTra = new Dictionary<string, Dictionary<int, List<InfoTra>>>();
                // DicTra is filled from every cached Commande, not only the current selection, and
                // then passed with _MvtMagasins to MetierMvt.MiseTransfert.
                CalculInfoTra(ContexteMetier, DicTra);
                return MetierMvt.MiseTransfert(ContexteMetier, _MvtMagasins, Date, No_Collection, Libelle, Coef, Reliquat,Preparation, DicTra, NoMvtEnts, ULog);

            }

            /// <summary>
            /// Groups quantities by key, then by size order. Example: a Commande for criterion 12
            /// from store 3 to store 7 with OrdreQte {2:4} gives key "12-3-7" and one InfoTra of
            /// quantity 4 under order 2, carrying the no_libtaille read for order 2. Commandes that
            /// share a key add to the same lists.
            /// </summary>
            internal void CalculInfoTra(ContexteMetier ContexteMetier, Dictionary<string, Dictionary<int, List<InfoTra>>> DicTra)
            {
                ////Récupération des info métier des magasins et on crée les transferts s'il n'y en a pas besoin de faire un tnr
                foreach (Commande commande in _dicLigne.Values)
                {
                    var Keys = $"{commande.No_CritMod}-{commande.No_MagasinE}-{commande.No_MagasinR}";// On compare pour le packing et les références commune

                    if (DicTra.ContainsKey(Keys) == false)
                    {
                        DicTra.Add(Keys, new Dictionary<int, List<InfoTra>>());
                    }
                    var DicTaille = new Dictionary<int, long>();//Ordre->libtaille
                                                                //Pour éviter de faire des requettes on fait des prépa
                    StringBuilder Sql = new StringBuilder();

                    // One query per Commande maps each size order of the criterion's size grid to
                    // its no_libtaille.
                    Sql.Append($"SELECT lt.ordre, lt.no_libtaille ");
                    Sql.Append($"FROM libtaille AS lt ");
                    Sql.Append($"LEFT JOIN modele AS m ON(lt.no_grille_taille = m.no_grille_taille) ");
                    Sql.Append($"LEFT JOIN critmod AS c ON(c.no_modele = m.no_modele) ");
                    Sql.Append($"WHERE no_critmod =  {commande.No_CritMod}");

                    ContexteMetier.SQLReader(Sql.ToString(), (SqlDataResult) =>
                    {
                        // A grid returning the same ordre twice makes Add throw.
                        DicTaille.Add(SqlDataResult.DataReader.GetInt32(0), SqlDataResult.DataReader.GetInt64(1));
                    });

                    //On crée les transferts 
                    foreach (var Ordre_Qte in commande.OrdreQte)
                    {
                        // Orders typed but missing from the grid are dropped; orders set to 0
                        // still produce an InfoTra with quantity 0.
                        if (DicTaille.ContainsKey(Ordre_Qte.Key))
                        {
                            InfoTra Tra = new InfoTra(commande.No_CritMod, commande.No_MagasinE, commande.No_MagasinR, Ordre_Qte.Key, Ordre_Qte.Value, 0, 0, DicTaille[Ordre_Qte.Key], commande.No_MvtLig, commande.No_MagasinRep,commande.Coef_PA,0);

                            if (DicTra[Keys].ContainsKey(Tra.Ordre) == false)
                            {
                                DicTra[Keys].Add(Tra.Ordre, new List<InfoTra>());
                            }
                            DicTra[Keys][Tra.Ordre].Add(Tra);
                        }
                    }
                }
            }
            /// <summary>
            /// Only raises EvSauveVirtual, and only when a handler is attached.
            /// </summary>
            public void OnEvSauveVirtual()
            {
                if (EvSauveVirtual != null)
                {
                    EvSauveVirtual(this, new EventArgs());
                }
            }
            /// <summary>
            /// Copies each store's requested quantity into its entry row. Starting at 4 skips the
            /// totals, and i + 2 is the Saisie row of the same block. Example: Demande shows 5 for
            /// order 3, so Saisie order 3 becomes 5, or less if the Commande's StockReste caps it.
            /// A zero request leaves an existing entry untouched.
            /// </summary>
            public void SetQuantiteTotal(ContexteMetier ContexteMetier)
            {
                List<MagasinCde> Conjonction_MagasinCde = GetMagasinCdes();
                for (int i = 4; i < Conjonction_MagasinCde.Count; i += 4)
                {

                    // Size orders run from 1 to NombreMaxTaille of the first Commande's MetierMvt.
                    // The outer loop does not run when the list is empty, so _Commandes[0] is not
                    // reached then.
                    for (int j = 0; j < _Commandes[0].MetierMvt._ParamsValues.LocalComportement.NombreMaxTaille; j++)
                    {
                        Conjonction_MagasinCde[i + 2].SetQuantiteNotZero(j + 1, Conjonction_MagasinCde[i].GetQuantite(j + 1));
                    }
                }
            }

            /// <summary>
            /// One display row for a Commande. The row type and Inversion choose where GetQuantite
            /// reads: a MvtTransfert picked in the constructor, the Commande's own quantities, or
            /// the sum of linked rows. Inverted rows are the totals built by GetMagasinCdes.
            /// </summary>
            public class MagasinCde : IMetierData
            {
                public enum TypeLigne
                {
                    Demande,
                    Saisie,
                    Stock,
                    StockApres
                }
                TypeLigne _Type;
                MajCde _MetierMajCde;
                Commande _Commande;
                MvtTransfert _MvtTransfert;

                /// <summary>
                /// Set in the constructor and true only for a non-inverted Saisie row, the only
                /// kind whose SetQuantite writes.
                /// </summary>
                public readonly bool Modifiable = false;
                MagasinCde[] _MagasinCdeLiens;//Les saisis des magasins liébt. 
                private bool _Inversion;

                public string Libelle
                {
                    get
                    {
                        switch (_Type)
                        {
                            case TypeLigne.Demande:
                                if (_Inversion)
                                {
                                    return LoadPack.Translate("Total des quantités demandées");
                                }
                                else
                                {
                                    return LoadPack.Translate("Quantités demandées");
                                }
                            case TypeLigne.Stock:
                                return LoadPack.Translate("Stock");
                            case TypeLigne.StockApres:
                                return LoadPack.Translate("Stock après modification");
                            case TypeLigne.Saisie:
                                if (_Inversion)
                                {
                                    return LoadPack.Translate("Total des quantités transferées");
                                }
                                return LoadPack.Translate("Saisissez ici  =>");
                            default:
                                return "";
                        }
                    }
                }
                public TypeLigne TypeDeLigne { get => _Type;
                    
                                            }
                
                
                public bool Inversion { get => _Inversion; set => _Inversion = value; }

                /// <summary>
                /// Per size order: Demande reads the remaining quantity, or sums the linked Demande
                /// rows when inverted. Stock reads stock. Saisie reads the Commande, or when
                /// inverted returns the negated sum of the linked entries.
                /// </summary>
                public int GetQuantite(int Ordre)
                {
                    switch (_Type)
                    {
                        case TypeLigne.Demande:
                            if (_Inversion)
                            {
                                //REP
                                int iTotal = 0;
                                if(_MagasinCdeLiens != null)
                                {
                                    for (int i = 0; i < _MagasinCdeLiens.Length; i++)
                                    {
                                        iTotal += _MagasinCdeLiens[i].GetQuantite(Ordre);
                                    }
                                }
                                return iTotal;
                            }
                            else
                            {
                                // A missing transfer reads as 0 here; Stock and StockApres call
                                // _MvtTransfert without this check.
                                if (_MvtTransfert != null)
                                {
                                    return _MvtTransfert.GetQuantite(Ordre);
                                }
                                return 0;
                            }
                        case TypeLigne.Stock:
                            //E
                            return _MvtTransfert.GetQuantite(Ordre);
                        // Stock plus linked entries; on an inverted row the entries are
                        // subtracted. Example: stock 10 with entries 3 and 2 gives 5 on the total
                        // row, and a store row with stock 4 and entry 3 gives 7.
                        case TypeLigne.StockApres:
                            //(E)


                            int iTotaux = 0;
                            if (_MagasinCdeLiens != null)
                            {
                                for (int i = 0; i < _MagasinCdeLiens.Length; i++)
                                {
                                    iTotaux += _MagasinCdeLiens[i].GetQuantite(Ordre);
                                }
                            }
                                if (_Inversion)
                                {
                                    iTotaux = -iTotaux;
                                }
                           
                            return _MvtTransfert.GetQuantite(Ordre) + iTotaux;
                        case TypeLigne.Saisie:
                            if (_Inversion)
                            {
                                //REP
                                int iTotal = 0;
                                if (_MagasinCdeLiens != null)
                                {
                                    for (int i = 0; i < _MagasinCdeLiens.Length; i++)
                                    {
                                        // Subtracting makes the result the negative of the linked
                                        // entries: entries 3 and 2 return -5.
                                        iTotal -= _MagasinCdeLiens[i].GetQuantite(Ordre);
                                    }
                                }
                                return iTotal;
                            }
                            else
                            {
                                return _Commande.GetQuantite(Ordre);
                            }
                    }
                    return 0;
                }

                //Pour les détails pr RCQ
                public int GetQuantiteTotal()
                {
                   

                    // Sums GetQuantite over orders 1 to NombreMaxTaille.
                    int iTotal = 0;
                    for (int j = 0; j < _Commande.MetierMvt._ParamsValues.LocalComportement.NombreMaxTaille; j++)
                    {
                        int value = GetQuantite(j + 1);
                        iTotal += value;
                    }

                    return iTotal;

                }
                public object[]  GetQuantiteMetrique( int Ordre)
                {
                    int Valeur = GetQuantite(Ordre);

                    // Returns the raw quantity and its display form: ConvertionMetrique.Convert
                    // takes the sale and purchase sizes, and AfficheQte formats the result with
                    // the model unit.
                    return new object[] { Valeur, ConvertionMetrique.AfficheQte(_Commande.MetierMvt.GetModeleUnite(), ConvertionMetrique.Convert(Valeur, _Commande.MetierMvt.GetModeleTailleEnVente(), _Commande.MetierMvt.GetModeleTailleEnAchat()), _Commande.MetierMvt.GetModeleTailleEnAchat()) };
                }

                public object[] GetQuantiteMetriqueTotal()
                {
                    int Valeur = GetQuantiteTotal();//OrdreValue pour x8
                   
                    return new object[] { Valeur, ConvertionMetrique.AfficheQte(_Commande.MetierMvt.GetModeleUnite(), ConvertionMetrique.Convert(Valeur, _Commande.MetierMvt.GetModeleTailleEnVente(), _Commande.MetierMvt.GetModeleTailleEnAchat()), _Commande.MetierMvt.GetModeleTailleEnAchat()) };
                }


                public int SetQuantite(int Ordre, int Qte)
                {
                    // A row that is not Modifiable ignores the value and echoes it back; a
                    // Modifiable row returns the value actually stored, which the Commande may
                    // cap.
                    if (Modifiable)
                    {
                        return _Commande.SetQuantite(Ordre, Qte);
                    }
                    return Qte;
                }
                public int SetQuantiteNotZero(int Ordre, int Qte)
                {
                    // Zero never writes, so an existing entry is kept.
                    if (Qte == 0)
                    {
                        return 0;
                    }
                    if (Modifiable)
                    {
                        return SetQuantite(Ordre, Qte);
                    }
                    return Qte;
                }

                public object[] SetQuantite(int Ordre, object[] Qte)
                {
                    // The stored value goes back into Qte[0], so a capped value reaches the caller
                    // through the same array.
                    Qte[0] = SetQuantite(Ordre, Convert.ToInt32(Qte[0])); 
                    return Qte;
                }
                internal MagasinCde(MajCde MetierMajCde, Commande Commande, TypeLigne Type, bool Inversion = false, MagasinCde[] MagasinCdeLiens = null)
                {
                    _Commande = Commande;
                    _MetierMajCde = MetierMajCde;
                    _Type = Type;
                    _MagasinCdeLiens = MagasinCdeLiens;
                    _Inversion = Inversion;

                    // Picks the source MvtTransfert. A non-inverted Demande reads QteReste from E
                    // to R; Stock rows read stock from E to R, or with E and R swapped when
                    // inverted. Inverted Demande rows and all Saisie rows get none and rely on
                    // links or the Commande.
                    switch (Type)
                    {
                        case TypeLigne.Demande:
                            if (Inversion == false)
                            {
                                _MvtTransfert = _Commande.MetierMvt.GetTransfert(_Commande.No_MagasinE, _Commande.No_MagasinR, _Commande.No_CritMod, MvtTransfert.TypeLigneAffiche.QteReste);
                            }
                            Modifiable = false;
                            break;

                        case TypeLigne.Stock:
                        case TypeLigne.StockApres:
                            if (Inversion)
                            {
                                _MvtTransfert = _Commande.MetierMvt.GetTransfert(_Commande.No_MagasinR, _Commande.No_MagasinE, _Commande.No_CritMod, MvtTransfert.TypeLigneAffiche.Stock);
                            }
                            else
                            {
                                _MvtTransfert = _Commande.MetierMvt.GetTransfert(_Commande.No_MagasinE, _Commande.No_MagasinR, _Commande.No_CritMod, MvtTransfert.TypeLigneAffiche.Stock);
                            }
                            Modifiable = false;
                            break;

                        case TypeLigne.Saisie:
                            if (Inversion == false)
                            {
                                Modifiable = true;
                            }
                            break;
                    }

                }

                public object[] GetMagasin()
                {
                    // Inverted rows show store E, the others store R.
                    if (_Inversion)
                    {
                        return _Commande.MetierMvt.GetDicMagasins()[_Commande.No_MagasinE].NomMagasin;
                    }
                    return _Commande.MetierMvt.GetDicMagasins()[_Commande.No_MagasinR].NomMagasin;
                }

            }

            //Les qte c'est comme le wml
            //Un commande = une ligne, avec ses info
            public class Commande
            {
                /// <summary>
                /// These fields fix one order line: its MetierMvt, issuing store E, receiving store
                /// R, criterion and line id. OrdreQte holds the typed quantity for each size order.
                /// </summary>
                public readonly MetierMvt MetierMvt;
                public readonly long No_MagasinE;
                public readonly long No_MagasinR;
                public readonly long No_CritMod;
                public Dictionary<int, int> OrdreQte { get => _OrdreQte; }
                public readonly long No_MvtLig;
                public readonly long No_MagasinRep;

                /// <summary>
                /// The constructor always replaces this 1 with the coefficient passed in, which
                /// LoadMetier takes from GetMvtEntCoefPa.
                /// </summary>
                public readonly decimal Coef_PA = 1;//Que pour le calcul de la fusion en entête.

                Dictionary<int, int> _OrdreQte = new Dictionary<int, int>();

                /// <summary>
                /// When set, SetQuantite caps each order at this row's quantity.
                /// </summary>
                internal MagasinCde StockReste;//Pour éviter de modifier plus de dispo a vendre

                public Commande(MetierMvt MetierMvt, long No_MagasinE, long No_MagasinR, long No_CritMod, long No_MvtLig, long No_MagasinRep,decimal Coef_PA)
                {
                    this.MetierMvt = MetierMvt;
                    this.No_MagasinE = No_MagasinE;
                    this.No_MagasinR = No_MagasinR;
                    this.No_CritMod = No_CritMod;
                    this.No_MvtLig = No_MvtLig;
                    this.No_MagasinRep = No_MagasinRep;
                    this.Coef_PA = Coef_PA;

                }

                public int GetQuantite(int Ordre)
                {
                    // Orders never set read as 0.
                    if (_OrdreQte.ContainsKey(Ordre))
                    {
                        return _OrdreQte[Ordre];
                    }
                    return 0;
                }

                public int SetQuantite(int Ordre, int Qte)
                {
                    // Example: StockReste shows 4 for order 2 and 6 is typed, so 4 is stored and
                    // returned.
                    if (StockReste != null)
                    {
                        Qte = System.Math.Min(Qte, StockReste.GetQuantite(Ordre));
                    }

                    if (_OrdreQte.ContainsKey(Ordre) == false)
                    {
                        _OrdreQte.Add(Ordre, 0);
                    }

                    _OrdreQte[Ordre] = Qte;
                    return Qte;
                }
                public int SetQuantiteNotZero(int Ordre, int Qte)
                {
                    // Unlike SetQuantite, this skips the StockReste cap, and zero leaves the entry
                    // as it is.
                    if (Qte == 0)
                    {
                        return 0;
                    }

                    if (_OrdreQte.ContainsKey(Ordre) == false)
                    {
                        _OrdreQte.Add(Ordre, 0);
                    }

                    _OrdreQte[Ordre] = Qte;
                    return Qte;
                }
            }

        }
    }
}
