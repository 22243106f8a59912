// Replaces the product's piu_iCatalog library (not in this repository): namespaces that 007's files import and use nothing from yet.
namespace piu_iCatalog.TableFiles { internal static partial class Marqueur { } }
namespace piu_iCatalog.PrestaShop.PrestaShopMapping { internal static partial class Marqueur { } }
namespace piu_iCatalog.PrestaShopCommun { internal static partial class Marqueur { } }
