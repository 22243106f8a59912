// Additions for 007_iCatalog to the replacement of the product's DesignProgress library (not in this repository): a follow-up run only when the work ended without error.
namespace DesignProgress
{
    public partial class Traitment
    {
        public Traitment OnNoError(System.Action<Traitment> Suite)
        {
            TraitmentComplete += delegate (Traitment Source, System.Exception Error, ref bool ExceptionHandled) { if (Error == null) Suite(Source); };
            return this;
        }
    }
}
