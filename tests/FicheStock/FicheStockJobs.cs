using System;
using System.Linq;
using global::PlugIns;
using Xunit;

namespace Tests.FicheStock
{
    public class FicheStockJobs
    {
        /// <summary>Le plug-in de la fiche stock se charge avec les autres plug-ins du dossier, comme au démarrage du client.</summary>
        [Fact]
        public void PluginLoadsFromTheClientFolder()
        {
            PluginManager Manager = new PluginManager();
            Manager.LookForPlugins(AppDomain.CurrentDomain.BaseDirectory, "*.dll", true, null, true);
            Plugin Dev = Manager.Single(p => p.GetType() == typeof(global::FicheStock.PluginInfosDev));
            Assert.Equal("AnalysesDev", Dev.PluginName);
            Assert.Empty(Dev);
        }
    }
}
