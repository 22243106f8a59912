using System.ComponentModel;

namespace Parametrage.Controls.Afficheur
{
    /// <summary>
    /// Type d'affichage dans l'afficheur de ligne client
    /// </summary>
    public enum TypeAffichage
    {
        /// <summary>
        /// A gauche
        /// </summary>
        [Description("A gauche")]
        Gauche = 0,
        /// <summary>
        /// A droite
        /// </summary>
        [Description("A droite")]
        Droite = 1,
        /// <summary>
        /// Au centre
        /// </summary>
        [Description("Au centre")]
        Centrer = 2,
        /// <summary>
        /// Défilement vers la droite
        /// </summary>
        [Description("Défilement vers la droite")]
        DDroit = 3,
        /// <summary>
        /// Défilement vers la gauche
        /// </summary>
        [Description("Défilement vers la gauche")]
        DGauche = 4,
        [Description("Aller-retour vers la gauche")]
        ARGauche = 5,
        [Description("Aller-retour vers la droite")]
        ARDroite = 6,
        [Description("Affichage direct")]
        Direct = 7
    }
}
