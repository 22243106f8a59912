// Additions for 020_norteRo (Fidelisa import task) to the replacement of the product's logger library (not in this repository).
namespace logger
{
    public partial class NF525Audit
    {
        /// <summary>Importation de données d'un autre système (événement 140).</summary>
        public void Audit140_ImportationDonnees(string Texte, string Complement)
        {
            _Audit(140, Texte + (Complement == null ? "" : " (" + Complement + ")"));
        }
    }
}
