// Namespaces of product libraries not in this repository (VegaPrint, iStock, AppsResources, TemplateOfficeInterfaces, ...) that 007's files
// import without using anything from them.
namespace VegaPrint { internal static partial class Marqueur { } }
namespace iStock { internal static partial class Marqueur { } }
namespace AppsResources { internal static partial class Marqueur { } }
namespace TemplateOfficeInterfaces { internal static partial class Marqueur { } }
namespace PostgreSql { internal static partial class Marqueur { } }
namespace VWin9x { internal static partial class Marqueur { } }
namespace VDossier { internal static partial class Marqueur { } }
namespace PortBase { internal static partial class Marqueur { } }
namespace PortMetier.Commun { internal static partial class Marqueur { } }
namespace CommonTools { internal static partial class Marqueur { } }
namespace VegaModel { internal static partial class Marqueur { } }
namespace AvForms { internal static partial class Marqueur { } }
namespace norteRo.GestionStocks { internal static partial class Marqueur { } }
namespace RepGestionBase.GestionForms { internal static partial class Marqueur { } }
namespace RepGestionBase.Chargement { internal static partial class Marqueur { } }
namespace RepGestionSQL.SQLString { internal static partial class Marqueur { } }
namespace LienSGBDM.Update { internal static partial class Marqueur { } }
namespace Templates.Record { internal static partial class Marqueur { } }
namespace iCatalog.ManageAdmin { internal static partial class Marqueur { } }
namespace iCatalog.ManageBordereau { internal static partial class Marqueur { } }
namespace iCatalog.ToutLeReste.Clients { internal static partial class Marqueur { } }
