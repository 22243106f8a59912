/*
 * A tab page that edits the web catalogue data of a shelf for one chosen website (label,
 * description, summary, order, slide show and smart URL) through a PMSiRayon business object,
 * which it exposes via PluginMetiers. Choosing a site, whether from the user's default on load,
 * after the business object loads, or from the search box, calls AddSiRayon and keeps the returned
 * handle in _MagicSiRayon. RefreshUI then copies the stored values into the controls, or clears
 * and disables them when there is no handle. Each change handler writes back to the business
 * object only while a handle is held.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using AvForm.FormFlottante;
using AvTextBox;
using Listes;
using RepGestionBase.Replication;
using RepMetier;
using static RepMetier.CMetier;
using Parametre;

namespace iCatalog.PluginsBaseSetup
{
    /// <summary>
    /// Ajout de l'onglet "Rayon" aux fenêtre de création d'un nouveau rayon
    /// </summary>
    public class Rayon : TabForm, IPluginMetier
    {
        /// <summary>
        /// Handle returned by AddSiRayon for the selected site. It is null until a site is chosen,
        /// and every setter handler checks it before writing.
        /// </summary>
        private MagicNumber _MagicSiRayon;
        /// <summary>
        /// The business object that holds the shelf data. PluginMetiers returns this same instance.
        /// </summary>
        private piu_iCatalog.PluginMetier.PluginTable.PMSiRayon _PMSiRayon;

        public Rayon()
        {
            InitializeComponent();

            // Instanciation du metier
            this._PMSiRayon = new piu_iCatalog.PluginMetier.PluginTable.PMSiRayon();
            // After the business object has loaded, SiteDefault is run again on the UI thread
            // through BeginInvoke. The IsHandleCreated check is needed because BeginInvoke throws
            // if the control has no window handle yet.
            this._PMSiRayon.EvApresLoad += (s, e) =>
            {
                if (this.IsHandleCreated)
                    this.BeginInvoke((ThreadStart)SiteDefault);
            };
            // On first display the default site is applied here as well, so SiteDefault may run
            // twice, and each run calls AddSiRayon again.
            this.Load += (s, e) =>
            {
                this.SiteDefault();
            };
        }

        /// <summary>
        /// Applies the website number from the user's behaviour settings. When that setting is
        /// empty, the current handle is kept unchanged and only the display is refreshed.
        /// </summary>
        private void SiteDefault()
        {
            if (CurrentUser.Params.Comportement.NoWebsiteDefaut != string.Empty)
            {
                this.avRechFileSite.Choix = CurrentUser.Params.Comportement.NoWebsiteDefaut;
                // The handle is taken from ChoixNo after Choix has been assigned the default
                // value.
                this._MagicSiRayon = this._PMSiRayon.AddSiRayon(this.avRechFileSite.ChoixNo);
            }
            this.RefreshUI();
        }

        private void RefreshUI()
        {
            // Si non sélectionné au préalable
            if (this._MagicSiRayon == null)
            {
                // Clearing the controls fires their change handlers, but with a null handle those
                // handlers write nothing back.
                this.diaporama.NoDiaporama = 0;
                this.schemaTextBoxLibelle.Text = "";
                this.vTextBoxDescription.Text = "";
                this.vTextBox1.Text = "";
                this.vGroupBoxSI.Enabled = false;
                this.vNumOrdre.ValueInt = 0;
                this.vTBSmartURL.Text = "";
            }
            else
            {
                // The group box is enabled before filling. Each assignment below fires the
                // matching change handler, which writes the same value back to the business
                // object.
                this.vGroupBoxSI.Enabled = true;
                this.diaporama.NoDiaporama = this._PMSiRayon.GetSiRayonNoSequencePhoto(this._MagicSiRayon);
                this.schemaTextBoxLibelle.Text = this._PMSiRayon.GetSiRayonLibelle(this._MagicSiRayon);
                // The description is read as an array of lines, while its handler writes back the
                // joined Text.
                this.vTextBoxDescription.Lines = this._PMSiRayon.GetSiRayonDescription(this._MagicSiRayon);
                this.vTextBox1.Text = this._PMSiRayon.GetSiRayonSummary(this._MagicSiRayon);
                this.vNumOrdre.ValueInt = this._PMSiRayon.GetSiRayonOrdre(this._MagicSiRayon);
                this.vTBSmartURL.Text = this._PMSiRayon.GetSiRayonSmartURL(this._MagicSiRayon);
            }
        }

        private void avRechFileSite_AvValidated(object sender, EventArgs e)
        {
            // Validating the search box rebinds to the typed site, just as the browse button does
            // below.
            this._MagicSiRayon = this._PMSiRayon.AddSiRayon(this.avRechFileSite.ChoixNo);
            this.RefreshUI();
        }

        /// <summary> Un site a été sélectionné, le binder au métier et rafraichir l'interface </summary>
        private void avRechFileSite_ApresSelectionParBouton(object source, BrowseEventDataArgs e)
        {
            this._MagicSiRayon = this._PMSiRayon.AddSiRayon(this.avRechFileSite.ChoixNo);
            this.RefreshUI();
        }

        /// <summary> Libellé intégré au rayon </summary>
        private void schemaTextBoxLibelle_TextChanged(object sender, EventArgs e)
        {
            if (this._MagicSiRayon != null)
            {
                // This write happens on every keystroke, not only when the label box loses focus.
                this._PMSiRayon.SetSiRayonLibelle(this._MagicSiRayon, this.schemaTextBoxLibelle.Text);
                // Pour que si le SmartURL existe déjà ça se mette à jour
                this.vTBSmartURL.Text = this._PMSiRayon.GetSiRayonSmartURL(this._MagicSiRayon);
            }
        }

        /// <summary>  Description du rayon </summary>
        private void vTextBoxDescription_TextChanged(object sender, EventArgs e)
        {
            if (this._MagicSiRayon != null)
                this._PMSiRayon.SetSiRayonDescription(this._MagicSiRayon, this.vTextBoxDescription.Text);
        }

        /// <summary> Le diaporama a été actualisé ou inseré </summary>
        private void diaporama_DiaporamaBinded(SqlPhotosCollection.Diaporama Source)
        {
            if (this._MagicSiRayon != null)
                this._PMSiRayon.SetSiRayonNoSequencePhoto(this._MagicSiRayon, this.diaporama.NoDiaporama);
        }

        #region IPluginMetier Membres

        public List<PluginMetier> PluginMetiers
        {
            // Each call builds a new list, but the list always holds the single PMSiRayon instance
            // created in the constructor.
            get { return new List<PluginMetier> { this._PMSiRayon }; }
        }

        #endregion

        /// <summary> Le résumé a été actualisé </summary>
        private void vTextBox1_TextChanged(object sender, EventArgs e)
        {
            if (this._MagicSiRayon != null)
                this._PMSiRayon.SetSiRayonSummary(this._MagicSiRayon, this.vTextBox1.Text);
        }

        /// <summary> Changer le numéro d'ordre </summary>
        private void vNumOrdre_ValueChanged(object sender, EventArgs e)
        {
            if (this._MagicSiRayon != null)
                this._PMSiRayon.SetSiRayonOrdre(this._MagicSiRayon, this.vNumOrdre.ValueInt);
        }

        /// <summary> Le SmarURL est peut-être valide ou non : la fonction en GetSiRayonSmartURL </summary>
        private void vTBSmartURL_Validated(object sender, EventArgs e)
        {
            if (this._MagicSiRayon != null)
            {
                // After storing the typed URL, the box is compared with what the business object
                // kept. For example, if the user leaves it empty, the box is overwritten with the
                // stored value.
                this._PMSiRayon.SetSiRayonSmartURL(this._MagicSiRayon, this.vTBSmartURL.Text);
                // Si c'est vide ou invalide
                if (this.vTBSmartURL.Text != this._PMSiRayon.GetSiRayonSmartURL(this._MagicSiRayon))
                    this.vTBSmartURL.Text = this._PMSiRayon.GetSiRayonSmartURL(this._MagicSiRayon);
            }
        }

        /// <summary> Clean up any resources being used. </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose. During
            // finalisation, only the base class cleanup runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> Required method for Designer support - do not modify
        /// the contents of this method with the code editor. </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.vGroupBoxSI = new VegaControl.VGroupBox();
            this.vSplitContainer1 = new VegaControl.VSplitContainer();
            this.diaporama = new SqlPhotosCollection.Diaporama();
            this.vLabel4 = new VegaControl.VLabel();
            this.vTBSmartURL = new VegaControl.VTextBox();
            this.vNumOrdre = new VegaControl.VNumericUpDown();
            this.vExplainations3 = new VegaControl.Templates.VExplainations();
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
            this.vGroupBoxSI.Size = new System.Drawing.Size(417, 447);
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
            this.vSplitContainer1.Size = new System.Drawing.Size(405, 422);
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
            this.diaporama.Modifiable = SqlPhotosCollection.DiaporamaModifiableState.Modifiable;
            this.diaporama.Name = "diaporama";
            this.diaporama.PhotosSizeMax = 0;
            this.diaporama.RepPriorities = RepCommon.Constantes.RepPriorities.Low;
            this.diaporama.Size = new System.Drawing.Size(135, 422);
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
            this.vLabel4.TabIndex = 3;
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
            this.vTBSmartURL.TabIndex = 4;
            this.vTBSmartURL.TextInterieur = "";
            this.vToolTip.SetToolTip(this.vTBSmartURL, "");
            this.vTBSmartURL.Validated += new System.EventHandler(this.vTBSmartURL_Validated);
            // 
            // vNumOrdre
            // 
            this.vNumOrdre.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vNumOrdre.BackColor = System.Drawing.SystemColors.Window;
            this.vNumOrdre.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vNumOrdre.Location = new System.Drawing.Point(215, 49);
            this.vNumOrdre.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.vNumOrdre.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            this.vNumOrdre.Name = "vNumOrdre";
            this.vNumOrdre.Size = new System.Drawing.Size(51, 21);
            this.vNumOrdre.TabIndex = 2;
            this.vToolTip.SetToolTip(this.vNumOrdre, "");
            this.vNumOrdre.ValueChanged += new System.EventHandler(this.vNumOrdre_ValueChanged);
            // 
            // vExplainations3
            // 
            this.vExplainations3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vExplainations3.AutoSize = true;
            this.vExplainations3.BackColor = System.Drawing.SystemColors.Control;
            this.vExplainations3.ColorFix = true;
            this.vExplainations3.ForeColor = System.Drawing.SystemColors.Highlight;
            this.vExplainations3.Image = null;
            this.vExplainations3.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.vExplainations3.Location = new System.Drawing.Point(212, 33);
            this.vExplainations3.Name = "vExplainations3";
            this.vExplainations3.Size = new System.Drawing.Size(33, 13);
            this.vExplainations3.TabIndex = 3;
            this.vExplainations3.Text = "Ordre";
            this.vExplainations3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vExplainations3, "");
            // 
            // vTextBox1
            // 
            this.vTextBox1.AcceptsReturn = true;
            this.vTextBox1.AcceptsTab = true;
            this.vTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vTextBox1.ForceColor = false;
            this.vTextBox1.Location = new System.Drawing.Point(2, 121);
            this.vTextBox1.Name = "vTextBox1";
            this.vTextBox1.Size = new System.Drawing.Size(264, 20);
            this.vTextBox1.SupportTransparency = false;
            this.vTextBox1.TabIndex = 6;
            this.vTextBox1.TextInterieur = "";
            this.vToolTip.SetToolTip(this.vTextBox1, "");
            this.vTextBox1.TextChanged += new System.EventHandler(this.vTextBox1_TextChanged);
            // 
            // vLabel2
            // 
            this.vLabel2.AutoSize = true;
            this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel2.Location = new System.Drawing.Point(0, 105);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(136, 13);
            this.vLabel2.TabIndex = 5;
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
            this.vTextBoxDescription.Size = new System.Drawing.Size(264, 259);
            this.vTextBoxDescription.SupportTransparency = false;
            this.vTextBoxDescription.TabIndex = 8;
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
            this.vLabel3.TabIndex = 7;
            this.vLabel3.Text = "&Description : ";
            this.vToolTip.SetToolTip(this.vLabel3, "");
            // 
            // schemaTextBoxLibelle
            // 
            this.schemaTextBoxLibelle.Affichage = LienSGBDM.UIs.SchemaTextBox.TAffichage.Q;
            this.schemaTextBoxLibelle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.schemaTextBoxLibelle.Champs = "libelle";
            this.schemaTextBoxLibelle.FileSchema = this.fileSchema1;
            this.schemaTextBoxLibelle.ForceColor = false;
            this.schemaTextBoxLibelle.Location = new System.Drawing.Point(1, 49);
            this.schemaTextBoxLibelle.Name = "schemaTextBoxLibelle";
            this.schemaTextBoxLibelle.Size = new System.Drawing.Size(208, 20);
            this.schemaTextBoxLibelle.SupportTransparency = false;
            this.schemaTextBoxLibelle.TabIndex = 1;
            this.schemaTextBoxLibelle.TextInterieur = "";
            this.vToolTip.SetToolTip(this.schemaTextBoxLibelle, "");
            this.schemaTextBoxLibelle.TextChanged += new System.EventHandler(this.schemaTextBoxLibelle_TextChanged);
            // 
            // fileSchema1
            // 
            this.fileSchema1.Table = "si_rayon";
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
            this.vExplainations2.Size = new System.Drawing.Size(206, 33);
            this.vExplainations2.TabIndex = 0;
            this.vExplainations2.Text = "Ne pas renseigner pour réutiliser celui du rayon";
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
            this.avRechFileSite.TableToUse = AvTextBox.AvRechFile.table.si_site;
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
            // Rayon
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.vExplainations1);
            this.Controls.Add(this.avRechFileSite);
            this.Controls.Add(this.vGroupBoxSI);
            this.Name = "Rayon";
            this.Size = new System.Drawing.Size(434, 511);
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

        /// <summary>
        /// Container passed to fileSchema1's constructor, so that component is disposed with this
        /// control.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private VegaControl.VGroupBox vGroupBoxSI;
        private AvTextBox.AvRechFile avRechFileSite;
        private VegaControl.Templates.VExplainations vExplainations1;
        private LienSGBDM.UIs.FileSchema fileSchema1;
        private LienSGBDM.UIs.SchemaTextBox schemaTextBoxLibelle;
        private VegaControl.Templates.VExplainations vExplainations2;
        private VegaControl.VLabel vLabel3;
        private VegaControl.VLabel vLabel1;
        private SqlPhotosCollection.Diaporama diaporama;
        private VegaControl.VTextBox vTextBoxDescription;
        private VegaControl.VSplitContainer vSplitContainer1;
        private VegaControl.VTextBox vTextBox1;
        private VegaControl.VLabel vLabel2;
        private VegaControl.VNumericUpDown vNumOrdre;
        private VegaControl.Templates.VExplainations vExplainations3;
        private VegaControl.VLabel vLabel4;
        private VegaControl.VTextBox vTBSmartURL;
    }
}
