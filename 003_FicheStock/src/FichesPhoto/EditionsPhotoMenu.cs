/*
 * A Windows Forms dialog where the user picks one of three photo-oriented reports and sets its
 * options: front count, grouping, image quality, price columns and a promo or sale context. The
 * user then builds and previews that report. The constructor gives the filter control a query
 * taken from PlancheContact and then calls CoherenceUI, which enables or disables options from the
 * chosen report type and the price checkboxes. Clicking Edit runs a Traitment. Its OnDo delegate
 * only creates the chosen report, and its OnEnd delegate copies the form's settings onto it and
 * previews it; both share the captured edition local.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using AvForm;

using LanveTo;

using LienSGBDM;
using DesignProgress;
using VegaControl;
using ExtractionWindow;
using VegaControl.Templates;
using AvTextBox;
using RepCommon;
using EditionsSpec.EditionsPhotos;

using LoadResources;


namespace FicheStock.FichesPhoto
{
    internal class EditionsPhotoMenu : VForm
    {
        private System.ComponentModel.IContainer components;
        private VButtonTemplate vButtonTemplateEdit;
        private VButtonTemplate vButtonTemplateCancel;
        private VGroupBox vGroupBox1;
        private VGroupBox vGroupBox2;
        /// <summary>
        /// Its ExtractComponent is frontEndFilterComponent1. That same object is handed as Filter
        /// to whichever report is built.
        /// </summary>
        private FiltersControl filtersControl1;
        private FrontEndFilterComponent frontEndFilterComponent1;
        private VRadioButton vRadioButtonFront1;
        private VCheckBox vCheckBoxPV;
        private VCheckBox vCheckBoxPA;
        private VRadioButton vRadioButtonFront4;
        private VRadioButton vRadioButtonFront2;
        /// <summary>
        /// Checking this enables the promo controls and makes Edit require avRechFileSolde to pass
        /// CheckMustExist.
        /// </summary>
        private VCheckBox vCheckBoxPS;
        private VGroupBox vGroupBox3;
        private VRadioButton vRadioButtonEdtRef;
        private VRadioButton vRadioButtonEdtFichePhoto;
        private VRadioButton vRadioButtonEdtCatalogue;
        private VGroupBox vGroupBox4;
        /// <summary>
        /// Holds the grouping radios. CoherenceUI disables it for the barcode price report, which
        /// never receives OptionRegroupement.
        /// </summary>
        private VGroupBox vGroupBox5;
        private VRadioButton vRadioButtonRegAuto;
        private VRadioButton vRadioButtonRegModele;
        private VRadioButton vRadioButtonRegCrit;
        private VGroupBox vGroupBoxImgQualite;
        private VRadioButton vRadioButtonLowQual;
        private VRadioButton vRadioButtonMidQual;
        private VRadioButton vRadioButtonHighQual;
        private VGroupBox vGroupBox6;
        private AvSelectTarification tarificationChoix;
        private VLabel label1;
        private AvRechFile avRechFileSolde;
        private VNumericUpDown demarqueChoix;
        private VLabel label2;
        private VDateTimePicker dateTimePickerPromo;
        private VLabel vLabel2;
        private VLabel vLabel1;

        public EditionsPhotoMenu()
        {
            // Must run first, because every following line uses controls it creates.
            InitializeComponent();

            // The filter query comes from PlancheContact whichever report is chosen later.
            this.filtersControl1.ExtractComponent.FilterQuery(PlancheContact.GetQueryForFilter());
            this.dateTimePickerPromo.Value = DateTime.Now;
            // The designer sets the initial Checked values before subscribing the CheckedChanged
            // handlers, so nothing has applied the coherence rules yet. With Catalogue checked by
            // default, this call switches the front choice from 1 to 2.
            this.CoherenceUI();
        }

        private void vButtonTemplateCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Front 2 maps to FrontMulti2V and front 4 to FrontMulti4. Anything else, including no
        /// radio checked, falls back to FrontMulti1.
        /// </summary>
        private EditionsPhotosPresentations GetOptPresentation()
        {
            if (this.vRadioButtonFront2.Checked)
                return EditionsPhotosPresentations.FrontMulti2V;
            else if (this.vRadioButtonFront4.Checked)
                return EditionsPhotosPresentations.FrontMulti4;
            return EditionsPhotosPresentations.FrontMulti1;
        }

        /// <summary>
        /// Auto and Criteres are tested explicitly. Every other state, including the Par modèle
        /// radio, yields Modeles.
        /// </summary>
        private EditionsPhotosRegroupement GetOptRegroupement()
        {
            if (this.vRadioButtonRegAuto.Checked)
                return EditionsPhotosRegroupement.Auto;
            if (this.vRadioButtonRegCrit.Checked)
                return EditionsPhotosRegroupement.Criteres;
            return EditionsPhotosRegroupement.Modeles;
        }

        /// <summary>
        /// Aborts before any work if the promo option is on and the sale plan fails its existence
        /// check.
        /// </summary>
        private void vButtonTemplateEdit_Click(object sender, EventArgs e)
        {
            if (this.vCheckBoxPS.Checked && !this.avRechFileSolde.CheckMustExist(true))
                return;
            // Captured by both delegates: OnDo assigns it and OnEnd reads it. If no report radio
            // is checked it stays null and nothing is previewed.
            VReport.VReport edition = null;
            (new Traitment()).OnDo(delegate(Traitment src, TemplateObjet.ProgressStats stats)
            {
                ContexteFrontEnd soc = new ContexteFrontEnd(src);
                if (this.vRadioButtonEdtCatalogue.Checked)
                {
                    edition = new PlancheContact(soc);
                }
                else if (this.vRadioButtonEdtRef.Checked)
                {
                    edition = new ReferencierCB(soc);
                }
                else if (this.vRadioButtonEdtFichePhoto.Checked)
                {
                    edition = new FicheAnalytique(soc);
                }
            }).OnEnd(delegate(Traitment src, Exception ex, ref bool handled)
            {
                // The report type is recovered by type tests because each class has its own
                // property set.
                PlancheContact p = edition as PlancheContact;
                if (p != null)
                {
                    p.Filter = this.filtersControl1.ExtractComponent;
                    // Only the catalogue receives an image density. Basse gives 2, Moyenne gives
                    // 5, and Originale (the else branch) gives 0.
                    if (this.vRadioButtonLowQual.Checked)
                    {
                        p.NbPointsParPixel = 2;
                    }
                    else if (this.vRadioButtonMidQual.Checked)
                    {
                        p.NbPointsParPixel = 5;
                    }
                    else
                    {
                        p.NbPointsParPixel = 0;
                    }
                    // The promo plan, démarque and date are passed whether or not the promo
                    // checkbox is on; only OptionPVSolde carries that checkbox state.
                    p.SpecificPromoNo = this.avRechFileSolde.Choix;
                    p.SpecificPromoDemarque = this.demarqueChoix.ValueInt;
                    p.SpecificPromoDate = this.dateTimePickerPromo.Value;
                    p.Tarification = this.tarificationChoix.Selected;

                    p.OptionPA = this.vCheckBoxPA.Checked;
                    p.OptionPV = this.vCheckBoxPV.Checked;
                    p.OptionPVSolde = this.vCheckBoxPS.Checked;
                    p.OptionPresentation = this.GetOptPresentation();
                    p.OptionRegroupement = this.GetOptRegroupement();
                }
                else
                {
                    // Gets no image density and no grouping, matching the grouping box being
                    // disabled for this report.
                    ReferencierCB r = edition as ReferencierCB;
                    if (r != null)
                    {
                        r.Filter = this.filtersControl1.ExtractComponent;
                        r.OptionPA = this.vCheckBoxPA.Checked;
                        r.OptionPV = this.vCheckBoxPV.Checked;
                        r.OptionPVSolde = this.vCheckBoxPS.Checked;
                        r.OptionPresentation = this.GetOptPresentation();
                        r.SpecificPromoNo = this.avRechFileSolde.Choix;
                        r.SpecificPromoDemarque = this.demarqueChoix.ValueInt;
                        r.SpecificPromoDate = this.dateTimePickerPromo.Value;
                        r.Tarification = this.tarificationChoix.Selected;
                    }
                    else
                    {
                        FicheAnalytique f = edition as FicheAnalytique;
                        if (f != null)
                        {
                            f.Filter = this.filtersControl1.ExtractComponent;
                            f.OptionPA = this.vCheckBoxPA.Checked;
                            f.OptionPV = this.vCheckBoxPV.Checked;
                            f.OptionPVSolde = this.vCheckBoxPS.Checked;
                            f.OptionPresentation = this.GetOptPresentation();
                            f.OptionRegroupement = this.GetOptRegroupement();
                            f.SpecificPromoNo = this.avRechFileSolde.Choix;
                            f.SpecificPromoDemarque = this.demarqueChoix.ValueInt;
                            f.SpecificPromoDate = this.dateTimePickerPromo.Value;
                            f.Tarification = this.tarificationChoix.Selected;
                        }
                    }
                }

                if (edition != null)
                    LienSGBDM.Impressions.VReporter.BuildAndPreview(this, edition, LoadPack.CurrentCulture);
            }).BeginExecute(this);
        }

        /// <summary>
        /// Each call forces a default front for the report type: Catalogue gets front 2, Fiche
        /// photo gets front 1 with front 4 disabled, and Référencier gets front 2 with grouping
        /// disabled. The tarification and promo controls then follow the PV and PS checkboxes.
        /// Switching report type fires CheckedChanged on both the old and new radio, so this runs
        /// twice, but the second run reaches the same state.
        /// </summary>
        private void CoherenceUI()
        {
            if (this.vRadioButtonEdtCatalogue.Checked)
            {
                this.vRadioButtonFront1.Enabled = true;
                this.vRadioButtonFront2.Enabled = true;
                this.vRadioButtonFront4.Enabled = true;
                this.vGroupBox5.Enabled = true;
                this.vRadioButtonFront2.Checked = true;
            }
            else if (this.vRadioButtonEdtFichePhoto.Checked)
            {
                this.vRadioButtonFront1.Enabled = true;
                this.vRadioButtonFront2.Enabled = true;
                this.vRadioButtonFront4.Enabled = false;
                this.vGroupBox5.Enabled = true;
                this.vRadioButtonFront1.Checked = true;
            }
            else if (this.vRadioButtonEdtRef.Checked)
            {
                this.vRadioButtonFront1.Enabled = true;
                this.vRadioButtonFront2.Enabled = true;
                this.vRadioButtonFront4.Enabled = true;
                this.vGroupBox5.Enabled = false;
                this.vRadioButtonFront2.Checked = true;
            }
            this.tarificationChoix.Enabled = this.vCheckBoxPV.Checked;
            this.label2.Enabled = this.vCheckBoxPV.Checked;

            this.vLabel1.Enabled = this.vCheckBoxPS.Checked;
            this.vLabel2.Enabled = this.vCheckBoxPS.Checked;
            this.label1.Enabled = this.vCheckBoxPS.Checked;
            this.demarqueChoix.Enabled = this.vCheckBoxPS.Checked;
            this.avRechFileSolde.Enabled = this.vCheckBoxPS.Checked;
            this.dateTimePickerPromo.Enabled = this.vCheckBoxPS.Checked;
        }

        private void vRadioButtonEdtCatalogue_CheckedChanged(object sender, EventArgs e)
        {
            this.CoherenceUI();
        }

        private void vRadioButtonEdtFichePhoto_CheckedChanged(object sender, EventArgs e)
        {
            this.CoherenceUI();
        }

        private void vRadioButtonEdtRef_CheckedChanged(object sender, EventArgs e)
        {
            this.CoherenceUI();
        }

        private void vCheckBoxPS_CheckedChanged(object sender, EventArgs e)
        {
            // CoherenceUI resets the front choice, so the current one is saved and restored
            // afterwards. Example: Catalogue with front 4 selected; toggling PS makes CoherenceUI
            // check front 2, then front 4 is checked again.
            VRadioButton front = this.vRadioButtonFront4.Checked ? this.vRadioButtonFront4 : (this.vRadioButtonFront2.Checked ? this.vRadioButtonFront2 : this.vRadioButtonFront1);
            this.CoherenceUI();
            front.Checked = true;
        }

        private void vCheckBoxPV_CheckedChanged(object sender, EventArgs e)
        {
            // Same save-and-restore as the PS handler, so toggling PV only changes whether the
            // tarification selector is enabled.
            VRadioButton front = this.vRadioButtonFront4.Checked ? this.vRadioButtonFront4 : (this.vRadioButtonFront2.Checked ? this.vRadioButtonFront2 : this.vRadioButtonFront1);
            this.CoherenceUI();
            front.Checked = true;
        }

        protected override void Dispose(bool disposing)
        {
            // The components container owns frontEndFilterComponent1, which was constructed with
            // it, so disposing the container releases that component too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Each CheckedChanged handler is attached after that control's initial
        /// Checked value, so no handler fires during construction. The date picker's fixed designer
        /// value is overwritten by the constructor. The démarque control has a minimum of 1 and
        /// starts at 1.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.vButtonTemplateEdit = new VButtonTemplate();
            this.vButtonTemplateCancel = new VButtonTemplate();
            this.vGroupBox1 = new VGroupBox();
            this.vRadioButtonEdtRef = new VRadioButton();
            this.vRadioButtonEdtFichePhoto = new VRadioButton();
            this.vRadioButtonEdtCatalogue = new VRadioButton();
            this.vGroupBox2 = new VGroupBox();
            this.filtersControl1 = new FiltersControl();
            this.frontEndFilterComponent1 = new FrontEndFilterComponent(this.components);
            this.vRadioButtonFront1 = new VRadioButton();
            this.vRadioButtonFront2 = new VRadioButton();
            this.vRadioButtonFront4 = new VRadioButton();
            this.vCheckBoxPA = new VCheckBox();
            this.vCheckBoxPV = new VCheckBox();
            this.vCheckBoxPS = new VCheckBox();
            this.vGroupBox3 = new VGroupBox();
            this.vGroupBox4 = new VGroupBox();
            this.label2 = new VLabel();
            this.tarificationChoix = new AvSelectTarification();
            this.vGroupBox5 = new VGroupBox();
            this.vRadioButtonRegAuto = new VRadioButton();
            this.vRadioButtonRegModele = new VRadioButton();
            this.vRadioButtonRegCrit = new VRadioButton();
            this.vGroupBoxImgQualite = new VGroupBox();
            this.vRadioButtonLowQual = new VRadioButton();
            this.vRadioButtonMidQual = new VRadioButton();
            this.vRadioButtonHighQual = new VRadioButton();
            this.vGroupBox6 = new VGroupBox();
            this.demarqueChoix = new VNumericUpDown();
            this.avRechFileSolde = new AvRechFile();
            this.label1 = new VLabel();
            this.dateTimePickerPromo = new VDateTimePicker();
            this.vLabel1 = new VLabel();
            this.vLabel2 = new VLabel();
            this.vGroupBox1.SuspendLayout();
            this.vGroupBox2.SuspendLayout();
            this.vGroupBox3.SuspendLayout();
            this.vGroupBox4.SuspendLayout();
            this.vGroupBox5.SuspendLayout();
            this.vGroupBoxImgQualite.SuspendLayout();
            this.vGroupBox6.SuspendLayout();
            this.SuspendLayout();
            // 
            // vButtonTemplateEdit
            // 
            this.vButtonTemplateEdit.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.vButtonTemplateEdit.ButtonTemplate = VButtonTemplateType.Editer;
            this.vButtonTemplateEdit.DialogResult = DialogResult.OK;
            this.vButtonTemplateEdit.IconSize = 32;
            this.vButtonTemplateEdit.Image = null;
            this.vButtonTemplateEdit.ImageAlign = ContentAlignment.MiddleLeft;
            this.vButtonTemplateEdit.ImageFromIconPack = "imprimer";
            this.vButtonTemplateEdit.Location = new Point(542, 498);
            this.vButtonTemplateEdit.MultiLineLabel = true;
            this.vButtonTemplateEdit.Name = "vButtonTemplateEdit";
            this.vButtonTemplateEdit.Size = new Size(75, 23);
            this.vButtonTemplateEdit.TabIndex = 7;
            this.vButtonTemplateEdit.Text = "&Editer";
            this.vToolTip.SetToolTip(this.vButtonTemplateEdit, "Valide les modifications et prépare l'impression des informations");
            this.vButtonTemplateEdit.UseVisualStyleBackColor = true;
            this.vButtonTemplateEdit.Click += new EventHandler(this.vButtonTemplateEdit_Click);
            // 
            // vButtonTemplateCancel
            // 
            this.vButtonTemplateCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.vButtonTemplateCancel.ButtonTemplate = VButtonTemplateType.Fermer;
            this.vButtonTemplateCancel.DialogResult = DialogResult.Cancel;
            this.vButtonTemplateCancel.IconSize = 32;
            this.vButtonTemplateCancel.Image = null;
            this.vButtonTemplateCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.vButtonTemplateCancel.ImageFromIconPack = "Fermer";
            this.vButtonTemplateCancel.Location = new Point(623, 498);
            this.vButtonTemplateCancel.MultiLineLabel = true;
            this.vButtonTemplateCancel.Name = "vButtonTemplateCancel";
            this.vButtonTemplateCancel.Size = new Size(75, 23);
            this.vButtonTemplateCancel.TabIndex = 8;
            this.vButtonTemplateCancel.Text = "&Fermer";
            this.vToolTip.SetToolTip(this.vButtonTemplateCancel, "Ferme la fenêtre");
            this.vButtonTemplateCancel.UseVisualStyleBackColor = true;
            this.vButtonTemplateCancel.Click += new EventHandler(this.vButtonTemplateCancel_Click);
            // 
            // vGroupBox1
            // 
            this.vGroupBox1.BackColor = SystemColors.Control;
            this.vGroupBox1.Controls.Add(this.vRadioButtonEdtRef);
            this.vGroupBox1.Controls.Add(this.vRadioButtonEdtFichePhoto);
            this.vGroupBox1.Controls.Add(this.vRadioButtonEdtCatalogue);
            this.vGroupBox1.Location = new Point(12, 12);
            this.vGroupBox1.Name = "vGroupBox1";
            this.vGroupBox1.Size = new Size(169, 95);
            this.vGroupBox1.TabIndex = 0;
            this.vGroupBox1.TabStop = false;
            this.vGroupBox1.Text = "Type d'édition";
            this.vToolTip.SetToolTip(this.vGroupBox1, "");
            // 
            // vRadioButtonEdtRef
            // 
            this.vRadioButtonEdtRef.AutoSize = true;
            this.vRadioButtonEdtRef.BackColor = SystemColors.Control;
            this.vRadioButtonEdtRef.Location = new Point(6, 66);
            this.vRadioButtonEdtRef.Name = "vRadioButtonEdtRef";
            this.vRadioButtonEdtRef.Size = new Size(158, 17);
            this.vRadioButtonEdtRef.TabIndex = 2;
            this.vRadioButtonEdtRef.TabStop = true;
            this.vRadioButtonEdtRef.Text = "Référencier prix code barres";
            this.vToolTip.SetToolTip(this.vRadioButtonEdtRef, "");
            this.vRadioButtonEdtRef.UseVisualStyleBackColor = true;
            this.vRadioButtonEdtRef.CheckedChanged += new EventHandler(this.vRadioButtonEdtRef_CheckedChanged);
            // 
            // vRadioButtonEdtFichePhoto
            // 
            this.vRadioButtonEdtFichePhoto.AutoSize = true;
            this.vRadioButtonEdtFichePhoto.BackColor = SystemColors.Control;
            this.vRadioButtonEdtFichePhoto.Location = new Point(6, 44);
            this.vRadioButtonEdtFichePhoto.Name = "vRadioButtonEdtFichePhoto";
            this.vRadioButtonEdtFichePhoto.Size = new Size(132, 17);
            this.vRadioButtonEdtFichePhoto.TabIndex = 1;
            this.vRadioButtonEdtFichePhoto.TabStop = true;
            this.vRadioButtonEdtFichePhoto.Text = "Fiche photo analytique";
            this.vToolTip.SetToolTip(this.vRadioButtonEdtFichePhoto, "");
            this.vRadioButtonEdtFichePhoto.UseVisualStyleBackColor = true;
            this.vRadioButtonEdtFichePhoto.CheckedChanged += new EventHandler(this.vRadioButtonEdtFichePhoto_CheckedChanged);
            // 
            // vRadioButtonEdtCatalogue
            // 
            this.vRadioButtonEdtCatalogue.AutoSize = true;
            this.vRadioButtonEdtCatalogue.BackColor = SystemColors.Control;
            this.vRadioButtonEdtCatalogue.Checked = true;
            this.vRadioButtonEdtCatalogue.Location = new Point(6, 21);
            this.vRadioButtonEdtCatalogue.Name = "vRadioButtonEdtCatalogue";
            this.vRadioButtonEdtCatalogue.Size = new Size(73, 17);
            this.vRadioButtonEdtCatalogue.TabIndex = 0;
            this.vRadioButtonEdtCatalogue.TabStop = true;
            this.vRadioButtonEdtCatalogue.Text = "Catalogue";
            this.vToolTip.SetToolTip(this.vRadioButtonEdtCatalogue, "");
            this.vRadioButtonEdtCatalogue.UseVisualStyleBackColor = true;
            this.vRadioButtonEdtCatalogue.CheckedChanged += new EventHandler(this.vRadioButtonEdtCatalogue_CheckedChanged);
            // 
            // vGroupBox2
            // 
            this.vGroupBox2.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.vGroupBox2.BackColor = SystemColors.Control;
            this.vGroupBox2.Controls.Add(this.filtersControl1);
            this.vGroupBox2.Location = new Point(12, 165);
            this.vGroupBox2.Name = "vGroupBox2";
            this.vGroupBox2.Size = new Size(691, 327);
            this.vGroupBox2.TabIndex = 6;
            this.vGroupBox2.TabStop = false;
            this.vGroupBox2.Text = "Filtrage des données à éditer";
            this.vToolTip.SetToolTip(this.vGroupBox2, "");
            // 
            // filtersControl1
            // 
            this.filtersControl1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.filtersControl1.BackColor = SystemColors.Control;
            this.filtersControl1.ExtractComponent = this.frontEndFilterComponent1;
            this.filtersControl1.Location = new Point(6, 19);
            this.filtersControl1.MinimumSize = new Size(507, 205);
            this.filtersControl1.Name = "filtersControl1";
            this.filtersControl1.Size = new Size(679, 302);
            this.filtersControl1.TabIndex = 0;
            this.vToolTip.SetToolTip(this.filtersControl1, "");
            // 
            // frontEndFilterComponent1
            // 
            this.frontEndFilterComponent1.IncludeQuarantineDatas = Filters.Extractor.Filters.QuarantineState.Exclude;
            this.frontEndFilterComponent1.Name_OwnedFilter = "";
            this.frontEndFilterComponent1.No_OwnedFilter = "";
            this.frontEndFilterComponent1.XMLFilter = "";
            // 
            // vRadioButtonFront1
            // 
            this.vRadioButtonFront1.AutoSize = true;
            this.vRadioButtonFront1.BackColor = SystemColors.Control;
            this.vRadioButtonFront1.Checked = true;
            this.vRadioButtonFront1.Location = new Point(6, 23);
            this.vRadioButtonFront1.Name = "vRadioButtonFront1";
            this.vRadioButtonFront1.Size = new Size(31, 17);
            this.vRadioButtonFront1.TabIndex = 0;
            this.vRadioButtonFront1.TabStop = true;
            this.vRadioButtonFront1.Text = "1";
            this.vToolTip.SetToolTip(this.vRadioButtonFront1, "");
            this.vRadioButtonFront1.UseVisualStyleBackColor = true;
            // 
            // vRadioButtonFront2
            // 
            this.vRadioButtonFront2.AutoSize = true;
            this.vRadioButtonFront2.BackColor = SystemColors.Control;
            this.vRadioButtonFront2.Location = new Point(64, 23);
            this.vRadioButtonFront2.Name = "vRadioButtonFront2";
            this.vRadioButtonFront2.Size = new Size(31, 17);
            this.vRadioButtonFront2.TabIndex = 1;
            this.vRadioButtonFront2.TabStop = true;
            this.vRadioButtonFront2.Text = "2";
            this.vToolTip.SetToolTip(this.vRadioButtonFront2, "");
            this.vRadioButtonFront2.UseVisualStyleBackColor = true;
            // 
            // vRadioButtonFront4
            // 
            this.vRadioButtonFront4.AutoSize = true;
            this.vRadioButtonFront4.BackColor = SystemColors.Control;
            this.vRadioButtonFront4.Location = new Point(120, 23);
            this.vRadioButtonFront4.Name = "vRadioButtonFront4";
            this.vRadioButtonFront4.Size = new Size(31, 17);
            this.vRadioButtonFront4.TabIndex = 2;
            this.vRadioButtonFront4.TabStop = true;
            this.vRadioButtonFront4.Text = "4";
            this.vToolTip.SetToolTip(this.vRadioButtonFront4, "");
            this.vRadioButtonFront4.UseVisualStyleBackColor = true;
            // 
            // vCheckBoxPA
            // 
            this.vCheckBoxPA.AutoSize = true;
            this.vCheckBoxPA.BackColor = SystemColors.Control;
            this.vCheckBoxPA.ImageFromIconPack = null;
            this.vCheckBoxPA.Location = new Point(7, 19);
            this.vCheckBoxPA.Name = "vCheckBoxPA";
            this.vCheckBoxPA.Size = new Size(55, 17);
            this.vCheckBoxPA.TabIndex = 3;
            this.vCheckBoxPA.Text = "PAHT";
            this.vToolTip.SetToolTip(this.vCheckBoxPA, "");
            this.vCheckBoxPA.UseVisualStyleBackColor = true;
            // 
            // vCheckBoxPV
            // 
            this.vCheckBoxPV.AutoSize = true;
            this.vCheckBoxPV.BackColor = SystemColors.Control;
            this.vCheckBoxPV.Checked = true;
            this.vCheckBoxPV.CheckState = CheckState.Checked;
            this.vCheckBoxPV.ImageFromIconPack = null;
            this.vCheckBoxPV.Location = new Point(67, 19);
            this.vCheckBoxPV.Name = "vCheckBoxPV";
            this.vCheckBoxPV.Size = new Size(61, 17);
            this.vCheckBoxPV.TabIndex = 4;
            this.vCheckBoxPV.Text = "PVTTC";
            this.vToolTip.SetToolTip(this.vCheckBoxPV, "");
            this.vCheckBoxPV.UseVisualStyleBackColor = true;
            this.vCheckBoxPV.CheckedChanged += new EventHandler(this.vCheckBoxPV_CheckedChanged);
            // 
            // vCheckBoxPS
            // 
            this.vCheckBoxPS.AutoSize = true;
            this.vCheckBoxPS.BackColor = SystemColors.Control;
            this.vCheckBoxPS.Checked = true;
            this.vCheckBoxPS.CheckState = CheckState.Checked;
            this.vCheckBoxPS.ImageFromIconPack = null;
            this.vCheckBoxPS.Location = new Point(7, 17);
            this.vCheckBoxPS.Name = "vCheckBoxPS";
            this.vCheckBoxPS.Size = new Size(207, 17);
            this.vCheckBoxPS.TabIndex = 5;
            this.vCheckBoxPS.Text = "Présenter le prix TTC en promo/soldes";
            this.vToolTip.SetToolTip(this.vCheckBoxPS, "");
            this.vCheckBoxPS.UseVisualStyleBackColor = true;
            this.vCheckBoxPS.CheckedChanged += new EventHandler(this.vCheckBoxPS_CheckedChanged);
            // 
            // vGroupBox3
            // 
            this.vGroupBox3.BackColor = SystemColors.Control;
            this.vGroupBox3.Controls.Add(this.vRadioButtonFront1);
            this.vGroupBox3.Controls.Add(this.vRadioButtonFront2);
            this.vGroupBox3.Controls.Add(this.vRadioButtonFront4);
            this.vGroupBox3.Location = new Point(12, 113);
            this.vGroupBox3.Name = "vGroupBox3";
            this.vGroupBox3.Size = new Size(169, 46);
            this.vGroupBox3.TabIndex = 1;
            this.vGroupBox3.TabStop = false;
            this.vGroupBox3.Text = "Nombre de front";
            this.vToolTip.SetToolTip(this.vGroupBox3, "");
            // 
            // vGroupBox4
            // 
            this.vGroupBox4.BackColor = SystemColors.Control;
            this.vGroupBox4.Controls.Add(this.label2);
            this.vGroupBox4.Controls.Add(this.vCheckBoxPA);
            this.vGroupBox4.Controls.Add(this.vCheckBoxPV);
            this.vGroupBox4.Controls.Add(this.tarificationChoix);
            this.vGroupBox4.Location = new Point(293, 12);
            this.vGroupBox4.Name = "vGroupBox4";
            this.vGroupBox4.Size = new Size(148, 95);
            this.vGroupBox4.TabIndex = 4;
            this.vGroupBox4.TabStop = false;
            this.vGroupBox4.Text = "Prix de ventes && d'achats";
            this.vToolTip.SetToolTip(this.vGroupBox4, "");
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(4, 51);
            this.label2.Name = "label2";
            this.label2.Size = new Size(121, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Tarification à présenter :";
            this.vToolTip.SetToolTip(this.label2, "");
            // 
            // tarificationChoix
            // 
            this.tarificationChoix.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.tarificationChoix.BackColor = SystemColors.Control;
            this.tarificationChoix.Location = new Point(6, 68);
            this.tarificationChoix.Name = "tarificationChoix";
            this.tarificationChoix.Selected = Tarification.Standard;
            this.tarificationChoix.Size = new Size(135, 21);
            this.tarificationChoix.TabIndex = 0;
            this.vToolTip.SetToolTip(this.tarificationChoix, "");
            // 
            // vGroupBox5
            // 
            this.vGroupBox5.BackColor = SystemColors.Control;
            this.vGroupBox5.Controls.Add(this.vRadioButtonRegAuto);
            this.vGroupBox5.Controls.Add(this.vRadioButtonRegModele);
            this.vGroupBox5.Controls.Add(this.vRadioButtonRegCrit);
            this.vGroupBox5.Location = new Point(187, 12);
            this.vGroupBox5.Name = "vGroupBox5";
            this.vGroupBox5.Size = new Size(100, 95);
            this.vGroupBox5.TabIndex = 2;
            this.vGroupBox5.TabStop = false;
            this.vGroupBox5.Text = "Regroupement";
            this.vToolTip.SetToolTip(this.vGroupBox5, "");
            // 
            // vRadioButtonRegAuto
            // 
            this.vRadioButtonRegAuto.AutoSize = true;
            this.vRadioButtonRegAuto.BackColor = SystemColors.Control;
            this.vRadioButtonRegAuto.Checked = true;
            this.vRadioButtonRegAuto.Location = new Point(7, 21);
            this.vRadioButtonRegAuto.Name = "vRadioButtonRegAuto";
            this.vRadioButtonRegAuto.Size = new Size(84, 17);
            this.vRadioButtonRegAuto.TabIndex = 0;
            this.vRadioButtonRegAuto.TabStop = true;
            this.vRadioButtonRegAuto.Text = "Automatique";
            this.vToolTip.SetToolTip(this.vRadioButtonRegAuto, "");
            this.vRadioButtonRegAuto.UseVisualStyleBackColor = true;
            // 
            // vRadioButtonRegModele
            // 
            this.vRadioButtonRegModele.AutoSize = true;
            this.vRadioButtonRegModele.BackColor = SystemColors.Control;
            this.vRadioButtonRegModele.Location = new Point(7, 44);
            this.vRadioButtonRegModele.Name = "vRadioButtonRegModele";
            this.vRadioButtonRegModele.Size = new Size(78, 17);
            this.vRadioButtonRegModele.TabIndex = 1;
            this.vRadioButtonRegModele.TabStop = true;
            this.vRadioButtonRegModele.Text = "Par modèle";
            this.vToolTip.SetToolTip(this.vRadioButtonRegModele, "");
            this.vRadioButtonRegModele.UseVisualStyleBackColor = true;
            // 
            // vRadioButtonRegCrit
            // 
            this.vRadioButtonRegCrit.AutoSize = true;
            this.vRadioButtonRegCrit.BackColor = SystemColors.Control;
            this.vRadioButtonRegCrit.Location = new Point(7, 67);
            this.vRadioButtonRegCrit.Name = "vRadioButtonRegCrit";
            this.vRadioButtonRegCrit.Size = new Size(73, 17);
            this.vRadioButtonRegCrit.TabIndex = 2;
            this.vRadioButtonRegCrit.TabStop = true;
            this.vRadioButtonRegCrit.Text = "Par critère";
            this.vToolTip.SetToolTip(this.vRadioButtonRegCrit, "");
            this.vRadioButtonRegCrit.UseVisualStyleBackColor = true;
            // 
            // vGroupBoxImgQualite
            // 
            this.vGroupBoxImgQualite.BackColor = SystemColors.Control;
            this.vGroupBoxImgQualite.Controls.Add(this.vRadioButtonLowQual);
            this.vGroupBoxImgQualite.Controls.Add(this.vRadioButtonMidQual);
            this.vGroupBoxImgQualite.Controls.Add(this.vRadioButtonHighQual);
            this.vGroupBoxImgQualite.Location = new Point(187, 113);
            this.vGroupBoxImgQualite.Name = "vGroupBoxImgQualite";
            this.vGroupBoxImgQualite.Size = new Size(254, 46);
            this.vGroupBoxImgQualite.TabIndex = 3;
            this.vGroupBoxImgQualite.TabStop = false;
            this.vGroupBoxImgQualite.Text = "Qualité des images";
            this.vToolTip.SetToolTip(this.vGroupBoxImgQualite, "");
            // 
            // vRadioButtonLowQual
            // 
            this.vRadioButtonLowQual.AutoSize = true;
            this.vRadioButtonLowQual.BackColor = SystemColors.Control;
            this.vRadioButtonLowQual.Location = new Point(6, 23);
            this.vRadioButtonLowQual.Name = "vRadioButtonLowQual";
            this.vRadioButtonLowQual.Size = new Size(54, 17);
            this.vRadioButtonLowQual.TabIndex = 0;
            this.vRadioButtonLowQual.Text = "Basse";
            this.vToolTip.SetToolTip(this.vRadioButtonLowQual, "");
            this.vRadioButtonLowQual.UseVisualStyleBackColor = true;
            // 
            // vRadioButtonMidQual
            // 
            this.vRadioButtonMidQual.AutoSize = true;
            this.vRadioButtonMidQual.BackColor = SystemColors.Control;
            this.vRadioButtonMidQual.Checked = true;
            this.vRadioButtonMidQual.Location = new Point(80, 23);
            this.vRadioButtonMidQual.Name = "vRadioButtonMidQual";
            this.vRadioButtonMidQual.Size = new Size(69, 17);
            this.vRadioButtonMidQual.TabIndex = 1;
            this.vRadioButtonMidQual.TabStop = true;
            this.vRadioButtonMidQual.Text = "Moyenne";
            this.vToolTip.SetToolTip(this.vRadioButtonMidQual, "");
            this.vRadioButtonMidQual.UseVisualStyleBackColor = true;
            // 
            // vRadioButtonHighQual
            // 
            this.vRadioButtonHighQual.AutoSize = true;
            this.vRadioButtonHighQual.BackColor = SystemColors.Control;
            this.vRadioButtonHighQual.Location = new Point(168, 23);
            this.vRadioButtonHighQual.Name = "vRadioButtonHighQual";
            this.vRadioButtonHighQual.Size = new Size(66, 17);
            this.vRadioButtonHighQual.TabIndex = 2;
            this.vRadioButtonHighQual.Text = "Originale";
            this.vToolTip.SetToolTip(this.vRadioButtonHighQual, "Consomme beaucoup de mémoire vive");
            this.vRadioButtonHighQual.UseVisualStyleBackColor = true;
            // 
            // vGroupBox6
            // 
            this.vGroupBox6.BackColor = SystemColors.Control;
            this.vGroupBox6.Controls.Add(this.dateTimePickerPromo);
            this.vGroupBox6.Controls.Add(this.vLabel2);
            this.vGroupBox6.Controls.Add(this.vLabel1);
            this.vGroupBox6.Controls.Add(this.vCheckBoxPS);
            this.vGroupBox6.Controls.Add(this.demarqueChoix);
            this.vGroupBox6.Controls.Add(this.avRechFileSolde);
            this.vGroupBox6.Controls.Add(this.label1);
            this.vGroupBox6.Location = new Point(447, 12);
            this.vGroupBox6.Name = "vGroupBox6";
            this.vGroupBox6.Size = new Size(256, 147);
            this.vGroupBox6.TabIndex = 5;
            this.vGroupBox6.TabStop = false;
            this.vGroupBox6.Text = "Soldes et promotions";
            this.vToolTip.SetToolTip(this.vGroupBox6, "");
            // 
            // demarqueChoix
            // 
            this.demarqueChoix.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.demarqueChoix.BackColor = SystemColors.Window;
            this.demarqueChoix.ForeColor = SystemColors.WindowText;
            this.demarqueChoix.Location = new Point(172, 79);
            this.demarqueChoix.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.demarqueChoix.Name = "demarqueChoix";
            this.demarqueChoix.Size = new Size(76, 20);
            this.demarqueChoix.TabIndex = 3;
            this.vToolTip.SetToolTip(this.demarqueChoix, "");
            this.demarqueChoix.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // avRechFileSolde
            // 
            this.avRechFileSolde.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.avRechFileSolde.BackColor = SystemColors.Control;
            this.avRechFileSolde.FormSize = new Size(0, 0);
            this.avRechFileSolde.IgnoreRef = "";
            this.avRechFileSolde.Location = new Point(7, 55);
            this.avRechFileSolde.Name = "avRechFileSolde";
            this.avRechFileSolde.Size = new Size(241, 21);
            this.avRechFileSolde.TabIndex = 1;
            this.avRechFileSolde.TableToUse = AvRechFile.table.Soldes;
            this.vToolTip.SetToolTip(this.avRechFileSolde, "");
            // 
            // label1
            // 
            this.label1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new Point(106, 82);
            this.label1.Name = "label1";
            this.label1.Size = new Size(62, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Démarque :";
            this.vToolTip.SetToolTip(this.label1, "");
            // 
            // dateTimePickerPromo
            // 
            this.dateTimePickerPromo.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.dateTimePickerPromo.Location = new Point(7, 121);
            this.dateTimePickerPromo.Name = "dateTimePickerPromo";
            this.dateTimePickerPromo.Size = new Size(243, 20);
            this.dateTimePickerPromo.TabIndex = 9;
            this.vToolTip.SetToolTip(this.dateTimePickerPromo, "");
            this.dateTimePickerPromo.Value = new DateTime(2013, 3, 5, 11, 51, 41, 472);
            // 
            // vLabel1
            // 
            this.vLabel1.AutoSize = true;
            this.vLabel1.Location = new Point(6, 39);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new Size(162, 13);
            this.vLabel1.TabIndex = 6;
            this.vLabel1.Text = "Plan de promo/solde spécifique :";
            this.vToolTip.SetToolTip(this.vLabel1, "");
            // 
            // vLabel2
            // 
            this.vLabel2.AutoSize = true;
            this.vLabel2.Location = new Point(6, 105);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new Size(229, 13);
            this.vLabel2.TabIndex = 7;
            this.vLabel2.Text = "Ou date spécifique (choix promo automatique) :";
            this.vToolTip.SetToolTip(this.vLabel2, "");
            // 
            // EditionsPhotoMenu
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(710, 533);
            this.Controls.Add(this.vGroupBox6);
            this.Controls.Add(this.vGroupBoxImgQualite);
            this.Controls.Add(this.vGroupBox5);
            this.Controls.Add(this.vGroupBox4);
            this.Controls.Add(this.vGroupBox3);
            this.Controls.Add(this.vGroupBox2);
            this.Controls.Add(this.vGroupBox1);
            this.Controls.Add(this.vButtonTemplateCancel);
            this.Controls.Add(this.vButtonTemplateEdit);
            this.MinimumSize = new Size(726, 451);
            this.Name = "EditionsPhotoMenu";
            this.Text = "Editions orientées photos";
            this.vToolTip.SetToolTip(this, "");
            this.vGroupBox1.ResumeLayout(false);
            this.vGroupBox1.PerformLayout();
            this.vGroupBox2.ResumeLayout(false);
            this.vGroupBox3.ResumeLayout(false);
            this.vGroupBox3.PerformLayout();
            this.vGroupBox4.ResumeLayout(false);
            this.vGroupBox4.PerformLayout();
            this.vGroupBox5.ResumeLayout(false);
            this.vGroupBox5.PerformLayout();
            this.vGroupBoxImgQualite.ResumeLayout(false);
            this.vGroupBoxImgQualite.PerformLayout();
            this.vGroupBox6.ResumeLayout(false);
            this.vGroupBox6.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
