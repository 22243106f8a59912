// Replaces the product's DesignProgress library (not in this repository): long jobs shown with a progress window.
namespace DesignProgress
{
    /// <summary>Un traitement long ; les parties qui l'emploient ajoutent ses membres.</summary>
    public partial class Traitment
    {
    }
}
