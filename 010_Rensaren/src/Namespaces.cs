// Namespaces of product libraries not in this repository (Scripting) that formRensaren imports without using anything from them,
// and RepClient's messaging namespace, which formRensaren names by its last part (RepMessaging.RepServerInfos...).
global using RepMessaging = RepClient.RepMessaging;

namespace Scripting { internal static class Marqueur { } }
