// Additions for 010 to the replacement of the product's Filters library: the built-in filter categories, rebuilt once the plug-ins are loaded.
using System.Collections.Generic;

namespace Filters
{
    public partial class FilterComponent
    {
        /// <summary>Catégories de filtres de base (celles que RegisterAllFilters enregistre).</summary>
        public static readonly List<ExtractCategory> BuildinCategories = new List<ExtractCategory>();

        public static void ReconstructBuildinCategories()
        {
            FilterComponent C = new FilterComponent(null);
            C.RegisterAllFilters();
            lock (BuildinCategories)
            {
                BuildinCategories.Clear();
                foreach (FilterDefinition D in C._Definitions.Values) BuildinCategories.Add(D.Category);
            }
        }
    }
}
