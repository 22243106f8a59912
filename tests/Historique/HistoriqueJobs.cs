/*
 * Two tests share the logged-in service fixture. The first loads the plug-ins found in the
 * program's folder and picks the one entry whose type is HistoGeneraux. It then checks that
 * entry's menu title and rights, opens its window, clicks the template button and waits until
 * VReporter reports a launch from that window. The second feeds an ArgsHistorique panel unreadable
 * text and then valid XML, and compares what the panel saves.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using global::Historique;
using global::PlugIns;
using LienSGBDM.Impressions;
using Tests.LanveTo;
using Xunit;

namespace Tests.Historique
{
    // 013 in the client: its plug-in loaded from the program's folder, the "Historiques généraux" entry opening its
    // window and launching the report; the settings panel of the history cron task.
    public class HistoriqueJobs : IClassFixture<ServiceFixture>
    {
        [Fact]
        public void GeneralHistoryEntryOpensItsWindowAndLaunchesTheReport()
        {
            PluginManager Manager = new PluginManager();
            Manager.LookForPlugins(AppDomain.CurrentDomain.BaseDirectory, "*.dll", true, null, true);
            // Single throws when no loaded plug-in declares HistoGeneraux or when several do, so a
            // duplicated assembly in the folder fails the test here.
            PluginEntry Entree = Manager.GetAllEntries().Single(e => e.PlugType == typeof(HistoGeneraux));
            Assert.Equal("&Analyses|Historiques généraux", Entree.Title);
            Assert.Equal(new[] { IOLicence.CSTRights.Macro_HistoriqueGeneraux }, Entree.NeededRights);
            using (var F = (HistoGeneraux)Entree.Launch())
            {
                object Lance = null;
                EventHandler Ev = (s, e) => Lance = s;
                // Launched is static, so the handler is removed in finally; otherwise later tests
                // would keep writing into this closure.
                VReporter.Launched += Ev;
                try
                {
                    ((Button)F.Controls.Find("vButtonTemplateEdit", true)[0]).PerformClick();
                    Jobs.Pump(() => Lance != null);
                }
                finally { VReporter.Launched -= Ev; }
                Assert.Same(F, Lance);
                Assert.NotNull(VReporter.LastFormater);
            }
        }

        [Fact]
        public void CronSettingsPanelKeepsItsValuesAndFallsBackToDefaultsOnBadXml()
        {
            var Panel = new ArgsHistorique();
            Panel.LoadFromString("pas du xml");
            // After unreadable input the panel must save exactly the XML of a fresh
            // CronArgsHistorique.
            Assert.Equal(new piu_Historique.CronArgsHistorique().ToXml(), Panel.SaveToString());

            var Args = new piu_Historique.CronArgsHistorique { TypeDeRecolte = piu_Historique.TypeDeRecolte.Taille, HPermanent = true };
            Panel.LoadFromString(Args.ToXml());
            var Relu = piu_Historique.CronArgsHistorique.LoadFromXML(Panel.SaveToString());
            Assert.Equal(piu_Historique.TypeDeRecolte.Taille, Relu.TypeDeRecolte);
            Assert.True(Relu.HPermanent);
        }
    }
}
