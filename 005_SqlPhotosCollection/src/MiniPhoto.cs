using System;
using System.ComponentModel;
using DesignProgress;

namespace SqlPhotosCollection.MiniPhoto
{
    /// <summary>
    /// Liens entre les fenêtres qui montrent les photos d'un article : l'article affiché change, une séquence a été sauvée.
    /// </summary>
    public static class MiniPhoto
    {
        /// <summary>Se produit quand l'article (critmod) dont on montre les photos change.</summary>
        public static event EventHandler<EventArgsNewCritmod> EvNewCritmod;

        /// <summary>Se produit quand la séquence de photos d'un article a été sauvée (No_Reference : le critmod).</summary>
        public static event EventHandler<EventArgsSequencePhoto> EvSqlSauve;

        public static void ChangePhotos(string No_Critmod)
        {
            if (EvNewCritmod != null)
                EvNewCritmod(null, new EventArgsNewCritmod(No_Critmod));
        }

        internal static void OnEvSqlSauve(object sender, EventArgsSequencePhoto e)
        {
            if (EvSqlSauve != null)
                EvSqlSauve(sender, e);
        }
    }

    /// <summary>
    /// Diaporama des photos d'un article (critmod) : après sa sauvegarde, les autres fenêtres qui montrent cet article en sont averties.
    /// </summary>
    public class DiaporamaModele : Diaporama
    {
        /// <summary>Les photos sont celles du modèle : l'hôte les donne à tous ses critères.</summary>
        [Category("Comportement"), Browsable(true), DefaultValue(false)]
        public bool PhotoModele { get; set; }

        /// <summary>
        /// Annonce la séquence sauvée (e, donné par DiaporamaSqlSauve) comme celle de l'article No_Critmod, puis appelle Fin.
        /// </summary>
        public void SauvegardePhoto(EventArgsSequencePhoto e, string No_Critmod, Traitment.TraitmentCompleteEventHandler Fin)
        {
            bool ExceptionHandled = false;
            MiniPhoto.OnEvSqlSauve(this, new EventArgsSequencePhoto(e.No_SequencePhoto, No_Critmod));
            if (Fin != null)
                Fin(null, null, ref ExceptionHandled);
        }
    }
}
