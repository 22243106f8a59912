// Additions for 014 to the replacement of the product's Filters library (not in this repository): the filters of the documents' label sheets.
namespace Filters
{
    public partial class UserFilterComponent
    {
        /// <summary>Enregistre les filtres des éditions sur les tables des articles (magasin, marque, modèle, format d'étiquettes).</summary>
        public void AddBuiltinCategories()
        {
            Register("Magasin", "magasin.no_magasin", "magasin");
            Register("Marque", "marque.no_marque", "marque");
            Register("Modele", "modele.no_modele", "modele");
            Register("Etiquettes", "modele.no_etiquette", "etiquette");
        }
    }
}
