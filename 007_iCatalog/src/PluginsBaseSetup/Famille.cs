/*
 * A tab form that edits the catalogue information of a family for one chosen website, through a
 * single PMSiFamille plugin. Choosing a site, or applying the user's default site, calls
 * AddSiFamille and keeps the returned handle in _MagicSiFamille. RefreshUI then fills the controls
 * from that handle. Each control's change handler writes its value back through the matching
 * setter, but only while a handle is held. SiteDefault runs on Load and again after the plugin
 * reports a load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using AvForm.FormFlottante;
using AvTextBox;
using Listes;
using LienSGBDM;
using LienSGBDM.UIs;
using Parametre;
using piu_iCatalog.PluginMetier.PluginTable;
using piu_iCatalog.TableFiles;
using RepCommon;
using RepGestionBase.Replication;
using RepMetier;
using SqlPhotosCollection;
using Templates;
using static Templates.ManagingParent;
using VegaControl;
using VegaControl.Templates;

namespace iCatalog.PluginsBaseSetup
{
	public class Famille : TabForm, IPluginMetier
	{
		/// <summary>
		/// Handle of the family/site record being edited; null means no site is chosen, and every
		/// change handler then does nothing.
		/// </summary>
		private MagicNumber _MagicSiFamille;
		private PMSiFamille _PMSiFamille;
		private IContainer components;
		private VGroupBox vGroupBoxSI;
		private AvRechFile avRechFileSite;
		private VExplainations vExplainations1;
		private FileSchema fileSchema1;
		private SchemaTextBox schemaTextBoxLibelle;
		private VExplainations vExplainations2;
		private VLabel vLabel3;
		private VLabel vLabel1;
		private Diaporama diaporama;
		private VTextBox vTextBoxDescription;
		private VSplitContainer vSplitContainer1;
		private VTextBox vTextBox1;
		private VLabel vLabel2;
		private VNumericUpDown vNumOrdre;
		private VExplainations vExplainations3;

		public Famille()
		{
			this.InitializeComponent();
			this._PMSiFamille = new PMSiFamille();
			// BeginInvoke needs a window handle and queues SiteDefault on the UI thread. If the
			// plugin loads before the handle exists, the Load handler below covers it instead.
			this._PMSiFamille.EvApresLoad += delegate(object sender, CMetier.ContexteMetierForLoadEventArgs e)
			{
				if (this.IsHandleCreated)
				{
					base.BeginInvoke(new ThreadStart(this.SiteDefault));
				}
			};
			base.Load += delegate(object sender, EventArgs e)
			{
				this.SiteDefault();
			};
		}

		/// <summary>
		/// When the default website is empty, the current handle is kept as it is and only the
		/// display is refreshed.
		/// </summary>
		private void SiteDefault()
		{
			if (CurrentUser.Params.Comportement.NoWebsiteDefaut != "")
			{
				avRechFileSite.Choix = CurrentUser.Params.Comportement.NoWebsiteDefaut;
				this._MagicSiFamille = this._PMSiFamille.AddSiFamille(avRechFileSite.ChoixNo);
			}
			this.RefreshUI();
		}

		private void RefreshUI()
		{
			// With no handle, the controls are cleared, the diaporama is reset to 0 and the group
			// is disabled so nothing can be edited.
			if (this._MagicSiFamille == null)
			{
				this.diaporama.NoDiaporama = new long?(0L);
				this.schemaTextBoxLibelle.Text = "";
				this.vTextBoxDescription.Text = "";
				this.vGroupBoxSI.Enabled = false;
				this.vTextBox1.Text = "";
				this.vNumOrdre.ValueInt = 0;
			}
			else
			{
				this.vGroupBoxSI.Enabled = true;
				// Assigning these controls may raise their change handlers, which would write the
				// same values back through the setters.
				this.diaporama.NoDiaporama = new long?(this._PMSiFamille.GetSiFamilleNoSequencePhoto(this._MagicSiFamille));
				this.schemaTextBoxLibelle.Text = this._PMSiFamille.GetSiFamilleLibelle(this._MagicSiFamille);
				this.vTextBoxDescription.Lines = this._PMSiFamille.GetSiFamilleDescription(this._MagicSiFamille);
				this.vTextBox1.Text = this._PMSiFamille.GetSiFamilleSummary(this._MagicSiFamille);
				this.vNumOrdre.ValueInt = this._PMSiFamille.GetSiFamilleOrdre(this._MagicSiFamille);
			}
		}

		/// <summary>
		/// Validating typed input and picking with the browse button both lead to the same rebind.
		/// </summary>
		private void avRechFileSite_AvValidated(object sender, EventArgs e)
		{
			this._MagicSiFamille = this._PMSiFamille.AddSiFamille(this.avRechFileSite.ChoixNo);
			this.RefreshUI();
		}

		private void avRechFileSite_ApresSelectionParBouton(object source, BrowseEventDataArgs e)
		{
			this._MagicSiFamille = this._PMSiFamille.AddSiFamille(this.avRechFileSite.ChoixNo);
			this.RefreshUI();
		}

		private void schemaTextBoxLibelle_TextChanged(object sender, EventArgs e)
		{
			if (this._MagicSiFamille != null)
			{
				this._PMSiFamille.SetSiFamilleLibelle(this._MagicSiFamille, this.schemaTextBoxLibelle.Text);
			}
		}

		private void vTextBoxDescription_TextChanged(object sender, EventArgs e)
		{
			if (this._MagicSiFamille != null)
			{
				this._PMSiFamille.SetSiFamilleDescription(this._MagicSiFamille, this.vTextBoxDescription.Text);
			}
		}

		private void diaporama_DiaporamaBinded(Diaporama Source)
		{
			if (this._MagicSiFamille != null)
			{
				this._PMSiFamille.SetSiFamilleNoSequencePhoto(this._MagicSiFamille, this.diaporama.NoDiaporama);
			}
		}

		/// <summary>
		/// A new list holding the one plugin is built on each read.
		/// </summary>
		public List<PluginMetier> PluginMetiers
		{
			get
			{
				return new List<PluginMetier>
				{
					this._PMSiFamille
				};
			}
		}

		private void vTextBox1_TextChanged(object sender, EventArgs e)
		{
			if (this._MagicSiFamille != null)
			{
				this._PMSiFamille.SetSiFamilleSummary(this._MagicSiFamille, this.vTextBox1.Text);
			}
		}

		private void vNumOrdre_ValueChanged(object sender, EventArgs e)
		{
			if (this._MagicSiFamille != null)
			{
				this._PMSiFamille.SetSiFamilleOrdre(this._MagicSiFamille, this.vNumOrdre.ValueInt);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out the form and wires the change events. vNumOrdre's decimal arrays give a range
		/// of -100000 to 100000, because the sign flag in the last element makes the minimum
		/// negative.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.vGroupBoxSI = new VGroupBox();
			this.vSplitContainer1 = new VSplitContainer();
			this.diaporama = new Diaporama();
			this.vNumOrdre = new VNumericUpDown();
			this.vExplainations3 = new VExplainations();
			this.vTextBox1 = new VTextBox();
			this.vLabel2 = new VLabel();
			this.vLabel1 = new VLabel();
			this.vTextBoxDescription = new VTextBox();
			this.vLabel3 = new VLabel();
			this.schemaTextBoxLibelle = new SchemaTextBox();
			this.fileSchema1 = new FileSchema(this.components);
			this.vExplainations2 = new VExplainations();
			this.avRechFileSite = new AvRechFile();
			this.vExplainations1 = new VExplainations();
			this.vGroupBoxSI.SuspendLayout();
			((ISupportInitialize)this.vSplitContainer1).BeginInit();
			this.vSplitContainer1.Panel1.SuspendLayout();
			this.vSplitContainer1.Panel2.SuspendLayout();
			this.vSplitContainer1.SuspendLayout();
			base.SuspendLayout();
			this.vGroupBoxSI.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.vGroupBoxSI.BackColor = SystemColors.Control;
			this.vGroupBoxSI.Controls.Add(this.vSplitContainer1);
			this.vGroupBoxSI.Location = new Point(9, 53);
			this.vGroupBoxSI.Name = "vGroupBoxSI";
			this.vGroupBoxSI.Size = new Size(417, 256);
			this.vGroupBoxSI.TabIndex = 2;
			this.vGroupBoxSI.TabStop = false;
			this.vGroupBoxSI.Text = "Informations catalogue";
			this.vToolTip.SetToolTip(this.vGroupBoxSI, "");
			this.vSplitContainer1.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.vSplitContainer1.Location = new Point(6, 19);
			this.vSplitContainer1.Name = "vSplitContainer1";
			this.vSplitContainer1.Panel1.BackColor = SystemColors.Control;
			this.vSplitContainer1.Panel1.Controls.Add(this.diaporama);
			this.vToolTip.SetToolTip(this.vSplitContainer1.Panel1, "");
			this.vSplitContainer1.Panel2.BackColor = SystemColors.Control;
			this.vSplitContainer1.Panel2.Controls.Add(this.vNumOrdre);
			this.vSplitContainer1.Panel2.Controls.Add(this.vExplainations3);
			this.vSplitContainer1.Panel2.Controls.Add(this.vTextBox1);
			this.vSplitContainer1.Panel2.Controls.Add(this.vLabel2);
			this.vSplitContainer1.Panel2.Controls.Add(this.vLabel1);
			this.vSplitContainer1.Panel2.Controls.Add(this.vTextBoxDescription);
			this.vSplitContainer1.Panel2.Controls.Add(this.vLabel3);
			this.vSplitContainer1.Panel2.Controls.Add(this.schemaTextBoxLibelle);
			this.vSplitContainer1.Panel2.Controls.Add(this.vExplainations2);
			this.vToolTip.SetToolTip(this.vSplitContainer1.Panel2, "");
			this.vSplitContainer1.Size = new Size(405, 231);
			this.vSplitContainer1.SplitterDistance = 135;
			this.vSplitContainer1.TabIndex = 0;
			this.vSplitContainer1.TabStop = false;
			this.vToolTip.SetToolTip(this.vSplitContainer1, "");
			this.diaporama.AllowDrop = true;
			this.diaporama.BackColor = SystemColors.Window;
			this.diaporama.Dock = DockStyle.Fill;
			this.diaporama.Location = new Point(0, 0);
			this.diaporama.Modifiable = DiaporamaModifiableState.ReadWrite;
			this.diaporama.Name = "diaporama";
			this.diaporama.PhotosSizeMax = 0;
			this.diaporama.RepPriorities = RepCommon.Constantes.RepPriorities.WebSite;
			this.diaporama.Size = new Size(135, 231);
			this.diaporama.SlideTime = 2000;
			this.diaporama.TabIndex = 0;
			this.diaporama.TitleDiaporamaByDefault = "Diaporama";
			this.vToolTip.SetToolTip(this.diaporama, "");
			this.diaporama.DiaporamaBinded += new StdDiaporamaEvent(this.diaporama_DiaporamaBinded);
			this.vNumOrdre.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.vNumOrdre.BackColor = SystemColors.Window;
			this.vNumOrdre.ForeColor = SystemColors.WindowText;
			this.vNumOrdre.Location = new Point(216, 49);
			this.vNumOrdre.Maximum = new decimal(new int[]
			{
				100000,
				0,
				0,
				0
			});
			this.vNumOrdre.Minimum = new decimal(new int[]
			{
				100000,
				0,
				0,
				-2147483648
			});
			this.vNumOrdre.Name = "vNumOrdre";
			this.vNumOrdre.Size = new Size(51, 21);
			this.vNumOrdre.TabIndex = 3;
			this.vToolTip.SetToolTip(this.vNumOrdre, "");
			this.vNumOrdre.ValueChanged += new EventHandler(this.vNumOrdre_ValueChanged);
			this.vExplainations3.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.vExplainations3.AutoSize = true;
			this.vExplainations3.BackColor = SystemColors.Control;
			this.vExplainations3.ColorFix = true;
			this.vExplainations3.ForeColor = SystemColors.Highlight;
			this.vExplainations3.Image = null;
			this.vExplainations3.ImageAlign = ContentAlignment.TopLeft;
			this.vExplainations3.Location = new Point(213, 33);
			this.vExplainations3.Name = "vExplainations3";
			this.vExplainations3.Size = new Size(33, 13);
			this.vExplainations3.TabIndex = 2;
			this.vExplainations3.Text = "Ordre";
			this.vExplainations3.TextAlign = ContentAlignment.MiddleLeft;
			this.vToolTip.SetToolTip(this.vExplainations3, "");
			this.vTextBox1.AcceptsReturn = true;
			this.vTextBox1.AcceptsTab = true;
			this.vTextBox1.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.vTextBox1.ForceColor = false;
			this.vTextBox1.Location = new Point(1, 88);
			this.vTextBox1.Name = "vTextBox1";
			this.vTextBox1.Size = new Size(264, 20);
			this.vTextBox1.SupportTransparency = false;
			this.vTextBox1.TabIndex = 5;
			this.vTextBox1.TextInterieur = "";
			this.vToolTip.SetToolTip(this.vTextBox1, "");
			this.vTextBox1.TextChanged += new EventHandler(this.vTextBox1_TextChanged);
			this.vLabel2.AutoSize = true;
			this.vLabel2.BackColor = SystemColors.Control;
			this.vLabel2.ForeColor = SystemColors.WindowText;
			this.vLabel2.Location = new Point(-1, 72);
			this.vLabel2.Name = "vLabel2";
			this.vLabel2.Size = new Size(136, 13);
			this.vLabel2.TabIndex = 4;
			this.vLabel2.Text = "&Résumé (indexation/SEO) :";
			this.vToolTip.SetToolTip(this.vLabel2, "");
			this.vLabel1.AutoSize = true;
			this.vLabel1.BackColor = SystemColors.Control;
			this.vLabel1.ForeColor = SystemColors.WindowText;
			this.vLabel1.Location = new Point(-1, 0);
			this.vLabel1.Name = "vLabel1";
			this.vLabel1.Size = new Size(43, 13);
			this.vLabel1.TabIndex = 0;
			this.vLabel1.Text = "&Libellé :";
			this.vToolTip.SetToolTip(this.vLabel1, "");
			this.vTextBoxDescription.AcceptsReturn = true;
			this.vTextBoxDescription.AcceptsTab = true;
			this.vTextBoxDescription.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.vTextBoxDescription.ForceColor = false;
			this.vTextBoxDescription.Location = new Point(2, 127);
			this.vTextBoxDescription.Multiline = true;
			this.vTextBoxDescription.Name = "vTextBoxDescription";
			this.vTextBoxDescription.Size = new Size(264, 104);
			this.vTextBoxDescription.SupportTransparency = false;
			this.vTextBoxDescription.TabIndex = 7;
			this.vTextBoxDescription.TextInterieur = "";
			this.vToolTip.SetToolTip(this.vTextBoxDescription, "");
			this.vTextBoxDescription.TextChanged += new EventHandler(this.vTextBoxDescription_TextChanged);
			this.vLabel3.AutoSize = true;
			this.vLabel3.BackColor = SystemColors.Control;
			this.vLabel3.ForeColor = SystemColors.WindowText;
			this.vLabel3.Location = new Point(-1, 111);
			this.vLabel3.Name = "vLabel3";
			this.vLabel3.Size = new Size(69, 13);
			this.vLabel3.TabIndex = 6;
			this.vLabel3.Text = "&Description : ";
			this.vToolTip.SetToolTip(this.vLabel3, "");
			this.schemaTextBoxLibelle.Affichage = SchemaTextBox.TAffichage.Normal;
			this.schemaTextBoxLibelle.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.schemaTextBoxLibelle.Champs = "libelle";
			this.schemaTextBoxLibelle.FileSchema = this.fileSchema1;
			this.schemaTextBoxLibelle.ForceColor = false;
			this.schemaTextBoxLibelle.Location = new Point(2, 49);
			this.schemaTextBoxLibelle.Name = "schemaTextBoxLibelle";
			this.schemaTextBoxLibelle.Size = new Size(208, 20);
			this.schemaTextBoxLibelle.SupportTransparency = false;
			this.schemaTextBoxLibelle.TabIndex = 1;
			this.schemaTextBoxLibelle.TextInterieur = "";
			this.vToolTip.SetToolTip(this.schemaTextBoxLibelle, "");
			this.schemaTextBoxLibelle.TextChanged += new EventHandler(this.schemaTextBoxLibelle_TextChanged);
			this.fileSchema1.Table = "si_famille";
			this.vExplainations2.BackColor = SystemColors.Control;
			this.vExplainations2.ColorFix = true;
			this.vExplainations2.ForeColor = SystemColors.Highlight;
			this.vExplainations2.Image = null;
			this.vExplainations2.ImageAlign = ContentAlignment.TopLeft;
			this.vExplainations2.Location = new Point(3, 13);
			this.vExplainations2.Name = "vExplainations2";
			this.vExplainations2.Size = new Size(207, 33);
			this.vExplainations2.TabIndex = 0;
			this.vExplainations2.Text = "Ne pas renseigner pour réutiliser celui de la famille";
			this.vExplainations2.TextAlign = ContentAlignment.MiddleLeft;
			this.vToolTip.SetToolTip(this.vExplainations2, "");
			this.avRechFileSite.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.avRechFileSite.BackColor = SystemColors.Control;
			this.avRechFileSite.FormSize = new Size(0, 0);
			this.avRechFileSite.IgnoreRef = "";
			this.avRechFileSite.Location = new Point(6, 26);
			this.avRechFileSite.Name = "avRechFileSite";
			this.avRechFileSite.Size = new Size(335, 21);
			this.avRechFileSite.TabIndex = 1;
			this.avRechFileSite.TableToUse = AvRechFile.table.siteWeb;
			this.vToolTip.SetToolTip(this.avRechFileSite, "");
			this.avRechFileSite.ApresSelectionParBouton += new SelectEventHandler(this.avRechFileSite_ApresSelectionParBouton);
			this.avRechFileSite.AvValidated += new EventHandler(this.avRechFileSite_AvValidated);
			this.vExplainations1.BackColor = SystemColors.Control;
			this.vExplainations1.ColorFix = true;
			this.vExplainations1.ForeColor = SystemColors.Highlight;
			this.vExplainations1.Image = null;
			this.vExplainations1.ImageAlign = ContentAlignment.TopLeft;
			this.vExplainations1.Location = new Point(3, 5);
			this.vExplainations1.Name = "vExplainations1";
			this.vExplainations1.Size = new Size(356, 18);
			this.vExplainations1.TabIndex = 0;
			this.vExplainations1.Text = "Vous souhaitez modifier les informations du site internet suivant :";
			this.vExplainations1.TextAlign = ContentAlignment.MiddleLeft;
			this.vToolTip.SetToolTip(this.vExplainations1, "");
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.Control;
			base.Controls.Add(this.vExplainations1);
			base.Controls.Add(this.avRechFileSite);
			base.Controls.Add(this.vGroupBoxSI);
			base.Name = "Famille";
			base.Size = new Size(434, 320);
			base.Titre = "Informations Internet";
			this.vToolTip.SetToolTip(this, "");
			this.vGroupBoxSI.ResumeLayout(false);
			this.vSplitContainer1.Panel1.ResumeLayout(false);
			this.vSplitContainer1.Panel2.ResumeLayout(false);
			this.vSplitContainer1.Panel2.PerformLayout();
			((ISupportInitialize)this.vSplitContainer1).EndInit();
			this.vSplitContainer1.ResumeLayout(false);
			base.ResumeLayout(false);
		}
	}
}
