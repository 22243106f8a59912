using System;
using global::PlugIns;
using global::RepGestionBase;
using Tests.RepGestionBase;
using Xunit;

namespace Tests.lansaVex
{
    /// <summary>Job of 006: the CRM export cron task (TacheSplio) is a licensed feature; with no licence the service does not run it.</summary>
    public class LansaVexJobs
    {
        [Fact]
        public void SplioTaskIsRegisteredButTheServiceNeedsTheLicence()
        {
            PluginManager Manager = new PluginManager();
            Manager.LookForPlugins(AppDomain.CurrentDomain.BaseDirectory, "*.dll", true, null, true);
            PluginEntry Entree = Manager.GetAllEntries().Find(e => e is PluginCronTache && e.PlugType == typeof(global::lansaVex.TacheSplio));
            Assert.NotNull(Entree);
            ReplicationDaemon Daemon = new ReplicationDaemon(Db.Pool);
            Assert.Empty(Manager.GetEntriesByType(typeof(PluginCronTache), Daemon.Licence).FindAll(e => e == Entree));
        }
    }
}
