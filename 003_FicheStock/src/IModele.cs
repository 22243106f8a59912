/*
 * Shows one model's details in label pairs and lets the user step through a linked Browse list
 * with previous and next buttons. Setting BrowseRef subscribes to that list's selection-change and
 * after-build events, and both recompute which buttons are enabled. The buttons call Up or Down on
 * the list. ModifInfo fills the eleven data labels from an array in a fixed order, and NomDuModele
 * passes five of those texts to FormatString.SansChaineVide. UpdateIU renames and hides the four
 * level fields from the current user's settings, and a SizeChanged handler splits the width
 * between the two inner group boxes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Listes;
using TemplateObjet;
using TemplateObjet.API;
using VegaControl;
using AvForm;
using AvTextBox;
using Parametre;

namespace FicheStock
{
	/// <summary>
	/// Description résumée de IModele.
	/// </summary>
	public class IModele : VUserControl
	{
		#region Propriétés
		[Description("Browse de reference pour les défilements"), Category("Liste"), Browsable(true)]
		public Browse.Browse BrowseRef 
		{
			get { return browseRef; }
			set
			{
				// Handlers are removed from the previous list before a new one is attached, so a
				// list that is assigned again does not fire twice into this control.
				if(browseRef!=null)
				{
					browseRef.SelectedIndexChanged -= new BListView.PSelectedIndexChanged(browseRef_SelectedIndexChanged);
					browseRef.ApresConstructionListe -= new EventBrowse(browseRef_ApresConstructionListe);
				}
				if(value != null)
				{
					browseRef = value;
					browseRef.SelectedIndexChanged += new BListView.PSelectedIndexChanged(browseRef_SelectedIndexChanged);
					browseRef.ApresConstructionListe += new EventBrowse(browseRef_ApresConstructionListe);
					// Enables or disables the buttons right away for the new list's current
					// selection instead of waiting for its next event.
					modifbouton();
				}
			}
		}
		public string CodeModele
		{
			get
			{
				// Returns whatever was last written to info[0] by ModifInfo.
				return this.DoubleLabel1.Donnee.Text;
			}
		}
		#endregion
		#region Variables privées
		protected VegaControl.VButton vBPrecedant;
		protected VegaControl.VButton vSuivant;
		private VegaControl.VGroupBox vGroupBox1;
		private AvTextBox.DoubleLabel DoubleLabel1;
		private AvTextBox.DoubleLabel DoubleLabel2;
		private AvTextBox.DoubleLabel DoubleLabel3;
		private AvTextBox.DoubleLabel DoubleLabel4;
		private VegaControl.VGroupBox vGroupBox2;
		private VegaControl.VGroupBox vGroupBox3;
		private AvTextBox.DoubleLabel DoubleLabel5;
		private AvTextBox.DoubleLabel DoubleLabel6;
		private AvTextBox.DoubleLabel DoubleLabel8;
		private AvTextBox.DoubleLabel DoubleLabel9;
		private AvTextBox.DoubleLabel DoubleLabel10;
		private AvTextBox.DoubleLabel DoubleLabel11;
		private Browse.Browse browseRef;
		private AvTextBox.DoubleLabel doubleLabel7;
		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion
		public IModele()
		{
			// Cet appel est requis par le Concepteur Windows Forms.
			InitializeComponent();

			// Permet de désactiver le focus
			SetStyle(ControlStyles.Selectable, false);
			// Clears the designer's "Donnee" placeholders; ModifInfo reads indexes 0 to 10, so the
			// array must have at least eleven entries.
			ModifInfo(new string[]{"","","","","","","","","","",""});

		}
		public override void UpdateIU(UserConfort UserConfort)
		{
			// en mode design on sort
			if(Parametre.Params.DesignMode) return;
			
			base.UpdateIU(UserConfort);
			DoubleLabel2.Nom.Text = TemplateObjet.API.FormatString.Style(Parametre.CurrentUser.Params.Comportement.Niveau1);
			DoubleLabel4.Nom.Text = TemplateObjet.API.FormatString.Style(Parametre.CurrentUser.Params.Comportement.Niveau2);
			DoubleLabel3.Nom.Text = TemplateObjet.API.FormatString.Style(Parametre.CurrentUser.Params.Comportement.Niveau3);
			doubleLabel7.Nom.Text = TemplateObjet.API.FormatString.Style(Parametre.CurrentUser.Params.Comportement.Niveau4);

			// A level whose UNiveau value is -1 hides its label pair, and any other value shows
			// it.
			DoubleLabel2.Visible = Parametre.CurrentUser.Params.Comportement.UNiveau1 != -1 ;
			DoubleLabel4.Visible =Parametre.CurrentUser.Params.Comportement.UNiveau2 != -1 ;
			DoubleLabel3.Visible = Parametre.CurrentUser.Params.Comportement.UNiveau3 != -1 ;
			doubleLabel7.Visible = Parametre.CurrentUser.Params.Comportement.UNiveau4 != -1 ;
		}
		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
			this.vBPrecedant = new VegaControl.VButton();
			this.vSuivant = new VegaControl.VButton();
			this.vGroupBox1 = new VegaControl.VGroupBox();
			this.DoubleLabel11 = new AvTextBox.DoubleLabel();
			this.DoubleLabel10 = new AvTextBox.DoubleLabel();
			this.vGroupBox3 = new VegaControl.VGroupBox();
			this.DoubleLabel9 = new AvTextBox.DoubleLabel();
			this.DoubleLabel8 = new AvTextBox.DoubleLabel();
			this.DoubleLabel5 = new AvTextBox.DoubleLabel();
			this.DoubleLabel6 = new AvTextBox.DoubleLabel();
			this.vGroupBox2 = new VegaControl.VGroupBox();
			this.doubleLabel7 = new AvTextBox.DoubleLabel();
			this.DoubleLabel2 = new AvTextBox.DoubleLabel();
			this.DoubleLabel4 = new AvTextBox.DoubleLabel();
			this.DoubleLabel3 = new AvTextBox.DoubleLabel();
			this.DoubleLabel1 = new AvTextBox.DoubleLabel();
			this.vGroupBox1.SuspendLayout();
			this.vGroupBox3.SuspendLayout();
			this.vGroupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// vBPrecedant
			// 
			this.vBPrecedant.IconSize = 32;
			this.vBPrecedant.ImageFromIconPack = "sqlpc_slow";
			this.vBPrecedant.Location = new System.Drawing.Point(7, 8);
			this.vBPrecedant.MultiLineLabel = true;
			this.vBPrecedant.Name = "vBPrecedant";
			this.vBPrecedant.Size = new System.Drawing.Size(24, 23);
			this.vBPrecedant.TabIndex = 0;
			this.vBPrecedant.TabStop = false;
			this.vBPrecedant.Click += new System.EventHandler(this.vBPrecedant_Click);
			// 
			// vSuivant
			// 
			this.vSuivant.IconSize = 32;
			this.vSuivant.ImageFromIconPack = "sqlpc_fast";
			this.vSuivant.Location = new System.Drawing.Point(31, 8);
			this.vSuivant.MultiLineLabel = true;
			this.vSuivant.Name = "vSuivant";
			this.vSuivant.Size = new System.Drawing.Size(24, 23);
			this.vSuivant.TabIndex = 1;
			this.vSuivant.TabStop = false;
			this.vSuivant.Click += new System.EventHandler(this.vSuivant_Click);
			// 
			// vGroupBox1
			// 
			this.vGroupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.vGroupBox1.BackColor = System.Drawing.SystemColors.Control;
			this.vGroupBox1.Controls.Add(this.DoubleLabel11);
			this.vGroupBox1.Controls.Add(this.DoubleLabel10);
			this.vGroupBox1.Controls.Add(this.vGroupBox2);
			this.vGroupBox1.Controls.Add(this.DoubleLabel1);
			this.vGroupBox1.Controls.Add(this.vBPrecedant);
			this.vGroupBox1.Controls.Add(this.vSuivant);
			this.vGroupBox1.Controls.Add(this.vGroupBox3);
			this.vGroupBox1.Location = new System.Drawing.Point(0, -6);
			this.vGroupBox1.Name = "vGroupBox1";
			this.vGroupBox1.Size = new System.Drawing.Size(561, 100);
			this.vGroupBox1.TabIndex = 2;
			this.vGroupBox1.TabStop = false;
			// 
			// DoubleLabel11
			// 
			this.DoubleLabel11.BackColor = System.Drawing.SystemColors.Control;
			this.DoubleLabel11.Donnee.BackColor = System.Drawing.SystemColors.Control;
			this.DoubleLabel11.Donnee.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DoubleLabel11.Donnee.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DoubleLabel11.Donnee.ForeColor = System.Drawing.SystemColors.WindowText;
			this.DoubleLabel11.Donnee.Location = new System.Drawing.Point(60, 0);
			this.DoubleLabel11.Donnee.Name = "donnee";
			this.DoubleLabel11.Donnee.Size = new System.Drawing.Size(75, 13);
			this.DoubleLabel11.Donnee.TabIndex = 1;
			this.DoubleLabel11.Donnee.Text = "Donnee";
			this.DoubleLabel11.Location = new System.Drawing.Point(421, 13);
			this.DoubleLabel11.Name = "DoubleLabel11";
			this.DoubleLabel11.Nom.BackColor = System.Drawing.SystemColors.Control;
			this.DoubleLabel11.Nom.Dock = System.Windows.Forms.DockStyle.Left;
			this.DoubleLabel11.Nom.ForeColor = System.Drawing.SystemColors.WindowText;
			this.DoubleLabel11.Nom.Location = new System.Drawing.Point(0, 0);
			this.DoubleLabel11.Nom.Name = "nom";
			this.DoubleLabel11.Nom.Size = new System.Drawing.Size(60, 13);
			this.DoubleLabel11.Nom.TabIndex = 0;
			this.DoubleLabel11.Nom.Text = "Collection :";
			this.DoubleLabel11.Size = new System.Drawing.Size(135, 13);
			this.DoubleLabel11.TabIndex = 9;
			// 
			// DoubleLabel10
			// 
			this.DoubleLabel10.BackColor = System.Drawing.SystemColors.Control;
			this.DoubleLabel10.Donnee.BackColor = System.Drawing.SystemColors.Control;
			this.DoubleLabel10.Donnee.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DoubleLabel10.Donnee.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DoubleLabel10.Donnee.ForeColor = System.Drawing.SystemColors.WindowText;
			this.DoubleLabel10.Donnee.Location = new System.Drawing.Point(60, 0);
			this.DoubleLabel10.Donnee.Name = "donnee";
			this.DoubleLabel10.Donnee.Size = new System.Drawing.Size(55, 13);
			this.DoubleLabel10.Donnee.TabIndex = 1;
			this.DoubleLabel10.Donnee.Text = "Donnee";
			this.DoubleLabel10.Location = new System.Drawing.Point(299, 13);
			this.DoubleLabel10.Name = "DoubleLabel10";
			this.DoubleLabel10.Nom.BackColor = System.Drawing.SystemColors.Control;
			this.DoubleLabel10.Nom.Dock = System.Windows.Forms.DockStyle.Left;
			this.DoubleLabel10.Nom.ForeColor = System.Drawing.SystemColors.WindowText;
			this.DoubleLabel10.Nom.Location = new System.Drawing.Point(0, 0);
			this.DoubleLabel10.Nom.Name = "nom";
			this.DoubleLabel10.Nom.Size = new System.Drawing.Size(60, 13);
			this.DoubleLabel10.Nom.TabIndex = 0;
			this.DoubleLabel10.Nom.Text = "Saison : ";
			this.DoubleLabel10.Size = new System.Drawing.Size(115, 13);
			this.DoubleLabel10.TabIndex = 8;
			// 
			// vGroupBox3
			// 
			this.vGroupBox3.BackColor = System.Drawing.Color.Transparent;
			this.vGroupBox3.Controls.Add(this.DoubleLabel9);
			this.vGroupBox3.Controls.Add(this.DoubleLabel8);
			this.vGroupBox3.Controls.Add(this.DoubleLabel5);
			this.vGroupBox3.Controls.Add(this.DoubleLabel6);
			this.vGroupBox3.Location = new System.Drawing.Point(0, 28);
			this.vGroupBox3.Name = "vGroupBox3";
			this.vGroupBox3.Size = new System.Drawing.Size(292, 72);
			this.vGroupBox3.TabIndex = 7;
			this.vGroupBox3.TabStop = false;
			// 
			// DoubleLabel9
			// 
			this.DoubleLabel9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.DoubleLabel9.BackColor = System.Drawing.SystemColors.Control;
			this.DoubleLabel9.Donnee.BackColor = System.Drawing.SystemColors.Control;
			this.DoubleLabel9.Donnee.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DoubleLabel9.Donnee.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DoubleLabel9.Donnee.ForeColor = System.Drawing.SystemColors.WindowText;
			this.DoubleLabel9.Donnee.Location = new System.Drawing.Point(90, 0);
			this.DoubleLabel9.Donnee.Name = "donnee";
			this.DoubleLabel9.Donnee.Size = new System.Drawing.Size(167, 11);
			this.DoubleLabel9.Donnee.TabIndex = 1;
			this.DoubleLabel9.Donnee.Text = "Donnee";
			this.DoubleLabel9.Location = new System.Drawing.Point(4, 56);
			this.DoubleLabel9.Name = "DoubleLabel9";
			this.DoubleLabel9.Nom.BackColor = System.Drawing.SystemColors.Control;
			this.DoubleLabel9.Nom.Dock = System.Windows.Forms.DockStyle.Left;
			this.DoubleLabel9.Nom.ForeColor = System.Drawing.SystemColors.WindowText;
			this.DoubleLabel9.Nom.Location = new System.Drawing.Point(0, 0);
			this.DoubleLabel9.Nom.Name = "nom";
			this.DoubleLabel9.Nom.Size = new System.Drawing.Size(90, 11);
			this.DoubleLabel9.Nom.TabIndex = 0;
			this.DoubleLabel9.Nom.Text = "Libellé critère : ";
			this.DoubleLabel9.Size = new System.Drawing.Size(257, 11);
			this.DoubleLabel9.TabIndex = 10;
			// 
			// DoubleLabel8
			// 
			this.DoubleLabel8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.DoubleLabel8.BackColor = System.Drawing.SystemColors.Control;
			this.DoubleLabel8.Donnee.BackColor = System.Drawing.SystemColors.Control;
			this.DoubleLabel8.Donnee.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DoubleLabel8.Donnee.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DoubleLabel8.Donnee.ForeColor = System.Drawing.SystemColors.WindowText;
			this.DoubleLabel8.Donnee.Location = new System.Drawing.Point(90, 0);
			this.DoubleLabel8.Donnee.Name = "donnee";
			this.DoubleLabel8.Donnee.Size = new System.Drawing.Size(167, 11);
			this.DoubleLabel8.Donnee.TabIndex = 1;
			this.DoubleLabel8.Donnee.Text = "Donnee";
			this.DoubleLabel8.Location = new System.Drawing.Point(4, 8);
			this.DoubleLabel8.Name = "DoubleLabel8";
			this.DoubleLabel8.Nom.BackColor = System.Drawing.SystemColors.Control;
			this.DoubleLabel8.Nom.Dock = System.Windows.Forms.DockStyle.Left;
			this.DoubleLabel8.Nom.ForeColor = System.Drawing.SystemColors.WindowText;
			this.DoubleLabel8.Nom.Location = new System.Drawing.Point(0, 0);
			this.DoubleLabel8.Nom.Name = "nom";
			this.DoubleLabel8.Nom.Size = new System.Drawing.Size(90, 11);
			this.DoubleLabel8.Nom.TabIndex = 0;
			this.DoubleLabel8.Nom.Text = "Libellé modèle :";
			this.DoubleLabel8.Size = new System.Drawing.Size(257, 11);
			this.DoubleLabel8.TabIndex = 9;
			// 
			// DoubleLabel5
			// 
			this.DoubleLabel5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.DoubleLabel5.BackColor = System.Drawing.SystemColors.Control;
			this.DoubleLabel5.Donnee.BackColor = System.Drawing.SystemColors.Control;
			this.DoubleLabel5.Donnee.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DoubleLabel5.Donnee.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DoubleLabel5.Donnee.ForeColor = System.Drawing.SystemColors.WindowText;
			this.DoubleLabel5.Donnee.Location = new System.Drawing.Point(90, 0);
			this.DoubleLabel5.Donnee.Name = "donnee";
			this.DoubleLabel5.Donnee.Size = new System.Drawing.Size(167, 13);
			this.DoubleLabel5.Donnee.TabIndex = 1;
			this.DoubleLabel5.Donnee.Text = "Donnee";
			this.DoubleLabel5.Location = new System.Drawing.Point(4, 24);
			this.DoubleLabel5.Name = "DoubleLabel5";
			this.DoubleLabel5.Nom.BackColor = System.Drawing.SystemColors.Control;
			this.DoubleLabel5.Nom.Dock = System.Windows.Forms.DockStyle.Left;
			this.DoubleLabel5.Nom.ForeColor = System.Drawing.SystemColors.WindowText;
			this.DoubleLabel5.Nom.Location = new System.Drawing.Point(0, 0);
			this.DoubleLabel5.Nom.Name = "nom";
			this.DoubleLabel5.Nom.Size = new System.Drawing.Size(90, 13);
			this.DoubleLabel5.Nom.TabIndex = 0;
			this.DoubleLabel5.Nom.Text = "Marque : ";
			this.DoubleLabel5.Size = new System.Drawing.Size(257, 13);
			this.DoubleLabel5.TabIndex = 6;
			// 
			// DoubleLabel6
			// 
			this.DoubleLabel6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.DoubleLabel6.BackColor = System.Drawing.SystemColors.Control;
			this.DoubleLabel6.Donnee.BackColor = System.Drawing.SystemColors.Control;
			this.DoubleLabel6.Donnee.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DoubleLabel6.Donnee.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DoubleLabel6.Donnee.ForeColor = System.Drawing.SystemColors.WindowText;
			this.DoubleLabel6.Donnee.Location = new System.Drawing.Point(90, 0);
			this.DoubleLabel6.Donnee.Name = "donnee";
			this.DoubleLabel6.Donnee.Size = new System.Drawing.Size(167, 13);
			this.DoubleLabel6.Donnee.TabIndex = 1;
			this.DoubleLabel6.Donnee.Text = "Donnee";
			this.DoubleLabel6.Location = new System.Drawing.Point(4, 40);
			this.DoubleLabel6.Name = "DoubleLabel6";
			this.DoubleLabel6.Nom.BackColor = System.Drawing.SystemColors.Control;
			this.DoubleLabel6.Nom.Dock = System.Windows.Forms.DockStyle.Left;
			this.DoubleLabel6.Nom.ForeColor = System.Drawing.SystemColors.WindowText;
			this.DoubleLabel6.Nom.Location = new System.Drawing.Point(0, 0);
			this.DoubleLabel6.Nom.Name = "nom";
			this.DoubleLabel6.Nom.Size = new System.Drawing.Size(90, 13);
			this.DoubleLabel6.Nom.TabIndex = 0;
			this.DoubleLabel6.Nom.Text = "Sous famille : ";
			this.DoubleLabel6.Size = new System.Drawing.Size(257, 13);
			this.DoubleLabel6.TabIndex = 8;
			// 
			// vGroupBox2
			// 
			this.vGroupBox2.BackColor = System.Drawing.Color.Transparent;
			this.vGroupBox2.Controls.Add(this.doubleLabel7);
			this.vGroupBox2.Controls.Add(this.DoubleLabel2);
			this.vGroupBox2.Controls.Add(this.DoubleLabel4);
			this.vGroupBox2.Controls.Add(this.DoubleLabel3);
			this.vGroupBox2.Location = new System.Drawing.Point(291, 28);
			this.vGroupBox2.Name = "vGroupBox2";
			this.vGroupBox2.Size = new System.Drawing.Size(270, 72);
			this.vGroupBox2.TabIndex = 6;
			this.vGroupBox2.TabStop = false;
			// 
			// doubleLabel7
			// 
			this.doubleLabel7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.doubleLabel7.BackColor = System.Drawing.SystemColors.Control;
			this.doubleLabel7.Donnee.BackColor = System.Drawing.SystemColors.Control;
			this.doubleLabel7.Donnee.Dock = System.Windows.Forms.DockStyle.Fill;
			this.doubleLabel7.Donnee.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.doubleLabel7.Donnee.ForeColor = System.Drawing.SystemColors.WindowText;
			this.doubleLabel7.Donnee.Location = new System.Drawing.Point(90, 0);
			this.doubleLabel7.Donnee.Name = "donnee";
			this.doubleLabel7.Donnee.Size = new System.Drawing.Size(167, 13);
			this.doubleLabel7.Donnee.TabIndex = 1;
			this.doubleLabel7.Donnee.Text = "Donnee";
			this.doubleLabel7.Location = new System.Drawing.Point(8, 56);
			this.doubleLabel7.Name = "doubleLabel7";
			this.doubleLabel7.Nom.BackColor = System.Drawing.SystemColors.Control;
			this.doubleLabel7.Nom.Dock = System.Windows.Forms.DockStyle.Left;
			this.doubleLabel7.Nom.ForeColor = System.Drawing.SystemColors.WindowText;
			this.doubleLabel7.Nom.Location = new System.Drawing.Point(0, 0);
			this.doubleLabel7.Nom.Name = "nom";
			this.doubleLabel7.Nom.Size = new System.Drawing.Size(90, 13);
			this.doubleLabel7.Nom.TabIndex = 0;
			this.doubleLabel7.Nom.Text = "Diver  bis:";
			this.doubleLabel7.Size = new System.Drawing.Size(257, 13);
			this.doubleLabel7.TabIndex = 6;
			// 
			// DoubleLabel2
			// 
			this.DoubleLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.DoubleLabel2.BackColor = System.Drawing.SystemColors.Control;
			this.DoubleLabel2.Donnee.BackColor = System.Drawing.SystemColors.Control;
			this.DoubleLabel2.Donnee.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DoubleLabel2.Donnee.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DoubleLabel2.Donnee.ForeColor = System.Drawing.SystemColors.WindowText;
			this.DoubleLabel2.Donnee.Location = new System.Drawing.Point(90, 0);
			this.DoubleLabel2.Donnee.Name = "donnee";
			this.DoubleLabel2.Donnee.Size = new System.Drawing.Size(167, 13);
			this.DoubleLabel2.Donnee.TabIndex = 1;
			this.DoubleLabel2.Donnee.Text = "Donnee";
			this.DoubleLabel2.Location = new System.Drawing.Point(8, 8);
			this.DoubleLabel2.Name = "DoubleLabel2";
			this.DoubleLabel2.Nom.BackColor = System.Drawing.SystemColors.Control;
			this.DoubleLabel2.Nom.Dock = System.Windows.Forms.DockStyle.Left;
			this.DoubleLabel2.Nom.ForeColor = System.Drawing.SystemColors.WindowText;
			this.DoubleLabel2.Nom.Location = new System.Drawing.Point(0, 0);
			this.DoubleLabel2.Nom.Name = "nom";
			this.DoubleLabel2.Nom.Size = new System.Drawing.Size(90, 13);
			this.DoubleLabel2.Nom.TabIndex = 0;
			this.DoubleLabel2.Nom.Text = "Matières : ";
			this.DoubleLabel2.Size = new System.Drawing.Size(257, 13);
			this.DoubleLabel2.TabIndex = 3;
			// 
			// DoubleLabel4
			// 
			this.DoubleLabel4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.DoubleLabel4.BackColor = System.Drawing.SystemColors.Control;
			this.DoubleLabel4.Donnee.BackColor = System.Drawing.SystemColors.Control;
			this.DoubleLabel4.Donnee.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DoubleLabel4.Donnee.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DoubleLabel4.Donnee.ForeColor = System.Drawing.SystemColors.WindowText;
			this.DoubleLabel4.Donnee.Location = new System.Drawing.Point(90, 0);
			this.DoubleLabel4.Donnee.Name = "donnee";
			this.DoubleLabel4.Donnee.Size = new System.Drawing.Size(167, 13);
			this.DoubleLabel4.Donnee.TabIndex = 1;
			this.DoubleLabel4.Donnee.Text = "Donnee";
			this.DoubleLabel4.Location = new System.Drawing.Point(8, 24);
			this.DoubleLabel4.Name = "DoubleLabel4";
			this.DoubleLabel4.Nom.BackColor = System.Drawing.SystemColors.Control;
			this.DoubleLabel4.Nom.Dock = System.Windows.Forms.DockStyle.Left;
			this.DoubleLabel4.Nom.ForeColor = System.Drawing.SystemColors.WindowText;
			this.DoubleLabel4.Nom.Location = new System.Drawing.Point(0, 0);
			this.DoubleLabel4.Nom.Name = "nom";
			this.DoubleLabel4.Nom.Size = new System.Drawing.Size(90, 13);
			this.DoubleLabel4.Nom.TabIndex = 0;
			this.DoubleLabel4.Nom.Text = "Couleur :";
			this.DoubleLabel4.Size = new System.Drawing.Size(257, 13);
			this.DoubleLabel4.TabIndex = 5;
			// 
			// DoubleLabel3
			// 
			this.DoubleLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.DoubleLabel3.BackColor = System.Drawing.SystemColors.Control;
			this.DoubleLabel3.Donnee.BackColor = System.Drawing.SystemColors.Control;
			this.DoubleLabel3.Donnee.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DoubleLabel3.Donnee.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DoubleLabel3.Donnee.ForeColor = System.Drawing.SystemColors.WindowText;
			this.DoubleLabel3.Donnee.Location = new System.Drawing.Point(90, 0);
			this.DoubleLabel3.Donnee.Name = "donnee";
			this.DoubleLabel3.Donnee.Size = new System.Drawing.Size(167, 13);
			this.DoubleLabel3.Donnee.TabIndex = 1;
			this.DoubleLabel3.Donnee.Text = "Donnee";
			this.DoubleLabel3.Location = new System.Drawing.Point(8, 40);
			this.DoubleLabel3.Name = "DoubleLabel3";
			this.DoubleLabel3.Nom.BackColor = System.Drawing.SystemColors.Control;
			this.DoubleLabel3.Nom.Dock = System.Windows.Forms.DockStyle.Left;
			this.DoubleLabel3.Nom.ForeColor = System.Drawing.SystemColors.WindowText;
			this.DoubleLabel3.Nom.Location = new System.Drawing.Point(0, 0);
			this.DoubleLabel3.Nom.Name = "nom";
			this.DoubleLabel3.Nom.Size = new System.Drawing.Size(90, 13);
			this.DoubleLabel3.Nom.TabIndex = 0;
			this.DoubleLabel3.Nom.Text = "Diver :";
			this.DoubleLabel3.Size = new System.Drawing.Size(257, 13);
			this.DoubleLabel3.TabIndex = 4;
			// 
			// DoubleLabel1
			// 
			this.DoubleLabel1.BackColor = System.Drawing.SystemColors.Control;
			this.DoubleLabel1.Donnee.BackColor = System.Drawing.SystemColors.Control;
			this.DoubleLabel1.Donnee.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DoubleLabel1.Donnee.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DoubleLabel1.Donnee.ForeColor = System.Drawing.SystemColors.WindowText;
			this.DoubleLabel1.Donnee.Location = new System.Drawing.Point(60, 0);
			this.DoubleLabel1.Donnee.Name = "donnee";
			this.DoubleLabel1.Donnee.Size = new System.Drawing.Size(175, 13);
			this.DoubleLabel1.Donnee.TabIndex = 1;
			this.DoubleLabel1.Donnee.Text = "Donnee";
			this.DoubleLabel1.Location = new System.Drawing.Point(57, 13);
			this.DoubleLabel1.Name = "DoubleLabel1";
			this.DoubleLabel1.Nom.BackColor = System.Drawing.SystemColors.Control;
			this.DoubleLabel1.Nom.Dock = System.Windows.Forms.DockStyle.Left;
			this.DoubleLabel1.Nom.ForeColor = System.Drawing.SystemColors.WindowText;
			this.DoubleLabel1.Nom.Location = new System.Drawing.Point(0, 0);
			this.DoubleLabel1.Nom.Name = "nom";
			this.DoubleLabel1.Nom.Size = new System.Drawing.Size(60, 13);
			this.DoubleLabel1.Nom.TabIndex = 0;
			this.DoubleLabel1.Nom.Text = "Modèles :";
			this.DoubleLabel1.Size = new System.Drawing.Size(235, 13);
			this.DoubleLabel1.TabIndex = 2;
			// 
			// IModele
			// 
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(561, 94);
			this.Controls.Add(this.vGroupBox1);
			this.Name = "IModele";
			this.Size = new System.Drawing.Size(561, 94);
			this.SizeChanged += new System.EventHandler(this.infoModele_SizeChanged);
			this.vGroupBox1.ResumeLayout(false);
			this.vGroupBox3.ResumeLayout(false);
			this.vGroupBox2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion



		#region code perso

		private void infoModele_SizeChanged(object sender, System.EventArgs e)
		{
			this.SuspendLayout();
			vGroupBox3.SuspendLayout();
			vGroupBox2.SuspendLayout();
			vGroupBox3.Left = 0;
			// Example with a display width of 561: the left box is 280 wide, the right box starts
			// at 279 and is 282 wide, so the two overlap by one pixel. Their children sit at Left
			// 4 with widths 272 and 274.
			vGroupBox3.Width = this.DisplayRectangle.Width/2;
			
			vGroupBox2.Left = this.vGroupBox3.Width-1 ;
			vGroupBox2.Width = DisplayRectangle.Width-this.vGroupBox3.Width+1 ;

			foreach(Control ctrl in (vGroupBox2.Controls))
			{
				ctrl.Left = 4;
				ctrl.Width = this.vGroupBox2.Width - 8;
			}
			foreach(Control ctrl in (vGroupBox3.Controls))
			{	
				ctrl.Left = 4;
				ctrl.Width = this.vGroupBox3.Width - 8;				
			}
			// Stretches the code label from its current Left to the right edge of the left half.
			DoubleLabel1.Width= this.vGroupBox3.Width - DoubleLabel1.Left;
			
			DoubleLabel10.Left = vGroupBox2.Left ;
			// With a right box at 279 and 282 wide, DoubleLabel10 sits at 279 with width 136 and
			// DoubleLabel11 sits at 421 with width 136.
			DoubleLabel10.Width = (this.vGroupBox2.Width- 10)/2;
			DoubleLabel11.Left =vGroupBox2.Left+ this.vGroupBox2.Width/2 +1;
			DoubleLabel11.Width = (this.vGroupBox2.Width- 10)/2;
			vGroupBox2.ResumeLayout();
			vGroupBox3.ResumeLayout();
			this.ResumeLayout();
		}

		public void ModifInfo(string[] info)
		{
			//modification du champs info de la fenetre suivant les cas
			this.DoubleLabel1.Donnee.Text= info[0];
			// Entries 1 to 4 go to the level labels in the same order UpdateIU names them Niveau1
			// to Niveau4.
			this.DoubleLabel2.Donnee.Text= info[1];
			this.DoubleLabel4.Donnee.Text= info[2];
			this.DoubleLabel3.Donnee.Text= info[3];
			doubleLabel7.Donnee.Text = info[4];
			DoubleLabel6.Donnee.Text= info[5];
			DoubleLabel5.Donnee.Text = info[6];
			DoubleLabel10.Donnee.Text = info[7];
			DoubleLabel11.Donnee.Text = info[8];
			DoubleLabel8.Donnee.Text = info[9];
			DoubleLabel9.Donnee.Text = info[10];
		}

		public string NomDuModele()
		{
			string[] TabMatch =null;
			// Collects the code and the four level values, leaving out brand, sub-family, season,
			// collection and the two description labels.
			TabMatch = new string[]{DoubleLabel1.Donnee.Text, this.DoubleLabel2.Donnee.Text, this.DoubleLabel4.Donnee.Text , this.DoubleLabel3.Donnee.Text, this.doubleLabel7.Donnee.Text
									 };
			return FormatString.SansChaineVide(TabMatch); ;
		}
		
		#endregion

		private void vSuivant_Click(object sender, System.EventArgs e)
		{
			// Does nothing while no list is attached.
			if(browseRef != null) browseRef.Down();
		}

		private void vBPrecedant_Click(object sender, System.EventArgs e)
		{
				if(browseRef != null) browseRef.Up();
		}

		private void browseRef_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			modifbouton();
		}

		private void modifbouton()
		{
		
			if(browseRef != null)
			{
				// A Selected of 0 or less, such as -1 for no selection, disables the previous
				// button.
				if(browseRef.Selected <= 0 )
				{
					vBPrecedant.Enabled = false;
				}else{
					vBPrecedant.Enabled = true; 
				}
				// On an empty list Count-1 is -1, so any Selected of -1 or more disables the next
				// button.
				if(browseRef.Selected >= browseRef.Items.Count -1) 
				{	vSuivant.Enabled= false;
				}
				else
				{	vSuivant.Enabled= true;
				}

			}
		}

		private void browseRef_ApresConstructionListe(object sender, Listes.EventBrowseArgs e)
		{
			// The row count may change after the list is rebuilt, so the button states are checked
			// again.
			modifbouton();
		}
	}
}
