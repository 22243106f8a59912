/*
 * Wraps one colisgrille row and its colistaille child rows, where each child ties a size (ordre,
 * codetaille, libtaille) to a piece count. A static loader builds the object and calls Load with a
 * where clause. The after-load handler then indexes every loaded child row by a text key in
 * _DicTaille, which the key-based GetColisTaillePiece and AddColisTaille use to reach rows by
 * MagicNumber. InitGrille is a separate step that runs a SQL query and fills _DicLibTaille, which
 * the no_libtaille overloads of GetColisTaillePiece read; until it runs, those lookups return 0.
 * The libellé is stored and matched trimmed and lowercased.
 */
using logger;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using RepMetier;
using System;
using System.Collections.Generic;
using System.Text;
using Constantes = RepCommon.Constantes;

namespace norteRo.Metier.BaseSetup
{
    /// <summary>
    /// Métier encapsulant la table des colis_grilles et colis_tailles
    /// </summary>
    public class MetierColis : CMetier
    {
        /// <summary>
        /// Root row, set in NewClass and null until that runs; every accessor reads it or its
        /// colistaille children.
        /// </summary>
        private TClassTable _ColisGrille;
        /// <summary>
        /// Maps the CleTaille key of each loaded colistaille row to its MagicNumber. Only the
        /// after-load handler fills it, so rows added later by AddColisTaille are not entered.
        /// </summary>
        private Dictionary<string, MagicNumber> _DicTaille = new Dictionary<string, MagicNumber>();
        /// <summary>
        /// Maps a no_libtaille read from the database to the colistaille row whose codetaille
        /// matched it; each InitGrille call rebuilds it.
        /// </summary>
        private Dictionary<long, TClassTable> _DicLibTaille = new Dictionary<long, TClassTable>();

        /// <summary>
        /// Table reference for colisgrille; its construction hook creates, on the parent row, the
        /// colistaille child collection built from Ref_ColisTaille, which GetTables("colistaille")
        /// later returns.
        /// </summary>
        private class Ref_ColisGrille : TRefTable
        {
            public Ref_ColisGrille()
                : base("colisgrille")
            {
                EvConstruction += ((sender, e) =>
                    {
                        TClassTables ColisTailles = new TClassTables(e.Parent, new Ref_ColisTaille());
                    }
                );
            }
        }

        private class Ref_ColisTaille : TRefTable
        {
            public Ref_ColisTaille()
                : base("colistaille")
            {
                EvConstruction += ((sender, e) =>
                {
                    e.Parent.SetLecture("piece", 0);
                }
                );
            }
        }

        /// <summary>
        /// Private, so instances come only from the static loaders; it registers the handler that
        /// indexes the child rows after each load.
        /// </summary>
        private MetierColis()
        {
            TransactionClient = false;
            RepPriorities = Constantes.RepPriorities.Instant;
            
            EvApresLoad += ((sender,e) =>
                {
                    foreach(TClassTable ColisTaille in _ColisGrille.GetTables("colistaille"))
                    {
                        // Example: ordre 2, codetaille "M", libtaille null gives the key "2-M-0";
                        // the Add below throws if two loaded rows produce the same key.
                        string CleTaille = MetierColis.CleTaille((int?)ColisTaille["ordre"], (string)ColisTaille["codetaille"], (string)ColisTaille["libtaille"]);
                        _DicTaille.Add(CleTaille, ColisTaille.MagicNumber);
                    }
                }
                );

        }

        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            _ColisGrille = new TClassTable(Parent, new Ref_ColisGrille(), ContexteCMetier);

            return new TClassTable[] { _ColisGrille };
        }

        public long? GetColisGrilleNoColisGrille()
        {
            return (long?)_ColisGrille["no_colisgrille"];
        }

        public string GetColisGrilleLibelle()
        {
            return (string)_ColisGrille["libelle"];
        }

        public int GetColisTaillePiece(MagicNumber MagicDispoTaille)
        {
            return (int)_ColisGrille.GetTables("colistaille")[MagicDispoTaille]["piece"];
        }

        public int GetColisTaillePiece(int? Ordre = null, string CodeTaille = null, string Libtaille = null)
        {
            // Builds the same key as the after-load index and resolves it through _DicTaille; a
            // size with no loaded row makes the indexer throw KeyNotFoundException, and this
            // includes rows added since the load.
            return (int)((TClassTable)_ColisGrille.GetTables("colistaille"))[_DicTaille[MetierColis.CleTaille(Ordre, CodeTaille, Libtaille)]]["piece"];
        }

        public void SetColisGrilleLibelle(string Libelle)
        {
            _ColisGrille["libelle"] = Libelle.ToLower().Trim();
        }

        /// <summary>
        /// Null parts become 0, so the key always has three parts joined by '-'. A null codetaille
        /// or libtaille and the text "0" give the same key, as do a null ordre and 0. Example:
        /// (null, "S", "Small") gives "0-S-Small".
        /// </summary>
        public static string CleTaille(int? Ordre = null, string CodeTaille = null, string Libtaille = null)
        {
            return string.Format("{0}-{1}-{2}", Ordre == null ? 0 : Ordre, CodeTaille == null ? "0" : CodeTaille, Libtaille == null ? "0" : Libtaille);
        }

        public MagicNumber AddColisTaille(int Piece, int? Ordre = null, string CodeTaille = null, string Libtaille = null)
        {
            // If a loaded row already has this key, Restore is called on it, its four fields are
            // rewritten, and its existing MagicNumber is returned. Otherwise a new child row is
            // added. New rows are not put in _DicTaille, so a second call with the same key adds
            // another row.
            string Cle = MetierColis.CleTaille(Ordre, CodeTaille, Libtaille);
            TClassTables Tables = _ColisGrille.GetTables("colistaille");
            if(_DicTaille.ContainsKey(Cle))
            {
                Tables[_DicTaille[Cle]].Restore();
                Tables[_DicTaille[Cle]]["piece"] = Piece;
                Tables[_DicTaille[Cle]]["ordre"] = Ordre;
                Tables[_DicTaille[Cle]]["codetaille"] = CodeTaille;
                Tables[_DicTaille[Cle]]["libtaille"] = Libtaille;
                return _DicTaille[Cle];                
            }
           TClassTable TailleCrea = Tables.AddNewClassTable();
           TailleCrea["piece"] = Piece;
           TailleCrea["ordre"] = Ordre;
           TailleCrea["codetaille"] = CodeTaille;
           TailleCrea["libtaille"] = Libtaille;
           return TailleCrea.MagicNumber;
        }

        /// <summary>
        /// Initialise les informations : récupère les num_libtaille avec no_grille_taille à No_Grille_Taille
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="No_Grille_Taille"></param>
        public void InitGrille(ContexteMetier ContexteMetier, string No_Grille_Taille, string Tag)
        {
            // Convert.ToInt64 turns null into 0 and throws FormatException on non-numeric text.
            InitGrille(ContexteMetier, Convert.ToInt64(No_Grille_Taille), Tag);
        }


        /// <summary>
        /// Initialise les informations : récupère les num_libtaille avec no_grille_taille à No_Grille_Taille
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="No_Grille_Taille"></param>
        public void InitGrille(ContexteMetier ContexteMetier, long No_Grille_Taille, string Tag)
        {
            // Cleared first, so a call for another grid leaves no entries from the previous one.
            _DicLibTaille.Clear();
            Dictionary<string, long> diccodetaille = new Dictionary<string, long>();
            // Reads code_taille and no_libtaille pairs for the grid number and the code_grille
            // Tag. A null Tag becomes an empty string, and single quotes in it are doubled inside
            // the literal.
            ContexteMetier.SQLReader(string.Format("SELECT distinct rt.code_taille, lt.no_libtaille FROM libtaille AS lt LEFT JOIN ref_taille AS rt ON(lt.libelle = rt.libtaille) WHERE lt.no_grille_taille = {0} and rt.code_grille = '{1}'", No_Grille_Taille, (Tag ?? "").Replace("'", "''")), Data =>
                {
                    if (!Data.DataReader.IsDBNull(0))
                    {
                        // Only the part after the first '-' is used as key. For example, "T1-M"
                        // gives "M", while a code with no '-' is ignored. When several rows give
                        // the same key, the first no_libtaille read is kept.
                        var data = Data.DataReader.GetString(0).Trim().Split('-');
                        if (data.Length > 1 && !diccodetaille.ContainsKey(data[1]))
                        {
                            diccodetaille.Add(data[1], Data.DataReader.GetInt64(1));
                        }
                    }
                });
            // Links each child row whose codetaille matches a key to that key's no_libtaille; if
            // two rows share a codetaille, the first one visited keeps the entry.
            foreach (TClassTable ColisTaille in _ColisGrille.GetTables("colistaille"))
            {
                var code = (string)ColisTaille["codetaille"];
                if (code != null && diccodetaille.ContainsKey(code) && !_DicLibTaille.ContainsKey(diccodetaille[code]))
                {
                    _DicLibTaille.Add(diccodetaille[code], ColisTaille);
                }
            }
        }

        /// <summary>
        /// Récupère la pièce du colis grille pour le no_libtaille
        /// </summary>
        /// <param name="No_Libtaille"></param>
        /// <returns></returns>
        public int GetColisTaillePiece(long No_Libtaille)
        {
            // Returns 0 for a no_libtaille not mapped by the last InitGrille, and also when
            // InitGrille was never called.
            if (_DicLibTaille.ContainsKey(No_Libtaille))
            {
                return (int)_DicLibTaille[No_Libtaille]["piece"];
            }
            return 0;
        }

        /// <summary>
        /// Récupère la pièce du colis grille pour le no_libtaille
        /// </summary>
        /// <param name="No_Libtaille"></param>
        /// <returns></returns>
        public int GetColisTaillePiece(string No_Libtaille)
        {
            return GetColisTaillePiece(Convert.ToInt64(No_Libtaille));
        }

        /// <summary>
        /// Views one colistaille row; each setter writes straight into the underlying row.
        /// </summary>
        public class ColisTaille : MetierData
        {
            TClassTable _ColisTaille;

            public long No_ColisGrille
            {
                get { return (long)_ColisTaille["no_colisgrille"]; }
            }

            public int? Ordre
            {
                get { return (int?)_ColisTaille["ordre"]; }
                set { _ColisTaille["ordre"] = value; }
            }

            public string CodeTaille
            {
                get { return (string)_ColisTaille["codetaille"]; }
                set { _ColisTaille["codetaille"] = value; }
            }

            public string LibTaille
            {
                get { return (string)_ColisTaille["libtaille"]; }
                set { _ColisTaille["libtaille"] = value; }
            }

            public int Piece
            {
                get { return (int)_ColisTaille["piece"]; }
                set { _ColisTaille["piece"] = value; }
            }

            public MagicNumber MagicColisTaille
            {
                get { return _ColisTaille.MagicNumber; }
            }

            internal ColisTaille(TClassTable ColisTaille)
                : base(ColisTaille)
            {
                _ColisTaille = ColisTaille;
            }

        }

        /// <summary>
        /// Récupère les colis tailles qui ne sont pas en quarantaine
        /// </summary>
        /// <returns></returns>
        public List<ColisTaille> GetColisTaille()
        {
            List<ColisTaille> listTailles = new List<ColisTaille>();

            // Walks only the rows in A_Afficher. Rows whose quarantaine is not Valide are deleted,
            // not just skipped, so this getter changes the data.
            foreach (TClassTable ColisTaille in _ColisGrille.GetTables("colistaille").A_Afficher)
            {
                if ((TypeQuarantaine)ColisTaille["quarantaine"] == TypeQuarantaine.Valide)
                {
                    listTailles.Add(new ColisTaille(ColisTaille));
                }
                else
                {
                    ColisTaille.Delete();
                }
            }
            return listTailles;
        }

        /// <summary>
        /// Remplis les informations du colis à partir du numéro de colis grille
        /// </summary>
        /// <param name="Contexte"></param>
        /// <param name="No_ColisGrille"></param>
        /// <returns></returns>
        public static MetierColis LoadFromColisGrille(ContexteMetier Contexte, string No_ColisGrille)
        {
            // Same parsing as InitGrille: null gives 0 and non-numeric text throws
            // FormatException.
            return LoadFromColisGrille(Contexte, Convert.ToInt64(No_ColisGrille));
        }


        /// <summary>
        /// Remplis les informations du colis à partir du numéro de colis grille
        /// </summary>
        /// <param name="Contexte"></param>
        /// <param name="No_ColisGrille"></param>
        /// <returns></returns>
        public static MetierColis LoadFromColisGrille(ContexteMetier Contexte, long No_ColisGrille)
        {
            MetierColis ColisGrille = new MetierColis();

            // The number is concatenated into the where clause on colisgrille.no_colisgrille.
            ColisGrille.Load(Contexte, new ChampWhere("colisgrille", "colisgrille.no_colisgrille = " + No_ColisGrille));
            return ColisGrille;
        }

        /// <summary>
        /// Remplis les informations de la grille à partir du libellé
        /// </summary>
        /// <param name="Contexte"></param>
        /// <param name="Libelle"></param>
        /// <returns></returns>
        public static MetierColis LoadFromColisGrilleLibelle(ContexteMetier Contexte, string Libelle)
        {
            MetierColis ColisGrille = new MetierColis();

            // Matches the libellé in the trimmed, lowercased form that SetColisGrilleLibelle
            // stores, with single quotes doubled.
            ColisGrille.Load(Contexte, new ChampWhere("colisgrille", "colisgrille.libelle = '" + Libelle.Trim().ToLower().Replace("'", "''") + "'"));
            return ColisGrille;
        }

        [ErreurAttribut("1 : Le nom de la banque n'est pas défini\r\n                         2 : Le pays de la banque n'est pas défini")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            // Returns an empty list, so this check never reports an error.
            List<int> ResultatIsOK = new List<int>();
            return ResultatIsOK;
        }




    };//-------------fin de la classe MetierColis-------------------------
}
