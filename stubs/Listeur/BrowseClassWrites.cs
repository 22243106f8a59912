// Replaces the product's Listeur library (not in this repository): a list whose rows carry the records they show.
namespace Listeur
{
    /// <summary>Liste d'enregistrements (GestionBase.ClassWrite) : chaque ligne garde le sien après ses colonnes.</summary>
    public partial class BrowseClassWrites : Listes.ListeAvecBouton
    {
    }
}
