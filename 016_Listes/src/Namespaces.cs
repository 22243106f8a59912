// Sub-namespaces of Listes that callers import (using Listes.Querys; ...) without taking a type from
// them: each holds one internal marker so that the namespace exists in the assembly.
namespace Listes.Querys { internal static class Marqueur { } }
namespace Listes.basics { internal static class Marqueur { } }
namespace Listes.Data { internal static class Marqueur { } }
namespace Listes.IGestionSql { internal static class Marqueur { } }
namespace Listes.Common { internal static class Marqueur { } }
