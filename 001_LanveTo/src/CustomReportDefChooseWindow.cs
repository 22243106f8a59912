/*
 * Lets the user pick a stored parameter definition from a list, or import one from an XML file.
 * Importing reads the file and turns its content into a MetierDefinitions through
 * ExtractFromContent. A Traitment then either saves it as a new entry or, if the user agrees,
 * overwrites the stored definition with the same UID, and the list is reloaded once the save
 * succeeds. Selecting builds an identifier from the chosen row and closes the window with OK, and
 * the caller reads it through SelectedUID.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Browse;
using DesignProgress;
using LoadResources;
using logger;
using RepMetier;
using TemplateObjet;
using norteRo.Metier.BaseSetup;

namespace LanveTo
{
    public partial class CustomReportDefChooseWindow : AvForm.VForm
    {
        private string _SelectedUID;

        public string SelectedUID
        {
            get { return _SelectedUID; }
            // The list is only regenerated while the window is shown, so setting the value before
            // display does not query it.
            set { _SelectedUID = value; if (Visible) browse1.GeneListe(); }
        }

        public CustomReportDefChooseWindow()
        {
            InitializeComponent();
        }

        private void vButtonTemplateCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ExtractFromContent(string content, ref MetierDefinitions def)
        {
            MetierDefinitions.FileDescriptor desc = MetierDefinitions.ResolveFileDescription(content);
            // An empty UID means the content holds no usable definition, and def is set to null
            // even if the caller passed an existing object.
            if (desc.UID != "")
            {
                // An existing def is refilled in place, which is how ImportFromFile overwrites the
                // loaded definition in memory before saving it.
                if (def == null)
                    def = new MetierDefinitions();
                def.SetDefinitionsCategory(desc.Category);
                def.SetDefinitionsDef(content);
                def.SetDefinitionsEnabled(true);
                def.SetDefinitionsLibelle(desc.Libelle);
                def.SetDefinitionsPath(desc.Path);
                def.SetDefinitionsUID(desc.UID);
                def.SetDefinitionsRevision(desc.Revision);
                def.SetDefinitionsSelector(desc.Selector);
            }
            else
                def = null;
        }

        private void ImportFromFile(string filename)
        {
            string contents = null;
            using (StreamReader inputStream = new StreamReader(filename))
            {
                contents = inputStream.ReadToEnd();
            }
            MetierDefinitions propo = null;
            ExtractFromContent(contents, ref propo);
            // This throw happens before any processing starts, so the Import click handler catches
            // and logs it.
            if (propo == null)
                throw new System.Exception(LoadPack.Translate("Le fichier spécifié ne contient aucun paramétrage compatible Rensaren"));
            
            MetierDefinitions existingDef = null;
            new Traitment()
                .OnDo(delegate(Traitment src, ProgressStats stats)
                {
                    existingDef = MetierDefinitions.LoadFromDefinitions(new LienSGBDM.ContexteFrontEnd(src), propo.GetDefinitionsUID());
                    // When a definition with the same UID already exists, it is only refilled
                    // here; nothing is saved until the user confirms in OnEnd.
                    if (!existingDef.IsCreation())
                    {
                        ExtractFromContent(contents, ref existingDef);
                    }
                    else
                    {
                        propo.Sauvegarde(new LienSGBDM.ContexteFrontEnd(src));
                    }
                })
                .OnEnd(delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
                {
                    if (Error == null)
                    {
                        // The user is only asked about overwriting after the first processing has
                        // finished without error; if it failed, nothing else happens.
                        if (!(existingDef).IsCreation())
                        {
                            if (MessageBox.Show(LoadPack.Translate("Les paramètres que vous essayez d'importer sont déjà présents dans votre base. \nSouhaitez-vous les écraser avec la nouvelle définition ?"),
                                                LoadPack.Translate("Attention"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                new Traitment()
                                    .OnDo(delegate(Traitment src2, ProgressStats stats2)
                                    {
                                        // The confirmed overwrite runs as a second, separate
                                        // Traitment, and the list reloads only if this save
                                        // succeeds.
                                        existingDef.Sauvegarde(new LienSGBDM.ContexteFrontEnd(src2), false);
                                    })
                                    .OnEnd(delegate(Traitment Source2, Exception Error2, ref bool ExceptionHandled2)
                                    {
                                        // si pas d'exception : recharger la liste pour prendre en compte le nouveau parametrage
                                        if (Error2 == null)
                                        {
                                            browse1.GeneListe();
                                        }
                                    })
                                    .BeginExecute(this);
                            }
                        }
                        else
                            browse1.GeneListe();
                    }
                })
                .BeginExecute(this);
        }

        private void vButtonTemplateImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog fdlg = new OpenFileDialog();
            fdlg.DefaultExt = "xml";
            fdlg.Filter = "Fichier de paramétrage (*.xml)|";
            fdlg.RestoreDirectory = true;
            fdlg.Title = "Importer des paramétrages";
            if (fdlg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    ImportFromFile(fdlg.FileName);
                }
                catch (Exception ex)
                {
                    // Errors are logged rather than shown, so a file with no compatible definition
                    // gives the user no message.
                    ULog.AppLog.Error(ex);
                }
            }
        }

        private void vButtonTemplateSelect_Click(object sender, EventArgs e)
        {
            string selectedDefUID = null;
            if (browse1.SelectValide())
            {
                // The identifier joins the first two custom data values of the selected row with a
                // slash, for example "x" and "y" give "x/y".
                selectedDefUID = Convert.ToString(this.browse1.GetCustomData(this.browse1.Selected, 0)) + "/" + 
                    Convert.ToString(this.browse1.GetCustomData(this.browse1.Selected, 1));
            }
            // The field is written directly, bypassing the setter's list reload, and the window
            // closes with OK even when nothing valid is selected, in which case SelectedUID is
            // null.
            _SelectedUID = selectedDefUID;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
