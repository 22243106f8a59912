// The project's own resources namespace (FicheNegatif imports it; no resource of it is read).
namespace FicheStock.Properties { internal static partial class Marqueur { } }
// Namespace of a product library (not in this repository) that AvListeCriteres imports; declared empty in this assembly, as 021 does,
// so that no shared assembly holds a global Common beside 021's Common alias in 011.
namespace Common { }
