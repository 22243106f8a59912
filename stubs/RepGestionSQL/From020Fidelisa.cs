// Additions for 020_norteRo (the Fidelisa task) to the replacement of the product's RepGestionSQL library (not in this repository): a namespace that the task imports without using anything from it.
namespace RepGestionSQL.Reader { internal static partial class Marqueur { } }
