// Namespace of the product's RepClient library (not in this repository) that 015's files import without using anything from it.
namespace RepClient.Lecture { internal static partial class Marqueur { } }
