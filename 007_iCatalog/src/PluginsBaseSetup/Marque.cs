/*
 * Edits the per-website catalogue information of a brand: label, description, footer description,
 * SEO summary, smart URL and photo slideshow. The user picks a website in avRechFileSite, and each
 * pick asks _PMSiMarque for a record handle stored in _MagicSiMarque. RefreshUI then copies that
 * record's fields into the controls. Edits in the text boxes and the slideshow are written back
 * through _PMSiMarque only while a handle is held. PluginMetiers hands _PMSiMarque to the host.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AvForm.FormFlottante;
using AvTextBox;
using LienSGBDM.UIs;
using Listes;
using piu_iCatalog.PluginMetier.PluginTable;
using RepGestionBase.Replication;
using RepMetier;
using SqlPhotosCollection;
using VegaControl;

namespace iCatalog.PluginsBaseSetup
{
	public class Marque : TabForm, IPluginMetier
	{
		#region Variables
		/// <summary>
		/// A null handle means no website is chosen; RefreshUI then clears and disables the group
		/// box, and every change handler skips writing.
		/// </summary>
		private MagicNumber _MagicSiMarque;
		private PMSiMarque _PMSiMarque;
		#endregion

		#region Composants
		private System.ComponentModel.IContainer components;
		private VGroupBox vGroupBoxSI;
		private AvRechFile avRechFileSite;
		private VegaControl.Templates.VExplainations vExplainations1;
		private FileSchema fileSchema1;
		private SchemaTextBox schemaTextBoxLibelle;
		private VegaControl.Templates.VExplainations vExplainations2;
		private VLabel vLabel3;
		private VLabel vLabel1;
		private Diaporama diaporama;
		private VTextBox vTextBoxDescription;
		private VSplitContainer vSplitContainer1;
		private VTextBox vTextBox1;
		private VLabel vLabel2;
		private VTextBox vTextBox2;
		private VLabel vLabel4;
		private VTextBox vTBSmartURL;
		private VLabel URLLabel;
		#endregion

		#region Constructeurs
		public Marque()
		{
			// InitializeComponent runs before _PMSiMarque exists, but any TextChanged raised
			// during layout is ignored because _MagicSiMarque is still null.
			this.InitializeComponent();

			this._PMSiMarque = new PMSiMarque();
			this._PMSiMarque.EvApresLoad += (sender, e) =>
			{
				// BeginInvoke needs a window handle, so it is skipped before one exists. In that
				// case the Load handler below makes the first SiteDefault call.
				if (this.IsHandleCreated)
				{
					this.BeginInvoke(new System.Threading.ThreadStart(this.SiteDefault));
				}
			};

			//Mais lorsque l'on se déclare chez le parent POUR QU'ON CHARGE
			this.Load += (sender, e) =>
			{
				this.SiteDefault();
			};
		}
		#endregion

		#region Fonctions privées
		private void SiteDefault()
		{
			// An empty default website number leaves the handle unchanged. Otherwise the number is
			// parsed with Convert.ToInt64, which throws on non-numeric text.
			if (Parametre.CurrentUser.Params.Comportement.NoWebsiteDefaut != "")
			{
				this.avRechFileSite.Choix = Parametre.CurrentUser.Params.Comportement.NoWebsiteDefaut;
				this._MagicSiMarque = this._PMSiMarque.AddSiMarque(Convert.ToInt64(Parametre.CurrentUser.Params.Comportement.NoWebsiteDefaut));
			}

			// Runs in both branches so the controls always match the current handle, even when it
			// is still null.
			this.RefreshUI();
		}
		/// <summary>
		/// Assigning Text or Lines raises the TextChanged handlers. With a handle set, each loaded
		/// value is therefore written straight back through its setter.
		/// </summary>
		private void RefreshUI()
		{
			if (this._MagicSiMarque == null)
			{
				this.diaporama.NoDiaporama = 0;
				this.schemaTextBoxLibelle.Text = "";
				this.vTextBoxDescription.Text = "";
				this.vGroupBoxSI.Enabled = false;
				this.vTextBox1.Text = "";
				this.vTextBox2.Text = "";
				this.vTBSmartURL.Text = "";
					
			}
			else
			{
				this.vGroupBoxSI.Enabled = true;

				this.diaporama.NoDiaporama = this._PMSiMarque.GetSiMarqueNoSequencePhoto(this._MagicSiMarque);
				this.schemaTextBoxLibelle.Text = this._PMSiMarque.GetSiMarqueLibelle(this._MagicSiMarque);
				this.vTextBoxDescription.Lines = this._PMSiMarque.GetSiMarqueDescription(this._MagicSiMarque);
				this.vTextBox1.Text = this._PMSiMarque.GetSiMarqueSummary(this._MagicSiMarque);
				this.vTextBox2.Lines = this._PMSiMarque.GetSiMarqueDescription2(this._MagicSiMarque);
				this.vTBSmartURL.Text = this._PMSiMarque.GetSiMarqueSmartURL(this._MagicSiMarque);
			}
		}
		#endregion

		#region Evenements privés
		/// <summary>
		/// A website typed and validated in the search box and one chosen through its browse
		/// button, handled just below, both replace the handle and reload the form.
		/// </summary>
		private void avRechFileSite_AvValidated(object sender, EventArgs e)
		{
			//L'utilisateur a donné un choix, on met à jour notre magic.
			this._MagicSiMarque = this._PMSiMarque.AddSiMarque(this.avRechFileSite.ChoixNo);
			this.RefreshUI();
		}
		private void avRechFileSite_ApresSelectionParBouton(object source, BrowseEventDataArgs e)
		{
			//L'utilisateur a utilisé une interface graphique, donc on met à jour notre magic.
			this._MagicSiMarque = this._PMSiMarque.AddSiMarque(this.avRechFileSite.ChoixNo);
			this.RefreshUI();
		}
		private void schemaTextBoxLibelle_TextChanged(object sender, EventArgs e)
		{
			if (this._MagicSiMarque != null)
			{
				this._PMSiMarque.SetSiMarqueLibelle(this._MagicSiMarque, this.schemaTextBoxLibelle.Text);
				// The URL is re-read right after the label is stored, so the box shows whatever
				// _PMSiMarque now returns for it.
				this.vTBSmartURL.Text = this._PMSiMarque.GetSiMarqueSmartURL(this._MagicSiMarque);
			}
		}
		private void vTextBoxDescription_TextChanged(object sender, EventArgs e)
		{
			if (this._MagicSiMarque != null)
			{
				this._PMSiMarque.SetSiMarqueDescription(this._MagicSiMarque, this.vTextBoxDescription.Text);
			}
		}
		private void diaporama_DiaporamaBinded(Diaporama Source)
		{
			if (this._MagicSiMarque != null)
			{
				this._PMSiMarque.SetSiMarqueNoSequencePhoto(this._MagicSiMarque, this.diaporama.NoDiaporama);
			}
		}
		#endregion

		#region Proprietes
		/// <summary>
		/// Cf. l'idée d'indexer les choses au coup par coup(fenêtre par fenêtre) me plaît.
		/// Cela m'évite d'indexer toute la base lorsque j'en modifie peu
		/// </summary>
		public List<PluginMetier> PluginMetiers
		{
			get
			{
				// A new one-item list is built on every read.
				return new List<PluginMetier>() { this._PMSiMarque };
			}
		}
		#endregion

		private void vTextBox2_TextChanged(object sender, EventArgs e)
		{
			if (this._MagicSiMarque != null)
			{
				this._PMSiMarque.SetSiMarqueDescription2(this._MagicSiMarque, this.vTextBox2.Text);
			}
		}

		private void vTextBox1_TextChanged(object sender, EventArgs e)
		{
			if (this._MagicSiMarque != null)
			{
				this._PMSiMarque.SetSiMarqueSummary(this._MagicSiMarque, this.vTextBox1.Text);
			}
		}

		/// <summary>
		/// Unlike the other fields, the URL is stored only once the box is validated. If
		/// _PMSiMarque returns a different value from the one typed, the box is overwritten with
		/// the stored value.
		/// </summary>
		private void vTBSmartURL_Validated(object sender, EventArgs e)
		{
			if (this._MagicSiMarque != null)
			{
				this._PMSiMarque.SetSiMarqueSmartURL(this._MagicSiMarque, this.vTBSmartURL.Text);
				if (this.vTBSmartURL.Text != this._PMSiMarque.GetSiMarqueSmartURL(this._MagicSiMarque))
				{
					this.vTBSmartURL.Text = this._PMSiMarque.GetSiMarqueSmartURL(this._MagicSiMarque);
				}
			}
		}

		#region Code généré par le concepteur
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.vGroupBoxSI = new VegaControl.VGroupBox();
			this.vSplitContainer1 = new VegaControl.VSplitContainer();
			this.diaporama = new SqlPhotosCollection.Diaporama();
			this.vTBSmartURL = new VegaControl.VTextBox();
			this.URLLabel = new VegaControl.VLabel();
			this.vTextBox2 = new VegaControl.VTextBox();
			this.vLabel4 = new VegaControl.VLabel();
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
			this.vGroupBoxSI.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.vGroupBoxSI.BackColor = System.Drawing.SystemColors.Control;
			this.vGroupBoxSI.Controls.Add(this.vSplitContainer1);
			this.vGroupBoxSI.Location = new System.Drawing.Point(9, 53);
			this.vGroupBoxSI.Name = "vGroupBoxSI";
			this.vGroupBoxSI.Size = new System.Drawing.Size(452, 434);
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
			this.vSplitContainer1.Panel2.Controls.Add(this.vTBSmartURL);
			this.vSplitContainer1.Panel2.Controls.Add(this.URLLabel);
			this.vSplitContainer1.Panel2.Controls.Add(this.vTextBox2);
			this.vSplitContainer1.Panel2.Controls.Add(this.vLabel4);
			this.vSplitContainer1.Panel2.Controls.Add(this.vTextBox1);
			this.vSplitContainer1.Panel2.Controls.Add(this.vLabel2);
			this.vSplitContainer1.Panel2.Controls.Add(this.vLabel1);
			this.vSplitContainer1.Panel2.Controls.Add(this.vTextBoxDescription);
			this.vSplitContainer1.Panel2.Controls.Add(this.vLabel3);
			this.vSplitContainer1.Panel2.Controls.Add(this.schemaTextBoxLibelle);
			this.vSplitContainer1.Panel2.Controls.Add(this.vExplainations2);
			this.vToolTip.SetToolTip(this.vSplitContainer1.Panel2, "");
			this.vSplitContainer1.Size = new System.Drawing.Size(440, 409);
			this.vSplitContainer1.SplitterDistance = 167;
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
			this.diaporama.Modifiable = SqlPhotosCollection.DiaporamaModifiableState.Modifiable;
			this.diaporama.Name = "diaporama";
			this.diaporama.PhotosSizeMax = 0;
			this.diaporama.RepPriorities = RepCommon.Constantes.RepPriorities.Normal;
			this.diaporama.Size = new System.Drawing.Size(167, 409);
			this.diaporama.SlideTime = 2000;
			this.diaporama.TabIndex = 3;
			this.diaporama.TitleDiaporamaByDefault = "Diaporama";
			this.vToolTip.SetToolTip(this.diaporama, "");
			this.diaporama.DiaporamaBinded += new SqlPhotosCollection.StdDiaporamaEvent(this.diaporama_DiaporamaBinded);
			// 
			// vTBSmartURL
			// 
			this.vTBSmartURL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.vTBSmartURL.ForceColor = false;
			this.vTBSmartURL.Location = new System.Drawing.Point(56, 75);
			this.vTBSmartURL.Name = "vTBSmartURL";
			this.vTBSmartURL.Size = new System.Drawing.Size(213, 20);
			this.vTBSmartURL.SupportTransparency = false;
			this.vTBSmartURL.TabIndex = 3;
			this.vTBSmartURL.TextInterieur = "";
			this.vToolTip.SetToolTip(this.vTBSmartURL, "");
			this.vTBSmartURL.Validated += new System.EventHandler(this.vTBSmartURL_Validated);
			// 
			// URLLabel
			// 
			this.URLLabel.AutoSize = true;
			this.URLLabel.BackColor = System.Drawing.SystemColors.Control;
			this.URLLabel.Location = new System.Drawing.Point(4, 78);
			this.URLLabel.Name = "URLLabel";
			this.URLLabel.Size = new System.Drawing.Size(38, 13);
			this.URLLabel.TabIndex = 2;
			this.URLLabel.Text = "URL : ";
			this.vToolTip.SetToolTip(this.URLLabel, "");
			// 
			// vTextBox2
			// 
			this.vTextBox2.AcceptsReturn = true;
			this.vTextBox2.AcceptsTab = true;
			this.vTextBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.vTextBox2.ForceColor = false;
			this.vTextBox2.Location = new System.Drawing.Point(1, 160);
			this.vTextBox2.Multiline = true;
			this.vTextBox2.Name = "vTextBox2";
			this.vTextBox2.Size = new System.Drawing.Size(268, 59);
			this.vTextBox2.SupportTransparency = false;
			this.vTextBox2.TabIndex = 7;
			this.vTextBox2.TextInterieur = "";
			this.vToolTip.SetToolTip(this.vTextBox2, "");
			this.vTextBox2.TextChanged += new System.EventHandler(this.vTextBox2_TextChanged);
			// 
			// vLabel4
			// 
			this.vLabel4.AutoSize = true;
			this.vLabel4.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel4.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel4.Location = new System.Drawing.Point(-1, 144);
			this.vLabel4.Name = "vLabel4";
			this.vLabel4.Size = new System.Drawing.Size(143, 13);
			this.vLabel4.TabIndex = 6;
			this.vLabel4.Text = "D&escription de bas de page :";
			this.vToolTip.SetToolTip(this.vLabel4, "");
			// 
			// vTextBox1
			// 
			this.vTextBox1.AcceptsReturn = true;
			this.vTextBox1.AcceptsTab = true;
			this.vTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.vTextBox1.ForceColor = false;
			this.vTextBox1.Location = new System.Drawing.Point(1, 119);
			this.vTextBox1.Name = "vTextBox1";
			this.vTextBox1.Size = new System.Drawing.Size(268, 20);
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
			this.vLabel2.Location = new System.Drawing.Point(-1, 103);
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
			this.vTextBoxDescription.Location = new System.Drawing.Point(1, 240);
			this.vTextBoxDescription.Multiline = true;
			this.vTextBoxDescription.Name = "vTextBoxDescription";
			this.vTextBoxDescription.Size = new System.Drawing.Size(268, 169);
			this.vTextBoxDescription.SupportTransparency = false;
			this.vTextBoxDescription.TabIndex = 9;
			this.vTextBoxDescription.TextInterieur = "";
			this.vToolTip.SetToolTip(this.vTextBoxDescription, "");
			this.vTextBoxDescription.TextChanged += new System.EventHandler(this.vTextBoxDescription_TextChanged);
			// 
			// vLabel3
			// 
			this.vLabel3.AutoSize = true;
			this.vLabel3.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel3.Location = new System.Drawing.Point(-1, 224);
			this.vLabel3.Name = "vLabel3";
			this.vLabel3.Size = new System.Drawing.Size(69, 13);
			this.vLabel3.TabIndex = 8;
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
			this.schemaTextBoxLibelle.Size = new System.Drawing.Size(267, 20);
			this.schemaTextBoxLibelle.SupportTransparency = false;
			this.schemaTextBoxLibelle.TabIndex = 1;
			this.schemaTextBoxLibelle.TextInterieur = "";
			this.vToolTip.SetToolTip(this.schemaTextBoxLibelle, "");
			this.schemaTextBoxLibelle.TextChanged += new System.EventHandler(this.schemaTextBoxLibelle_TextChanged);
			// 
			// fileSchema1
			// 
			this.fileSchema1.Table = "si_marque";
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
			this.vExplainations2.Text = "Ne pas renseigner pour réutiliser celui de la marque";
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
			this.avRechFileSite.Size = new System.Drawing.Size(370, 21);
			this.avRechFileSite.TabIndex = 1;
			this.avRechFileSite.TableToUse = AvTextBox.AvRechFile.table.website;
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
			// Marque
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.vExplainations1);
			this.Controls.Add(this.avRechFileSite);
			this.Controls.Add(this.vGroupBoxSI);
			this.Name = "Marque";
			this.Size = new System.Drawing.Size(469, 490);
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
