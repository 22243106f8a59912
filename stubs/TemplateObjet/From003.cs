// Additions for 003 to the replacement of the product's TemplateObjet library: a ratio shown as a percentage.
using System.Globalization;

namespace TemplateObjet
{
    /// <summary>Rapport (0,25) montré en pourcentage (« 25,0 % ») ; un rapport qui n'est pas un nombre ne montre rien.</summary>
    public partial struct TPourcent
    {
        public readonly double Valeur;
        public TPourcent(double Valeur) { this.Valeur = Valeur; }
        public override string ToString() { return double.IsNaN(Valeur) || double.IsInfinity(Valeur) ? "" : Valeur.ToString("p1", CultureInfo.CurrentCulture); }
    }
}
