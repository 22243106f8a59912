// Addition for 009 to the replacement of the product's Parametre library (not in this repository): size grid settings and the default currency.
namespace Parametre
{
    public partial class ParamsComportement
    {
        /// <summary>Nombre de tailles d'une grille de tailles.</summary>
        public int NombreMaxTaille = 20;
        /// <summary>Largeur d'une colonne de taille.</summary>
        public int TailleDefaut = 40;
        /// <summary>Monnaie par défaut (no_monnaies), "" si aucune.</summary>
        public string MonnaieDefaut = "";
    }
}
