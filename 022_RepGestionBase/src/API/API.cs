// The service's API namespace (018's token planner, 021's photo task import it); the HTTP methods that the service publishes in it stand beside 023 (stubs/RepDaemon).
namespace RepGestionBase.API { internal static partial class Marqueur { } }
