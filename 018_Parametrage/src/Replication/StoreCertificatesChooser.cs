/*
 * Dialog that lists the certificates a licence server returns for the current licence and lets the
 * user pick one. The constructor hands GetCertificates to the list, which calls it to fill its
 * rows. Selecting a valid row enables the Valid button. Clicking it copies that row's certificate
 * into ChoosedCertificate before the form closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Net.Cache;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using AvForm;
using IOLicence;
using Listes;
using VegaControl.Templates;

namespace Parametrage.Replication
{
	public class StoreCertificatesChooser : VForm
    {
        /// <summary>
        /// Stays null unless a valid row was selected when Valid was clicked.
        /// </summary>
        public X509Certificate2 ChoosedCertificate;


        private Listes.ListeAvecBouton listeAvecBouton1;
        private Listes.BColumnHeader bColumnHeader1;
        private Listes.BColumnHeader bColumnHeader2;
        private Listes.BColumnHeader bColumnHeader3;
        private VButtonTemplate vButtonTemplateCancel;
        private VButtonTemplate vButtonTemplateValid;
        private VegaControl.Templates.VExplainations vExplainations1;
        private IContainer components;

        public StoreCertificatesChooser()
        {
            InitializeComponent();
            // Has to follow InitializeComponent, because the list control only exists once that
            // call has run.
            this.listeAvecBouton1.ThreadStart = new Listes.ListeAvecBouton.ListDelegateOrder(GetCertificates);

        }

        private void vButtonTemplateCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void vButtonTemplateValid_Click(object sender, EventArgs e)
        {
            if (this.listeAvecBouton1.SelectValide() == true)
            {
                // Module index 3 holds the X509Certificate2 object that GetCertificates stored
                // with each row, and the cast relies on that layout.
                ChoosedCertificate = (X509Certificate2)this.listeAvecBouton1.Items[this.listeAvecBouton1.Selected].data[3].donnee;
            }
            this.Close();
        }
        /// <summary>
        /// Keeps the Valid button enabled only while a valid row is selected.
        /// </summary>
        private void listeAvecBouton1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.listeAvecBouton1.SelectValide() == true)
            {
                this.vButtonTemplateValid.Enabled = true;
                return;
            }
            this.vButtonTemplateValid.Enabled = false;
        }
        private void GetCertificates(ref Listes.BListViewItem IndexDeSelection, Listes.BListViewItemCollection Items)
        {
            // Cleared first, so calling it again replaces the rows instead of adding duplicates.
            Items.Clear();

            IOLicence.IOLicence currentLicence = LienSGBDM.SGBDM.Replicateur.CurrentLicence;

            // With no current licence, no request is sent and the list stays empty.
            if (currentLicence != null)
            {

                WebClient web = new WebClient();
                NameValueCollection parameters = new NameValueCollection();
                parameters.Add("action", "certificates");
                parameters.Add("licence_id", currentLicence.LicenceID);
                parameters.Add("passphrase", currentLicence.Passphrase);
                // Bypassing the cache makes each load return the server's current list.
                web.CachePolicy = new RequestCachePolicy(RequestCacheLevel.BypassCache);
                //Send the data to the server  
                string[] response = Encoding.UTF8.GetString(web.UploadValues("https://licences.example/licence-validation/".Replace("http:", "https:"), "POST", parameters)).Split(new char[] { '\n', '\r' });
                // The response is split on both CR and LF, so a CRLF line ending yields an empty
                // string, which is skipped.
                foreach (string s in response)
                {
                    if (s != "")
                    {
                        // Each line is semicolon-separated: field 0 is shown as is, field 1 is
                        // Base64-encoded UTF-8 text, and field 2 is the Base64-encoded
                        // certificate.
                        string[] role = s.Split(';');
                        // Lines with fewer than three fields, or with an empty certificate field,
                        // are skipped.
                        if (role.Length > 2 && role[2] != "")
                        {
                            X509Certificate2 cert = new X509Certificate2(Convert.FromBase64String(role[2]));
                            // Only the first three modules fill the three columns; the fourth
                            // carries the certificate object so that Valid can retrieve it.
                            Listes.BListViewItem blist = new Listes.BListViewItem(new BListViewModule[] { new BListViewModule(cert.Subject), 
                        new BListViewModule(Encoding.UTF8.GetString(Convert.FromBase64String(role[1]))),
                        new BListViewModule(role[0]),
                        new BListViewModule(cert)});
                            Items.Add(blist);
                        }
                    }
                }
            }
        }
 
		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit Dispose call releases the designer components.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StoreCertificatesChooser));
            this.vExplainations1 = new VegaControl.Templates.VExplainations();
            this.listeAvecBouton1 = new Listes.ListeAvecBouton();
            this.vButtonTemplateCancel = new VegaControl.Templates.VButtonTemplate();
            this.vButtonTemplateValid = new VegaControl.Templates.VButtonTemplate();
            this.bColumnHeader1 = new Listes.BColumnHeader();
            this.bColumnHeader2 = new Listes.BColumnHeader();
            this.bColumnHeader3 = new Listes.BColumnHeader();
            this.SuspendLayout();
            // 
            // vExplainations1
            // 
            this.vExplainations1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vExplainations1.BackColor = System.Drawing.SystemColors.Control;
            this.vExplainations1.ColorFix = true;
            this.vExplainations1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.vExplainations1.Image = null;
            this.vExplainations1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.vExplainations1.Location = new System.Drawing.Point(12, 9);
            this.vExplainations1.Name = "vExplainations1";
            this.vExplainations1.Size = new System.Drawing.Size(666, 32);
            this.vExplainations1.TabIndex = 0;
            this.vExplainations1.Text = resources.GetString("vExplainations1.Text");
            this.vExplainations1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vExplainations1, "");
            // 
            // listeAvecBouton1
            // 
            this.listeAvecBouton1.AllowDrop = true;
            this.listeAvecBouton1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listeAvecBouton1.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.listeAvecBouton1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.listeAvecBouton1.BCreer = null;
            this.listeAvecBouton1.BModifier = null;
            this.listeAvecBouton1.BSelect = null;
            this.listeAvecBouton1.BSupprimer = null;
            this.listeAvecBouton1.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.listeAvecBouton1.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.listeAvecBouton1.ColorGrille = System.Drawing.Color.LightGray;
            this.listeAvecBouton1.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(237)))), ((int)(((byte)(245)))));
            this.listeAvecBouton1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.listeAvecBouton1.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(203)))), ((int)(((byte)(231)))));
            this.listeAvecBouton1.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.listeAvecBouton1.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColumnHeader1,
            this.bColumnHeader2,
            this.bColumnHeader3});
            this.listeAvecBouton1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.listeAvecBouton1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.listeAvecBouton1.Location = new System.Drawing.Point(12, 44);
            this.listeAvecBouton1.Name = "listeAvecBouton1";
            this.listeAvecBouton1.SelectNiveauTree = 0;
            this.listeAvecBouton1.Size = new System.Drawing.Size(666, 195);
            this.listeAvecBouton1.TabIndex = 0;
            this.listeAvecBouton1.TailleHeader = 20;
            this.listeAvecBouton1.Tailleligne = 18;
            this.listeAvecBouton1.TailleSupHeader = 20;
            this.listeAvecBouton1.Text = "listeAvecBouton1";
            this.vToolTip.SetToolTip(this.listeAvecBouton1, "");
            this.listeAvecBouton1.TreeColumn = null;
            this.listeAvecBouton1.TypeFormSaisie = "";
            this.listeAvecBouton1.SelectedIndexChanged += new Listes.BListView.PSelectedIndexChanged(this.listeAvecBouton1_SelectedIndexChanged);
            // 
            // vButtonTemplateCancel
            // 
            this.vButtonTemplateCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonTemplateCancel.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.ExcelLike;
            this.vButtonTemplateCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.vButtonTemplateCancel.IconSize = 32;
            this.vButtonTemplateCancel.Image = null;
            this.vButtonTemplateCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonTemplateCancel.ImageFromIconPack = "Annuler";
            this.vButtonTemplateCancel.Location = new System.Drawing.Point(603, 245);
            this.vButtonTemplateCancel.MultiLineLabel = true;
            this.vButtonTemplateCancel.Name = "vButtonTemplateCancel";
            this.vButtonTemplateCancel.Size = new System.Drawing.Size(75, 23);
            this.vButtonTemplateCancel.TabIndex = 1;
            this.vButtonTemplateCancel.Text = "&Annuler";
            this.vToolTip.SetToolTip(this.vButtonTemplateCancel, "");
            this.vButtonTemplateCancel.UseVisualStyleBackColor = true;
            this.vButtonTemplateCancel.Click += new System.EventHandler(this.vButtonTemplateCancel_Click);
            // 
            // vButtonTemplateValid
            // 
            this.vButtonTemplateValid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonTemplateValid.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Ok;
            this.vButtonTemplateValid.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.vButtonTemplateValid.IconSize = 32;
            this.vButtonTemplateValid.Image = null;
            this.vButtonTemplateValid.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonTemplateValid.ImageFromIconPack = "Ok";
            this.vButtonTemplateValid.Location = new System.Drawing.Point(522, 245);
            this.vButtonTemplateValid.MultiLineLabel = true;
            this.vButtonTemplateValid.Name = "vButtonTemplateValid";
            this.vButtonTemplateValid.Size = new System.Drawing.Size(75, 23);
            this.vButtonTemplateValid.TabIndex = 2;
            this.vButtonTemplateValid.Text = "&Valider";
            this.vToolTip.SetToolTip(this.vButtonTemplateValid, "");
            this.vButtonTemplateValid.UseVisualStyleBackColor = true;
            this.vButtonTemplateValid.Click += new System.EventHandler(this.vButtonTemplateValid_Click);
            // 
            // bColumnHeader1
            // 
            this.bColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader1.IconPackImg = null;
            this.bColumnHeader1.ListView = this.listeAvecBouton1;
            this.bColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader1.PosIndex = 0;
            this.bColumnHeader1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.Text = "Certificat attribué à :";
            this.bColumnHeader1.Width = 200;
            // 
            // bColumnHeader2
            // 
            this.bColumnHeader2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader2.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader2.IconPackImg = null;
            this.bColumnHeader2.ListView = this.listeAvecBouton1;
            this.bColumnHeader2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader2.PosIndex = 1;
            this.bColumnHeader2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader2.Text = "Nom de la machine installée";
            this.bColumnHeader2.Width = 160;
            // 
            // bColumnHeader3
            // 
            this.bColumnHeader3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader3.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader3.IconPackImg = null;
            this.bColumnHeader3.ListView = this.listeAvecBouton1;
            this.bColumnHeader3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader3.PosIndex = 2;
            this.bColumnHeader3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader3.Text = "N.U.R.";
            this.bColumnHeader3.Width = 60;
            // 
            // StoreCertificatesChooser
            // 
            this.AcceptButton = this.vButtonTemplateValid;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.vButtonTemplateCancel;
            this.ClientSize = new System.Drawing.Size(690, 280);
            this.Controls.Add(this.vButtonTemplateValid);
            this.Controls.Add(this.vButtonTemplateCancel);
            this.Controls.Add(this.listeAvecBouton1);
            this.Controls.Add(this.vExplainations1);
            this.Name = "StoreCertificatesChooser";
            this.Text = "Magasin de certificats publiques";
            this.vToolTip.SetToolTip(this, "");
            this.ResumeLayout(false);

        }
        #endregion Code généré par le Concepteur Windows Form

		#endregion
    }
}
