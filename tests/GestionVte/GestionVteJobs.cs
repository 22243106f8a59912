using System;
using System.Reflection;
using System.Windows.Forms;
using LienSGBDM;
using norteRo.Metier.Vente;
using TemplateObjet;
using Tests.LanveTo;
using Xunit;

namespace Tests.GestionVte
{
    // 012's voucher window (CreationBons) in a real window (xvfb-run), saving through the service of Tests.LanveTo.ServiceFixture.
    public class GestionVteJobs : IClassFixture<ServiceFixture>
    {
        static T Champ<T>(object o, string nom)
        {
            return (T)o.GetType().GetField(nom, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        // Fills the window as a user does, then presses OK; true once the window closed (the save ran).
        static bool Valide(Form f, decimal Montant, bool Pourcentage, TType_Bon Type, string Libelle)
        {
            f.Show();
            Application.DoEvents();
            Champ<RadioButton>(f, "vRPourcentage").Checked = Pourcentage;
            Champ<NumericUpDown>(f, Pourcentage ? "s100" : "vMontant").Value = Montant;
            Champ<ComboBox>(f, "vtypeBon").SelectedItem = Type;
            Champ<TextBox>(f, "vlibelle").Text = Libelle;
            Champ<AvTextBox.AvRechFile>(f, "vMonnaies").NextGenChoix = 16384;
            f.GetType().GetMethod("vOk_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty });
            for (int i = 0; i < 200 && f.Visible; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
            return !f.Visible;
        }

        static Form Fenetre()
        {
            return (Form)Activator.CreateInstance(Type.GetType("GestionVte.Bons.CreationBons, GestionVte", true), true);
        }

        [Fact]
        public void CreationBons_SavesAVoucher_ThatReadsBack()
        {
            Form f = Fenetre();
            Assert.True(Valide(f, 25m, false, TType_Bon.BON_CADEAU, "Bon test 012"));
            string no = (string)f.GetType().GetMethod("GetActiveReference").Invoke(f, null);
            Assert.False(string.IsNullOrEmpty(no));

            MetierBon lu = MetierBon.LoadFromBon(new ContexteFrontEnd(new ProgressTraitment()), Convert.ToInt64(no));
            Assert.Equal(25m, lu.GetBonMontant());
            Assert.Equal(TType_Bon.BON_CADEAU, lu.GetBonTypeBon());
            Assert.Equal("Bon test 012", lu.GetBonLibelle());
            global::Tests.RepGestionBase.Db.RelireNumeros("code", "bon");
        }

        [Fact]
        public void CreationBons_PercentageOnlyForDebitVouchers_OtherwiseNothingSaved()
        {
            Form f = Fenetre();
            Assert.False(Valide(f, 10m, true, TType_Bon.BON_CADEAU, "Bon refusé 012"));
            Assert.Equal(0, Jobs.Sql("SELECT count(*) FROM bon WHERE libelle = 'Bon refusé 012'"));
            f.Close();
        }
    }
}
