/*
 * Dialog that edits one external-application association: its name, the profile whose rights it
 * inherits, and options specific to its application type. The constructor fills the fields from a
 * MetierAppExterne and may embed a type-specific configurator. Validate copies the fields back
 * into the record. A Traitment then saves the record and, if it is still pending, confirms the
 * bind through the web API before closing.
 */
using AvForm;
using LienSGBDM;
using LienSGBDM.SGBDERP;
using static LienSGBDM.SGBDM;
using LienSGBDM.UIs;
using LoadResources;
using piu_Systeme.Core;
using System;
using System.ComponentModel;
using System.Drawing;
using RepGestionBase;
using TemplateObjet;
using DesignProgress;
using RepClient;
using RepCommon.ConfigApp;
using System.Windows.Forms;
using Parametrage.Jumelage.Configurations;
using VegaControl;
using VegaControl.Templates;
using AvTextBox;

namespace Parametrage.Jumelage
{
    public class ParamAssociation : VForm
    {
        /// <summary>
        /// Set by the constructor that takes an app; the validate handler writes into it.
        /// </summary>
        private MetierAppExterne _App;
        /// <summary>
        /// Stays null for application types without a configuration panel, and then the stored
        /// options are left unchanged.
        /// </summary>
        private IAppConfigurator _Configurator;
        private IContainer components;
        private VButtonTemplate vButtonTemplate3;
        private VButtonTemplate vButtonTemplate2;
        private VPanel panel1;
        private VPanel panel2;
        private VPanel panel3;
        private VLabel label2;
        private AvRechFile avRechercheAssociationNoProfil;
        private SchemaTextBox textBoxAssociationNom;
        private VLabel label1;
        private FileSchema fileSchema1;
        private VPanel vPanelMargeGauche;
        private VPanel vPanelMargeDroit;

        public ParamAssociation()
        {
            InitializeComponent();
        }

        public ParamAssociation(MetierAppExterne app) : this()
        {
            _App = app;
            Text = LoadPack.StringFormat("Paramètres pour l'association «{0}»", app.GetAppExterneNom());
            textBoxAssociationNom.Text = _App.GetAppExterneNom();
            // A pending app, or one without a profile, defaults to the current user's profile.
            if ((_App.GetAppExterneStatus() == MetierAppExterne.Status.StatusPending)
                || (_App.GetAppExterneNoProfil() == null))
            {
                avRechercheAssociationNoProfil.Choix = Replicateur.CurrentUser.No_Profil;
            }
            else
            {
                avRechercheAssociationNoProfil.Choix = _App.GetAppExterneNoProfil();
            }

            vButtonTemplate2.Text = (_App.GetAppExterneStatus() == MetierAppExterne.Status.StatusPending) ? "Autoriser" : "Valider";

            // La config des applications
            _Configurator = null;
            // Only Compagnon has a configurator; every other type leaves _Configurator null.
            switch (_App.GetAppExterneTypeApplication())
            {
                case MetierAppExterne.TypeApplication.Compagnon:
                    _Configurator = new Configurations.ConfigCompanion();
                    break;

            }
            if (_Configurator != null)
            {
                var ctrl = _Configurator as Control;
                // For example, a 718×398 control in the 459-wide panel3 gives width 718 + 12 + 12
                // = 742, and the height grows by 398.
                if (ctrl != null)
                {
                    // On agrandit la boite de dialogue selon la taille du controle
                    Size = new System.Drawing.Size(panel3.Width > ctrl.Width ? Width : ctrl.Width + vPanelMargeDroit.Width + vPanelMargeGauche.Width, 
                        Height + ctrl.Height);
                    // Docked only after sizing, so the control fills panel3 in the enlarged
                    // dialog.
                    ctrl.Dock = DockStyle.Fill;
                    panel3.Controls.Add(ctrl);
                }
                // Options are loaded after embedding; a null option string gives ConfigCompanion
                // its defaults.
                _Configurator.LoadConfiguration(_App.GetAppExterneOptions());
            }
        }

        private void vButtonTemplate3_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void vButtonTemplate2_Click(object sender, EventArgs e)
        {
            // Values are copied from the controls before the processing starts, so the processing
            // reads only _App.
            _App.SetAppExterneNoProfil(avRechercheAssociationNoProfil.Choix);
            _App.SetAppExterneNom(textBoxAssociationNom.Text);
            if (_Configurator != null)
            {
                _App.SetAppExterneOptions(_Configurator.SaveConfiguration());
            }

            Traitment traitement = new Traitment();
            traitement.TraitmentProc += (Traitment src, ProgressStats stats) =>
            {
                ContexteMetier ctx = new ContexteFrontEnd(src);
                _App.Sauvegarde(ctx, false);
                // Status is read after saving. Only pending apps get the bind confirmed, sending
                // their GUID, PIN as text and profile number.
                if (_App.GetAppExterneStatus() == MetierAppExterne.Status.StatusPending)
                {
                    Replicateur.WebAPI.Get(src, "ACL.ConfirmExternalApplicationBind"
                        , "applicationGUID", _App.GetAppExterneGUID()
                        , "pinCode", _App.GetAppExterneCodePIN().ToString()
                        , "noProfil", _App.GetAppExterneNoProfil());
                }
            };
            traitement.TraitmentComplete += (Traitment Source, Exception Error, ref bool ExceptionHandled) =>
            {
                // Closes only on success; on error the dialog stays open with the entered values.
                if (Error == null)
                {
                    Close();
                }
            };

            traitement.BeginExecute(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.vButtonTemplate3 = new VButtonTemplate();
            this.vButtonTemplate2 = new VButtonTemplate();
            this.panel1 = new VPanel();
            this.label2 = new VLabel();
            this.avRechercheAssociationNoProfil = new AvRechFile();
            this.textBoxAssociationNom = new SchemaTextBox();
            this.fileSchema1 = new FileSchema(this.components);
            this.label1 = new VLabel();
            this.panel2 = new VPanel();
            this.panel3 = new VPanel();
            this.vPanelMargeGauche = new VPanel();
            this.vPanelMargeDroit = new VPanel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // vButtonTemplate3
            // 
            this.vButtonTemplate3.ButtonTemplate = VButtonTemplateType.Annuler;
            this.vButtonTemplate3.Location = new Point(315, 13);
            this.vButtonTemplate3.Name = "vButtonTemplate3";
            this.vButtonTemplate3.TabIndex = 5;
            this.vToolTip.SetToolTip(this.vButtonTemplate3, "Annule la modification des données et revient aux valeurs précédentes");
            this.vButtonTemplate3.UseVisualStyleBackColor = true;
            this.vButtonTemplate3.Click += new EventHandler(this.vButtonTemplate3_Click);
            // 
            // vButtonTemplate2
            // 
            this.vButtonTemplate2.ButtonTemplate = VButtonTemplateType.Valider;
            this.vButtonTemplate2.Location = new Point(396, 13);
            this.vButtonTemplate2.Name = "vButtonTemplate2";
            this.vButtonTemplate2.TabIndex = 4;
            this.vToolTip.SetToolTip(this.vButtonTemplate2, "Valide les modifications et ferme la fenêtre");
            this.vButtonTemplate2.UseVisualStyleBackColor = true;
            this.vButtonTemplate2.Click += new EventHandler(this.vButtonTemplate2_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.avRechercheAssociationNoProfil);
            this.panel1.Controls.Add(this.textBoxAssociationNom);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(483, 57);
            this.panel1.TabIndex = 6;
            this.vToolTip.SetToolTip(this.panel1, "");
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(244, 13);
            this.label2.Name = "label2";
            this.label2.Size = new Size(226, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "L'application hérite des droits du profil suivant :";
            this.vToolTip.SetToolTip(this.label2, "");
            // 
            // avRechercheAssociationNoProfil
            // 
            this.avRechercheAssociationNoProfil.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.avRechercheAssociationNoProfil.BackColor = SystemColors.Control;
            this.avRechercheAssociationNoProfil.FormSize = new Size(0, 0);
            this.avRechercheAssociationNoProfil.IgnoreRef = "";
            this.avRechercheAssociationNoProfil.Location = new Point(247, 29);
            this.avRechercheAssociationNoProfil.Name = "avRechercheAssociationNoProfil";
            this.avRechercheAssociationNoProfil.Size = new Size(223, 21);
            this.avRechercheAssociationNoProfil.TabIndex = 1;
            this.avRechercheAssociationNoProfil.TableToUse = AvRechFile.table.profil;
            this.vToolTip.SetToolTip(this.avRechercheAssociationNoProfil, "");
            // 
            // textBoxAssociationNom
            // 
            this.textBoxAssociationNom.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxAssociationNom.Champs = "nom";
            this.textBoxAssociationNom.FileSchema = this.fileSchema1;
            this.textBoxAssociationNom.ForceColor = false;
            this.textBoxAssociationNom.Location = new Point(12, 29);
            this.textBoxAssociationNom.Name = "textBoxAssociationNom";
            this.textBoxAssociationNom.Size = new Size(229, 20);
            this.textBoxAssociationNom.SupportTransparency = false;
            this.textBoxAssociationNom.TabIndex = 1;
            this.textBoxAssociationNom.TextInterieur = "";
            this.vToolTip.SetToolTip(this.textBoxAssociationNom, "");
            // 
            // fileSchema1
            // 
            this.fileSchema1.Table = "app_externe";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(110, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Nom de l'association :";
            this.vToolTip.SetToolTip(this.label1, "");
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.vButtonTemplate3);
            this.panel2.Controls.Add(this.vButtonTemplate2);
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Location = new Point(0, 58);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(483, 48);
            this.panel2.TabIndex = 7;
            this.vToolTip.SetToolTip(this.panel2, "");
            // 
            // panel3
            // 
            this.panel3.BackColor = SystemColors.Control;
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(12, 57);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(459, 1);
            this.panel3.TabIndex = 8;
            this.vToolTip.SetToolTip(this.panel3, "");
            // 
            // vPanelMargeGauche
            // 
            this.vPanelMargeGauche.Dock = DockStyle.Left;
            this.vPanelMargeGauche.Location = new Point(0, 57);
            this.vPanelMargeGauche.Name = "vPanelMargeGauche";
            this.vPanelMargeGauche.Size = new Size(12, 1);
            this.vPanelMargeGauche.TabIndex = 10;
            this.vToolTip.SetToolTip(this.vPanelMargeGauche, "");
            // 
            // vPanelMargeDroit
            // 
            this.vPanelMargeDroit.Dock = DockStyle.Right;
            this.vPanelMargeDroit.Location = new Point(471, 57);
            this.vPanelMargeDroit.Name = "vPanelMargeDroit";
            this.vPanelMargeDroit.Size = new Size(12, 1);
            this.vPanelMargeDroit.TabIndex = 11;
            this.vToolTip.SetToolTip(this.vPanelMargeDroit, "");
            // 
            // ParamAssociation
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(483, 106);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.vPanelMargeDroit);
            this.Controls.Add(this.vPanelMargeGauche);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "ParamAssociation";
            this.Text = "Paramètres pour l'association";
            this.vToolTip.SetToolTip(this, "");
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
