// Additions for 003 to the replacement of the product's Filters library: a value excluded from a filter, a component emptied of its filters, tables that a component leaves out of its conditions.
namespace Filters
{
    public partial class FilterComponent
    {
        /// <summary>Exclut la valeur Valeur du filtre Nom.</summary>
        public void Exclude(string Nom, string Valeur)
        {
            RAWFilter.GetOrCreateFilter(Nom).Datas[Valeur] = Extractor.Filter.FilterMode.Exclude;
            _Changement();
        }

        /// <summary>Oublie tous les filtres (ceux du composant et de ses sous-composants).</summary>
        public void ResetFilter() { _Vider(); }

        /// <summary>Les filtres sur ces tables (leur table de numéros) ne s'appliquent pas à la requête.</summary>
        public void FixExcludeTable(params string[] Tables)
        {
            System.Collections.Generic.List<string> noms = new System.Collections.Generic.List<string>();
            foreach (System.Collections.Generic.KeyValuePair<string, FilterDefinition> d in _Definitions)
                if (System.Array.IndexOf(Tables, d.Value.Category.ExtractInfos.MappageTable) >= 0) noms.Add(d.Key);
            AddImpossibleExtraction(noms.ToArray());
        }
    }
}
