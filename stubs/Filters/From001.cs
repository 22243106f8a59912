// Additions for 001 to the replacement of the product's Filters library: a filter's values chosen one by one (all excluded, then some included) and the component's selection-changed notice.
using System;
using System.Collections.Generic;
using Filters.Extractor;

namespace Filters.Extractor
{
    public partial class Filter
    {
        private bool _ExcluTout;
        /// <summary>Toutes les valeurs sont exclues sauf celles incluses (ExcludeAll).</summary>
        public bool ExcluTout { get { return _ExcluTout; } }

        /// <summary>Forme sous laquelle le filtre est enregistré.</summary>
        public FilterMode SaveMode = FilterMode.Include;

        /// <summary>Included (0) si la valeur passe le filtre, Exclude (1) si elle en est exclue.</summary>
        public FilterMode this[string Valeur]
        {
            get
            {
                FilterMode m;
                if (Datas.TryGetValue(Valeur, out m)) return m == FilterMode.Exclude ? FilterMode.Exclude : FilterMode.Included;
                return _ExcluTout ? FilterMode.Exclude : FilterMode.Included;
            }
        }

        /// <summary>Exclut toutes les valeurs ; celles incluses ensuite passent seules.</summary>
        public void ExcludeAll()
        {
            Datas.Clear();
            _ExcluTout = true;
        }
    }
}

namespace Filters
{
    public static partial class FilterExtensions
    {
        /// <summary>Le filtre nommé, créé vide s'il n'existe pas.</summary>
        public static Filter GetOrCreateFilter(this Dictionary<string, Filter> Filtres, string Nom)
        {
            Filter f;
            if (!Filtres.TryGetValue(Nom, out f))
                Filtres[Nom] = f = new Filter { Name = Nom };
            return f;
        }
    }

    public partial class FilterComponent
    {
        private int _Modifications;
        private bool _Modifie;

        /// <summary>La sélection des filtres a changé (une fois par lot entre BeginSelectionChanged et EndSelectionChanged).</summary>
        public event EventHandler SelectionChanged;

        public void Include(string Nom, string Valeur)
        {
            RAWFilter.GetOrCreateFilter(Nom).Datas[Valeur] = Filter.FilterMode.Include;
            _Changement();
        }

        /// <summary>Exclut toutes les valeurs du filtre Nom (celles incluses ensuite passent seules).</summary>
        public void ExcludeAll(string Nom)
        {
            RAWFilter.GetOrCreateFilter(Nom).ExcludeAll();
            _Changement();
        }

        /// <summary>Les valeurs des filtres ont été changées directement (Datas) : ceux qui suivent la sélection en sont avertis.</summary>
        public void Invalidate() { _Changement(); }

        public void BeginSelectionChanged() { _Modifications++; }

        public void EndSelectionChanged()
        {
            if (--_Modifications == 0 && _Modifie) _Changement();
        }

        private void _Changement()
        {
            _Modifie = _Modifications > 0;
            if (!_Modifie && SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
        }
    }
}
