/*
 * Manages a stock-movement document: a root header, its per-store movement rows with their lines
 * and details, and linked order rows, and it hooks the load and save lifecycle around them. After
 * load, the first typed store row sets the configuration type, value date and subtype, and every
 * store row is indexed by store. Before save, new details with zero quantity are dropped, store
 * rows left empty are dropped, matching emission and reception rows are paired, and linked orders
 * are refreshed from the database. Inside the transaction, the pair links and the links queued by
 * AddLien are written and sent to the replicator, and the queue is cleared after save.
 * ListCheckData returns numeric validation codes, and the getters read header or store-row columns
 * or state cached at load.
 */
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using RepMetier;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Constantes = RepCommon.Constantes;

namespace norteRo.Metier.Mouvement
{
    public partial class MetierMvt : CMetier, IOptionOArondi
    {
        /// <summary>
        /// Store details by store number. After each load only stores found in _HashMagasin keep
        /// ActifPlan set, and price-policy lookups index it by the receiving store, so those keys
        /// must be present or a KeyNotFoundException is thrown.
        /// </summary>
        private Dictionary<long, InfoMagasin> _DicNomMagasins = new Dictionary<long, InfoMagasin>();
        /// <summary>
        /// Every store number used by the loaded store rows, both no_magasin and a non-null
        /// no_magasinlien; an empty set makes ListCheckData report code 3.
        /// </summary>
        private HashSet<long> _HashMagasin = new HashSet<long>();
        /// <summary>
        /// Linked orders keyed by no_entcde; on load the first row per number is kept, and before
        /// save each entry gets its store, reception store and coefficient rewritten.
        /// </summary>
        private Dictionary<long, TClassTable> _DicCde = new Dictionary<long, TClassTable>();
        private List<long> _Magasins = new List<long>();
        /// <summary>
        /// Stores allowed to receive; ListCheckData raises code 2 for a new ReceptionStock row
        /// whose store is absent, when ControlMagasin is set.
        /// </summary>
        private HashSet<long> _HashMagRecept = new HashSet<long>();
        /// <summary>
        /// Stores allowed to emit; ListCheckData raises code 1 for a new emitting row whose store
        /// is absent, when ControlMagasin is set.
        /// </summary>
        private HashSet<long> _HashMagEmis = new HashSet<long>();
        /// <summary>
        /// Transfer pairs keyed "emitter-receiver", rebuilt before each save and read before
        /// commit; both handlers lock on this instance.
        /// </summary>
        private Dictionary<string, InfomagasinLien> _DicMagasinLien = new Dictionary<string, InfomagasinLien>();
        /// <summary>
        /// Cleared for each new document and fed through _AddExist for every loaded store row.
        /// </summary>
        private Dictionary<long, List<TClassTable>> _DicMagasinExist = new Dictionary<long, List<TClassTable>>();
        private Dictionary<string, TClassTable> _DicDispo = new Dictionary<string, TClassTable>();
        
        /// <summary>
        /// Store-row links queued by AddLien, written inside the save transaction and cleared once
        /// the save ends, so each queued link is sent once.
        /// </summary>
        private Dictionary<string, MagicField> _LienMvt = new Dictionary<string, MagicField>();

        /// <summary>
        /// Starts empty and is reset to empty for each new document.
        /// </summary>
        private TemplateObjet.ParamsControl.TypeParametre.Arrondi _Arrondi = TemplateObjet.ParamsControl.TypeParametre.Arrondi.Empty();
        /// <summary>
        /// Defaults to today and is replaced on load by the datevaleur of the first configured
        /// store row; GetMvtEntDateValeur returns this field, not a header column.
        /// </summary>
        private DateTime _DateValeur = DateTime.Now.Date;
        private bool _Negatif = true;

        /// <summary>
        /// Magic number of the first store row seen for each _CleMag key built from store, sens and
        /// linked store; later rows with the same key are ignored.
        /// </summary>
        private Dictionary<string, MagicNumber> _DicMvtMagasin = new Dictionary<string, MagicNumber>();
        /// <summary>
        /// Movement lines checked before save; new lines whose details all vanish are deleted.
        /// </summary>
        private Dictionary<string, TClassTable> _DicMvtLig = new Dictionary<string, TClassTable>();
        private Dictionary<uint, Dictionary<long, Dictionary<int, Dictionary<int, Dictionary<long, TClassTable>>>>> _DicMvtDet = new Dictionary<uint, Dictionary<long, Dictionary<int, Dictionary<int, Dictionary<long, TClassTable>>>>>();
        private Dictionary<long, Dictionary<long, Dictionary<int, TClassTable>>> _DicMagasinPosTailleArticle = new Dictionary<long, Dictionary<long, Dictionary<int, TClassTable>>>();
        private Dictionary<long, Dictionary<int, int>> _DicCritModPosTailleQteCde = new Dictionary<long, Dictionary<int, int>>();
        private Dictionary<long, Dictionary<long, Dictionary<int, int>>> _DicCritModMagPosTailleQteCde = new Dictionary<long, Dictionary<long, Dictionary<int, int>>>();
        private bool _ReloadMonnaies = true;

        protected internal MetierMvt(TemplateObjet.ParamsControl.IParamsValues ParamsValues , TypeRealMvt TypeRealMvt = TypeRealMvt.Aucune)
            : base(false)
        {
            _ParamsValues = ParamsValues;
            
            // NewMetier runs before the handlers below are attached, so none of them fire during
            // this initial setup.
            NewMetier();
            TransactionClient = true;
            RepPriorities = Constantes.RepPriorities.Bon;
            // Runs after load: registers orders, derives the configuration from the store rows,
            // indexes stores, then flags active stores. The configuration must be set before
            // CalculDicMagasinEnt runs because later getters depend on it.
            EvApresLoad += (object sender, ContexteMetierForLoadEventArgs e) =>
            {
                foreach (var cde in (TClassTable)_MvtEnt.GetTables("mvtcde"))
                {
                    // Only the first order row per no_entcde is kept, but SetMagasinReception and
                    // SetMvtCdeCoefPa are still called for every row.
                    if (!this._DicCde.ContainsKey((long)cde["no_entcde"]))
                    {
                        this._DicCde.Add((long)cde["no_entcde"], cde);
                    }
                    SetMagasinReception((long)cde["no_magasinrec"]);
                    SetMvtCdeCoefPa((decimal)cde["coefpa"]);
                }
                foreach (var EnTete in (TClassTable)_MvtEnt.GetTables("mvtmagasin"))
                {
                    // Rows typed TmpReception or typed 0 are skipped; the first other row supplies
                    // the date, type and subtype, and the break keeps later rows from overriding
                    // it. If no row qualifies, the previous values stay.
                    if ((TypeRealMvt)EnTete["typeent"] != TypeRealMvt.TmpReception && (int)(TypeRealMvt)EnTete["typeent"] != 0)
                    {
                        _DateValeur = (DateTime)EnTete["datevaleur"];
                        _TypeRealMvtConfiguration = (TypeRealMvt)EnTete["typeent"];
                        _SousType = (TypeUniversalMvt)EnTete["soustype"];
                        break;
                    }
                }

                foreach (var magasin in (TClassTable)_MvtEnt.GetTables("mvtmagasin"))
                {

                    CalculDicMagasinEnt(magasin);
                }
                // All flags are cleared first so stores from an earlier load do not stay active;
                // then each store used by this document is flagged.
                foreach (var magasin in _DicNomMagasins)
                {
                    magasin.Value.ActifPlan = false;
                }
                foreach (var mag in _HashMagasin)
                {
                    _DicNomMagasins[mag].ActifPlan = true;
                }
            };
            // Runs before writing: stores the configuration in optionent, deletes new
            // zero-quantity details and the lines they leave empty, prunes unused new store rows,
            // pairs transfers, sorts the store rows and refreshes the orders.
            EvAvantSauvegarde += (object sender, ContexteMetierEventArgs e) =>
            {
                _MvtEnt["optionent"] = (int)_TypeRealMvtConfiguration;

                List<TClassTable> DelMvtMagasin = new List<TClassTable>();

                // Deletions are collected and applied after each loop, so the tables being
                // enumerated are not modified during the enumeration.
                foreach (TClassTable mvtLig in _DicMvtLig.Values)
                {
                    bool bexists = false;
                    List<TClassTable> todelete = new List<TClassTable>();
                    TClassTables MvtDets = mvtLig.GetTables("mvtdet");
                    if (MvtDets != null)
                    {
                        foreach (TClassTable MvtDet in MvtDets)
                        {
                            // Only new details with qt_cde 0 are dropped. A saved detail at zero,
                            // or any non-zero detail, counts as content and keeps its line.
                            if ((int)MvtDet["qt_cde"] == 0 && MvtDet.IsCreation)
                            {
                                todelete.Add(MvtDet);
                            }
                            else
                            {
                                bexists = true;
                            }
                        }
                    }
                    foreach (var item in todelete)
                    {
                        item.Delete();
                    }

                    // A line is dropped only when it is new and has no remaining detail. A saved
                    // line is kept even when empty.
                    if (!bexists && mvtLig.IsCreation)
                    {
                        DelMvtMagasin.Add(mvtLig);
                    }
                }
                foreach (TClassTable item in DelMvtMagasin)
                {
                    item.Delete();
                }

                lock (_DicMagasinLien)
                {
                    List<TClassTable> DeleteMagasin = new List<TClassTable>();

                    // Pairs are rebuilt from scratch on each save so stale rows from a previous
                    // attempt are not reused.
                    _DicMagasinLien.Clear();
                    foreach (TClassTable mvtmagasin in (TClassTable)_MvtEnt.GetTables("mvtmagasin"))
                    {
                        // Only unsaved store rows (no_mvtmagasin still null) are considered; saved
                        // rows are neither pruned nor paired here.
                        if (mvtmagasin["no_mvtmagasin"] == null)
                        {
                            int no_mvtligexist = 0;
                            // Stops at the first line not marked for deletion. The counter is
                            // therefore 0 or 1 and only signals whether any live line exists.
                            foreach (TClassTable mvtlig in (TClassTable)mvtmagasin.GetTables("mvtlig"))
                            {
                                if (!mvtlig.A_Supprimer)
                                {
                                    no_mvtligexist++;
                                    break;
                                }
                            }

                            // A new store row with no live line is deleted unless
                            // _ForceSauveEntete asks to keep headers; that flag is reset once the
                            // loop ends.
                            if (no_mvtligexist == 0 && !_ForceSauveEntete)
                            {
                                DeleteMagasin.Add(mvtmagasin);
                            }
                            else
                            {
                                mvtmagasin.Restore();

                                TypeRealMvt typeent = GetMvtMagasinsTypeEnt(mvtmagasin.MagicNumber);
                                if (typeent == TypeRealMvt.EmissionStock)
                                {
                                    // Emission keys are emitter then receiver, and reception keys
                                    // below are no_magasinlien then no_magasin, so both halves of
                                    // one transfer meet. For example, emission from 12 to 34 and
                                    // reception at 34 from 12 both use "12-34".
                                    string Key = string.Format("{0}-{1}", mvtmagasin["no_magasin"], mvtmagasin["no_magasinlien"]);
                                    if (!_DicMagasinLien.ContainsKey(Key))
                                    {
                                        _DicMagasinLien.Add(Key, new InfomagasinLien());
                                    }
                                    _DicMagasinLien[Key].MvtMagasinE = mvtmagasin;

                                }
                                else if (typeent == TypeRealMvt.ReceptionStock)
                                {
                                    string Key = string.Format("{0}-{1}", mvtmagasin["no_magasinlien"], mvtmagasin["no_magasin"]);
                                    if (!_DicMagasinLien.ContainsKey(Key))
                                    {
                                        _DicMagasinLien.Add(Key, new InfomagasinLien());
                                    }
                                    _DicMagasinLien[Key].MvtMagasinR = mvtmagasin;
                                }
                            }
                        }
                    }
                    _ForceSauveEntete = false;

                    // The reception row gets an automatic memory pointer to its emission row. Both
                    // sides are read here, so each collected pair is expected to hold both rows.
                    foreach (InfomagasinLien InfomagasinLien in _DicMagasinLien.Values)
                    {
                        InfomagasinLien.MvtMagasinR.SetPointeurMemoireAutoCalcul(InfomagasinLien.MvtMagasinE
                            , 0
                            , 64.ToString());
                    }
                    foreach (TClassTable item in DeleteMagasin)
                    {
                        item.Delete();
                    }


                    ((TClassTable)_MvtEnt.GetTables("mvtmagasin")).Sort(new SortCreateMvtMagasin(this));

                    // Reads the current store of each linked order and rewrites store, reception
                    // store and coefficient on the cached rows; ids returned but absent from
                    // _DicCde are skipped.
                    e.ContexteMetier.SQLReader(string.Format("SELECT no_magasin, no_entcde FROM entcde WHERE no_entcde IN({0})", StringSQL.GenerationIN(_DicCde.Keys)), data =>
                     {
                         long no_magasin = data.DataReader.GetInt64(0);
                         long no_entcde = data.DataReader.GetInt64(1);
                         if (_DicCde.ContainsKey(no_entcde))
                         {
                             _DicCde[no_entcde]["no_magasin"] = no_magasin;
                             _DicCde[no_entcde]["no_magasinrec"] = _no_magasinreception;
                             _DicCde[no_entcde]["coefpa"] = _no_coefpaception;
                         };

                     });
                }
            };
            // Runs inside the transaction after writing: emits one link row per transfer pair,
            // then one link per queued AddLien field for each matching store row, sending each to
            // the replicator.
            EvApresSauvegardeAvantCommit += (object sender, ContexteMetierNoReturnsEnTransactionEventArgs e) =>
            {
                lock (_DicMagasinLien)
                {
                    foreach (InfomagasinLien InfomagasinLien in _DicMagasinLien.Values)
                    {
                        // The link row points no_mvtmagasinref at the emission row's id;
                        // no_mvtmagasinvers is set to the reception row only when the document is
                        // configured as EmissionStock or ReceptionStock.
                        TClassTable mvt = new TClassTable(new Ref_MvtMagasinLien(), _ContexteCMetier);
                        mvt.SetPointeurMemoire(InfomagasinLien.MvtMagasinE, "no_mvtmagasinref", "no_mvtmagasin");

                        var mvtmagasinConf = GetMvtEntTypeEntConfiguration();
                        if (mvtmagasinConf == TypeRealMvt.EmissionStock || mvtmagasinConf == TypeRealMvt.ReceptionStock)
                        {
                            mvt.SetPointeurMemoire(InfomagasinLien.MvtMagasinR, "no_mvtmagasinvers", "no_mvtmagasin");
                        }
                        BlockInstructions InfoCompte = mvt.Write(e.ContexteDeSauvegarde);
                        // Both the emitting and the receiving store are readers, so the pair link
                        // replicates to both sides.
                        string[] Lecteurs = { InfomagasinLien.MvtMagasinE["no_magasin"].ToString(), InfomagasinLien.MvtMagasinR["no_magasin"].ToString() };
                        foreach (BlockInstructions.InformationBlock Objet in InfoCompte)
                        {
                            e.NoReturns.Add(e.ContexteMetier.SendToReplicateur(Objet.GetInstuctions(), RepPriorities, JobTypes, Lecteurs));
                        }
                    }
                }
                //Gérer le tag des objets déjà sauvegardé
                lock (_LienMvt)
                {
                    foreach (var item in _LienMvt.Values)
                    {
                        TypeRealMvt typerealmvt = TypeRealMvt.Aucune;
                        long no_magasinlien = 0;
                        // A Tag holds the object[] { no_magasin, typeent } set by
                        // GetMvtMagasinsMagicField. Without one, both values are read from the
                        // database using the field value as the store-row id.
                        if (item.Tag != null)
                        {
                            no_magasinlien = Convert.ToInt64(((object[])item.Tag)[0]);
                            typerealmvt = (TypeRealMvt)(((object[])item.Tag)[1]);
                        }
                        else
                        {
                            // A value that does not parse gives id 0. If the query returns no row,
                            // the type stays Aucune and only store rows typed Aucune match below.
                            long.TryParse(Convert.ToString(item.Value), out long no_mvtmagasinref);
                            e.ContexteMetier.SQLReader($"SELECT no_magasin, typeent FROM mvtmagasin WHERE no_mvtmagasin = {no_mvtmagasinref}", data =>
                            {
                                no_magasinlien = data.DataReader.GetInt64(0);
                                typerealmvt = (TypeRealMvt)data.DataReader.GetInt32(1);
                            });
                        }
                        foreach (TClassTable mvt in (TClassTable)_MvtEnt.GetTables("mvtmagasin"))
                        {
                            // Every store row of this document whose type equals the linked row's
                            // type receives an mvtmagasinlien insert referencing the linked row.
                            // The insert is sent only to that row's own store.
                            if ((TypeRealMvt)mvt["typeent"] == typerealmvt)
                            {
                                var inst = new Instructions();
                                var MvtMagasin = mvt.GetMagicField("no_mvtmagasin");
                                inst.Add(new InstInsertLienMagic("mvtmagasinlien", new Field[] { new MagicField("no_mvtmagasinref",item.Value,item.GetMagicNumber()), new MagicField("no_mvtmagasinvers",MvtMagasin.Value,MvtMagasin.GetMagicNumber())}));

                                string[] Lecteurs = { mvt["no_magasin"].ToString() };
                                e.NoReturns.Add(e.ContexteMetier.SendToReplicateur(inst, RepPriorities, JobTypes, Lecteurs));
                            }
                        }

                    }
                }
            };

            // Clearing after the save ends keeps queued links from being sent again on the next
            // save.
            EvApresSauvegarde += (object sender, ContexteMetierNoReturnsEventArgs e) =>
            {
                lock (_LienMvt)
                {
                    _LienMvt.Clear();
                }
            };
        }

        /// <summary>
        /// Indexes one store row: records its store and linked store in _HashMagasin, registers it
        /// through _AddExist, and keeps the first magic number for its store/sens/link key.
        /// </summary>
        private void CalculDicMagasinEnt(TClassTable mvtmagasin)
        {
            long no_magasin = (long)mvtmagasin["no_magasin"];
            if (!_HashMagasin.Contains(no_magasin))
            {
                _HashMagasin.Add(no_magasin);
            }
            var no_magasinlien = mvtmagasin["no_magasinlien"];
            if (no_magasinlien != null && !_HashMagasin.Contains((long)no_magasinlien))
            {
                _HashMagasin.Add((long)no_magasinlien);
            }
            _AddExist(mvtmagasin);
            // sens is unboxed as int and no_magasin as long, so these columns must be filled on
            // every store row.
            string Key = _CleMag(no_magasin, (int)mvtmagasin["sens"], mvtmagasin["no_magasinlien"]);
            if (!_DicMvtMagasin.ContainsKey(Key))
            {
                _DicMvtMagasin.Add(Key, mvtmagasin.MagicNumber);
            }
        }

        /// <summary>
        /// Resets per-document caches and state, then creates the root header row in the default
        /// collection taken from the local parameters and returns it as the only root.
        /// </summary>
        protected override TClassTable[] NewClass(TClassTable Parent, RepMetier.CMetier.ContexteCMetier ContexteCMetier)
        {
            _InitMagasin(true);

            _LienMvt.Clear();
            _DicMagasinLien.Clear();
            _DicMvtMagasin.Clear();
            _DicMagasinExist.Clear();

            _SousType = TypeUniversalMvt.Aucun;
            _Arrondi=TemplateObjet.ParamsControl.TypeParametre.Arrondi.Empty();
            _MvtEnt = new TClassTable(Parent, new Ref_MvtEnt(Convert.ToInt64(_ParamsValues.LocalComportement.CollectionDefaut)), ContexteCMetier);
            return new TClassTable[] { _MvtEnt };
        }

        /// <summary>
        /// Returns validation codes, empty when no configuration type is set. Codes are added in
        /// the order 7, 8, 9, 3, 1, 2, 4, 5, 6, 10; 7 and 8 are added once even when several rows
        /// trigger them.
        /// </summary>
        [ErreurAttribut("1 : Un des magasins n'est pas autorisé au niveau des émissions\r\n                          2 : Un des magasins n'est pas autorisé au niveau des réceptions\r\n                         3 : Un des magasins n'est pas autorisé au niveau des réceptions\r\n                         4 : un client doit être défini pour ce type de bon\r\n                         5 : La collection n'est pas definie\r\n                         6 : les dates ne sont pas correctes \r\n                         7 : Aucune commande de sélection pour une réception de commande fournisseur par éclatement de transfert\r\n                         8 : Le magasin de réception n'est pas défini pour une réception de commande fournisseur par éclatement de transfert\r\n                         9 : La réception sur commande par transfert a plus d'un fournisseur\r\n                         10 : Vous n'avez pas le droit d'utiliser les tarifications")]
        public override List<int> ListCheckData(RepGestionBase.ContexteMetier ContexteMetier)
        {
            if (GetMvtEntTypeEntConfiguration() == TypeRealMvt.Aucune)
            {
                return new List<int>();
            }

            List<int> Results = new List<int>();
            bool bEmis = false;
            bool bRecu = false;
            foreach (TClassTable mvtmagasin in (TClassTable)_MvtEnt.GetTables("mvtmagasin"))
            {
                // The type comes from each row's own typeent. CommandeInterne, EmissionStock,
                // Devis, CommmandeClient and VenteClient are checked against emitting stores; only
                // ReceptionStock is checked against receiving stores.
                switch (GetMvtMagasinsTypeEnt(mvtmagasin.MagicNumber))
                {
                    case TypeRealMvt.CommandeInterne:
                    case TypeRealMvt.EmissionStock:
                    case TypeRealMvt.Devis:
                    case TypeRealMvt.CommmandeClient:
                    case TypeRealMvt.VenteClient:
                        if (!_HashMagEmis.Contains((long)mvtmagasin["no_magasin"]))
                        {
                            if (mvtmagasin.IsCreation && ControlMagasin)
                            {
                                bEmis = true;
                            }
                        }
                        break;
                    case TypeRealMvt.ReceptionStock:
                        if (!_HashMagRecept.Contains((long)mvtmagasin["no_magasin"]))
                        {
                            if (mvtmagasin.IsCreation && ControlMagasin)
                            {
                                bRecu = true;
                            }
                        }
                        break;
                }

                // Per-row transfer-reception checks: code 7 when no order is selected, code 8 when
                // no reception store is set. IndexOf keeps each code from repeating.
                if (IsRecCdeParTra(mvtmagasin.MagicNumber))
                {
                    if (GetNoCdes().Count == 0)
                    {
                        if (Results.IndexOf(7) < 0)
                            Results.Add(7);
                    }
                    if (GetMagasinReception() == null)
                    {
                        if (Results.IndexOf(8) < 0)
                            Results.Add(8);
                    }
                }
            }

            // The same checks at document level. Code 9 is reached only when a reception store is
            // set and the header has no supplier.
            if (IsRecCdeParTra(null))
            {
                if (GetNoCdes().Count == 0)
                {
                    if (Results.IndexOf(7) < 0)
                        Results.Add(7);
                }
                if (GetMagasinReception() == null)
                {
                    if (Results.IndexOf(8) < 0)
                        Results.Add(8);
                }

                else if (GetMvtEntNoFournisseur() == null)
                {
                    Results.Add(9);
                }
            }

            if (_HashMagasin.Count == 0)
            {
                Results.Add(3);
            }

            if (bEmis)
            {
                Results.Add(1);
            }

            if (bRecu)
            {
                Results.Add(2);
            }

            // Only the client document types require a member (code 4); the other types listed add
            // nothing.
            switch (GetMvtEntTypeEntConfiguration())
            {
                case TypeRealMvt.Devis:
                case TypeRealMvt.CommmandeClient:
                case TypeRealMvt.VenteClient:

                    if (_MvtEnt["no_membre"] == null)
                    {
                        Results.Add(4);
                    }
                    break;
                case TypeRealMvt.CommandeInterne:
                    break;

                case TypeRealMvt.EmissionStock:
                    break;
                case TypeRealMvt.ReceptionStock:
                    break;
            }

            // A collection counts as missing when null or boxed 0L; a boxed int 0 would not equal
            // 0L.
            if (_MvtEnt["no_collection"] == null || _MvtEnt["no_collection"].Equals(0L))
            {
                Results.Add(5);
            }

            // Checks the value date cached at load, so a fresh document with the default of today
            // passes.
            if (GetMvtEntDateValeur() < new DateTime(1900, 1, 1))
            {
                Results.Add(6);
            }
            // Code 10 follows GetMvtEntPolitiquePrixCession, which returns Aucune only when the
            // header column is null or holds Aucune for a transfer or client type.
            if (GetMvtEntPolitiquePrixCession() == PolitiquePrixCession.Aucune)
            {
                Results.Add(10);
            }

            return Results;
        }

        /// <summary>
        /// A header with no no_mvtent has not been saved yet.
        /// </summary>
        public bool IsCreationMvtEnt()
        {
            return _MvtEnt["no_mvtent"] == null;
        }

        /// <summary>
        /// Wraps each store-row id in a no_mvtmagasin MagicField and queues it through the overload
        /// below; a null list does nothing.
        /// </summary>
        public void AddLien(List<long> No_MvtMagasins)
        {
            if (No_MvtMagasins != null)
            {
                List<MagicField> magics = new List<MagicField>();
                foreach (var item in No_MvtMagasins)
                {
                    magics.Add(new MagicField("no_mvtmagasin", item));
                }
                AddLien(magics);
            }
        }
        /// <summary>
        /// Queues store-row links for the pre-commit handler. Fields with a value are keyed "no-"
        /// plus the value (id 1234 gives "no-1234"), others "ma-" plus the magic id, and the first
        /// field per key wins.
        /// </summary>
        public void AddLien(List<MagicField> No_MvtMagasins)
        {
            if (No_MvtMagasins != null)
            {
                foreach (MagicField Caisse in No_MvtMagasins)
                {
                    string tmp = "";
                    if (Caisse.Value != "")
                    {
                        tmp = string.Format("no-{0}", Caisse.Value);
                    }
                    else
                    {
                        tmp = string.Format("ma-{0}", Caisse.MagicID);
                    }

                    if (!_LienMvt.ContainsKey(tmp))
                    {
                        _LienMvt.Add(tmp, Caisse);
                    }
                }
            }
        }

        #region Mvt_ENT        

        public PolitiqueDeSaisie GetMvtEntPolitiqueDeSaisie()
        {
            return (PolitiqueDeSaisie)_MvtEnt["politiquedesaisie"];
        }


        public PolitiquePrixCession GetMvtEntPolitiquePrixCession()
        {
            // A null header column always gives Aucune, whatever the configuration type.
            if (_MvtEnt["politiqueprixcession"] == null)
            {
                return PolitiquePrixCession.Aucune;
            }

            // Transfer and client types return the stored policy. AjustementStock forces Pamp, and
            // any other type, Aucune included, forces Pcf and ignores the column.
            var typeEntConf = GetMvtEntTypeEntConfiguration();
            switch (typeEntConf)
            {
                case TypeRealMvt.ReceptionStock:
                case TypeRealMvt.EmissionStock:
                case TypeRealMvt.CommandeInterne:
                    return (PolitiquePrixCession)_MvtEnt["politiqueprixcession"];

                case TypeRealMvt.Devis:
                case TypeRealMvt.CommmandeClient:
                case TypeRealMvt.VenteClient:
                    return (PolitiquePrixCession)_MvtEnt["politiqueprixcession"];


                case TypeRealMvt.AjustementStock:
                    return PolitiquePrixCession.Pamp;

                default:
                    return PolitiquePrixCession.Pcf;


            }

        }
        public PolitiquePrixCession GetMvtMvtMagasinPolitiquePrixCession(MagicNumber MagicMagasin)
        {
            // Looks up the store row by magic number and resolves its policy from the emitting and
            // receiving stores.
            return GetMvtMvtMagasinPolitiquePrixCession((_MvtEnt.GetTables("mvtmagasin"))[MagicMagasin]);
        }

        private PolitiquePrixCession GetMvtMvtMagasinPolitiquePrixCession(TClassTable mvtmagasin)
        {
            // This result is discarded; the policy is fetched again by whichever branch returns.
            GetMvtEntPolitiquePrixCession();
            TypeRealMvt type = GetMvtMagasinsTypeEnt(mvtmagasin.MagicNumber);
            switch (type)
            {
                // For emissions and internal orders the row's store emits and its linked store
                // receives. For receptions the roles are swapped, so the callee always gets
                // emitter then receiver. no_magasinlien must be filled, because it is unboxed as
                // long.
                case TypeRealMvt.EmissionStock:
                case TypeRealMvt.CommandeInterne:
                    long no_magasinE = (long)mvtmagasin["no_magasin"];
                    long no_magasinR = (long)mvtmagasin["no_magasinlien"];

                    return GetMvtMvtMagasinPolitiquePrixCession(no_magasinE, no_magasinR);
                case TypeRealMvt.ReceptionStock:
                    long no_magasinR1 = (long)mvtmagasin["no_magasin"];
                    long no_magasinE1 = (long)mvtmagasin["no_magasinlien"];
                    return GetMvtMvtMagasinPolitiquePrixCession(no_magasinE1, no_magasinR1);
                // Any other row type falls back to the header policy.
                default:
                    return GetMvtEntPolitiquePrixCession();
            }
        }
        /// <summary>
        /// Only the receiving store's options are consulted. Without its local-sale option the
        /// header policy is returned unchanged.
        /// </summary>
        private PolitiquePrixCession GetMvtMvtMagasinPolitiquePrixCession(long NoMagE, long NoMagR)
        {
            if (_DicNomMagasins[NoMagR].OptionsPolitiquePrixCessionVteLocal)
            {
                var tmp = GetMvtEntPolitiquePrixCession();
                if (_DicNomMagasins[NoMagR].OptionsPolitiquePrixCessionVteMagasin != PolitiquePrixCession.Tarification)
                {
                    // Low byte from the store's policy, bits 8 to 15 from the header policy. For
                    // example store 0x0003 and header 0x0201 give 0x0203.
                    return (PolitiquePrixCession)((int)(_DicNomMagasins[NoMagR].OptionsPolitiquePrixCessionVteMagasin & (PolitiquePrixCession)255) +
                            ((int)(tmp & (PolitiquePrixCession)0xff00)));
                }
                else
                {
                    return PolitiquePrixCession.Tarification;
                }
            }

            return GetMvtEntPolitiquePrixCession();


        }

        public PolitiquePrixBoutique GetMvtEntPolitiquePrixBoutique()
        {
            return (PolitiquePrixBoutique)_MvtEnt["politiqueprixboutique"];
        }

        public long GetMvtEntNoMvtEnt()
        {
            return (long)_MvtEnt["no_mvtent"];
        }

        public string GetMvtEntLibelle()
        {
            return (string)_MvtEnt["libelle"];
        }

        public long GetMvtEntNoCollection()
        {
            // A null collection reads as 0, matching the missing-collection test in ListCheckData.
            if (_MvtEnt["no_collection"] == null)
            {
                return 0;
            }
            return (long)_MvtEnt["no_collection"];
        }

        public long? GetMvtEntNoFournisseur()
        {
            return (long?)_MvtEnt["no_fournisseur"];
        }

        public long? GetMvtEntNoMembre()
        {
            return (long?)_MvtEnt["no_membre"];
        }

        /// <summary>
        /// Returns the date cached at load, or today for a document never loaded.
        /// </summary>
        public DateTime GetMvtEntDateValeur()
        {
            return _DateValeur;
        }

        public decimal GetMvtEntCoefPa()
        {
            return (decimal)_MvtEnt["coef_pa"];

        }

        public decimal GetMvtEntFrais()
        {
            return (decimal)_MvtEnt["frais"];

        }


        public string[] GetMvtEntTextInfo()
        {
            // Carriage returns are removed before splitting on line feeds, so "a\r\nb" gives ["a",
            // "b"].
            return ((string)_MvtEnt["textinfo"]).Replace("\r", "").Split('\n');
        }

        public RepCommon.Tarification GetMvtEntTarification()
        {
            return (Tarification)_MvtEnt["tarification"];
        }
        #endregion


        #region MvtMagasin

        public TypeRealMvt GetMvtMagasinsTypeEnt(MagicNumber MagicMagasin)
        {
            return (TypeRealMvt)(_MvtEnt.GetTables("mvtmagasin"))[MagicMagasin]["typeent"];
        }





        public decimal GetMvtMagasinCoefPa(MagicNumber MagicMagasin)
        {
            return (decimal)(_MvtEnt.GetTables("mvtmagasin"))[MagicMagasin]["coef_pa"];
        }

        private decimal GetMvtMagasinCoefPa(TClassTable MvtMagasin)
        {
            return (decimal)MvtMagasin["coef_pa"];
        }


        /// <summary>
        /// Ids of saved store rows, filtered by type; Aucune means every type. Unsaved rows with a
        /// null id are skipped.
        /// </summary>
        public List<long> GetMvtMagasinsNoMvtMagasins(TypeRealMvt TypeRealMvt = TypeRealMvt.Aucune)
        {
            List<long> Results = new List<long>();
            foreach (TClassTable mvtmagasin in (TClassTable)_MvtEnt.GetTables("mvtmagasin"))
            {
                if (TypeRealMvt == TypeRealMvt.Aucune ||
                    ((TypeRealMvt)mvtmagasin["typeent"] == TypeRealMvt))
                {
                    var val = mvtmagasin["no_mvtmagasin"];
                    if (val != null)
                    {
                        Results.Add((long)val);
                    }
                }
            }
            return Results;
        }


        /// <summary>
        /// Returns one no_mvtmagasin field per store row, saved or not.
        /// </summary>
        public List<MagicField> GetMvtMagasinsMagicField()
        {
            List<MagicField> Results = new List<MagicField>();
            foreach (var mvtmagasin in (TClassTable)_MvtEnt.GetTables("mvtmagasin"))
            {
                var magField = mvtmagasin.GetMagicField("no_mvtmagasin");
                // The pre-commit handler reads this Tag as store at index 0 and type at index 1,
                // so the layout must stay in step with it.
                magField.Tag = new object[] { mvtmagasin["no_magasin"], mvtmagasin["typeent"] };
                Results.Add(magField);
            }
            return Results;
        }


        /// <summary>
        /// True when any store row has a non-null maj other than OpMaj.Aucune; rows with null maj
        /// are ignored.
        /// </summary>
        public bool IsMaj()
        {
            foreach (TClassTable mvtmagasin in (TClassTable)_MvtEnt.GetTables("mvtmagasin"))
            {
                var maj = mvtmagasin["maj"];
                if (maj != null && (OpMaj)maj != OpMaj.Aucune)
                {
                    return true;
                }
            }
            return false;
        }
        public TypeUniversalMvt GetMvtMagasinsSousType(MagicNumber MagicMagasin)
        {
            return (TypeUniversalMvt)(_MvtEnt.GetTables("mvtmagasin"))[MagicMagasin]["soustype"];
        }
        public TypeRealMvt GetMvtEntTypeEntConfiguration()
        {
            return _TypeRealMvtConfiguration;
        }
        /// <summary>
        /// Récupérer la politique des type univer
        /// </summary>
        /// <returns></returns>
        public TypeUniversalMvt GetMvtEntSousTypeConfiguration()
        {
            // A subtype read at load wins. Otherwise it is derived from the configuration type,
            // where EmissionStock and ReceptionStock both map to EmissionTra.
            if (_SousType == TypeUniversalMvt.Aucun)
            {
                switch (_TypeRealMvtConfiguration)
                {

                    case TypeRealMvt.EmissionStock:
                    case TypeRealMvt.ReceptionStock:
                        return TypeUniversalMvt.EmissionTra;

                    case TypeRealMvt.CommandeInterne:
                        return TypeUniversalMvt.PrepaTra;


                    case TypeRealMvt.Devis:
                        return TypeUniversalMvt.Devis;

                    case TypeRealMvt.CommmandeClient:
                        return TypeUniversalMvt.CdeClient;

                    case TypeRealMvt.VenteClient:
                        return TypeUniversalMvt.Retrocession;

                    default:
                        return TypeUniversalMvt.Aucun;

                }
            }
            else
            {
                return _SousType;
            }
        }
        #endregion 
    }


}
