// Additions for 015 to the replacement of the product's Parametre library (not in this repository).
namespace Parametre
{
    public partial class ParamsComportement
    {
        /// <summary>Usage des niveaux 1 à 4 de la classification (-1 : non utilisé).</summary>
        public int UNiveau1, UNiveau2, UNiveau3, UNiveau4;
    }
}
