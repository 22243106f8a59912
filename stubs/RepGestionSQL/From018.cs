// Additions for 018 to the replacement of the product's RepGestionSQL library: a namespace the pairing list imports (none of its types is used).
namespace RepGestionSQL.WrapperSQLM { internal static partial class Marqueur { } }
