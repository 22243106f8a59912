// Namespace of the product's report designer library (not in this repository) that 012's files import without using anything from it.
namespace MReportDesigner { internal static partial class Marqueur { } }
