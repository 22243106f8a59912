using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Parametrage.Replication
{
    /// <summary>
    /// Classe contenant la configuration d'importation du schéma de réplication
    /// </summary>
    public class ConfigImportSchemaRep : AvForm.VForm
    {
        #region Constructeur
        /// <summary>
        /// Constructeur de la classe
        /// </summary>
        public ConfigImportSchemaRep()
        {
            // InitializeComponent must run first: it creates every control that the properties and
            // handlers read, and it attaches the closing check to ControlFermeture.
            InitializeComponent();
        }
        #endregion

        #region Méthode
        /// <summary>
        /// Méthode de vérification de la cohérence des données
        /// </summary>
        /// <returns>bool</returns>
        private bool CheckData()
        {
            bool noError = true;

            // The tests run in order, so at most one hotspot is raised: an empty path is reported
            // before the file-existence test is reached.
            if (vTextBoxPath.Text == string.Empty)
            {
                noError = false;
                // The numeric code passed with the text box separates this case from the
                // missing-file case below; the object is created only for its effect and is not
                // kept.
                new AvForm.VCtrlHotSpot(vTextBoxPath, 150994945);
            }
            else if (!System.IO.File.Exists(vTextBoxPath.Text))
            {
                noError = false;
                // Reached when a path was chosen but no file exists there any more, for example
                // because it was deleted after being selected.
                new AvForm.VCtrlHotSpot(vTextBoxPath, 150994948);
            }

            return noError;
        }
        #endregion

        #region Evennements
        /// <summary>
        /// Méthode de sélection du fichier à importer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void vButtonSelectPath_Click(object sender, EventArgs e)
        {
            // The dialog accepts only one existing .xml file; if the user cancels it, both the
            // text box and Path keep their previous values.
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Multiselect = false;
            fileDialog.Title = LoadResources.LoadPack.Translate("Selection du fichier à importer");
            fileDialog.Filter = "Fichier XML|*.xml";
            fileDialog.AddExtension = true;
            fileDialog.CheckFileExists = true;
            fileDialog.RestoreDirectory = true;

            if (fileDialog.ShowDialog(this) == DialogResult.OK)
            {
                vTextBoxPath.Text = fileDialog.FileName;
                // This is the only place that sets Path and the read-only text box, so the two
                // stay equal; CheckData tests the text box, while callers read Path.
                Path = fileDialog.FileName;
            }
        }

        /// <summary>
        /// Méthode de récupération d'événement de la fermeture de la fenêtre de configuration
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ConfigImportSchemaRep_ControlFermeture(object sender, FormClosingEventArgs e)
        {
            // Runs each time ControlFermeture is raised while this handler is attached; a false
            // result keeps the dialog open with the hotspot shown.
            if (!CheckData())
            {
                e.Cancel = true; //On annule la fermeture de la fênetre
            }
        }
        #endregion

        #region Propriétés
        /// <summary>
        /// Retourne le chemin du fichier à importer
        /// </summary>
        public string Path = string.Empty;

        /// <summary>
        /// Retourne si l'on importe les magasins
        /// </summary>
        public bool ImporterMagasins
        {
            get
            {
                // Checked by default, like the profile and replicator import boxes.
                return vCheckBoxMag.Checked;
            }
        }

        /// <summary>
        /// Retourne si l'on importe les profils
        /// </summary>
        public bool ImporterProfils
        {
            get
            {
                return vCheckBoxProfils.Checked;
            }
        }

        /// <summary>
        /// Retourne si l'on importe les services
        /// </summary>
        public bool ImporterServices
        {
            get
            {
                return vCheckBoxServices.Checked;
            }
        }

        /// <summary>
        /// Retourne si l'on supprime les réplicateurs
        /// </summary>
        public bool SupprimerServices
        {
            get
            {
                // Reads the box labelled "Supprimer les réplicateurs existants", which starts
                // unchecked like the profile deletion box.
                return vCheckBoxDelReps.Checked;
            }
        }

        /// <summary>
        /// Retourne si l'on supprime les profils
        /// </summary>
        public bool SupprimerProfils
        {
            get
            {
                return vCheckBoxDelProfils.Checked;
            }
        }
        #endregion

        #region Code généré par le Concepteur Windows Form
        /// <summary>
        /// Méthode de validation des paramètres sélectionnés
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void vButtonTemplateOK_Click(object sender, EventArgs e)
        {
            // Clicking OK only (re)attaches the closing check; it is detached first so that a
            // single copy stays attached, whatever InitializeComponent or earlier clicks did.
            ControlFermeture -= new FormClosingEventHandler(ConfigImportSchemaRep_ControlFermeture);
            ControlFermeture += new FormClosingEventHandler(ConfigImportSchemaRep_ControlFermeture);
        }

        /// <summary>
        /// Méthode d'annulation de la configuration
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void vButtonTemplateCancel_Click(object sender, EventArgs e)
        {
            // Detaching the check here lets a cancel, by the button or by Escape since it is the
            // form's CancelButton, close the dialog even when no valid file is chosen.
            ControlFermeture -= new FormClosingEventHandler(ConfigImportSchemaRep_ControlFermeture);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Standard designer pattern: components is disposed only on an explicit Dispose call
            // where it is not null, never during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.vButtonTemplateOK = new VegaControl.Templates.VButtonTemplate();
            this.vButtonTemplateCancel = new VegaControl.Templates.VButtonTemplate();
            this.vTextBoxPath = new VegaControl.VTextBox();
            this.vGroupBoxConfig = new VegaControl.VGroupBox();
            this.vGroupBoxOptions = new VegaControl.VGroupBox();
            this.vCheckBoxDelProfils = new VegaControl.VCheckBox();
            this.vCheckBoxDelReps = new VegaControl.VCheckBox();
            this.vGroupBoxImport = new VegaControl.VGroupBox();
            this.vCheckBoxServices = new VegaControl.VCheckBox();
            this.vCheckBoxProfils = new VegaControl.VCheckBox();
            this.vCheckBoxMag = new VegaControl.VCheckBox();
            this.vButtonSelectPath = new VegaControl.VButton();
            this.vLabelPath = new VegaControl.VLabel();
            this.vGroupBoxConfig.SuspendLayout();
            this.vGroupBoxOptions.SuspendLayout();
            this.vGroupBoxImport.SuspendLayout();
            this.SuspendLayout();
            // 
            // vButtonTemplateOK
            // 
            this.vButtonTemplateOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonTemplateOK.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Ok;
            this.vButtonTemplateOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.vButtonTemplateOK.IconSize = 32;
            this.vButtonTemplateOK.Image = null;
            this.vButtonTemplateOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonTemplateOK.ImageFromIconPack = "Ok";
            this.vButtonTemplateOK.Location = new System.Drawing.Point(127, 191);
            this.vButtonTemplateOK.MultiLineLabel = true;
            this.vButtonTemplateOK.Name = "vButtonTemplateOK";
            this.vButtonTemplateOK.Size = new System.Drawing.Size(75, 23);
            this.vButtonTemplateOK.TabIndex = 0;
            this.vButtonTemplateOK.Text = "&Valider";
            this.vToolTip.SetToolTip(this.vButtonTemplateOK, "Valide les modifications et ferme la fenêtre");
            this.vButtonTemplateOK.UseVisualStyleBackColor = true;
            this.vButtonTemplateOK.Click += new System.EventHandler(this.vButtonTemplateOK_Click);
            // 
            // vButtonTemplateCancel
            // 
            this.vButtonTemplateCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonTemplateCancel.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Cancel;
            this.vButtonTemplateCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.vButtonTemplateCancel.IconSize = 32;
            this.vButtonTemplateCancel.Image = null;
            this.vButtonTemplateCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonTemplateCancel.ImageFromIconPack = "Annuler";
            this.vButtonTemplateCancel.Location = new System.Drawing.Point(208, 191);
            this.vButtonTemplateCancel.MultiLineLabel = true;
            this.vButtonTemplateCancel.Name = "vButtonTemplateCancel";
            this.vButtonTemplateCancel.Size = new System.Drawing.Size(75, 23);
            this.vButtonTemplateCancel.TabIndex = 1;
            this.vButtonTemplateCancel.Text = "&Annuler";
            this.vToolTip.SetToolTip(this.vButtonTemplateCancel, "Annule la modification des données et revient aux valeurs précédentes");
            this.vButtonTemplateCancel.UseVisualStyleBackColor = true;
            this.vButtonTemplateCancel.Click += new System.EventHandler(this.vButtonTemplateCancel_Click);
            // 
            // vTextBoxPath
            // 
            this.vTextBoxPath.ForceColor = false;
            this.vTextBoxPath.Location = new System.Drawing.Point(27, 41);
            this.vTextBoxPath.Name = "vTextBoxPath";
            this.vTextBoxPath.ReadOnly = true;
            this.vTextBoxPath.Size = new System.Drawing.Size(227, 20);
            this.vTextBoxPath.TabIndex = 2;
            this.vToolTip.SetToolTip(this.vTextBoxPath, "");
            // 
            // vGroupBoxConfig
            // 
            this.vGroupBoxConfig.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBoxConfig.Controls.Add(this.vGroupBoxOptions);
            this.vGroupBoxConfig.Controls.Add(this.vButtonTemplateCancel);
            this.vGroupBoxConfig.Controls.Add(this.vButtonTemplateOK);
            this.vGroupBoxConfig.Controls.Add(this.vGroupBoxImport);
            this.vGroupBoxConfig.Controls.Add(this.vButtonSelectPath);
            this.vGroupBoxConfig.Controls.Add(this.vLabelPath);
            this.vGroupBoxConfig.Controls.Add(this.vTextBoxPath);
            this.vGroupBoxConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vGroupBoxConfig.Location = new System.Drawing.Point(0, 0);
            this.vGroupBoxConfig.Name = "vGroupBoxConfig";
            this.vGroupBoxConfig.Size = new System.Drawing.Size(295, 220);
            this.vGroupBoxConfig.TabIndex = 3;
            this.vGroupBoxConfig.TabStop = false;
            this.vGroupBoxConfig.Text = "Configuration de l\'importation du schéma de réplication";
            this.vToolTip.SetToolTip(this.vGroupBoxConfig, "");
            // 
            // vGroupBoxOptions
            // 
            this.vGroupBoxOptions.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBoxOptions.Controls.Add(this.vCheckBoxDelProfils);
            this.vGroupBoxOptions.Controls.Add(this.vCheckBoxDelReps);
            this.vGroupBoxOptions.Location = new System.Drawing.Point(6, 121);
            this.vGroupBoxOptions.Name = "vGroupBoxOptions";
            this.vGroupBoxOptions.Size = new System.Drawing.Size(283, 63);
            this.vGroupBoxOptions.TabIndex = 6;
            this.vGroupBoxOptions.TabStop = false;
            this.vGroupBoxOptions.Text = "Options";
            this.vToolTip.SetToolTip(this.vGroupBoxOptions, "");
            // 
            // vCheckBoxDelProfils
            // 
            this.vCheckBoxDelProfils.AutoSize = true;
            this.vCheckBoxDelProfils.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckBoxDelProfils.ImageFromIconPack = null;
            this.vCheckBoxDelProfils.Location = new System.Drawing.Point(6, 42);
            this.vCheckBoxDelProfils.Name = "vCheckBoxDelProfils";
            this.vCheckBoxDelProfils.Size = new System.Drawing.Size(163, 17);
            this.vCheckBoxDelProfils.TabIndex = 1;
            this.vCheckBoxDelProfils.Text = "Supprimer les profils existants";
            this.vToolTip.SetToolTip(this.vCheckBoxDelProfils, "");
            this.vCheckBoxDelProfils.UseVisualStyleBackColor = true;
            // 
            // vCheckBoxDelReps
            // 
            this.vCheckBoxDelReps.AutoSize = true;
            this.vCheckBoxDelReps.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckBoxDelReps.ImageFromIconPack = null;
            this.vCheckBoxDelReps.Location = new System.Drawing.Point(6, 19);
            this.vCheckBoxDelReps.Name = "vCheckBoxDelReps";
            this.vCheckBoxDelReps.Size = new System.Drawing.Size(190, 17);
            this.vCheckBoxDelReps.TabIndex = 0;
            this.vCheckBoxDelReps.Text = "Supprimer les réplicateurs existants";
            this.vToolTip.SetToolTip(this.vCheckBoxDelReps, "");
            this.vCheckBoxDelReps.UseVisualStyleBackColor = true;
            // 
            // vGroupBoxImport
            // 
            this.vGroupBoxImport.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBoxImport.Controls.Add(this.vCheckBoxServices);
            this.vGroupBoxImport.Controls.Add(this.vCheckBoxProfils);
            this.vGroupBoxImport.Controls.Add(this.vCheckBoxMag);
            this.vGroupBoxImport.Location = new System.Drawing.Point(6, 68);
            this.vGroupBoxImport.Name = "vGroupBoxImport";
            this.vGroupBoxImport.Size = new System.Drawing.Size(283, 47);
            this.vGroupBoxImport.TabIndex = 5;
            this.vGroupBoxImport.TabStop = false;
            this.vGroupBoxImport.Text = "Importation";
            this.vToolTip.SetToolTip(this.vGroupBoxImport, "");
            // 
            // vCheckBoxServices
            // 
            this.vCheckBoxServices.AutoSize = true;
            this.vCheckBoxServices.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckBoxServices.Checked = true;
            this.vCheckBoxServices.CheckState = System.Windows.Forms.CheckState.Checked;
            this.vCheckBoxServices.ImageFromIconPack = null;
            this.vCheckBoxServices.Location = new System.Drawing.Point(190, 19);
            this.vCheckBoxServices.Name = "vCheckBoxServices";
            this.vCheckBoxServices.Size = new System.Drawing.Size(85, 17);
            this.vCheckBoxServices.TabIndex = 2;
            this.vCheckBoxServices.Text = "Réplicateurs";
            this.vToolTip.SetToolTip(this.vCheckBoxServices, "");
            this.vCheckBoxServices.UseVisualStyleBackColor = true;
            // 
            // vCheckBoxProfils
            // 
            this.vCheckBoxProfils.AutoSize = true;
            this.vCheckBoxProfils.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckBoxProfils.Checked = true;
            this.vCheckBoxProfils.CheckState = System.Windows.Forms.CheckState.Checked;
            this.vCheckBoxProfils.ImageFromIconPack = null;
            this.vCheckBoxProfils.Location = new System.Drawing.Point(103, 19);
            this.vCheckBoxProfils.Name = "vCheckBoxProfils";
            this.vCheckBoxProfils.Size = new System.Drawing.Size(54, 17);
            this.vCheckBoxProfils.TabIndex = 1;
            this.vCheckBoxProfils.Text = "Profils";
            this.vToolTip.SetToolTip(this.vCheckBoxProfils, "");
            this.vCheckBoxProfils.UseVisualStyleBackColor = true;
            // 
            // vCheckBoxMag
            // 
            this.vCheckBoxMag.AutoSize = true;
            this.vCheckBoxMag.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckBoxMag.Checked = true;
            this.vCheckBoxMag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.vCheckBoxMag.ImageFromIconPack = null;
            this.vCheckBoxMag.Location = new System.Drawing.Point(6, 19);
            this.vCheckBoxMag.Name = "vCheckBoxMag";
            this.vCheckBoxMag.Size = new System.Drawing.Size(71, 17);
            this.vCheckBoxMag.TabIndex = 0;
            this.vCheckBoxMag.Text = "Magasins";
            this.vToolTip.SetToolTip(this.vCheckBoxMag, "");
            this.vCheckBoxMag.UseVisualStyleBackColor = true;
            // 
            // vButtonSelectPath
            // 
            this.vButtonSelectPath.IconSize = 32;
            this.vButtonSelectPath.ImageFromIconPack = null;
            this.vButtonSelectPath.Location = new System.Drawing.Point(263, 40);
            this.vButtonSelectPath.MultiLineLabel = true;
            this.vButtonSelectPath.Name = "vButtonSelectPath";
            this.vButtonSelectPath.Size = new System.Drawing.Size(22, 22);
            this.vButtonSelectPath.TabIndex = 4;
            this.vButtonSelectPath.Text = "...";
            this.vToolTip.SetToolTip(this.vButtonSelectPath, "");
            this.vButtonSelectPath.UseVisualStyleBackColor = true;
            this.vButtonSelectPath.Click += new System.EventHandler(this.vButtonSelectPath_Click);
            // 
            // vLabelPath
            // 
            this.vLabelPath.AutoSize = true;
            this.vLabelPath.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelPath.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelPath.Location = new System.Drawing.Point(12, 25);
            this.vLabelPath.Name = "vLabelPath";
            this.vLabelPath.Size = new System.Drawing.Size(137, 13);
            this.vLabelPath.TabIndex = 3;
            this.vLabelPath.Text = "Chemin du fichier à importer";
            this.vToolTip.SetToolTip(this.vLabelPath, "");
            // 
            // ConfigImportSchemaRep
            // 
            this.AcceptButton = this.vButtonTemplateOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.vButtonTemplateCancel;
            this.ClientSize = new System.Drawing.Size(295, 220);
            this.Controls.Add(this.vGroupBoxConfig);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(303, 254);
            this.MinimumSize = new System.Drawing.Size(303, 254);
            this.Name = "ConfigImportSchemaRep";
            this.Text = "Importation du schéma";
            this.vToolTip.SetToolTip(this, "");
            this.ControlFermeture += new System.Windows.Forms.FormClosingEventHandler(this.ConfigImportSchemaRep_ControlFermeture);
            this.vGroupBoxConfig.ResumeLayout(false);
            this.vGroupBoxConfig.PerformLayout();
            this.vGroupBoxOptions.ResumeLayout(false);
            this.vGroupBoxOptions.PerformLayout();
            this.vGroupBoxImport.ResumeLayout(false);
            this.vGroupBoxImport.PerformLayout();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Controls created in InitializeComponent; the five check boxes back the public import and
        /// delete properties.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private VegaControl.Templates.VButtonTemplate vButtonTemplateOK;
        private VegaControl.Templates.VButtonTemplate vButtonTemplateCancel;
        private VegaControl.VTextBox vTextBoxPath;
        private VegaControl.VGroupBox vGroupBoxConfig;
        private VegaControl.VGroupBox vGroupBoxImport;
        private VegaControl.VCheckBox vCheckBoxServices;
        private VegaControl.VCheckBox vCheckBoxProfils;
        private VegaControl.VCheckBox vCheckBoxMag;
        private VegaControl.VButton vButtonSelectPath;
        private VegaControl.VLabel vLabelPath;
        private VegaControl.VGroupBox vGroupBoxOptions;
        private VegaControl.VCheckBox vCheckBoxDelProfils;
        private VegaControl.VCheckBox vCheckBoxDelReps;
        #endregion
    }
}
