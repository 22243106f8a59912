/*
 * Lists si_template rows in a browse with label, domain name and address columns, keyed by
 * no_si_template. It names TemplateModif by its type string as the browse's entry form.
 */
using System.Windows.Forms;
using AvForm;
using Browse;
using Listes;
using System.Collections.Generic;
using CustomReports;
using Templates;
using IOLicence;

namespace iCatalog.WindowsAdded
{
	/// <summary>
	/// Fenêtre de gestion des canevas de sites Internet.
	/// </summary>
	public class TemplatesList : ManagingWindow
	{
		private System.ComponentModel.IContainer components;
    #region Définition

    private BrowseColumnHeader browseColumnHeader1;
    private BrowseColumnHeader browseColumnHeader2;
    private BrowseColumnHeader browseColumnHeader3;

    #endregion

		/// <summary>
		/// Condition supplémentaire appliquée à la liste.
		/// </summary>
		public override string AddConditionWhere
		{
			get
			{
				// The filter is read from and written to the browse directly, so a condition set
				// here applies to the list it shows.
				return browse.SqlAddWhere;
			}
			set
			{
				browse.SqlAddWhere = value;
			}
		}

		/// <summary>
		/// Constructeur de la Fenêtre.
		/// </summary>
		public TemplatesList()
		{
			InitializeComponent();
    }

		/// <summary> 
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose, not from finalization.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur de composants

		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.browseColumnHeader1 = new Browse.BrowseColumnHeader();
			this.browseColumnHeader2 = new Browse.BrowseColumnHeader();
			this.browseColumnHeader3 = new Browse.BrowseColumnHeader();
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
			this.vLabelTxt.Text = "Gérer ici les différents canevas de sites Internet.";
			this.vToolTip.SetToolTip(this.vLabelTxt, "");
			// 
			// vButtonClose
			// 
			this.vToolTip.SetToolTip(this.vButtonClose, "Ferme la fenêtre");
			// 
			// vButtonSelect
			// 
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
            this.browseColumnHeader1,
            this.browseColumnHeader2,
            this.browseColumnHeader3});
			this.browse.SqlAddTable = "si_template";
			this.browse.SqlChampDeReference = "no_si_template";
			this.browse.TailleHeader = 20;
			this.browse.Tailleligne = 18;
			this.browse.TailleSupHeader = 20;
			this.browse.GuidBrowse = "{9ABA0F08-D981-42B1-8D0C-16D8931B66C7}";
			this.vToolTip.SetToolTip(this.browse, "");
			this.browse.TypeFormSaisie = "iCatalog.WindowsAdded.TemplateModif, iCatalog";
			// 
			// browseColumnHeader1
			// 
			this.browseColumnHeader1.ChampSQL = "libelle";
			this.browseColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeader1.ColForeColor = System.Drawing.Color.Black;
			this.browseColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeader1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.browseColumnHeader1.IconPackImg = null;
			this.browseColumnHeader1.ListView = this.browse;
			this.browseColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.browseColumnHeader1.PosIndex = 0;
			this.browseColumnHeader1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeader1.Text = "Libellé";
			this.browseColumnHeader1.Width = 120;
			// 
			// browseColumnHeader2
			// 
			this.browseColumnHeader2.ChampSQL = "domain_name";
			this.browseColumnHeader2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeader2.ColForeColor = System.Drawing.Color.Black;
			this.browseColumnHeader2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeader2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.browseColumnHeader2.IconPackImg = null;
			this.browseColumnHeader2.ListView = this.browse;
			this.browseColumnHeader2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.browseColumnHeader2.PosIndex = 1;
			this.browseColumnHeader2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeader2.Text = "Nom de domaine";
			this.browseColumnHeader2.Width = 120;
			// 
			// browseColumnHeader3
			// 
			this.browseColumnHeader3.ChampSQL = "path";
			this.browseColumnHeader3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeader3.ColForeColor = System.Drawing.Color.Black;
			this.browseColumnHeader3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeader3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.browseColumnHeader3.IconPackImg = null;
			this.browseColumnHeader3.ListView = this.browse;
			this.browseColumnHeader3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.browseColumnHeader3.PosIndex = 2;
			this.browseColumnHeader3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeader3.Text = "Adresse";
			this.browseColumnHeader3.Width = 120;
			// 
			// TemplatesList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(448, 286);
			this.Intro = "Gérer ici les différents canevas de sites Internet.";
			this.Name = "TemplatesList";
			this.Rights = IOLicence.CSTRights.ReadOnly;
			this.Text = "Fenêtre des canevas";
			this.vToolTip.SetToolTip(this, "");
			((System.ComponentModel.ISupportInitialize)(this.vPictureBox)).EndInit();
			this.vTabControl.ResumeLayout(false);
			this.vTabPageMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
