// Namespace that 018's pairing list imports; it uses none of its types.
namespace RepGestionBase.Types { internal static partial class Marqueur { } }
