/*
 * Hosts a WinForms panel that edits one Colissimo carrier parameter object held in a field. Each
 * constructor stores the object, builds the controls, then copies the object's values into them.
 * After that, each control's change handler writes its value straight back into the same object.
 * The Test button sends the current parameters to the Colissimo service inside a progress task.
 * Two small enums for language codes and order address kinds follow the control.
 */
using AvForm;
using DesignProgress;
using iCatalog.ManageWebsites;
using iCatalog.UserInterface;
using LienSGBDM;
using LienSGBDM.Tables;
using Listes;
using piu_iCatalog.TransportIntegration.WebserviceColissimo;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VegaControl;

namespace iCatalog.ManageWebsites.TransportIntegration
{
    public class WebserviceColissimo : VUserControl
    {
        /// <summary>
        /// Shared by every handler: ReflectToUI reads it once, and the change handlers update it
        /// field by field.
        /// </summary>
        private piu_iCatalog.TransportIntegration.WebserviceColissimo.ParametresColissimoTransporteur WebserviceIntegrationParams;
        private IContainer components;
        private AvComboBoxEnum avComboBoxEnum1;
        private VLabel vLabel1;
        private VCheckBox vCheckBox1;
        private VLabel vLabelLicence;
        private VButton vButtonTest;
        private VCheckBox vCheckBoxPoidsAuto;
        private VLabel vLabel2;
        private VTextBox vTextBoxPoidsEmballage;

        public WebserviceColissimo()
        {
            WebserviceIntegrationParams = new piu_iCatalog.TransportIntegration.WebserviceColissimo.ParametresColissimoTransporteur();
            this.InitializeComponent();
            // Must follow InitializeComponent, since it writes to the controls; the parameterless
            // constructor shows a freshly created parameter object.
            this.ReflectToUI();
        }

        public WebserviceColissimo(piu_iCatalog.TransportIntegration.WebserviceColissimo.ParametresColissimoTransporteur args)
        {
            this.WebserviceIntegrationParams = args;
            this.InitializeComponent();
            this.ReflectToUI();
        }

        private void ReflectToUI()
        {
            // The red licence warning stays visible unless the current licence contains the
            // "colissimo" specific.
            if (LienSGBDM.SGBDM.Replicateur.CurrentLicence.ContainsAllSpecifics("colissimo"))
            {
                this.vLabelLicence.Visible = false;
            }

            // Setting the selection can raise SelectedIndexChanged, which is also what sets the
            // insurance checkbox's enabled state.
            this.avComboBoxEnum1.SelectedItem = this.WebserviceIntegrationParams.TypeProduit;
            this.vCheckBox1.Checked = this.WebserviceIntegrationParams.Assurance;
            this.vCheckBoxPoidsAuto.Checked = this.WebserviceIntegrationParams.PoidsAutomatique;
            this.vTextBoxPoidsEmballage.Text = this.WebserviceIntegrationParams.PoidsEmballage.ToString();
            // The packaging weight box is editable only when automatic weighing is on, matching
            // vCheckBoxPoidsAuto_CheckedChanged.
            this.vTextBoxPoidsEmballage.Enabled = this.WebserviceIntegrationParams.PoidsAutomatique;
        }

        private void avComboBoxEnum1_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.WebserviceIntegrationParams.TypeProduit = (Produits)this.avComboBoxEnum1.SelectedItem;
            // Insurance can be toggled only for the Ecommerce product; switching to another
            // product disables the box but keeps the stored Assurance value.
            this.vCheckBox1.Enabled = this.WebserviceIntegrationParams.TypeProduit == Produits.Ecommerce;
        }

        private void vCheckBox1_CheckedChanged(object sender, EventArgs e)
        {
            this.WebserviceIntegrationParams.Assurance = vCheckBox1.Checked;
        }

        private void vButtonTest_Click(object sender, EventArgs e)
        {
            Traitment repeat = new DesignProgress.Traitment();
            repeat.OnDo(delegate (Traitment t, TemplateObjet.ProgressStats s)
            {
                // Tests with the parameters as currently edited; only a true result shows a
                // message, so a false result shows nothing here.
                if (new piu_iCatalog.TransportIntegration.WebserviceColissimo.IPSColissimoService(Parametre.CurrentUser.Params).Test((RepGestionBase.ContexteMetier)new LienSGBDM.ContexteFrontEnd(t), this.WebserviceIntegrationParams))
                {
                    MessageBox.Show("le serveur a répondu correctement.", "Succès", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            });
            // Runs the delegate above through the Traitment, attached to the form that contains
            // this control.
            repeat.BeginExecute(this.FindForm(), Array.Empty<object>());
        }

        private void vCheckBoxPoidsAuto_CheckedChanged(object sender, EventArgs e)
        {
            this.WebserviceIntegrationParams.PoidsAutomatique = this.vCheckBoxPoidsAuto.Checked;
            this.vTextBoxPoidsEmballage.Enabled = this.WebserviceIntegrationParams.PoidsAutomatique;
        }

        private void vTextBoxPoidsEmballage_TextChanged(object sender, EventArgs e)
        {
            int nv;
            // For example, "250" stores 250 as the packaging weight in grams. Text that does not
            // parse, such as "25a" or an empty box, keeps the previous weight and flags the text
            // box instead.
            if (int.TryParse(this.vTextBoxPoidsEmballage.Text, out nv))
            {
                WebserviceIntegrationParams.PoidsEmballage = nv;
            }
            else
            {
                new VCtrlHotSpot((Control)this.vTextBoxPoidsEmballage, 150994946);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.vLabel1 = new VLabel();
            this.vCheckBox1 = new VCheckBox();
            this.vLabelLicence = new VLabel();
            this.vButtonTest = new VButton();
            this.avComboBoxEnum1 = new AvComboBoxEnum();
            this.vCheckBoxPoidsAuto = new VCheckBox();
            this.vLabel2 = new VLabel();
            this.vTextBoxPoidsEmballage = new VTextBox();
            this.SuspendLayout();
            // 
            // vLabel1
            // 
            this.vLabel1.AutoSize = true;
            this.vLabel1.Location = new Point(13, 13);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new Size(135, 13);
            this.vLabel1.TabIndex = 0;
            this.vLabel1.Text = "Type de service Colissimo :";
            // 
            // vCheckBox1
            // 
            this.vCheckBox1.AutoSize = true;
            this.vCheckBox1.ImageFromIconPack = null;
            this.vCheckBox1.Location = new Point(16, 55);
            this.vCheckBox1.Name = "vCheckBox1";
            this.vCheckBox1.Size = new Size(165, 17);
            this.vCheckBox1.TabIndex = 2;
            this.vCheckBox1.Text = "Utiliser l'assurance facultative";
            this.vCheckBox1.UseVisualStyleBackColor = false;
            this.vCheckBox1.CheckedChanged += new EventHandler(this.vCheckBox1_CheckedChanged);
            // 
            // vLabelLicence
            // 
            this.vLabelLicence.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.vLabelLicence.ColorFix = true;
            this.vLabelLicence.ForeColor = Color.Red;
            this.vLabelLicence.Location = new Point(13, 154);
            this.vLabelLicence.Name = "vLabelLicence";
            this.vLabelLicence.Size = new Size(273, 45);
            this.vLabelLicence.TabIndex = 7;
            this.vLabelLicence.Text = "--- L'intégration Colissimo est soumise à une option de licence que vous ne possédez pas. Contactez votre commercial si vous souhaitez la débloquer.";
            // 
            // vButtonTest
            // 
            this.vButtonTest.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.vButtonTest.IconSize = 32;
            this.vButtonTest.ImageFromIconPack = null;
            this.vButtonTest.Location = new Point(203, 55);
            this.vButtonTest.MultiLineLabel = true;
            this.vButtonTest.Name = "vButtonTest";
            this.vButtonTest.Size = new Size(75, 23);
            this.vButtonTest.TabIndex = 3;
            this.vButtonTest.Text = "Tester";
            this.vButtonTest.UseVisualStyleBackColor = true;
            this.vButtonTest.Click += new EventHandler(this.vButtonTest_Click);
            // 
            // avComboBoxEnum1
            // 
            this.avComboBoxEnum1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.avComboBoxEnum1.BackColor_ligne1 = Color.FromArgb(220, 232, 255);
            this.avComboBoxEnum1.BackColor_ligne2 = SystemColors.Window;
            this.avComboBoxEnum1.DrawMode = DrawMode.OwnerDrawFixed;
            this.avComboBoxEnum1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.avComboBoxEnum1.DropDownWidth = 211;
            this.avComboBoxEnum1.Enumeration = "piu_iCatalog.TransportIntegration.WebserviceColissimo.Produits";
            this.avComboBoxEnum1.ForeColor_ligne1 = SystemColors.WindowText;
            this.avComboBoxEnum1.ForeColor_ligne2 = SystemColors.WindowText;
            this.avComboBoxEnum1.FormattingEnabled = true;
            this.avComboBoxEnum1.Location = new Point(16, 29);
            this.avComboBoxEnum1.Name = "avComboBoxEnum1";
            this.avComboBoxEnum1.Size = new Size(262, 21);
            this.avComboBoxEnum1.TabIndex = 1;
            this.avComboBoxEnum1.SelectedIndexChanged += new EventHandler(this.avComboBoxEnum1_SelectedIndexChanged);
            // 
            // vCheckBoxPoidsAuto
            // 
            this.vCheckBoxPoidsAuto.AutoSize = true;
            this.vCheckBoxPoidsAuto.ImageFromIconPack = null;
            this.vCheckBoxPoidsAuto.Location = new Point(16, 84);
            this.vCheckBoxPoidsAuto.Name = "vCheckBoxPoidsAuto";
            this.vCheckBoxPoidsAuto.Size = new Size(231, 17);
            this.vCheckBoxPoidsAuto.TabIndex = 4;
            this.vCheckBoxPoidsAuto.Text = "Calculer le poids des colis automatiquement";
            this.vCheckBoxPoidsAuto.UseVisualStyleBackColor = false;
            this.vCheckBoxPoidsAuto.CheckedChanged += new EventHandler(this.vCheckBoxPoidsAuto_CheckedChanged);
            // 
            // vLabel2
            // 
            this.vLabel2.AutoSize = true;
            this.vLabel2.Location = new Point(13, 111);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new Size(257, 13);
            this.vLabel2.TabIndex = 5;
            this.vLabel2.Text = "Poids (g) de l'emballage (pour le calcul automatique) :";
            // 
            // vTextBoxPoidsEmballage
            // 
            this.vTextBoxPoidsEmballage.ForceColor = false;
            this.vTextBoxPoidsEmballage.Location = new Point(16, 127);
            this.vTextBoxPoidsEmballage.Name = "vTextBoxPoidsEmballage";
            this.vTextBoxPoidsEmballage.Size = new Size(100, 20);
            this.vTextBoxPoidsEmballage.SupportTransparency = false;
            this.vTextBoxPoidsEmballage.TabIndex = 6;
            this.vTextBoxPoidsEmballage.TextInterieur = "";
            this.vTextBoxPoidsEmballage.TextChanged += new EventHandler(this.vTextBoxPoidsEmballage_TextChanged);
            // 
            // WebserviceColissimo
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.vTextBoxPoidsEmballage);
            this.Controls.Add(this.vLabel2);
            this.Controls.Add(this.vCheckBoxPoidsAuto);
            this.Controls.Add(this.vButtonTest);
            this.Controls.Add(this.vLabelLicence);
            this.Controls.Add(this.vCheckBox1);
            this.Controls.Add(this.vLabel1);
            this.Controls.Add(this.avComboBoxEnum1);
            this.Name = "WebserviceColissimo";
            this.Size = new Size(301, 212);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

namespace iCatalog.ManageWebsites
{
    /// <summary>
    /// Each member's Description attribute gives the label of its language.
    /// </summary>
    public enum CodeISO
    {
        /// <summary>
        /// Français
        /// </summary>
        [Description("Français")]
        fr = 0,
        /// <summary>
        /// Anglais
        /// </summary>
        [Description("Anglais")]
        en = 1
    }
}

namespace iCatalog.UserInterface
{
    /// <summary>
    /// Indique le type d'adresse contenu dans l'adresse enregistrée dans la commande.
    /// </summary>
    public enum TypeAdresse
    {
        /// <summary>
        /// Adresse de livraison
        /// </summary>
        Livraison,

        /// <summary>
        /// Adresse de facturation
        /// </summary>
        Facturation
    }
}
