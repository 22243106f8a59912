/*
 * Dialog that replaces the delivery or billing address of a customer order with one of the
 * client's stored addresses. The constructor fixes which address is changed, completes the title
 * and fills the address browser with the client's addresses. The select button loads the chosen
 * address inside a Traitment and stores it on the CommandeClient. On completion it closes the
 * dialog and has the owning PrepareCde record the order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using RepGestionBase;
using RepCommon;
using RepGestionSQL;

using logger;

using LienSGBDM;

using AvCommandAttribute = RepCommon.AvCommandAttribute;

using VegaControl;
using AvTextBox;
using AvForm;

using Listes;
using Browse;

using TemplateObjet;
using TemplateRecord;

using DesignProgress;
using CustomReports;
using VReport;
using VegaControl.Templates;

using AppsResources;

using LienSGBDM.UIs;
using TemplateOfficeInterfaces;


using iCatalog;
using iStock;
using IOLicence;

using VegaPrint;

using InfosReaders;

using Listes.IGestionSql;

using piu_iCatalog.GestionCdes;

using iCatalog.ToutLeReste.Clients;
using Clients.TabForms;

namespace iCatalog.UserInterface
{
    public class ChangeAdresse : VForm
    {
        private VButtonTemplate vButtonClose;
        private VButtonTemplate vButtonSelect;
        private GestionAdresses browseAdresses1;

        /// <summary>
        /// Which address the selection replaces: Livraison sets the delivery address, any other
        /// value the billing one.
        /// </summary>
        private TypeAdresse _TypeAdresse;
        private CommandeClient _CdeClient;
        private System.ComponentModel.IContainer components;
        private VGroupBox vGroupBox1;

        public ChangeAdresse()
        {
            InitializeComponent();
        }

        public ChangeAdresse(TypeAdresse TypeAdresse, CommandeClient cdeclient)
            : this()
        {
			_CdeClient = cdeclient;


            _TypeAdresse = TypeAdresse;


            // Facturation appends " facturation" to the designer title; every other type appends "
            // livraison".
            if (TypeAdresse == TypeAdresse.Facturation)
                this.Text += " facturation";
            else
                this.Text += " livraison";

            // Fills the browser with the addresses of the order's client, keyed by its member
            // number.
            this.browseAdresses1.LoadFromTabForm(cdeclient.Client.NoMembre);
        }

        private void vButtonSelect_Click(object sender, EventArgs e)
        {
            // Nothing happens unless the browser reports a valid selection.
            if (browseAdresses1.BrowseAdresses.SelectValide())
            {
                try
                {
                    // The selected row's reference field, as a string, is the address number
                    // passed to InfosAdresse.CreateFromNo.
                    string no_adresse = System.Convert.ToString(browseAdresses1.BrowseAdresses.ChampDeReference);

                    Traitment T_ = new Traitment();
                    T_.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
                    {
                        InfosAdresse Adresse = InfosAdresse.CreateFromNo(Source, SGBDM.ListeConnexions, no_adresse);
                        
                        if (_TypeAdresse == TypeAdresse.Livraison)
                        {
                            _CdeClient.SetAdresseLivraison(Adresse);
                        }

                        else
                        {
                            _CdeClient.SetAdresseFacturation(Adresse);
                        }
                                
                        
                    };
                    T_.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
                    {

						// The dialog closes and the owner form records the order whether or not
						// the work step reported an error.
						PrepareCde frmPrepareCde = this.Owner as PrepareCde;

                        this.Close();
                        frmPrepareCde.RecordCommande();
                    };
                    T_.BeginExecute(this);
                }
                catch (Exception ex)
                {
                    // Exceptions thrown while preparing the Traitment are only logged.
                    ULog.AppLog.Error(ex);
                }
            }
        }

        private void vButtonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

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

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.vButtonClose = new VegaControl.Templates.VButtonTemplate();
            this.vButtonSelect = new VegaControl.Templates.VButtonTemplate();
            this.browseAdresses1 = new Clients.TabForms.GestionAdresses();
            this.vGroupBox1 = new VegaControl.VGroupBox();
            this.vGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // vButtonClose
            // 
            this.vButtonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonClose.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Close;
            this.vButtonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.vButtonClose.IconSize = 32;
            this.vButtonClose.Image = null;
            this.vButtonClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonClose.ImageFromIconPack = "Fermer";
            this.vButtonClose.Location = new System.Drawing.Point(545, 310);
            this.vButtonClose.MultiLineLabel = true;
            this.vButtonClose.Name = "vButtonClose";
            this.vButtonClose.Size = new System.Drawing.Size(75, 23);
            this.vButtonClose.TabIndex = 0;
            this.vButtonClose.Text = "&Fermer";
            this.vButtonClose.UseVisualStyleBackColor = true;
            this.vButtonClose.Click += new System.EventHandler(this.vButtonClose_Click);
            // 
            // vButtonSelect
            // 
            this.vButtonSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonSelect.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Select;
            this.vButtonSelect.IconSize = 32;
            this.vButtonSelect.Image = null;
            this.vButtonSelect.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonSelect.ImageFromIconPack = "Ok";
            this.vButtonSelect.Location = new System.Drawing.Point(517, 263);
            this.vButtonSelect.MultiLineLabel = true;
            this.vButtonSelect.Name = "vButtonSelect";
            this.vButtonSelect.Size = new System.Drawing.Size(91, 23);
            this.vButtonSelect.TabIndex = 1;
            this.vButtonSelect.Text = "Sé&lectionner";
            this.vButtonSelect.UseVisualStyleBackColor = true;
            this.vButtonSelect.Click += new System.EventHandler(this.vButtonSelect_Click);
            // 
            // browseAdresses1
            // 
            this.browseAdresses1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.browseAdresses1.BackColor = System.Drawing.SystemColors.Control;
            this.browseAdresses1.BrowseParent = null;
            this.browseAdresses1.Location = new System.Drawing.Point(6, 19);
            this.browseAdresses1.Name = "browseAdresses1";
            this.browseAdresses1.ShowButtonAdrPrincipale = false;
            this.browseAdresses1.Size = new System.Drawing.Size(602, 267);
            this.browseAdresses1.TabIndex = 2;
            // 
            // vGroupBox1
            // 
            this.vGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vGroupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBox1.Controls.Add(this.vButtonSelect);
            this.vGroupBox1.Controls.Add(this.browseAdresses1);
            this.vGroupBox1.Location = new System.Drawing.Point(12, 12);
            this.vGroupBox1.Name = "vGroupBox1";
            this.vGroupBox1.Size = new System.Drawing.Size(614, 292);
            this.vGroupBox1.TabIndex = 3;
            this.vGroupBox1.TabStop = false;
            this.vGroupBox1.Text = "Sélectionner une adresse";
            // 
            // ChangeAdresse
            // 
            this.AcceptButton = this.vButtonSelect;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.vButtonClose;
            this.ClientSize = new System.Drawing.Size(638, 345);
            this.Controls.Add(this.vGroupBox1);
            this.Controls.Add(this.vButtonClose);
            this.Name = "ChangeAdresse";
            this.Text = "Changement de l\'adresse de";
            this.vGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
