// Replaces the product's GestionBase library (not in this repository): the records that its lists write.
namespace GestionBase
{
    /// <summary>Les enregistrements écrits par les listes (BrowseClassWrites).</summary>
    public partial class ClassWrite
    {
        /// <summary>Un enregistrement écrit par une liste.</summary>
        public partial interface ITClassWrite
        {
        }
    }
}
