// 006's own test project (src/TestsUnitaire) calls the CRM client classes.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("TestsUnitaire")]
