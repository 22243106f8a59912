using System.Linq;
using System.Windows.Forms;
using global::Parametrage;
using global::Parametrage.Controls;
using norteRo.Metier.Mouvement;
using TemplateObjet.ParamsControl.TypeParametre;
using TemplateRecord.Block;
using TemplateRecord.Block.BlockParametre;
using Tests.LanveTo;
using Xunit;

namespace Tests.Parametrage
{
    // The default rounding of a markdown plan, edited in 018's OArrondi as 012's PlanSolde opens it (an option block of the
    // plan's window over a MetierSolde, shown on creation), saved with the plan, read back when the plan is opened again.
    public class ArrondiJobs : IClassFixture<ServiceFixture>
    {
        class Plan : FormBlock<MetierSolde>
        {
            public readonly OArrondi Arrondi = new OArrondi();
            public Plan()
            {
                BlockParametre parametre = new BlockParametre { TitreEnCreation = "Plan", TytreEnModification = "Plan" };
                parametre.ListBlock.Add(new ParametreIBlock(Arrondi, "&Arrondi par défaut", "", "MetroArrondis", 32, true, true, false, true));
                SetBlockParametre(parametre);
                EvCreationMetierTraitement += (sender, e) => e.Metier = MetierSolde.CreateSolde(e.ContexteMetier);
                EvLoadMetier += (sender, e) => e.Metier = MetierSolde.LoadFromSoldeEntete(e.ContexteMetier, e.No_Reference);
            }
        }

        [Fact]
        public void RoundingOptionsAreEditedSavedWithThePlanAndReadBack()
        {
            ParametrageJobs.ChargePlugins();
            using (var F = new Plan())
            {
                F.LoadData(null);
                Jobs.Pump(() => F.Metier != null && F.Arrondi.Parent != null);
                var Controle = Jobs.Champ<ControlArrondi>(F.Arrondi, "controlArrondi1");
                // A bound added through the control's create button.
                Jobs.Champ<VegaControl.Templates.VButtonTemplate>(Controle, "vOk").PerformClick();
                Jobs.Pump(() => Application.OpenForms.OfType<FromBornArrondi>().Any());
                var Borne = Application.OpenForms.OfType<FromBornArrondi>().First();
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
        }
    }
}
