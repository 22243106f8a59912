/*
 * Edits the per-website catalog information of a model. The user picks a site, and the tab loads
 * the label, description, home rating and summary for that site through its PMSiModele instance,
 * then lists the customer ratings for that site and model. RefreshUI is the one place that reloads
 * the controls, and site selection, validation, form load and the PMSiModele after-load event all
 * lead to it. Each edit handler writes its value back through PMSiModele, but only while the
 * information group is enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Browse;
using IOLicence;
using Listes;
using Parametre;
using piu_iCatalog;
using RepCommon;
using RepGestionBase.Replication;
using RepMetier;
using Templates;

namespace iCatalog.PluginsBaseSetup
{
	public class Modele : AvForm.FormFlottante.TabForm, IPluginMetier
	{
		/// <summary>
		/// The list is rebuilt on each read and holds only the one PMSiModele owned by this tab.
		/// </summary>
		public List<PluginMetier> PluginMetiers
		{
			get
			{
				return new List<PluginMetier>() { _PMSiModele };
			}
		}
		private VegaControl.VGroupBox vGroupBoxSI;

		private AvTextBox.AvRechFile avRechFileSite;
		private VegaControl.Templates.VExplainations vExplainations1;
		private VegaControl.VTextBox vTextBoxDescription;
		private VegaControl.Templates.VExplainations vExplainations2;
		private VegaControl.VGroupBox vGroupBoxUserRating;
		private Browse.Browse browse1;
		private VegaControl.Templates.VButtonTemplate vButtonDelete;
		private VegaControl.Templates.VButtonTemplate vButtonModify;
		private VegaControl.Templates.VButtonTemplate vButtonCreate;
		private Browse.BrowseColumnHeader bColumnCodeModele;
		private Browse.BrowseColumnHeader bColumnLibModele;
		private Browse.BrowseColumnHeader bColumnNomMembre;
		private Browse.BrowseColumnHeader bColumnPrenomMembre;
		private Browse.BrowseColumnHeader bColumnDate;
		private Browse.BrowseColumnHeader bColumnLibelle;
		private Browse.BrowseColumnHeader bColumnNote;
		private Browse.BrowseColumnHeader bColumnAvis;
		private VegaControl.VLabel vLabel2;
		private LanveTo.AvNotation avNotation1;
		private VegaControl.VTextBox vTextBox1;
		private VegaControl.VLabel vLabel4;
		private VegaControl.VLabel vLabel3;
		private VegaControl.VLabel vLabel1;
		private LienSGBDM.UIs.FileSchema fileSchema1;
		private LienSGBDM.UIs.SchemaTextBox schemaTextBoxLibelle;
		/// <summary>
		/// Every read and write of the catalog fields goes through this instance.
		/// </summary>
		private PMSiModele _PMSiModele = new PMSiModele();
		private IContainer components;

		public Modele()
		{
			InitializeComponent();

			// After PMSiModele reports a load, BeginInvoke on the owner form queues SiteDefault so
			// it runs later on that form's thread. When the tab has no form or no owner, the ?.
			// chain skips the call.
			this._PMSiModele.EvApresLoad += (sender, e) => { FindForm()?.Owner?.BeginInvoke(new System.Threading.ThreadStart(SiteDefault)); };
			Load += (sender, e) => { SiteDefault(); };
		}

		/// <summary>
		/// Applies the user's default website, when one is set, then reloads the controls.
		/// </summary>
		private void SiteDefault()
		{
			if (Parametre.CurrentUser.Params.Comportement.NoWebsiteDefaut != "")
			{
				this.avRechFileSite.Choix = Parametre.CurrentUser.Params.Comportement.NoWebsiteDefaut;
			}
			RefreshUI();
		}

		/// <summary>
		/// Doubles single quotes so the value can sit inside a quoted SQL literal; for example
		/// O'Neil becomes O''Neil. A null value gives an empty string.
		/// </summary>
		private static string SqlEscape(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		private void RefreshUI()
		{
			if (this.avRechFileSite.Choix == "" || this.avRechFileSite.Choix == null || this._PMSiModele.Parent == null)
			{
				// The group is disabled before the fields are cleared so the TextChanged handlers,
				// which return early on a disabled group, do not write the empty values back.
				this.vGroupBoxSI.Enabled = false;
				this.schemaTextBoxLibelle.Text = "";
				this.vTextBoxDescription.Text = "";
				this.avNotation1.NoteSelected = 0;
				this.vGroupBoxUserRating.Enabled = false;
				this.browse1.Items.Clear();
				this.browse1.Invalidate();
				this.vTextBox1.Text = "";
				return;
			}

			// Because the group is enabled first, setting the texts below fires the TextChanged
			// handlers, which pass the just-loaded values back through the setters.
			this.vGroupBoxSI.Enabled = true;
			this.vGroupBoxUserRating.Enabled = true;

			// The handle comes from AddSiModele with the chosen site number on each read and
			// write; it is not cached.
			MagicNumber value = this._PMSiModele.AddSiModele(this.avRechFileSite.ChoixNo);
			this.schemaTextBoxLibelle.Text = this._PMSiModele.GetSiModeleLibelle(value);
			this.vTextBoxDescription.Lines = this._PMSiModele.GetSiModeleDescription(value);
			this.avNotation1.NoteSelected = this._PMSiModele.GetSiModeleHomeRating(value);
			this.vTextBox1.Text = this._PMSiModele.GetSiModeleSummary(value);

			if (this._PMSiModele.IsCreation)
			{
				//on ne peut pas ajouter de note sur une fiche en création
				this.vGroupBoxUserRating.Enabled = false;
				this.browse1.Items.Clear();
				this.browse1.Invalidate();
			}
			else
			{
				// Restricts the ratings to the chosen site and the current model; for site 12 and
				// model A1 the filter is u.no_si_site = '12' AND u.no_modele = 'A1'.
				this.browse1.SqlAddWhere = string.Format("u.no_si_site = '{0}' AND u.no_modele = '{1}'", SqlEscape(this.avRechFileSite.Choix), SqlEscape(this._PMSiModele.GetModeleNoModele()));
				this.browse1.GeneListe();
			}
		}

		private void avNotation1_NoteHasChanged(object sender, EventArgs e)
		{
			// While the group is disabled no site record is loaded, so the rating is not stored.
			if (!this.vGroupBoxSI.Enabled) return;
			MagicNumber value = this._PMSiModele.AddSiModele(this.avRechFileSite.ChoixNo);
			this._PMSiModele.SetSiModeleHomeRating(value, this.avNotation1.NoteSelected);
		}

		private void browse1_EventCreation(object sender, BrowseEventDataArgs e)
		{
			// The site and model numbers are handed to the entry form so a new rating is tied to
			// both.
			e.BrowseContext = new string[] { this.avRechFileSite.Choix, this._PMSiModele.GetModeleNoModele() };
		}

		private void browse1_EventModification(object sender, BrowseEventDataArgs e)
		{
			e.BrowseContext = new string[] { this.avRechFileSite.Choix, this._PMSiModele.GetModeleNoModele() };
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.Right && this.avNotation1.Focused)
			{
				this.avNotation1.Focus();
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Validation, button selection and AvValidated on the site picker all reload the controls
		/// for the new site.
		/// </summary>
		private void avRechFileSite_DataValidated(object sender, EventArgs e)
		{
			RefreshUI();
		}

		private void Modele_Load(object sender, EventArgs e)
		{
			if (Parametre.CurrentUser.Params.Comportement.NoWebsiteDefaut != "")
			{
				this.avRechFileSite.Choix = Parametre.CurrentUser.Params.Comportement.NoWebsiteDefaut;
			}

			RefreshUI();
		}

		private void vTextBox1_TextChanged(object sender, EventArgs e)
		{
			if (!this.vGroupBoxSI.Enabled) return;
			MagicNumber value = this._PMSiModele.AddSiModele(this.avRechFileSite.ChoixNo);
			this._PMSiModele.SetSiModeleSummary(value, this.vTextBox1.Text);
		}

		private void schemaTextBoxLibelle_TextChanged(object sender, EventArgs e)
		{
			if (!this.vGroupBoxSI.Enabled) return;
			MagicNumber value = this._PMSiModele.AddSiModele(this.avRechFileSite.ChoixNo);
			this._PMSiModele.SetSiModeleLibelle(value, this.schemaTextBoxLibelle.Text);
		}

		private void vTextBoxDescription_TextChanged(object sender, EventArgs e)
		{
			if (!this.vGroupBoxSI.Enabled) return;
			MagicNumber value = this._PMSiModele.AddSiModele(this.avRechFileSite.ChoixNo);
			this._PMSiModele.SetSiModeleDescription(value, this.vTextBoxDescription.Text);
		}

		private void avRechFileSite_ApresSelectionParBouton(object source, BrowseEventDataArgs e)
		{
			RefreshUI();
		}

		private void avRechFileSite_AvValidated(object sender, EventArgs e)
		{
			RefreshUI();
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
		/// The ratings list reads si_userrating joined to models and members, ordered by rating
		/// date. It opens iCatalog.UserComment for entry and starts with the create button
		/// disabled.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.vGroupBoxSI = new VegaControl.VGroupBox();
			this.vTextBox1 = new VegaControl.VTextBox();
			this.vLabel4 = new VegaControl.VLabel();
			this.vLabel2 = new VegaControl.VLabel();
			this.avNotation1 = new LanveTo.AvNotation();
			this.vLabel1 = new VegaControl.VLabel();
			this.vTextBoxDescription = new VegaControl.VTextBox();
			this.vLabel3 = new VegaControl.VLabel();
			this.vExplainations2 = new VegaControl.Templates.VExplainations();
			this.schemaTextBoxLibelle = new LienSGBDM.UIs.SchemaTextBox();
			this.fileSchema1 = new LienSGBDM.UIs.FileSchema(this.components);
			this.avRechFileSite = new AvTextBox.AvRechFile();
			this.vExplainations1 = new VegaControl.Templates.VExplainations();
			this.vGroupBoxUserRating = new VegaControl.VGroupBox();
			this.vButtonDelete = new VegaControl.Templates.VButtonTemplate();
			this.vButtonModify = new VegaControl.Templates.VButtonTemplate();
			this.vButtonCreate = new VegaControl.Templates.VButtonTemplate();
			this.browse1 = new Browse.Browse();
			this.bColumnDate = new Browse.BrowseColumnHeader();
			this.bColumnLibelle = new Browse.BrowseColumnHeader();
			this.bColumnNote = new Browse.BrowseColumnHeader();
			this.bColumnAvis = new Browse.BrowseColumnHeader();
			this.bColumnCodeModele = new Browse.BrowseColumnHeader();
			this.bColumnLibModele = new Browse.BrowseColumnHeader();
			this.bColumnNomMembre = new Browse.BrowseColumnHeader();
			this.bColumnPrenomMembre = new Browse.BrowseColumnHeader();
			this.vGroupBoxSI.SuspendLayout();
			this.vGroupBoxUserRating.SuspendLayout();
			this.SuspendLayout();

			this.vGroupBoxSI.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
			this.vGroupBoxSI.BackColor = System.Drawing.SystemColors.Control;
			this.vGroupBoxSI.Controls.Add(this.vTextBox1);
			this.vGroupBoxSI.Controls.Add(this.vLabel4);
			this.vGroupBoxSI.Controls.Add(this.vLabel2);
			this.vGroupBoxSI.Controls.Add(this.avNotation1);
			this.vGroupBoxSI.Controls.Add(this.vLabel1);
			this.vGroupBoxSI.Controls.Add(this.vTextBoxDescription);
			this.vGroupBoxSI.Controls.Add(this.vLabel3);
			this.vGroupBoxSI.Controls.Add(this.vExplainations2);
			this.vGroupBoxSI.Controls.Add(this.schemaTextBoxLibelle);
			this.vGroupBoxSI.Location = new System.Drawing.Point(9, 53);
			this.vGroupBoxSI.Name = "vGroupBoxSI";
			this.vGroupBoxSI.Size = new System.Drawing.Size(417, 275);
			this.vGroupBoxSI.TabIndex = 2;
			this.vGroupBoxSI.TabStop = false;
			this.vGroupBoxSI.Text = "Informations catalogue";
			this.vToolTip.SetToolTip(this.vGroupBoxSI, "");

			this.vTextBox1.AcceptsReturn = true;
			this.vTextBox1.AcceptsTab = true;
			this.vTextBox1.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
			this.vTextBox1.ForceColor = false;
			this.vTextBox1.Location = new System.Drawing.Point(8, 139);
			this.vTextBox1.Name = "vTextBox1";
			this.vTextBox1.Size = new System.Drawing.Size(403, 20);
			this.vTextBox1.SupportTransparency = false;
			this.vTextBox1.TabIndex = 6;
			this.vTextBox1.TextInterieur = "";
			this.vToolTip.SetToolTip(this.vTextBox1, "");
			this.vTextBox1.TextChanged += new System.EventHandler(this.vTextBox1_TextChanged);

			this.vLabel4.AutoSize = true;
			this.vLabel4.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel4.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel4.Location = new System.Drawing.Point(6, 123);
			this.vLabel4.Name = "vLabel4";
			this.vLabel4.Size = new System.Drawing.Size(136, 13);
			this.vLabel4.TabIndex = 5;
			this.vLabel4.Text = "&Résumé (indexation/SEO) :";
			this.vToolTip.SetToolTip(this.vLabel4, "");

			this.vLabel2.AutoSize = true;
			this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel2.Location = new System.Drawing.Point(6, 101);
			this.vLabel2.Name = "vLabel2";
			this.vLabel2.Size = new System.Drawing.Size(89, 13);
			this.vLabel2.TabIndex = 3;
			this.vLabel2.Text = "&Note du produit : ";
			this.vToolTip.SetToolTip(this.vLabel2, "");

			this.avNotation1.BackColor = System.Drawing.SystemColors.Control;
			this.avNotation1.Location = new System.Drawing.Point(101, 101);
			this.avNotation1.MaximumSize = new System.Drawing.Size(90, 13);
			this.avNotation1.MinimumSize = new System.Drawing.Size(90, 13);
			this.avNotation1.Name = "avNotation1";
			this.avNotation1.NoteSelected = 0;
			this.avNotation1.ReadOnly = false;
			this.avNotation1.Size = new System.Drawing.Size(90, 13);
			this.avNotation1.TabIndex = 4;
			this.vToolTip.SetToolTip(this.avNotation1, "");
			this.avNotation1.NoteHasChanged += new System.EventHandler(this.avNotation1_NoteHasChanged);

			this.vLabel1.AutoSize = true;
			this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel1.Location = new System.Drawing.Point(6, 16);
			this.vLabel1.Name = "vLabel1";
			this.vLabel1.Size = new System.Drawing.Size(43, 13);
			this.vLabel1.TabIndex = 0;
			this.vLabel1.Text = "&Libellé :";
			this.vToolTip.SetToolTip(this.vLabel1, "");

			this.vTextBoxDescription.AcceptsReturn = true;
			this.vTextBoxDescription.AcceptsTab = true;
			this.vTextBoxDescription.Anchor = ((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
			this.vTextBoxDescription.ForceColor = false;
			this.vTextBoxDescription.Location = new System.Drawing.Point(9, 178);
			this.vTextBoxDescription.Multiline = true;
			this.vTextBoxDescription.Name = "vTextBoxDescription";
			this.vTextBoxDescription.Size = new System.Drawing.Size(402, 91);
			this.vTextBoxDescription.SupportTransparency = false;
			this.vTextBoxDescription.TabIndex = 8;
			this.vTextBoxDescription.TextInterieur = "";
			this.vToolTip.SetToolTip(this.vTextBoxDescription, "");
			this.vTextBoxDescription.TextChanged += new System.EventHandler(this.vTextBoxDescription_TextChanged);

			this.vLabel3.AutoSize = true;
			this.vLabel3.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel3.Location = new System.Drawing.Point(6, 162);
			this.vLabel3.Name = "vLabel3";
			this.vLabel3.Size = new System.Drawing.Size(69, 13);
			this.vLabel3.TabIndex = 7;
			this.vLabel3.Text = "&Description : ";
			this.vToolTip.SetToolTip(this.vLabel3, "");

			this.vExplainations2.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
			this.vExplainations2.BackColor = System.Drawing.SystemColors.Control;
			this.vExplainations2.ColorFix = true;
			this.vExplainations2.ForeColor = System.Drawing.SystemColors.Highlight;
			this.vExplainations2.Image = null;
			this.vExplainations2.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.vExplainations2.Location = new System.Drawing.Point(6, 29);
			this.vExplainations2.Name = "vExplainations2";
			this.vExplainations2.Size = new System.Drawing.Size(405, 33);
			this.vExplainations2.TabIndex = 1;
			this.vExplainations2.Text = "Ne pas renseigner pour réutiliser celui du modele";
			this.vExplainations2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vToolTip.SetToolTip(this.vExplainations2, "");

			this.schemaTextBoxLibelle.Affichage = LienSGBDM.UIs.SchemaTextBox.TAffichage.NomConcatPrenom;
			this.schemaTextBoxLibelle.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
			this.schemaTextBoxLibelle.Champs = "libelle";
			this.schemaTextBoxLibelle.FileSchema = this.fileSchema1;
			this.schemaTextBoxLibelle.ForceColor = false;
			this.schemaTextBoxLibelle.Location = new System.Drawing.Point(9, 65);
			this.schemaTextBoxLibelle.Name = "schemaTextBoxLibelle";
			this.schemaTextBoxLibelle.Size = new System.Drawing.Size(402, 20);
			this.schemaTextBoxLibelle.SupportTransparency = false;
			this.schemaTextBoxLibelle.TabIndex = 2;
			this.schemaTextBoxLibelle.TextInterieur = "";
			this.vToolTip.SetToolTip(this.schemaTextBoxLibelle, "");
			this.schemaTextBoxLibelle.TextChanged += new System.EventHandler(this.schemaTextBoxLibelle_TextChanged);

			this.fileSchema1.Table = "si_modele";
			this.avRechFileSite.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
			this.avRechFileSite.BackColor = System.Drawing.SystemColors.Control;
			this.avRechFileSite.FormSize = new System.Drawing.Size(0, 0);
			this.avRechFileSite.IgnoreRef = "";
			this.avRechFileSite.Location = new System.Drawing.Point(6, 26);
			this.avRechFileSite.Name = "avRechFileSite";
			this.avRechFileSite.Size = new System.Drawing.Size(335, 21);
			this.avRechFileSite.TabIndex = 1;
			this.avRechFileSite.TableToUse = AvTextBox.AvRechFile.table.SITE;
			this.vToolTip.SetToolTip(this.avRechFileSite, "");
			this.avRechFileSite.ApresSelectionParBouton += new Templates.ManagingParent.SelectEventHandler(this.avRechFileSite_ApresSelectionParBouton);
			this.avRechFileSite.DataValidated += new EventHandler(this.avRechFileSite_DataValidated);
			this.avRechFileSite.AvValidated += new EventHandler(this.avRechFileSite_AvValidated);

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

			this.vGroupBoxUserRating.Anchor = ((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
			this.vGroupBoxUserRating.BackColor = System.Drawing.SystemColors.Control;
			this.vGroupBoxUserRating.Controls.Add(this.vButtonDelete);
			this.vGroupBoxUserRating.Controls.Add(this.vButtonModify);
			this.vGroupBoxUserRating.Controls.Add(this.vButtonCreate);
			this.vGroupBoxUserRating.Controls.Add(this.browse1);
			this.vGroupBoxUserRating.Location = new System.Drawing.Point(9, 334);
			this.vGroupBoxUserRating.MinimumSize = new System.Drawing.Size(417, 207);
			this.vGroupBoxUserRating.Name = "vGroupBoxUserRating";
			this.vGroupBoxUserRating.Size = new System.Drawing.Size(417, 207);
			this.vGroupBoxUserRating.TabIndex = 3;
			this.vGroupBoxUserRating.TabStop = false;
			this.vGroupBoxUserRating.Text = "Commentaires clients";
			this.vToolTip.SetToolTip(this.vGroupBoxUserRating, "");

			this.vButtonDelete.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Supprimer;
			this.vButtonDelete.Location = new System.Drawing.Point(171, 178);
			this.vButtonDelete.Name = "vButtonDelete";
			this.vButtonDelete.TabIndex = 3;
			this.vToolTip.SetToolTip(this.vButtonDelete, "Supprime l\'enregistrement actuellement sélectionné");
			this.vButtonDelete.UseVisualStyleBackColor = true;

			this.vButtonModify.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Modifier;
			this.vButtonModify.Location = new System.Drawing.Point(90, 178);
			this.vButtonModify.Name = "vButtonModify";
			this.vButtonModify.TabIndex = 2;
			this.vToolTip.SetToolTip(this.vButtonModify, "Modifie l\'enregistrement actuellement sélectionné");
			this.vButtonModify.UseVisualStyleBackColor = true;

			this.vButtonCreate.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Ajouter;
			this.vButtonCreate.Enabled = false;
			this.vButtonCreate.Location = new System.Drawing.Point(9, 178);
			this.vButtonCreate.Name = "vButtonCreate";
			this.vButtonCreate.TabIndex = 1;
			this.vToolTip.SetToolTip(this.vButtonCreate, "Crée un nouvel enregistrement");
			this.vButtonCreate.UseVisualStyleBackColor = true;

			this.browse1.ActiveLecture = false;
			this.browse1.Anchor = ((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
			this.browse1.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
			this.browse1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
			this.browse1.BClone = null;
			this.browse1.BCreer = this.vButtonCreate;
			this.browse1.BLien = null;
			this.browse1.BModifier = this.vButtonModify;
			this.browse1.BSelect = null;
			this.browse1.BSupprimer = this.vButtonDelete;
			this.browse1.ColorDisable = System.Drawing.SystemColors.GrayText;
			this.browse1.ColorFondTotal = System.Drawing.SystemColors.Window;
			this.browse1.ColorGrille = System.Drawing.Color.LightGray;
			this.browse1.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
			this.browse1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
			this.browse1.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
			this.browse1.ColorTotal = System.Drawing.SystemColors.WindowText;
			this.browse1.Columns.AddRange(new BrowseColumnHeader[] {
			this.bColumnDate,
			this.bColumnLibelle,
			this.bColumnNote,
			this.bColumnAvis,
			this.bColumnCodeModele,
			this.bColumnLibModele,
			this.bColumnNomMembre,
			this.bColumnPrenomMembre});
			this.browse1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
			this.browse1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
			this.browse1.GuidBrowse = "{46627EDA-1F32-4E33-A665-A080F73CE7F7}";
			this.browse1.LinkedTabForms = null;
			this.browse1.Location = new System.Drawing.Point(9, 19);
			this.browse1.Metro = false;
			this.browse1.Name = "browse1";
			this.browse1.Rights = IOLicence.CSTRights.Consulter | IOLicence.CSTRights.Ajout | IOLicence.CSTRights.Modification | IOLicence.CSTRights.Suppression;
			this.browse1.SelectNiveauTree = 0;
			this.browse1.Size = new System.Drawing.Size(402, 153);
			this.browse1.SqlAddOrder = "u.date_rating";
			this.browse1.SqlAddTable = "si_userrating AS u LEFT JOIN modele AS m ON (m.no_modele = u.no_modele) LEFT JOIN membre AS b ON (b.no_membre = u.no_membre)";
			this.browse1.SqlChampDeReference = "u.no_si_userrating";
			this.browse1.SQLLien = "";
			this.browse1.SupportLocalization = false;
			this.browse1.TabIndex = 0;
			this.browse1.TailleHeader = 20;
			this.browse1.Tailleligne = 18;
			this.browse1.TailleSupHeader = 20;
			this.browse1.Text = "browse1";
			this.vToolTip.SetToolTip(this.browse1, "");
			this.browse1.TreeColumn = null;
			this.browse1.TypeFormSaisie = "iCatalog.UserComment, iCatalog";
			this.browse1.EventCreation += new Listes.EventData(this.browse1_EventCreation);
			this.browse1.EventModification += new Listes.EventData(this.browse1_EventModification);

			this.bColumnDate.AutoGt = true;
			this.bColumnDate.ChampSQL = "u.date_rating";
			this.bColumnDate.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnDate.ColForeColor = System.Drawing.Color.Black;
			this.bColumnDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnDate.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnDate.FormatChamp = RepCommon.ColumnCasing.DATE;
			this.bColumnDate.IconPackImg = null;
			this.bColumnDate.ListView = this.browse1;
			this.bColumnDate.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnDate.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnDate.Text = "Date";
			this.bColumnDate.Width = 60;

			this.bColumnLibelle.AutoGt = true;
			this.bColumnLibelle.ChampSQL = "u.libelle";
			this.bColumnLibelle.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnLibelle.ColForeColor = System.Drawing.Color.Black;
			this.bColumnLibelle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnLibelle.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnLibelle.IconPackImg = null;
			this.bColumnLibelle.ListView = this.browse1;
			this.bColumnLibelle.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnLibelle.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnLibelle.Text = "Libellé";
			this.bColumnLibelle.Width = 90;

			this.bColumnNote.AutoGt = true;
			this.bColumnNote.ChampSQL = "u.rate";
			this.bColumnNote.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnNote.ColForeColor = System.Drawing.Color.Black;
			this.bColumnNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnNote.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnNote.FormatChamp = RepCommon.ColumnCasing.FLOAT;
			this.bColumnNote.IconPackImg = null;
			this.bColumnNote.ListView = this.browse1;
			this.bColumnNote.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnNote.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnNote.Text = "Note";
			this.bColumnNote.Width = 40;

			this.bColumnAvis.AutoGt = true;
			this.bColumnAvis.ChampSQL = "u.avis";
			this.bColumnAvis.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnAvis.ColForeColor = System.Drawing.Color.Black;
			this.bColumnAvis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnAvis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnAvis.IconPackImg = null;
			this.bColumnAvis.ListView = this.browse1;
			this.bColumnAvis.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnAvis.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnAvis.Text = "Avis";
			this.bColumnAvis.Width = 150;

			this.bColumnCodeModele.AutoGt = true;
			this.bColumnCodeModele.ChampSQL = "m.code_modele";
			this.bColumnCodeModele.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnCodeModele.ColForeColor = System.Drawing.Color.Black;
			this.bColumnCodeModele.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnCodeModele.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnCodeModele.IconPackImg = null;
			this.bColumnCodeModele.ListView = this.browse1;
			this.bColumnCodeModele.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnCodeModele.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnCodeModele.Text = "Code modèle";
			this.bColumnCodeModele.Width = 90;

			this.bColumnLibModele.AutoGt = true;
			this.bColumnLibModele.ChampSQL = "m.libelle";
			this.bColumnLibModele.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnLibModele.ColForeColor = System.Drawing.Color.Black;
			this.bColumnLibModele.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnLibModele.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnLibModele.IconPackImg = null;
			this.bColumnLibModele.ListView = this.browse1;
			this.bColumnLibModele.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnLibModele.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnLibModele.Text = "Libellé modèle";
			this.bColumnLibModele.Width = 90;

			this.bColumnNomMembre.AutoGt = true;
			this.bColumnNomMembre.ChampSQL = "b.nom";
			this.bColumnNomMembre.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnNomMembre.ColForeColor = System.Drawing.Color.Black;
			this.bColumnNomMembre.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnNomMembre.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnNomMembre.IconPackImg = null;
			this.bColumnNomMembre.ListView = this.browse1;
			this.bColumnNomMembre.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnNomMembre.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnNomMembre.Text = "Nom utilisateur";
			this.bColumnNomMembre.Width = 90;

			this.bColumnPrenomMembre.AutoGt = true;
			this.bColumnPrenomMembre.ChampSQL = "b.prenom";
			this.bColumnPrenomMembre.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnPrenomMembre.ColForeColor = System.Drawing.Color.Black;
			this.bColumnPrenomMembre.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnPrenomMembre.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnPrenomMembre.IconPackImg = null;
			this.bColumnPrenomMembre.ListView = this.browse1;
			this.bColumnPrenomMembre.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnPrenomMembre.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnPrenomMembre.Text = "Prenom utilisateur";
			this.bColumnPrenomMembre.Width = 90;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(434, 544);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.vGroupBoxUserRating);
			this.Controls.Add(this.vExplainations1);
			this.Controls.Add(this.avRechFileSite);
			this.Controls.Add(this.vGroupBoxSI);
			this.Name = "Modele";
			this.Size = new System.Drawing.Size(434, 544);
			this.Titre = "Informations Internet";
			this.vToolTip.SetToolTip(this, "");
			this.Load += new System.EventHandler(this.Modele_Load);
			this.vGroupBoxSI.ResumeLayout(false);
			this.vGroupBoxSI.PerformLayout();
			this.vGroupBoxUserRating.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
