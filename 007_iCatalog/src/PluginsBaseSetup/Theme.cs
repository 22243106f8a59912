/*
 * A tab page for editing the catalogue information of one site keyword record, chosen through
 * avRechFileSite. Selecting a record calls AddSiMotCle, which yields the handle kept in
 * _MagicSiMotCle, and then RefreshUI copies the record's label, description, summary, URL and
 * slideshow number into the controls. Each edit handler writes its control's value back through
 * the matching PMSiMotCle setter, but only while a handle exists. On Load, and again after the
 * plugin's load event, the page selects the user's default website if one is configured.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Listes;
using Parametre;
using AvForm.FormFlottante;
using VegaControl;
using RepMetier;
using System.Threading;
using RepGestionBase.Replication;
using piu_iCatalog.PluginMetier.PluginTable;
using RepCommon.Constantes;

namespace iCatalog.PluginsBaseSetup
{
	public class Theme : TabForm, IPluginMetier
	{
		/// <summary>
		/// Handle of the record being edited; null means no record is selected, and every
		/// write-back handler checks it first.
		/// </summary>
		MagicNumber _MagicSiMotCle;
		private VegaControl.VGroupBox vGroupBoxSI;
		private AvTextBox.AvRechFile avRechFileSite;
		private VegaControl.Templates.VExplainations vExplainations1;
		private LienSGBDM.UIs.FileSchema fileSchema1;
		private LienSGBDM.UIs.SchemaTextBox schemaTextBoxLibelle;
		private VegaControl.Templates.VExplainations vExplainations2;
		private VegaControl.VLabel vLabel3;
		private VegaControl.VLabel vLabel1;
		private piu_iCatalog.PluginMetier.PluginTable.PMSiMotCle _PMSiMotCle;
		private SqlPhotosCollection.Diaporama diaporama;
		private VegaControl.VTextBox vTextBoxDescription;
		private VegaControl.VSplitContainer vSplitContainer1;
		private VegaControl.VTextBox vTextBox1;
		private VegaControl.VLabel vLabel2;
		private VegaControl.VLabel vLabel4;
		private VegaControl.VTextBox vTBSmartURL;
		private System.ComponentModel.IContainer components = null;

		public Theme()
		{
			InitializeComponent();
			_PMSiMotCle = new PMSiMotCle();
			// BeginInvoke runs SiteDefault on the UI thread and needs a window handle, so before
			// the handle exists this event does nothing and the Load handler below does the
			// selection instead.
			_PMSiMotCle.EvApresLoad += new EventHandler<RepMetier.CMetier.ContexteMetierForLoadEventArgs>((sender, e) =>
			{
				if (IsHandleCreated)
					BeginInvoke(new ThreadStart(SiteDefault));
			});
			Load += new EventHandler((sender, e) => { SiteDefault(); });
		}

		private void SiteDefault()
		{
			// With no default website configured, no record is added and RefreshUI shows whatever
			// handle is current, clearing and disabling the fields when it is null.
			if (CurrentUser.Params.Comportement.NoWebsiteDefaut != "")
			{
				avRechFileSite.Choix = CurrentUser.Params.Comportement.NoWebsiteDefaut;
				_MagicSiMotCle = _PMSiMotCle.AddSiMotCle(avRechFileSite.ChoixNo);
			}

			RefreshUI();
		}

		/// <summary>
		/// The handle is set before the controls are filled, so the Text assignments raise the
		/// TextChanged handlers, which write the loaded values straight back into the record.
		/// </summary>
		private void RefreshUI()
		{
			if (_MagicSiMotCle == null)
			{
				this.diaporama.NoDiaporama = 0;
				this.schemaTextBoxLibelle.Text = "";
				this.vTextBoxDescription.Text = "";
				this.vGroupBoxSI.Enabled = false;
				this.vTextBox1.Text = "";

				this.vTBSmartURL.Text = "";
			}
			else
			{
				this.vGroupBoxSI.Enabled = true;
				this.diaporama.NoDiaporama = _PMSiMotCle.GetSiMotCleNoSequencePhoto(_MagicSiMotCle);
				this.schemaTextBoxLibelle.Text = _PMSiMotCle.GetSiMotCleLibelle(_MagicSiMotCle);
				this.vTextBoxDescription.Lines = _PMSiMotCle.GetSiMotCleDescription(_MagicSiMotCle);
				this.vTextBox1.Text = _PMSiMotCle.GetSiMotCleSummary(_MagicSiMotCle);

				this.vTBSmartURL.Text = _PMSiMotCle.GetSiMotCleSmartURL(_MagicSiMotCle);
			}
		}

		private void avRechFileSite_AvValidated(object sender, System.EventArgs e)
		{
			// Typing-then-validating and picking with the browse button both go through the same
			// AddSiMotCle and RefreshUI path.
			_MagicSiMotCle = _PMSiMotCle.AddSiMotCle(avRechFileSite.ChoixNo);
			RefreshUI();
		}

		private void avRechFileSite_ApresSelectionParBouton(object source, BrowseEventDataArgs e)
		{
			_MagicSiMotCle = _PMSiMotCle.AddSiMotCle(avRechFileSite.ChoixNo);
			RefreshUI();
		}

		private void schemaTextBoxLibelle_TextChanged(object sender, System.EventArgs e)
		{
			if (_MagicSiMotCle != null)
			{
				_PMSiMotCle.SetSiMotCleLibelle(_MagicSiMotCle, this.schemaTextBoxLibelle.Text);

				// The URL box is reread after the label is stored, so it shows whatever URL the
				// record holds after the label change.
				this.vTBSmartURL.Text = _PMSiMotCle.GetSiMotCleSmartURL(_MagicSiMotCle);
			}
		}

		private void vTextBoxDescription_TextChanged(object sender, System.EventArgs e)
		{
			if (_MagicSiMotCle != null)
			{
				_PMSiMotCle.SetSiMotCleDescription(_MagicSiMotCle, this.vTextBoxDescription.Text);
			}
		}

		private void diaporama_DiaporamaBinded(SqlPhotosCollection.Diaporama Source)
		{
			if (_MagicSiMotCle != null)
			{
				_PMSiMotCle.SetSiMotCleNoSequencePhoto(_MagicSiMotCle, diaporama.NoDiaporama);
			}
		}

		#region IPluginMetier Membres

		public List<PluginMetier> PluginMetiers
		{
			get
			{
				// Builds a new list on each call, but it always holds the single PMSiMotCle
				// instance created in the constructor.
				return new List<PluginMetier>() { _PMSiMotCle };
			}
		}

		#endregion

		private void vTextBox1_TextChanged(object sender, EventArgs e)
		{
			if (_MagicSiMotCle != null)
			{
				_PMSiMotCle.SetSiMotCleSummary(_MagicSiMotCle, this.vTextBox1.Text);
			}
		}

		private void vTBSmartURL_Validated(object sender, EventArgs e)
		{
			if (_MagicSiMotCle != null)
			{
				_PMSiMotCle.SetSiMotCleSmartURL(_MagicSiMotCle, this.vTBSmartURL.Text);
				// If the stored URL differs from what was typed, the box is overwritten with the
				// stored value.
				if (this.vTBSmartURL.Text != _PMSiMotCle.GetSiMotCleSmartURL(_MagicSiMotCle))
				{
					this.vTBSmartURL.Text = _PMSiMotCle.GetSiMotCleSmartURL(_MagicSiMotCle);
				}
			}
		}

		private void vTBSmartURL_TextChanged(object sender, EventArgs e)
		{
			if (_MagicSiMotCle != null)
			{
				_PMSiMotCle.SetSiMotCleSmartURL(_MagicSiMotCle, this.vTBSmartURL.Text);
				// Overwriting Text here raises TextChanged again, so this handler runs once more
				// and stores the value it just displayed.
				if (this.vTBSmartURL.Text != _PMSiMotCle.GetSiMotCleSmartURL(_MagicSiMotCle))
				{
					this.vTBSmartURL.Text = _PMSiMotCle.GetSiMotCleSmartURL(_MagicSiMotCle);
				}
			}
		}

		/// <summary> 
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The components container is released only on an explicit dispose, not from a
			// finalizer.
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
			this.vGroupBoxSI = new VegaControl.VGroupBox();
			this.vSplitContainer1 = new VegaControl.VSplitContainer();
			this.diaporama = new SqlPhotosCollection.Diaporama();
			this.vLabel4 = new VegaControl.VLabel();
			this.vTBSmartURL = new VegaControl.VTextBox();
			this.vTextBox1 = new VegaControl.VTextBox();
			this.vLabel2 = new VegaControl.VLabel();
			this.vLabel1 = new VegaControl.VLabel();
			this.vTextBoxDescription = new VegaControl.VTextBox();
			this.vLabel3 = new VegaControl.VLabel();
			this.schemaTextBoxLibelle = new LienSGBDM.UIs.SchemaTextBox();
			this.fileSchema1 = new LienSGBDM.UIs.FileSchema(this.components);
			this.vExplainations2 = new VegaControl.Templates.VExplainations();
			this.avRechFileSite = new AvTextBox.AvRechFile();
			this.vExplainations1 = new VegaControl.Templates.VExplainations();
			this.vGroupBoxSI.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.vSplitContainer1)).BeginInit();
			this.vSplitContainer1.Panel1.SuspendLayout();
			this.vSplitContainer1.Panel2.SuspendLayout();
			this.vSplitContainer1.SuspendLayout();
			this.SuspendLayout();
			// 
			// vGroupBoxSI
			// 
			this.vGroupBoxSI.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.vGroupBoxSI.BackColor = System.Drawing.SystemColors.Control;
			this.vGroupBoxSI.Controls.Add(this.vSplitContainer1);
			this.vGroupBoxSI.Location = new System.Drawing.Point(9, 53);
			this.vGroupBoxSI.Name = "vGroupBoxSI";
			this.vGroupBoxSI.Size = new System.Drawing.Size(417, 392);
			this.vGroupBoxSI.TabIndex = 2;
			this.vGroupBoxSI.TabStop = false;
			this.vGroupBoxSI.Text = "Informations catalogue";
			this.vToolTip.SetToolTip(this.vGroupBoxSI, "");
			// 
			// vSplitContainer1
			// 
			this.vSplitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.vSplitContainer1.Location = new System.Drawing.Point(6, 19);
			this.vSplitContainer1.Name = "vSplitContainer1";
			// 
			// vSplitContainer1.Panel1
			// 
			this.vSplitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Control;
			this.vSplitContainer1.Panel1.Controls.Add(this.diaporama);
			this.vToolTip.SetToolTip(this.vSplitContainer1.Panel1, "");
			// 
			// vSplitContainer1.Panel2
			// 
			this.vSplitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Control;
			this.vSplitContainer1.Panel2.Controls.Add(this.vLabel4);
			this.vSplitContainer1.Panel2.Controls.Add(this.vTBSmartURL);
			this.vSplitContainer1.Panel2.Controls.Add(this.vTextBox1);
			this.vSplitContainer1.Panel2.Controls.Add(this.vLabel2);
			this.vSplitContainer1.Panel2.Controls.Add(this.vLabel1);
			this.vSplitContainer1.Panel2.Controls.Add(this.vTextBoxDescription);
			this.vSplitContainer1.Panel2.Controls.Add(this.vLabel3);
			this.vSplitContainer1.Panel2.Controls.Add(this.schemaTextBoxLibelle);
			this.vSplitContainer1.Panel2.Controls.Add(this.vExplainations2);
			this.vToolTip.SetToolTip(this.vSplitContainer1.Panel2, "");
			this.vSplitContainer1.Size = new System.Drawing.Size(405, 367);
			this.vSplitContainer1.SplitterDistance = 135;
			this.vSplitContainer1.TabIndex = 0;
			this.vSplitContainer1.TabStop = false;
			this.vToolTip.SetToolTip(this.vSplitContainer1, "");
			// 
			// diaporama
			// 
			this.diaporama.AllowDrop = true;
			this.diaporama.BackColor = System.Drawing.SystemColors.Window;
			this.diaporama.Dock = System.Windows.Forms.DockStyle.Fill;
			this.diaporama.Location = new System.Drawing.Point(0, 0);
			this.diaporama.Modifiable = SqlPhotosCollection.DiaporamaModifiableState.EnableAll;
			this.diaporama.Name = "diaporama";
			this.diaporama.PhotosSizeMax = 0;
			this.diaporama.RepPriorities = RepPriorities.Own_Company;
			this.diaporama.Size = new System.Drawing.Size(135, 367);
			this.diaporama.SlideTime = 2000;
			this.diaporama.TabIndex = 0;
			this.diaporama.TitleDiaporamaByDefault = "Diaporama";
			this.vToolTip.SetToolTip(this.diaporama, "");
			this.diaporama.DiaporamaBinded += new SqlPhotosCollection.StdDiaporamaEvent(this.diaporama_DiaporamaBinded);
			// 
			// vLabel4
			// 
			this.vLabel4.AutoSize = true;
			this.vLabel4.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel4.Location = new System.Drawing.Point(3, 78);
			this.vLabel4.Name = "vLabel4";
			this.vLabel4.Size = new System.Drawing.Size(35, 13);
			this.vLabel4.TabIndex = 2;
			this.vLabel4.Text = "URL :";
			this.vToolTip.SetToolTip(this.vLabel4, "");
			// 
			// vTBSmartURL
			// 
			this.vTBSmartURL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.vTBSmartURL.ForceColor = false;
			this.vTBSmartURL.Location = new System.Drawing.Point(54, 75);
			this.vTBSmartURL.Name = "vTBSmartURL";
			this.vTBSmartURL.Size = new System.Drawing.Size(212, 20);
			this.vTBSmartURL.SupportTransparency = false;
			this.vTBSmartURL.TabIndex = 8;
			this.vTBSmartURL.TextInterieur = "";
			this.vToolTip.SetToolTip(this.vTBSmartURL, "");
			this.vTBSmartURL.TextChanged += new System.EventHandler(this.vTBSmartURL_TextChanged);
			this.vTBSmartURL.Validated += new System.EventHandler(this.vTBSmartURL_Validated);
			// 
			// vTextBox1
			// 
			this.vTextBox1.AcceptsReturn = true;
			this.vTextBox1.AcceptsTab = true;
			this.vTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.vTextBox1.ForceColor = false;
			this.vTextBox1.Location = new System.Drawing.Point(3, 121);
			this.vTextBox1.Name = "vTextBox1";
			this.vTextBox1.Size = new System.Drawing.Size(264, 20);
			this.vTextBox1.SupportTransparency = false;
			this.vTextBox1.TabIndex = 5;
			this.vTextBox1.TextInterieur = "";
			this.vToolTip.SetToolTip(this.vTextBox1, "");
			this.vTextBox1.TextChanged += new System.EventHandler(this.vTextBox1_TextChanged);
			// 
			// vLabel2
			// 
			this.vLabel2.AutoSize = true;
			this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel2.Location = new System.Drawing.Point(-3, 105);
			this.vLabel2.Name = "vLabel2";
			this.vLabel2.Size = new System.Drawing.Size(136, 13);
			this.vLabel2.TabIndex = 4;
			this.vLabel2.Text = "&Résumé (indexation/SEO) :";
			this.vToolTip.SetToolTip(this.vLabel2, "");
			// 
			// vLabel1
			// 
			this.vLabel1.AutoSize = true;
			this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel1.Location = new System.Drawing.Point(-1, 0);
			this.vLabel1.Name = "vLabel1";
			this.vLabel1.Size = new System.Drawing.Size(43, 13);
			this.vLabel1.TabIndex = 0;
			this.vLabel1.Text = "&Libellé :";
			this.vToolTip.SetToolTip(this.vLabel1, "");
			// 
			// vTextBoxDescription
			// 
			this.vTextBoxDescription.AcceptsReturn = true;
			this.vTextBoxDescription.AcceptsTab = true;
			this.vTextBoxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.vTextBoxDescription.ForceColor = false;
			this.vTextBoxDescription.Location = new System.Drawing.Point(2, 160);
			this.vTextBoxDescription.Multiline = true;
			this.vTextBoxDescription.Name = "vTextBoxDescription";
			this.vTextBoxDescription.Size = new System.Drawing.Size(264, 204);
			this.vTextBoxDescription.SupportTransparency = false;
			this.vTextBoxDescription.TabIndex = 7;
			this.vTextBoxDescription.TextInterieur = "";
			this.vToolTip.SetToolTip(this.vTextBoxDescription, "");
			this.vTextBoxDescription.TextChanged += new System.EventHandler(this.vTextBoxDescription_TextChanged);
			// 
			// vLabel3
			// 
			this.vLabel3.AutoSize = true;
			this.vLabel3.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel3.Location = new System.Drawing.Point(-2, 144);
			this.vLabel3.Name = "vLabel3";
			this.vLabel3.Size = new System.Drawing.Size(69, 13);
			this.vLabel3.TabIndex = 6;
			this.vLabel3.Text = "&Description : ";
			this.vToolTip.SetToolTip(this.vLabel3, "");
			// 
			// schemaTextBoxLibelle
			// 
			this.schemaTextBoxLibelle.Affichage = LienSGBDM.UIs.SchemaTextBox.TAffichage.Normal;
			this.schemaTextBoxLibelle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.schemaTextBoxLibelle.Champs = "libelle";
			this.schemaTextBoxLibelle.FileSchema = this.fileSchema1;
			this.schemaTextBoxLibelle.ForceColor = false;
			this.schemaTextBoxLibelle.Location = new System.Drawing.Point(2, 49);
			this.schemaTextBoxLibelle.Name = "schemaTextBoxLibelle";
			this.schemaTextBoxLibelle.Size = new System.Drawing.Size(264, 20);
			this.schemaTextBoxLibelle.SupportTransparency = false;
			this.schemaTextBoxLibelle.TabIndex = 1;
			this.schemaTextBoxLibelle.TextInterieur = "";
			this.vToolTip.SetToolTip(this.schemaTextBoxLibelle, "");
			this.schemaTextBoxLibelle.TextChanged += new System.EventHandler(this.schemaTextBoxLibelle_TextChanged);
			// 
			// fileSchema1
			// 
			this.fileSchema1.Table = "si_theme";
			// 
			// vExplainations2
			// 
			this.vExplainations2.BackColor = System.Drawing.SystemColors.Control;
			this.vExplainations2.ColorFix = true;
			this.vExplainations2.ForeColor = System.Drawing.SystemColors.Highlight;
			this.vExplainations2.Image = null;
			this.vExplainations2.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.vExplainations2.Location = new System.Drawing.Point(3, 13);
			this.vExplainations2.Name = "vExplainations2";
			this.vExplainations2.Size = new System.Drawing.Size(220, 33);
			this.vExplainations2.TabIndex = 0;
			this.vExplainations2.Text = "Ne pas renseigner pour réutiliser celui du mot clé";
			this.vExplainations2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vToolTip.SetToolTip(this.vExplainations2, "");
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
			this.avRechFileSite.TableToUse = AvTextBox.AvRechFile.table.MotsClesSite;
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
			// Theme
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.vExplainations1);
			this.Controls.Add(this.avRechFileSite);
			this.Controls.Add(this.vGroupBoxSI);
			this.Name = "Theme";
			this.Size = new System.Drawing.Size(434, 456);
			this.Titre = "Informations Internet";
			this.vToolTip.SetToolTip(this, "");
			this.vGroupBoxSI.ResumeLayout(false);
			this.vSplitContainer1.Panel1.ResumeLayout(false);
			this.vSplitContainer1.Panel2.ResumeLayout(false);
			this.vSplitContainer1.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.vSplitContainer1)).EndInit();
			this.vSplitContainer1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
