using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using global::Parametrage;
using global::Parametrage.Controls;
using norteRo.Metier.Mouvement;
using TemplateObjet.ParamsControl.TypeParametre;
using TemplateRecord.Block;
using TemplateRecord.Block.BlockParametre;
using PlugIns;
using Tests.LanveTo;
using Xunit;

namespace Tests.Parametrage
{
    // The default rounding of a markdown plan, edited in 018's OArrondi, an option block of 012's PlanSolde (a new plan created
    // from the list of the entry "Ventes|Soldes"), saved with the plan, read back when the plan's window reads it again.
    public class ArrondiJobs : IClassFixture<ServiceFixture>
    {
        [Fact]
        public void RoundingOptionsAreEditedSavedWithThePlanAndReadBack()
        {
            ParametrageJobs.ChargePlugins();
            var Liste = (Form)PluginManager.DefaultManager.GetAllEntries().OfType<AvForm.PluginMenuEntry>().Single(e => e.Title.EndsWith("S&oldes")).Launch();
            Jobs.Champ<VegaControl.VButton>(Liste, "vButtonCreate").PerformClick();
            global::GestionVte.Solde.PlanSolde F = null;
            Jobs.Pump(() => (F = Application.OpenForms.OfType<global::GestionVte.Solde.PlanSolde>().LastOrDefault()) != null && F.Metier != null);
            using (F)
            {
                // The rounding's option block, shown as its button in the plan's header shows it (the replacement draws no option buttons).
                var Option = Jobs.Champ<ParametreIBlock>(F, "_Mass").OptionBlock.Single(o => o.Block is OArrondi);
                typeof(FormBlockBase).GetMethod("Montre", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(F, new object[] { new BlockParametre.ParametreIBlock[] { Option } });
                var Arrondi = (OArrondi)Option.Block;
                Jobs.Pump(() => Arrondi.Parent != null);
                var Controle = Jobs.Champ<ControlArrondi>(Arrondi, "controlArrondi1");
                // A bound added through the control's create button.
                Jobs.Champ<VegaControl.Templates.VButtonTemplate>(Controle, "vOk").PerformClick();
                Jobs.Pump(() => Application.OpenForms.OfType<FromBornArrondi>().Any());
                var Borne = Application.OpenForms.OfType<FromBornArrondi>().First();
                // The rounding step's down arrow at its minimum keeps the minimum.
                var Pas = Jobs.Champ<VegaControl.VNumericUpDown>(Borne, "vNRound1");
                Pas.Value = Pas.Minimum;
                Pas.DownButton();
                Assert.Equal(Pas.Minimum, Pas.Value);
                Jobs.Champ<VegaControl.VNumericUpDown>(Borne, "vNBorne").Value = 20;
                Jobs.Champ<VegaControl.AvComboBoxEnum>(Borne, "vCType").SelectedIndex = (int)BorneArrondi.TypeArrondi.Superieur;
                Jobs.Champ<VegaControl.Templates.VButtonTemplate>(Borne, "vOk").PerformClick();
                Jobs.Pump(() => !Borne.Visible && Controle.Arrondi.BorneArrondis.Count == 1);

                // What 012's header block (BEnteteSolde) gives the plan: its label, its shops.
                F.Metier.SetSoldeEnteteLibelle("Plan arrondi");
                F.Metier.GetMagasins();
                MetierSolde Cree = F.Metier;
                Arrondi Saisi = Controle.Arrondi;
                F.Valider();
                // Once saved, the window reads the plan again: the block shows the rounding read from the base.
                Jobs.Pump(() => F.Metier != Cree && F.Metier != null && Controle.Arrondi != Saisi && Controle.Arrondi.BorneArrondis.Count == 1);
                Assert.Contains("BorneArrondi", (string)LienSGBDM.SGBDM.Replicateur.Select(new TemplateObjet.ProgressTraitment(), "SELECT typearrondi FROM soldeentete WHERE no_soldeentete = @p0", F.Metier.GetSoldeEnteteNo_SoldeEntete()).Rows[0][0]);
                Assert.Equal(20, Controle.Arrondi.BorneArrondis[0].BorneInferieur);
                Assert.Equal(BorneArrondi.TypeArrondi.Superieur, Controle.Arrondi.BorneArrondis[0].TArrondi);
            }
            Liste.Close();
        }
    }
}
