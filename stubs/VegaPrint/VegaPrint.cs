// Namespaces of product libraries not in this repository (VegaPrint, iStock, AppsResources, TemplateOfficeInterfaces) that 007's files
// import without using anything from them.
namespace VegaPrint { internal static partial class Marqueur { } }
namespace iStock { internal static partial class Marqueur { } }
namespace AppsResources { internal static partial class Marqueur { } }
namespace TemplateOfficeInterfaces { internal static partial class Marqueur { } }
