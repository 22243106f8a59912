// Namespaces of product libraries not in this repository (AvPlugIn, AvFilters) that 001's files import without using anything from them.
namespace AvPlugIn { internal static partial class Marqueur { } }
namespace AvFilters.Renderers { internal static partial class Marqueur { } }
