// Additions for 003 to the replacement of the product's Browse library (not in this repository): size-grid lists (one row per reference, one column per size), grouped reads, limits, the filter of the list, the total row and the column formats of the stock card.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Listes;
using LienSGBDM;
using RepGestionSQL;

namespace Browse
{
    /// <summary>Une ligne lue d'une liste à grille de tailles : la ligne de la requête, son rang, les colonnes de tailles, les lignes faites, celle de la référence.</summary>
    public delegate void PTransformeGT(IDataReader Reader, int l, BrowseColumnHeader[] TmpTableColAdd, BListViewItemCollection items, BListViewItem Item);

    public partial class Browse
    {
        public partial class BrowseFilter : Filters.FilterComponent
        {
            public BrowseFilter() : base(SGBDM.ListeConnexions) { RegisterAllFilters(); }
        }

        private bool _CreeGT, _ActiveGroupeBy;
        private BrowseColumnHeader[] _TableColAdd = new BrowseColumnHeader[0];
        private BListViewItem _DonneeTotal;

        #region Réglages de lecture

        /// <summary>Colonnes de tailles (après les colonnes fixes), remplies par la requête de la grille.</summary>
        public bool CreeGT { get { return _CreeGT; } set { _CreeGT = value; _Lecture003(); } }
        /// <summary>La requête est groupée (SqlManualGroupBy, sinon ses champs qui ne sont pas des agrégats).</summary>
        public bool ActiveGroupeBy { get { return _ActiveGroupeBy; } set { _ActiveGroupeBy = value; _Lecture003(); } }
        public string SqlManualGroupBy = "";
        /// <summary>Nombre de champs de SqlChampDonneeGT dans la dernière requête.</summary>
        private int _NbDonneeGT;
        private int _SqlLimite;
        /// <summary>Nombre de lignes lues au plus (0 : toutes).</summary>
        public int SqlLimite { get { return _SqlLimite; } set { _SqlLimite = value; _Lecture003(); } }
        private bool _Filtree;
        /// <summary>Requête des titres des tailles : SELECT SqlPosGT (ou SqlOrderGT), SqlChampGT FROM SqlTableGT WHERE SqlWhereGT.</summary>
        public string SqlTableGT = "", SqlChampGT = "", SqlPosGT = "", SqlWhereGT = "", SqlNoGT = "", SqlOrderGT = "";
        /// <summary>Valeur d'une ligne lue, placée dans la colonne de sa taille (position SqlPosGT).</summary>
        public string SqlChampDonneeGT = "";
        /// <summary>Disponibilité des tailles (lue avec la grille).</summary>
        public string SqlDispoGT = "", SqlADispoGT = "";
        /// <summary>Traitement de chaque ligne lue d'une liste à grille.</summary>
        public PTransformeGT procGT;
        /// <summary>Format des colonnes de tailles.</summary>
        public RepCommon.ColumnCasing FormatChamp = RepCommon.ColumnCasing.Normal;
        /// <summary>Les colonnes de tailles prennent le titre de la grille lue.</summary>
        public bool AutoGT = true;
        public bool ActiveSelection = true;
        public bool SupHeaderVisible;
        /// <summary>Réglages du planificateur de PostgreSQL pour les requêtes à nombreuses jointures.</summary>
        public int From_collapse_limit = 8, Join_collapse_limit = 8, Geqo_threshold = 12;
        /// <summary>Dispositions de colonnes par défaut (une par mode de la liste).</summary>
        public string[] OrderDefault = new string[4];
        public int DistanceAvecleBord = 1;
        public int HauteurScrollBarH { get { return System.Windows.Forms.SystemInformation.HorizontalScrollBarHeight; } }

        public event PEventAddColonneTaille AvantAddColonneTaille;
        public event EventHandler ApresRestaureColonnes;
        public event EventHandler ChangeVisibleHScrollbar;
        /// <summary>Les boutons de la liste sont à remettre à jour (ligne choisie).</summary>
        public event EventHandler EvGestionBouton;

        #endregion

        /// <summary>Colonnes de tailles de la liste (vides tant qu'elle ne les a pas créées).</summary>
        public BrowseColumnHeader[] TableColAdd { get { return _TableColAdd; } }

        /// <summary>Ligne des totaux : ses valeurs non nulles remplacent les sommes calculées en pied de liste.</summary>
        public BListViewItem donneeTotal
        {
            get
            {
                if (_DonneeTotal == null)
                    EventDataTotal += delegate (object sender, EventDataTotalArgs e)
                    {
                        for (int i = 0; i < e.LigneTotal.data.Length && i < _DonneeTotal.data.Length; i++)
                            if (_DonneeTotal.data[i].donnee != null) e.LigneTotal.data[i].donnee = _DonneeTotal.data[i].donnee;
                    };
                if (_DonneeTotal == null || _DonneeTotal.data.Length < Columns.Count + 1)
                    _DonneeTotal = new BListViewItem(Columns.Count + 1);
                return _DonneeTotal;
            }
        }

        /// <summary>Colonne de taille (titre vide, alignée à droite), annoncée par AvantAddColonneTaille.</summary>
        public BrowseColumnHeader CreateColTaille()
        {
            BrowseColumnHeader c = new BrowseColumnHeader { Text = "", Width = 40, ColAlign = System.Drawing.ContentAlignment.MiddleRight, FormatChamp = FormatChamp };
            if (AvantAddColonneTaille != null) AvantAddColonneTaille(this, new BrowseEventColonnneTaille(c));
            return c;
        }

        private bool _Lecture003Pose;
        private void _Lecture003()
        {
            if (_CreeGT || _ActiveGroupeBy || _SqlLimite > 0 || _Filtree) ThreadStart = _RemplirGT; else ThreadStart = _Remplir;
            if (_Lecture003Pose) return;
            _Lecture003Pose = true;
            // Les colonnes de tailles sont créées sur le fil de la fenêtre, avant la première lecture.
            EventAvantGesliste += delegate
            {
                if (!_CreeGT || _TableColAdd.Length > 0) return;
                int n = Math.Max(1, global::Parametre.CurrentUser.Params.Comportement.NombreMaxTaille);
                _TableColAdd = new BrowseColumnHeader[n];
                for (int i = 0; i < n; i++) Columns.Add(_TableColAdd[i] = CreateColTaille());
            };
        }

        /// <summary>Relit la liste (comme GeneListe) puis choisit la ligne de cette référence.</summary>
        public void GeneListe(object Selection)
        {
            EventHandler choix = null;
            choix = delegate
            {
                ApresGenerationList -= choix;
                for (int i = 0; i < Items.Count; i++)
                    if (Convert.ToString(GetChampDeReference(Items[i])) == Convert.ToString(Selection)) { Selected = i; break; }
            };
            ApresGenerationList += choix;
            GeneListe();
        }

        /// <summary>Valeur Position des données de la ligne choisie (null sans ligne choisie).</summary>
        public object GetCustomData(int Position)
        {
            if (!SelectValide()) return null;
            return Position < 0 ? _Quarantaine() : GetCustomData(Selected, Position);
        }

        /// <summary>Change la valeur Position des données de la ligne choisie.</summary>
        public void SetCustomData(int Position, object Valeur)
        {
            if (SelectValide()) SetCustomData(Position, Selected, Valeur);
        }

        /// <summary>Relit la liste avec le filtre courant.</summary>
        public void UpdateForFilter() { _Filtree = true; _Lecture003(); FilterChange?.Invoke(this, CurrentFilter); GeneListe(); }

        /// <summary>Le filtre de la liste prend ces filtres (XML) et la liste se relit.</summary>
        public void SetFilters(string XMLFilter, string Session)
        {
            CurrentFilter.XMLFilter = XMLFilter;
            CurrentFilter.FilterActive = !string.IsNullOrEmpty(XMLFilter);
            _Filtree = true;
            _Lecture003();
            GeneListe();
        }

        /// <summary>Arrête la recherche tapée dans la liste.</summary>
        public void CancelRecherche() { PanelRecherche.vTextBoxRecherche.Text = ""; }

        public bool IsHScrollVisible() { return false; }

        /// <summary>Ligne suivante / précédente.</summary>
        public void Down() { if (Selected + 1 < Items.Count) Selected = Selected + 1; }
        public void Up() { if (Selected > 0) Selected = Selected - 1; }

        /// <summary>Relit la ligne Item (la liste entière, la même ligne choisie ensuite), puis appelle Fin.</summary>
        public void ForceRefrechLigne(BListViewItem Item, DesignProgress.Traitment.TraitmentCompleteEventHandler Fin, string Where = "")
        {
            object reference = Item == null ? null : GetChampDeReference(Item);
            EventHandler apres = null;
            apres = delegate
            {
                ApresGenerationList -= apres;
                for (int i = 0; i < Items.Count; i++)
                    if (Equals(Convert.ToString(GetChampDeReference(Items[i])), Convert.ToString(reference))) { Selected = i; break; }
                if (Fin != null) { bool h = false; Fin(null, null, ref h); }
            };
            ApresGenerationList += apres;
            GeneListe();
        }

        #region Lecture groupée ou à grille de tailles

        private static readonly System.Text.RegularExpressions.Regex _Agregat = new System.Text.RegularExpressions.Regex(@"(?i)\b(sum|count|min|max|avg|array_accum|array_agg|string_agg|bool_or|bool_and|every)\s*\(");

        /// <summary>Requête de la liste : colonnes, référence, SqlAddColSelect, valeur et position de taille ; filtre, groupement, ordre, limite (Valeurs : SqlValeurs, puis la limite).</summary>
        private string _QueryGT(out int NbChamps, out object[] Valeurs)
        {
            List<string> champs = new List<string>();
            foreach (BrowseColumnHeader c in _Colonnes()) champs.AddRange(c.Champs.Length == 0 ? new[] { "NULL" } : c.Champs);
            champs.Add(SqlChampDeReference == "" ? "NULL" : SqlChampDeReference);
            if (SqlAddColSelect != "") champs.AddRange(BrowseColumnHeader._Decoupe(SqlAddColSelect));
            NbChamps = champs.Count;
            _NbDonneeGT = 0;
            if (_CreeGT && SqlChampDonneeGT != "" && SqlPosGT != "")
            {
                // La valeur de taille (un champ, ou la quantité puis son texte), puis sa position.
                List<string> donnee = new List<string>(BrowseColumnHeader._Decoupe(SqlChampDonneeGT));
                _NbDonneeGT = donnee.Count;
                champs.AddRange(donnee);
                champs.Add(SqlPosGT + " AS gt_pos");
            }
            StringBuilder q = new StringBuilder("SELECT ");
            if (SqlUseDistinct) q.Append("DISTINCT ");
            q.Append(string.Join(", ", champs)).Append(" FROM ").Append(SqlAddTable);
            List<string> where = new List<string>();
            if (SqlAddWhere != "") where.Add("(" + SqlAddWhere + ")");
            CurrentFilter.FilterQuery(q.ToString());
            string filtre = CurrentFilter.SQLFilter;
            if (filtre != "") where.Add("(" + filtre + ")");
            if (where.Count > 0) q.Append(" WHERE ").Append(string.Join(" AND ", where));
            if (_ActiveGroupeBy)
            {
                List<string> groupe = new List<string>();
                if (SqlManualGroupBy != "") groupe.AddRange(BrowseColumnHeader._Decoupe(SqlManualGroupBy));
                foreach (string c in champs)
                {
                    string e = System.Text.RegularExpressions.Regex.Replace(c, @"(?i)\s+as\s+\w+\s*$", "");
                    // Constantes (texte, nombre) et agrégats hors du groupement.
                    if (e != "NULL" && !_Agregat.IsMatch(e) && !System.Text.RegularExpressions.Regex.IsMatch(e, @"^('[^']*'|-?[0-9.]+)$") && !groupe.Contains(e)) groupe.Add(e);
                }
                if (groupe.Count > 0) q.Append(" GROUP BY ").Append(string.Join(", ", groupe));
            }
            if (SqlAddOrder != "") q.Append(" ORDER BY ").Append(SqlAddOrder);
            List<object> valeurs = new List<object>(SqlValeurs);
            if (_SqlLimite > 0 && ActiveLimite) { q.Append(" LIMIT @p").Append(valeurs.Count); valeurs.Add(_SqlLimite); }
            Valeurs = valeurs.ToArray();
            return q.ToString();
        }

        /// <summary>Titres des colonnes de tailles : les libellés de chaque position des grilles lues (plusieurs grilles : séparés par « / »).</summary>
        private void _TitresGT()
        {
            // Position d'une taille : SqlPosGT, sinon l'ordre des tailles (SqlOrderGT) quand la liste place elle-même ses valeurs (procGT).
            string position = SqlPosGT != "" ? SqlPosGT : SqlOrderGT;
            if (!_CreeGT || !AutoGT || SqlTableGT == "" || SqlChampGT == "" || position == "") return;
            SortedDictionary<int, List<string>> titres = new SortedDictionary<int, List<string>>();
            string q = "SELECT DISTINCT " + position + ", " + SqlChampGT + (SqlNoGT != "" ? ", " + SqlNoGT : "") + " FROM " + SqlTableGT
                + (SqlWhereGT != "" ? " WHERE " + SqlWhereGT : "") + " ORDER BY 1";
            SQLDirectReader r = new SQLDirectReader(SGBDM.ListeConnexions, q);
            r.DatasTraitment += delegate (SQLDirectReader Reader, SQLReaderResult Result)
            {
                while (Result.DataReader.Read())
                {
                    if (Result.DataReader.IsDBNull(0)) continue;
                    int pos = Convert.ToInt32(Result.DataReader.GetValue(0));
                    List<string> l;
                    if (!titres.TryGetValue(pos, out l)) titres[pos] = l = new List<string>();
                    string t = Convert.ToString(Result.DataReader.GetValue(1));
                    if (!l.Contains(t)) l.Add(t);
                }
            };
            r.Execute(new TemplateObjet.ProgressTraitment());
            for (int i = 0; i < _TableColAdd.Length; i++)
            {
                List<string> l;
                _TableColAdd[i].Text = titres.TryGetValue(i + 1, out l) ? string.Join("/", l) : "";
            }
        }

        /// <summary>
        /// Lecture : les lignes de la requête qui se suivent avec la même référence font une seule ligne de la liste ;
        /// la valeur de taille (SqlChampDonneeGT) va dans la colonne de sa position ; procGT voit chaque ligne lue.
        /// </summary>
        private void _RemplirGT(ref BListViewItem Selection, BListViewItemCollection Items)
        {
            _TitresGT();
            List<BrowseColumnHeader> colonnes = _Colonnes();
            int fixes = colonnes.Count - _TableColAdd.Length;
            int nbChamps;
            object[] valeurs;
            string q = _QueryGT(out nbChamps, out valeurs);
            SQLDirectReader r = new SQLDirectReader(SGBDM.ListeConnexions, TypeQuery.Reader, q, valeurs);
            r.DatasTraitment += delegate (SQLDirectReader Reader, SQLReaderResult Result)
            {
                IDataReader dr = Result.DataReader;
                int iDonnee = _CreeGT && SqlChampDonneeGT != "" && SqlPosGT != "" ? nbChamps : -1;
                object derniere = null;
                BListViewItem item = null;
                int l = 0;
                while (dr.Read())
                {
                    Reader.CancelCheck();
                    int f = 0;
                    object[] valeurs = new object[colonnes.Count];
                    for (int c = 0; c < colonnes.Count; c++)
                    {
                        int nb = Math.Max(1, colonnes[c].Champs.Length);
                        if (nb == 1) valeurs[c] = _Valeur(dr.GetValue(f++));
                        else { object[] v = new object[nb]; for (int i = 0; i < nb; i++) v[i] = _Valeur(dr.GetValue(f++)); valeurs[c] = v; }
                    }
                    object reference = Convert.ToString(_Valeur(dr.GetValue(f++)));
                    if (item == null || !_CreeGT || !Equals(reference, derniere))
                    {
                        int n = colonnes.Count + 1 + Math.Max(0, nbChamps - f);
                        BListViewModule[] data = new BListViewModule[n];
                        for (int c = 0; c < colonnes.Count; c++) data[c] = new BListViewModule(c < fixes ? valeurs[c] : null);
                        data[colonnes.Count] = new BListViewModule(reference);
                        for (int i = colonnes.Count + 1; i < n; i++) data[i] = new BListViewModule(dr.GetValue(f++));
                        item = new BListViewItem(data);
                        Items.Add(item);
                        derniere = reference;
                    }
                    if (iDonnee >= 0 && !dr.IsDBNull(iDonnee + _NbDonneeGT))
                    {
                        int pos = Convert.ToInt32(dr.GetValue(iDonnee + _NbDonneeGT));
                        object valeur = _Valeur(dr.GetValue(iDonnee));
                        if (_NbDonneeGT > 1)
                        {
                            object[] v = new object[_NbDonneeGT];
                            for (int i = 0; i < v.Length; i++) v[i] = _Valeur(dr.GetValue(iDonnee + i));
                            valeur = v;
                        }
                        if (pos >= 1 && pos <= _TableColAdd.Length) item.data[fixes + pos - 1].donnee = valeur;
                    }
                    if (procGT != null) procGT(dr, l, _TableColAdd, Items, item);
                    l++;
                }
            };
            r.Execute(new TemplateObjet.ProgressTraitment());
        }

        #endregion
    }
}
