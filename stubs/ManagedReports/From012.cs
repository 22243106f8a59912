// Namespaces of product libraries (not in this repository) that 012's files import without using anything from them: the report designer,
// reports, and libraries and namespaces that no part holds.
namespace MReportDesigner { internal static partial class Marqueur { } }
namespace Reports { internal static partial class Marqueur { } }
namespace CommonSNMBD { internal static partial class Marqueur { } }
namespace LGPLV3_CSharp.MetierBase.Lib { internal static partial class Marqueur { } }
namespace MetierBase.Lib.Common.Persistante { internal static partial class Marqueur { } }
namespace MetierBase.Lib.Translation { internal static partial class Marqueur { } }
namespace piu_ViewModel.Lib.SpecApp { internal static partial class Marqueur { } }
namespace norteRo.Menugu { internal static partial class Marqueur { } }
namespace norteRo.Metier.Stock { internal static partial class Marqueur { } }
namespace RepGestionBase.Dal { internal static partial class Marqueur { } }
namespace LienSGBDM.Sql { internal static partial class Marqueur { } }
namespace TemplateObjet.RequestSql { internal static partial class Marqueur { } }
namespace TemplateObjet.Parametrage { internal static partial class Marqueur { } }
namespace GestionBase.ExtractData.Fields { internal static partial class Marqueur { } }
namespace GestionBase.ExtractData.Restrictions { internal static partial class Marqueur { } }
namespace VegaControl.ParamsControl.Undo { internal static partial class Marqueur { } }
namespace DesignProgress.Pages { internal static partial class Marqueur { } }
namespace ExtractionWindow.PlugIn { internal static partial class Marqueur { } }
namespace SelectionUniversel.Definition { internal static partial class Marqueur { } }
namespace Filters.FilterBlocks { internal static partial class Marqueur { } }
namespace Templates.Libelles { internal static partial class Marqueur { } }
