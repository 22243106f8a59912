// Additions for 020_norteRo (mailing filters, stock alerts) to the replacement of the product's Filters library (not in this repository).
using Filters.Extractor;
using System.Collections.Generic;
using RepGestionSQL;
using TemplateObjet.ParamsControl;

namespace Filters.Extractor.Filters
{
    /// <summary>Prise en compte des lignes en quarantaine par un filtre.</summary>
    public enum QuarantineState { None = 0, NoQuarantine = 1, NotInQuarantine = NoQuarantine, Exclude = NoQuarantine, Excluded = NoQuarantine, Quarantine_no_display = NoQuarantine }
}

namespace Filters
{
    public partial class FilterComponent
    {
        public Extractor.Filters.QuarantineState IncludeQuarantineDatas;

        /// <summary>Requête filtrée (celle de FilterQuery), à compléter de « WHERE » et de SQLFilter.</summary>
        public string FilteredSQLQuery { get { return _Query; } }

        /// <summary>Le composant puis ses sous-composants, par rang.</summary>
        public Dictionary<string, FilterComponent> FilterComponents
        {
            get
            {
                Dictionary<string, FilterComponent> D = new Dictionary<string, FilterComponent> { { "0", this } };
                foreach (FilterComponent Sub in _SubComponents) D.Add(D.Count.ToString(), Sub);
                return D;
            }
        }

        /// <summary>Noms des catégories des filtres choisis, séparés par des virgules.</summary>
        public string GetLibelleCategoriesList(IParamsValues ParamsValues)
        {
            List<string> L = new List<string>();
            foreach (Filter F in RAWFilter.Values) if (F.Datas.Count > 0) L.Add(Contains(F.Name) ? this[F.Name].Category.Name : F.Name);
            return string.Join(", ", L);
        }
    }

    public partial class UserFilterComponent
    {
        public UserFilterComponent(ISqlConnectionsPool Pool, IParamsValues UserParams) : this(Pool, UserParams, "") { }
    }
}
