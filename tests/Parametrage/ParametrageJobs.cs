/*
 * Tests the settings plug-in end to end. Every plug-in DLL in the test folder is loaded into the
 * default plug-in manager, and their settings are registered into a fresh set. The settings editor
 * opened from its menu entry is then driven, and the stored value is read back through a separate
 * load. The option editors are checked to store a value before their change callback runs, and a
 * theme is round-tripped through a temporary XML file. ChargePlugins replaces the shared static
 * set, so the tests that use the loaded settings call it first.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using global::Parametrage;
using global::Parametrage.Controls;
using global::PlugIns;
using piu_Systeme.Parametre;
using TemplateObjet.ParamsControl;
using Tests.LanveTo;
using Xunit;

namespace Tests.Parametrage
{
    // 018 in the client: its plug-in loaded from the program's folder, its menu entry opening the settings editor,
    // which shows the settings the loaded plug-ins register and saves one; the theme written to a file and read back.
    public class ParametrageJobs : IClassFixture<ServiceFixture>
    {
        /// <summary>
        /// The plug-in scan runs before SetParamsList so the new set is filled from the plug-ins
        /// just found. A new ParamsSet replaces whatever an earlier test left in the static, and
        /// the same instance is returned so callers can pass it to Lit.
        /// </summary>
        internal static ParamsSet ChargePlugins()
        {
            PluginManager.DefaultManager.LookForPlugins(AppDomain.CurrentDomain.BaseDirectory, "*.dll", true, null, true);
            Parametre.Params.Set = new ParamsSet();
            PluginManager.DefaultManager.SetParamsList(Parametre.Params.Set);
            return Parametre.Params.Set;
        }

        /// <summary>
        /// Builds a new MetierParametre over every location, so a value checked through it comes
        /// from a fresh load and not from an editor's fields.
        /// </summary>
        static MetierParametre Lit(ParamsSet Set)
        {
            return MetierParametre.LoadFromMagasinProfil(new LienSGBDM.ContexteFrontEnd(new DesignProgress.Traitment()), null, Set, new MetierParametre.ParamLocationParam(ParamLocation.All), "", "");
        }

        [Fact]
        public void MenuEntryOpensTheSettingsEditorWhichShowsTheRegisteredSettingsAndSavesOne()
        {
            ParamsSet Set = ChargePlugins();
            // Single throws when no entry, or more than one, has WinParams as its type, so a
            // missing or duplicate registration fails here.
            PluginEntry Entree = PluginManager.DefaultManager.GetAllEntries().Single(e => e.PlugType == typeof(WinParams));
            Assert.Equal("&Utilitaires|&Paramètres...", Entree.Title);
            // Removing the stored row first means the final assertion can only pass on the value
            // this save writes, not one left by an earlier run.
            Jobs.Sql("DELETE FROM params_global WHERE params_key = 'ToolBarSize'");
            using (var F = (WinParams)Entree.Launch())
            {
                AvForm.WindowsManager.Manager.SetMainWindow(F);
                // The window loads the settings the database keeps when it is shown (WinParams_Shown), the toolbar's among them.
                var Editeur = Jobs.Champ<ParamsUsers>(F, "ParamsUsers");
                var Liste = Jobs.Champ<ListView>(Editeur, "listViewMainCategory");
                // A lambda because the list is filled after the window is shown; FirstOrDefault
                // yields null until the category holding ToolBarSize is listed, which the next
                // wait relies on.
                Func<CategoryTreeItem> Rubrique = () => Liste.Items.Cast<ListViewItem>().Select(i => (CategoryTreeItem)i.Tag).FirstOrDefault(r => r.AllParams.Any(p => p.Name == "ToolBarSize"));
                Jobs.Pump(() => Rubrique() != null);
                Editeur.GetControls(Rubrique());
                var Champs = Jobs.Champ<System.Collections.Generic.Dictionary<string, CParam>>(Editeur, "ObjetsGraphiques");
                Assert.Contains("ToolBarCompo", Champs.Keys);
                Champs["ToolBarSize"].ParamValue = AvForm.PluginMenuEntry.IconSize.TresGrande;
                // The save happens inside the using block, before the window is disposed; the
                // check after it reads through Lit rather than the editor.
                Editeur.SaveParams(new DesignProgress.Traitment());
            }
            Assert.Equal(AvForm.PluginMenuEntry.IconSize.TresGrande, Lit(Set).GetValue("ToolBarSize"));
        }

        // A setting's editor stores the new value before it calls the settings window's change handler: a box ticked, the
        // entries of a list ticked (sorted or not).
        [Fact]
        public void EditorsStoreTheNewValueBeforeTheChangeHandlerRuns()
        {
            // Two choices for the list editors, so ticking them all gives a value that differs
            // from their empty default.
            object[] Jours = { DayOfWeek.Monday, DayOfWeek.Friday };
            var Set = new ParamsSet();
            Set.Params.Add(new Param("Test", "TestCase", "Case", ParamType.Bool, false, ParamLocation.Magasin, ""));
            Set.Params.Add(new Param("Test", "TestJours", "Jours", ParamType.MultiValues, "", ParamLocation.Magasin, "", Jours));
            Set.Params.Add(new Param("Test", "TestJoursTries", "Jours", ParamType.SortedMultiValues, "", ParamLocation.Magasin, "", Jours));
            var Metier = new MetierParametre(null, Set, new MetierParametre.ParamLocationParam(ParamLocation.All), "", "", true);
            foreach (Param Def in Set.Params)
            {
                var Bloc = new Panel();
                // Each editor gets its own empty dictionary.
                CParam Champ = CParam.GetCParam(Def, Metier, new System.Collections.Generic.Dictionary<string, CParam>());
                object Vu = null;
                int TabIndex = 0;
                // The delegate copies ParamValue at the moment the change handler fires. If an
                // editor stored its value only after calling it, Vu would keep the old value and
                // the last assertion would fail.
                Champ.ConstructControl(Bloc, null, ref TabIndex, 0, delegate { Vu = Champ.ParamValue; }, true);
                // The input is expected as the first child of the first control ConstructControl
                // added to the panel.
                Control Saisie = Bloc.Controls[0].Controls[0];
                if (Saisie is CheckBox)
                    ((CheckBox)Saisie).Checked = true;
                else
                {
                    var Liste = Jobs.Champ<global::Listes.BListView>(Saisie, "bListView1");
                    Liste.CocheTout(Liste.Columns[0], 1);
                }
                // The defaults are false and an empty string, so this shows the tick reached
                // ParamValue.
                Assert.NotEqual(Def.Defaut, Champ.ParamValue);
                Assert.Equal(Champ.ParamValue, Vu);
            }
        }

        [Fact]
        public void ThemeIsExportedToAFileAndImportedBack()
        {
            ParamsSet Set = ChargePlugins();
            var Metier = Lit(Set);
            // The instance the test changes is made the current user's settings before the theme
            // is built from and applied to the current values.
            Parametre.CurrentUser.Params = Metier;
            Metier.SetValue("EcritureLinecolor3", System.Drawing.Color.Red);
            string Fichier = Path.GetTempFileName();
            using (XmlWriter Xml = XmlWriter.Create(Fichier))
                ThemeFileContent.CreateWithCurrent().WriteXml(Xml);

            // Red is exported and Blue is set afterwards, so only a value restored from the file
            // can make the final check pass.
            Metier.SetValue("EcritureLinecolor3", System.Drawing.Color.Blue);
            var Theme = new ThemeFileContent();
            using (XmlReader Xml = XmlReader.Create(Fichier))
                Theme.ReadXml(Xml);
            Theme.ApplyToCurrent();
            Assert.Equal(System.Drawing.Color.Red, Metier.GetValue("EcritureLinecolor3"));
            // The temporary file is deleted only when the assertions before it pass.
            File.Delete(Fichier);
        }
    }
}
