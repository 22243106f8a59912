using System;
using System.Collections.Generic;

namespace Listes
{
    /// <summary>
    /// A list of objects held in memory (Liste): one row per object, filled by AppelLigneParLigne,
    /// kept or left out by ControleLigneParLigne. Each row keeps its object just after the last
    /// column (data[Columns.Count]).
    /// </summary>
    public partial class BrowseMem<T> : ListeAvecBouton
    {
        public delegate void TAppelLigneParLigne(List<T> Liste, T DonneeDansListe, BListViewItem Ligne);
        public delegate void TControleLigneParLigne(List<T> Liste, T DonneeDansListe, ref bool AfficherLigne);

        private List<T> _Liste;
        private object _ASelectionner;
        public event TAppelLigneParLigne AppelLigneParLigne;
        public event TControleLigneParLigne ControleLigneParLigne;
        /// <summary>Cells given to each row for its columns when it needs more than Columns.Count.</summary>
        public int NBColonne;

        public BrowseMem()
        {
            ThreadStart = _Remplir;
        }

        /// <summary>The objects shown; setting them rebuilds the list.</summary>
        public List<T> Liste
        {
            get { return _Liste; }
            set
            {
                _Liste = value;
                GeneListeNonThread();
            }
        }

        /// <summary>Rebuilds the list and selects the row whose object (or its value, for pairs) equals Selection.</summary>
        public void GeneListe(object Selection)
        {
            _ASelectionner = Selection;
            try
            {
                GeneListeNonThread();
            }
            finally
            {
                _ASelectionner = null;
            }
        }

        public override void GeneListe()
        {
            GeneListeNonThread();
        }

        public void OnAppelLigneParLigne(List<T> Liste, T DonneeDansListe, BListViewItem Ligne)
        {
            if (AppelLigneParLigne != null)
                AppelLigneParLigne(Liste, DonneeDansListe, Ligne);
            else
                Ligne.data[Columns.Count].donnee = DonneeDansListe;
            Invalidate(true);
        }

        /// <summary>Columns for a size grid: Nombre columns, each announced through AvantAddColonneTaille.</summary>
        public BColumnHeader[] ColonnesDeGrille(int Nombre)
        {
            BColumnHeader[] c = new BColumnHeader[Nombre];
            for (int i = 0; i < Nombre; i++)
            {
                c[i] = new BColumnHeader("", 40);
                c[i].ColAlign = System.Drawing.ContentAlignment.MiddleRight;
                if (AvantAddColonneTaille != null)
                    AvantAddColonneTaille(this, new BrowseEventColonnneTaille(c[i]));
            }
            Columns.AddRange(c);
            return c;
        }

        public event PEventAddColonneTaille AvantAddColonneTaille;

        private BListViewItem _NouvelleLigne(T Donnee)
        {
            BListViewItem item = new BListViewItem(Math.Max(Columns.Count, NBColonne) + 1);
            item.data[Columns.Count].donnee = Donnee;
            OnAppelLigneParLigne(_Liste, Donnee, item);
            return item;
        }

        /// <summary>Adds an object to Liste and its row at the end of the list.</summary>
        public BListViewItem AddLigne(T Donnee)
        {
            if (_Liste == null)
                _Liste = new List<T>();
            _Liste.Add(Donnee);
            BListViewItem item = _NouvelleLigne(Donnee);
            Items.Add(item);
            Items = Items;
            return item;
        }

        /// <summary>Names the size columns: a column with a size is shown, one without is hidden.</summary>
        public void AddTableColAdd(BColumnHeader[] Colonnes, string[] Tailles)
        {
            for (int i = 0; i < Colonnes.Length; i++)
            {
                string t = Tailles != null && i < Tailles.Length ? Tailles[i] : null;
                Colonnes[i].Text = t ?? "";
                if (string.IsNullOrEmpty(t))
                    Colonnes[i].Cacher();
                else
                    Colonnes[i].Montrer();
            }
        }

        private void _Remplir(ref BListViewItem IndexDeSelection, BListViewItemCollection ItemsTrie)
        {
            if (_Liste == null)
                return;
            if (Action != null)
                Action(_Liste);
            foreach (T d in _Liste)
            {
                bool afficher = true;
                if (ControleLigneParLigne != null)
                    ControleLigneParLigne(_Liste, d, ref afficher);
                if (!afficher)
                    continue;
                BListViewItem item = _NouvelleLigne(d);
                ItemsTrie.Add(item);
                if (_ASelectionner != null && (_ASelectionner.Equals(item.data[Columns.Count].donnee) || _ASelectionner.Equals(d)))
                    IndexDeSelection = item;
            }
        }
    }

    /// <summary>A list of (text, value) pairs: the columns show the text, the value is the row's object.</summary>
    public partial class BrowseMemKeyValue : BrowseMem<Tuple<string, object>>
    {
        public BrowseMemKeyValue()
        {
            AppelLigneParLigne += delegate(List<Tuple<string, object>> Liste, Tuple<string, object> Donnee, BListViewItem Ligne)
            {
                for (int i = 0; i < Columns.Count; i++)
                    Ligne.data[i].donnee = Donnee.Item1;
                Ligne.data[Columns.Count].donnee = Donnee.Item2;
            };
        }
    }
}
