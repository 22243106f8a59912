// The project's own resources namespace (FicheNegatif imports it; no resource of it is read).
namespace FicheStock.Properties { internal static partial class Marqueur { } }
