/*
 * Registers the sales module's menu entries and supplies the touch-keyboard list window, which can
 * export one keyboard as an XML file. PluginParametrage gives the host a name, a priority and
 * entries; each entry links a translated label or "|"-separated menu path to a form type and
 * rights constants. BrowseTactile fills five display cells for each key row. ClaviersTactile lists
 * the clavierstactile table. Its export button is enabled only when the list has items. Clicking
 * it with a valid selection opens a save dialog, and confirming that dialog starts a treatment
 * that reads the selected row's stored XML and writes it to the chosen file.
 */
using System;
using AvForm;
using IOLicence;
using LienSGBDM;
using LoadResources;
using PlugIns;

namespace GestionVte
{

    public class PluginParametrage : Plugin
    {
        protected override string GetName()
        {
            return "GestionVte";
        }

        protected override PluginEntry[] GetEntries()
        {

            // Menu levels are joined with "|", so PathVente + PathRemisEnBanque + an item label
            // nests that item two levels below the translated sales menu.
            string PathVente = LoadPack.Translate("&Ventes") + "|";
            string PathRemisEnBanque = LoadPack.Translate("&Remises en banques") + "|";

            return new PluginEntry[]
            {
                new VFormPluginEntry("", PathVente + LoadPack.Translate("&Bons"), "", typeof (GestionVte.Bons.ListeBon), CSTRights.RTTNouv, CSTRights.RTTModif),
                new VFormPluginEntry("", PathVente + LoadPack.Translate("S&oldes"), "", typeof (GestionVte.Solde.ListeSolde), CSTRights.tarifsConditionnels, CSTRights.tarifsConditionnelsSupp),
                new VFormPluginEntry("", PathVente + LoadPack.Translate("&Lots, ventes quantitatives et promotions par ensembles"), "", typeof (Lot.GestionLot), CSTRights.PromosTyped, CSTRights.PromostypeSupp),
                new VFormPluginEntry("", LoadPack.Translate("&Base de travail") + "|" + LoadPack.Translate("&Matériels") + "|" + LoadPack.Translate("Claviers &tactiles"), "", typeof (Tactile.ClaviersTactile), CSTRights.ToucheTactil),
                new PluginSelectModele(LoadPack.Translate("Lots, ventes quantitatives et promotions"), typeof (Lot.GestionLot), CSTRights.PromosTyped, CSTRights.PromostypeSupp),
                new PluginSelectModele(LoadPack.Translate("Gestion des soldes"), typeof (Solde.ListeSolde), CSTRights.tarifsConditionnelsSupp),
                new VFormPluginEntry("", PathVente + PathRemisEnBanque + LoadPack.Translate("&Remises en banques"), "", typeof (RemiseBanque.SaisieRemiseBanque), CSTRights.RemiseEnBanque, CSTRights.AccesRemiseBanque),
                new VFormPluginEntry("", PathVente + PathRemisEnBanque + LoadPack.Translate("Liste des remises en ban&ques"), "", typeof (RemiseBanque.ParamRemiseBanque), CSTRights.AccesListeNoEditGenerale, CSTRights.ListeRemisesBanque)

            };
        }

        protected override int GetPriority()
        {
            return 5000;
        }
    }
}

namespace GestionVte.Tactile
{

    #region BrowseTactile

    sealed internal class BrowseTactile : Listes.BrowseMem<GestionVte.Tactile.ToucheTactile>
    {
        public BrowseTactile()
            : base()
        {
            // The handler is attached in the constructor, so every row built by the base list goes
            // through pligne.
            this.AppelLigneParLigne += new TAppelLigneParLigne(pligne);
        }

        /// <summary>
        /// Cells 0 to 4 hold name, size, button text, text alignment and image alignment; the enum
        /// values are displayed through EnumDescription.ReturnDescription.
        /// </summary>
        public void pligne(System.Collections.Generic.List<GestionVte.Tactile.ToucheTactile> ToucheTactiles, GestionVte.Tactile.ToucheTactile ToucheTactile, Listes.BListViewItem Ligne)
        {
            Ligne.data[0].donnee = ToucheTactile.Nom;
            Ligne.data[1].donnee = TemplateObjet.EnumDescription.ReturnDescription(ToucheTactile.Taille);
            Ligne.data[2].donnee = ToucheTactile.TextBouton;
            Ligne.data[3].donnee = TemplateObjet.EnumDescription.ReturnDescription(ToucheTactile.AlignementText);
            Ligne.data[4].donnee = TemplateObjet.EnumDescription.ReturnDescription(ToucheTactile.AlignementImage);
        }
    }

    #endregion

    #region ClaviersTactile

    sealed internal class ClaviersTactile : Templates.ManagingWindow
    {
        private System.ComponentModel.IContainer components;
        private Browse.BrowseColumnHeader browseColumnHeader1;
        private VegaControl.VButton vExportation;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;

        public ClaviersTactile()
        {
            InitializeComponent();
        }

        private void vExportation_Click(object sender, EventArgs e)
        {
            // This only shows the dialog; the export itself runs in the FileOk handler, and
            // nothing opens without a valid selection.
            if (this.browse.SelectValide())
            {
                saveFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                saveFileDialog1.ShowDialog(this);
            }
        }

        private void browse_ApresConstructionListe(object sender, Listes.EventBrowseArgs e)
        {
            // An empty list disables export, so it cannot start with no row listed.
            if (e.Items.Count == 0) this.vExportation.Enabled = false;
            else this.vExportation.Enabled = true;
        }

        private void saveFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            string File = saveFileDialog1.FileName;
            DesignProgress.Traitment ExportationToseave = new DesignProgress.Traitment();
            ExportationToseave.TraitmentProc += delegate(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
            {
                // Single quotes in the reference key are doubled to keep it a valid SQL literal;
                // the key column matches the browse's SqlChampDeReference.
                RepGestionSQL.SQLDirectReader ExportConfie = new RepGestionSQL.SQLDirectReader(SGBDM.ListeConnexions, string.Format("SELECT donnees, libelle FROM clavierstactile WHERE no_clavierstactile = '{0}'", Convert.ToString(this.browse.ChampDeReference).Replace("'", "''")));
                ExportConfie.DatasTraitment += (Reader, SqlDataResult) =>
                {
                    // Only the first returned row is used; with no row, no file is written.
                    if (SqlDataResult.DataReader.Read())
                    {
                        Reader.CancelCheck();
                        var Souches = new GestionVte.Tactile.ToucheTactilesXML();
                        // A parse failure is swallowed and keeps the empty instance created above,
                        // and a null result is replaced below, so a file is still written, holding
                        // an empty key set.
                        try
                        {
                            Souches = TemplateObjet.SerializableXml<GestionVte.Tactile.ToucheTactilesXML>.LoadFromXML(SqlDataResult.DataReader.GetString(0));
                        }
                        catch
                        {

                        }

                        if (Souches == null)
                        {
                            Souches = new GestionVte.Tactile.ToucheTactilesXML();
                        }
                        Souches.SaveToXmlFile(File);
                    }
                };
                ExportConfie.Execute(Source);
            };
            // The treatment body above runs only once this call starts it, with this window passed
            // as its owner.
            ExportationToseave.BeginExecute(this);
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Binds the browse to clavierstactile keyed by no_clavierstactile, with one "Nom" column
        /// on libelle and ParamsTactile as its edit form, and wires the export button and the save
        /// dialog's FileOk.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.browseColumnHeader1 = new Browse.BrowseColumnHeader();
            this.vExportation = new VegaControl.VButton();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.vPictureBox)).BeginInit();
            this.vTabControl.SuspendLayout();
            this.vTabPageMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // vSeparator1
            // 
            this.vToolTip.SetToolTip(this.vSeparator1, "");
            // 
            // vSeparator2
            // 
            this.vToolTip.SetToolTip(this.vSeparator2, "");
            // 
            // vLabelTxt
            // 
            this.vLabelTxt.Text = "Gestion des claviers tactiles de caisse.";
            this.vToolTip.SetToolTip(this.vLabelTxt, "");
            // 
            // vButtonClose
            // 
            this.vToolTip.SetToolTip(this.vButtonClose, "Ferme la fenêtre");
            // 
            // vButtonSelect
            // 
            this.vToolTip.SetToolTip(this.vButtonSelect, "Sélectionne l'élément");
            // 
            // vButtonCreate
            // 
            this.vToolTip.SetToolTip(this.vButtonCreate, "Crée un nouvel enregistrement");
            // 
            // vButtonModify
            // 
            this.vToolTip.SetToolTip(this.vButtonModify, "Modifie l\'enregistrement actuellement sélectionné");
            // 
            // vButtonDelete
            // 
            this.vToolTip.SetToolTip(this.vButtonDelete, "Supprime l\'enregistrement actuellement sélectionné");
            // 
            // vPictureBox
            // 
            this.vPictureBox.ImageFromIconPack = "paramClaviers";
            this.vToolTip.SetToolTip(this.vPictureBox, "");
            // 
            // vTabControl
            // 
            this.vToolTip.SetToolTip(this.vTabControl, "");
            // 
            // vTabPageMain
            // 
            this.vToolTip.SetToolTip(this.vTabPageMain, "");
            // 
            // browse
            // 
            this.browse.Columns.AddRange(new Listes.BColumnHeader[] {
            this.browseColumnHeader1});
            this.browse.Rights = IOLicence.CSTRights.ToucheTactil;
            this.browse.SqlAddTable = "clavierstactile";
            this.browse.SqlChampDeReference = "no_clavierstactile";
            this.browse.GuidBrowse = "{29C168F1-023B-43B2-9F0F-D245CFD0149A}";
            this.browse.TailleHeader = 20;
            this.browse.Tailleligne = 18;
            this.browse.TailleSupHeader = 20;
            this.vToolTip.SetToolTip(this.browse, "");
            this.browse.TypeFormSaisie = "GestionVte.Tactile.ParamsTactile,GestionVte";
            this.browse.ApresConstructionListe += new Listes.EventBrowse(this.browse_ApresConstructionListe);
            // 
            // browseColumnHeader1
            // 
            this.browseColumnHeader1.ChampSQL = "libelle";
            this.browseColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader1.ColForeColor = System.Drawing.Color.Black;
            this.browseColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.browseColumnHeader1.IconPackImg = null;
            this.browseColumnHeader1.ListView = this.browse;
            this.browseColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.browseColumnHeader1.PosIndex = 0;
            this.browseColumnHeader1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader1.Text = "Nom";
            this.browseColumnHeader1.Width = 403;
            // 
            // vExportation
            // 
            this.vExportation.IconSize = 32;
            this.vExportation.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vExportation.ImageFromIconPack = "export";
            this.vExportation.Location = new System.Drawing.Point(123, 55);
            this.vExportation.MultiLineLabel = true;
            this.vExportation.Name = "vExportation";
            this.vExportation.Size = new System.Drawing.Size(95, 22);
            this.vExportation.TabIndex = 9;
            this.vExportation.Text = "&Exportation";
            this.vToolTip.SetToolTip(this.vExportation, "");
            this.vExportation.UseVisualStyleBackColor = true;
            this.vExportation.Click += new System.EventHandler(this.vExportation_Click);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "Xml";
            this.saveFileDialog1.FileName = "Clavier Tactil.Xml";
            this.saveFileDialog1.Filter = "Fichier Xml|*.Xml";
            this.saveFileDialog1.RestoreDirectory = true;
            this.saveFileDialog1.Title = "Dossier d\'exportation";
            this.saveFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog1_FileOk);
            // 
            // ClaviersTactile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(448, 286);
            this.Controls.Add(this.vExportation);
            this.Intro = "Gestion des claviers tactiles de caisse.";
            this.Name = "ClaviersTactile";
            this.Picture = "paramClaviers";
            this.Text = "Claviers tactiles";
            this.vToolTip.SetToolTip(this, "");
            this.Controls.SetChildIndex(this.vSeparator2, 0);
            this.Controls.SetChildIndex(this.vButtonClose, 0);
            this.Controls.SetChildIndex(this.vButtonSelect, 0);
            this.Controls.SetChildIndex(this.vButtonCreate, 0);
            this.Controls.SetChildIndex(this.vButtonModify, 0);
            this.Controls.SetChildIndex(this.vButtonDelete, 0);
            this.Controls.SetChildIndex(this.vLabelTxt, 0);
            this.Controls.SetChildIndex(this.vPictureBox, 0);
            this.Controls.SetChildIndex(this.vSeparator1, 0);
            this.Controls.SetChildIndex(this.vTabControl, 0);
            this.Controls.SetChildIndex(this.vExportation, 0);
            ((System.ComponentModel.ISupportInitialize)(this.vPictureBox)).EndInit();
            this.vTabControl.ResumeLayout(false);
            this.vTabPageMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }

    #endregion
}
