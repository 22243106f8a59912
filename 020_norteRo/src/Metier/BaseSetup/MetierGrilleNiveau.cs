/*
 * Edits one level grid for a level number from 1 to 4: a grilleniveauN row that owns a collection
 * of liengrilleniveauN link rows, each with one niveauN row holding its label. The Ref_ classes
 * build this three-table tree when NewClass creates the root row, and they make the quarantaine
 * column read-only on the grid and the level. Link order is kept in each link's ordre column.
 * After a load the collection is sorted by ordre. After a save, quarantined links lose their
 * ordre, the collection is re-sorted, and the other links are renumbered from 1. Lists handed to
 * callers hold only links whose quarantine is S_N, each wrapped in a LienGrilleNiveau view.
 */
using System;
using System.Collections.Generic;

using logger;

using RepGestionBase;

using RepGestionBase.Replication;

using RepMetier;

using RepCommon;
using RepCommon.Constantes;

namespace norteRo.Metier.BaseSetup
{
    /// <summary>
    /// Every table and key name is built from _NumeroNiveau, so level 3 works on grilleniveau3,
    /// liengrilleniveau3 and niveau3, with key columns ending in 3.
    /// </summary>
    public class MetierGrilleNiveau : CMetier
    {
        /// <summary>
        /// Read view over one liengrilleniveauN row. It keeps the level number so it can reach the
        /// niveauN child and the suffixed columns. It is built by GetLienGrilleNiveaux and
        /// GetLienGrilleNiveau, and its constructor is internal.
        /// </summary>
        public class LienGrilleNiveau : MetierData
        {
            private TClassTable _LienGrilleNiveau;
            private byte _NumeroNiveau;

            public string Libelle
            {
                get
                {
                    // The label is read from the niveauN child row, not from the link row itself.
                    return (string)_LienGrilleNiveau.GetTable("niveau"+_NumeroNiveau.ToString())["libelle"];
                }
            }
            public long No_Niveau
            {
                get
                {
                    // The column name carries the level suffix, for example no_niveau2 for level
                    // 2. The direct cast to long throws if the value is null.
                    return (long)_LienGrilleNiveau.GetTable("niveau" + _NumeroNiveau.ToString())["no_niveau"+ _NumeroNiveau.ToString()];
                }
            }

            public object No_LienGrilleNiveau
            {
                get
                {
                    // Returned as object, with no cast, so a missing value comes back as null
                    // instead of throwing.
                    return _LienGrilleNiveau["no_liengrilleniveau"+_NumeroNiveau.ToString()];
                }
            }
            public MagicNumber MagicLienGrilleNiveau
            {
                get
                {
                    return _LienGrilleNiveau.MagicNumber;
                }
            }
            /// <summary>
            /// Writes ordre without re-sorting; MetierGrilleNiveau.SetOrdre sorts once after it has
            /// numbered the whole list.
            /// </summary>
            public void SetOrdre(int Ordre)
            {
                _LienGrilleNiveau["ordre"] = Ordre;
            }



            internal LienGrilleNiveau(TClassTable LienGrilleNiveau, byte NumeroNiveau) : base ( LienGrilleNiveau )
            {
                _LienGrilleNiveau = LienGrilleNiveau;
                _NumeroNiveau = NumeroNiveau;
            }

        }






        #region private
        /// <summary>
        /// Root grid row, set in NewClass. Every other method reaches the links through it, so none
        /// of them can work before NewClass has run.
        /// </summary>
        private TClassTable _GrilleNiveau;
        private byte _NumeroNiveau;
        /// <summary>
        /// Defines grilleniveauN. When the row is built, it attaches a collection of
        /// liengrilleniveauN rows and makes quarantaine read-only.
        /// </summary>
        private class Ref_GrilleNiveau : TRefTable
        {
            private byte _NumeroNiveau;

            public Ref_GrilleNiveau(byte NumeroNiveau)
                : base(string.Concat("grilleniveau",NumeroNiveau.ToString()))
            {
                _NumeroNiveau = NumeroNiveau;
                EvConstruction += (object sender, EventArgsConstruction e) =>
                    {
                        new TClassTables(e.Parent, new Ref_LienGrilleNiveau(_NumeroNiveau));
                        e.Parent.Comportement.Force(TypeRW.READONLY, new string[] { "quarantaine" });
                    };
            }
        }
        /// <summary>
        /// Defines liengrilleniveauN. Each link row gets one niveauN child table, which is where
        /// Libelle is stored.
        /// </summary>
        private class Ref_LienGrilleNiveau : TRefTable
        {
            private byte _NumeroNiveau;

            public Ref_LienGrilleNiveau(byte NumeroNiveau)
                : base("liengrilleniveau" + NumeroNiveau.ToString())
            {
                _NumeroNiveau = NumeroNiveau;
                EvConstruction += (object sender, EventArgsConstruction e) =>
                    {
                        new TClassTable(e.Parent, new Ref_Niveau(_NumeroNiveau));
                    };
            }
        }
        /// <summary>
        /// Defines niveauN with quarantaine read-only.
        /// </summary>
        private class Ref_Niveau : TRefTable
        {
            public Ref_Niveau(byte NumeroNiveau)
                : base("niveau"+NumeroNiveau.ToString())
            {
                EvConstruction += (object sender, EventArgsConstruction e) =>
                {
                    e.Parent.Comportement.Force(TypeRW.READONLY, new string[] { "quarantaine" });
                };
            }
        }

        /// <summary>
        /// Sorts links by ordre, smallest first, with a null ordre placed last. Example: ordre
        /// values 2, null, 1 sort as 1, 2, null. _Trie passes this comparer to the link
        /// collection's Sort.
        /// </summary>
        private class _TrieOrdre : IComparer<TClassTable>
        {
            public int Compare(TClassTable x, TClassTable y)
            {
                object a = x["ordre"];
                object b = y["ordre"];

                if (a == null && b == null)
                {
                    return 0;
                }
                else if (a == null)
                {
                    return 1;
                }
                else if (b == null)
                {
                    return -1;
                }
                else
                {
                    // ordre must hold a boxed int, as AddLienGrilleNiveau, SetOrdre and _SetOrdre
                    // write it; the unboxing cast throws for any other type.
                    return ((int)a).CompareTo((int)b);
                }

            }
        }
        #endregion




        /// <summary>
        /// Constructor without plugins. It runs the main constructor first, including NewMetier,
        /// and only afterwards turns off client transactions and sets RepPriorities to NoRead.
        /// </summary>
        public MetierGrilleNiveau(byte NumeroNiveau) : this(null , NumeroNiveau)
        {
            TransactionClient = false;
            RepPriorities = RepPriorities.NoRead;
        }

        /// <summary>
        /// Constructeur principal
        /// </summary>
        /// <param name="PluginMetiers">liste des plugin Metiers</param>
        public MetierGrilleNiveau(List< PluginMetier > PluginMetiers  , byte NumeroNiveau ): base ( PluginMetiers , false)
        {
            _NumeroNiveau = NumeroNiveau;
            // NumeroNiveau is a byte, so only 0 and 5 to 255 are rejected. The check runs before
            // any handler is attached and before NewMetier.
            if (_NumeroNiveau < 1 || _NumeroNiveau > 4)
            {
                throw new UEG_Exception(16777378, LoadResources.LoadPack.Translate("La categorie doit être comprise entre 1 et 4"));
            }

            // After each save the order is rebuilt in three steps: clear ordre on quarantined
            // links, sort so those nulls go last, then number the remaining links 1, 2, 3 in
            // sorted order.
            EvApresSauvegarde += (object sender, CMetier.ContexteMetierNoReturnsEventArgs e) =>
                {
                    _RemoveOrdre();
                    _Trie();
                    _SetOrdre();
                };

            // Loaded links are sorted by ordre, so enumeration and GetLienGrilleNiveaux follow the
            // stored order.
            EvApresLoad += (object sender, ContexteMetierForLoadEventArgs e) =>
                {
                    _Trie();
                };
            // Must come after _NumeroNiveau is set, because NewClass passes it to
            // Ref_GrilleNiveau.
            NewMetier();
        }


        /// <summary>
        /// Mise en place des métiers
        /// </summary>
        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            _GrilleNiveau = new TClassTable(Parent, new Ref_GrilleNiveau(_NumeroNiveau), ContexteCMetier);

            return new TClassTable[] { _GrilleNiveau };
        }



        #region Get
        public string GetGrilleNiveauLibelle()
        {
            return (string)_GrilleNiveau["libelle"];
        }
        #endregion

        #region Set
        public void SetGrilleNiveauLibelle(string Libelle)
        {
            // Stored trimmed and lower-cased, so "  Main Grid " becomes "main grid". A null label
            // throws before anything is written.
            _GrilleNiveau["libelle"] = Libelle.Trim().ToLower();
        }


        #endregion




        #region Niveau

        /// <summary>
        /// Adds a link row to the collection and puts the label in its niveauN child. It returns
        /// the row's MagicNumber, which is the value DeleteLienGrilleNiveau and GetLienGrilleNiveau
        /// expect.
        /// </summary>
        public MagicNumber AddLienGrilleNiveau(string Libelle, long No_Niveau)
        {
            TClassTables ClassTables = _GrilleNiveau.GetTables("liengrilleniveau"+_NumeroNiveau.ToString());
            TClassTable LienGrilleNiveau = ClassTables.AddNewClassTable();
            LienGrilleNiveau["no_niveau"+_NumeroNiveau.ToString()] = No_Niveau;
            // ordre takes the collection Count read after the add, so the new link sorts after the
            // existing ones until the next save renumbers them.
            LienGrilleNiveau["ordre"] = ClassTables.Count;
            // New links start unquarantined (S_N), the only state GetLienGrilleNiveaux returns.
            LienGrilleNiveau["quarantaine"] = TypeQuarantaine.S_N;
            LienGrilleNiveau.GetTable("niveau" + _NumeroNiveau.ToString())["libelle"] = Libelle;
            return LienGrilleNiveau.MagicNumber;
        }
        public void DeleteLienGrilleNiveau(MagicNumber MagicLienGrilleNiveau)
        {
            _GrilleNiveau.GetTables("liengrilleniveau" + _NumeroNiveau.ToString()).Delete(MagicLienGrilleNiveau);
        }
        public List<LienGrilleNiveau> GetLienGrilleNiveaux()
        {
            List<LienGrilleNiveau> Liste = new List<LienGrilleNiveau>();

            // Walks only the A_Afficher subset of the link collection.
            foreach(TClassTable LienGrilleNiveau in _GrilleNiveau.GetTables("liengrilleniveau" + _NumeroNiveau.ToString()).A_Afficher)
            {
                if ((TypeQuarantaine)LienGrilleNiveau["quarantaine"] == TypeQuarantaine.S_N)
                {
                    Liste.Add(new LienGrilleNiveau(LienGrilleNiveau,_NumeroNiveau));
                }
                else
                {
                    // Any link not in state S_N is deleted from the grid here, so reading the list
                    // also changes the data. IsVide, IsNiveauUnique and ListCheckData all go
                    // through this method.
                    LienGrilleNiveau.Delete();
                }
            }
            return Liste;
        }
        public LienGrilleNiveau GetLienGrilleNiveau(MagicNumber MagicLienGrilleNiveau)
        {
            // Looks the link up by MagicNumber through the collection's indexer; the quarantine
            // state is not checked.
            return new LienGrilleNiveau(_GrilleNiveau.GetTables("liengrilleniveau" + _NumeroNiveau.ToString())[MagicLienGrilleNiveau] , _NumeroNiveau);
        }


        /// <summary>
        /// Vérifie que chaque élément de la liste est unique
        /// </summary>
        /// <returns>vrai si c'est le cas. faux si la liste comporte au moins 1 élément en doublon</returns>
        public bool IsNiveauUnique()
        {
            // Keys are the level numbers seen so far, and the first repeat returns false at once.
            // Example: levels 7, 9, 7 return false on the third link; an empty list returns true.
            Dictionary<long, bool> Uniques = new Dictionary<long,bool>();
            foreach (LienGrilleNiveau LienGrille in GetLienGrilleNiveaux())
            {
                if (Uniques.ContainsKey(LienGrille.No_Niveau))
                {
                    return false;
                }
                Uniques.Add(LienGrille.No_Niveau, true);
            }
            return true;
        }
        /// <summary>
        /// Vérifie si la liste est vide
        /// </summary>
        /// <returns>vrai si la liste est vide</returns>
        public bool IsVide()
        {
            // Counts only the links that GetLienGrilleNiveaux keeps, so a grid holding only
            // quarantined links counts as empty, and those links get deleted.
            return GetLienGrilleNiveaux().Count == 0;
        }
        #endregion



        public static MetierGrilleNiveau LoadFromGrilleNiveau(ContexteMetier Contexte, byte NumeroNiveau, string No_GrilleNiveau, List<PluginMetier> PluginMetiers)
        {
            // Builds a grid for the given level, then loads the row whose no_grilleniveauN equals
            // the parsed number.
            MetierGrilleNiveau Metier = new MetierGrilleNiveau(PluginMetiers,NumeroNiveau);

            long NoGrilleNiveau;
            // If the text does not parse, TryParse leaves 0 and the filter asks for key 0.
            long.TryParse(No_GrilleNiveau, out NoGrilleNiveau);

            // Argument {1} is the level and {0} the key. Example: level 2 and "15" give the filter
            // "grilleniveau2.no_grilleniveau2 = 15".
            Metier.Load(Contexte,
                new ChampWhere("grilleniveau"+NumeroNiveau.ToString(),
                    string.Format("grilleniveau{1}.no_grilleniveau{1} = {0}",
                    NoGrilleNiveau,
                    NumeroNiveau)));
            return Metier;
        }


        /// <summary>
        /// Applies an order chosen by the caller: the listed links get 1 to n in list order, then
        /// the collection is re-sorted. Links missing from the list keep their previous ordre;
        /// quarantined ones lose it.
        /// </summary>
        public void SetOrdre(List<LienGrilleNiveau> Liste)
        {
            _RemoveOrdre();
            int i = 1;
            foreach (LienGrilleNiveau LienGrille in Liste)
            {
                LienGrille.SetOrdre(i);
                ++i;
            }
            _Trie();
        }

        /// <summary>
        /// Clears ordre only on quarantined (S_Y) links, so the comparer puts them last.
        /// </summary>
        private void _RemoveOrdre()
        {
            foreach (TClassTable LienGrilleNiveau in _GrilleNiveau.GetTables("liengrilleniveau"+_NumeroNiveau.ToString()))
            {
                if ((TypeQuarantaine)LienGrilleNiveau["quarantaine"] == TypeQuarantaine.S_Y)
                {
                    LienGrilleNiveau["ordre"] = null;
                }
            }
        }
        private void _Trie()
        {
            _GrilleNiveau.GetTables("liengrilleniveau" + _NumeroNiveau.ToString()).Sort(new _TrieOrdre());
        }
        /// <summary>
        /// Numbers the sorted links one after another, skipping quarantined ones. Example: sorted
        /// states S_N, S_N, S_Y give ordre 1, 2, null. It relies on _Trie having run first.
        /// </summary>
        private void _SetOrdre()
        {
            TClassTables ClassTables = _GrilleNiveau.GetTables("liengrilleniveau" + _NumeroNiveau.ToString());
            int i = 1;
            foreach (TClassTable LienGrilleNiveau in ClassTables)
            {
                if ((TypeQuarantaine)LienGrilleNiveau["quarantaine"] == TypeQuarantaine.S_Y)
                {
                    LienGrilleNiveau["ordre"] = null;
                }
                else
                {
                    LienGrilleNiveau["ordre"] = i;
                    ++i;
                }
            }
        }







        /// <summary>
        /// Returns the error codes described in the attribute; an empty list means the grid passed.
        /// Code 3 is tested only when code 2 was not raised.
        /// </summary>
        [ErreurAttribut(
@"1 : Le libellé de la grille de niveau est vide
                         2 : Aucun élément dans la liste
                         3 : La liste comporte au moins un élément en doublon")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            List<int> lstInt = new List<int>();
            // Null and empty labels both count as missing. A label set through
            // SetGrilleNiveauLibelle is already trimmed, so a label of only spaces becomes empty.
            if (GetGrilleNiveauLibelle() == "" || GetGrilleNiveauLibelle() == null)
            {
                lstInt.Add(1);
            }
            if (IsVide())
            {
                lstInt.Add(2);
            }
            else if (!IsNiveauUnique())
            {
                lstInt.Add(3);
            }
            

            return lstInt;
        }
    }
}
