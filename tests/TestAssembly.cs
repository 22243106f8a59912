// The client tests share one link to the service (SGBDM.Replicateur): test classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
// Several services write to the one base of the tests (the consoles the tests start are other processes): before each
// test, the engine of this process reads its internal numbers and codes again from the base.
[assembly: Tests.NumerosRelus]

namespace System.Runtime.CompilerServices { [AttributeUsage(AttributeTargets.Method)] internal sealed class ModuleInitializerAttribute : Attribute { } }

namespace Tests
{
    internal static class Demarrage
    {
        // Windows Forms of Mono draws the visual styles (VisualStyleRenderer, which 003's photo blocks paint with) through
        // GTK only when MONO_VISUAL_STYLES says so; set before any window, as the client is run (README).
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void StylesVisuels()
        {
            if (string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("MONO_VISUAL_STYLES")))
                System.Environment.SetEnvironmentVariable("MONO_VISUAL_STYLES", "gtkplus");
        }
    }
}

namespace Tests
{
    internal sealed class NumerosRelusAttribute : Xunit.Sdk.BeforeAfterTestAttribute
    {
        public override void Before(System.Reflection.MethodInfo methodUnderTest)
        {
            global::RepGestionBase.Replication.Instructions.AppeleMoiApresRestauration();
        }
    }
}
