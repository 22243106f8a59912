// Namespace of the product's PlugIns library (not in this repository) that 015's files import without using anything from it.
namespace PlugIns.data { internal static partial class Marqueur { } }
