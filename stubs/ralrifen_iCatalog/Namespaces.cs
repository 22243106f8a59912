// Replaces the product's ralrifen_iCatalog library (not in this repository): namespaces that 007's and 021's files import and use nothing from.
namespace ralrifen_iCatalog.GestionCdes { internal static partial class Marqueur { } }
