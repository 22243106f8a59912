using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using AvForm;
using norteRo.Metier.Vente;
using PlugIns;
using TemplateObjet;
using Tests.LanveTo;
using Xunit;

namespace Tests.GestionVte
{
    // 012's plug-in loaded by the PluginManager from bin/, its windows opened by their menu entries (xvfb-run),
    // reading and saving through the service of Tests.LanveTo.ServiceFixture.
    public class GestionVteJobs : IClassFixture<ServiceFixture>
    {
        internal static T Champ<T>(object o, string nom)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(nom, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, nom);
        }

        internal static void Appelle(object o, string methode, params object[] args)
        {
            o.GetType().GetMethod(methode, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, args);
        }

        internal static PluginMenuEntry Entree(string Fin)
        {
            PluginManager m = new PluginManager();
            m.LookForPlugins(AppDomain.CurrentDomain.BaseDirectory, "*.dll", true, null, true);
            return m.GetAllEntries().OfType<PluginMenuEntry>().Single(e => e.Title.EndsWith(Fin));
        }

        internal static T Fenetre<T>() where T : Form
        {
            T f = null;
            Jobs.Pump(() => (f = Application.OpenForms.OfType<T>().LastOrDefault()) != null);
            return f;
        }

        internal static Form Fenetre(string Type)
        {
            Form f = null;
            Jobs.Pump(() => (f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.GetType().FullName == Type || (x.Controls.Count > 0 && x.Controls[0].GetType().FullName == Type))) != null);
            return f;
        }

        [Fact]
        public void Bons_CreatedFromTheList_Modified_PrintedOnTheTicketPort()
        {
            string[] ports = Tests.ImpressionDirect.ImpressionDirectJobs.Ports();
            string libelle = "Bon 012 " + Guid.NewGuid().ToString("N").Substring(0, 6);
            Form liste = (Form)Entree("&Ventes|&Bons").Launch();
            Browse.Browse browse = Champ<Browse.Browse>(liste, "browse1");

            // Created from the list's button, in the window the list opens (CreationBons).
            Champ<Button>(liste, "vCreer").PerformClick();
            Form creation = Fenetre("GestionVte.Bons.CreationBons");
            Champ<NumericUpDown>(creation, "vMontant").Value = 25m;
            Champ<ComboBox>(creation, "vtypeBon").SelectedItem = TType_Bon.BON_CADEAU;
            Champ<TextBox>(creation, "vlibelle").Text = libelle;
            Champ<AvTextBox.AvRechFile>(creation, "vMonnaies").NextGenChoix = 16384;
            Appelle(creation, "vOk_Click", null, EventArgs.Empty);
            Jobs.Pump(() => !creation.Visible);
            long no = Jobs.Sql("SELECT no_bon FROM bon WHERE libelle = @p0", libelle);
            Assert.Equal(25, Jobs.Sql("SELECT montant::int FROM bon WHERE no_bon = @p0", no));
            Jobs.Pump(() => Enumerable.Range(0, browse.Items.Count).Any(i => Convert.ToString(browse.GetChampDeReference(i)) == no.ToString()));

            // Modified in the list's record window (ModifBons).
            browse.Selected = Enumerable.Range(0, browse.Items.Count).First(i => Convert.ToString(browse.GetChampDeReference(i)) == no.ToString());
            Champ<Button>(liste, "vModif").PerformClick();
            Form modif = Fenetre("GestionVte.Bons.ModifBons");
            object record = modif.Controls.Cast<Control>().First(c => c.GetType().Name == "ModifBons");
            TextBox vlibelle = Champ<TextBox>(record, "vlibelle");
            Jobs.Pump(() => vlibelle.Text == libelle);
            vlibelle.Text = libelle + " modifié";
            Appelle(record, "Valider");
            Jobs.Pump(() => Jobs.Sql("SELECT count(*) FROM bon WHERE no_bon = @p0 AND libelle = @p1", no, libelle + " modifié") == 1);

            // Printed on the ticket printer: the voucher's code under its barcode, then marked printed.
            string code = Convert.ToString(global::Tests.RepGestionBase.Db.Scalar("SELECT c.code FROM bon AS b JOIN code AS c USING (no_code) WHERE b.no_bon = @p0", no)).Trim();
            browse.Selected = Enumerable.Range(0, browse.Items.Count).First(i => Convert.ToString(browse.GetChampDeReference(i)) == no.ToString());
            Appelle(liste, "vEdition_Click", null, EventArgs.Empty);
            Jobs.Pump(() => (Jobs.Sql("SELECT flag FROM bon WHERE no_bon = @p0", no) & 1) == 1);
            string ticket = Encoding.GetEncoding(850).GetString(File.ReadAllBytes(ports[0]));
            Assert.Contains("BON_CADEAU\n", ticket);
            Assert.Contains(libelle + " modifié\n", ticket);
            Assert.Contains("\x1D" + "k\x02" + code.PadLeft(13, '0') + "\0", ticket);
            Assert.EndsWith("\x1D" + "VB\0", ticket);
            liste.Close();
            global::Tests.RepGestionBase.Db.RelireNumeros("code", "bon");
        }

        [Fact]
        public void ClaviersTactiles_AKeyboardsKeysSaved_ThenReadBackInItsWindow()
        {
            string nom = "Clavier 012 " + Guid.NewGuid().ToString("N").Substring(0, 6);
            Form liste = (Form)Entree("Claviers &tactiles").Launch();
            Champ<Button>(liste, "vButtonCreate").PerformClick();
            Form f = Fenetre("GestionVte.Tactile.ParamsTactile");
            object record = f.Controls.Cast<Control>().First(c => c.GetType().Name == "ParamsTactile");
            Champ<TextBox>(record, "vNomclaviers").Text = nom;
            Appelle(record, "vCreer_Click", null, EventArgs.Empty);
            Champ<TextBox>(record, "vNom").Text = "Espèces";
            Champ<TextBox>(record, "vCommandKey").Text = "ES{Tab}";
            Appelle(record, "modification");
            Appelle(record, "Valider");
            Jobs.Pump(() => Jobs.Sql("SELECT count(*) FROM clavierstactile WHERE libelle = @p0", nom) == 1);
            string xml = Convert.ToString(global::Tests.RepGestionBase.Db.Scalar("SELECT donnees FROM clavierstactile WHERE libelle = @p0", nom));
            Assert.Contains("Espèces", xml);
            Assert.Contains("ES{Tab}", xml);

            // Read back: the keyboard opened from the list shows its key.
            Browse.Browse browse = Champ<Browse.Browse>(liste, "browse");
            long no = Jobs.Sql("SELECT no_clavierstactile FROM clavierstactile WHERE libelle = @p0", nom);
            Jobs.Pump(() => Enumerable.Range(0, browse.Items.Count).Any(i => Convert.ToString(browse.GetChampDeReference(i)) == no.ToString()));
            browse.Selected = Enumerable.Range(0, browse.Items.Count).First(i => Convert.ToString(browse.GetChampDeReference(i)) == no.ToString());
            Champ<Button>(liste, "vButtonModify").PerformClick();
            Form g = null;
            Jobs.Pump(() => (g = Application.OpenForms.Cast<Form>().LastOrDefault(x => x != f && x.Controls.Count > 0 && x.Controls[0].GetType().Name == "ParamsTactile")) != null);
            object relu = g.Controls.Cast<Control>().First(c => c.GetType().Name == "ParamsTactile");
            global::Listes.ListeAvecBouton touches = Champ<global::Listes.ListeAvecBouton>(relu, "ListeBouton");
            Jobs.Pump(() => Champ<TextBox>(relu, "vNomclaviers").Text == nom && touches.Items.Count == 1);
            Assert.Equal("Espèces", Convert.ToString(touches.Items[0].data[0].donnee));
            g.Close();
            liste.Close();
        }
    }
}