// Additions for 005 to the replacement of the product's Parametre library: the user's slideshow settings.
namespace Parametre
{
    public partial class ParamsComportement
    {
        /// <summary>Les diaporamas réglés « selon l'utilisateur » sont modifiables.</summary>
        public bool DiaporamaModificationEnLigne = true;
        /// <summary>Temps d'affichage d'une photo, en secondes.</summary>
        public int DiaporamaDefaultSlideTime = 2;
        /// <summary>Plus grand côté, en pixels, d'une photo ajoutée (0 : sans limite).</summary>
        public int DiaporamaInsertPhotoMaxSize = 1024;
    }
}
