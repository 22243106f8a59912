using System.ComponentModel;

namespace Parametrage.Controls.Afficheur
{
    /// <summary>
    /// Type de gestion des lignes dans l'afficheur
    /// </summary>
    public enum TypeGestionLigne
    {
        /// <summary>
        /// Gestion des lignes une par une
        /// </summary>
        [Description("Gestion des lignes une par une")]
        UneAUne = 0,
        /// <summary>
        /// Défilement vers le bas
        /// </summary>
        [Description("Défilement vers le bas")]
        DBas = 1,
        /// <summary>
        /// Défilement vers le haut
        /// </summary>
        [Description("Défilement vers le haut")]
        DHaut = 2,
        [Description("Lignes en alternance")]
        Alternatif = 3
    }
}
