// Namespaces of 018 that the pairing list imports; it uses none of their types.
namespace Parametrage.SaisieEtendues { internal static partial class Marqueur { } }
namespace Parametrage.SaisieEtendues.ReplacementCreation.ProcessusExecution { internal static partial class Marqueur { } }
