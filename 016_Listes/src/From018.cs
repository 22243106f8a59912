namespace Listes
{
    public partial class ListeAvecBouton
    {
        /// <summary>Droit (IOLicence.CSTRights) demandé pour modifier la liste.</summary>
        public System.Enum Rights { get; set; }
    }
}
