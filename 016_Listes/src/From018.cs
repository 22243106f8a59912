namespace Listes
{
    public partial class ListeAvecBouton
    {
        /// <summary>Droit (IOLicence.CSTRights) demandé pour modifier la liste.</summary>
        public System.Enum Rights { get; set; }

        /// <summary>Lecture active : une liste remplie par AppelTraitement se lit dès qu'elle est créée à l'écran.</summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (ActiveLecture && AppelTraitement != null) GeneListe();
        }
    }
}
