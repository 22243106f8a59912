using System;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using Listes;
using LoadResources;
using LienSGBDM;
using Parametrage.Replication;
using RepCommon;
using DesignProgress;
using RepClient;
using RepClient.Utilitaires;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using TemplateObjet;
using TemplateObjet.API;

namespace Rensaren.Configuration
{
	partial class VisualRepConf
	{
		#region Code généré par le Concepteur Windows Form
		
		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		/// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			vPanel2 = new VegaControl.VPanel();
			vButtonTemplate6 = new VegaControl.Templates.VButtonTemplate();
			vButtonTemplate5 = new VegaControl.Templates.VButtonTemplate();
			vButtonCreate = new VegaControl.Templates.VButtonTemplate();
			vClose = new VegaControl.Templates.VButtonTemplate();
			vButtonImport = new VegaControl.VButton();
			vButtonExport = new VegaControl.VButton();
			vButtonTokenPlanner = new VegaControl.VButton();
			vButtonResync = new VegaControl.VButton();
			vGroupBoxControl = new VegaControl.VGroupBox();
			vLabel1 = new VegaControl.VLabel();
			vProgressBar1 = new VegaControl.VProgressBar();
			vButtonAuthorize = new VegaControl.VButton();
			vButtonBlock = new VegaControl.VButton();
			vButtonRepair = new VegaControl.VButton();
			vGroupBox2 = new VegaControl.VGroupBox();
			repBrowseMem1 = new Parametrage.Replication.RepBrowseMem();
			vPanel2.SuspendLayout();
			vGroupBoxControl.SuspendLayout();
			vGroupBox2.SuspendLayout();
			SuspendLayout();
			// 
			// vPanel2
			// 
			vPanel2.BackColor = System.Drawing.SystemColors.Control;
			vPanel2.Controls.Add( vButtonTemplate6 );
			vPanel2.Controls.Add( vButtonTemplate5 );
			vPanel2.Controls.Add( vButtonCreate );
			vPanel2.Controls.Add( vClose );
			vPanel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			vPanel2.Location = new System.Drawing.Point( 0, 386 );
			vPanel2.Name = "vPanel2";
			vPanel2.Size = new System.Drawing.Size( 1062, 37 );
			vPanel2.TabIndex = 0;
			vToolTip.SetToolTip( vPanel2, "" );
			// 
			// vButtonTemplate6
			// 
			vButtonTemplate6.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Supprimer;
			vButtonTemplate6.Location = new System.Drawing.Point( 171, 7 );
			vButtonTemplate6.Name = "vButtonTemplate6";
			vButtonTemplate6.TabIndex = 2;
			vToolTip.SetToolTip( vButtonTemplate6, "Supprime l\'enregistrement actuellement sélectionné" );
			vButtonTemplate6.UseVisualStyleBackColor = true;
			// 
			// vButtonTemplate5
			// 
			vButtonTemplate5.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Modifier;
			vButtonTemplate5.Location = new System.Drawing.Point( 90, 7 );
			vButtonTemplate5.Name = "vButtonTemplate5";
			vButtonTemplate5.TabIndex = 1;
			vToolTip.SetToolTip( vButtonTemplate5, "Modifie l\'enregistrement actuellement sélectionné" );
			vButtonTemplate5.UseVisualStyleBackColor = true;
			// 
			// vButtonCreate
			// 
			vButtonCreate.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Creer;
			vButtonCreate.Location = new System.Drawing.Point( 9, 7 );
			vButtonCreate.Name = "vButtonCreate";
			vButtonCreate.TabIndex = 0;
			vToolTip.SetToolTip( vButtonCreate, "Crée un nouvel enregistrement" );
			vButtonCreate.UseVisualStyleBackColor = true;
			// 
			// vClose
			// 
			vClose.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Fermer;
			vClose.Location = new System.Drawing.Point( 979, 7 );
			vClose.Name = "vClose";
			vClose.TabIndex = 5;
			vToolTip.SetToolTip( vClose, "Ferme la fenêtre" );
			vClose.UseVisualStyleBackColor = true;
			vClose.Click += new System.EventHandler( this.vButtonTemplate1_Click );
			// 
			// vButtonImport
			// 
			vButtonImport.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			vButtonImport.IconSize = 32;
			vButtonImport.ImageFromIconPack = null;
			vButtonImport.Location = new System.Drawing.Point( 6, 19 );
			vButtonImport.MultiLineLabel = true;
			vButtonImport.Name = "vButtonImport";
			vButtonImport.Size = new System.Drawing.Size( 108, 23 );
			vButtonImport.TabIndex = 8;
			vButtonImport.Text = "Importer";
			vToolTip.SetToolTip( vButtonImport, "Remplace le schéma de la réplication existant par celui décrit par un fichier" );
			vButtonImport.UseVisualStyleBackColor = true;
			vButtonImport.Click += new System.EventHandler( this.vButtonImport_Click );
			// 
			// vButtonExport
			// 
			vButtonExport.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			vButtonExport.IconSize = 32;
			vButtonExport.ImageFromIconPack = null;
			vButtonExport.Location = new System.Drawing.Point( 6, 48 );
			vButtonExport.MultiLineLabel = true;
			vButtonExport.Name = "vButtonExport";
			vButtonExport.Size = new System.Drawing.Size( 108, 23 );
			vButtonExport.TabIndex = 7;
			vButtonExport.Text = "Exporter";
			vToolTip.SetToolTip( vButtonExport, "Exporte le schéma de la réplication vers un fichier" );
			vButtonExport.UseVisualStyleBackColor = true;
			vButtonExport.Click += new System.EventHandler( this.vButtonExport_Click );
			// 
			// vButtonTokenPlanner
			// 
			vButtonTokenPlanner.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			vButtonTokenPlanner.IconSize = 32;
			vButtonTokenPlanner.ImageFromIconPack = null;
			vButtonTokenPlanner.Location = new System.Drawing.Point( 6, 77 );
			vButtonTokenPlanner.MultiLineLabel = true;
			vButtonTokenPlanner.Name = "vButtonTokenPlanner";
			vButtonTokenPlanner.Size = new System.Drawing.Size( 108, 23 );
			vButtonTokenPlanner.TabIndex = 4;
			vButtonTokenPlanner.Text = "Gérer les jetons";
			vToolTip.SetToolTip( vButtonTokenPlanner, "Ouvre le gestionnaire de jetons" );
			vButtonTokenPlanner.UseVisualStyleBackColor = true;
			vButtonTokenPlanner.Click += new System.EventHandler( this.vButtonTokenPlanner_Click );
			// 
			// vButtonResync
			// 
			vButtonResync.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			vButtonResync.IconSize = 32;
			vButtonResync.ImageFromIconPack = null;
			vButtonResync.Location = new System.Drawing.Point( 6, 77 );
			vButtonResync.MultiLineLabel = true;
			vButtonResync.Name = "vButtonResync";
			vButtonResync.Size = new System.Drawing.Size( 108, 23 );
			vButtonResync.TabIndex = 2;
			vButtonResync.Text = "Resynchroniser";
			vToolTip.SetToolTip( vButtonResync, "" );
			vButtonResync.UseVisualStyleBackColor = true;
			vButtonResync.Click += new System.EventHandler( this.vButtonResync_Click );
			// 
			// vGroupBoxControl
			// 
			vGroupBoxControl.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			vGroupBoxControl.BackColor = System.Drawing.SystemColors.Control;
			vGroupBoxControl.Controls.Add( vLabel1 );
			vGroupBoxControl.Controls.Add( vProgressBar1 );
			vGroupBoxControl.Controls.Add( vButtonAuthorize );
			vGroupBoxControl.Controls.Add( vButtonBlock );
			vGroupBoxControl.Controls.Add( vButtonRepair );
			vGroupBoxControl.Controls.Add( vButtonResync );
			vGroupBoxControl.Enabled = false;
			vGroupBoxControl.Location = new System.Drawing.Point( 934, 12 );
			vGroupBoxControl.Name = "vGroupBoxControl";
			vGroupBoxControl.Size = new System.Drawing.Size( 120, 254 );
			vGroupBoxControl.TabIndex = 3;
			vGroupBoxControl.TabStop = false;
			vGroupBoxControl.Text = "Outils des services";
			vToolTip.SetToolTip( vGroupBoxControl, "" );
			// 
			// vLabel1
			// 
			vLabel1.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
			vLabel1.AutoSize = true;
			vLabel1.BackColor = System.Drawing.SystemColors.Control;
			vLabel1.Location = new System.Drawing.Point( 6, 225 );
			vLabel1.Name = "vLabel1";
			vLabel1.Size = new System.Drawing.Size( 67, 13 );
			vLabel1.TabIndex = 7;
			vLabel1.Text = "Acquisition : ";
			vToolTip.SetToolTip( vLabel1, "Acquisition des données en cours. A chaque rotation, la liste ci-contre met à jo" +
					"ur les status." );
			// 
			// vProgressBar1
			// 
			vProgressBar1.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			vProgressBar1.Location = new System.Drawing.Point( 6, 241 );
			vProgressBar1.Maximum = 100;
			vProgressBar1.Minimum = 0;
			vProgressBar1.Name = "vProgressBar1";
			vProgressBar1.Size = new System.Drawing.Size( 108, 10 );
			vProgressBar1.Step = 10;
			vProgressBar1.TabIndex = 6;
			vToolTip.SetToolTip( vProgressBar1, "Acquisition des données en cours. A chaque rotation, la liste ci-contre met à jo" +
					"ur les status." );
			vProgressBar1.Value = 0;
			// 
			// vButtonAuthorize
			// 
			vButtonAuthorize.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			vButtonAuthorize.IconSize = 32;
			vButtonAuthorize.ImageFromIconPack = null;
			vButtonAuthorize.Location = new System.Drawing.Point( 6, 48 );
			vButtonAuthorize.MultiLineLabel = true;
			vButtonAuthorize.Name = "vButtonAuthorize";
			vButtonAuthorize.Size = new System.Drawing.Size( 108, 23 );
			vButtonAuthorize.TabIndex = 5;
			vButtonAuthorize.Text = "Autoriser";
			vToolTip.SetToolTip( vButtonAuthorize, "" );
			vButtonAuthorize.UseVisualStyleBackColor = true;
			vButtonAuthorize.Click += new System.EventHandler( this.vButtonAuthorize_Click );
			// 
			// vButtonBlock
			// 
			vButtonBlock.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			vButtonBlock.IconSize = 32;
			vButtonBlock.ImageFromIconPack = null;
			vButtonBlock.Location = new System.Drawing.Point( 6, 19 );
			vButtonBlock.MultiLineLabel = true;
			vButtonBlock.Name = "vButtonBlock";
			vButtonBlock.Size = new System.Drawing.Size( 108, 23 );
			vButtonBlock.TabIndex = 4;
			vButtonBlock.Text = "Suspendre";
			vToolTip.SetToolTip( vButtonBlock, "" );
			vButtonBlock.UseVisualStyleBackColor = true;
			vButtonBlock.Click += new System.EventHandler( this.vButtonBlock_Click );
			// 
			// vButtonRepair
			// 
			vButtonRepair.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			vButtonRepair.IconSize = 32;
			vButtonRepair.ImageFromIconPack = null;
			vButtonRepair.Location = new System.Drawing.Point( 6, 106 );
			vButtonRepair.MultiLineLabel = true;
			vButtonRepair.Name = "vButtonRepair";
			vButtonRepair.Size = new System.Drawing.Size( 108, 23 );
			vButtonRepair.TabIndex = 3;
			vButtonRepair.Text = "Réparer";
			vToolTip.SetToolTip( vButtonRepair, "" );
			vButtonRepair.UseVisualStyleBackColor = true;
			vButtonRepair.Click += new System.EventHandler( this.vButtonRepair_Click );
			// 
			// vGroupBox2
			// 
			vGroupBox2.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			vGroupBox2.BackColor = System.Drawing.SystemColors.Control;
			vGroupBox2.Controls.Add( vButtonTokenPlanner );
			vGroupBox2.Controls.Add( vButtonExport );
			vGroupBox2.Controls.Add( vButtonImport );
			vGroupBox2.Location = new System.Drawing.Point( 934, 278 );
			vGroupBox2.Name = "vGroupBox2";
			vGroupBox2.Size = new System.Drawing.Size( 120, 108 );
			vGroupBox2.TabIndex = 4;
			vGroupBox2.TabStop = false;
			vGroupBox2.Text = "Schéma";
			vToolTip.SetToolTip( vGroupBox2, "" );
			// 
			// repBrowseMem1
			// 
			repBrowseMem1.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			repBrowseMem1.BackColor_ligne1 = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 220 ) ) ) ), ( (int)( ( (byte)( 232 ) ) ) ), ( (int)( ( (byte)( 255 ) ) ) ) );
			repBrowseMem1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
			repBrowseMem1.BClone = null;
			repBrowseMem1.BCreer = vButtonCreate;
			repBrowseMem1.BModifier = vButtonTemplate5;
			repBrowseMem1.BSelect = null;
			repBrowseMem1.BSupprimer = vButtonTemplate6;
			repBrowseMem1.ColorDisable = System.Drawing.SystemColors.GrayText;
			repBrowseMem1.ColorFondTotal = System.Drawing.SystemColors.Window;
			repBrowseMem1.ColorGrille = System.Drawing.Color.LightGray;
			repBrowseMem1.ColorPreSelectFond = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 233 ) ) ) ), ( (int)( ( (byte)( 242 ) ) ) ), ( (int)( ( (byte)( 250 ) ) ) ) );
			repBrowseMem1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
			repBrowseMem1.ColorSelectFond = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 189 ) ) ) ), ( (int)( ( (byte)( 219 ) ) ) ), ( (int)( ( (byte)( 248 ) ) ) ) );
			repBrowseMem1.ColorTotal = System.Drawing.SystemColors.WindowText;
			repBrowseMem1.FenetrePop = false;
			repBrowseMem1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
			repBrowseMem1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
			repBrowseMem1.Location = new System.Drawing.Point( 0, 0 );
			repBrowseMem1.Metro = false;
			repBrowseMem1.MultiSelect = true;
			repBrowseMem1.Name = "repBrowseMem1";
			repBrowseMem1.SelectNiveauTree = 0;
			repBrowseMem1.Size = new System.Drawing.Size( 928, 386 );
			repBrowseMem1.TabIndex = 1;
			repBrowseMem1.TailleHeader = 20;
			repBrowseMem1.Tailleligne = 18;
			repBrowseMem1.TailleSupHeader = 20;
			repBrowseMem1.Text = "repBrowseMem1";
			vToolTip.SetToolTip( repBrowseMem1, "" );
			repBrowseMem1.TreeColumn = null;
			repBrowseMem1.TypeFormSaisie = "Parametrage.Replication.VisualRepRecord, Parametrage";
			repBrowseMem1.EventCreation += new Listes.EventData( this.repBrowseMem1_EventCreation );
			repBrowseMem1.EventSuppression += new Listes.EventData( this.browse1_EventSuppression );
			repBrowseMem1.SelectedIndexChanged += new Listes.BListView.PSelectedIndexChanged( this.repBrowseMem1_SelectedIndexChanged );
			// 
			// VisualRepConf
			// 
			AcceptButton = vButtonCreate;
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			CancelButton = vClose;
			ClientSize = new System.Drawing.Size( 1062, 423 );
			Controls.Add( vGroupBox2 );
			Controls.Add( vGroupBoxControl );
			Controls.Add( repBrowseMem1 );
			Controls.Add( vPanel2 );
			MinimumSize = new System.Drawing.Size( 642, 450 );
			Name = "VisualRepConf";
			Text = "Schéma de la réplication";
			vToolTip.SetToolTip( this, "" );
			Shown += new System.EventHandler( this.VisualRepConf_Shown );
			vPanel2.ResumeLayout( false );
			vGroupBoxControl.ResumeLayout( false );
			vGroupBoxControl.PerformLayout();
			vGroupBox2.ResumeLayout( false );
			ResumeLayout( false );
		}
		#endregion
        private VegaControl.VPanel vPanel2;
        private VegaControl.Templates.VButtonTemplate vClose;
        private VegaControl.Templates.VButtonTemplate vButtonTemplate6;
        private VegaControl.Templates.VButtonTemplate vButtonTemplate5;
        private VegaControl.Templates.VButtonTemplate vButtonCreate;
        private VegaControl.VButton vButtonTokenPlanner;
        private VegaControl.VButton vButtonExport;
        private VegaControl.VButton vButtonImport;
        private RepBrowseMem repBrowseMem1;
        private VegaControl.VButton vButtonResync;
        private VegaControl.VGroupBox vGroupBoxControl;
        private VegaControl.VButton vButtonBlock;
        private VegaControl.VButton vButtonRepair;
        private VegaControl.VGroupBox vGroupBox2;
        private VegaControl.VButton vButtonAuthorize;
        private VegaControl.VLabel vLabel1;
        private VegaControl.VProgressBar vProgressBar1;
    }
}
