/*
 * Shows a dialog for creating a new order from a website number and a member number. Clicking
 * Valider checks that both values exist, then starts a DesignProgress.Traitment job. The job loads
 * the site configuration, the client and the member's addresses, and builds the order in
 * CdeClient. Only when the job reports no error does the completion handler set DialogResult to OK
 * and close the form, so callers should read CdeClient after an OK result.
 */
using LienSGBDM;
using logger;
using Parametre;
using piu_iCatalog.GestionCdes;
using RepCommon;
using RepGestionSQL;
using System;
using System.Drawing;
using System.Windows.Forms;
using TemplateObjet;
using VegaControl.Templates;

namespace iCatalog.UserInterface
{
	/// <summary>
	/// Boîte de dialogue de création d'une nouvelle commande
	/// </summary>
	public class ChoixSiteInternet : AvForm.VForm
	{
		#region Champs

		/// <summary>
		/// Commande client créée
		/// </summary>
		public CommandeClient CdeClient;

		/// <summary>
		/// Nécessaire pour le concepteur
		/// </summary>
		private System.ComponentModel.IContainer components;

		private AvTextBox.AvRechFile avRechFileSiteInternet;

		private VegaControl.VLabel vLabelDesc;

		private VButtonTemplate vButtonAnnuler;

		private VButtonTemplate vButtonValider;

		private VegaControl.VGroupBox vGroupBoxChoixSite;

		private VegaControl.VLabel vLabelMembre;

		private VegaControl.VLabel vLabelSiteInternet;

		private AvTextBox.AvRechFile avRechFileMembre;

		#endregion Champs

		#region Constructeurs

		/// <summary>
		/// Constructeur de ChoixSiteInternet
		/// </summary>
		public ChoixSiteInternet()
		{
			InitializeComponent();

			// Pre-fills the website field with the default website number from the current user's
			// parameters. The user can still change it before validating.
			this.avRechFileSiteInternet.Choix = Parametre.CurrentUser.Params.Comportement.NoWebsiteDefaut;
		}

		#endregion Constructeurs

		#region Events

		/// <summary>
		/// Test de la validite des zones
		/// </summary>
		bool CheckDatas()
		{
			// Both fields are checked without short-circuiting, so the member check still runs
			// when the website check has already failed.
			bool retour = true;
			if (!this.avRechFileSiteInternet.CheckMustExist(true))
			{
				retour = false;
			}
			if (!this.avRechFileMembre.CheckMustExist(true))
			{
				retour = false;
			}
			return retour;
		}

		/// <summary>
		/// Bouton de validation
		/// </summary>
		private void vButtonValider_Click(object sender, EventArgs e)
		{
			if (!CheckDatas())
			{
				return;
			}
			try
			{
				// The chosen numbers are copied into locals before the job starts, so the delegate
				// reads these values rather than the controls.
				string no_site_internet = avRechFileSiteInternet.Choix;
				string no_membre = avRechFileMembre.Choix;

				DesignProgress.Traitment tr = new DesignProgress.Traitment();
				tr.TraitmentProc += delegate (DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
				{
					piu_iCatalog.GestionCdes.ConfigSiteInternet isite = piu_iCatalog.GestionCdes.ConfigSiteInternet.CreateFromNo(Source, LienSGBDM.SGBDM.ListeConnexions, no_site_internet);
					InfosReaders.InfosClient client = InfosReaders.InfosClient.CreateFromNo(Source, LienSGBDM.SGBDM.ListeConnexions, no_membre);
					InfosReaders.InfosAdresse[] adresses = InfosReaders.InfosAdresse.CreateFromNoMembre(Source, LienSGBDM.SGBDM.ListeConnexions, no_membre);
					// Each run of the job replaces CdeClient with a new order built from the
					// user's profile and parameters.
					this.CdeClient = new CommandeClient(isite, Parametre.CurrentUser.Params.No_Profil, Parametre.CurrentUser.Params);
					this.CdeClient.SetClient(client);
					// When the member has no addresses, the client is set but neither address is
					// assigned.
					if (adresses.Length > 0)
					{
						// The first billing address in the array is used, and any later ones are
						// ignored.
						foreach (InfosReaders.InfosAdresse a in adresses)
						{
							if (a.Type == TypeAdresses.Facturation)
							{
								this.CdeClient.SetAdresseFacturation(a);
								break;
							}
						}
						foreach (InfosReaders.InfosAdresse a in adresses)
						{
							if (a.Type == TypeAdresses.Livraison)
							{
								this.CdeClient.SetAdresseLivraison(a);
								break;
							}
						}
						// Fallbacks fill a missing address from the other one. For example, a
						// member with only a delivery address gets that address as billing here,
						// and the next check then finds delivery already set. If neither type was
						// found, both stay unchanged.
						if (this.CdeClient.AdresseFacturation == null || this.CdeClient.AdresseFacturation.NoAdresse == "")
						{
							if (this.CdeClient.AdresseLivraison != null)
								this.CdeClient.SetAdresseFacturation(this.CdeClient.AdresseLivraison);
						}
						if (this.CdeClient.AdresseLivraison == null || this.CdeClient.AdresseLivraison.NoAdresse == "")
						{
							if (this.CdeClient.AdresseFacturation != null)
								this.CdeClient.SetAdresseLivraison(this.CdeClient.AdresseFacturation);
						}
					}
				};
				tr.TraitmentComplete += new DesignProgress.Traitment.TraitmentCompleteEventHandler(this.Traitment_TraitmentComplete);
				tr.BeginExecute(this);
			}
			catch (Exception Ex)
			{
				// Logs exceptions raised while setting up or starting the job; the form stays
				// open.
				ULog.AppLog.Error(Ex);
			}
		}

		/// <summary>
		/// Bouton d'annulation
		/// </summary>
		private void vButtonAnnuler_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		#endregion Events

		#region Methodes générales

		/// <summary>
		/// Nettoyage des ressources utilisées
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Code généré par le Concepteur de composants

		/// <summary>
		/// Méthode requise pour la conception - ne modifiez pas 
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.avRechFileSiteInternet = new AvTextBox.AvRechFile();
			this.vLabelDesc = new VegaControl.VLabel();
			this.vButtonAnnuler = new VegaControl.Templates.VButtonTemplate();
			this.vButtonValider = new VegaControl.Templates.VButtonTemplate();
			this.vGroupBoxChoixSite = new VegaControl.VGroupBox();
			this.vLabelMembre = new VegaControl.VLabel();
			this.vLabelSiteInternet = new VegaControl.VLabel();
			this.avRechFileMembre = new AvTextBox.AvRechFile();
			this.vGroupBoxChoixSite.SuspendLayout();
			this.SuspendLayout();
			// 
			// avRechFileSiteInternet
			// 
			this.avRechFileSiteInternet.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.avRechFileSiteInternet.BackColor = System.Drawing.SystemColors.Control;
			this.avRechFileSiteInternet.FormSize = new System.Drawing.Size(0, 0);
			this.avRechFileSiteInternet.IgnoreRef = "";
			this.avRechFileSiteInternet.Location = new Point(119, 71);
			this.avRechFileSiteInternet.Name = "avRechFileSiteInternet";
			this.avRechFileSiteInternet.Size = new Size(190, 21);
			this.avRechFileSiteInternet.TabIndex = 2;
			this.avRechFileSiteInternet.TableToUse = AvTextBox.AvRechFile.table.SiteInternet;
			this.vToolTip.SetToolTip(this.avRechFileSiteInternet, "");
			// 
			// vLabelDesc
			// 
			this.vLabelDesc.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.vLabelDesc.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelDesc.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelDesc.Location = new Point(6, 27);
			this.vLabelDesc.Name = "vLabelDesc";
			this.vLabelDesc.Size = new Size(303, 31);
			this.vLabelDesc.TabIndex = 0;
			this.vLabelDesc.Text = "Veuillez sélectionner les informations relatives à la nouvelle commande :";
			this.vToolTip.SetToolTip(this.vLabelDesc, "");
			// 
			// vButtonAnnuler
			// 
			this.vButtonAnnuler.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.vButtonAnnuler.ButtonTemplate = VButtonTemplateType.Cancel;
			this.vButtonAnnuler.DialogResult = DialogResult.Cancel;
			this.vButtonAnnuler.IconSize = 32;
			this.vButtonAnnuler.Image = null;
			this.vButtonAnnuler.ImageAlign = ContentAlignment.MiddleLeft;
			this.vButtonAnnuler.ImageFromIconPack = "Annuler";
			this.vButtonAnnuler.Location = new System.Drawing.Point(252, 149);
			this.vButtonAnnuler.MultiLineLabel = true;
			this.vButtonAnnuler.Name = "vButtonAnnuler";
			this.vButtonAnnuler.Size = new System.Drawing.Size(75, 23);
			this.vButtonAnnuler.TabIndex = 2;
			this.vButtonAnnuler.Text = "&Annuler";
			this.vToolTip.SetToolTip(this.vButtonAnnuler, "Annule la modification des données et revient aux valeurs précédentes");
			this.vButtonAnnuler.UseVisualStyleBackColor = true;
			this.vButtonAnnuler.Click += new EventHandler(this.vButtonAnnuler_Click);
			// 
			// vButtonValider
			// 
			this.vButtonValider.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.vButtonValider.ButtonTemplate = VButtonTemplateType.Validate;
			this.vButtonValider.DialogResult = DialogResult.None;
			this.vButtonValider.IconSize = 32;
			this.vButtonValider.Image = null;
			this.vButtonValider.ImageAlign = ContentAlignment.MiddleLeft;
			this.vButtonValider.ImageFromIconPack = "Ok";
			this.vButtonValider.Location = new System.Drawing.Point(171, 149);
			this.vButtonValider.MultiLineLabel = true;
			this.vButtonValider.Name = "vButtonValider";
			this.vButtonValider.Size = new System.Drawing.Size(75, 23);
			this.vButtonValider.TabIndex = 1;
			this.vButtonValider.Text = "&Valider";
			this.vToolTip.SetToolTip(this.vButtonValider, "Valide les modifications et ferme la fenêtre");
			this.vButtonValider.UseVisualStyleBackColor = true;
			this.vButtonValider.Click += new EventHandler(this.vButtonValider_Click);
			// 
			// vGroupBoxChoixSite
			// 
			this.vGroupBoxChoixSite.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.vGroupBoxChoixSite.BackColor = System.Drawing.SystemColors.Control;
			this.vGroupBoxChoixSite.Controls.Add(this.vLabelMembre);
			this.vGroupBoxChoixSite.Controls.Add(this.vLabelSiteInternet);
			this.vGroupBoxChoixSite.Controls.Add(this.avRechFileMembre);
			this.vGroupBoxChoixSite.Controls.Add(this.vLabelDesc);
			this.vGroupBoxChoixSite.Controls.Add(this.avRechFileSiteInternet);
			this.vGroupBoxChoixSite.Location = new System.Drawing.Point(12, 12);
			this.vGroupBoxChoixSite.Name = "vGroupBoxChoixSite";
			this.vGroupBoxChoixSite.Size = new System.Drawing.Size(315, 131);
			this.vGroupBoxChoixSite.TabIndex = 0;
			this.vGroupBoxChoixSite.TabStop = false;
			this.vGroupBoxChoixSite.Text = "Nouvelle commande";
			this.vToolTip.SetToolTip(this.vGroupBoxChoixSite, "");
			// 
			// vLabelMembre
			// 
			this.vLabelMembre.AutoSize = true;
			this.vLabelMembre.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelMembre.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelMembre.Location = new System.Drawing.Point(6, 103);
			this.vLabelMembre.Name = "vLabelMembre";
			this.vLabelMembre.Size = new Size(45, 13);
			this.vLabelMembre.TabIndex = 3;
			this.vLabelMembre.Text = "&Membre";
			this.vToolTip.SetToolTip(this.vLabelMembre, "");
			// 
			// vLabelSiteInternet
			// 
			this.vLabelSiteInternet.AutoSize = true;
			this.vLabelSiteInternet.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelSiteInternet.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelSiteInternet.Location = new System.Drawing.Point(6, 76);
			this.vLabelSiteInternet.Name = "vLabelSiteInternet";
			this.vLabelSiteInternet.Size = new Size(64, 13);
			this.vLabelSiteInternet.TabIndex = 1;
			this.vLabelSiteInternet.Text = "&Site Internet";
			this.vToolTip.SetToolTip(this.vLabelSiteInternet, "");
			// 
			// avRechFileMembre
			// 
			this.avRechFileMembre.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.avRechFileMembre.BackColor = System.Drawing.SystemColors.Control;
			this.avRechFileMembre.FormSize = new System.Drawing.Size(0, 0);
			this.avRechFileMembre.IgnoreRef = "";
			this.avRechFileMembre.Location = new Point(119, 98);
			this.avRechFileMembre.Name = "avRechFileMembre";
			this.avRechFileMembre.Size = new Size(190, 21);
			this.avRechFileMembre.TabIndex = 4;
			this.avRechFileMembre.TableToUse = AvTextBox.AvRechFile.table.CompteClient;
			this.vToolTip.SetToolTip(this.avRechFileMembre, "");
			// 
			// ChoixSiteInternet
			// 
			this.AcceptButton = this.vButtonValider;
			this.AutoScaleMode = AutoScaleMode.None;
			this.CancelButton = this.vButtonAnnuler;
			this.ClientSize = new System.Drawing.Size(339, 184);
			this.Controls.Add(this.vGroupBoxChoixSite);
			this.Controls.Add(this.vButtonValider);
			this.Controls.Add(this.vButtonAnnuler);
			this.MinimumSize = new System.Drawing.Size(355, 220);
			this.Name = "ChoixSiteInternet";
			this.Text = "Création d\'une nouvelle commande";
			this.vToolTip.SetToolTip(this, "");
			this.vGroupBoxChoixSite.ResumeLayout(false);
			this.vGroupBoxChoixSite.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion Code généré par le Concepteur de composants

		#region TraitmentComplete

		/// <summary>
		/// When Error is not null, nothing is done: DialogResult stays unchanged and the form stays
		/// open, so the user can retry or cancel.
		/// </summary>
		private void Traitment_TraitmentComplete(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
		{
			if (Error == null)
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		#endregion TraitmentComplete

		#endregion Methodes générales
	}
}
