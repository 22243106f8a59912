using System.ComponentModel;

namespace GestionVte.Tactile
{
    /// <summary>
    /// Each value is a single distinct bit, so several positions fit in one int with bitwise OR.
    /// Rows are a factor of 16 apart: TopLeft 1, MiddleLeft 16, BottomLeft 256. Shifting left by 4
    /// moves down one row. There is no Flags attribute, so ToString does not name combinations.
    /// </summary>
    public enum Alignement
    {
        /// <summary>
        /// Bouton de navigation tout à gauche et en haut
        /// </summary>
        [Description("En haut et à gauche")]
        TopLeft = 1,

        /// <summary>
        /// Bouton de navigation centré en haut
        /// </summary>
        [Description("En haut et au centre")]
        TopCenter = 2,

        /// <summary>
        /// Bouton de navigation tout à droite et en haut
        /// </summary>
        [Description("En haut et à droite")]
        TopRight = 4,

        /// <summary>
        /// Bouton de navigation
        /// </summary>
        [Description("Au centre et à gauche")]
        MiddleLeft = 16,

        /// <summary>
        /// Bouton de navigation
        /// </summary>
        [Description("Au centre")]
        MiddleCenter = 32,

        /// <summary>
        /// Bouton de navigation
        /// </summary>
        [Description("Au centre et à droite")]
        MiddleRight = 64,

       /// <summary>
        /// Bouton de navigation en bas à gauche
        /// </summary>
        [Description("En bas et à gauche")]
        BottomLeft = 256,

        /// <summary>
        /// Bouton de navigation
        /// </summary>
        [Description("En bas et au centre")]
        BottomCenter = 512,

       /// <summary>
        /// Bouton de navigation
        /// </summary>
        [Description("En bas et à droite")]
        BottomRight = 1024,
    }
}
