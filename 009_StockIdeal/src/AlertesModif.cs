/*
 * Edits one row of the "alerte" table through the TemplateRecord.RecordSQLObject base. On load,
 * the filter component is pointed at articles joined to critmod and modele, so the user can choose
 * which articles the alert watches. When an existing row arrives, ReceiptSQLData fills the label,
 * reference date, type, day count and filter, and decodes the XML parameter column into the
 * threshold field. Before saving, CheckData rejects a zero threshold or an empty label.
 * InstructionAdd and InstructionUpdate then wrap the threshold in a ParamsAlerte XML and return
 * the instruction built by GestionBase from every field.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Filters;
using AvForm;

namespace StockIdeal
{
    /// <summary>
    /// Surcharge du <see cref="T:TemplateRecord.RecordSQLObject"/> afin de permettre la modification des alertes.
    /// </summary>
    public class AlertesModif : TemplateRecord.RecordSQLObject
    {
        /// <summary>
        /// Nécessaire pour la gestion du Designer.
        /// </summary>
        private System.ComponentModel.IContainer components;
    
        /// <summary>
        /// Constructeur par défaut.
        /// </summary>
        public AlertesModif()
        {
            // Builds the controls and attaches the Load and type-combo handlers, so it must run
            // before any other member reads a control.
            InitializeComponent();
        }
    
        /// <summary>
        /// Permet de récupérer le nom de la table dans la quelle enregistrer les alertes configurées.
        /// </summary>
        /// <returns>Le nom de la table: 'alerte'.</returns>
        protected override string GetSQLTableName()
        {
            // Must match fileSchemaAlerte.Table and the FROM clause of SqlSelect, which both name
            // the same table.
            return "alerte";
        }
    
        #region Requête
        /// <summary>
        /// Permet d'initialiser la <see cref="T:Filters.FilterComponent"/> avec les champs de la table 'article'.
        /// </summary>
        /// <param name="sender">Le Load de la page.</param>
        /// <param name="e">L'arg associé au chargement.</param>
        void StockAuto_Load(object sender, EventArgs e)
        {
            // Runs on Load through the handler attached in InitializeComponent. The LEFT JOINs
            // keep articles that have no critmod or modele row, and the aliases a, c and m are the
            // names filter expressions can use.
            this.frontEndFilterComponent.FilterQuery("FROM article AS a LEFT JOIN critmod AS c ON (a.no_critmod = c.no_critmod) LEFT JOIN modele AS m ON (c.no_modele = m.no_modele)");
        }
    
        #endregion
    
        /// <summary>
        /// Permet de récupérer les infos de la table "alerte". Cette méthode est surchagée de la
        /// classe de base <see cref="T:TemplateRecord.RecordSQLObject"/>.
        /// </summary>
        /// <param name="SqlData">Les données de la base SQL à mettre en forme dans les objets de l'interface graphique.</param>
        protected override void ReceiptSQLData(string[] SqlData)
        {
            // SqlData follows the SqlSelect column order: 0 no_alerte, 1 filtre, 2 libelle, 3
            // date, 4 type_alerte, 5 nb_jours, 6 valeur.
            base.ReceiptSQLData(SqlData);
            this.frontEndFilterComponent.XMLFilter = SqlData[1];
            this.schemaTextBoxLibelle.Text = SqlData[2];
            this.vDateTimePicker.Value = RepCommon.StringSQL.FromSQLDateTime(SqlData[3]);
            // type_alerte is stored as an integer and cast back to the enum so the combo selects
            // the matching item; a non-numeric value makes int.Parse throw FormatException.
            this.avComboBoxEnumTypeAlerte.SelectedItem = (norteRo.StockMini.TypeAlerte)int.Parse(SqlData[4]);
            this.schemaNumericUpDownNbJours.Value = int.Parse(SqlData[5]);
            
            // The valeur column holds ParamsAlerte XML, and the type used below comes from that
            // XML rather than from column 4.
            norteRo.StockMini.ParamsAlerte alerte = norteRo.StockMini.ParamsAlerte.LoadFromXML(SqlData[6]);
            norteRo.StockMini.TypeAlerte type = (norteRo.StockMini.TypeAlerte)alerte.TypeAlerte;
            
            decimal valeur;
            // Both known types keep their threshold in Coefficient; any other type throws, which
            // aborts loading the record.
            switch(type)
            {
                case norteRo.StockMini.TypeAlerte.ReleveStock:
                    valeur = alerte.Coefficient;
                    break;
                case norteRo.StockMini.TypeAlerte.ReleveVente:
                    valeur = alerte.Coefficient;
                    break;
                default:
                    throw new NotImplementedException("Type d'alerte inconnu");
            }
            // The control is set up with two decimals, a step of 0.1 and a maximum of 1, so a
            // stored Coefficient of 0.25 shows as 0.25.
            this.VNumericUpDownParam.Value = valeur;
        }

        #region Normalisation des données
        /// <summary>
        /// Le contrôle minimum à effectuer avant la validation des données
        /// </summary>
        /// <returns>(true) si les contrôles sont valides, (false) sinon.</returns>
        protected override bool CheckData()
        {
            // Both checks always run, so each empty control gets its own VCtrlHotSpot marker; the
            // result is false if either check fails.
            bool return_value = true;
            if (VNumericUpDownParam.Value == 0)
            {
                // The VCtrlHotSpot instance is not kept; it is created against the faulty control
                // with the same numeric code the label check uses.
                new VCtrlHotSpot(this.VNumericUpDownParam, 150994945);
                return_value = false;
            }
            // Only the exact empty string fails, so a label made only of spaces passes.
            if (schemaTextBoxLibelle.Text == "")
            {
                new VCtrlHotSpot(this.schemaTextBoxLibelle, 150994945);
                return_value = false;
            }
            return return_value;
        } 
        #endregion
    
        #region Titres du formulaire
        /// <summary>
        /// Récupère le titre du formulaire en cas de création d'une alerte.
        /// </summary>
        /// <returns>Titre à afficher.</returns>
        protected override string GetTitleOnCreate()
        {
            return LoadResources.LoadPack.Translate("Création d'une alerte");
        }
    
        /// <summary>
        /// Récupère le titre du formulaire en cas de consultation d'une alerte déjà créée.
        /// </summary>
        /// <returns>Titre à afficher.</returns>
        protected override string GetTitleOnUpdate()
        {
            return LoadResources.LoadPack.Translate("Mise à jour d'une alerte");
        }
    
        #endregion
        
        #region Instructions de manipulation des données
        /// <summary>
        /// Création de l'alerte avec ses paramètres dans sa base de données SQL.
        /// </summary>
        protected override RepGestionBase.Replication.Instruction InstructionAdd()
        {
            // A new ParamsAlerte is built from the form with only Coefficient set. If nothing is
            // selected, unboxing the null SelectedItem to the enum throws NullReferenceException.
            norteRo.StockMini.ParamsAlerte alerte = new norteRo.StockMini.ParamsAlerte();
            switch((norteRo.StockMini.TypeAlerte)avComboBoxEnumTypeAlerte.SelectedItem)
            {
                case (norteRo.StockMini.TypeAlerte.ReleveStock):
                    alerte.Coefficient = VNumericUpDownParam.Value;
                    break;
                case (norteRo.StockMini.TypeAlerte.ReleveVente):
                    alerte.Coefficient = VNumericUpDownParam.Value;
                    break;
                default:
                    throw new NotImplementedException("Type d'alerte inconnu");
            }
            // Argument order is label, date, filter XML, day count, type as int, parameter XML.
            // The day count is truncated by the int cast, and its label says 0 means no limit.
            string xml_alerte = alerte.ToXml();
            return GestionBase.Add.Alerte(this.schemaTextBoxLibelle.Text, this.vDateTimePicker.Value, this.frontEndFilterComponent.XMLFilter, (int)this.schemaNumericUpDownNbJours.Value, (int)avComboBoxEnumTypeAlerte.SelectedItem, xml_alerte);
        }
    
        /// <summary>
        /// Méthodes permettant la mise à jour des données de l'alerte.
        /// </summary>
        /// <param name="reference">Le numéro de référence de l'alerte</param>
        protected override RepGestionBase.Replication.Instruction InstructionUpdate(string reference)
        {
            // Must build the XML exactly as InstructionAdd does, so that ReceiptSQLData reads back
            // the same Coefficient whichever path saved the row.
            norteRo.StockMini.ParamsAlerte alerte = new norteRo.StockMini.ParamsAlerte();
            switch((norteRo.StockMini.TypeAlerte)avComboBoxEnumTypeAlerte.SelectedItem)
            {
                case (norteRo.StockMini.TypeAlerte.ReleveStock):
                    alerte.Coefficient = VNumericUpDownParam.Value;
                    break;
                case (norteRo.StockMini.TypeAlerte.ReleveVente):
                    alerte.Coefficient = VNumericUpDownParam.Value;
                    break;
                default:
                    throw new NotImplementedException("Type d'alerte inconnu");
            }
            string xml_alerte = alerte.ToXml();
            // reference identifies the row through IdTable no_alerte and is passed last, after the
            // same fields InstructionAdd sends.
            return GestionBase.Update.Alerte(this.schemaTextBoxLibelle.Text, this.vDateTimePicker.Value, this.frontEndFilterComponent.XMLFilter, (int)this.schemaNumericUpDownNbJours.Value, (int)avComboBoxEnumTypeAlerte.SelectedItem, xml_alerte, reference);
        }
    
        /// <summary>
        /// Permet de supprimer l'alerte choisie.
        /// </summary>
        protected override RepGestionBase.Replication.Instruction InstructionDelete(string reference, string Quarantaine)
        {
            // Only the reference and the Quarantaine value are needed; both are passed through
            // unchanged.
            return GestionBase.Delete.Alerte(reference, Quarantaine);
        }
        #endregion

        #region Evènements
        void avComboBoxEnumTypeAlerte_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Casts the index rather than the item, so the combo's item order is taken as the
            // enum's numeric order.
            norteRo.StockMini.TypeAlerte type = (norteRo.StockMini.TypeAlerte)avComboBoxEnumTypeAlerte.SelectedIndex;
            switch(type)
            {
                case norteRo.StockMini.TypeAlerte.ReleveStock:
                    vExplainationsParam.Text = "Ce paramètre déclenchera une alerte lorsque les ventes auront atteint le seuil de stock choisi.";
                    break;
                case norteRo.StockMini.TypeAlerte.ReleveVente:
                    vExplainationsParam.Text = "Ce paramètre déclenchera une alerte si les ventes n'ont pas atteint le seuil de stock choisi avant la fin du délai.";
                    break;
                default:
                    throw new NotImplementedException("Type d'alerte inconnu");
            }
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose, not during finalization, where
            // managed objects may already be gone.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Methodes générées par le Concepteur de composants
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.vGroupBoxInfo = new VegaControl.VGroupBox();
            this.vLabelFiltre = new VegaControl.VLabel();
            this.filtreBouton = new ExtractionWindow.FiltreBouton();
            this.frontEndFilterComponent = new ExtractionWindow.FrontEndFilterComponent(this.components);
            this.schemaTextBoxLibelle = new LienSGBDM.UIs.SchemaTextBox();
            this.fileSchemaAlerte = new LienSGBDM.UIs.FileSchema(this.components);
            this.vLabelLibelle = new VegaControl.VLabel();
            this.vLabelTypeAlerte = new VegaControl.VLabel();
            this.vGroupBoxAlerte = new VegaControl.VGroupBox();
            this.schemaNumericUpDownNbJours = new LienSGBDM.UIs.SchemaNumericUpDown();
            this.vDateTimePicker = new VegaControl.VDateTimePicker();
            this.vLabelDateRef = new VegaControl.VLabel();
            this.vLabelJours = new VegaControl.VLabel();
            this.avComboBoxEnumTypeAlerte = new VegaControl.AvComboBoxEnum();
            this.vGroupBoxValeurParam = new VegaControl.VGroupBox();
            this.VNumericUpDownParam = new VegaControl.VNumericUpDown();
            this.vExplainationsParam = new VegaControl.Templates.VExplainations();
            this.vLabelParam = new VegaControl.VLabel();
            this.vGroupBoxInfo.SuspendLayout();
            this.vGroupBoxAlerte.SuspendLayout();
            this.vGroupBoxValeurParam.SuspendLayout();
            this.SuspendLayout();
            // 
            // vGroupBoxInfo
            // 
            this.vGroupBoxInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vGroupBoxInfo.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBoxInfo.Controls.Add(this.vLabelFiltre);
            this.vGroupBoxInfo.Controls.Add(this.filtreBouton);
            this.vGroupBoxInfo.Location = new System.Drawing.Point(0, 0);
            this.vGroupBoxInfo.Name = "vGroupBoxInfo";
            this.vGroupBoxInfo.Size = new System.Drawing.Size(367, 48);
            this.vGroupBoxInfo.TabIndex = 0;
            this.vGroupBoxInfo.TabStop = false;
            this.vGroupBoxInfo.Text = "Selection des articles à surveiller";
            // 
            // vLabelFiltre
            // 
            this.vLabelFiltre.AutoSize = true;
            this.vLabelFiltre.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelFiltre.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelFiltre.Location = new System.Drawing.Point(6, 20);
            this.vLabelFiltre.Name = "vLabelFiltre";
            this.vLabelFiltre.Size = new System.Drawing.Size(213, 13);
            this.vLabelFiltre.TabIndex = 0;
            this.vLabelFiltre.Text = "Utilisez un filtre pour sélectionner les articles";
            // 
            // filtreBouton
            // 
            this.filtreBouton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.filtreBouton.BackColor = System.Drawing.SystemColors.Control;
            this.filtreBouton.ButtonType = ExtractionWindow.FiltreBouton.FilterButtonType.FilterOne;
            this.filtreBouton.FilterComponent = this.frontEndFilterComponent;
            this.filtreBouton.Location = new System.Drawing.Point(264, 9);
            this.filtreBouton.Name = "filtreBouton";
            this.filtreBouton.Size = new System.Drawing.Size(97, 33);
            this.filtreBouton.TabIndex = 1;
            // 
            // frontEndFilterComponent
            // 
            this.frontEndFilterComponent.IncludeQuarantineDatas = Filters.Extractor.Filters.QuarantineState.Quarantine_no_display;
            this.frontEndFilterComponent.Name_OwnedFilter = "";
            this.frontEndFilterComponent.No_OwnedFilter = "";
            this.frontEndFilterComponent.XMLFilter = "";
            // 
            // schemaTextBoxLibelle
            // 
            this.schemaTextBoxLibelle.FileSchema = this.fileSchemaAlerte;
            this.schemaTextBoxLibelle.ForceColor = false;
            this.schemaTextBoxLibelle.Location = new System.Drawing.Point(188, 13);
            this.schemaTextBoxLibelle.Name = "schemaTextBoxLibelle";
            this.schemaTextBoxLibelle.Size = new System.Drawing.Size(173, 20);
            this.schemaTextBoxLibelle.TabIndex = 1;
            // 
            // fileSchemaAlerte
            // 
            this.fileSchemaAlerte.Table = "alerte";
            // 
            // vLabelLibelle
            // 
            this.vLabelLibelle.AutoSize = true;
            this.vLabelLibelle.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelLibelle.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelLibelle.Location = new System.Drawing.Point(6, 16);
            this.vLabelLibelle.Name = "vLabelLibelle";
            this.vLabelLibelle.Size = new System.Drawing.Size(37, 13);
            this.vLabelLibelle.TabIndex = 0;
            this.vLabelLibelle.Text = "Libellé";
            // 
            // vLabelTypeAlerte
            // 
            this.vLabelTypeAlerte.AutoSize = true;
            this.vLabelTypeAlerte.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelTypeAlerte.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelTypeAlerte.Location = new System.Drawing.Point(6, 72);
            this.vLabelTypeAlerte.Name = "vLabelTypeAlerte";
            this.vLabelTypeAlerte.Size = new System.Drawing.Size(68, 13);
            this.vLabelTypeAlerte.TabIndex = 4;
            this.vLabelTypeAlerte.Text = "Type d'alerte";
            // 
            // vGroupBoxAlerte
            // 
            this.vGroupBoxAlerte.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vGroupBoxAlerte.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBoxAlerte.Controls.Add(this.schemaNumericUpDownNbJours);
            this.vGroupBoxAlerte.Controls.Add(this.vDateTimePicker);
            this.vGroupBoxAlerte.Controls.Add(this.vLabelDateRef);
            this.vGroupBoxAlerte.Controls.Add(this.vLabelJours);
            this.vGroupBoxAlerte.Controls.Add(this.avComboBoxEnumTypeAlerte);
            this.vGroupBoxAlerte.Controls.Add(this.vLabelTypeAlerte);
            this.vGroupBoxAlerte.Controls.Add(this.schemaTextBoxLibelle);
            this.vGroupBoxAlerte.Controls.Add(this.vLabelLibelle);
            this.vGroupBoxAlerte.Location = new System.Drawing.Point(0, 48);
            this.vGroupBoxAlerte.Name = "vGroupBoxAlerte";
            this.vGroupBoxAlerte.Size = new System.Drawing.Size(367, 132);
            this.vGroupBoxAlerte.TabIndex = 1;
            this.vGroupBoxAlerte.TabStop = false;
            this.vGroupBoxAlerte.Text = "Paramètres de l'alerte";
            // 
            // schemaNumericUpDownNbJours
            // 
            this.schemaNumericUpDownNbJours.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.schemaNumericUpDownNbJours.BackColor = System.Drawing.SystemColors.Window;
            this.schemaNumericUpDownNbJours.Champs = "nb_jours";
            this.schemaNumericUpDownNbJours.FileSchema = this.fileSchemaAlerte;
            this.schemaNumericUpDownNbJours.ForeColor = System.Drawing.SystemColors.WindowText;
            this.schemaNumericUpDownNbJours.Location = new System.Drawing.Point(188, 97);
            this.schemaNumericUpDownNbJours.Name = "schemaNumericUpDownNbJours";
            this.schemaNumericUpDownNbJours.Size = new System.Drawing.Size(173, 21);
            this.schemaNumericUpDownNbJours.TabIndex = 7;
            this.vToolTip.SetToolTip(this.schemaNumericUpDownNbJours, "Au delà de ce nombre de jours après la date de référence l'alerte ne sera plus vérifiée.");
            // 
            // vDateTimePicker
            // 
            this.vDateTimePicker.Location = new System.Drawing.Point(188, 39);
            this.vDateTimePicker.Name = "vDateTimePicker";
            this.vDateTimePicker.Size = new System.Drawing.Size(173, 20);
            this.vDateTimePicker.TabIndex = 3;
            this.vToolTip.SetToolTip(this.vDateTimePicker, "Date à partir de laquelle les ventes seront comptabilisées.");
            this.vDateTimePicker.Value = new System.DateTime(2010, 8, 6, 0, 0, 0, 0);
            // 
            // vLabelDateRef
            // 
            this.vLabelDateRef.AutoSize = true;
            this.vLabelDateRef.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelDateRef.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelDateRef.Location = new System.Drawing.Point(6, 43);
            this.vLabelDateRef.Name = "vLabelDateRef";
            this.vLabelDateRef.Size = new System.Drawing.Size(93, 13);
            this.vLabelDateRef.TabIndex = 2;
            this.vLabelDateRef.Text = "Date de référence";
            this.vToolTip.SetToolTip(this.vLabelDateRef, "Date à partir de laquelle les ventes seront comptabilisées.");
            // 
            // vLabelJours
            // 
            this.vLabelJours.AutoSize = true;
            this.vLabelJours.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelJours.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelJours.Location = new System.Drawing.Point(6, 95);
            this.vLabelJours.MaximumSize = new System.Drawing.Size(160, 0);
            this.vLabelJours.Name = "vLabelJours";
            this.vLabelJours.Size = new System.Drawing.Size(158, 26);
            this.vLabelJours.TabIndex = 6;
            this.vLabelJours.Text = "Nombre de jours pour réaliser la condition (0 pas de limite)";
            this.vToolTip.SetToolTip(this.vLabelJours, "Au delà de ce nombre de jours après la date de référence l'alerte ne sera plus vérifiée.");
            // 
            // avComboBoxEnumTypeAlerte
            // 
            this.avComboBoxEnumTypeAlerte.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.avComboBoxEnumTypeAlerte.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avComboBoxEnumTypeAlerte.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avComboBoxEnumTypeAlerte.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avComboBoxEnumTypeAlerte.DropDownWidth = 305;
            this.avComboBoxEnumTypeAlerte.Enumeration = "norteRo.StockMini.TypeAlerte";
            this.avComboBoxEnumTypeAlerte.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avComboBoxEnumTypeAlerte.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avComboBoxEnumTypeAlerte.Location = new System.Drawing.Point(102, 69);
            this.avComboBoxEnumTypeAlerte.Name = "avComboBoxEnumTypeAlerte";
            this.avComboBoxEnumTypeAlerte.Size = new System.Drawing.Size(259, 21);
            this.avComboBoxEnumTypeAlerte.TabIndex = 5;
            this.avComboBoxEnumTypeAlerte.SelectedIndexChanged += new EventHandler(this.avComboBoxEnumTypeAlerte_SelectedIndexChanged);
            // 
            // vGroupBoxValeurParam
            // 
            this.vGroupBoxValeurParam.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vGroupBoxValeurParam.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBoxValeurParam.Controls.Add(this.VNumericUpDownParam);
            this.vGroupBoxValeurParam.Controls.Add(this.vExplainationsParam);
            this.vGroupBoxValeurParam.Controls.Add(this.vLabelParam);
            this.vGroupBoxValeurParam.Location = new System.Drawing.Point(0, 186);
            this.vGroupBoxValeurParam.Name = "vGroupBoxValeurParam";
            this.vGroupBoxValeurParam.Size = new System.Drawing.Size(367, 90);
            this.vGroupBoxValeurParam.TabIndex = 2;
            this.vGroupBoxValeurParam.TabStop = false;
            this.vGroupBoxValeurParam.Text = "Valeur du paramètre";
            // 
            // VNumericUpDownParam
            // 
            this.VNumericUpDownParam.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.VNumericUpDownParam.BackColor = System.Drawing.SystemColors.Window;
            this.VNumericUpDownParam.DecimalPlaces = 2;
            this.VNumericUpDownParam.ForeColor = System.Drawing.SystemColors.WindowText;
            this.VNumericUpDownParam.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.VNumericUpDownParam.Location = new System.Drawing.Point(188, 57);
            this.VNumericUpDownParam.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.VNumericUpDownParam.Name = "VNumericUpDownParam";
            this.VNumericUpDownParam.Size = new System.Drawing.Size(172, 21);
            this.VNumericUpDownParam.TabIndex = 2;
            // 
            // vExplainationsParam
            // 
            this.vExplainationsParam.AutoSize = true;
            this.vExplainationsParam.BackColor = System.Drawing.SystemColors.Control;
            this.vExplainationsParam.ColorFix = true;
            this.vExplainationsParam.Dock = System.Windows.Forms.DockStyle.Top;
            this.vExplainationsParam.ForeColor = System.Drawing.SystemColors.Highlight;
            this.vExplainationsParam.Image = null;
            this.vExplainationsParam.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.vExplainationsParam.Location = new System.Drawing.Point(3, 16);
            this.vExplainationsParam.MaximumSize = new System.Drawing.Size(360, 0);
            this.vExplainationsParam.Name = "vExplainationsParam";
            this.vExplainationsParam.Size = new System.Drawing.Size(349, 26);
            this.vExplainationsParam.TabIndex = 0;
            this.vExplainationsParam.Text = "Ce paramètre déclenchera une alerte lorsque les ventes auront atteint le seuil de stock choisit.";
            this.vExplainationsParam.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vLabelParam
            // 
            this.vLabelParam.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.vLabelParam.AutoSize = true;
            this.vLabelParam.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelParam.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelParam.Location = new System.Drawing.Point(6, 53);
            this.vLabelParam.MaximumSize = new System.Drawing.Size(160, 0);
            this.vLabelParam.Name = "vLabelParam";
            this.vLabelParam.Size = new System.Drawing.Size(139, 26);
            this.vLabelParam.TabIndex = 1;
            this.vLabelParam.Text = "Seuil de déclenchement de l'alerte (coefficient du stock)";
            // 
            // AlertesModif
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.vGroupBoxValeurParam);
            this.Controls.Add(this.vGroupBoxAlerte);
            this.Controls.Add(this.vGroupBoxInfo);
            this.IdTable = "no_alerte";
            this.MinimumSize = new System.Drawing.Size(367, 283);
            this.Name = "AlertesModif";
            this.Size = new System.Drawing.Size(367, 283);
            this.SqlSelect = "no_alerte, filtre, libelle, date, type_alerte, nb_jours, valeur FROM alerte";
            this.Load += new System.EventHandler(this.StockAuto_Load);
            this.vGroupBoxInfo.ResumeLayout(false);
            this.vGroupBoxInfo.PerformLayout();
            this.vGroupBoxAlerte.ResumeLayout(false);
            this.vGroupBoxAlerte.PerformLayout();
            this.vGroupBoxValeurParam.ResumeLayout(false);
            this.vGroupBoxValeurParam.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region Objets
        #region Designer VisualStudio
        private VegaControl.VLabel vLabelLibelle;
        private LienSGBDM.UIs.FileSchema fileSchemaAlerte;
        private VegaControl.VGroupBox vGroupBoxInfo;
        private VegaControl.VLabel vLabelFiltre;
        /// <summary>
        /// Its XMLFilter is what is stored in the filtre column; filtreBouton edits it through its
        /// FilterComponent property.
        /// </summary>
        private ExtractionWindow.FrontEndFilterComponent frontEndFilterComponent;
        private ExtractionWindow.FiltreBouton filtreBouton;
        private VegaControl.VLabel vLabelTypeAlerte;
        private VegaControl.VGroupBox vGroupBoxAlerte;
        private VegaControl.VGroupBox vGroupBoxValeurParam;
        private VegaControl.VLabel vLabelParam;
        /// <summary>
        /// Bound to the nb_jours field of fileSchemaAlerte; its value is sent as the day count on
        /// save.
        /// </summary>
        private LienSGBDM.UIs.SchemaNumericUpDown schemaNumericUpDownNbJours;
        private LienSGBDM.UIs.SchemaTextBox schemaTextBoxLibelle;
        private VegaControl.VLabel vLabelDateRef;
        private VegaControl.VDateTimePicker vDateTimePicker;
        private VegaControl.VLabel vLabelJours;
        #endregion
        /// <summary>
        /// Lists the TypeAlerte values named by its Enumeration property; its selection drives both
        /// the saved type and the explanation text.
        /// </summary>
        private VegaControl.AvComboBoxEnum avComboBoxEnumTypeAlerte;
        private VegaControl.Templates.VExplainations vExplainationsParam;
        /// <summary>
        /// Holds the Coefficient written to and read from the ParamsAlerte XML; CheckData refuses a
        /// value of 0.
        /// </summary>
        private VegaControl.VNumericUpDown VNumericUpDownParam;
        #endregion
    }
}
