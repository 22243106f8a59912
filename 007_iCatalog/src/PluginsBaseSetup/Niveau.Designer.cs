using System.Windows.Forms;
using AvForm.FormFlottante;
using LienSGBDM.UIs;
using AvTextBox;
using VegaControl;
using VegaControl.Templates;
namespace iCatalog.PluginsBaseSetup
{
    public partial class Niveau : TabForm
    {

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.Panel colorDemo;
        private AvTextBox.AvRechFile avRechFileSite;
        private VegaControl.Templates.VExplainations vExplainations1;
        private FileSchema fileSchema1;
        private SchemaTextBox schemaTextBoxLibelle;
        private VLabel vLabel3;
        private VTextBox vTextBoxDescription;
        private VLabel vLabel1;
        private VGroupBox vGroupBoxSI;
        private VLabel vLabel4;
        private VLabel vLabel2;
        private SchemaTextBox schemaTextBoxGName;

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.fileSchema1 = new FileSchema(this.components);
            this.avRechFileSite = new AvTextBox.AvRechFile();
            this.vExplainations1 = new VegaControl.Templates.VExplainations();
            this.schemaTextBoxLibelle = new LienSGBDM.UIs.SchemaTextBox();
            this.vLabel3 = new VegaControl.VLabel();
            this.vTextBoxDescription = new VegaControl.VTextBox();
            this.vLabel1 = new VegaControl.VLabel();
            this.vGroupBoxSI = new VegaControl.VGroupBox();
            this.colorDemo = new System.Windows.Forms.Panel();
            this.vLabel4 = new VegaControl.VLabel();
            this.vLabel2 = new VegaControl.VLabel();
            this.schemaTextBoxGName = new LienSGBDM.UIs.SchemaTextBox();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.vGroupBoxSI.SuspendLayout();
            this.SuspendLayout();
            // 
            // fileSchema1
            // 
            this.fileSchema1.Table = "si_niveau1";
            // 
            // avRechFileSite
            // 
            this.avRechFileSite.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.avRechFileSite.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileSite.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileSite.IgnoreRef = "";
            this.avRechFileSite.Location = new System.Drawing.Point(6, 26);
            this.avRechFileSite.Name = "avRechFileSite";
            this.avRechFileSite.Size = new System.Drawing.Size(335, 21);
            this.avRechFileSite.TabIndex = 1;
            this.avRechFileSite.TableToUse = AvTextBox.AvRechFile.table.si_niveau1;
            this.vToolTip.SetToolTip(this.avRechFileSite, "");
            this.avRechFileSite.ApresSelectionParBouton += new Templates.ManagingParent.SelectEventHandler(this.avRechFileSite_ApresSelectionParBouton);
            this.avRechFileSite.AvValidated += new System.EventHandler(this.avRechFileSite_AvValidated);
            // 
            // vExplainations1
            // 
            this.vExplainations1.BackColor = System.Drawing.SystemColors.Control;
            this.vExplainations1.ColorFix = true;
            this.vExplainations1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.vExplainations1.Image = null;
            this.vExplainations1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.vExplainations1.Location = new System.Drawing.Point(3, 5);
            this.vExplainations1.Name = "vExplainations1";
            this.vExplainations1.Size = new System.Drawing.Size(356, 18);
            this.vExplainations1.TabIndex = 0;
            this.vExplainations1.Text = "Vous souhaitez modifier les informations du site internet suivant :";
            this.vExplainations1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vExplainations1, "");
            // 
            // schemaTextBoxLibelle
            // 
            this.schemaTextBoxLibelle.Affichage = LienSGBDM.UIs.SchemaTextBox.TAffichage.Format;
            this.schemaTextBoxLibelle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.schemaTextBoxLibelle.Champs = "libelle";
            this.schemaTextBoxLibelle.FileSchema = this.fileSchema1;
            this.schemaTextBoxLibelle.ForceColor = false;
            this.schemaTextBoxLibelle.Location = new System.Drawing.Point(9, 35);
            this.schemaTextBoxLibelle.Name = "schemaTextBoxLibelle";
            this.schemaTextBoxLibelle.Size = new System.Drawing.Size(167, 20);
            this.schemaTextBoxLibelle.SupportTransparency = false;
            this.schemaTextBoxLibelle.TabIndex = 1;
            this.schemaTextBoxLibelle.TextInterieur = "";
            this.vToolTip.SetToolTip(this.schemaTextBoxLibelle, "");
            this.schemaTextBoxLibelle.TextChanged += new System.EventHandler(this.schemaTextBoxLibelle_TextChanged);
            // 
            // vLabel3
            // 
            this.vLabel3.AutoSize = true;
            this.vLabel3.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel3.Location = new System.Drawing.Point(6, 72);
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new System.Drawing.Size(69, 13);
            this.vLabel3.TabIndex = 6;
            this.vLabel3.Text = "&Description : ";
            this.vToolTip.SetToolTip(this.vLabel3, "");
            // 
            // vTextBoxDescription
            // 
            this.vTextBoxDescription.AcceptsReturn = true;
            this.vTextBoxDescription.AcceptsTab = true;
            this.vTextBoxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vTextBoxDescription.ForceColor = false;
            this.vTextBoxDescription.Location = new System.Drawing.Point(9, 88);
            this.vTextBoxDescription.Multiline = true;
            this.vTextBoxDescription.Name = "vTextBoxDescription";
            this.vTextBoxDescription.Size = new System.Drawing.Size(410, 181);
            this.vTextBoxDescription.SupportTransparency = false;
            this.vTextBoxDescription.TabIndex = 7;
            this.vTextBoxDescription.TextInterieur = "";
            this.vToolTip.SetToolTip(this.vTextBoxDescription, "");
            this.vTextBoxDescription.TextChanged += new System.EventHandler(this.vTextBoxDescription_TextChanged);
            // 
            // vLabel1
            // 
            this.vLabel1.AutoSize = true;
            this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel1.Location = new System.Drawing.Point(6, 19);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(136, 13);
            this.vLabel1.TabIndex = 0;
            this.vLabel1.Text = "&Libellé spécifique à Internet";
            this.vToolTip.SetToolTip(this.vLabel1, "");
            // 
            // vGroupBoxSI
            // 
            this.vGroupBoxSI.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vGroupBoxSI.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBoxSI.Controls.Add(this.colorDemo);
            this.vGroupBoxSI.Controls.Add(this.vLabel4);
            this.vGroupBoxSI.Controls.Add(this.vLabel2);
            this.vGroupBoxSI.Controls.Add(this.schemaTextBoxGName);
            this.vGroupBoxSI.Controls.Add(this.vLabel1);
            this.vGroupBoxSI.Controls.Add(this.vTextBoxDescription);
            this.vGroupBoxSI.Controls.Add(this.vLabel3);
            this.vGroupBoxSI.Controls.Add(this.schemaTextBoxLibelle);
            this.vGroupBoxSI.Location = new System.Drawing.Point(9, 53);
            this.vGroupBoxSI.Name = "vGroupBoxSI";
            this.vGroupBoxSI.Size = new System.Drawing.Size(425, 275);
            this.vGroupBoxSI.TabIndex = 2;
            this.vGroupBoxSI.TabStop = false;
            this.vGroupBoxSI.Text = "Informations catalogue";
            this.vToolTip.SetToolTip(this.vGroupBoxSI, "");
            // 
            // colorDemo
            // 
            this.colorDemo.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.colorDemo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.colorDemo.Location = new System.Drawing.Point(331, 35);
            this.colorDemo.Name = "colorDemo";
            this.colorDemo.Size = new System.Drawing.Size(88, 20);
            this.colorDemo.TabIndex = 5;
            this.vToolTip.SetToolTip(this.colorDemo, "");
            this.colorDemo.Click += new System.EventHandler(this.panel1_Click);
            this.colorDemo.Paint += new System.Windows.Forms.PaintEventHandler(this.colorDemo_Paint);
            // 
            // vLabel4
            // 
            this.vLabel4.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.vLabel4.AutoSize = true;
            this.vLabel4.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel4.Location = new System.Drawing.Point(328, 19);
            this.vLabel4.Name = "vLabel4";
            this.vLabel4.Size = new System.Drawing.Size(91, 13);
            this.vLabel4.TabIndex = 4;
            this.vLabel4.Text = "&Couleur rattachée";
            this.vToolTip.SetToolTip(this.vLabel4, "");
            // 
            // vLabel2
            // 
            this.vLabel2.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.vLabel2.AutoSize = true;
            this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel2.Location = new System.Drawing.Point(179, 19);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(87, 13);
            this.vLabel2.TabIndex = 2;
            this.vLabel2.Text = "&Libellé générique";
            this.vToolTip.SetToolTip(this.vLabel2, "");
            // 
            // schemaTextBoxGName
            // 
            this.schemaTextBoxGName.Affichage = LienSGBDM.UIs.SchemaTextBox.TAffichage.Format;
            this.schemaTextBoxGName.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.schemaTextBoxGName.Champs = "generic_name";
            this.schemaTextBoxGName.FileSchema = this.fileSchema1;
            this.schemaTextBoxGName.ForceColor = false;
            this.schemaTextBoxGName.Location = new System.Drawing.Point(182, 35);
            this.schemaTextBoxGName.Name = "schemaTextBoxGName";
            this.schemaTextBoxGName.Size = new System.Drawing.Size(143, 20);
            this.schemaTextBoxGName.SupportTransparency = false;
            this.schemaTextBoxGName.TabIndex = 3;
            this.schemaTextBoxGName.TextInterieur = "";
            this.vToolTip.SetToolTip(this.schemaTextBoxGName, "");
            this.schemaTextBoxGName.TextChanged += new System.EventHandler(this.schemaTextBox1_TextChanged);
            // 
            // Niveau
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.vExplainations1);
            this.Controls.Add(this.avRechFileSite);
            this.Controls.Add(this.vGroupBoxSI);
            this.Name = "Niveau";
            this.Size = new System.Drawing.Size(434, 339);
            this.Titre = "Informations Internet";
            this.vToolTip.SetToolTip(this, "");
            this.vGroupBoxSI.ResumeLayout(false);
            this.vGroupBoxSI.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
