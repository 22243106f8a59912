/*
 * Shows the bank deposit records from entremisebanque, with the linked bank account name, in a
 * browse list that the user can create, cancel and print from. Creating a deposit opens a separate
 * entry window, and the list is rebuilt when that window reactivates this one. Cancelling confirms
 * with the user and then starts a background process. That process reads the remisebanque rows
 * tied to the selected record, sends one replication batch that deletes the record and rewrites
 * those rows, and rebuilds the list only if no error was reported. Printing previews a report for
 * the selected numbers, and both extra buttons follow the selection, list content and modification
 * right.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Listes;
using Templates;
using VegaControl;

namespace GestionVte.RemiseBanque
{
	/// <summary>
	/// Gestion de la liste des remises en banque
	/// </summary>
	public class ParamRemiseBanque : ManagingWindow
	{
		# region Variables
		private Browse.BrowseColumnHeader bLibelle;
		private Browse.BrowseColumnHeader bCodeRemise;
		private Browse.BrowseColumnHeader bDate;
		private Browse.BrowseColumnHeader bCompte;
		/// <summary>
		/// Cancel-deposit button; it is enabled only through browse_ApresConstructionListe and
		/// browse_EvGestionBouton.
		/// </summary>
		private VButton vButton1;
		private VegaControl.Templates.VButtonTemplate vButtonTemplateEdition;
		# endregion

		/// <summary>
		/// Constructeur
		/// </summary>
		public ParamRemiseBanque()
		{
			// Obligatoire pour Windows Form Designer
			InitializeComponent();
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur de Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.bLibelle = new Browse.BrowseColumnHeader();
			this.bCodeRemise = new Browse.BrowseColumnHeader();
			this.bDate = new Browse.BrowseColumnHeader();
			this.bCompte = new Browse.BrowseColumnHeader();
			this.vButton1 = new VegaControl.VButton();
			this.vButtonTemplateEdition = new VegaControl.Templates.VButtonTemplate();
			((System.ComponentModel.ISupportInitialize)(this.vPictureBox)).BeginInit();
			this.vTabControl.SuspendLayout();
			this.vTabPageMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// vSeparator1
			// 
			this.vSeparator1.Size = new System.Drawing.Size(596, 16);
			this.vToolTip.SetToolTip(this.vSeparator1, "");
			// 
			// vSeparator2
			// 
			this.vSeparator2.Size = new System.Drawing.Size(652, 16);
			this.vToolTip.SetToolTip(this.vSeparator2, "");
			// 
			// vLabelTxt
			// 
			this.vLabelTxt.Size = new System.Drawing.Size(588, 40);
			this.vLabelTxt.Text = "Gérez ici la liste de vos remises en banques.";
			this.vToolTip.SetToolTip(this.vLabelTxt, "");
			// 
			// vButtonClose
			// 
			this.vButtonClose.Location = new System.Drawing.Point(580, 256);
			this.vToolTip.SetToolTip(this.vButtonClose, "Ferme la fenêtre");
			// 
			// vButtonSelect
			// 
			this.vButtonSelect.Location = new System.Drawing.Point(483, 256);
			this.vToolTip.SetToolTip(this.vButtonSelect, "Sélectionne l\'élément");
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
			this.vPictureBox.ImageFromIconPack = "paramSociete";
			this.vToolTip.SetToolTip(this.vPictureBox, "");
			// 
			// vTabControl
			// 
			this.vTabControl.Size = new System.Drawing.Size(652, 184);
			this.vToolTip.SetToolTip(this.vTabControl, "");
			// 
			// vTabPageMain
			// 
			this.vTabPageMain.Size = new System.Drawing.Size(644, 158);
			this.vToolTip.SetToolTip(this.vTabPageMain, "");
			// 
			// browse
			// 
			this.browse.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bLibelle,
            this.bDate,
            this.bCodeRemise,
            this.bCompte});
			this.browse.SauveIcone = true;
			this.browse.Size = new System.Drawing.Size(644, 158);
			this.browse.SqlAddTable = "entremisebanque AS e LEFT JOIN comptebanque AS c ON (c.no_comptebanque = e.no_comp" +
    "tebanque)";
			this.browse.SqlChampDeReference = "e.no_entremisebanque";
			this.browse.TailleHeader = 20;
			this.browse.Tailleligne = 18;
			this.browse.TailleSupHeader = 20;
			this.vToolTip.SetToolTip(this.browse, "");
			this.browse.TypeFormSaisie = "GestionVte.RemiseBanque.ParamRemiseBanqueModif, GestionVte";
			this.browse.EvGestionBouton += new System.EventHandler(this.browse_EvGestionBouton);
			this.browse.SelectedIndexChanged += new Listes.BListView.PSelectedIndexChanged(this.browse_SelectedIndexChanged);
			this.browse.EventCreation += new Listes.EventData(this.browse_EventCreation);
			this.browse.ApresConstructionListe += new Listes.EventBrowse(this.browse_ApresConstructionListe);
			// 
			// bLibelle
			// 
			this.bLibelle.ChampSQL = "e.libelle";
			this.bLibelle.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.bLibelle.ColForeColor = System.Drawing.Color.Black;
			this.bLibelle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bLibelle.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bLibelle.IconPackImg = null;
			this.bLibelle.ImageIndex = 0;
			this.bLibelle.ListView = this.browse;
			this.bLibelle.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bLibelle.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bLibelle.Text = "Libellés";
			this.bLibelle.Width = 180;
			// 
			// bCodeRemise
			// 
			this.bCodeRemise.ChampSQL = "e.code_remise";
			this.bCodeRemise.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bCodeRemise.ColForeColor = System.Drawing.Color.Black;
			this.bCodeRemise.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCodeRemise.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bCodeRemise.IconPackImg = null;
			this.bCodeRemise.ListView = this.browse;
			this.bCodeRemise.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bCodeRemise.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCodeRemise.Text = "Codes remises";
			this.bCodeRemise.Width = 120;
			// 
			// bDate
			// 
			this.bDate.AutoTotal = true;
			this.bDate.ChampSQL = "e.date";
			this.bDate.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bDate.ColForeColor = System.Drawing.Color.Black;
			this.bDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bDate.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bDate.FormatChamp = RepCommon.ColumnCasing.Date;
			this.bDate.IconPackImg = null;
			this.bDate.ListView = this.browse;
			this.bDate.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bDate.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bDate.Text = "Dates";
			this.bDate.Width = 100;
			// 
			// bCompte
			// 
			this.bCompte.ChampSQL = "c.nom";
			this.bCompte.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bCompte.ColForeColor = System.Drawing.Color.Black;
			this.bCompte.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCompte.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bCompte.IconPackImg = null;
			this.bCompte.ListView = this.browse;
			this.bCompte.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bCompte.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCompte.Text = "Comptes";
			this.bCompte.Width = 90;
			// 
			// vButton1
			// 
			this.vButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.vButton1.IconSize = 32;
			this.vButton1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButton1.ImageFromIconPack = "Annuler";
			this.vButton1.Location = new System.Drawing.Point(257, 249);
			this.vButton1.MultiLineLabel = true;
			this.vButton1.Name = "vButton1";
			this.vButton1.Size = new System.Drawing.Size(75, 23);
			this.vButton1.TabIndex = 6010;
			this.vButton1.Text = "&Annuler";
			this.vToolTip.SetToolTip(this.vButton1, "Annuler la remise en banque");
			this.vButton1.UseVisualStyleBackColor = true;
			this.vButton1.Click += new System.EventHandler(this.vButton1_Click);
			// 
			// vButtonTemplateEdition
			// 
			this.vButtonTemplateEdition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.vButtonTemplateEdition.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Edit;
			this.vButtonTemplateEdition.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.vButtonTemplateEdition.Enabled = false;
			this.vButtonTemplateEdition.IconSize = 32;
			this.vButtonTemplateEdition.Image = null;
			this.vButtonTemplateEdition.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButtonTemplateEdition.ImageFromIconPack = "imprimer";
			this.vButtonTemplateEdition.Location = new System.Drawing.Point(338, 249);
			this.vButtonTemplateEdition.MultiLineLabel = true;
			this.vButtonTemplateEdition.Name = "vButtonTemplateEdition";
			this.vButtonTemplateEdition.Size = new System.Drawing.Size(75, 23);
			this.vButtonTemplateEdition.TabIndex = 6011;
			this.vButtonTemplateEdition.Text = "&Editer";
			this.vToolTip.SetToolTip(this.vButtonTemplateEdition, "Valide les modifications et prépare l\'impression des informations");
			this.vButtonTemplateEdition.UseVisualStyleBackColor = true;
			this.vButtonTemplateEdition.Click += new System.EventHandler(this.vButtonTemplateEdition_Click);
			// 
			// ParamRemiseBanque
			// 
			this.ClientSize = new System.Drawing.Size(668, 291);
			this.Controls.Add(this.vButton1);
			this.Controls.Add(this.vButtonTemplateEdition);
			this.Intro = "Gérez ici la liste de vos remises en banques.";
			this.MinimumSize = new System.Drawing.Size(676, 325);
			this.Name = "ParamRemiseBanque";
			this.Picture = "paramSociete";
			this.Rights = ((IOLicence.CSTRights)((IOLicence.CSTRights.Add | (IOLicence.CSTRights.Delete | (IOLicence.CSTRights.Udpdate | IOLicence.CSTRights.Select)))));
			this.Text = "Fenêtre des remises en banques";
			this.vToolTip.SetToolTip(this, "");
			this.Controls.SetChildIndex(this.vButtonTemplateEdition, 0);
			this.Controls.SetChildIndex(this.vButtonSelect, 0);
			this.Controls.SetChildIndex(this.vButton1, 0);
			this.Controls.SetChildIndex(this.vSeparator2, 0);
			this.Controls.SetChildIndex(this.vButtonClose, 0);
			this.Controls.SetChildIndex(this.vButtonCreate, 0);
			this.Controls.SetChildIndex(this.vButtonModify, 0);
			this.Controls.SetChildIndex(this.vButtonDelete, 0);
			this.Controls.SetChildIndex(this.vLabelTxt, 0);
			this.Controls.SetChildIndex(this.vPictureBox, 0);
			this.Controls.SetChildIndex(this.vSeparator1, 0);
			this.Controls.SetChildIndex(this.vTabControl, 0);
			((System.ComponentModel.ISupportInitialize)(this.vPictureBox)).EndInit();
			this.vTabControl.ResumeLayout(false);
			this.vTabPageMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Events
		/// <summary>
		/// Evènement de création d'un nouveau code remise en banque
		/// </summary>
		/// <param name="sender">Objet ayant généré l'évènement</param>
		/// <param name="e">Arguments sur l'évènement en cours</param>
		private void browse_EventCreation(object sender, BrowseEventDataArgs e)
		{
			// Suppression du comportement normal
			e.Cancel = true;

			// Création de la fenêtre de saisie des remises en banque
			SaisieRemiseBanque srb = new SaisieRemiseBanque();
			// Rebuilding the list on reactivation makes the newly entered deposit appear without a
			// manual refresh.
			srb.ApresParentReactive += new EventHandler(srb_ApresParentReactive);
			srb.ShowOwned(this);
		}
		/// <summary>
		/// Méthode après fermeture de la fenêtre des remises en banque
		/// </summary>
		/// <param name="sender">Objet ayant généré l'évènement</param>
		/// <param name="e">Arguments sur l'évènement en cours</param>
		private void srb_ApresParentReactive(object sender, EventArgs e)
		{
			// Régénération de la liste
			browse.GeneListe();
		}
		private void traitement_TraitmentComplete(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
		{
			// A non-null Error leaves the list as it was, so a failed cancellation shows no
			// change.
			if (Error == null)
			{
				this.browse.GeneListe();
			}
		}
		private void traitement_TraitmentProc(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
		{
			// Single quotes are doubled to keep the reference inside the SQL literal, for example
			// O'x becomes O''x.
			RepGestionSQL.SQLDirectReader reader = new RepGestionSQL.SQLDirectReader
			(
				LienSGBDM.SGBDM.ListeConnexions,
				string.Format
				(
					"SELECT no_remisebanque FROM remisebanque WHERE no_entremisebanque = '{0}'",
					Convert.ToString(Source.ContextDatas[0]).Replace("'", "''")
				)
			);
			reader.DatasTraitment += new RepGestionSQL.SQLDirectReader.DataTraitmentEventHandler(reader_DatasTraitment);
			reader.Execute(Source);
			// This list is the one stored by reader_DatasTraitment while Execute read the rows.
			List<string> no_remisebanques = (List<string>)reader.ContextReturnData;

			RepGestionBase.Replication.Instructions instructions = new RepGestionBase.Replication.Instructions();
			// The record deletion is always queued, and the rewrite of linked rows is added only
			// when at least one was found.
			instructions.Add(GestionBase.Delete.EntRemiseBanque((string)Source.ContextDatas[0], "0"));
			if (no_remisebanques.Count>0)
			{
				// One mass update sets no_entremisebanque to the %nil% value and notedit to true
				// on every collected row.
				instructions.Add(new RepGestionBase.Replication.InstructionUpdateMasse
				(
					"remisebanque",
					new RepGestionBase.Replication.Field[]
					{
						new RepGestionBase.Replication.Field("no_entremisebanque","%nil%"),
						new RepGestionBase.Replication.Field("notedit", true)
					},
					no_remisebanques
				));
			}
			RepClient.RepMessage message = LienSGBDM.SGBDM.SendToReplicateur(Source, instructions);

			// Any reply code other than 250 is treated as failure and raised as a RepException
			// built from that reply.
			if ((int)message.AnswerCode != 250)
			{
				throw new RepGestionBase.RepException(message);
			}
		}
		private void reader_DatasTraitment(RepGestionSQL.SQLDirectReader Reader, RepGestionSQL.SQLReaderResult SqlDataResult)
		{
			List<string> nos = new List<string>();

			while (SqlDataResult.DataReader.Read())
			{
				// CancelCheck runs before each row is added, so it is called once per row read.
				Reader.CancelCheck();
				nos.Add(SqlDataResult.DataReader.GetString(0));
			}

			// Handing the ids back through ContextReturnData is how traitement_TraitmentProc
			// receives them after Execute.
			Reader.ContextReturnData = nos;
		}
		private void browse_ApresConstructionListe(object sender, EventBrowseArgs e)
		{
			// Both conditions must hold, so an empty list disables cancelling even when
			// modification is allowed.
			this.vButton1.Enabled = (browse.Items.Count==0?false:true) && this.browse.AutorisationDeModification;
		}
		private void vButton1_Click(object sender, EventArgs e)
		{
			if (browse.SelectValide())
			{
				// Button2 makes No the default answer, so pressing Enter does not cancel the
				// deposit.
				if (MessageBox.Show(this, LoadResources.LoadPack.Translate("Voulez-vous réellement annuler cette remise en banque"), LoadResources.LoadPack.Translate("Attention"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					DesignProgress.Traitment process = new DesignProgress.Traitment();
					process.TraitmentProc += new DesignProgress.Traitment.TraitmentEventHandler(traitement_TraitmentProc);
					process.TraitmentComplete += new DesignProgress.Traitment.TraitmentCompleteEventHandler(traitement_TraitmentComplete);
					// The selected reference value is passed to the process as its context data.
					process.BeginExecute(this, browse.ChampDeReference);
				}
			}
		}
		private void browse_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (browse.SelectValide())
			{
				this.vButtonTemplateEdition.Enabled = true;
			}
			else
			{
				this.vButtonTemplateEdition.Enabled = false;
			}
		}
		private void vButtonTemplateEdition_Click(object sender, EventArgs e)
		{
			string[] no_remises = this.browse.GetSelectedNoInterne();

			// With no selected numbers, nothing is printed and no preview opens.
			if (no_remises != null && no_remises.Length>0)
			{
				LienSGBDM.Impressions.VReporter.BuildAndPreview(this, delegate (LienSGBDM.ContexteFrontEnd ctx)
				{
					// The report is built from the front-end context, an empty string and the
					// selected numbers.
					return new EditionsSpec.RemisesBanque.RemiseEnBanque(ctx, "", no_remises);
				}, LoadResources.LoadPack.CurrentCulture);
			}
		}
		private void browse_EvGestionBouton(object sender, EventArgs e)
		{
			// Only the modification right is checked here; after list construction, an empty list
			// also disables the button.
			this.vButton1.Enabled = this.browse.AutorisationDeModification;
		}
		# endregion
	}
}
