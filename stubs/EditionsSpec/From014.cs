// Namespace of the settings part (018_Parametrage) that 014's PlancheGenerator imports without using anything from it; 014 does not reference that plug-in.
namespace Parametrage { internal static partial class Marqueur { } }
