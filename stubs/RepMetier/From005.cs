// Additions for 005 to the replacement of the product's RepMetier library: the reading state of a business object.
namespace RepMetier
{
    public partial class CMetier
    {
        /// <summary>Etat de lecture : lecture commencée, données binaires (images...) lues.</summary>
        [System.Flags]
        public enum SqlPCState { CMP_NONE = 0, CMP_READING = 1, CMP_READING_BINARY = 2 }
    }
}
