// Additions for 012 to the replacement of the product's Filters library (not in this repository): the categories that apply to the filtered query.
using System.Collections.Generic;
using Filters.Extractor;

namespace Filters
{
    /// <summary>Les filtres d'un composant, par nom.</summary>
    public partial class RawFilters : Dictionary<string, Filter>
    {
        /// <summary>Le filtre nommé, créé vide s'il n'existe pas.</summary>
        public Filter GetOrCreateFilter(string Nom) { return FilterExtensions.GetOrCreateFilter(this, Nom); }
    }

    public partial class FilterComponent
    {
        /// <summary>Seules ces catégories sont proposées (vide : toutes).</summary>
        public readonly List<string> IncludeId = new List<string>();

        /// <summary>Catégories enregistrées qui portent sur une table de la requête filtrée (et, si IncludeId en nomme, celles-là seules).</summary>
        public IEnumerable<ExtractCategory> GetPossiblesCategories()
        {
            Dictionary<string, string> tables = _Tables(_Query);
            foreach (FilterDefinition D in _Definitions.Values)
            {
                if (IncludeId.Count > 0 && !IncludeId.Contains(D.Category.ExtractInfos.Id)) continue;
                if (_Champ(D.Category.ExtractInfos, tables) != null) yield return D.Category;
            }
        }

        /// <summary>Le filtre de la catégorie s'il retient des valeurs, sinon null.</summary>
        public Filter GetRawFilter(string Id)
        {
            Filter f;
            return RAWFilter.TryGetValue(Id, out f) && (f.Datas.Count > 0 || f.ExcluTout) ? f : null;
        }

        /// <summary>Retire le filtre de la catégorie.</summary>
        public void Remove(string Id) { RAWFilter.Remove(Id); }
    }
}
