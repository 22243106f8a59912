// Namespace of the product's ralrifen_iCatalog library (not in this repository) that 021's IReception imports without using anything from it.
namespace ralrifen_iCatalog.Catalog { internal static partial class Marqueur { } }
