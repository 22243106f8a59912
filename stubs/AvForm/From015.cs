// Additions for 015 to the replacement of the product's AvForm library (not in this repository).
namespace AvForm
{
    public partial class VForm
    {
        /// <summary>Passe le focus au contrôle suivant de la fenêtre, comme la touche Tab.</summary>
        public bool ProcessTabKey() { return ProcessTabKey(true); }
    }
}
