/*
 * A fixed dialog in which the user picks another profile; on validation it reads that profile's
 * rights string from the database into LoadedRights and then closes. The query runs through
 * SQLReader.BeginExecute, so the value arrives in readRights_DatasTraitment and the close happens
 * in readRights_TraitmentComplete.
 */
using AvForm;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using LienSGBDM;
using DesignProgress;
using LoadResources;

namespace LanveTo
{
    class CopyRights : VForm
    {
        /// <summary>
        /// Rights text of the chosen profile; stays empty until the query returns a result.
        /// </summary>
        public string LoadedRights = "";

        public CopyRights()
        {
            InitializeComponent();
        }

        private void vButtonTemplateCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void vButtonTemplateOK_Click(object sender, EventArgs e)
        {
            // The query runs only when the chosen profile passes CheckMustExist. Single quotes in
            // the selection are doubled so it stays inside the SQL string literal.
            if (avRechFile1.CheckMustExist(true))
            {
                SQLReader rd = new SQLReader(RepGestionSQL.TypeQuery.Scalar, "SELECT rights FROM profil WHERE no_profil = '" + Convert.ToString((object)avRechFile1.Choix).Replace("'", "''") + "'");
                rd.Title = LoadPack.Translate("Lecture des droits du profil");
                rd.DatasTraitment += readRights_DatasTraitment;
                rd.TraitmentComplete += readRights_TraitmentComplete;
                rd.BeginExecute(this);
            }
        }

        /// <summary>
        /// Closes only on success; after an error the dialog stays open.
        /// </summary>
        private void readRights_TraitmentComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            if(Error == null)
                this.Close();
        }

        /// <summary>
        /// Stores the scalar result as text; a null result becomes an empty string through
        /// Convert.ToString.
        /// </summary>
        private void readRights_DatasTraitment(SQLReader Reader, RepGestionSQL.SQLReaderResult SqlDataResult)
        {
            LoadedRights = Convert.ToString(SqlDataResult.ScalarResult);
        }

        #region Code généré par le Concepteur Windows Form

      
        private IContainer components = null;
        private VegaControl.Templates.VExplainations vExplainations1;
        private VegaControl.Templates.VButtonTemplate vButtonTemplateOK;
        private VegaControl.Templates.VButtonTemplate vButtonTemplateCancel;
        private AvTextBox.AvRechFile avRechFile1;
        private VegaControl.VSeparator vSeparator1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Procédure requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.vExplainations1 = new VegaControl.Templates.VExplainations();
            this.vButtonTemplateOK = new VegaControl.Templates.VButtonTemplate();
            this.vButtonTemplateCancel = new VegaControl.Templates.VButtonTemplate();
            this.avRechFile1 = new AvTextBox.AvRechFile();
            this.vSeparator1 = new VegaControl.VSeparator();
            this.SuspendLayout();
            // 
            // vExplainations1
            // 
            this.vExplainations1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vExplainations1.ColorFix = true;
            this.vExplainations1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.vExplainations1.Image = null;
            this.vExplainations1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.vExplainations1.Location = new System.Drawing.Point(12, 9);
            this.vExplainations1.Name = "vExplainations1";
            this.vExplainations1.Size = new System.Drawing.Size(331, 32);
            this.vExplainations1.TabIndex = 0;
            this.vExplainations1.Text = "Sélectionnez ci-dessous le profil dont il faut copier les droits pour l\'attribuer " +
    "au profil en cours d\'édition :";
            this.vExplainations1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vExplainations1, "");
            // 
            // vButtonTemplateOK
            // 
            this.vButtonTemplateOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonTemplateOK.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Validez;
            this.vButtonTemplateOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.vButtonTemplateOK.IconSize = 32;
            this.vButtonTemplateOK.Image = null;
            this.vButtonTemplateOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonTemplateOK.ImageFromIconPack = "Ok";
            this.vButtonTemplateOK.Location = new System.Drawing.Point(187, 99);
            this.vButtonTemplateOK.MultiLineLabel = true;
            this.vButtonTemplateOK.Name = "vButtonTemplateOK";
            this.vButtonTemplateOK.Size = new System.Drawing.Size(75, 23);
            this.vButtonTemplateOK.TabIndex = 3;
            this.vButtonTemplateOK.Text = "&Valider";
            this.vToolTip.SetToolTip(this.vButtonTemplateOK, "Valide les modifications et ferme la fenêtre");
            this.vButtonTemplateOK.UseVisualStyleBackColor = true;
            this.vButtonTemplateOK.Click += new System.EventHandler(this.vButtonTemplateOK_Click);
            // 
            // vButtonTemplateCancel
            // 
            this.vButtonTemplateCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonTemplateCancel.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Exit;
            this.vButtonTemplateCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.vButtonTemplateCancel.IconSize = 32;
            this.vButtonTemplateCancel.Image = null;
            this.vButtonTemplateCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonTemplateCancel.ImageFromIconPack = "Annuler";
            this.vButtonTemplateCancel.Location = new System.Drawing.Point(268, 99);
            this.vButtonTemplateCancel.MultiLineLabel = true;
            this.vButtonTemplateCancel.Name = "vButtonTemplateCancel";
            this.vButtonTemplateCancel.Size = new System.Drawing.Size(75, 23);
            this.vButtonTemplateCancel.TabIndex = 4;
            this.vButtonTemplateCancel.Text = "&Annuler";
            this.vToolTip.SetToolTip(this.vButtonTemplateCancel, "Annule la modification des données et revient aux valeurs précédentes");
            this.vButtonTemplateCancel.UseVisualStyleBackColor = true;
            this.vButtonTemplateCancel.Click += new System.EventHandler(this.vButtonTemplateCancel_Click);
            // 
            // avRechFile1
            // 
            this.avRechFile1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.avRechFile1.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFile1.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFile1.IgnoreRef = "";
            this.avRechFile1.Location = new System.Drawing.Point(30, 53);
            this.avRechFile1.Name = "avRechFile1";
            this.avRechFile1.Size = new System.Drawing.Size(313, 21);
            this.avRechFile1.TabIndex = 1;
            this.avRechFile1.TableToUse = AvTextBox.AvRechFile.table.t_profil;
            this.vToolTip.SetToolTip(this.avRechFile1, "");
            // 
            // vSeparator1
            // 
            this.vSeparator1.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator1.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator1.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator1.Location = new System.Drawing.Point(12, 86);
            this.vSeparator1.Name = "vSeparator1";
            this.vSeparator1.Size = new System.Drawing.Size(331, 10);
            this.vSeparator1.TabIndex = 2;
            this.vSeparator1.TabStop = false;
            this.vToolTip.SetToolTip(this.vSeparator1, "");
            // 
            // CopyRights
            // 
            this.AcceptButton = this.vButtonTemplateOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.vButtonTemplateCancel;
            this.ClientSize = new System.Drawing.Size(355, 134);
            this.Controls.Add(this.vSeparator1);
            this.Controls.Add(this.avRechFile1);
            this.Controls.Add(this.vButtonTemplateCancel);
            this.Controls.Add(this.vButtonTemplateOK);
            this.Controls.Add(this.vExplainations1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CopyRights";
            this.Text = "Copier les droits depuis un autre profil";
            this.vToolTip.SetToolTip(this, "");
            this.ResumeLayout(false);

        }

        #endregion
    }
}
