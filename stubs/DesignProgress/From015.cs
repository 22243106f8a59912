// Additions for 015 to the replacement of the product's DesignProgress library (not in this repository).
namespace DesignProgress
{
    public partial class Traitment
    {
        /// <summary>Ferme la fenêtre d'avancement : ce remplaçant n'en montre pas, il n'y a rien à fermer.</summary>
        public void CloseProgressWindow() { }
    }
}
