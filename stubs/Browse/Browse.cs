// Replaces the product's Browse library (not in this repository): a list filled from a query read through the service (columns = SQL fields), real WinForms.
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using LienSGBDM;
using Listes;
using RepGestionSQL;

namespace Listes
{
    /// <summary>Libellés des niveaux d'une ligne en arbre (Champ : les champs de la colonne), références des niveaux parents.</summary>
    public delegate object[] TTreeFormat(object sender, object[] Champ, out object[] Reftree, out object[] Quarantaine);
}

namespace Browse
{
    /// <summary>Colonnes types d'une liste.</summary>
    public enum FormatHeaderType { SocieteMagasinDepot, Title, Backoffice, fhDblPave, BrowseFormatMagMult, Magasin, Mag, LibelleMagasin, CodeMagasin, ColonneMainFixe, TypeMagasin, Critmod4, Rfs, SousFamille, Saison, Collection, Marque, Lib1, Lib2, Lib3, Lib4, Categorie1, Categorie2, Categorie3, Categorie4, Cat1, Cat2, Cat3, Cat4, VNiveau1, VNiveau2, VNiveau3, VNiveau4, ModLib, ModLibelle, LibelleMod, MotClefCritere, CrititereLibelle, LibelleCritere, VLibelleCritMod, CodeModele, CodeModeleSeul, ModeleAvecNomenclature, CodeModeleEtColoris, Code, CodeStyle, ListeTaille, tailleenvteDD, PA, PrixAchat, PurchasePrice, pv, pvAchat, pvB, pvC, pvD, pvE, pvF, SalePriceTable, PVPlusTaxe, DynamiqueP, IconeNumerique, EnteteCde, LigneCde, BonEntete, BonLigne, BonTypeEnt, FactureEntete, NumFacture, ReferenceDebit, StatutEntete, StatutLigne, EnteteCommuneBleu, EnteteCommuneMauve, Vendeur,
        // 012
        PuntoVendita, MAG_VA, OrderText, VALEUR, CommandeCli, QtePrix, PrixTarifInclus, COD_MODELE, ModeleEtOther, MODELE, LibelleModele, CodeRefLibelleModele, COD_LAB,
        CRITMOD, LibelleCr, MARQUE, MarqueDuModele, RFS, FamSsFam, SAISON, COLLECTION, CAT1, CAT2, CAT3, CAT4,
        // 003 : numéro interne (taille), prix d'une taxe (prix soldés), quantité.
        ID, TVA, QTE,
        // 007 : prix, colonne à gauche, niveaux d'un critère ; les trois derniers se combinent à un autre type (|).
        Money, Left, PicklistCategory, PicklistSubCategory, PicklistSubSubCategory, PicklistSubSubSubCategory,
        HeaderWithPlural = 0x10000, HeaderWithCurrency = 0x20000, CellWithCurrency = 0x40000 }


    public static partial class AutoFormat
    {
        /// <summary>Donne à la colonne le champ et le titre de son type ; Alias : alias SQL des tables lues (le premier sert).</summary>
        public static void ForceFormat(BrowseColumnHeader Colonne, FormatHeaderType Type, string[] Alias)
        {
            string a = Alias != null && Alias.Length > 0 ? Alias[0] + "." : "";
            switch (Type)
            {
                case FormatHeaderType.SocieteMagasinDepot:
                    Colonne.ChampSQL = a + "nom";
                    Colonne.Text = LoadResources.LoadPack.Translate("Magasins");
                    break;
                default:
                    if (!_Format007(Colonne, Type, Alias ?? new string[0])) _Format003(Colonne, Type, Alias ?? new string[0]);
                    _Format(Colonne, Type, a);
                    break;
            }
        }
    }

    /// <summary>Colonne lue dans le champ SQL ChampSQL (plusieurs champs séparés par des virgules pour une colonne en arbre).</summary>
    public partial class BrowseColumnHeader : BColumnHeader
    {
        public string ChampSQL = "";
        public bool AutoGt;

        internal string[] Champs
        {
            get { return _Decoupe(ChampSQL); }
        }
    }

    /// <summary>
    /// Liste lue par "SELECT champs des colonnes, SqlChampDeReference, SqlAddColSelect FROM SqlAddTable WHERE SqlAddWhere ORDER BY SqlAddOrder" :
    /// une ligne a ses colonnes, puis la référence (en texte), puis les champs de SqlAddColSelect (GetCustomData).
    /// Les valeurs de la requête vont en paramètres (SqlAddValeur), passées au lecteur avec elle.
    /// </summary>
    public partial class Browse : ListeAvecBouton
    {
        public partial class BrowseFilter
        {
            /// <summary>Un filtre de l'utilisateur restreint la liste.</summary>
            public bool FilterActive;
        }

        public string SqlAddColSelect = "";
        public string SqlAddTable = "";
        public string SqlChampDeReference = "";
        public string SqlAddWhere = "";
        public string SqlAddOrder = "";
        /// <summary>Valeurs des paramètres @p0, @p1... de la requête de la liste (à vider par qui la refait en entier).</summary>
        public readonly List<object> SqlValeurs = new List<object>();
        public string SQLLien = "";
        public string GuidBrowse = "";
        public bool SqlUseDistinct;
        public bool SauveFiltre;
        public bool SupportLocalization;
        public bool ActiveRechercheActif;
        public bool DesActiveFiltre;
        public bool ActiveLimite = true;
        public Control BLien;
        public object LinkedTabForms;
        public BListViewItem DropBeforeItem;
        public TTreeFormat TreeFormat;
        public readonly BrowseFilter CurrentFilter = new BrowseFilter();

        /// <summary>Avant chaque lecture de la liste.</summary>
        public event EventHandler EventAvantGesliste;

        public Browse()
        {
            ThreadStart = _Remplir;
            SelectedIndexChanged += delegate { EvGestionBouton?.Invoke(this, EventArgs.Empty); };
        }

        private bool _LueAuAffichage;

        /// <summary>ActiveLecture : la liste se lit d'elle-même à son premier affichage (sinon son hôte appelle GeneListe).</summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (ActiveLecture && !_LueAuAffichage && !DesignMode)
            {
                _LueAuAffichage = true;
                GeneListe();
            }
        }

        /// <summary>Lève le verrou de lecture : la liste n'est jamais verrouillée ici, rien à lever.</summary>
        public void DeVeouillage() { }

        public override void GeneListe()
        {
            if (EventAvantGesliste != null) EventAvantGesliste(this, EventArgs.Empty);
            base.GeneListe();
        }

        public override void GeneListeNonThread()
        {
            if (EventAvantGesliste != null) EventAvantGesliste(this, EventArgs.Empty);
            base.GeneListeNonThread();
        }

        /// <summary>Coche toutes les lignes dans la colonne.</summary>
        public void CheckBoxAll(BColumnHeader Colonne)
        {
            CocheTout(Colonne, 1);
        }

        private List<BrowseColumnHeader> _Colonnes()
        {
            List<BrowseColumnHeader> l = new List<BrowseColumnHeader>();
            for (int i = 0; i < Columns.Count; i++)
                l.Add(Columns[i] as BrowseColumnHeader ?? new BrowseColumnHeader());
            return l;
        }

        /// <summary>La requête de la liste.</summary>
        public string Query
        {
            get
            {
                List<string> champs = new List<string>();
                foreach (BrowseColumnHeader c in _Colonnes())
                    champs.AddRange(c.Champs.Length == 0 ? new[] { "NULL" } : c.Champs);
                champs.Add(SqlChampDeReference == "" ? "NULL" : SqlChampDeReference);
                if (SqlAddColSelect != "") champs.Add(SqlAddColSelect);
                StringBuilder q = new StringBuilder("SELECT ");
                if (SqlUseDistinct) q.Append("DISTINCT ");
                q.Append(string.Join(", ", champs)).Append(" FROM ").Append(SqlAddTable);
                if (SqlAddWhere != "") q.Append(" WHERE ").Append(SqlAddWhere);
                if (SqlAddOrder != "") q.Append(" ORDER BY ").Append(SqlAddOrder);
                return q.ToString();
            }
        }

        /// <summary>Ajoute Valeur aux valeurs de la requête et rend son paramètre (@p suivi de son rang), à écrire dans le texte.</summary>
        public string SqlAddValeur(object Valeur)
        {
            SqlValeurs.Add(Valeur);
            return "@p" + (SqlValeurs.Count - 1);
        }

        /// <summary>Ajoute chaque valeur (un tableau ne passe pas la liaison du service) : leurs paramètres séparés par des virgules, pour IN (...) ; NULL sans valeur.</summary>
        public string SqlAddValeurs(System.Collections.IEnumerable Valeurs)
        {
            List<string> p = new List<string>();
            foreach (object v in Valeurs) p.Add(SqlAddValeur(v));
            return p.Count == 0 ? "NULL" : string.Join(", ", p);
        }

        private void _Remplir(ref BListViewItem Selection, BListViewItemCollection Items)
        {
            List<BrowseColumnHeader> colonnes = _Colonnes();
            Dictionary<string, BListViewItem> noeuds = new Dictionary<string, BListViewItem>();
            SQLDirectReader r = new SQLDirectReader(SGBDM.ListeConnexions, TypeQuery.Reader, Query, SqlValeurs.ToArray());
            r.DatasTraitment += delegate (SQLDirectReader Reader, SQLReaderResult Result)
            {
                while (Result.DataReader.Read())
                {
                    Reader.CancelCheck();
                    int n = colonnes.Count + 1 + Math.Max(0, Result.DataReader.FieldCount - _NbChamps(colonnes) - 1);
                    BListViewModule[] data = new BListViewModule[n];
                    int f = 0;
                    BListViewItem parent = null;
                    for (int c = 0; c < colonnes.Count; c++)
                    {
                        int nb = Math.Max(1, colonnes[c].Champs.Length);
                        object[] valeurs = new object[nb];
                        // Une colonne de plusieurs champs passe leurs valeurs (null pour NULL) à son format.
                        for (int i = 0; i < nb; i++) { object v = Result.DataReader.GetValue(f++); valeurs[i] = nb == 1 || TreeFormat != null ? _Valeur(v) : (v is DBNull ? null : v); }
                        if (TreeFormat != null && colonnes[c] == TreeColumn)
                            data[c] = new BListViewModule(_Arbre(valeurs, colonnes.Count, noeuds, Items, ref parent));
                        else
                            data[c] = new BListViewModule(nb == 1 ? valeurs[0] : valeurs);
                    }
                    // La référence de la ligne est gardée en texte (GetChampDeReference), les champs de SqlAddColSelect tels quels.
                    data[colonnes.Count] = new BListViewModule(Convert.ToString(_Valeur(Result.DataReader.GetValue(f++))));
                    for (int i = colonnes.Count + 1; i < n; i++)
                        data[i] = new BListViewModule(Result.DataReader.GetValue(f++));
                    BListViewItem item = new BListViewItem(data);
                    Items.AddTree(item, parent);
                    if (procGT != null) procGT(Result.DataReader, Items.Count - 1, _TableColAdd, Items, item);
                }
            };
            r.Execute(new TemplateObjet.ProgressTraitment());
        }

        private static int _NbChamps(List<BrowseColumnHeader> Colonnes)
        {
            int n = 0;
            foreach (BrowseColumnHeader c in Colonnes) n += Math.Max(1, c.Champs.Length);
            return n;
        }

        private static object _Valeur(object V) { return V is DBNull ? "" : V; }

        /// <summary>Noeuds des niveaux parents (partagés par référence), rend le libellé de la ligne elle-même.</summary>
        private object _Arbre(object[] Valeurs, int NbColonnes, Dictionary<string, BListViewItem> Noeuds, BListViewItemCollection Items, ref BListViewItem Parent)
        {
            object[] refs, quarantaines;
            object[] libelles = TreeFormat(this, Valeurs, out refs, out quarantaines);
            string cle = "";
            for (int niveau = 0; niveau < libelles.Length - 1; niveau++)
            {
                cle += "/" + Convert.ToString(refs != null && niveau < refs.Length ? refs[niveau] : libelles[niveau]);
                BListViewItem noeud;
                if (!Noeuds.TryGetValue(cle, out noeud))
                {
                    BListViewModule[] d = new BListViewModule[NbColonnes + 1];
                    for (int i = 0; i < d.Length; i++) d[i] = new BListViewModule(i == 0 ? libelles[niveau] : "");
                    Noeuds[cle] = noeud = new BListViewItem(d);
                    Items.AddTree(noeud, Parent);
                }
                Parent = noeud;
            }
            return libelles.Length == 0 ? "" : libelles[libelles.Length - 1];
        }
    }
}

namespace Templates
{
    /// <summary>Fenêtre de choix d'un enregistrement : OnSelect rend la référence choisie.</summary>
    public partial class ManagingParent : AvForm.VForm
    {
        public delegate void SelectEventHandler(object source, BrowseEventDataArgs e);

        public event SelectEventHandler OnSelect;

        protected void Selection(BrowseEventDataArgs e)
        {
            if (OnSelect != null) OnSelect(this, e);
        }
    }
}
